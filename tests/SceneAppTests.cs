using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneAppTests : EngineTest
{
	static string Active => SceneManager.GetActiveScene().name;
	static void Load(string s) { SceneManager.LoadScene(s); Engine.Step(); }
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
		Object.DontDestroyOnLoad(l.gameObject);
		Time.timeScale = 0;
		l.LoadLevel();
		Engine.Step();
		Assert.Equal(("B", 0.5f), (Active, Time.timeScale));
		Time.timeScale = 1;
		l.Reload();
		Engine.Step();
		Assert.Equal(("A", 0.5f), (Active, Time.timeScale));
		Time.timeScale = 1;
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
		Assert.Equal(("A", 2, 0.5f), (Active, fired, Time.timeScale));
	}

	[Fact]
	public void PermanenceAndAppKeys()
	{
		ObjectPermanence p = Make<ObjectPermanence>();
		p.DestroyInThisScene = "B";
		ApplicationController a = Make<ApplicationController>();
		(a.ApplicationExitKey, a.ApplicationResetKey) = (KeyCode.Escape, KeyCode.R);
		Object.DontDestroyOnLoad(a.gameObject);
		Load("A");
		Engine.Step();
		Assert.True(p);
		Load("B");
		Engine.Step();
		Assert.False(p);
		bool quit = false;
		Application.quitting += () => quit = true;
		Input.Press(KeyCode.R);
		Engine.Step();
		Assert.Equal(("A", false), (Active, quit));
		Input.Press(KeyCode.Escape);
		Engine.Step();
		Assert.True(quit);
	}

	[Fact]
	public void PauseKeyToggles()
	{
		Text t = Make<Text>();
		PauseButton p = t.gameObject.AddComponent<PauseButton>();
		(p.myButton, p.gameTimeScale, p.textForPause, p.textForResume, p.PauseButtonText) = (KeyCode.P, 0.8f, "II", ">", t);
		int ev = 0;
		p.PauseEvent += () => ev++;
		p.ResumeEvent += () => ev += 10;
		Engine.Step();
		Assert.Equal(("II", 58, 0.8f), (t.text, t.fontSize, Time.timeScale));
		Input.Press(KeyCode.P);
		Engine.Step();
		Assert.Equal((">", 50, 0f, 1), (t.text, t.fontSize, Time.timeScale, ev));
		Input.Press(KeyCode.P);
		Engine.Step();
		Assert.Equal(("II", 58, 0.8f, 11), (t.text, t.fontSize, Time.timeScale, ev));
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
		Assert.Equal(("bgm", true, true, 0.4f), (s.clip.name, s.loop, s.isPlaying, s.volume));
		a.StopAudio();
		Assert.False(s.isPlaying);
		a.GameOverBGMChange();
		Assert.Equal(("over", false, true), (s.clip.name, s.loop, s.isPlaying));
	}

	[Fact]
	public void VolumeDefaultsOnceThenFollowsPrefs()
	{
		PlayerPrefs.DeleteAll();
		AudioPlayer a = Player("Vol"), b = Player("Sfx");
		a.gameObject.SetActive(true);
		b.gameObject.SetActive(true);
		VolumeControl v = Make<VolumeControl>();
		v.DefaultVolume = 50;
		Engine.Run(0.06f);
		Assert.Equal(0f, a.mySource.volume);
		Engine.Run(0.06f);
		Assert.Equal((0.5f, 0.5f, 50), (a.mySource.volume, b.mySource.volume, PlayerPrefs.GetInt("Sfx")));
		PlayerPrefs.SetInt("Vol", 70);
		Make<VolumeControl>().DefaultVolume = 50;
		Engine.Run(0.2f);
		v.SetNewVolume();
		Assert.Equal(0.7f, a.mySource.volume);
	}

	[Fact]
	public void PrefSliderAndHighScore()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefSlider p = Slider("Music");
		Assert.Equal(("50", 50f, 50, 1), (p.intDisplay.text, p.mySlider.value, PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("GameInitialised")));
		p.mySlider.onValueChanged += p.SetValue;
		p.mySlider.value = 72.6f;
		Assert.Equal(("73", 73), (p.intDisplay.text, PlayerPrefs.GetInt("Music")));
		p = Slider("Music");
		Assert.Equal(("73", 73f), (p.intDisplay.text, p.mySlider.value));
		PlayerPrefs.SetInt("HighScore", 12);
		HighScoreDisplay h = Off<HighScoreDisplay>("HS", out GameObject g);
		h.HighScoreText = g.AddComponent<Text>();
		g.SetActive(true);
		Assert.Equal("12", h.HighScoreText.text);
	}

	[Fact]
	public void ResolutionCustomOrDisplay()
	{
		ResolutionController r = Make<ResolutionController>();
		(r.HorizontalResolution, r.VerticalResolution, r.AllowCustomResolution) = (800, 600, true);
		Engine.Step();
		Assert.Equal((800, 600), (Screen.width, Screen.height));
		Make<ResolutionController>();
		Engine.Step();
		Assert.Equal((1920, 1080), (Screen.width, Screen.height));
	}
}
