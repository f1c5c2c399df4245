/*
 * Builds each named scene's objects in code when Host's scene-loaded handler passes the name, and
 * throws ArgumentException for any other name. Small helpers create objects, attach components,
 * set their public fields and hook button listeners, so scripts that later look objects up by name
 * find them. Behaviours added here do not start during the build; the engine calls Start on a
 * later frame for those active in the hierarchy. Prefab and Particle make templates that are taken
 * out of the scene's object list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the scene files would hold them, with the scripts attached and
/// their public fields set as the editor would. Art, sounds and particles are blank, named
/// placeholders.
/// </summary>
public static class Scenes
{
	public static void Build(string sceneName)
	{
		switch (sceneName)
		{
			case "Splash":
				BuildSplash();
				break;
			case "Main Menu":
				BuildMainMenu();
				break;
			case "Level Select":
				BuildLevelSelect();
				break;
			case "Level 1":
				// Par times are whole seconds, e.g. 30 for level 1, which Game_Utils splits into 0
				// minutes and 30 seconds.
				BuildLevel(1, "First Climb", 30);
				break;
			case "Level 2":
				BuildLevel(2, "Higher Ground", 25);
				break;
			default:
				throw new System.ArgumentException("no scene named " + sceneName);
		}
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, bool isUI = false)
	{
		GameObject obj = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// Parenting before setting localPosition makes x and y relative to the parent, e.g. "Level
		// 1 Best Time" at -60 sits 60 below its button; a null parent leaves the object at the
		// root.
		obj.transform.SetParent(parent, false);
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<SpriteRenderer>();
		// Outside the scene's list the template is neither updated, shown by show, nor destroyed
		// when the scene changes.
		Engine.MakePrefab(prefab);
		return prefab;
	}

	static GameObject Particle(string name)
	{
		GameObject particle = Prefab(name);
		particle.AddComponent<Prop_TimedLife>().TimeUntilDestroyed = 1f;
		return particle;
	}

	static Text MakeText(string name, float x, float y, Transform parent, string text = "")
	{
		Text label = Make(name, x, y, parent, true).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button MakeButton(string name, float x, float y, Transform parent = null)
	{
		GameObject obj = Make(name, x, y, parent, true);
		obj.AddComponent<Image>();
		// Every button gets a click-sound script with a blank placeholder clip; the Button is
		// added last and returned so callers can hook onClick.
		obj.AddComponent<UI_Button_PlayAudio>().pickUpSound = new AudioClip("Button Click");
		return obj.AddComponent<Button>();
	}

	static GameObject MakeCamera(float y)
	{
		GameObject cameraObject = Make(Game_Constants.MAIN_CAMERA_NAME, 0, y);
		// Camera.main, which Host's pointer mapping and Game_Utils' world-position lookups use,
		// finds the camera by this tag.
		cameraObject.tag = "MainCamera";
		// Make puts the camera on the z = 0 plane; it is then moved back to z = -10, behind the
		// level at z = 0.
		cameraObject.transform.position = new Vector3(0, y, -10);
		cameraObject.AddComponent<Camera>().orthographicSize = 5;
		return cameraObject;
	}

	static void MakeAudioPlayers()
	{
		GameObject music = Make(Game_Constants.MUSIC_PLAYER_NAME, 0, 0);
		// The music source has a clip, so if its play-on-awake is on the engine plays it after
		// Start; the sound effect source has neither, so it never plays on start.
		music.AddComponent<AudioSource>().clip = new AudioClip("Music");
		music.AddComponent<UI_AudioSource>().saveName = "MusicPlayer";

		GameObject sounds = Make(Game_Constants.SOUND_EFFECT_PLAYER_NAME, 0, 0);
		sounds.AddComponent<AudioSource>().playOnAwake = false;
		sounds.AddComponent<UI_AudioSource>().saveName = "SoundEffectPlayer";
	}

	static void BuildSplash()
	{
		MakeCamera(0);
		GameObject logo = Make("Splash Logo", 0, 0);
		logo.AddComponent<SpriteRenderer>();
		UI_SplashScreen splash = logo.AddComponent<UI_SplashScreen>();
		splash.nextScene = "Main Menu";
		splash.fadeTime = 1f;
	}

	static void BuildMainMenu()
	{
		MakeCamera(0);
		MakeAudioPlayers();

		GameObject play = Make("Play", 0, 1);
		play.AddComponent<SpriteRenderer>();
		// Play is a world sprite with a 3 by 1 box collider handed to its change-scene script, and
		// has no UI Button, so no onClick listener is added for it.
		BoxCollider playCollider = play.AddComponent<BoxCollider>();
		playCollider.size = new Vector3(3, 1, 1);
		UI_Button_ChangeScene playButton = play.AddComponent<UI_Button_ChangeScene>();
		playButton.buttonCollider = playCollider;
		playButton.nextLevel = "Level Select";

		GameObject settingsMenu = Make("Settings Menu", 0, 0, null, true);
		settingsMenu.AddComponent<Image>();

		Button settings = MakeButton("Settings Button", 0, -300);
		UI_MenuOpenButton opener = settings.gameObject.AddComponent<UI_MenuOpenButton>();
		opener.menuObjectToOpen = settingsMenu;
		// The settings button sits at the root, outside the menu it opens, so it stays reachable
		// while the menu is hidden.
		settings.onClick.AddListener(opener.OpenMenu);

		Button back = MakeButton("Back Button", 0, -200, settingsMenu.transform);
		UI_MenuBackButton closer = back.gameObject.AddComponent<UI_MenuBackButton>();
		closer.menuParentObject = settingsMenu;
		back.onClick.AddListener(closer.CloseMenu);

		GameObject musicToggle = Make("Music Toggle", 0, 100, settingsMenu.transform, true);
		UI_MusicToggle music = musicToggle.AddComponent<UI_MusicToggle>();
		// The toggle's new value is not passed on; the script's method is called without arguments
		// on each change.
		musicToggle.AddComponent<Toggle>().onValueChanged.AddListener(isOn => music.MusicToggled());

		GameObject soundToggle = Make("Sound Toggle", 0, 0, settingsMenu.transform, true);
		UI_SoundEffectsToggle sound = soundToggle.AddComponent<UI_SoundEffectsToggle>();
		soundToggle.AddComponent<Toggle>().onValueChanged.AddListener(isOn => sound.SoundEffectsToggled());

		// The menu is deactivated only after its children are attached, so they are inactive too
		// until it opens: GameObject.Find does not see them and their behaviours do not start
		// until then.
		settingsMenu.SetActive(false);
	}

	static void BuildLevelSelect()
	{
		MakeCamera(0);
		MakeAudioPlayers();

		for (int level = 1; level <= 2; level++)
		{
			string prefix = "Level " + level;
			// Buttons stack 400 units apart: level 1 at y 0, level 2 at y -400.
			Button button = MakeButton(prefix + " Button", 0, 400 - 400 * level);
			Transform parent = button.transform;

			UI_LevelSelectButton levelButton = button.gameObject.AddComponent<UI_LevelSelectButton>();
			levelButton.levelNumber = level;
			levelButton.levelNameText = MakeText(prefix + " Name", 0, 60, parent, prefix);
			levelButton.bestTimeText = MakeText(prefix + " Best Time", 0, -60, parent);
			// The four markers sit in a row at x -100, 0, 100 and 200 on the button.
			levelButton.timeBadge = Make(prefix + " Time Badge", -100, 0, parent, true);
			levelButton.appleBadge = Make(prefix + " Apple Badge", 0, 0, parent, true);
			levelButton.masteryBadge = Make(prefix + " Mastery Badge", 100, 0, parent, true);
			levelButton.checkMark = Make(prefix + " Check Mark", 200, 0, parent, true);
			foreach (GameObject badge in new[] { levelButton.timeBadge, levelButton.appleBadge, levelButton.masteryBadge, levelButton.checkMark })
			{
				badge.AddComponent<SpriteRenderer>();
			}

			UI_Button_ChangeScene changeScene = button.gameObject.AddComponent<UI_Button_ChangeScene>();
			// The target scene name equals the prefix, which matches Build's "Level 1" and "Level
			// 2" cases.
			changeScene.nextLevel = prefix;
			button.onClick.AddListener(changeScene.TransitionToNextScene);
		}
	}

	static void BuildLevel(int levelNumber, string levelName, int parTimeSeconds)
	{
		GameObject levelCamera = MakeCamera(0);

		GameObject levelScripts = Make(Game_Constants.LEVEL_SCRIPTS_NAME, 0, 0);
		// The level info, victory manager and pause manager share one object, which Game_Utils
		// looks up by name to reach each of them.
		Level_Info info = levelScripts.AddComponent<Level_Info>();
		info.levelNumber = levelNumber;
		info.levelName = levelName;
		info.parTimeSeconds = parTimeSeconds;
		levelScripts.AddComponent<Level_VictoryManager>();
		levelScripts.AddComponent<Level_PauseManager>();

		MakeAudioPlayers();
		// Registered prefabs can be fetched by these names through Resources.Load.
		Resources.Add(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME, Prefab(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME));
		Resources.Add("Ring Glow", Prefab("Ring Glow"));

		MakeWorld();
		MakePlayer();
		MakeHUD();
		MakeVictoryMenu();

		// Level_VerticalCamera's Start finds the skip-overview button and finish platform by name,
		// and later the summary and timer, all built above.
		levelCamera.AddComponent<Level_VerticalCamera>();
	}

	static GameObject MakeBox(string name, float x, float y, float width, float height)
	{
		GameObject box = Make(name, x, y);
		box.AddComponent<SpriteRenderer>();
		box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return box;
	}

	static void MakeWorld()
	{
		// The ground is 40 wide and 1 tall, centred at y -0.5, so its top surface lies at y 0.
		GameObject ground = MakeBox("Ground", 0, -0.5f, 40, 1);
		ground.tag = Game_Constants.GROUND_TAG;
		ground.layer = 8;

		Make(Game_Constants.PLAYER_SPAWN_POINT_OBJECT_NAME, 0, 0.5f).AddComponent<Level_PlayerSpawnPoint>();

		MakeHold("Hold Left", -1.2f, 3);
		MakeHold("Hold Right", 1.2f, 3);
		MakeHold("Hold Top", 0, 5.5f);

		MakeApple("Apple 1", 1.3f, 0.5f);
		MakeApple("Apple 2", 0, 9);

		GameObject mushroom = MakeBox("Mushroom", -2.3f, 0.25f, 0.6f, 0.5f);
		mushroom.AddComponent<Animator>();
		mushroom.AddComponent<Prop_BouncyMushroom>().sporeParticle = Particle("Spore Particle");

		MakeBox("Mohawk", 2.3f, 0.25f, 0.6f, 0.5f).AddComponent<Prop_BouncyMohawk>();

		Prop_MoveBackAndForth platform = MakeBox("Moving Platform", -2.2f, 8, 1, 0.2f).AddComponent<Prop_MoveBackAndForth>();
		platform.startPos = new Vector2(-2.2f, 8);
		platform.endPos = new Vector2(-1.2f, 8);
		platform.cycleDurationSeconds = 2f;

		Prop_PlayAudioOnCollision log = MakeBox("Log", 0, 13.5f, 1.5f, 0.4f).AddComponent<Prop_PlayAudioOnCollision>();
		log.pickUpSound = new AudioClip("Log Thud");
		log.particlesToSpawn = Particle("Log Dust");

		// The star is a child at local (0, 0) of the finish platform at y 11, so both share that
		// world position, where the camera's overview begins.
		GameObject star = Make("Star", 0, 0, Make(Game_Constants.FINISH_PLATFORM_NAME, 0, 11).transform);
		star.AddComponent<SpriteRenderer>();
		// Level_FinishPlatform hides the star by turning off this renderer and collider, so both
		// must be on the same object as the script.
		star.AddComponent<CircleCollider2D>().isTrigger = true;
		star.AddComponent<Level_FinishPlatform>().victorySound = new AudioClip("Victory");
	}

	static void MakeHold(string name, float x, float y)
	{
		GameObject hold = Make(name, x, y);
		hold.tag = Game_Constants.GRABBABLE_TAG;
		hold.AddComponent<SpriteRenderer>();
		hold.AddComponent<Rigidbody2D>();
		hold.AddComponent<CircleCollider2D>().radius = 0.3f;
		hold.AddComponent<Animator>();
		Prop_Grabbable grabbable = hold.AddComponent<Prop_Grabbable>();
		grabbable.grabSound = new AudioClip("Grab");
		grabbable.releaseSound = new AudioClip("Release");
	}

	static void MakeApple(string name, float x, float y)
	{
		GameObject apple = Make(name, x, y);
		apple.tag = Game_Constants.COLLECTIBLE_TAG;
		apple.AddComponent<SpriteRenderer>();
		CircleCollider2D appleCollider = apple.AddComponent<CircleCollider2D>();
		appleCollider.radius = 0.3f;
		appleCollider.isTrigger = true;
		Prop_CollectibleApple collectible = apple.AddComponent<Prop_CollectibleApple>();
		collectible.pickUpSound = new AudioClip("Apple Pickup");
		collectible.appleParticle = Particle("Apple Particle");
	}

	static void MakePlayer()
	{
		GameObject player = Make("Moji", 0, 0.5f);
		player.tag = Game_Constants.PLAYER_TAG;
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<CircleCollider2D>().radius = Game_Constants.PLAYER_RADIUS;
		player.AddComponent<Animator>();
		player.AddComponent<TargetJoint2D>().autoConfigureTarget = false;
		player.AddComponent<Player_ArmsController>();
		player.AddComponent<Player_ArmSockets>();
		Player_AimAndLaunch aim = player.AddComponent<Player_AimAndLaunch>();
		aim.aimMaterial = new Material();
		aim.aimBackSound = new AudioClip("Aim Back");
		aim.launchSound = new AudioClip("Launch");
		player.AddComponent<Player_Swing>();
		player.AddComponent<Player_InputHandler>();
		player.AddComponent<Player_MoveLeftAndRight>();
		Player_GroundChecker groundChecker = player.AddComponent<Player_GroundChecker>();
		groundChecker.collideWithGroundSound = new AudioClip("Ground Thud");
		groundChecker.dustParticle = Particle("Dust Particle");
		player.AddComponent<Player_ClampVelocity>();
		player.AddComponent<Player_Squish>();

		GameObject leafParticle = Particle("Leaf Particle");
		foreach (string arm in new[] { Game_Constants.LEFT_ARM_TAG, Game_Constants.RIGHT_ARM_TAG })
		{
			// Arms are children of the player, named by their tags, at local x -0.5 for the left
			// and 0.5 for the right.
			GameObject armObject = Make(arm, arm == Game_Constants.LEFT_ARM_TAG ? -0.5f : 0.5f, 0, player.transform);
			armObject.AddComponent<Player_ArmPhysics>().LeafParticle = leafParticle;
			armObject.AddComponent<Player_ArmRenderer>().armMaterial = new Material();
		}

		Make(Game_Constants.MOJI_GLOW_NAME, 0, 0, player.transform).AddComponent<SpriteRenderer>();
	}

	static void MakeHUD()
	{
		// The timer object holds the timer script and its two texts; Level_VerticalCamera finds it
		// by name and starts the timer when the overview ends.
		Transform timer = Make(Game_Constants.HUD_LEVEL_TIMER_OBJECT_NAME, 0, 900, null, true).transform;
		timer.gameObject.AddComponent<UI_LevelTimer>();
		MakeText(Game_Constants.HUD_LEVEL_TIMER_TEXT_NAME, 0, 0, timer);
		MakeText(Game_Constants.HUD_LEVEL_GOAL_TIME_TEXT_NAME, 0, -40, timer);

		MakeText(Game_Constants.COLLECTIBLE_COUNTER_OBJECT_NAME, 400, 900, null).gameObject.AddComponent<UI_CollectibleCounter>();

		// This summary is the panel Level_VerticalCamera hides or fades out when the overview
		// ends.
		Transform summary = Make(Game_Constants.HUD_LEVEL_SUMMARY_NAME, 0, 300, null, true).transform;
		summary.gameObject.AddComponent<UI_LevelSummary>();
		MakeText(Game_Constants.HUD_LEVEL_NUMBER_NAME, 0, 60, summary);
		MakeText(Game_Constants.HUD_LEVEL_NAME_NAME, 0, 0, summary);
		Make("Goal Clock", -150, 0, MakeText(Game_Constants.HUD_LEVEL_GOAL_TIME_NAME, 0, -60, summary).transform, true).AddComponent<Image>();

		// The skip button gets no listener here; Level_VerticalCamera adds SkipOverview in its
		// Start and deactivates the button once the overview ends.
		MakeButton(Game_Constants.SKIP_OVERVIEW_NAME, 0, -800);
		GameObject pauseButton = Make("Pause Button", -450, 900, null, true);
		pauseButton.AddComponent<Image>();
		pauseButton.AddComponent<UI_PauseButton>();

		// The overlay and pause menu stay active here because Level_PauseManager finds them with
		// GameObject.Find in its Start, which only sees active objects, and then hides them by
		// unpausing.
		Make(Game_Constants.PAUSE_MENU_OVERLAY_NAME, 0, 0, null, true).AddComponent<Image>();
		GameObject pauseMenu = Make(Game_Constants.PAUSE_MENU_NAME, 0, 0, null, true);
		pauseMenu.AddComponent<Image>();
		pauseMenu.AddComponent<UI_PauseModal>();
		GameObject resume = Make("Resume Button", 0, 100, pauseMenu.transform, true);
		resume.AddComponent<Image>();
		resume.AddComponent<UI_ResumeButton>();
		// An empty prefix gives "Restart Button" and "Exit Button"; the victory panel's "Victory "
		// prefix keeps its pair distinct, so a click by name reaches the intended one.
		MakeRestartAndExitButtons("", pauseMenu.transform);
	}

	// The pause menu and the victory panel each have a restart and an exit button
	static void MakeRestartAndExitButtons(string prefix, Transform parent)
	{
		Button restart = MakeButton(prefix + "Restart Button", 0, 0, parent);
		restart.onClick.AddListener(restart.gameObject.AddComponent<UI_RestartButton>().RestartLevel);
		Button exit = MakeButton(prefix + "Exit Button", 0, -100, parent);
		exit.onClick.AddListener(exit.gameObject.AddComponent<UI_ExitButton>().ExitToMainMenu);
	}

	static void MakeVictoryMenu()
	{
		Make(Game_Constants.LEVEL_VICTORY_BANNER_NAME, 0, 1200, null, true).AddComponent<Image>();
		Transform modal = Make(Game_Constants.LEVEL_VICTORY_MODAL_NAME, 100, -1400, null, true).transform;
		modal.gameObject.AddComponent<Image>();
		MakeRestartAndExitButtons("Victory ", modal);

		string[] badges = { Game_Constants.LEVEL_VICTORY_TIME_BADGE_NAME, Game_Constants.LEVEL_VICTORY_APPLE_BADGE_NAME, Game_Constants.LEVEL_VICTORY_MASTERY_BADGE_NAME };
		for (int i = 0; i < badges.Length; i++)
		{
			GameObject badgeObject = Make(badges[i], 200 * i - 200, 0, modal, true);
			badgeObject.AddComponent<Image>();
			Make(badges[i] + " Red X", 0, 0, badgeObject.transform, true).AddComponent<Image>();
			MakeText(badges[i] + " Description", 0, -100, badgeObject.transform, badges[i]);

			UI_VictoryMenuBadge badge = badgeObject.AddComponent<UI_VictoryMenuBadge>();
			badge.flyInSound = new AudioClip("Badge Fly In");
			badge.successFinishSound = new AudioClip("Badge Success");
			badge.failureSound = new AudioClip("Badge Failure");
			badge.glowStartPositions = new GameObject[4];
			for (int j = 0; j < 4; j++)
			{
				// The four glow starts are the corners of a 160 square around the badge: j 0 at
				// (80, 80), 1 at (80, -80), 2 at (-80, -80) and 3 at (-80, 80).
				badge.glowStartPositions[j] = Make(badges[i] + " Glow Start " + j, j < 2 ? 80 : -80, j == 1 || j == 2 ? -80 : 80, badgeObject.transform, true);
			}
		}
	}
}
