/*
 * Drives a loaded scene through text commands sent to Host and reads back objects, the player's
 * body and the names of sounds heard. The sounds list, the prefs file and Time.timeScale are
 * static and shared by every test, so the assembly attribute below runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the host's commands, as a player would, and reads the result.
/// </summary>
static class Play
{
	public static readonly List<string> sounds = new List<string>();

	static Play()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		// Records each clip name the stub AudioSource reports, so muted sources and null clips
		// never reach the list.
		AudioSource.played += (source, clip) => sounds.Add(clip.name);
	}

	public static void Load(string scene, bool keepPrefs = false)
	{
		if (!keepPrefs)
		{
			PlayerPrefs.DeleteAll();
		}
		// Pausing sets the time scale to 0, so it is reset before each load.
		Time.timeScale = 1;
		sounds.Clear();
		Host.Load(scene);
	}

	// Level 1 with the overview skipped, the timer running.
	public static void StartLevel()
	{
		Load("Level 1");
		Do("click Skip Overview");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Run(command, TextWriter.Null);
		}
	}

	public static string At(string command, Vector2 point)
	{
		// Invariant culture keeps the decimal point a dot, so At("down", (-1.2, 3)) gives "down
		// -1.2 3" in any locale.
		return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", command, point.x, point.y);
	}

	public static bool Until(Func<bool> condition, float seconds = 1)
	{
		// Runs 1/60 s frames until the condition holds or the time runs out, 60 frames for the
		// default second, then checks once more.
		for (float t = 0; t < seconds && !condition(); t += 1 / 60f)
		{
			Engine.Frame(1 / 60f);
		}
		return condition();
	}

	public static void Near(Vector2 expected, Vector2 actual)
	{
		Assert.True((actual - expected).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	public static string Scene { get { return SceneManager.GetActiveScene().name; } }
	public static GameObject Player { get { return Find("Moji"); } }
	public static Vector2 PlayerPos { get { return Player.transform.position; } }
	public static Rigidbody2D Body { get { return Player.GetComponent<Rigidbody2D>(); } }
	public static Player_ArmsController Arms { get { return Player.GetComponent<Player_ArmsController>(); } }

	public static void PlaceAt(float x, float y, float vx = 0, float vy = 0)
	{
		Player.transform.position = new Vector3(x, y, 0);
		Body.velocity = new Vector2(vx, vy);
	}

	public static void GrabBothHolds()
	{
		Do("down -1.2 3", "up", "wait 0.6", "down 1.2 3", "up", "wait 1.5");
	}

	// Presses on the player and pulls the pointer to the given point.
	public static void PullTo(float x, float y)
	{
		Do(At("down", PlayerPos), "wait 0.1", At("move", new Vector2(x, y)), "wait 0.6");
	}
}
