using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

// Ships sailed here, not by the server: the mission battle's computer ships (J30), the tutorial (J31) and the test
// drive of an upgrade target (J32).
public class AITests : GameTest
{
	static Wars_ShipControls Controls { get { return (Wars_ShipControls)Host.Controller; } }
	static Transform Player { get { return Controls.controlObject.transform; } }
	static Transform Ship(string name) { return GameObject.Find(name).transform; }
	/// <summary>
	/// Parameter 6 of every hit report (operation 105): the view of the ship that fired.
	/// </summary>
	static int[] Shooters() { return GameServer.Received.Where(o => o.Code == 105).Select(o => (int)o.Parameters[6]).ToArray(); }

	// J30: a mission ship as the server sends it: hull, place and level, armour, two guns, torpedoes, depth charges.
	static void MissionShip(int view, int ship, int team, string name, int roomPos, int displacement, int armour, int gun, int torpedo, float z, float rot)
	{
		GameServer.SendEvent(50, ship, displacement, team, name, roomPos, 0, view, "");
		GameServer.SendEvent(52, view, name, "", 2, 0f, 0f, z, rot);
		GameServer.SendEvent(51, view, armour, armour, armour, armour, armour, armour);
		GameServer.SendEvent(53, gun, 0, view, 0, 100, 1, 50);
		GameServer.SendEvent(53, gun, 1, view, 0, 100, 1, 50);
		GameServer.SendEvent(53, torpedo, 2, view, 3, 6, 3, 0);
		GameServer.SendEvent(53, 13, 3, view, 4, 10, 4, 0);
	}

	// The convoy escort's first stage: the player's Clemson and a Clemson escort (the server sends it under the
	// player's name) against a Mutsuki 250 m ahead; the player sails on while the computer's ships fight.
	[Fact]
	public void InAMissionTheComputersShipsSailAndFireAndTheEscortKeepsToThePlayer()
	{
		ToMenu();
		Host.Server(41, 0, 0, 0, 0);
		Host.Wait(5);
		// Views 1 and 2 both arrive under the player's name, and the second is built as "Captain
		// (Escort)". She starts 30 m astern, and the enemy starts 250 m ahead, turned 180° to face
		// them.
		MissionShip(1, 0, 0, "Captain", 0, 1052, 5, 0, 10, 0, 0);
		MissionShip(2, 0, 0, "Captain", 1, 1052, 5, 0, 10, -30, 0);
		MissionShip(3, 4, 1, "Enemy", 2, 1238, 4, 4, 11, 250, 180);
		Host.Wait(2);
		// Scene ready for the mission, sent with 0 and the player number 7 from the log-in.
		Assert.Equal(new object[] { 0, 7 }, GameServer.Received.Single(o => o.Code == 93).Parameters.Values.ToArray());
		Host.Command("hold W");
		Host.Wait(30);
		// The computer has moved the enemy more than 20 m from where the server put her.
		Assert.True(Vector3.Distance(new Vector3(0, 0, 250), Ship("Enemy").position) > 20);
		// The escort has left her place astern but stays behind the player.
		Assert.True(Ship("Captain (Escort)").position.z > 0 && Ship("Captain (Escort)").position.z < Player.position.z);
		Assert.Contains(3, Shooters());
		Assert.Contains(2, Shooters());
	}

	// In the menu, the Clemson "Fletcher" (level 8) in dock 0 selected.
	void InDock()
	{
		ToMenu();
		Host.Server(9, 50000, 20, 3, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 8, 100, 1052, 0);
		Fit(0);
		Host.Wait(1);
		Host.Click(22);
	}

	// J31: the drill's steps, by the step texts it loads.
	static string Text(int step) { return Resources.Load<Wars_ResourcePath>("Logics/ENTutorial").shipData[step].Replace("\\n", "\n"); }
	static int Step { get { return GameObject.Find("Tutorial").GetComponent<Wars_Tutorial>().step; } }
	void Next(int times = 1) { for (int i = 0; i < times; i++) Host.Click("Tutorial", 0); }
	/// <summary>
	/// Gives up after 3000 frames, so a step that never ends fails the next assertion instead of
	/// hanging the run.
	/// </summary>
	void Until(int step) { for (int n = 0; n < 3000 && Step == step; n++) Host.Step(); }
	void Hold(string key, int step) { Host.Command("hold " + key); Until(step); Host.Command("release " + key); }

	// Steers with the keys towards the marker on the sea until the step is done.
	void SailTo(float x, float z, int step)
	{
		Host.Command("hold W");
		string turning = null;
		for (int n = 0; n < 6000 && Step == step; n++)
		{
			Vector3 to = new Vector3(x, 0, z) - Player.position;
			// The signed turn needed in degrees, from -180 to 180. Positive means the marker lies
			// to starboard, so D.
			float error = Mathf.DeltaAngle(Player.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
			// The 3° dead band keeps the keys from flipping every frame on a straight course.
			string turn = Mathf.Abs(error) < 3 ? null : error > 0 ? "D" : "A";
			// A frame passes only while the keys stay as they are. A change of key is made first,
			// and the next pass steps.
			if (turn == turning) Host.Step();
			else
			{
				if (turning != null) Host.Command("release " + turning);
				if (turn != null) Host.Command("hold " + turn);
				turning = turn;
			}
		}
		// Leaves no key held for the drill's next step.
		if (turning != null) Host.Command("release " + turning);
		Host.Command("release W");
	}

	// Every step with the player's clicks and keys: look round, pick a steering mode, sail to the marker (and once
	// more: Cancel, another mode), to the next, lock the cruiser, raise the guns, focus, fire until she sinks, sail
	// on, switch to torpedoes and sink the battleship; then the drill ends.
	[Theory]
	[InlineData(false, "TitleWars")]
	[InlineData(true, "Menu")]
	public void TheTutorialRunsEveryStepAndGoesBackToTheTitleOrTheMenu(bool fromMenu, string back)
	{
		if (fromMenu)
		{
			InDock();
			Host.Click(103);
			Host.Click(129);
		}
		else
		{
			StandIn.Start("Logo");
			Host.Wait(20);
			Host.Box(0);
		}
		Host.Wait(5);
		Assert.Contains(Text(0), Host.VisibleTexts());
		Next(2);
		Host.Swipe(15, 900);
		Host.Swipe(15, -900);
		Next();
		Host.Click("Tutorial", 1);
		// Step 6 is the sail to the first marker. Box 66 comes on arrival, and answering it with 1
		// brings back step 5's text so another mode can be picked.
		SailTo(57.56f, -62f, 6);
		Assert.True(Box(66));
		Host.Box(1);
		Assert.Contains(Text(5), Host.VisibleTexts());
		Host.Click("Tutorial", 3);
		SailTo(57.56f, -62f, 6);
		Host.Box(0);
		SailTo(60, -120, 8);
		// the camera turned to where the cruiser will stand, a click locks her
		Host.Swipe(15, Mathf.DeltaAngle(Player.eulerAngles.y + Controls.camRot, 126) * 10);
		Next();
		Host.Wait(1);
		Host.Click(15);
		Host.Drag(4, 4, 3.4f);
		Hold("E", 12);
		Hold("Space", 13);
		Assert.Contains(Text(14), Host.VisibleTexts());
		Next();
		SailTo(87, -217, 15);
		// SailTo stops after 6000 frames; this waits up to 3000 more for step 15 to end.
		Until(15);
		Next();
		Host.Command("key Alpha2");
		Hold("Space", 18);
		Assert.Contains(Text(19), Host.VisibleTexts());
		Next(2);
		Host.Wait(8);
		Assert.Equal(back, StandIn.CurrentScene);
		// The steering mode picked in the drill is kept in PlayerPrefs.
		Assert.Equal(2, PlayerPrefs.GetInt("SteerControl"));
	}

	[Fact]
	public void ASquadsLeaderIsNotLetIntoTheTutorial()
	{
		InDock();
		Host.Server(60, 5, "Wolves", 0, 9);
		Host.Click(103);
		Host.Click(129);
		Assert.True(Box(321));
		Host.Wait(3);
		Assert.Equal("Menu", StandIn.CurrentScene);
	}

	// J32: from the upgrade board of the Clemson "Fletcher" to the Omaha, her own guns, a Mutsuki the computer sails,
	// and back; nothing goes to the server.
	[Fact]
	public void TheTestDriveSailsTheUpgradeWithItsGunsAgainstTheComputerAndReturns()
	{
		InDock();
		foreach (int b in new[] { 30, 38, 76, 197 }) Host.Click(b);
		Host.Wait(5);
		// Counted after the scene has loaded: neither the drive nor leaving it may add an
		// operation.
		int sent = GameServer.Received.Count;
		Assert.Equal("TestShip", StandIn.CurrentScene);
		Assert.Contains("4200 / 4200", Host.VisibleTexts());
		Assert.Contains("6\"/53 Mk 12 Twin  100", Host.VisibleTexts());
		Vector3 start = Ship("Mutsuki-class destroyer").position;
		Host.Wait(5);
		Assert.True(Vector3.Distance(start, Ship("Mutsuki-class destroyer").position) > 5);
		Host.Click(0);
		Assert.Equal(sent, GameServer.Received.Count);
		Host.Wait(4);
		Assert.Equal("Menu", StandIn.CurrentScene);
		Assert.Contains("Fletcher", Host.VisibleTexts());
	}
}
