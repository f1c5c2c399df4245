/*
 * Turns typed commands into frames and simulated pointer input for the running scene. Run splits a
 * line into words and dispatches on the verb together with its argument count, so apart from click
 * a wrong count falls through to the error message. Frames advance through Engine.Frame in 1/60 s
 * steps, and a click runs inside such a frame as its input. Load releases both mouse buttons, then
 * requests the scene and ends the frame at once, so the old objects are destroyed and the new ones
 * built before the next command.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's host: loads scenes, runs frames and turns typed commands into the player's
/// mouse and taps.
/// </summary>
public static class Host
{
	const float FRAME_SECONDS = 1f / 60f;

	static Host()
	{
		// A static constructor runs before Host is first used, so this handler is in place before
		// Load's first scene change, and every loaded scene is rebuilt by name.
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
	}

	public static void Load(string sceneName)
	{
		Input.SetMouseButton(0, false);
		Input.SetMouseButton(1, false);
		SceneManager.LoadScene(sceneName);
		Engine.EndFrame();
	}

	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}

		string argument = string.Join(" ", words.Skip(1));
		// The key joins the verb and the argument count, e.g. "down 1.5 2" gives "down/2" and
		// "click Play Button" gives "click/2", which only the default branch handles.
		switch (words[0] + "/" + (words.Length - 1))
		{
			case "wait/1":
				// Seconds are rounded to whole frames, e.g. "wait 0.5" runs 30 frames; zero or
				// negative waits run none.
				for (int frames = (int)Math.Round(Number(words[1]) / FRAME_SECONDS); frames > 0; frames--)
				{
					Engine.Frame(FRAME_SECONDS);
				}
				break;
			case "down/2":
			case "rdown/2":
				PointAt(words);
				Input.SetMouseButton(words[0] == "down" ? 0 : 1, true);
				break;
			case "move/2":
				PointAt(words);
				break;
			case "up/0":
			case "rup/0":
				Input.SetMouseButton(words[0] == "up" ? 0 : 1, false);
				break;
			case "show/0":
				Show(output);
				break;
			default:
				if (words[0] == "click" && words.Length > 1)
				{
					// The click is the frame's input, so it happens after newly active behaviours
					// start and before FixedUpdate.
					Engine.Frame(FRAME_SECONDS, () => Click(argument, output));
				}
				else
				{
					output.WriteLine("error: unknown command: " + line.Trim());
				}
				break;
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The pointer goes to a world point, through the camera to screen pixels.
	static void PointAt(string[] words)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
		Input.mousePosition = new Vector3(screen.x, screen.y, 0);
	}

	static void Click(string name, TextWriter output)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			output.WriteLine("error: nothing active named " + name);
			return;
		}

		// Every click handler on the object gets an empty event, then an interactable Button fires
		// onClick and a Toggle is flipped, so one object can react in several ways.
		foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
		{
			handler.OnPointerClick(new PointerEventData());
		}

		Button button = target.GetComponent<Button>();
		if (button != null && button.interactable)
		{
			button.onClick.Invoke();
		}

		Toggle toggle = target.GetComponent<Toggle>();
		if (toggle != null)
		{
			toggle.isOn = !toggle.isOn;
		}
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
		{
			string shown = string.Join("; ", obj.GetComponents<Component>().Select(Describe).Where(d => d != null));
			Transform t = obj.transform;
			// Compared as printed, so rounding noise is not shown as a turn or a squish.
			string angle = t.rotation.eulerAngles.z.ToString("F2", CultureInfo.InvariantCulture);
			string scale = t.localScale.ToVector2().ToString();
			// Zero and full-turn angles and unit scale are left out, e.g. a z of 359.999 prints
			// "360.00" and is omitted.
			string pose = (angle != "0.00" && angle != "360.00" ? " rotation " + angle : "") + (scale != "(1.00, 1.00)" ? " scale " + scale : "");
			output.WriteLine(obj.name + " " + t.position.ToVector2() + pose + (shown.Length > 0 ? ": " + shown : ""));
		}
	}

	static string Describe(Component component)
	{
		switch (component)
		{
			case Text text:
				return "text \"" + text.text + "\" " + text.color + (text.enabled ? "" : " hidden");
			case Image image:
				return "image " + (image.enabled ? "on " : "off ") + image.color;
			case SpriteRenderer sprite:
				return "sprite " + (sprite.enabled ? "on " : "off ") + sprite.color;
			case Button button:
				return button.interactable ? "button" : "button locked";
			case Toggle toggle:
				return "toggle " + (toggle.isOn ? "on" : "off");
			case LineRenderer line:
				// A disabled line yields null, which Show filters out, so the line is not listed
				// at all.
				return line.enabled ? "line " + line.GetPosition(0).ToVector2() + " to " + line.GetPosition(1).ToVector2() : null;
			case Rigidbody2D body:
				return "velocity " + body.velocity + " angular velocity " + body.angularVelocity.ToString("F2", CultureInfo.InvariantCulture);
			case Camera camera:
				return "camera size " + camera.orthographicSize.ToString("F2", CultureInfo.InvariantCulture);
			case Animator animator:
				return "animator [" + string.Join(", ", animator.setParameters) + "]";
			case AudioSource source:
				return "audio " + (source.isPlaying ? "playing" : "stopped") + (source.mute ? " muted" : "");
			default:
				return null;
		}
	}
}
