// The commands that stand for the player's input (touch screen, keyboard, gamepad, NGUI buttons),
// the physics contacts and the animation events; each input plays one frame of 1/60 s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Every command advances time in frames of this length, so "wait 1" plays 60 frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	// The messages an EasyTouch button sends to the player: on its first frame, each frame it is
	// held, and on release.
	static readonly Dictionary<string, string[]> easyTouchMessages = new Dictionary<string, string[]> {
		["ButtonLeft"] = new[] { null, "MoveLeft", null },
		["ButtonRight"] = new[] { null, "MoveRight", null },
		["ButtonRotLeft"] = new[] { "OnRotLeft", "OnRotLeftPress", "OnRotLeftUp" },
		["ButtonRotRight"] = new[] { "OnRotRight", "OnRotRightPress", "OnRotRightUp" },
		["ButtonRotUp"] = new[] { "OnRotUp", "OnRotUpPress", "OnRotUpUp" },
		["ButtonJump"] = new[] { "OnJumpTouch", null, null },
	};
	/// <summary>
	/// Buttons that "hold" added; each frame they get their first-frame and held messages until
	/// "release" removes them. Holding one button twice lists it twice, so its held message is sent
	/// twice a frame.
	/// </summary>
	static readonly List<EasyButton> held = new List<EasyButton>();
	/// <summary>
	/// Objects the player touches since "enter"; each frame each gets OnCollisionStay2D until
	/// "leave".
	/// </summary>
	static readonly HashSet<GameObject> contacts = new HashSet<GameObject>();
	/// <summary>
	/// One instance shared by both joystick commands; "joystick" overwrites its axis, and
	/// "joystickend" sends the last value.
	/// </summary>
	static readonly MovingJoystick joystick = new MovingJoystick();

	/// <summary>The scene object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		// Gives null when no object has the name; an inactive match is still returned, so send and
		// show can reach hidden objects.
		return EngineHost.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? EngineHost.Objects.FirstOrDefault(g => g.name == name);
	}

	static void Send(GameObject g, string message, object value = null)
	{
		// A null message means the table has nothing for that phase. The bool test skips a null or
		// destroyed object, and DontRequireReceiver means a missing handler is not an error.
		if (message != null && g) g.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			var player = Find("Player");
			foreach (var b in held.ToArray()) {
				// None means this is the button's first frame since hold: it becomes Down and then
				// Press on later frames. The state moves on even while the button is inactive, but
				// no message is sent then.
				bool first = b.buttonState == EasyButton.ButtonState.None;
				b.buttonState = first ? EasyButton.ButtonState.Down : EasyButton.ButtonState.Press;
				if (!b.gameObject.activeInHierarchy) continue;
				// For ButtonRotLeft, the first frame sends OnRotLeft then OnRotLeftPress, and
				// later frames send only OnRotLeftPress; ButtonLeft has no first-frame message, so
				// it sends MoveLeft every frame.
				if (first) Send(player, easyTouchMessages[b.name][0]);
				Send(player, easyTouchMessages[b.name][1]);
			}
			foreach (var g in contacts.ToArray()) Send(g, "OnCollisionStay2D", new Collision2D { gameObject = player });
			EngineHost.Frame(FrameTime);
			// Destroyed entries, for example after a load replaces the scene, are dropped so that
			// the next frame does not touch them.
			held.RemoveAll(b => !b);
			contacts.RemoveWhere(g => !g);
		}
	}

	/// <summary>Runs one command line; false after quit.</summary>
	public static bool Run(string line)
	{
		var a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing and keep the input loop going.
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		try {
			return Command(a);
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("Can't read the arguments of: " + line);
			return true;
		}
	}

	static bool Command(string[] a)
	{
		GameObject target = null;
		// These commands name an object in a[1]; an unknown name is reported before any frame is
		// played.
		if (new[] { "send", "enter", "leave", "show", "hold", "release" }.Contains(a[0])) {
			target = Find(a[1]);
			if (!target) {
				Console.WriteLine("No object named " + a[1]);
				return true;
			}
		}
		var player = Find("Player");
		switch (a[0]) {
		case "load":
			Application.LoadLevel(a[1]);
			Frames(2);
			break;
		case "send":
			// Value turns the optional argument into an int, a float or a string, so "send Player
			// Damage 2" passes the int 2.
			target.SendMessage(a[2], a.Length > 3 ? Value(a[3]) : null);
			Frames(1);
			break;
		case "press":
			// The name is joined back because button names may hold spaces: "press Fire 1" adds
			// "Fire 1".
			EngineHost.ButtonsDown.Add(string.Join(" ", a.Skip(1)));
			Frames(1);
			break;
		case "lift":
			EngineHost.ButtonsUp.Add(string.Join(" ", a.Skip(1)));
			Frames(1);
			break;
		case "key":
			EngineHost.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
			Frames(1);
			break;
		case "axis":
			EngineHost.Axes[a[1]] = float.Parse(a[2], CultureInfo.InvariantCulture);
			Frames(1);
			break;
		case "swipe":
			// A swipe is one touch over two frames: it begins at (900, 360) and moves 150 pixels,
			// so "swipe left" ends at (750, 360).
			var d = new Dictionary<string, Vector2> { ["left"] = new Vector2(-1, 0), ["right"] = new Vector2(1, 0), ["up"] = new Vector2(0, 1), ["down"] = new Vector2(0, -1) }[a[1]];
			var start = new Vector2(900, 360);
			EngineHost.Touches = new[] { new Touch { position = start, phase = TouchPhase.Began } };
			Frames(1);
			EngineHost.Touches = new[] { new Touch { position = start + d * 150, phase = TouchPhase.Moved } };
			Frames(1);
			break;
		case "hold":
			held.Add(target.GetComponent<EasyButton>());
			Frames(1);
			break;
		case "release":
			var button = target.GetComponent<EasyButton>();
			held.Remove(button);
			// The button is Up for one frame and then None, so a later hold starts again with its
			// first-frame message.
			button.buttonState = EasyButton.ButtonState.Up;
			if (target.activeInHierarchy) Send(player, easyTouchMessages[target.name][2]);
			Frames(1);
			button.buttonState = EasyButton.ButtonState.None;
			break;
		case "joystick":
			joystick.joystickAxis = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
			Send(player, "On_JoystickMove", joystick);
			Frames(1);
			break;
		case "joystickend":
			Send(player, "On_JoystickMoveEnd", joystick);
			Frames(1);
			break;
		case "enter":
		case "leave":
			bool enter = a[0] == "enter";
			if (enter) contacts.Add(target);
			else contacts.Remove(target);
			Send(target, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", player.GetComponent<Collider2D>());
			Send(target, enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D { gameObject = player });
			Frames(1);
			break;
		case "wait":
			// Seconds become rounded frame counts: "wait 0.5" plays 30 frames and "wait 0.01"
			// plays one (0.6 rounds to 1).
			Frames((int)Math.Round(float.Parse(a[1], CultureInfo.InvariantCulture) * 60));
			break;
		case "show":
			Show(target);
			break;
		case "pref":
			string key = string.Join(" ", a.Skip(1));
			// A key holding no string gives the null default and falls through to the int test;
			// int.MinValue as the default marks "not an int", and any other key is read as a
			// float.
			Console.WriteLine(key + " = " + (!PlayerPrefs.HasKey(key) ? "(not set)" : PlayerPrefs.GetString(key, null)
				?? (PlayerPrefs.GetInt(key, int.MinValue) != int.MinValue ? PlayerPrefs.GetInt(key).ToString() : Format(PlayerPrefs.GetFloat(key)))));
			break;
		case "gui":
			Console.WriteLine("GUI label: " + GUI.lastLabel);
			break;
		case "quit":
			EngineHost.Quit();
			// False ends Program's read loop.
			return false;
		default:
			Console.WriteLine("Unknown command: " + a[0]);
			break;
		}
		return true;
	}

	static object Value(string s)
	{
		// The int test goes first, so "2" gives an int and "2.5" or "1e3" a float.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", tag " + g.tag + ", parent " + Format(g.transform.parent) + ", position " + g.transform.position + ", rotation " + g.transform.eulerAngles);
		foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
			// Only members declared on Component or UnityEngine.Object themselves are skipped;
			// members of subclasses, and indexed properties, are handled as the filters show.
			var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Component))
				.Select(f => f.Name + "=" + Format(f.GetValue(c)))
				.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
					.Select(p => p.Name + "=" + Format(p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	static string Format(object v)
	{
		switch (v) {
		case null: return "null";
		// An inactive object is marked by its own activeSelf flag, not by its parents'.
		case GameObject g: return g ? g.name + (g.activeSelf ? "" : " (inactive)") : "destroyed";
		case UnityEngine.Object o: return o ? o.name : "destroyed";
		case string s: return "\"" + s + "\"";
		// At most three decimals: 1.23456 prints as "1.235" and 2 as "2".
		case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
		// Dictionaries are tested before IEnumerable because they are enumerable too; strings
		// likewise come before it, so they print quoted, not as lists of characters.
		case System.Collections.IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}";
		case System.Collections.IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		default: return v.ToString();
		}
	}
}
