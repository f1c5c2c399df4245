/*
 * Plays each feature of the game end to end through Play, sending the pointer commands a player's
 * mouse would and then checking animator flags, component state, positions, velocities, saved
 * prefs and the names of sounds heard. Every test begins with Load or StartLevel, so prefs and
 * recorded sounds from an earlier test are cleared unless keepPrefs is passed. The asserts rely on
 * the level's layout: the player starts at (0, 0.5), the holds are tapped at (-1.2, 3) and (1.2,
 * 3), and the finish is reached at (0, 11).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each played from the mouse as a player would.
/// </summary>
public class JobTests
{
	[Fact]
	public void TappingAHoldInReachGrabsItAndTappingAgainLetsGo()
	{
		// A tap on the left hold grabs it, yet the line shown is the Right Arm's; the grab must
		// appear as an enabled spring joint and as an enabled target joint aimed exactly at the
		// tapped point (-1.2, 3).
		Play.StartLevel();
		Play.Do("down -1.2 3", "up", "wait 0.1");

		Assert.True(Play.Get<Animator>("Hold Left").GetBool("IsGrabbed"));
		Assert.True(Play.Get<Animator>("Hold Right").GetBool("IsInRange"));
		Assert.True(Play.Get<LineRenderer>("Right Arm").enabled);
		Assert.Contains(Play.Player.GetComponents<SpringJoint2D>(), j => j.enabled);
		Assert.Contains(Play.Player.GetComponents<TargetJoint2D>(), j => j.enabled && j.target == new Vector2(-1.2f, 3));
		Assert.Contains("Grab", Play.sounds);
		Assert.NotNull(Play.Find("Leaf Particle"));

		// After a 0.5 s wait, the same tap on the held hold releases it: no arm grabs, the arm
		// line is hidden and Release plays.
		Play.Do("wait 0.5", "down -1.2 3", "up", "wait 0.1");
		Assert.False(Play.Get<Animator>("Hold Left").GetBool("IsGrabbed"));
		Assert.False(Play.Arms.AreAnyArmsGrabbing());
		Assert.False(Play.Get<LineRenderer>("Right Arm").enabled);
		Assert.Contains("Release", Play.sounds);
	}

	[Fact]
	public void DraggingThePlayerOnOneArmSwingsItByTheLastMove()
	{
		Play.StartLevel();
		Play.Do("down -1.2 3", "up", "wait 1");
		Vector2 start = Play.PlayerPos;
		// A press and release on the player with no move between must leave its speed under 2, so
		// a plain press does not fling it.
		Play.Do(Play.At("down", start), "wait 0.02", "up", "wait 0.02");
		Assert.True(Play.Body.velocity.magnitude < 2f);

		Play.Do("wait 1");
		start = Play.PlayerPos;
		// A single 1-unit move to the right comes 0.1 s after the press and right before the
		// release; the expected x speed of 5 to 13 comes from that last move.
		Play.Do(Play.At("down", start), "wait 0.1", Play.At("move", start + new Vector2(1, 0)), "up", "wait 0.02");

		Assert.InRange(Play.Body.velocity.x, 5f, 13f);
	}

	[Fact]
	public void PullingBackBetweenTwoHoldsAimsAndReleaseLaunches()
	{
		Play.StartLevel();
		Play.GrabBothHolds();
		Vector2 held = Play.PlayerPos;
		// The pull goes straight down to (0, -1) from between holds at x = -1.2 and 1.2, which
		// matches the near-vertical launch expected below, with x speed within ±1.
		Play.PullTo(0, -1);

		Assert.True(Play.PlayerPos.y < held.y - 1.5f);
		Assert.NotNull(Play.Find("TrajectoryDot"));
		Color nearest = Play.Get<SpriteRenderer>("TrajectoryDot").color;
		// The dot found must be fully red with green under 0.5.
		Assert.True(nearest.r == 1 && nearest.g < 0.5f);

		Play.Do("up", "wait 0.02");
		Assert.True(Play.Body.velocity.y > 14f);
		Assert.InRange(Play.Body.velocity.x, -1f, 1f);
		Assert.False(Play.Arms.AreAnyArmsGrabbing());
		Assert.True(Play.Get<Animator>("Moji").GetBool("Moji Launched"));
		Assert.Contains("Launch", Play.sounds);
	}

	[Fact]
	public void PressingThePlayerOnTheGroundRollsFlicksSpinsAndLands()
	{
		Play.StartLevel();
		// Pressing on the player at (0, 0.5) and dragging 2 units right along the ground must roll
		// it right at 3 to 8 units/s, with Moji Glow shown while pressed.
		Play.Do("down 0 0.5", "wait 0.1", "move 2 0.5", "wait 0.3");
		Assert.InRange(Play.Body.velocity.x, 3f, 8f);
		Assert.NotNull(Play.Find("Moji Glow"));

		Play.Do("up", "wait 0.1");
		// PlaceAt returns the player to its start at rest before the leftward flick, whose release
		// follows the move at once.
		Play.PlaceAt(0, 0.5f);
		Play.Do("wait 0.1", "down 0 0.5", "wait 0.05", "move -2 0.5", "up", "wait 0.05");
		Assert.True(Play.Body.velocity.x < -2f);

		Play.Do("wait 0.5");
		Play.Do(Play.At("down", Play.PlayerPos), "wait 0.05");
		// The player is moved to (0, 4) with velocity (5, 0) while pressed, then dragged to (2,
		// 4); angular velocity below -100 is a fast clockwise spin, as Unity's 2D angles grow
		// counterclockwise.
		Play.PlaceAt(0, 4, 5, 0);
		Play.Do("move 2 4", "wait 0.05");
		Assert.True(Play.Body.angularVelocity < -100f);

		Play.Do("up");
		// Until allows up to one second of frames for the landing.
		Assert.True(Play.Until(() => Play.Get<Animator>("Moji").GetBool("IsOnGround")));
		Assert.True(Play.Get<Animator>("Moji").GetBool("Moji Hurt"));
		Assert.Contains("Ground Thud", Play.sounds);
		Assert.NotNull(Play.Find("Dust Particle"));
	}

	[Fact]
	public void TheCameraShowsTheLevelThenFollowsThePlayerAndCanBeDragged()
	{
		// Load rather than StartLevel keeps the overview, so the camera starts near y = 11 and
		// Skip Overview exists until it ends.
		Play.Load("Level 1");
		Transform view = Camera.main.transform;
		Play.Do("wait 0.01");
		Assert.InRange(view.position.y, 10.8f, 11f);
		Assert.Equal("Level 1", Play.Get<Text>("Level Number").text);

		Play.Do("wait 2.5");
		Assert.Equal(3.5f, view.position.y, 2);
		Assert.Null(Play.Find("Skip Overview"));

		// Dragging from y = 4 up to y = 8 moves the view down by the same 4 units: 3.5 - 4 = -0.5.
		Play.Do("down 2 4", "wait 0.1", "move 2 8", "wait 0.1");
		Assert.Equal(-0.5f, view.position.y, 1);
		Play.Do("up", "wait 0.1");
		Assert.Equal(1.5f, view.position.y, 2);
	}

	[Fact]
	public void ThePlayerSquishesOnImpactAndItsSpeedIsCapped()
	{
		Play.StartLevel();
		// Dropped from (0, 2) moving sideways at 6 units/s, the player's y scale must pass 1.2 on
		// landing and be back at 1 a second later.
		Play.PlaceAt(0, 2, 6, 0);
		Assert.True(Play.Until(() => Play.Player.transform.localScale.y > 1.2f));
		Play.Do("wait 1");
		Assert.Equal(1f, Play.Player.transform.localScale.y, 2);

		// A speed of 30 must be down to 16 within 0.05 s.
		Play.PlaceAt(0, 5, 30, 0);
		Play.Do("wait 0.05");
		Assert.Equal(16f, Play.Body.velocity.magnitude, 1);
	}

	[Fact]
	public void BouncyPropsThrowThePlayerUp()
	{
		Play.StartLevel();
		// From (-2.3, 1.2) the Mushroom must throw the player up faster than 15; the prop under
		// (2.3, 1.2) gives only 7 to 8.5.
		Play.PlaceAt(-2.3f, 1.2f);
		Assert.True(Play.Until(() => Play.Body.velocity.y > 15f));
		Assert.True(Play.Get<Animator>("Mushroom").GetBool("Bounce"));
		Assert.NotNull(Play.Find("Spore Particle"));

		Play.PlaceAt(2.3f, 1.2f);
		Assert.True(Play.Until(() => Play.Body.velocity.y > 7f));
		Assert.InRange(Play.Body.velocity.y, 7f, 8.5f);
	}

	[Fact]
	public void PlatformsMoveApplesAreCollectedAndPropsSoundOnTouch()
	{
		Play.StartLevel();
		Transform platform = Play.Find("Moving Platform").transform;
		Play.Do("wait 2");
		Assert.Equal(-1.2f, platform.position.x, 1);
		Play.Do("wait 0.5");
		Assert.InRange(platform.position.x, -1.5f, -1.4f);
		// Between 2 s and 2.5 s the platform's x goes from -1.2 to about -1.45, so it has turned
		// back, and its negative x scale mirrors it.
		Assert.True(platform.localScale.x < 0);

		GameObject apple = Play.Find("Apple 1");
		Play.PlaceAt(1.3f, 0.5f);
		// Landing at (1.3, 0.5) must deactivate Apple 1; its particle is gone 1.1 s later.
		Assert.True(Play.Until(() => !apple.activeSelf));
		Assert.Contains("Apple Pickup", Play.sounds);
		Assert.True(Play.Get<Animator>("Moji").GetBool("Apple Collect"));
		Assert.NotNull(Play.Find("Apple Particle"));
		Play.Do("wait 1.1");
		Assert.Null(Play.Find("Apple Particle"));

		// Sent up at 5 units/s from (0, 12.5), the player must strike a log, heard as Log Thud.
		Play.PlaceAt(0, 12.5f, 0, 5);
		Assert.True(Play.Until(() => Play.sounds.Contains("Log Thud")));
		Assert.NotNull(Play.Find("Log Dust"));
	}

	[Fact]
	public void TheHudShowsTheSummaryTimerAndApples()
	{
		Play.Load("Level 1");
		Play.Do("wait 0.1");
		Assert.Equal("First Climb", Play.Get<Text>("Level Name").text);
		Assert.Equal("Goal Time: 0:30", Play.Get<Text>("Level Goal Time").text);
		Assert.Equal("0:30", Play.Get<Text>("Goal Time").text);
		Text apples = Play.Get<Text>("Apple Text");
		Assert.Equal("0/2", apples.text);
		Assert.Equal(Color.red, apples.color);

		Play.Do("wait 5");
		// The timer reads 0:03 although 5.1 s have passed since the load.
		Assert.Equal("0:03", Play.Get<Text>("Timer Text").text);
		Assert.False(Play.Get<Text>("Level Name").enabled);

		// The apples sit at (1.3, 0.5) and (0, 9); taking both turns red 0/2 into green 2/2.
		Play.PlaceAt(1.3f, 0.5f);
		Play.Do("wait 0.1");
		Play.PlaceAt(0, 9);
		Play.Do("wait 0.1");
		Assert.Equal("2/2", apples.text);
		Assert.Equal(Color.green, apples.color);
	}

	[Fact]
	public void TouchingTheFinishWinsAndSavesBadgesAndBestTime()
	{
		Play.StartLevel();
		// Reaching (0, 11) right after StartLevel wins at once; no apple was taken, so the apple
		// badge is saved as 0.
		Play.PlaceAt(0, 11);
		Play.Do("wait 0.1");
		Assert.False(Play.Get<SpriteRenderer>("Star").enabled);
		Assert.False(Play.Get<AudioSource>("Music Player").isPlaying);
		Assert.Contains("Victory", Play.sounds);
		Assert.True(PlayerPrefs.GetFloat("Level 1_BestTime") > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1_TimeBadge"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1_AppleBadge"));

		Play.Do("wait 2.1");
		// Near allows 0.01, so the banner must be at (0, 230) 2.1 s after the win; a restart puts
		// it back at (0, 1200).
		Play.Near(new Vector2(0, 230), Play.Get<RectTransform>("Victory Banner").anchoredPosition);
		Play.Do("wait 3");
		Assert.Equal(1f, Play.Get<Image>("Time Badge").color.a);
		Assert.True(Play.Get<Image>("Apple Badge Red X").enabled);
		Assert.True(Play.Get<Image>("Mastery Badge Red X").enabled);
		Assert.Equal(new[] { "Badge Fly In", "Badge Success", "Badge Failure", "Badge Failure" }, Play.sounds.Where(s => s.StartsWith("Badge")));
		Assert.True(Camera.main.orthographicSize < 3f);
		// Still 0:00 more than 5 s after the win, so winning stops the timer.
		Assert.Equal("0:00", Play.Get<Text>("Timer Text").text);
	}

	[Fact]
	public void PauseStopsTheGameRestartResetsItAndExitLeaves()
	{
		Play.StartLevel();
		Play.Do("down -1.2 3", "up", "wait 2.5", "click Pause Button");
		Assert.Equal(0f, Time.timeScale);
		// While the time scale is 0, a tap on the right hold must not complete a two-arm grab.
		Play.Do("down 1.2 3", "up", "wait 0.1");
		Assert.False(Play.Arms.AreBothArmsGrabbing());
		Play.Do("click Resume Button");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Find("Pause Menu"));

		Play.PlaceAt(1.3f, 0.5f);
		Play.Do("wait 0.1");
		Play.PlaceAt(0, 11);
		// Restart after a win with an apple taken must undo it all: player at rest at (0, 0.5),
		// Apple 1 back, platform at x = -2.2, Star shown, zoom 5, music on, win cleared.
		Play.Do("wait 2.5", "click Victory Restart Button");
		Play.Near(new Vector2(0, 0.5f), Play.PlayerPos);
		Play.Near(Vector2.zero, Play.Body.velocity);
		Assert.False(Play.Arms.AreAnyArmsGrabbing());
		Assert.NotNull(Play.Find("Apple 1"));
		Assert.Equal(-2.2f, Play.Find("Moving Platform").transform.position.x, 1);
		Assert.True(Play.Get<SpriteRenderer>("Star").enabled);
		Play.Near(new Vector2(0, 1200), Play.Get<RectTransform>("Victory Banner").anchoredPosition);
		Assert.Equal(5f, Camera.main.orthographicSize);
		Assert.True(Play.Get<AudioSource>("Music Player").isPlaying);
		Play.Do("wait 0.5");
		Assert.Equal("0:00", Play.Get<Text>("Timer Text").text);
		Assert.False(Game_Utils.GetVictoryManager().IsVictorious());

		Play.Do("click Pause Button", "click Exit Button");
		Assert.Equal("Level Select", Play.Scene);
	}

	[Fact]
	public void TheSplashFadesInWaitsAndMovesOn()
	{
		Play.Load("Splash");
		Play.Do("wait 0.5");
		// At 0.5 s the logo's alpha is near 0.5; the splash holds at 1.7 s and gives way to Main
		// Menu by 2.1 s.
		Assert.InRange(Play.Get<SpriteRenderer>("Splash Logo").color.a, 0.4f, 0.6f);
		Play.Do("wait 1.2");
		Assert.Equal("Splash", Play.Scene);
		Play.Do("wait 0.4");
		Assert.Equal("Main Menu", Play.Scene);
	}

	[Fact]
	public void TheMainMenuPlaysAndItsSettingsAreSaved()
	{
		Play.Load("Main Menu");
		Play.Do("click Settings Button");
		Assert.NotNull(Play.Find("Settings Menu"));
		Assert.Contains("Button Click", Play.sounds);
		Play.Do("click Music Toggle", "click Sound Toggle");
		Assert.True(Play.Get<AudioSource>("Music Player").mute);
		Assert.True(Play.Get<AudioSource>("Sound Effect Player").mute);
		Play.Do("click Back Button");
		Assert.Null(Play.Find("Settings Menu"));

		// Reloading with keepPrefs shows both mute settings were saved.
		Play.Load("Main Menu", true);
		Play.Do("wait 0.1");
		Assert.True(Play.Get<AudioSource>("Music Player").mute);
		Assert.True(Play.Get<AudioSource>("Sound Effect Player").mute);
		// Empty because the stub AudioSource reports nothing while muted.
		Assert.Empty(Play.sounds);

		Play.Do("down 0 1", "up", "wait 0.05");
		Assert.Equal("Level Select", Play.Scene);
	}

	[Fact]
	public void TheLevelSelectShowsSavedProgressAndOpensLevels()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("Level 1_BestTime", 75.5f);
		PlayerPrefs.SetInt("Level 1_TimeBadge", 1);
		Play.Load("Level Select", true);
		Play.Do("wait 0.1");
		// 75.5 s shows as 1:15: 75 s is 1 minute 15 seconds and the half second is dropped; an
		// earned badge has alpha 1, an unearned one 0.2.
		Assert.Equal("Best Time: 1:15", Play.Get<Text>("Level 1 Best Time").text);
		Assert.Equal(1f, Play.Get<SpriteRenderer>("Level 1 Time Badge").color.a);
		Assert.Equal(0.2f, Play.Get<SpriteRenderer>("Level 1 Apple Badge").color.a);
		Assert.NotNull(Play.Find("Level 1 Check Mark"));
		Assert.Equal("Best Time: N/A", Play.Get<Text>("Level 2 Best Time").text);
		Assert.True(Play.Get<Button>("Level 2 Button").interactable);

		Play.Do("click Level 2 Button", "wait 0.05");
		Assert.Equal("Level 2", Play.Scene);
		Assert.Equal(2, Game_Utils.GetLevelInfo().levelNumber);
	}
}
