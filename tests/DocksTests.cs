using System;
using System.Linq;
using ExitGames.Client.Photon;
using ServerStandIn;
using UnityEngine;
using Xunit;

// The docks' jobs of the menu: re-entering it, premium time, the captain's name, logging out and reconnecting,
// selecting, scrolling and turning the docks, the ship status panel, a new ship for an empty dock.
public class DocksTests : GameTest
{
	/// <summary>
	/// Gives the parameter under one key from every operation with that code, in the order sent, so
	/// Sent(16, 1) yields one entry per name sent; the one-argument Sent from GameTest instead
	/// returns all parameters of the last such operation.
	/// </summary>
	object[] Sent(byte code, byte parameter) { return GameServer.Received.FindAll(o => o.Code == code).Select(o => o.Parameters[parameter]).ToArray(); }
	/// <summary>
	/// Counts exact printed lines, so two "[scene] Menu" lines mean the scene loaded twice.
	/// </summary>
	int Count(string line) { return output.FindAll(l => l == line).Count; }

	// In the menu with DOCKS docks and the destroyer Fletcher (level 3, 100 exp) in dock 0.
	void ToDocks(int docks = 2, int displacement = 1052, int camouflage = 0)
	{
		ToMenu();
		// The third value is the dock count and the last the premium end, which is 0 here as in
		// the no-premium case below.
		Host.Server(9, 5000, 20, docks, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, displacement, camouflage);
		Host.Wait(1);
	}

	// Re-entered (here by the settings' language change, as a battle's end returns to it), the menu rebuilds
	// from the data the language object keeps, in the new language, and asks the server nothing.
	[Fact]
	public void ReenteringTheMenuRebuildsTheDocksFromTheCachedData() => InTemp(() =>
	{
		// All 562 sentences are written, so every sentence the rebuilt menu shows comes from the
		// custom file, as the "Custom 160" check relies on.
		CustomLanguageFile(562);
		ToDocks();
		// Event 236 is sent once before the language change; its value must still show after the
		// rebuild.
		Host.Server(236, 300);
		Host.Click(141);
		Host.Click("SettingBoard", 1);
		Host.Wait(5);
		// Two menu loads but one operation 11: the second build took its data from what was kept.
		Assert.Equal(2, Count("[scene] Menu"));
		Assert.Equal(1, Ops(11));
		Assert.Equal("CUSTOM", PlayerPrefs.GetString("UseLanguage"));
		Assert.Contains("5000", Host.VisibleTexts());
		Assert.Contains("Fletcher", Host.VisibleTexts());
		Assert.Contains("Custom 160", Host.VisibleTexts());
		Assert.Contains("Event Count : 300", Host.VisibleTexts());
	});

	// The premium end is a second of the server's clock, here an hour ahead of the player's (2 h 0 min 35 s left).
	[Theory]
	[InlineData(7237, true)]
	[InlineData(0, false)]
	public void PremiumTimeShowsItsBarAndHidesTheAds(int left, bool premium)
	{
		ToMenu();
		// Seconds since 1970 in UTC plus one hour; 7237 s is 2 h 0 min 37 s, and the text check
		// stops at the first digit of the seconds, so any remaining 30 to 39 s passes.
		int server = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds + 3600;
		Host.Server(3, server);
		Host.Server(9, 5000, 20, 2, "Captain", left == 0 ? 0 : server + left);
		Assert.Equal(premium, Menu.pBar.gameObject.activeSelf);
		Assert.Equal(!premium, AdMobManager.instance.bannerShown);
		Assert.Equal(premium, Host.VisibleTexts().Exists(t => t.StartsWith("2 Hours  0 Min  3")));
	}

	[Fact]
	public void TheCaptainIsNamedAndAskedAgainWhenTheNameIsTakenThenTheFirstShip()
	{
		// Progress 0 makes the menu ask for the captain's name first.
		ToMenu(0);
		Host.Type("Nelson");
		Host.Box(0);
		Assert.True(Box(20));
		Host.Server(12);
		Assert.True(Box(17));
		Host.Box(0);
		Assert.Equal(2, Count("[box] " + Sentence(22)));
		// Only the second name, after the taken one, gets the server's event 9 and 11 answers.
		Host.Type("Drake");
		Host.Box(0);
		Host.Server(9, 0, 0, 1, "Drake", 0);
		Host.Server(11, 0);
		// Both names went out as operation 16, each with player id 7 under key 2.
		Assert.Equal(new object[] { "Nelson", "Drake" }, Sent(16, 1));
		Assert.Equal(new object[] { 7, 7 }, Sent(16, 2));
		Assert.False(Menu.messBoxBg.gameObject.activeSelf);
		Assert.Contains("Drake", Host.VisibleTexts());
		Assert.True(Menu.nationPanel.mainPanel.activeSelf);
		// the same field then asks for the first ship's name
		Host.Click(70);
		Host.Type("Yukikaze");
		Host.Box(0);
		// The last operation 31's first parameter is the ship name.
		Assert.Equal("Yukikaze", Sent(31)[0]);
	}

	[Theory]
	[InlineData("")]
	[InlineData("Nel-son")]
	[InlineData("GMaster")]
	public void ACaptainNameThatFailsItsCheckIsRefusedAndAskedAgain(string name)
	{
		ToMenu(0);
		Host.Type(name);
		Host.Box(0);
		Assert.True(Box(21));
		Host.Box(0);
		Assert.Equal(2, Count("[box] " + Sentence(22)));
		// None of these names is sent: no operation 16 at all.
		Assert.Equal(0, Ops(16));
	}

	[Fact]
	public void LoggingOutFromThePullDownClosesTheSessionAndGoesToTheTitle()
	{
		ToDocks();
		Host.Click(66);
		Host.Wait(1);
		Host.Click(142);
		// Button 1 dismisses the first log-out question and the menu stays; the repeat is
		// confirmed with button 0, so sentence 46's box prints twice but only one operation 4 goes
		// out.
		Host.Box(1);
		Host.Click(66);
		Host.Wait(1);
		Host.Click(142);
		Host.Box(0);
		Host.Wait(5);
		Assert.Equal(2, Count("[box] " + Sentence(46)));
		Assert.Equal(new object[] { 7 }, Sent(4, 1));
		Assert.True(Box(181));
		Assert.Equal(2, Count("[scene] TitleWars"));
	}

	[Fact]
	public void ADroppedConnectionReconnectsWithTheSessionToken()
	{
		ToDocks();
		GameServer.SendStatus(StatusCode.TimeoutDisconnect);
		Host.Wait(0.5f);
		Assert.True(Box(180));
		Host.Server(1, false);
		GameServer.Operation op = GameServer.Received.Single(o => o.Code == 3);
		Assert.True(op.Encrypted);
		Assert.Equal(new object[] { "token", 7 }, op.Parameters.Values.ToArray());
		Host.Server(4, "token2");
		Assert.False(Menu.messBoxBg.gameObject.activeSelf);
		Assert.Equal(1, Count("[scene] TitleWars"));
	}

	[Theory]
	[InlineData(StatusCode.DisconnectByServer, null)]
	[InlineData(StatusCode.TimeoutDisconnect, StatusCode.ExceptionOnConnect)]
	public void ALostConnectionThatCannotBeResumedGoesBackToTheTitle(StatusCode lost, StatusCode? reconnecting)
	{
		ToDocks();
		GameServer.ConnectAnswer = reconnecting;
		GameServer.SendStatus(lost);
		Host.Wait(8);
		Assert.Equal(2, Count("[scene] TitleWars"));
		Assert.True(Box(47));
		Assert.Equal(0, Ops(3));
	}

	[Fact]
	public void SelectingScrollingAndTurningTheDocks()
	{
		ToDocks(7);
		// A second ship in dock 5, found later in list slot 3 after two clicks of button 27.
		Host.Server(15, 5, 4, "Mikazuki", 0, false, 1, 0, 1052, 0);
		Host.Click(22);
		Assert.True(Menu.docks[0].ship.activeSelf);
		Assert.Contains("Clemson-class destroyer", Host.VisibleTexts());
		Host.Click(27);
		Host.Click(27);
		Assert.Equal("Mikazuki", Menu.shipList[3].slotName.text);
		Host.Click(26);
		Assert.Equal(6, Menu.dockUse);
		Assert.False(Menu.docks[0].ship.activeSelf);
		Host.Click(28);
		Host.Click(28);
		Assert.Equal("Fletcher", Menu.shipList[0].slotName.text);
		Host.Click(22);
		// Moving the pressed mouse 60 px to the right turns the dock camera 30 degrees, half a
		// degree a pixel, checked to three decimals.
		float turned = Menu.camTrans.eulerAngles.y + 30;
		StandIn.MouseDown(new Vector3(900, 500, 0));
		Host.Step();
		StandIn.MouseMove(new Vector3(960, 500, 0));
		Host.Step();
		Assert.Equal(turned, Menu.camTrans.eulerAngles.y, 3);
	}

	// A docked ship is ready when hull, guns, shells and armour weigh its displacement (Clemson: 900 + 77 + 75).
	[Theory]
	[InlineData(1052, true)]
	[InlineData(1051, false)]
	public void ADockedShipIsReadyWhenItsGunsAndArmourMakeItsDisplacement(int displacement, bool ready)
	{
		ToDocks(2, displacement);
		// Fit sends the armour and the default guns; the wait lets them arrive before the dock is
		// selected.
		Fit(0);
		Host.Wait(1);
		Host.Click(22);
		Assert.Equal(ready, Menu.headerSelectMod.activeSelf);
	}

	[Theory]
	[InlineData(0, "REXP gain : 10%")]
	[InlineData(2, "REXP gain : 15%")]
	public void TheStatusPanelShowsSpeedRecordLevelAndREXPGain(int camouflage, string gain)
	{
		ToDocks(2, 1052, camouflage);
		Host.Server(16, 0, 0, 4, 7, 7200);
		Host.Click(22);
		Host.Click(30);
		var texts = Host.VisibleTexts();
		Assert.StartsWith(Sentence(110) + "      33.1    " + Sentence(115) + "\n" + Sentence(111) + "  :  4\n" + Sentence(112) + "  :  7\n",
			Menu.modPanel.statusText.text);
		Assert.Contains("14% " + Sentence(109), texts);
		// Camouflage 0 gives a 10% REXP gain, camouflage 2 gives 15%.
		Assert.Contains(gain, texts);
		Assert.Contains(Sentence(96) + " : 1052 / 1180", texts);
	}

	void OrderANewShip(string name)
	{
		ToDocks();
		Host.Click(23);
		Host.Click(33);
		Host.Click(70);
		Host.Type(name);
		Host.Box(0);
	}

	[Fact]
	public void ANewShipForAnEmptyDockIsOrderedByNationAndName()
	{
		OrderANewShip("Yukikaze");
		Assert.True(Box(18));
		Assert.True(Box(20));
		Assert.Equal(new object[] { "Yukikaze", 1, 1, 7 }, GameServer.Received.Single(o => o.Code == 31).Parameters.Values.ToArray());
		Host.Server(15, 1, 4, "Yukikaze", 0, false, 1, 0, 1052, 0);
		Assert.False(Menu.messBoxBg.gameObject.activeSelf);
		Assert.Contains("Yukikaze", Host.VisibleTexts());
		Assert.True(Menu.docks[1].ship.activeSelf);
	}

	// Button 109 offers the first empty dock (dock 1) and sends the named ship for it, as the nation panel does.
	[Fact]
	public void ANewShipOfferedByButton109IsOrderedByName()
	{
		ToDocks();
		Host.Click(109);
		Assert.True(Box(57));
		Host.Box(0);
		Host.Type("Yukikaze");
		Host.Box(0);
		Assert.True(Box(24));
		// Dock 1 is third here as with the nation panel; the second value is 0 from this button
		// and 1 from the panel.
		Assert.Equal(new object[] { "Yukikaze", 0, 1, 7 }, GameServer.Received.Single(o => o.Code == 31).Parameters.Values.ToArray());
		Host.Server(15, 1, 4, "Yukikaze", 0, false, 1, 0, 1052, 0);
		Assert.False(Menu.messBoxBg.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("", 21)]
	[InlineData("Fletcher", 23)]
	public void ANewShipNameThatFailsItsCheckShowsWhyAndSendsNothing(string name, int message)
	{
		OrderANewShip(name);
		// An empty name gets box 21 and a name already used by dock 0's ship gets box 23; sentence
		// 18's box then reopens, so it prints twice.
		Assert.True(Box(message));
		Host.Box(0);
		Assert.Equal(2, Count("[box] " + Sentence(18)));
		Assert.Equal(0, Ops(31));
	}
}
