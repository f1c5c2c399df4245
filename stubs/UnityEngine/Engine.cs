// Stand-in for the Unity engine: the player loop that the host drives frame by frame, time,
// scene loading, saved preferences and named resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// The host's side of the player loop: the objects of the loaded scene and one call a frame.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTimeLeft;

		// Start, then FixedUpdate with a physics step for each fixed step due, Update, coroutines,
		// LateUpdate and the end of the frame. The input, if any, is handled after Start, as the
		// event system does.
		public static void Frame(float seconds, Action input = null)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			StartNew();
			input?.Invoke();
			fixedTimeLeft += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			StartNew();
			Broadcast("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.owner.gameObject.activeInHierarchy && Time.frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime)
				{
					coroutine.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done || !c.owner.gameObject.activeInHierarchy);
			Broadcast("LateUpdate");
			EndFrame();
		}

		// Pending destroys and scene loads, then the frame's button changes are cleared.
		public static void EndFrame()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				DestroyNow(obj);
			}
			toDestroy.Clear();
			string scene = SceneManager.pendingScene;
			if (scene != null)
			{
				SceneManager.pendingScene = null;
				foreach (GameObject obj in objects.ToArray())
				{
					DestroyNow(obj);
				}
				coroutines.Clear();
				fixedTimeLeft = 0;
				SceneManager.Loaded(scene);
			}
			Input.EndFrame();
		}

		static void DestroyNow(Object obj)
		{
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				objects.Remove(gameObject);
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
				foreach (Transform child in gameObject.transform.children)
				{
					DestroyNow(child.gameObject);
				}
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		// A prefab lives outside the scene until it is instantiated.
		public static void MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
			{
				MakePrefab(child.gameObject);
			}
		}

		// The enabled behaviours of an active object, each checked as it comes up.
		static IEnumerable<Behaviour> Live(GameObject obj)
		{
			return obj.components.OfType<Behaviour>().ToArray().Where(b => obj.activeInHierarchy && b.enabled && !b.destroyed);
		}

		static IEnumerable<Behaviour> Live()
		{
			return objects.ToArray().SelectMany(Live);
		}

		static void StartNew()
		{
			List<AudioSource> sources = new List<AudioSource>();
			foreach (Behaviour behaviour in Live().Where(b => !b.started))
			{
				behaviour.started = true;
				Invoke(behaviour, "Start");
				if (behaviour is AudioSource source)
				{
					sources.Add(source);
				}
			}
			// Sources that play on awake start after the scripts, so a source muted in Start stays
			// silent.
			foreach (AudioSource source in sources.Where(s => s.playOnAwake && s.clip))
			{
				source.Play();
			}
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour behaviour in Live().Where(b => b.started))
			{
				Invoke(behaviour, message);
			}
		}

		// Sends a message to the enabled behaviours of an active object.
		internal static void Send(GameObject obj, string message, object argument)
		{
			foreach (Behaviour behaviour in Live(obj))
			{
				Invoke(behaviour, message, argument);
			}
		}

		// Messages are found by name at any visibility; an error is reported and the frame goes on.
		static void Invoke(Behaviour behaviour, string message, object argument = null)
		{
			(Type, string) key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("error: " + behaviour.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount;
	}

	/// Kept as lines of key, type and value in a plain text file, by default in the working folder.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] + "\t" + p[2]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key, string type)
		{
			string value;
			return Values.TryGetValue(key, out value) && value.StartsWith(type + "\t") ? value.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "i");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value = Get(key, "f");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value) { Values[key] = "i\t" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = "f\t" + value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(file);
		}
	}

	/// The host's named prefabs, as a Resources folder would hold them.
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, GameObject prefab)
		{
			Engine.MakePrefab(prefab);
			assets[path] = prefab;
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public enum LoadSceneMode { Single, Additive }

	/// A load takes place at the end of the frame: the scene's objects are destroyed, then
	/// sceneLoaded lets the host build the named scene.
	public static class SceneManager
	{
		internal static string pendingScene;
		static Scene active;

		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName)
		{
			pendingScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		internal static void Loaded(string sceneName)
		{
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
