// Stand-in for the Unity engine: sounds, animators, sprites, lines and gizmos. Nothing is drawn
// or heard: each keeps its state, and a source reports the sounds it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// Raised for each sound played while the source is not muted.
		public static event Action<AudioSource, AudioClip> played;

		public AudioClip clip;
		public bool mute;
		public bool playOnAwake = true;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			paused = false;
			Report(clip);
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = isPlaying || paused;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = paused = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			Report(clip);
		}

		void Report(AudioClip sound)
		{
			if (!mute && sound && played != null)
			{
				played(this, sound);
			}
		}
	}

	/// Keeps its parameters; a trigger stays set, as nothing here plays its transitions.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return parameters.TryGetValue(name, out value) && value;
		}

		public IEnumerable<string> setParameters
		{
			get
			{
				foreach (KeyValuePair<string, bool> p in parameters)
				{
					if (p.Value)
					{
						yield return p.Key;
					}
				}
			}
		}
	}

	public class Material : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Behaviour
	{
		public Material material;
		public string sortingLayerName;
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		Vector3[] positions = new Vector3[2];

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	/// Editor drawing: nothing to do here.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
