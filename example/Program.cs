/*
 * Runs the game from a text console. Main sends each engine report to Out with a time stamp, loads
 * the menu scene, and passes every input line to Run until input ends or the engine asks to quit.
 * Run splits a line into words and resolves the second word to a scene object with Find. Do then
 * turns the command into one of several actions: a button click, pointer events, a touch, mouse or
 * key input, a teleport, a slider value or a report. Most commands then step one frame. Press,
 * Lift and drag share the fingers map, so a held object keeps one PointerEventData until it is
 * lifted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The engine's part: loads the scenes, runs frames and passes on the player's commands.</summary>
public static class Commands
{
	/// <summary>
	/// Screen middle, used as the press point for objects without a RectTransform and as the mouse
	/// position for click, which first aims the camera at the target.
	/// </summary>
	static readonly Vector2 centre = new Vector2(Camera.Width / 2f, Camera.Height / 2f);
	/// <summary>
	/// Holds one entry per object being held by hold or drag; Lift removes it.
	/// </summary>
	static readonly Dictionary<GameObject, PointerEventData> fingers = new Dictionary<GameObject, PointerEventData>();
	/// <summary>
	/// Every report and command reply is written through this writer, so replacing it redirects all
	/// output.
	/// </summary>
	public static TextWriter Out = Console.Out;

	public static void Main()
	{
		// Game time is printed with two decimals, padded to seven characters, so 3.5 seconds shows
		// as "[   3.50] text".
		Engine.Reported += line => Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}", Time.time, line));
		Load("menu");
		string line;
		// ReadLine returns null at end of input, which ends the loop just as a quit request does.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Load(string scene)
	{
		Scenes.Register();
		// Held pointers refer to objects of the scene being replaced, so they are dropped before
		// the load.
		fingers.Clear();
		SceneManager.LoadScene(scene);
		Frames(2);
	}

	public static void Frames(int count)
	{
		// Stops early once a frame has asked to quit, so a long wait does not keep stepping after
		// it.
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>The active object of that name nearest the player; else any of that name.</summary>
	public static GameObject Find(string name)
	{
		// Objects are ranked active before inactive, then by distance to the Player-tagged object,
		// or to the origin when there is none; the result is null when no object has the name.
		var player = GameObject.FindGameObjectWithTag("Player");
		var near = player ? player.transform.position : Vector3.zero;
		return Engine.AllObjects.Where(g => g.name == name)
			.OrderBy(g => g.activeInHierarchy ? 0 : 1).ThenBy(g => (g.transform.position - near).magnitude).FirstOrDefault();
	}

	static Vector2 Middle(GameObject g)
	{
		var r = g.GetComponent<RectTransform>();
		// The centre is min plus half the size: a rect at (50,50) of size 200 gives (150,150).
		return r ? r.min + r.size * 0.5f : centre;
	}

	public static void Run(string line)
	{
		// Empty entries are dropped, so repeated spaces between words do not shift the word
		// positions.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// For key, touch, mouse and wait the second word is a key name, finger id, coordinate or
		// seconds, so a failed lookup is not an error for those commands.
		var target = words.Length > 1 ? Find(words[1]) : null;
		if (words.Length > 1 && target == null && words[0] != "key" && words[0] != "touch" && words[0] != "mouse" && words[0] != "wait")
		{
			Out.WriteLine("no object " + words[1]);
			return;
		}
		// Only tap, hold and click refuse hidden objects; release, drag and the other commands
		// still go ahead.
		if (target != null && !target.activeInHierarchy && (words[0] == "tap" || words[0] == "hold" || words[0] == "click"))
		{
			Out.WriteLine(words[1] + " is hidden");
			return;
		}
		// Any exception from a command, such as a missing word, an unparsable number or a missing
		// component, becomes one reply line, and the input loop goes on.
		try
		{
			Do(words, target);
		}
		catch (Exception)
		{
			Out.WriteLine("cannot do: " + line);
		}
	}

	static void Do(string[] words, GameObject target)
	{
		switch (words[0])
		{
			case "tap":
				// An enabled Button on an active object gets onClick directly; anything else gets
				// a pointer down and up at its middle, which is how PointerActions and joystick
				// handlers see a tap.
				var button = target.GetComponent<Button>();
				if (button && button.enabled && target.activeInHierarchy) button.onClick.Invoke();
				else
				{
					Press(target);
					Lift(target);
				}
				break;
			case "hold":
				Press(target);
				break;
			case "release":
				Lift(target);
				break;
			case "drag":
				// An object not yet held is pressed first. Each drag then adds its delta (words 2
				// and 3) to the stored position, so successive drags move the pointer further.
				if (!fingers.TryGetValue(target, out var data)) data = Press(target);
				data.delta = new Vector2(Number(words[2]), Number(words[3]));
				data.position = data.position + data.delta;
				foreach (var h in target.GetComponents<IDragHandler>()) h.OnDrag(data);
				break;
			case "touch":
				// Words are finger id, x, y and a phase name, matched to TouchPhase without regard
				// to case.
				Input.AddTouch(int.Parse(words[1]), new Vector2(Number(words[2]), Number(words[3])), (TouchPhase)Enum.Parse(typeof(TouchPhase), words[4], true));
				break;
			case "mouse":
				Input.Mouse(new Vector2(Number(words[1]), Number(words[2])), words[3]);
				break;
			case "slide":
				target.GetComponent<Slider>().value = Number(words[2]);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "goto":
				var player = GameObject.FindGameObjectWithTag("Player");
				// The player is placed 1.5 units short of the target along their horizontal line,
				// at the target's height. For example, a player at (0,1,-20) and a target at
				// (0,1,0) give direction (0,0,1), so the new position is (0,1,-1.5). If the two
				// are under 0.01 apart, forward is used instead.
				Vector3 to = target.transform.position, from = player.transform.position;
				var flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
				flat = flat.magnitude < 0.01f ? Vector3.forward : flat * (1f / flat.magnitude);
				player.GetComponent<vp_FPController>().SetPosition(to - flat * 1.5f);
				Frames(1);
				break;
			case "click":
				var view = Camera.main.transform;
				// The first-person camera is turned toward the target, then the mouse goes down at
				// the screen centre, one frame runs, and it goes up before the shared frame below.
				view.GetComponent<vp_FPCamera>().SetRotation(Quaternion.LookRotation(target.transform.position - view.position).eulerAngles);
				Input.Mouse(centre, "down");
				Frames(1);
				Input.Mouse(centre, "up");
				break;
			case "enable":
				// Picks the first Behaviour whose type name equals the third word; if none
				// matches, First throws and Run reports the command.
				target.GetComponents<Behaviour>().First(b => b.GetType().Name == words[2]).enabled = true;
				break;
			case "wait":
				// Seconds are divided by the frame time and rounded, so wait 0.5 with a frame time
				// of 0.1 runs 5 frames; return skips the extra frame below.
				Frames((int)Math.Round(Number(words[1]) / Engine.FrameTime));
				return;
			case "show":
				Show(target);
				return;
			case "quit":
				Application.Quit();
				return;
			default:
				Out.WriteLine("unknown command " + words[0]);
				return;
		}
		// One frame lets the command's effect be processed before the next line; wait, show, quit
		// and unknown commands return before reaching it.
		Frames(1);
	}

	static PointerEventData Press(GameObject target)
	{
		// Replaces any earlier entry for the object; ids are 100 plus the number of objects held.
		var data = fingers[target] = new PointerEventData(null) { position = Middle(target), pointerId = 100 + fingers.Count };
		foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
		return data;
	}

	static void Lift(GameObject target)
	{
		// A held object's stored pointer is removed and reused; otherwise a fresh pointer at the
		// object's middle is built, so up handlers always get data.
		if (!fingers.Remove(target, out var data)) data = new PointerEventData(null) { position = Middle(target) };
		foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
	}

	static void Show(GameObject target)
	{
		// With no target, lists the scene, the time scale, and every active object with non-empty
		// Text (newlines flattened to spaces) or a Button.
		if (target == null)
		{
			Out.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
			foreach (var g in Engine.AllObjects.Where(g => g.activeInHierarchy))
			{
				var text = g.GetComponent<Text>();
				if (text && !string.IsNullOrEmpty(text.text)) Out.WriteLine("  " + g.name + ": " + text.text.Replace("\n", " "));
				else if (g.GetComponent<Button>()) Out.WriteLine("  " + g.name + " (button)");
			}
			return;
		}
		Out.WriteLine(target.name + " at " + target.transform.position + ", " + (target.activeInHierarchy ? "active" : "inactive"));
		// The first component returned is skipped; each other one prints its public instance
		// fields, and Behaviours also print enabled.
		foreach (var c in target.GetComponents<Component>().Skip(1))
		{
			var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => f.Name + "=" + Describe(f.GetValue(c)));
			if (c is Behaviour b) values = values.Prepend("enabled=" + b.enabled);
			Out.WriteLine("  " + c.GetType().Name + " " + string.Join(", ", values));
		}
	}

	/// <summary>
	/// Arrays print recursively inside brackets. Null and Unity objects that compare equal to null
	/// print "none".
	/// </summary>
	static string Describe(object value) =>
		value is Array a ? "[" + string.Join(" ", a.Cast<object>().Select(Describe)) + "]" : value is UnityEngine.Object o && o == null ? "none" : value?.ToString() ?? "none";
}
