/*
 * Plays the whole game from the outside: Program.Start builds the menu, and each typed line is
 * passed to Program.Play, either as a key name or as "wait N" to let N seconds pass. Each test
 * then reads scene objects, UI Text, PlayerPrefs and audio sources to check the menu, how a run is
 * laid out and scored, difficulty, game over, pause and scene changes. StartRun clears saved
 * prefs, starts the game, presses Return and waits one second, so the Game scene and its row of
 * platforms are in place before the first step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game as the example starts it, played from typed lines.
public class GameTests : EngineTest
{
	/// <summary>
	/// Lines run strictly in order, so a wait placed between two presses is what lets the first
	/// press finish before the second one.
	/// </summary>
	static void Play(params string[] lines)
	{
		foreach (string line in lines) Program.Play(line);
	}

	static void StartRun()
	{
		// Clearing prefs first means a run starts with no saved high score or volume.
		PlayerPrefs.DeleteAll();
		Program.Start();
		Play("Return", "wait 1");
	}

	static T Find<T>(string name) where T : Component
	{
		// First throws when no component of that type has the name, so a missing object fails the
		// test with an exception instead of a null.
		return Object.FindObjectsOfType<T>().First(c => c.name == name);
	}

	static string Shown(string name) { return Find<Text>(name).text; }

	/// <summary>
	/// Sorted by z, so index 0 is the block under the player and index 6 is the far end, at z = 6.
	/// </summary>
	static PlatformBlock[] Row() { return Object.FindObjectsOfType<PlatformBlock>().OrderBy(b => b.transform.position.z).ToArray(); }

	[Fact]
	public void MenuShowsHighScoreSetsFirstVolumeAndPlaysMusic()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HighScore", 7);
		Program.Start();
		Play("wait 0.5");
		AudioSource music = Find<AudioSource>("MenuMusic");
		// With no saved MusicVolume, the menu writes 50 and shows "50", and the music plays at
		// 50/100 = 0.5; setting 80 gives 0.8 in the same way.
		Assert.Equal(("7", "50", 50), (Shown("HighScore"), Shown("MusicVolumeValue"), PlayerPrefs.GetInt("MusicVolume")));
		Assert.True(music.isPlaying);
		Assert.Equal(("Menu Theme", 0.5f), (music.clip.name, music.volume));
		Play("MusicVolume 80");
		Assert.Equal(("80", 80, 0.8f), (Shown("MusicVolumeValue"), PlayerPrefs.GetInt("MusicVolume"), music.volume));
	}

	[Fact]
	public void ReturnStartsARunOnARowLaidByTheHazardRules()
	{
		StartRun();
		PlatformBlock[] row = Row();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(7, row.Length);
		Assert.Equal("Platform(Clone)", row[0].name);
		Assert.Equal(new Vector3(0, 0, 6), row[6].transform.position);
		// No two gaps may sit next to each other in the row.
		for (int i = 1; i < row.Length; i++) Assert.False(row[i].name == "Gap(Clone)" && row[i - 1].name == "Gap(Clone)");
		Assert.Equal("0", Shown("Score"));
	}

	[Fact]
	public void OneStepScoresMovesTheRowAndLandsReadyForTheNext()
	{
		StartRun();
		PlatformBlock next = Row()[1];
		// After one Space and 1.5 s, the block that was second is expected at the origin with the
		// player parented to it. The row moves toward the player.
		Play("Space", "wait 1.5");
		PlayerController player = Object.FindObjectOfType<PlayerController>();
		Assert.Equal("1", Shown("Score"));
		Assert.Equal(Vector3.zero, next.transform.position);
		Assert.Equal(next.transform, player.transform.parent);
		Assert.Equal(0.5f, player.transform.position.y, 2);
		Assert.True(player.ObjectReady);
		Play("Space", "wait 1.5");
		Assert.Equal("2", Shown("Score"));
		// At half speed the press lands in a frame with no fixed step.
		Time.timeScale = 0.5f;
		// At half speed, three seconds of wait is 1.5 s of game time, the same as the earlier
		// steps.
		Play("Space", "wait 3");
		Assert.Equal("3", Shown("Score"));
	}

	[Fact]
	public void TwoStepsScoreTwoFromOneJump()
	{
		StartRun();
		PlatformBlock second = Row()[2];
		// UpArrow crosses two blocks in one jump and scores one point for each.
		Play("UpArrow", "wait 2");
		Assert.Equal("2", Shown("Score"));
		Assert.Equal(second.transform, Object.FindObjectOfType<PlayerController>().transform.parent);
	}

	[Fact]
	public void DifficultyRisesEveryFivePointsAndAFallingPlatformDrops()
	{
		StartRun();
		ScoreKeeper keeper = Object.FindObjectOfType<ScoreKeeper>();
		// These presses score 1 + 2 + 1 = 4, below the first threshold of 5, so the difficulty
		// stays at 1.
		Play("Space", "wait 1.5", "UpArrow", "wait 2", "Space", "wait 1.5");
		Assert.Equal(1f, keeper.CurrentDifficulty);
		// Reaching 6 passes 5, and the difficulty value drops by 0.1 to 0.9.
		Play("UpArrow", "wait 2");
		Assert.Equal(0.9f, keeper.CurrentDifficulty, 4);
		PlatformBlock falling = Row().First(b => b.transform.position == Vector3.forward);
		Assert.Equal("FallingPlatform(Clone)", falling.name);
		Play("Space", "wait 1");
		// The falling block copies the current difficulty as its delay. One second after the step
		// it is still at height 0, and it is below -1 by 2.5 s.
		Assert.Equal(0.9f, falling.GetComponent<StepTrigger>().delay, 4);
		Assert.Equal(0, falling.transform.position.y);
		Play("wait 1.5");
		Assert.True(falling.transform.position.y < -1);
	}

	[Fact]
	public void WalkingIntoAGapEndsTheRunAndSavesTheHighScore()
	{
		StartRun();
		// The last Space in this sequence lands in a gap at a score of 5. Because prefs were
		// cleared, 5 is a new high score and is saved.
		Play("Space", "wait 1.5", "UpArrow", "wait 2", "Space", "wait 1.5", "Space", "wait 2");
		Assert.Equal(("Score: 5", "New High Score!", 5), (Shown("FinalScore"), Shown("HighScoreText"), PlayerPrefs.GetInt("HighScore")));
		Assert.Equal("Game Over", Find<AudioSource>("Music").clip.name);
		Assert.False(Object.FindObjectOfType<ScoreKeeper>().InGameScoreboard.activeSelf);
		// M leads back to the menu, which reads the saved high score.
		Play("M", "wait 1.5");
		Assert.Equal("5", Shown("HighScore"));
	}

	[Fact]
	public void PauseStopsTheGameUntilPressedAgain()
	{
		StartRun();
		// While paused, the time scale is 0, and a Space press neither moves the player nor
		// scores.
		Play("P", "Space", "wait 1");
		Assert.Equal(("Resume", 0f), (Shown("PauseButton"), Time.timeScale));
		Assert.Equal("0", Shown("Score"));
		// The second P resumes play. After that, a Space press scores as usual.
		Play("P", "wait 1.5", "Space", "wait 1.5");
		Assert.Equal(("Pause", 1f), (Shown("PauseButton"), Time.timeScale));
		Assert.Equal("1", Shown("Score"));
	}

	[Fact]
	public void ReturnRestartsMGoesToTheMenuWithAFadeAndEscapeQuits()
	{
		StartRun();
		// Return during a run restarts it with the score back at 0.
		Play("Space", "wait 1.5", "Return");
		Assert.Equal("0", Shown("Score"));
		// Half a second after M, the fader is more than half opaque and the Game scene is still
		// active; the Menu scene is active by 1.1 s.
		Play("wait 1", "M", "wait 0.5");
		Assert.True(Find<Image>("Fader").color.a > 0.5f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Play("wait 0.6");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		bool quit = false;
		// Quitting is seen through Application.quitting, because the Escape handler is not called
		// directly.
		Application.quitting += () => quit = true;
		Play("Escape");
		Assert.True(quit);
	}
}
