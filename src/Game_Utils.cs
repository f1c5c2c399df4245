using UnityEngine;

/// <summary>
/// Lookups shared by the scripts: the player, the audio sources, the pointer in world space and
/// the level's own scripts on "LevelScripts".
/// </summary>
public static class Game_Utils
{
	// Kept so the position can still be asked for after the finger has lifted
	static Vector2 lastTouchWorldPos;

	public static GameObject GetPlayer()
	{
		return GameObject.FindGameObjectWithTag(Game_Constants.PLAYER_TAG);
	}

	public static Vector2 GetPlayerWorldPosition()
	{
		return GetPlayer().transform.position.ToVector2();
	}

	public static AudioSource GetSoundEffectAudioSource()
	{
		return GetComponentOnObject<AudioSource>(Game_Constants.SOUND_EFFECT_PLAYER_NAME);
	}

	public static AudioSource GetMusicAudioSource()
	{
		return GetComponentOnObject<AudioSource>(Game_Constants.MUSIC_PLAYER_NAME);
	}

	public static Vector2 GetUserClickWorldPos()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition).ToVector2();
	}

	public static Vector2 GetUserTouchWorldPos()
	{
		if (Input.touchCount > 0)
		{
			lastTouchWorldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).ToVector2();
		}

		return lastTouchWorldPos;
	}

	public static Level_PauseManager GetPauseManager()
	{
		return GetComponentOnObject<Level_PauseManager>(Game_Constants.LEVEL_SCRIPTS_NAME);
	}

	public static Level_VictoryManager GetVictoryManager()
	{
		return GetComponentOnObject<Level_VictoryManager>(Game_Constants.LEVEL_SCRIPTS_NAME);
	}

	public static Level_Info GetLevelInfo()
	{
		return GetComponentOnObject<Level_Info>(Game_Constants.LEVEL_SCRIPTS_NAME);
	}

	public static int GetLevelParTimeMinutesComponent()
	{
		return GetLevelInfo().parTimeSeconds / 60;
	}

	public static int GetLevelParTimeSecondsComponent()
	{
		return GetLevelInfo().parTimeSeconds % 60;
	}

	// Null when the scene has no object of that name
	static T GetComponentOnObject<T>(string objectName) where T : Component
	{
		GameObject holder = GameObject.Find(objectName);
		if (holder == null)
		{
			return null;
		}

		return holder.GetComponent<T>();
	}
}
