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
		obj.transform.SetParent(parent, false);
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	static T Add<T>(GameObject obj) where T : Component, new()
	{
		return obj.AddComponent<T>();
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<SpriteRenderer>();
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
		Text label = Add<Text>(Make(name, x, y, parent, true));
		label.text = text;
		return label;
	}

	static Button MakeButton(string name, float x, float y, Transform parent = null)
	{
		GameObject obj = Make(name, x, y, parent, true);
		Add<Image>(obj);
		Add<UI_Button_PlayAudio>(obj).pickUpSound = new AudioClip("Button Click");
		return Add<Button>(obj);
	}

	static void MakeCamera(float y)
	{
		GameObject cameraObject = Make(Game_Constants.MAIN_CAMERA_NAME, 0, y);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, y, -10);
		Add<Camera>(cameraObject).orthographicSize = 5;
	}

	static void MakeAudioPlayers()
	{
		GameObject music = Make(Game_Constants.MUSIC_PLAYER_NAME, 0, 0);
		Add<AudioSource>(music).clip = new AudioClip("Music");
		Add<UI_AudioSource>(music).saveName = "MusicPlayer";

		GameObject sounds = Make(Game_Constants.SOUND_EFFECT_PLAYER_NAME, 0, 0);
		Add<AudioSource>(sounds).playOnAwake = false;
		Add<UI_AudioSource>(sounds).saveName = "SoundEffectPlayer";
	}

	static void BuildSplash()
	{
		MakeCamera(0);
		GameObject logo = Make("Splash Logo", 0, 0);
		Add<SpriteRenderer>(logo);
		UI_SplashScreen splash = Add<UI_SplashScreen>(logo);
		splash.nextScene = "Main Menu";
		splash.fadeTime = 1f;
	}

	static void BuildMainMenu()
	{
		MakeCamera(0);
		MakeAudioPlayers();

		GameObject play = Make("Play", 0, 1);
		Add<SpriteRenderer>(play);
		BoxCollider playCollider = Add<BoxCollider>(play);
		playCollider.size = new Vector3(3, 1, 1);
		UI_Button_ChangeScene playButton = Add<UI_Button_ChangeScene>(play);
		playButton.buttonCollider = playCollider;
		playButton.nextLevel = "Level Select";

		GameObject settingsMenu = Make("Settings Menu", 0, 0, null, true);
		Add<Image>(settingsMenu);

		Button settings = MakeButton("Settings Button", 0, -300);
		UI_MenuOpenButton opener = Add<UI_MenuOpenButton>(settings.gameObject);
		opener.menuObjectToOpen = settingsMenu;
		settings.onClick.AddListener(opener.OpenMenu);

		Button back = MakeButton("Back Button", 0, -200, settingsMenu.transform);
		UI_MenuBackButton closer = Add<UI_MenuBackButton>(back.gameObject);
		closer.menuParentObject = settingsMenu;
		back.onClick.AddListener(closer.CloseMenu);

		GameObject musicToggle = Make("Music Toggle", 0, 100, settingsMenu.transform, true);
		UI_MusicToggle music = Add<UI_MusicToggle>(musicToggle);
		Add<Toggle>(musicToggle).onValueChanged.AddListener(isOn => music.MusicToggled());

		GameObject soundToggle = Make("Sound Toggle", 0, 0, settingsMenu.transform, true);
		UI_SoundEffectsToggle sound = Add<UI_SoundEffectsToggle>(soundToggle);
		Add<Toggle>(soundToggle).onValueChanged.AddListener(isOn => sound.SoundEffectsToggled());

		settingsMenu.SetActive(false);
	}

	static void BuildLevelSelect()
	{
		MakeCamera(0);
		MakeAudioPlayers();

		for (int level = 1; level <= 2; level++)
		{
			string prefix = "Level " + level;
			Button button = MakeButton(prefix + " Button", 0, 400 - 400 * level);
			Transform parent = button.transform;

			UI_LevelSelectButton levelButton = Add<UI_LevelSelectButton>(button.gameObject);
			levelButton.levelNumber = level;
			levelButton.levelNameText = MakeText(prefix + " Name", 0, 60, parent, prefix);
			levelButton.bestTimeText = MakeText(prefix + " Best Time", 0, -60, parent);
			levelButton.timeBadge = Make(prefix + " Time Badge", -100, 0, parent, true);
			levelButton.appleBadge = Make(prefix + " Apple Badge", 0, 0, parent, true);
			levelButton.masteryBadge = Make(prefix + " Mastery Badge", 100, 0, parent, true);
			levelButton.checkMark = Make(prefix + " Check Mark", 200, 0, parent, true);
			foreach (GameObject badge in new[] { levelButton.timeBadge, levelButton.appleBadge, levelButton.masteryBadge, levelButton.checkMark })
			{
				Add<SpriteRenderer>(badge);
			}

			UI_Button_ChangeScene changeScene = Add<UI_Button_ChangeScene>(button.gameObject);
			changeScene.nextLevel = prefix;
			button.onClick.AddListener(changeScene.TransitionToNextScene);
		}
	}

	static void BuildLevel(int levelNumber, string levelName, int parTimeSeconds)
	{
		MakeCamera(0);

		GameObject levelScripts = Make(Game_Constants.LEVEL_SCRIPTS_NAME, 0, 0);
		Level_Info info = Add<Level_Info>(levelScripts);
		info.levelNumber = levelNumber;
		info.levelName = levelName;
		info.parTimeSeconds = parTimeSeconds;
		Add<Level_VictoryManager>(levelScripts);
		Add<Level_PauseManager>(levelScripts);

		MakeAudioPlayers();
		Resources.Add(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME, Prefab(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME));
		Resources.Add("Ring Glow", Prefab("Ring Glow"));

		MakeWorld();
		MakePlayer();
		MakeHUD();
		MakeVictoryMenu();

		Add<Level_VerticalCamera>(GameObject.Find(Game_Constants.MAIN_CAMERA_NAME));
	}

	static GameObject MakeBox(string name, float x, float y, float width, float height)
	{
		GameObject box = Make(name, x, y);
		Add<SpriteRenderer>(box);
		Add<BoxCollider2D>(box).size = new Vector2(width, height);
		return box;
	}

	static void MakeWorld()
	{
		GameObject ground = MakeBox("Ground", 0, -0.5f, 40, 1);
		ground.tag = Game_Constants.GROUND_TAG;
		ground.layer = 8;

		Add<Level_PlayerSpawnPoint>(Make(Game_Constants.PLAYER_SPAWN_POINT_OBJECT_NAME, 0, 0.5f));

		MakeHold("Hold Left", -1.2f, 3);
		MakeHold("Hold Right", 1.2f, 3);
		MakeHold("Hold Top", 0, 5.5f);

		MakeApple("Apple 1", 1.3f, 0.5f);
		MakeApple("Apple 2", 0, 9);

		GameObject mushroom = MakeBox("Mushroom", -2.3f, 0.25f, 0.6f, 0.5f);
		Add<Animator>(mushroom);
		Add<Prop_BouncyMushroom>(mushroom).sporeParticle = Particle("Spore Particle");

		Add<Prop_BouncyMohawk>(MakeBox("Mohawk", 2.3f, 0.25f, 0.6f, 0.5f));

		Prop_MoveBackAndForth platform = Add<Prop_MoveBackAndForth>(MakeBox("Moving Platform", -2.2f, 8, 1, 0.2f));
		platform.startPos = new Vector2(-2.2f, 8);
		platform.endPos = new Vector2(-1.2f, 8);
		platform.cycleDurationSeconds = 2f;

		Prop_PlayAudioOnCollision log = Add<Prop_PlayAudioOnCollision>(MakeBox("Log", 0, 13.5f, 1.5f, 0.4f));
		log.pickUpSound = new AudioClip("Log Thud");
		log.particlesToSpawn = Particle("Log Dust");

		GameObject star = Make("Star", 0, 0, Make(Game_Constants.FINISH_PLATFORM_NAME, 0, 11).transform);
		Add<SpriteRenderer>(star);
		Add<CircleCollider2D>(star).isTrigger = true;
		Add<Level_FinishPlatform>(star).victorySound = new AudioClip("Victory");
	}

	static void MakeHold(string name, float x, float y)
	{
		GameObject hold = Make(name, x, y);
		hold.tag = Game_Constants.GRABBABLE_TAG;
		Add<SpriteRenderer>(hold);
		Add<Rigidbody2D>(hold);
		Add<CircleCollider2D>(hold).radius = 0.3f;
		Add<Animator>(hold);
		Prop_Grabbable grabbable = Add<Prop_Grabbable>(hold);
		grabbable.grabSound = new AudioClip("Grab");
		grabbable.releaseSound = new AudioClip("Release");
	}

	static void MakeApple(string name, float x, float y)
	{
		GameObject apple = Make(name, x, y);
		apple.tag = Game_Constants.COLLECTIBLE_TAG;
		Add<SpriteRenderer>(apple);
		CircleCollider2D appleCollider = Add<CircleCollider2D>(apple);
		appleCollider.radius = 0.3f;
		appleCollider.isTrigger = true;
		Prop_CollectibleApple collectible = Add<Prop_CollectibleApple>(apple);
		collectible.pickUpSound = new AudioClip("Apple Pickup");
		collectible.appleParticle = Particle("Apple Particle");
	}

	static void MakePlayer()
	{
		GameObject player = Make("Moji", 0, 0.5f);
		player.tag = Game_Constants.PLAYER_TAG;
		Add<SpriteRenderer>(player);
		Add<Rigidbody2D>(player);
		Add<CircleCollider2D>(player).radius = Game_Constants.PLAYER_RADIUS;
		Add<Animator>(player);
		Add<TargetJoint2D>(player).autoConfigureTarget = false;
		Add<Player_ArmsController>(player);
		Add<Player_ArmSockets>(player);
		Player_AimAndLaunch aim = Add<Player_AimAndLaunch>(player);
		aim.aimMaterial = new Material();
		aim.aimBackSound = new AudioClip("Aim Back");
		aim.launchSound = new AudioClip("Launch");
		Add<Player_Swing>(player);
		Add<Player_InputHandler>(player);
		Add<Player_MoveLeftAndRight>(player);
		Player_GroundChecker groundChecker = Add<Player_GroundChecker>(player);
		groundChecker.collideWithGroundSound = new AudioClip("Ground Thud");
		groundChecker.dustParticle = Particle("Dust Particle");
		Add<Player_ClampVelocity>(player);
		Add<Player_Squish>(player);

		GameObject leafParticle = Particle("Leaf Particle");
		foreach (string arm in new[] { Game_Constants.LEFT_ARM_TAG, Game_Constants.RIGHT_ARM_TAG })
		{
			GameObject armObject = Make(arm, arm == Game_Constants.LEFT_ARM_TAG ? -0.5f : 0.5f, 0, player.transform);
			Add<Player_ArmPhysics>(armObject).LeafParticle = leafParticle;
			Add<Player_ArmRenderer>(armObject).armMaterial = new Material();
		}

		Add<SpriteRenderer>(Make(Game_Constants.MOJI_GLOW_NAME, 0, 0, player.transform));
	}

	static void MakeHUD()
	{
		Transform timer = Make(Game_Constants.HUD_LEVEL_TIMER_OBJECT_NAME, 0, 900, null, true).transform;
		Add<UI_LevelTimer>(timer.gameObject);
		MakeText(Game_Constants.HUD_LEVEL_TIMER_TEXT_NAME, 0, 0, timer);
		MakeText(Game_Constants.HUD_LEVEL_GOAL_TIME_TEXT_NAME, 0, -40, timer);

		Add<UI_CollectibleCounter>(MakeText(Game_Constants.COLLECTIBLE_COUNTER_OBJECT_NAME, 400, 900, null).gameObject);

		Transform summary = Make(Game_Constants.HUD_LEVEL_SUMMARY_NAME, 0, 300, null, true).transform;
		Add<UI_LevelSummary>(summary.gameObject);
		MakeText(Game_Constants.HUD_LEVEL_NUMBER_NAME, 0, 60, summary);
		MakeText(Game_Constants.HUD_LEVEL_NAME_NAME, 0, 0, summary);
		Add<Image>(Make("Goal Clock", -150, 0, MakeText(Game_Constants.HUD_LEVEL_GOAL_TIME_NAME, 0, -60, summary).transform, true));

		MakeButton(Game_Constants.SKIP_OVERVIEW_NAME, 0, -800);
		GameObject pauseButton = Make("Pause Button", -450, 900, null, true);
		Add<Image>(pauseButton);
		Add<UI_PauseButton>(pauseButton);

		Add<Image>(Make(Game_Constants.PAUSE_MENU_OVERLAY_NAME, 0, 0, null, true));
		GameObject pauseMenu = Make(Game_Constants.PAUSE_MENU_NAME, 0, 0, null, true);
		Add<Image>(pauseMenu);
		Add<UI_PauseModal>(pauseMenu);
		GameObject resume = Make("Resume Button", 0, 100, pauseMenu.transform, true);
		Add<Image>(resume);
		Add<UI_ResumeButton>(resume);
		MakeRestartAndExitButtons("", pauseMenu.transform);
	}

	// The pause menu and the victory panel each have a restart and an exit button
	static void MakeRestartAndExitButtons(string prefix, Transform parent)
	{
		Button restart = MakeButton(prefix + "Restart Button", 0, 0, parent);
		restart.onClick.AddListener(Add<UI_RestartButton>(restart.gameObject).RestartLevel);
		Button exit = MakeButton(prefix + "Exit Button", 0, -100, parent);
		exit.onClick.AddListener(Add<UI_ExitButton>(exit.gameObject).ExitToMainMenu);
	}

	static void MakeVictoryMenu()
	{
		Add<Image>(Make(Game_Constants.LEVEL_VICTORY_BANNER_NAME, 0, 1200, null, true));
		Transform modal = Make(Game_Constants.LEVEL_VICTORY_MODAL_NAME, 100, -1400, null, true).transform;
		Add<Image>(modal.gameObject);
		MakeRestartAndExitButtons("Victory ", modal);

		string[] badges = { Game_Constants.LEVEL_VICTORY_TIME_BADGE_NAME, Game_Constants.LEVEL_VICTORY_APPLE_BADGE_NAME, Game_Constants.LEVEL_VICTORY_MASTERY_BADGE_NAME };
		for (int i = 0; i < badges.Length; i++)
		{
			GameObject badgeObject = Make(badges[i], 200 * i - 200, 0, modal, true);
			Add<Image>(badgeObject);
			Add<Image>(Make(badges[i] + " Red X", 0, 0, badgeObject.transform, true));
			MakeText(badges[i] + " Description", 0, -100, badgeObject.transform, badges[i]);

			UI_VictoryMenuBadge badge = Add<UI_VictoryMenuBadge>(badgeObject);
			badge.flyInSound = new AudioClip("Badge Fly In");
			badge.successFinishSound = new AudioClip("Badge Success");
			badge.failureSound = new AudioClip("Badge Failure");
			badge.glowStartPositions = new GameObject[4];
			for (int j = 0; j < 4; j++)
			{
				badge.glowStartPositions[j] = Make(badges[i] + " Glow Start " + j, j < 2 ? 80 : -80, j == 1 || j == 2 ? -80 : 80, badgeObject.transform, true);
			}
		}
	}
}
