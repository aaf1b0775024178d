using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the engine, the server stand-in and the PlayerPrefs file afresh, and reads what the host
// printed.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Every line the host printed, such as "[scene] Menu" or "[box] " followed by the message.
	/// </summary>
	protected readonly List<string> output = new List<string>();
	/// <summary>
	/// This test's PlayerPrefs file, deleted in Dispose.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	// The exceptions the engine logged (Debug.LogException writes to standard error).
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter standardError = Console.Error;

	// The tests keep an English system, whatever the machine's language.
	static GameTest()
	{
		Application.systemLanguage = SystemLanguage.English;
	}

	protected GameTest()
	{
		PhotonGlobal.PS = new PhotonService();
		Wars_LanguageData.setLoadText = false;
		// Print is set before Reset, so anything the reset prints is kept too.
		Host.Print = output.Add;
		Host.Reset(prefs);
		// Errors are captured only after the reset, and only those fail the test.
		Console.SetError(errors);
	}

	// A test fails on an exception in the scene it drives, which the engine only logs.
	public void Dispose()
	{
		// Cleanup comes before the assertion, so a failing test still restores standard error and
		// deletes the file.
		Console.SetError(standardError);
		PhotonGlobal.EndGame = true;
		File.Delete(prefs);
		Assert.Equal("", errors.ToString());
	}

	// What the scripts logged while running (Debug.Log writes to standard output), one line an entry.
	protected static string[] Logged(Action run)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		// Drops the final newline so there is no empty last entry. If nothing was logged, the
		// result is one empty string.
		return log.ToString().TrimEnd('\n').Split('\n');
	}

	// Runs the test in a fresh temporary directory, its current directory, where the game writes and reads its files.
	protected static void InTemp(Action run)
	{
		string back = Directory.GetCurrentDirectory();
		DirectoryInfo dir = Directory.CreateTempSubdirectory();
		Directory.SetCurrentDirectory(dir.FullName);
		// The old directory is restored before the deletion, since a directory in use as the
		// current one may not be removable.
		try { run(); }
		finally { Directory.SetCurrentDirectory(back); dir.Delete(true); }
	}

	// Dialogue_CUSTOM.txt in the current directory: its 562 sentences "Custom N", of which only the first lines are
	// written, and the English object's numbers of ship and computer captain names.
	protected static void CustomLanguageFile(int lines)
	{
		// Part("Sentence", 562, 2) gives "== Sentence ==", "Length : 562", "#  0 : Custom 0", "#
		// 1 : Custom 1" and a blank line.
		string[] Part(string name, int length, int written) => new[] { "== " + name + " ==", "Length : " + length }
			.Concat(Enumerable.Range(0, written).Select(i => $"#{i,3} : Custom {i}")).Append("").ToArray();
		File.WriteAllLines("Dialogue_CUSTOM.txt", Part("Sentence", 562, lines).Concat(Part("ShipName", 150, 150))
			.Concat(Part("NpcName", 8, 8)).Concat(Part("NpcShip", 8, 8)));
	}

	protected static string Sentence(int n) { return GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>().sentence[n]; }
	/// <summary>
	/// The box line prints a sentence's "\n" marks as spaces, and only its start is matched.
	/// </summary>
	protected bool Box(int sentence) { return output.Exists(l => l.StartsWith("[box] " + Sentence(sentence).Replace("\\n", " "))); }
	protected int Ops(byte code) { return ServerStandIn.GameServer.Received.FindAll(op => op.Code == code).Count; }
	// the parameters of the last operation sent with that code
	protected static object[] Sent(byte code) { return new List<object>(ServerStandIn.GameServer.Received.FindLast(o => o.Code == code).Parameters.Values).ToArray(); }
	protected static bool Shows(string text) { return Host.VisibleTexts().Contains(text.Replace("\\n", "\n")); }
	protected static void Clicks(params int[] buttons) { foreach (int b in buttons) Host.Click(b); }
	protected static Wars_MenuFunction Menu { get { return (Wars_MenuFunction)Host.Controller; } }

	// On the title: opens the log-in panel, types the e-mail and password, presses log in and waits for the connection.
	protected void LogIn(string email, string password)
	{
		Host.Click(0);
		// Tab moves the focus on before each field is typed.
		Host.Key(KeyCode.Tab);
		Host.Type(email);
		Host.Key(KeyCode.Tab);
		Host.Type(password);
		Host.Click(2);
		Host.Wait(0.5f);
	}

	// From the title, logged in as player 7 with the given progress (0: no captain name yet), into the menu.
	protected void EnterMenu(int progress = 1)
	{
		LogIn("someone@example.com", "secret12");
		Host.Server(1, false);
		// Event 2 logs in player 7 with the token "token", which a reconnection later sends back.
		Host.Server(2, "Captain", "token", 7, progress, false);
		Host.Wait(5);
	}
	protected void ToMenu(int progress = 1)
	{
		ToTitle();
		EnterMenu(progress);
	}

	// What the server sends for the ship in a dock: its armour all round and the Clemson's default guns (two 4" in
	// slots 0 and 1, torpedoes, depth charges) with their default ammunition. So fitted a Clemson weighs its full
	// displacement, 1052 t (975 t without guns, 1027 t without slot 1), and is ready to sail.
	protected static void Fit(int dock, int ship = 0, int armour = 5, bool guns = true, bool slot1 = true)
	{
		Host.Server(17, dock, ship, armour, armour, armour, armour, armour, armour);
		// Without guns only the armour is sent, so the ship weighs 975 t.
		if (!guns) return;
		Host.Server(18, dock, ship, 0, 0, 0, 100, 1, 50);
		if (slot1) Host.Server(18, dock, ship, 1, 0, 0, 100, 1, 50);
		Host.Server(18, dock, ship, 2, 10, 3, 6, 3, 0);
		Host.Server(18, dock, ship, 3, 13, 4, 10, 4, 0);
	}

	// From the first run's logo to the title scene, its fade done.
	protected void ToTitle()
	{
		StandIn.Start("Logo");
		Host.Wait(20);
		Host.Box(1);
		Host.Wait(1);
	}
}
