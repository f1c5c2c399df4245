using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts at the splash scene, or at the scene named as the argument, and plays the commands typed
/// on standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);
		AudioSource.played += (source, clip) => Console.WriteLine("sound: " + clip.name);

		Host.Load(args.Length > 0 ? args[0] : "Splash");
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			Host.Run(line, Console.Out);
		}
	}
}
