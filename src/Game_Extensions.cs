using UnityEngine;

public static class Game_Extensions
{
	/// <summary>
	/// Maps a value linearly from one range onto another; values outside the range are not
	/// clamped, e.g. 12 from 0..8 onto 0..1 gives 1.5.
	/// </summary>
	public static float MapToRange(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	public static Vector2 ToVector2(this Vector3 vector)
	{
		return new Vector2(vector.x, vector.y);
	}
}
