using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the engine, the server stand-in and the PlayerPrefs file afresh, and reads what the host
// printed.
public abstract class GameTest : IDisposable
{
	protected readonly List<string> output = new List<string>();
	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		PhotonGlobal.PS = new PhotonService();
		Wars_LanguageData.setLoadText = false;
		Host.Print = output.Add;
		Host.Reset(prefs);
	}

	public void Dispose()
	{
		PhotonGlobal.EndGame = true;
		File.Delete(prefs);
	}

	protected static string Sentence(int n) { return GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>().sentence[n]; }
	protected bool Box(int sentence) { return output.Exists(l => l.StartsWith("[box] " + Sentence(sentence).Replace("\\n", " "))); }
	protected int Ops(byte code) { return ServerStandIn.GameServer.Received.FindAll(op => op.Code == code).Count; }

	// From the title, logged in as player 7 with the given progress (0: no captain name yet), into the menu.
	protected void ToMenu(int progress = 1)
	{
		ToTitle();
		Host.Click(0);
		Host.Key(KeyCode.Tab);
		Host.Type("someone@example.com");
		Host.Key(KeyCode.Tab);
		Host.Type("secret12");
		Host.Click(2);
		Host.Wait(0.5f);
		Host.Server(1, false);
		Host.Server(2, "Captain", "token", 7, progress, false);
		Host.Wait(5);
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
