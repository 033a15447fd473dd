// The start: Unity's part and no more. It makes the scene (the object with eAppState and the
// objects the game finds with FindObjectOfType, from their layouts), runs frames at 30 per second,
// and reads commands from standard input: tap PATH, type PATH TEXT, slide PATH VALUE, key escape,
// drag X1 Y1 X2 Y2, pinch SCALE, wait SECONDS, pause, resume, screen, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host
{
	// The scene's objects besides the app state, made from Resources/<name>.json.
	static readonly string[] SceneLayouts = { "UI Root", "Chat" };

	public static int Main (string[] args)
	{
		Engine.PrefsPath = Path.Combine (Application.persistentDataPath, "prefs.json");
		MakeScene ();
		Run (3f);
		string line;
		while (!Application.isQuitRequested && (line = Console.ReadLine ()) != null) {
			Execute (line);
		}
		return 0;
	}

	public static void MakeScene ()
	{
		foreach (string layout in SceneLayouts) {
			GameObject prefab = Resources.Load (layout) as GameObject;
			if (prefab != null) {
				GameObject.Instantiate (prefab).name = prefab.name;
			}
		}
		new GameObject ("AppState").AddComponent<eAppState> ();
	}

	public static void Execute (string line)
	{
		line = line.Trim ();
		if (line.Length == 0 || line.StartsWith ("#")) {
			return;
		}
		Console.WriteLine ("> " + line);
		string[] parts = line.Split (new[] { ' ' }, 2);
		string rest = parts.Length > 1 ? parts [1].Trim () : "";
		switch (parts [0]) {
		case "tap":
			GameObject target = Locate (rest);
			UIButton button = target != null ? target.GetComponent<UIButton> () : null;
			if (target == null) {
				Console.WriteLine ("no active object at " + rest);
			} else if (button != null && !button.isEnabled) {
				Console.WriteLine ("the button at " + rest + " is disabled");
			} else {
				target.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "type":
			int split = rest.IndexOf (' ');
			GameObject field = Locate (split < 0 ? rest : rest.Substring (0, split));
			string typed = split < 0 ? "" : rest.Substring (split + 1);
			UIInput input = field != null ? field.GetComponent<UIInput> () : null;
			UnityEngine.UI.InputField inputField = field != null ? field.GetComponent<UnityEngine.UI.InputField> () : null;
			if (input != null) {
				input.value = typed;
				input.Submit ();
			} else if (inputField != null) {
				inputField.Submit (typed);
			} else {
				Console.WriteLine ("no input field at " + rest);
			}
			break;
		case "slide":
			int space = rest.LastIndexOf (' ');
			GameObject thumb = space < 0 ? null : Locate (rest.Substring (0, space));
			UISlider slider = thumb != null ? thumb.GetComponent<UISlider> () : null;
			if (slider != null) {
				slider.value = Number (rest.Substring (space + 1));
			} else {
				Console.WriteLine ("no slider at " + rest);
			}
			break;
		case "key":
			if (rest == "escape") {
				Engine.PressKey (KeyCode.Escape);
			}
			break;
		case "drag":
			float[] ends = Array.ConvertAll (rest.Split (' ', StringSplitOptions.RemoveEmptyEntries), Number);
			Vector2 from = new Vector2 (ends [0], ends [1]), to = new Vector2 (ends [2], ends [3]);
			for (int i = 0; i <= 11; i++) {
				Feed (Finger (0, Vector2.Lerp (from, to, Mathf.Min (i, 10) / 10f), i));
			}
			break;
		case "pinch":
			float factor = Number (rest);
			Vector2 centre = new Vector2 (Screen.width / 2f, Screen.height / 2f);
			float start = 200f * Mathf.Max (1f, 1f / factor);
			for (int i = 0; i <= 11; i++) {
				Vector2 half = new Vector2 (start * Mathf.Lerp (1f, factor, Mathf.Min (i, 10) / 10f) / 2f, 0f);
				Feed (Finger (0, centre - half, i), Finger (1, centre + half, i));
			}
			break;
		case "wait":
			Run (Number (rest), true);
			return;
		case "pause":
			Engine.Pause (true);
			break;
		case "resume":
			Engine.Pause (false);
			break;
		case "screen":
			foreach (GameObject root in Engine.Roots) {
				Print (root.transform, 0);
			}
			break;
		case "quit":
			Application.Quit ();
			break;
		default:
			Console.WriteLine ("commands: tap PATH, type PATH TEXT, slide PATH VALUE (0 to 1), key escape, drag X1 Y1 X2 Y2, pinch SCALE, wait SECONDS, pause, resume, screen, quit; NAME[N] in a PATH: the N-th of same-named siblings");
			break;
		}
		Run (0.5f);
	}

	// Frames at 30 per second of game time, paced by the clock so that server answers arrive; in
	// real time, as the wait command runs them, the game's clock-driven timers keep up with them.
	public static void Run (float seconds, bool realTime = false)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew ();
		for (int i = 0; i < (int)(seconds * 30) && !Application.isQuitRequested; i++) {
			Engine.Step (1f / 30f);
			Thread.Sleep (realTime ? (int)Math.Max (5, (i + 1) * 1000 / 30 - clock.ElapsedMilliseconds) : 5);
		}
	}

	static float Number (string text)
	{
		return float.Parse (text, System.Globalization.CultureInfo.InvariantCulture);
	}

	// A finger of a gesture's frame: it begins at frame 0, moves in frames 1 to 10 and ends at 11.
	static Touch Finger (int id, Vector2 position, int frame)
	{
		return new Touch { fingerId = id, position = position, phase = frame == 0 ? TouchPhase.Began : frame > 10 ? TouchPhase.Ended : TouchPhase.Moved };
	}

	// One frame with these touches on the screen.
	static void Feed (params Touch[] touches)
	{
		Engine.Touch (touches);
		Engine.Step (1f / 30f);
		Thread.Sleep (5);
	}

	// An object by its path from a root ("UI Root/HUD/moreBtn"), or the first active object whose
	// path ends with the given one; a name in it may be "item[2]", the second active "item" of its siblings.
	public static GameObject Locate (string path)
	{
		GameObject found = GameObject.Find (path);
		if (found != null) {
			return found;
		}
		string[] names = path.Split ('/');
		return Engine.Roots.SelectMany (root => root.GetComponentsInChildren<Transform> ())
			.Where (t => t.gameObject.activeInHierarchy && EndsWith (t, names, names.Length - 1))
			.Select (t => t.gameObject).FirstOrDefault ();
	}

	// Whether the path of t ends with names[0] to names[last].
	static bool EndsWith (Transform t, string[] names, int last)
	{
		if (last < 0) {
			return true;
		}
		if (t == null || !names [last].StartsWith (t.name)) {
			return false;
		}
		return (names [last] == t.name || names [last] == t.name + "[" + (Namesakes (t).IndexOf (t) + 1) + "]") && EndsWith (t.parent, names, last - 1);
	}

	// The active siblings named like t, t among them.
	static List<Transform> Namesakes (Transform t)
	{
		IEnumerable<Transform> siblings = t.parent == null ? Engine.Roots.Select (root => root.transform) : t.parent.Cast<Transform> ();
		return siblings.Where (s => s.name == t.name && s.gameObject.activeSelf).ToList ();
	}

	static void Print (Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) {
			return;
		}
		List<Transform> namesakes = Namesakes (t);
		string text = new string (' ', depth * 2) + t.name + (namesakes.Count > 1 ? "[" + (namesakes.IndexOf (t) + 1) + "]" : "");
		UILabel label = t.GetComponent<UILabel> ();
		if (label != null && !string.IsNullOrEmpty (label.text)) {
			text += " \"" + label.text + "\"";
		}
		UISprite sprite = t.GetComponent<UISprite> ();
		if (sprite != null && !string.IsNullOrEmpty (sprite.spriteName)) {
			text += " [" + sprite.spriteName + "]";
		}
		Console.WriteLine (text);
		for (int i = 0; i < t.childCount; i++) {
			Print (t.GetChild (i), depth + 1);
		}
	}
}
