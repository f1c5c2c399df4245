/*
 * Runs the end-of-level sequence once TriggerVictory is called: it saves badge flags and the best
 * time to PlayerPrefs, then Update eases the victory banner and menu onto screen over about two
 * seconds. After that, the three badges animate one after another, time, then apple, then mastery,
 * because each badge's Activate call is given the next step as its completion callback. Reset puts
 * the panels, badges, camera, finish platform, flags and audio back so victory can be triggered
 * again. All references are looked up in Start, so TriggerVictory and Reset need Start to have
 * run.
 */
using UnityEngine;

public class Level_VictoryManager : MonoBehaviour {

	// Victory banner & "Victory Modal"
	private GameObject victoryBanner;
	private GameObject victoryMenu;

	private RectTransform victoryBannerRect;
	private RectTransform victoryMenuRect;

	/// <summary>
	/// Captured in Start. They are the Lerp origins for the fly-in and the positions Reset
	/// restores.
	/// </summary>
	private Vector2 bannerStartPos;
	private Vector2 menuStartPos;

	private bool isVictorious;

	// Menu Badges
	private GameObject appleBadgeObject;
	private UI_VictoryMenuBadge appleBadgeScript;

	private GameObject timeBadgeObject;
	private UI_VictoryMenuBadge timeBadgeScript;

	private GameObject masteryBadgeObject;
	private UI_VictoryMenuBadge masteryBadgeScript;

	// Access to level badge info
	private UI_LevelTimer levelTimer;
	private UI_CollectibleCounter collectibleCounter;

	// Menu flying vars
	private float menuFlyInTime;
	private bool initiateMenuFlyIns;

	// Badge udpate vars
	private bool initiateBadges;

	void Start () {
		victoryBanner = GameObject.Find(Game_Constants.LEVEL_VICTORY_BANNER_NAME);
		victoryMenu = GameObject.Find(Game_Constants.LEVEL_VICTORY_MODAL_NAME);

		victoryBannerRect = victoryBanner.GetComponent<RectTransform>();
		victoryMenuRect = victoryMenu.GetComponent<RectTransform>();

		bannerStartPos = victoryBannerRect.anchoredPosition;
		menuStartPos = victoryMenuRect.anchoredPosition;
		
		appleBadgeObject = GameObject.Find(Game_Constants.LEVEL_VICTORY_APPLE_BADGE_NAME);
		appleBadgeScript = appleBadgeObject.GetComponent<UI_VictoryMenuBadge>();

		timeBadgeObject = GameObject.Find(Game_Constants.LEVEL_VICTORY_TIME_BADGE_NAME);
		timeBadgeScript = timeBadgeObject.GetComponent<UI_VictoryMenuBadge>();
		
		masteryBadgeObject = GameObject.Find(Game_Constants.LEVEL_VICTORY_MASTERY_BADGE_NAME);
		masteryBadgeScript = masteryBadgeObject.GetComponent<UI_VictoryMenuBadge>();

		levelTimer = GameObject.Find(Game_Constants.HUD_LEVEL_TIMER_OBJECT_NAME).GetComponent<UI_LevelTimer>();
		collectibleCounter = GameObject.Find(Game_Constants.COLLECTIBLE_COUNTER_OBJECT_NAME).GetComponent<UI_CollectibleCounter>();

		isVictorious = false;
		initiateMenuFlyIns = false;
		initiateBadges = false;
	}
	
	void Update () {
		if (initiateMenuFlyIns) {
			MenuFlyIn();
		}

		if (initiateBadges) {
			BadgeFlyIns();
		}
	}

	void MenuFlyIn() {
		// The check happens before deltaTime is added, so the last animated frame can push the
		// elapsed time a little past 2 seconds before it is mapped to t.
		if (menuFlyInTime <= 2f) {

			menuFlyInTime += Time.deltaTime;
			float t = Game_Extensions.MapToRange(menuFlyInTime, 0f, 2f, 0f, 1f);

			float bannerT = Game_EasingFuncs.Bounce.Out(t);
			float menuT = Game_EasingFuncs.Bounce.Out(t);

			// Both panels use the same bounce curve toward fixed anchored targets, (0, 230) for
			// the banner and (100, -50) for the menu.
			victoryBannerRect.anchoredPosition = Vector2.Lerp(bannerStartPos, new Vector2(0, 230), bannerT);
			victoryMenuRect.anchoredPosition = Vector2.Lerp(menuStartPos, new Vector2(100, -50), menuT);

		} else {
			// The hand-off happens on the first frame after the animation ends, and Update then
			// calls BadgeFlyIns once.
			initiateMenuFlyIns = false;
			initiateBadges = true;
		}
	}

	/// <summary>
	/// Badge flags are only ever set to 1 here and never cleared, so a badge earned in any run
	/// stays earned. Mastery is saved only when both conditions hold in the same run. Keys take the
	/// form "Level N_TimeBadge".
	/// </summary>
	void SaveBadgeAndTimeInfo() {
		bool isUnderGoalTime = levelTimer.IsUnderGoalTime();
		bool hasCollectedAllApples = collectibleCounter.HasCollectedAllApples();

		string levelInfoString = "Level " + Game_Utils.GetLevelInfo().levelNumber;

		// save whether badges have been achieved 
		if (isUnderGoalTime) {
			PlayerPrefs.SetInt(levelInfoString + "_TimeBadge", 1);
		}

		if (hasCollectedAllApples) {
			PlayerPrefs.SetInt(levelInfoString + "_AppleBadge", 1);
		}

		if (isUnderGoalTime && hasCollectedAllApples) {
			PlayerPrefs.SetInt(levelInfoString + "_MasteryBadge", 1);
		}

		// save the player's best time only if its better than what's already saved
		float bestTime = PlayerPrefs.GetFloat(levelInfoString + "_BestTime", 0f);
		float currentTime = levelTimer.GetCurrentTimeSeconds();

		// A stored 0 is the default and means no time has been saved yet. For example, with 42.5
		// saved, a run of 38 overwrites it and a run of 50 leaves it unchanged.
		if (bestTime == 0 || currentTime < bestTime) {
			PlayerPrefs.SetFloat(levelInfoString + "_BestTime", currentTime);
		}

		// update the saved PlayerPrefs
		PlayerPrefs.Save();
	}

	void BadgeFlyIns() {
		// The flag is cleared first so the chain starts only once. Later badges are started by
		// Activate's callbacks, not by Update.
		initiateBadges = false;

		TimeBadgeFlyIn();
	}

	void TimeBadgeFlyIn() {
		bool shouldActivate = levelTimer.IsUnderGoalTime();
		timeBadgeScript.Activate(shouldActivate, AppleBadgeFlyIn);
	}

	void AppleBadgeFlyIn() {
		bool shouldActivate = collectibleCounter.HasCollectedAllApples();
		appleBadgeScript.Activate(shouldActivate, MasteryBadgeFlyIn);
	}

	void MasteryBadgeFlyIn() {
		bool isUnderGoalTime = levelTimer.IsUnderGoalTime();
		bool hasCollectedAllApples = collectibleCounter.HasCollectedAllApples();
		masteryBadgeScript.Activate(isUnderGoalTime && hasCollectedAllApples, Fireworks);
	}

	void Fireworks() {

	}

	/// <summary>
	/// The flags are set before saving. The fly-in starts on the next Update.
	/// </summary>
	public void TriggerVictory() {
		isVictorious = true;
		initiateMenuFlyIns = true;

		// save badges and best time to PlayerPrefs
		SaveBadgeAndTimeInfo();
	} 

	public bool IsVictorious() {
		return isVictorious;
	}

	/// <summary>
	/// menuFlyInTime must be zeroed here. Otherwise the next victory would skip the fly-in and go
	/// straight to the badges.
	/// </summary>
	public void Reset() {
		// reset the menus back to their canvi
		victoryBannerRect.anchoredPosition = bannerStartPos;
		victoryMenuRect.anchoredPosition = menuStartPos;

		// stops vertical camera from zooming, resets to normal state
		Camera.main.GetComponent<Level_VerticalCamera>().ResetToNormalMode();

		// make and of the level's star platforms to reappear
		GameObject.Find(Game_Constants.FINISH_PLATFORM_NAME).GetComponentInChildren<Level_FinishPlatform>().Reset();

		// reset badges
		appleBadgeScript.Reset();
		timeBadgeScript.Reset();
		masteryBadgeScript.Reset();

		// reset menu flying variables
		initiateMenuFlyIns = false;
		menuFlyInTime = 0;

		// reset badge update variables
		initiateBadges = false;

		// game is no longer won
		isVictorious = false;

		// music continues playing
		Game_Utils.GetMusicAudioSource().UnPause();
		Game_Utils.GetSoundEffectAudioSource().Stop();
	}
}
