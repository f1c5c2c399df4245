using UnityEngine;

/// <summary>
/// The level's number, name and par time, set per scene on "LevelScripts".
/// </summary>
public class Level_Info : MonoBehaviour
{
	public int levelNumber;
	public string levelName;

	// Par time in whole seconds, e.g. 90 for 1:30
	public int parTimeSeconds;
}
