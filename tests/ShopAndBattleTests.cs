using System;
using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

// The menu's shop (J18), battle queue (J19) and mission board (J20), from their buttons to the server's events.
public class ShopAndBattleTests : GameTest
{
	// In the menu with the given money and docks, and a ship in dock 0 selected.
	void InMenu(int silver = 100000, int gold = 5000, int docks = 3, int displacement = 1052, int armour = 5, bool guns = true)
	{
		ToMenu();
		Host.Server(9, silver, gold, docks, "Captain", 0);
		Ship(0, 0, "Fletcher", displacement, armour, guns);
		Host.Wait(0.5f);
		Host.Click(22);
	}
	// A ship as the server sends it: hull, armour and the Clemson's default guns.
	void Ship(int dock, int ship, string name, int displacement, int armour = 5, bool guns = true)
	{
		Host.Server(15, dock, ship, name, 0, false, 3, 100, displacement, 0);
		// Without guns the ship cannot enter a battle or mission.
		Fit(dock, ship, armour, guns);
	}

	// The scene change that events 32 and 41 start: the fade, then BattleMap01 is loaded.
	bool LoadsBattleMap()
	{
		// Three seconds cover the fade before the scene change is logged.
		Host.Wait(3);
		return output.Contains("[scene] BattleMap01");
	}

	[Fact]
	public void ShopShowsEveryLevelAndPage()
	{
		InMenu();
		Host.Click(67);
		Assert.True(Shows("Docks and ships for silver"));
		(int[] clicks, string shown)[] steps = {
			(new[] { 113 }, "US$ 4.99"), (new[] { 112, 114 }, "Premium 7 days"), (new[] { 112, 115 }, "Fubuki"),
			(new[] { 146 }, "1,000,000 Silver"), (new[] { 146 }, "Nagato"), (new[] { 146 }, "Clemson"), (new[] { 147 }, "Ise"),
			(new[] { 112, 116 }, "5000 Silver"), (new[] { 146 }, "Gato") };
		// Each step clicks from the page the previous step left.
		foreach (var step in steps)
		{
			Clicks(step.clicks);
			Assert.True(Shows(step.shown), step.shown);
		}
		Host.Click(111);
		Assert.False(Shows("Gato"));
	}

	[Theory]
	[InlineData(new[] { 116, 113 }, 129, null, 5, 0)]         // a dock for silver
	[InlineData(new[] { 114, 114 }, 129, null, 2, 1)]         // premium time for gold
	[InlineData(new[] { 115, 113 }, 129, null, 3, 0)]         // a dock for gold
	[InlineData(new[] { 115, 146, 115 }, 129, null, 4, 2)]    // silver for gold
	[InlineData(new[] { 116, 114 }, 127, "Kidd", 5, 1)]       // a ship for silver, named
	[InlineData(new[] { 115, 146, 146, 113 }, 127, "Kidd", 7, 0)]      // a ship for gold
	[InlineData(new[] { 115, 146, 146, 146, 114 }, 557, "Kidd", 8, 1)] // the ship offered without a dock check
	public void BuyingSendsTheChosenItemAndTheServerUpdatesTheMoney(int[] clicks, int confirm, string name, int level, int click)
	{
		InMenu();
		Host.Click(67);
		Clicks(clicks);
		Assert.True(Box(confirm));
		if (name != null) Host.Type(name);
		Host.Box(0);
		Assert.Equal(new object[] { level, click, name ?? "", 1, 7 }, Sent(33));
		// Box 128 waits for the server.
		Assert.True(Box(128));
		if (name != null) Host.Server(15, 1, 0, name, 0, false, 1, 0, 975, 0);
		// Event 9 updates the money and closes that box.
		Host.Server(9, 95000, 4000, 3, "Captain", 0);
		Assert.True(Shows("95000"));
		Assert.False(Host.Controller.messBoxBg.gameObject.activeSelf);
		if (name != null) Assert.True(Shows(name));
	}

	[Theory]
	[InlineData(100000, 20, 3, new[] { 114, 113 }, null, 125)]          // not enough gold
	[InlineData(1000, 5000, 3, new[] { 116, 114 }, null, 26)]           // not enough silver
	[InlineData(100000, 5000, 1, new[] { 116, 114 }, null, 50)]         // no empty dock
	[InlineData(100000, 5000, 50, new[] { 115, 113 }, null, 126)]       // no more docks
	[InlineData(999000000, 5000, 3, new[] { 115, 146, 115 }, null, 238)] // silver over its cap
	[InlineData(100000, 5000, 3, new[] { 116, 114 }, "gm", 56)]          // a name that cannot be used
	[InlineData(100000, 5000, 3, new[] { 116, 114 }, "Fletcher", 55)]    // the name of an own ship
	public void PurchaseChecksShowTheirMessageAndSendNothing(int silver, int gold, int docks, int[] clicks, string name, int message)
	{
		InMenu(silver, gold, docks);
		Host.Click(67);
		Clicks(clicks);
		if (name != null)
		{
			Host.Type(name);
			Host.Box(0);
		}
		Assert.True(Box(message));
		Assert.Equal(0, Ops(33));
	}

	[Theory]
	[InlineData(false, 142)] // the server refuses
	[InlineData(true, 59)]   // the store answers unpaid
	public void GoldForRealMoneyEndsUnpaid(bool allowed, int message)
	{
		InMenu();
		Clicks(67, 113, 114);
		Assert.True(Box(129));
		Host.Box(0);
		// Gold for real money first asks the server with op 32.
		Assert.Equal(new object[] { 7 }, Sent(32));
		Assert.True(Box(130));
		// Event 201 says whether the store may be opened.
		Host.Server(201, allowed);
		Host.Wait(1);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(33));
		// An unpaid end stores no token.
		Assert.Equal("", PlayerPrefs.GetString("jsonCode"));
	}

	[Fact]
	public void APaidPurchaseSendsItsTokenUntilTheServerFinishesIt()
	{
		// The store answers paid with this token; reset in finally so other tests stay unpaid.
		iabWrapper.PayForTest("token-1");
		try
		{
			InMenu();
			Clicks(67, 113, 114);
			Host.Box(0);
			Host.Server(201, true);
			// One frame lets the store answer.
			Host.Step();
			Assert.Equal(new object[] { 1, 1, "token-1", 1, 7 }, Sent(33));
			// The token is kept until the server finishes it, to be resent after a crash.
			Assert.Equal("token-1", PlayerPrefs.GetString("jsonCode"));
		}
		finally { iabWrapper.PayForTest(null); }
		// Event 200 finishes the purchase, shows 132 and clears the stored token.
		Host.Server(200);
		Assert.True(Box(132));
		Assert.Equal("", PlayerPrefs.GetString("jsonCode"));
	}

	[Theory]
	[InlineData(new[] { 67, 186 }, false)]     // the shop's resume button
	[InlineData(new[] { 67, 113, 115 }, true)] // a gold pack asks to resume first (msg 374)
	public void AStoredTokenIsSentAgain(int[] clicks, bool asked)
	{
		InMenu();
		// A stored token and its item, 2, are resent as the purchase's item and token.
		PlayerPrefs.SetString("jsonCode", "token-2");
		PlayerPrefs.SetInt("LastPurchase", 2);
		Clicks(clicks);
		if (asked)
		{
			Assert.True(Box(374));
			Host.Box(0);
		}
		Assert.Equal(new object[] { 2, "token-2" }, Sent(33).Skip(1).Take(2).ToArray());
		Host.Server(200);
		Assert.True(Box(132));
		Assert.Equal("", PlayerPrefs.GetString("jsonCode"));
	}

	[Fact]
	public void BattleQueueWaitsForPlayersAndStartsTheBattle()
	{
		InMenu();
		Clicks(103, 130);
		// Op 13 carries the game version.
		Assert.Equal(new object[] { 0, 1, Wars_Values.version, 7, 0 }, Sent(13));
		Assert.True(Box(31));
		Host.Server(34, 12, 2, 1, 0, 0, 0, 0, false);
		Host.Wait(2);
		Assert.True(Shows("Room : 12") && Shows("Players : 3") && Shows("Battle starts in 28 s"));
		Host.Server(32, 12, 1, 1, 1, true);
		Assert.True(LoadsBattleMap());
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		// The battle settings come from event 32.
		Assert.Equal(new object[] { true, 12, 1, 1, 1 }, new object[] { dialogue.multi, dialogue.room, dialogue.group, dialogue.match, dialogue.condition });
	}

	[Fact]
	public void LeavingTheQueueIsOfferedAfterTwoMinutes()
	{
		InMenu();
		Clicks(103, 130);
		Host.Server(34, 12, 1, 0, 0, 0, 0, 0, false);
		// At 118 s the leave button is still hidden; by 123 s it shows.
		Host.Wait(118);
		Assert.False(Host.Controller.clickButton[104].gameObject.activeInHierarchy);
		Host.Wait(5);
		Host.Click(104);
		// Leaving the queue sends op 15; event 31 closes the box and brings the battle button
		// back.
		Assert.Equal(new object[] { 7 }, Sent(15));
		Assert.True(Box(33));
		Host.Server(31);
		Assert.False(Host.Controller.messBoxBg.gameObject.activeSelf);
		Assert.True(Host.Controller.clickButton[103].gameObject.activeInHierarchy);
	}

	[Fact]
	public void WithoutWiFiTheQueueAsksFirstAndSendsPlatform100()
	{
		InMenu();
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		try { Clicks(103, 130); }
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
		Assert.True(Box(52));
		Assert.Equal(0, Ops(13));
		Host.Box(0);
		// The second parameter is 100 instead of 1.
		Assert.Equal(100, Sent(13)[1]);
	}

	[Theory]
	[InlineData(1277, 20, true, -1, false, 103, 27)]  // heavier than the hull's maximum
	[InlineData(975, 5, false, -1, false, 130, 32)]   // no gun with ammunition
	[InlineData(1052, 5, true, -1, true, 130, 150)]   // a repair begun meanwhile
	[InlineData(1052, 5, true, -1, false, 200, 561)]  // battleships only
	[InlineData(1052, 5, true, 1, false, 103, 319)]   // a squad member
	[InlineData(1052, 5, true, 0, false, 130, 331)]   // the leader, a member not ready
	public void BattleChecksShowTheirMessageAndSendNothing(int displacement, int armour, bool guns, int squadPos, bool repairing, int button, int message)
	{
		InMenu(displacement: displacement, armour: armour, guns: guns);
		if (squadPos >= 0)
		{
			// Event 60 sets the squad and the player's position in it, 0 for the leader; event 61
			// adds a member.
			Host.Server(60, 5, "Wolves", squadPos, 9);
			Host.Server(61, 1, "Mate", 4, false);
		}
		Host.Click(103);
		if (repairing) Host.Server(15, 0, 0, "Fletcher", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600, true, 3, 100, displacement, 0);
		if (button != 103) Host.Click(button);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(13));
	}

	[Fact]
	public void ASquadOver80BattleRatingIsAskedFirst()
	{
		InMenu();
		Host.Server(60, 5, "Wolves", 0, 9);
		Host.Server(61, 1, "Mate", 107, true);
		Host.Server(61, 2, "Pal", 148, true);
		Clicks(103, 130);
		Assert.True(Box(170));
		Assert.Equal(0, Ops(13));
		Host.Box(0);
		// After the warning is accepted, the same op 13 is sent as without a squad.
		Assert.Equal(new object[] { 0, 1, Wars_Values.version, 7, 0 }, Sent(13));
	}

	[Fact]
	public void MissionBoardSendsTheChosenShipsAndStartsTheMission()
	{
		InMenu();
		Ship(1, 1, "Raleigh", 9169);
		Clicks(103, 128);
		Assert.True(Shows("Convoy Escort") && Shows("Flagship  Fletcher") && Shows("Max. displacement : 12000"));
		Host.Drag(118, 123);
		// 1052 + 9169 = 10221 t, under the mission's 12000.
		Assert.True(Shows("Escort  Raleigh") && Shows("Displacement : 10221"));
		Host.Click(127);
		Assert.Equal(new object[] { 2, 0, 0, 7 }, Sent(22));
		Assert.True(Box(24));
		// Each event 40 is answered by one op 21 for the next slot.
		Host.Server(40, 5, 0);
		Assert.Equal(new object[] { 0, 0, 7 }, Sent(21));
		Host.Server(40, 5, 1);
		Assert.Equal(new object[] { 1, 1, 7 }, Sent(21));
		Host.Server(41, 0, 0, 1, 1);
		Assert.True(LoadsBattleMap());
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		Assert.Equal(new object[] { false, 5, 0, 0, 1, 1 }, new object[] { dialogue.multi, dialogue.room, dialogue.nation, dialogue.mission, dialogue.match, dialogue.condition });
	}

	[Fact]
	public void ShipsAMissionCannotTakeStayOutOfItsSlots()
	{
		InMenu();
		Ship(1, 2, "Texas", 33350);
		Ship(2, 0, "Stewart", 975, guns: false);
		Clicks(103, 128);
		// 33350 t is over 12000, so the drop is ignored.
		Host.Drag(118, 123); // over the 12000 t of the convoy escort
		Assert.False(Shows("Escort  Texas"));
		Host.Drag(119, 123); // no ammunition
		Assert.True(Box(32));
		Host.Box(0);
		Host.Click(143);     // the next mission takes 40000 t, its slots empty
		Host.Drag(118, 122);
		Assert.True(Shows("Flagship  Texas"));
		Host.Click(127);
		Assert.Equal(new object[] { 1, 0, 1, 7 }, Sent(22));
	}

	[Theory]
	[InlineData(true, -1, new[] { 103, 128, 133, 127 }, 122)] // another nation's tab: no flagship chosen
	[InlineData(true, 0, new[] { 103, 128 }, 320)]            // in a squad
	[InlineData(false, -1, new[] { 103, 128 }, 32)]           // no gun with ammunition
	public void MissionChecksShowTheirMessageAndSendNothing(bool guns, int squadPos, int[] clicks, int message)
	{
		InMenu(displacement: guns ? 1052 : 975, guns: guns);
		if (squadPos >= 0) Host.Server(60, 5, "Wolves", squadPos, 9);
		Clicks(clicks);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(22));
	}
}
