/*
 * Tests scene-level and application components: level loading and reloading, object permanence,
 * the reset key, the pause key, audio playback, default volume, pref sliders and screen
 * resolution. The constructor registers two empty scenes, A and B, and loads A. Load then steps
 * once, because the active scene is only seen to change after a step. Off and the helpers built on
 * it create the component on an inactive object, so its fields are filled before its start-up code
 * runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneAppTests : EngineTest
{
	static string Active => SceneManager.GetActiveScene().name;
	static void Load(string s) { SceneManager.LoadScene(s); Engine.Step(); }
	/// <summary>
	/// The scene builders are empty, so only the scene name matters in these tests.
	/// </summary>
	public SceneAppTests() { SceneManager.AddScene("A", () => { }); SceneManager.AddScene("B", () => { }); Load("A"); }

	static T Off<T>(string n, out GameObject g) where T : Component
	{
		g = new GameObject(n);
		g.SetActive(false);
		return g.AddComponent<T>();
	}

	static AudioPlayer Player(string pref)
	{
		AudioPlayer a = Off<AudioPlayer>(pref, out GameObject g);
		a.mySource = g.AddComponent<AudioSource>();
		a.myAudioList.Add(new AudioClip { name = "bgm" });
		a.AudioPlayerPref = pref;
		return a;
	}

	static PlayerPrefSlider Slider(string key)
	{
		PlayerPrefSlider p = Off<PlayerPrefSlider>(key, out GameObject g);
		(p.mySlider, p.intDisplay, p.targetPlayerPref, p.defaultValue) = (g.AddComponent<Slider>(), g.AddComponent<Text>(), key, 50);
		g.SetActive(true);
		return p;
	}

	[Fact]
	public void LevelLoaderLoadsReloadsAndDelays()
	{
		int fired = 0;
		Time.timeScale = 0.5f;
		LevelLoader l = Make<LevelLoader>();
		(l.sceneName, l.delay) = ("B", 0.1f);
		l.LoadEvent += () => fired++;
		// The loader has to survive its own scene changes for the later calls.
		Object.DontDestroyOnLoad(l.gameObject);
		Time.timeScale = 0;
		l.LoadLevel();
		Engine.Step();
		// After each load the time scale is 0.5, the value in force when the loader was made, and
		// not the 0 or 1 set just before the load.
		Assert.Equal(("B", 0.5f), (Active, Time.timeScale));
		Time.timeScale = 1;
		l.Reload();
		Engine.Step();
		Assert.Equal(("A", 0.5f), (Active, Time.timeScale));
		Time.timeScale = 1;
		// LoadEvent fires on the call itself (fired becomes 1 at once), but the scene changes only
		// after the 0.1 s delay: it is still A at 0.08 s and B at 0.12 s.
		l.LoadLevelWithDelay();
		Assert.Equal(1, fired);
		Engine.Run(0.08f);
		Assert.Equal("A", Active);
		Engine.Run(0.04f);
		Assert.Equal(("B", 0.5f), (Active, Time.timeScale));
		Time.timeScale = 1;
		l.ReloadWithDelay();
		Engine.Step();
		Assert.Equal("B", Active);
		Engine.Run(0.3f);
		// Like the immediate Reload above, the delayed reload is expected to end in scene A.
		Assert.Equal(("A", 2, 0.5f), (Active, fired, Time.timeScale));
	}

	[Fact]
	public void PermanenceEndsInItsSceneAndResetKeyReloadsTheFirstScene()
	{
		ObjectPermanence p = Make<ObjectPermanence>();
		// The object survives loading A and is destroyed once B loads.
		p.DestroyInThisScene = "B";
		ApplicationController a = Make<ApplicationController>();
		a.ApplicationResetKey = KeyCode.R;
		Object.DontDestroyOnLoad(a.gameObject);
		Load("A");
		Engine.Step();
		Assert.True(p);
		Load("B");
		Engine.Step();
		Assert.False(p);
		// The reset key still returns to the first scene while the time scale is 0.
		Time.timeScale = 0;
		Input.Press(KeyCode.R);
		Engine.Step();
		Assert.Equal("A", Active);
	}

	[Fact]
	public void PauseKeyRaisesThePauseThenTheResumeEvent()
	{
		Text t = Make<Text>();
		PauseButton p = t.gameObject.AddComponent<PauseButton>();
		(p.myButton, p.PauseButtonText) = (KeyCode.P, t);
		int ev = 0;
		p.PauseEvent += () => ev++;
		p.ResumeEvent += () => ev += 10;
		Input.Press(KeyCode.P);
		Engine.Step();
		// The first press raises PauseEvent (+1) and the second raises ResumeEvent (+10), so the
		// total is 11.
		Assert.Equal(1, ev);
		Input.Press(KeyCode.P);
		Engine.Step();
		Assert.Equal(11, ev);
	}

	[Fact]
	public void AudioPlaysStopsAndSwitchesToGameOver()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Vol", 40);
		AudioPlayer a = Player("Vol");
		(a.myGameOverBGM, a.NeedsToLoop) = (new AudioClip { name = "over" }, true);
		a.gameObject.SetActive(true);
		AudioSource s = a.mySource;
		a.PlayAudio();
		// A saved volume of 40 plays at 0.4. NeedsToLoop makes the background clip loop, while the
		// game-over clip plays without looping.
		Assert.Equal(("bgm", true, true, 0.4f), (s.clip.name, s.loop, s.isPlaying, s.volume));
		a.StopAudio();
		Assert.False(s.isPlaying);
		a.GameOverBGMChange();
		Assert.Equal(("over", false, true), (s.clip.name, s.loop, s.isPlaying));
	}

	[Fact]
	public void VolumeDefaultsOnceForEveryPlayerAfterADelay()
	{
		PlayerPrefs.DeleteAll();
		AudioPlayer a = Player("Vol"), b = Player("Sfx");
		a.gameObject.SetActive(true);
		b.gameObject.SetActive(true);
		Make<VolumeControl>().DefaultVolume = 50;
		// Nothing is set by 0.06 s; by 0.12 s both players play at 0.5 and the default has been
		// saved under each key.
		Engine.Run(0.06f);
		Assert.Equal(0f, a.mySource.volume);
		Engine.Run(0.06f);
		Assert.Equal((0.5f, 0.5f, 50), (a.mySource.volume, b.mySource.volume, PlayerPrefs.GetInt("Sfx")));
		PlayerPrefs.SetInt("Vol", 70);
		Make<VolumeControl>().DefaultVolume = 50;
		Engine.Run(0.2f);
		// A later VolumeControl leaves a key that already has a value as it is.
		Assert.Equal(70, PlayerPrefs.GetInt("Vol"));
	}

	[Fact]
	public void PrefSliderDefaultsEachNewKeyAndSavesTheRoundedValue()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefSlider p = Slider("Music");
		// A second slider for a new key gets the default of 50 as well.
		Assert.Equal("50", Slider("Sfx").intDisplay.text);
		// The test wires SetValue to the slider itself. A value of 72.6 is rounded to 73, then
		// shown and saved, and a new slider for the same key reads 73 back.
		p.mySlider.onValueChanged += p.SetValue;
		p.mySlider.value = 72.6f;
		Assert.Equal(("73", 73), (p.intDisplay.text, PlayerPrefs.GetInt("Music")));
		p = Slider("Music");
		Assert.Equal(("73", 73f), (p.intDisplay.text, p.mySlider.value));
	}

	[Fact]
	public void ResolutionControllerSetsTheCustomResolution()
	{
		ResolutionController r = Make<ResolutionController>();
		(r.HorizontalResolution, r.VerticalResolution, r.AllowCustomResolution) = (800, 600, true);
		// The custom resolution takes effect after one step.
		Engine.Step();
		Assert.Equal((800, 600), (Screen.width, Screen.height));
	}
}
