/*
 * Builds the menu and game scenes in code. Each public method creates objects, adds components,
 * fills their fields and subscribes handlers to their events, standing in for a scene that Program
 * registers by name. Small helpers make objects, key listeners, colliders and looping music, and
 * Common adds what both scenes share. Game keeps its block templates under an inactive parent and
 * joins the player, platform row, score keeper, music and loaders through events at its end.
 */
using UnityEngine;
using UnityEngine.UI;

// The game's two scenes, built from the project's components and wired as the editor holds them.
public static class Scenes
{
	/// <summary>
	/// The parent is attached before localPosition is set, so the position is relative to that
	/// parent; with no parent it is a world position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject made = new GameObject(name);
		if (parent != null)
		{
			made.transform.parent = parent;
		}
		made.transform.localPosition = position;
		return made;
	}

	/// <summary>
	/// Each key listener is its own root object, and callers subscribe their handlers to its
	/// KeyEvent.
	/// </summary>
	static KeyEventCode Key(string name, KeyCode key)
	{
		KeyEventCode keyEvent = Make(name).AddComponent<KeyEventCode>();
		keyEvent.myKey = key;
		return keyEvent;
	}

	static BoxCollider Box(GameObject owner, Vector3 center, Vector3 size, bool isTrigger = false)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}

	/// <summary>
	/// The clip is made from its name alone. A zero-delay StartUpEvent calls PlayAudio when the
	/// scene's scripts start, and the preference key matches the targetPlayerPref that the menu
	/// slider is given.
	/// </summary>
	static AudioPlayer Music(string name, string track)
	{
		GameObject music = Make(name);
		AudioPlayer player = music.AddComponent<AudioPlayer>();
		player.mySource = music.AddComponent<AudioSource>();
		player.myAudioList.Add(new AudioClip { name = track });
		player.NeedsToLoop = true;
		player.AudioPlayerPref = "MusicVolume";
		StartUpEvent startUp = music.AddComponent<StartUpEvent>();
		startUp.delay = 0;
		startUp.StartEvent += player.PlayAudio;
		return player;
	}

	/// <summary>
	/// Both scenes call this first. Game later finds this camera by type to add CameraFollow, and
	/// only Menu uses the returned VolumeControl.
	/// </summary>
	static VolumeControl Common()
	{
		Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
		VolumeControl volume = Make("VolumeControl").AddComponent<VolumeControl>();
		volume.DefaultVolume = 50;
		ApplicationController application = Make("ApplicationController").AddComponent<ApplicationController>();
		application.ApplicationExitKey = KeyCode.Escape;
		application.ApplicationResetKey = KeyCode.R;
		return volume;
	}

	public static void Menu()
	{
		VolumeControl volume = Common();
		GameObject highScore = Make("HighScore");
		highScore.AddComponent<HighScoreDisplay>().HighScoreText = highScore.AddComponent<Text>();

		GameObject musicVolume = Make("MusicVolume");
		Slider slider = musicVolume.AddComponent<Slider>();
		PlayerPrefSlider prefSlider = musicVolume.AddComponent<PlayerPrefSlider>();
		prefSlider.targetPlayerPref = "MusicVolume";
		prefSlider.defaultValue = 50;
		prefSlider.mySlider = slider;
		prefSlider.intDisplay = Make("MusicVolumeValue", musicVolume.transform).AddComponent<Text>();
		// A change of the slider reaches both handlers in this order: first the PlayerPrefSlider,
		// then the VolumeControl.
		slider.onValueChanged += prefSlider.SetValue;
		slider.onValueChanged += volume.SetNewVolume;

		Music("MenuMusic", "Menu Theme").gameObject.AddComponent<ObjectPermanence>().DestroyInThisScene = "Game";
		Make("ResolutionController").AddComponent<ResolutionController>();
		LevelLoader gameLoader = Make("GameLoader").AddComponent<LevelLoader>();
		gameLoader.sceneName = "Game";
		// sceneName must match the name the scene is registered under in Program, here "Game".
		Key("StartKey", KeyCode.Return).KeyEvent += gameLoader.LoadLevel;
	}

	/// <summary>
	/// A solid block gets the Platform tag and a 1 by 0.5 by 1 box centred at y -0.25. That box
	/// spans y -0.5 to 0, so its top face lies at the block's origin; a gap gets neither the tag
	/// nor a collider.
	/// </summary>
	static GameObject Block<T>(string name, Transform parent, bool solid) where T : PlatformBlock
	{
		GameObject block = Make(name, parent);
		block.AddComponent<T>();
		if (solid)
		{
			block.tag = "Platform";
			Box(block, new Vector3(0, -0.25f, 0), new Vector3(1, 0.5f, 1));
		}
		return block;
	}

	public static void Game()
	{
		Common();
		Transform prefabs = Make("Prefabs").transform;
		// The template parent is switched off before any block is made under it, so the templates
		// stay inactive and serve only as the originals handed to the PlatformController below.
		prefabs.gameObject.SetActive(false);
		GameObject platform = Block<PlatformBlock>("Platform", prefabs, true);
		GameObject gap = Block<PlatformBlock>("Gap", prefabs, false);

		GameObject fallingPlatform = Block<PlatformBlock_Falling>("FallingPlatform", prefabs, true);
		// Besides the solid box from Block, the falling platform gets a thin trigger box spanning
		// y -0.1 to 0.1 around its top face.
		Box(fallingPlatform, Vector3.zero, new Vector3(1, 0.2f, 1), true);
		PlatformBlock_Falling falling = fallingPlatform.GetComponent<PlatformBlock_Falling>();
		falling.fallDelay = 0.5f;
		falling.lowerBoundsPosition = new Vector3(0, -10, 0);
		StepTrigger step = fallingPlatform.AddComponent<StepTrigger>();
		step.RequireTag = true;
		step.ObjectTag = "Player";
		step.TriggerEvent += falling.Fall;

		GameObject sweeperPlatform = Block<PlatformBlock>("SweeperPlatform", prefabs, true);
		// Placed 1 unit left and 0.5 up, the arm's 0.2 by 1 by 0.2 box spans y 0 to 1 above the
		// platform's top face; XOffset and YOffset repeat that 1 and 0.5.
		GameObject arm = Make("Sweeper", sweeperPlatform.transform, new Vector3(-1, 0.5f, 0));
		Box(arm, Vector3.zero, new Vector3(0.2f, 1, 0.2f));
		Obstacle_Sweeper sweeper = arm.AddComponent<Obstacle_Sweeper>();
		sweeper.XOffset = 1;
		sweeper.YOffset = 0.5f;
		sweeper.MovementDelayInSeconds = 1;
		sweeper.SweeperSpeed = 2;

		GameObject world = Make("World");
		// The player's 1-unit-high box, centred at y 0.5, spans y 0 to 1, so the player starts
		// resting on a block top at y 0.
		GameObject player = Make("Player", world.transform, new Vector3(0, 0.5f, 0));
		player.tag = "Player";
		Rigidbody body = player.AddComponent<Rigidbody>();
		Box(player, Vector3.zero, new Vector3(0.9f, 1, 0.9f));
		GameObject graphic = Make("Graphic", player.transform);
		// At local y -0.5 the step hitbox sits at the player's feet: a 0.06-high trigger that
		// overlaps the top face of the block below.
		GameObject hitbox = Make("StepHitbox", player.transform, new Vector3(0, -0.5f, 0));
		Box(hitbox, Vector3.zero, new Vector3(0.7f, 0.06f, 0.7f), true);
		PlayerStepParenting parenting = hitbox.AddComponent<PlayerStepParenting>();
		parenting.MyOriginalRoot = world;
		parenting.MyObject = player;
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.OneStepKey = KeyCode.Space;
		controller.TwoStepKey = KeyCode.UpArrow;
		controller.JumpForce = 150;
		controller.DoubleJumpMultiplier = 1.25f;
		controller.myObjectRigidbody = body;
		controller.playerGraphic = graphic;
		controller.PlayerStepHitbox = hitbox;
		FallingEvent fallingEvent = player.AddComponent<FallingEvent>();
		fallingEvent.body = body;
		fallingEvent.speedThreshold = 10;

		CameraFollow follow = Object.FindObjectOfType<Camera>().gameObject.AddComponent<CameraFollow>();
		follow.target = player.transform;
		follow.offset = new Vector3(5, 4, -3);

		GameObject row = Make("Platforms", null, new Vector3(0, 0, -1));
		PlatformController platforms = row.AddComponent<PlatformController>();
		platforms.SpawnLocation = row.transform;
		platforms.stepOffset = new Vector3(0, 0, 1);
		platforms.initialPlatformsToSpawn = 6;
		platforms.HazardChanceIncrease = 10;
		platforms.DefaultSafePlatform = platform;
		platforms.SafeObstacles = new[] { platform };
		platforms.AvoidableObstacles = new[] { fallingPlatform, sweeperPlatform };
		platforms.UnavoidableObstacles = new[] { gap };

		GameObject inGame = Make("InGameScoreboard");
		GameObject postGame = Make("PostGameScoreboard");
		ScoreKeeper keeper = Make("ScoreKeeper").AddComponent<ScoreKeeper>();
		keeper.InGameScoreboard = inGame;
		keeper.PostGameScoreboard = postGame;
		keeper.ScoreboardDisplay = Make("Score", inGame.transform).AddComponent<Text>();
		keeper.PostGameScoreDisplay = Make("FinalScore", postGame.transform).AddComponent<Text>();
		keeper.PostGameHighScoreDisplay = Make("HighScoreText", postGame.transform).AddComponent<Text>();
		keeper.DifficultyIncreaseScore = 5;
		keeper.DifficultyIncreaseCap = 50;
		keeper.InitialDifficulty = 1;
		keeper.DifficultyIncrease = 0.1f;

		AudioPlayer music = Music("Music", "Game Theme");
		music.myGameOverBGM = new AudioClip { name = "Game Over" };
		// The death zone spans y -5.5 to -4.5 and the solid floor under it spans y -6.5 to -5.5,
		// so a falling body passes through the trigger before it lands. On entry the score keeper
		// is called first, then the music.
		GameObject deathZone = Make("DeathZone", null, new Vector3(0, -5, 0));
		Box(deathZone, Vector3.zero, new Vector3(10, 1, 100), true);
		TriggerEnterEvent death = deathZone.AddComponent<TriggerEnterEvent>();
		death.OnTriggerEnterEvent += keeper.GetEndGameScore;
		death.OnTriggerEnterEvent += music.GameOverBGMChange;
		Box(Make("Floor", null, new Vector3(0, -6, 0)), Vector3.zero, new Vector3(10, 1, 100));

		GameObject pause = Make("PauseButton");
		PauseButton pauseButton = pause.AddComponent<PauseButton>();
		pauseButton.myButton = KeyCode.P;
		pauseButton.gameTimeScale = 1;
		pauseButton.textForPause = "Pause";
		pauseButton.textForResume = "Resume";
		pauseButton.PauseButtonText = pause.AddComponent<Text>();

		GameObject fader = Make("Fader");
		ScreenFader screenFader = fader.AddComponent<ScreenFader>();
		screenFader.fadeSpeed = 2;
		screenFader.screenImage = fader.AddComponent<Image>();
		screenFader.screenImage.color = Color.black;
		fader.AddComponent<StartUpEvent>().StartEvent += screenFader.FadeToClear;

		LevelLoader menuLoader = Make("MenuLoader").AddComponent<LevelLoader>();
		menuLoader.sceneName = "Menu";
		menuLoader.delay = 1;
		menuLoader.LoadEvent += screenFader.FadeToBlack;
		Key("MenuKey", KeyCode.M).KeyEvent += menuLoader.LoadLevelWithDelay;
		Key("RestartKey", KeyCode.Return).KeyEvent += menuLoader.Reload;

		controller.OneStepEvent += platforms.SpawnOne;
		controller.TwoStepEvent += platforms.SpawnTwo;
		platforms.PlatformMoveEvent += keeper.AddToScore;
		// On ConnectEvent, the parenting component's own ConnectToParentObject runs before the
		// controller's StartCooldown.
		parenting.ConnectEvent += parenting.ConnectToParentObject;
		parenting.ConnectEvent += controller.StartCooldown;
		parenting.DisconnectEvent += parenting.DisconnectFromParentObject;
	}
}
