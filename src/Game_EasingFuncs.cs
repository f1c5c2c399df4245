/// <summary>
/// Easing curves over 0..1, each going from 0 at t = 0 to 1 at t = 1.
/// </summary>
public class Game_EasingFuncs
{
	public class Bounce
	{
		// Four falling arcs, each bounce lower than the last
		public static float Out(float t)
		{
			if (t < 1f / 2.75f)
			{
				return 7.5625f * t * t;
			}
			else if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			else if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}

			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}

	public class Cubic
	{
		public static float In(float t)
		{
			return t * t * t;
		}
	}
}
