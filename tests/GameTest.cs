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
	readonly string prefs = Path.GetTempFileName();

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

	protected bool Printed(string line) { return output.Contains(line); }
}
