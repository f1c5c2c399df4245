// Stand-in for the Unity engine: the pointer input that the host sets, the screen and the camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// The host feeds the mouse; a button's Down and Up hold for the frame after it changed.
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
		static readonly List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return pressed[button]; }
		public static bool GetMouseButtonUp(int button) { return released[button]; }

		public static void SetMouseButton(int button, bool down)
		{
			if (held[button] != down)
			{
				held[button] = down;
				(down ? pressed : released)[button] = true;
			}
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < held.Length; i++)
			{
				pressed[i] = released[i] = false;
			}
		}
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		/// <summary>
		/// Always Desktop here; Unity reports the running device's type.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields with a fixed default here; in Unity they are read-only and
		/// give the real screen size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	/// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		Vector2 HalfView { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		/// <summary>
		/// This ignores the camera's rotation and its orthographic flag, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfView.x, c.y + (position.y / Screen.height * 2 - 1) * HalfView.y, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / HalfView.x + 1) / 2 * Screen.width, ((position.y - c.y) / HalfView.y + 1) / 2 * Screen.height, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}
}
