// Starts the game from its first scene, Logo (or the scene named by the second argument, after the PlayerPrefs
// file: a tool scene), and reads the host's commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Reset(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		// Unity seeds its random numbers differently at each start
		UnityEngine.Random.InitState(Environment.TickCount);
		StandIn.Start(args.Length > 1 ? args[1] : "Logo");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Host.Command(line)) return 0;
		}
		StandIn.Quit();
		return 0;
	}
}
