// Starts the game from its first scene, Logo, and reads the host's commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Reset(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		StandIn.Start("Logo");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Host.Command(line)) return 0;
		}
		StandIn.Quit();
		return 0;
	}
}
