/*
 * Checks the limits the jobs rest on: when a tap may grab, when a pull aims or cancels, how the
 * timer's colour and goal compare, what a slower finish saves and what Restart does during the
 * overview. Like the jobs, it drives each scene through Play and reads animator flags, saved prefs
 * and manager state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void AGrabNeedsReachAndSightAndASecondTapSoonAfterKeepsHold()
	{
		Play.StartLevel();
		Play.Do("down 0 5.5", "up", "wait 0.1");
		Assert.False(Play.Arms.AreAnyArmsGrabbing());

		GameObject wall = new GameObject("Wall");
		// The box sits at (-0.6, 1.75), the midpoint between the player's start (0, 0.5) and the
		// left hold (-1.2, 3).
		wall.transform.position = new Vector3(-0.6f, 1.75f, 0);
		wall.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
		Play.Do("wait 0.05");
		Assert.False(Play.Get<Animator>("Hold Left").GetBool("IsInRange"));
		Play.Do("down -1.2 3", "up", "wait 0.1");
		Assert.False(Play.Arms.AreAnyArmsGrabbing());

		Object.Destroy(wall);
		// With the wall gone, two taps 0.1 s apart on the left hold must leave the right arm
		// holding.
		Play.Do("wait 0.05", "down -1.2 3", "up", "wait 0.1", "down -1.2 3", "up", "wait 0.1");
		Assert.True(Play.Arms.IsRightArmGrabbing());
	}

	[Fact]
	public void TheAimPathStopsAtTheGroundAndAShortPullCancels()
	{
		Play.StartLevel();
		Play.GrabBothHolds();
		// A pull to the player's own position has zero length and must cancel: no launch, both
		// holds kept, no dots.
		Play.PullTo(Play.PlayerPos.x, Play.PlayerPos.y);
		Play.Do("up", "wait 0.02");
		Assert.True(Play.Get<Animator>("Moji").GetBool("Canceled Aiming"));
		Assert.False(Play.Get<Animator>("Moji").GetBool("Moji Launched"));
		Assert.True(Play.Arms.AreBothArmsGrabbing());
		Assert.Null(Play.Find("TrajectoryDot"));

		Play.Do("wait 0.5");
		// Pulling up to (0, 6) aims down toward the ground; there must be 1 to 19 dots, all above
		// y = 0.5.
		Play.PullTo(0, 6);
		GameObject[] dots = Object.FindObjectsOfType<SpriteRenderer>().Select(r => r.gameObject).Where(o => o.name == "TrajectoryDot").ToArray();
		Assert.InRange(dots.Length, 1, 19);
		Assert.All(dots, dot => Assert.True(dot.transform.position.y > 0.5f));
	}

	[Fact]
	public void TheTimerTurnsYellowNearParAndRedPastItAndGoalTimeRoundsDown()
	{
		Play.StartLevel();
		Text timer = Play.Get<Text>("Timer Text");
		UI_LevelTimer levelTimer = Play.Get<UI_LevelTimer>("UI_Timer");
		for (int second = 1; second <= 31; second++)
		{
			// One-second frames: white at 19 s, yellow at 20 s, then red and over the goal at 31
			// s.
			Engine.Frame(1);
			if (second == 19)
			{
				Assert.Equal(Color.white, timer.color);
			}
			else if (second == 20)
			{
				Assert.Equal(Color.yellow, timer.color);
			}
		}
		Assert.Equal("0:31", timer.text);
		Assert.Equal(Color.red, timer.color);
		Assert.False(levelTimer.IsUnderGoalTime());

		Play.StartLevel();
		for (int second = 1; second <= 30; second++)
		{
			Engine.Frame(1);
		}
		// After 30 one-second frames the time is over 30, yet it must still count as under the
		// 0:30 goal.
		Assert.True(Play.Get<UI_LevelTimer>("UI_Timer").GetCurrentTimeSeconds() > 30);
		Assert.True(Play.Get<UI_LevelTimer>("UI_Timer").IsUnderGoalTime());
		Assert.Equal(Color.yellow, Play.Get<Text>("Timer Text").color);
	}

	[Fact]
	public void AWorseRunKeepsEarnedBadgesAndTheBestTimeAndCannotPause()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Level 1_TimeBadge", 1);
		// A best time of 5 s and an earned time badge are saved; this run takes over 6 s, so
		// neither may change, and Pause must do nothing once won.
		PlayerPrefs.SetFloat("Level 1_BestTime", 5);
		Play.Load("Level 1", true);
		Play.Do("click Skip Overview", "wait 6");
		Play.PlaceAt(0, 11);
		Play.Do("wait 0.1");

		Assert.True(Game_Utils.GetVictoryManager().IsVictorious());
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1_TimeBadge"));
		Assert.Equal(5f, PlayerPrefs.GetFloat("Level 1_BestTime"));

		Play.Do("click Pause Button");
		Assert.False(Game_Utils.GetPauseManager().IsPaused());
		Assert.Null(Play.Find("Pause Menu"));
	}

	[Fact]
	public void RestartDuringTheOverviewOnlyUnpauses()
	{
		Play.Load("Level 1");
		Play.Do("wait 0.1");
		// The player is moved to x = 1 during the overview; Restart must only unpause, leaving it
		// there with the camera in overview mode.
		Play.PlaceAt(1, 0.5f);
		Play.Do("click Pause Button", "click Restart Button");

		Assert.False(Game_Utils.GetPauseManager().IsPaused());
		Assert.Equal(1f, Play.PlayerPos.x, 2);
		Assert.Equal(Level_VerticalCamera.CameraMode.CAMERA_MODE_OVERVIEW, Camera.main.GetComponent<Level_VerticalCamera>().GetCurrentMode());
	}
}
