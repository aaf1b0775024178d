// The host's driver: runs the frames and plays the player's part (clicks, keys, typed text) and the server
// operator's (events), and reports what a player would see: scene loads, operations sent, message boxes, texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using ExitGames.Client.Photon;
using ServerStandIn;
using UnityEngine;

public static class Host
{
	public static Action<string> Print = Console.WriteLine;
	// The scene's controller, whose clickButton[] `click N` presses, and every board with a message box.
	public static Wars_SceneElements Controller;
	public static readonly List<Wars_SceneElements> Boards = new List<Wars_SceneElements>();
	static readonly Dictionary<Wars_SceneElements, string> shown = new Dictionary<Wars_SceneElements, string>();

	// Fresh engine, server and PlayerPrefs file, all scenes registered.
	public static void Reset(string playerPrefsFile)
	{
		StandIn.Reset(playerPrefsFile);
		GameServer.Reset();
		Controller = null;
		Boards.Clear();
		shown.Clear();
		Scenes.Register();
		StandIn.SceneLoaded += name => Print("[scene] " + name);
		StandIn.UrlOpened += url => Print("[url] " + url);
		GameServer.OperationReceived += op => Print("[" + op + "]");
	}

	public static void Step()
	{
		StandIn.Frame();
		foreach (Wars_SceneElements board in Boards.ToArray())
		{
			if (board == null || board.messBoxBg == null) continue;
			string text = board.messBoxBg.gameObject.activeSelf ? board.messageText.text : null;
			string last;
			shown.TryGetValue(board, out last);
			if (text != null && text != last) Print("[box] " + text.Replace("\n", " "));
			shown[board] = text;
		}
	}

	public static void Wait(float seconds)
	{
		for (int n = Mathf.RoundToInt(seconds / Time.deltaTime); n > 0 && !StandIn.QuitRequested; n--) Step();
	}

	// Presses and releases the mouse at a point of the screen (pixels from the bottom left).
	static void Tap(Vector3 at)
	{
		StandIn.MouseDown(at);
		Step();
		StandIn.MouseUp(at);
		Step();
	}
	public static void Press(Wars_MenuButtons button) { Tap(Centre(button)); }
	public static void Click(int button) { Press(Controller.clickButton[button]); }
	public static void Click(string board, int button) { Press(Boards.Find(b => b.name == board).clickButton[button]); }
	// Presses the mouse on clickButton[from], holds it that long and releases it over clickButton[to].
	public static void Drag(int from, int to, float seconds = 0)
	{
		StandIn.MouseDown(Centre(Controller.clickButton[from]));
		Step();
		Wait(seconds);
		StandIn.MouseUp(Centre(Controller.clickButton[to]));
		Step();
	}
	// Presses clickButton[button], moves the pointer dx pixels across while it is held, and lets go there.
	public static void Swipe(int button, float dx)
	{
		Vector3 at = Centre(Controller.clickButton[button]);
		StandIn.MouseDown(at);
		Step();
		StandIn.MouseMove(at + new Vector3(dx, 0, 0));
		Step();
		StandIn.MouseUp(at + new Vector3(dx, 0, 0));
		Step();
	}
	static Vector3 Centre(Wars_MenuButtons button)
	{
		Rect r = button.guiTexture.GetScreenRect();
		return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
	}
	public static void Box(int button)
	{
		foreach (Wars_SceneElements board in Boards)
			if (board != null && board.messBoxBg != null && board.messBoxBg.gameObject.activeSelf)
			{
				Press(board.messBoxBut[button]);
				return;
			}
		Print("no message box");
	}
	public static void Key(KeyCode key)
	{
		StandIn.KeyDown(key);
		Step();
		StandIn.KeyUp(key);
		Step();
	}
	// Taps the n-th text field drawn (0 the first), which takes the keyboard, as a player taps a field to type in it.
	public static void Field(int n)
	{
		Rect r = StandIn.Fields[n];
		Tap(new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0));
	}
	public static void Type(string text)
	{
		StandIn.Type(text);
		Step();
	}
	public static void Server(byte code, params object[] parameters)
	{
		GameServer.SendEvent(code, parameters);
		Step();
	}
	public static void Show()
	{
		foreach (string text in VisibleTexts()) Print("[text] " + text.Replace("\n", " "));
	}
	public static List<string> VisibleTexts()
	{
		List<string> texts = new List<string>();
		foreach (GUIText t in Scenes.All<GUIText>())
			if (t.enabled && t.gameObject.activeInHierarchy && t.color.a > 0 && !string.IsNullOrEmpty(t.text)) texts.Add(t.text);
		return texts;
	}

	// The developer ticks a box of a component in the editor's Inspector, which runs its OnValidate.
	public static void Tick(string type, string field)
	{
		Type t = typeof(Wars_SceneElements).Assembly.GetType(type);
		foreach (GameObject g in StandIn.Objects)
		{
			MonoBehaviour m = t == null ? null : g.GetComponent(t) as MonoBehaviour;
			if (m == null) continue;
			t.GetField(field).SetValue(m, true);
			StandIn.Validate(m);
			Step();
			return;
		}
		Print("no " + type);
	}

	// One command of the host's plain language; false when the game has quit.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "click":
				if (w.Length > 2) Click(w[1], int.Parse(w[2]));
				else Click(int.Parse(w[1]));
				break;
			case "drag": Drag(int.Parse(w[1]), int.Parse(w[2]), w.Length > 3 ? float.Parse(w[3], CultureInfo.InvariantCulture) : 0); break;
			case "swipe": Swipe(int.Parse(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "box": Box(int.Parse(w[1])); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "hold": StandIn.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Step(); break;
			case "release": StandIn.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Step(); break;
			case "field": Field(int.Parse(w[1])); break;
			case "type": Type(line.Trim().Substring(5)); break;
			case "server":
				object[] p = new object[w.Length - 2];
				for (int i = 2; i < w.Length; i++) p[i - 2] = GameServer.Parse(w[i]);
				Server(byte.Parse(w[1]), p);
				break;
			case "status":
				GameServer.SendStatus((StatusCode)Enum.Parse(typeof(StatusCode), w[1]));
				Step();
				break;
			case "tick": Tick(w[1], w[2]); break;
			case "show": Show(); break;
			case "quit": StandIn.Quit(); break;
			default: Print("unknown command: " + w[0]); break;
		}
		return !StandIn.QuitRequested;
	}
}
