/*
 * Each test enters the menu through InMenu, or through ToTitle and EnterMenu, replays server
 * events with Host.Server, then drives buttons, typed text and keys and checks the operations with
 * Sent and Ops or the boxes and texts shown. InFleet and BattleTime build fleet, harbour and squad
 * state from events 90, 91, 100, 60 and 61 so that several tests share it. Refusal theories expect
 * a message box and no matching operation.
 */
using System;
using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

// The menu's social jobs: squad (J21), fleet and fleet war (J22), chat (J23), news board, patch board and links
// (J24).
public class SocialTests : GameTest
{
	// In the menu with 5000 silver and the given gold, the destroyer Fletcher in dock 0.
	void InMenu(int gold = 300)
	{
		ToMenu();
		Host.Server(9, 5000, gold, 3, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, 1052, 0);
		Host.Wait(1);
	}
	// The fleet Armada (5), its admiral the player (40) at no harbour, and Bob (41) asking to join.
	static void InFleet()
	{
		// Event 91's sixth value is 2 for the player and -2 for Bob; elsewhere in this class 2
		// shows as Admiral and -2 as Applicant.
		Host.Server(90, 5, 1, "Armada", "ARM", 0, 1000, 1, 0, true);
		Host.Server(91, 40, 7, "Captain", 1000, 2, true, -1);
		Host.Server(91, 41, 8, "Bob", 1000, -2, true, -1);
	}
	// Harbour 0's battle window open now (event 100); with a squad, the player leads squad 3 with Bob aboard a ship.
	static void BattleTime(bool squad, int bobShip, bool bobReady)
	{
		DateTime warStart = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>().fleetWarStart;
		// Seconds since fleetWarStart taken modulo 604800, seven days, so the window from 60
		// seconds before to 3600 after is open now; 700000 seconds after the start gives 95200, a
		// window from 95140 to 98800.
		int now = (int)(DateTime.UtcNow - warStart).TotalSeconds % 604800;
		Host.Server(100, 0, now - 60, now + 3600);
		if (!squad) return;
		// The player sits at position 0 with ship 0, not ready; Bob is added only when bobShip is
		// 0 or more.
		Host.Server(60, 12, "Wolves", 0, 3);
		Host.Server(61, 0, "Captain", 0, false);
		if (bobShip >= 0) Host.Server(61, 1, "Bob", bobShip, bobReady);
	}

	[Fact]
	public void SquadLeaderCreatesInvitesKicksAndLeaves()
	{
		InMenu();
		// Click 22 selects the dock before 174 creates a squad; SquadChecksRefuse row one skips it
		// and gets 327.
		Host.Click(22);
		Host.Click(174);
		Host.Type("Wolves");
		Host.Box(0);
		Assert.Equal(new object[] { "Wolves", 0, 0, 7 }, Sent(71));
		Host.Server(60, 12, "Wolves", 0, 3);
		Host.Server(61, 0, "Captain", 0, false);
		Assert.True(Shows("Squad : Wolves") && Shows("ID : 12 , Battle rating : 3") && Shows("Disband"));
		Host.Click(176);
		Host.Type("Bob");
		Host.Box(0);
		Assert.Equal(new object[] { "Bob", 3, 7 }, Sent(74));
		Host.Server(61, 1, "Bob", 1, true);
		Assert.True(Shows("Bob"));
		Host.Click(178);
		Assert.Equal(new object[] { 1, 3, 7 }, Sent(75));
		Host.Click(177);
		Assert.Equal(new object[] { 7 }, Sent(76));
		// Event 60 with id -1 and an empty name removes the squad, so neither its title nor Bob
		// stays on screen.
		Host.Server(60, -1, "", -1, -1);
		Assert.False(Shows("Squad : Wolves") || Shows("Bob"));
	}

	[Fact]
	public void SquadMemberJoinsByIdAnswersAnInvitationAndGetsReadyWithAnArmedShip()
	{
		InMenu();
		Host.Click(22);
		Host.Click(175);
		// The typed "12" is sent as the number 12 on op 72.
		Host.Type("12");
		Host.Box(0);
		Assert.Equal(new object[] { 12, 0, 0, 7 }, Sent(72));
		Host.Server(62, "Bob", 3);
		Assert.True(Box(325));
		Host.Box(0);
		Assert.Equal(new object[] { 3, 0, 0, 7 }, Sent(77));
		Host.Server(60, 12, "Wolves", 1, 3);
		Host.Server(61, 1, "Captain", 0, false);
		// The first ready click gets box 32 before event 18 fits slot 0; after that, op 73 goes
		// out with true.
		Host.Click(176);
		Assert.True(Box(32));
		Host.Box(0);
		Host.Server(18, 0, 0, 0, 1, 0, 50, 1, 20);
		Host.Wait(1);
		Host.Click(176);
		Assert.Equal(new object[] { 0, 0, 3, 1, true, 7 }, Sent(73));
		Host.Server(61, 1, "Captain", 0, true);
		// Once event 61 reports the player ready, the texts show Not ready.
		Assert.True(Shows("Not ready"));
	}

	// The battleships-only battle (button 200): the leader's New Mexico, ready with one 14" turret (18050 t), four
	// members ready in battleships and the fifth, the last, ready in a destroyer.
	[Fact]
	public void TheBattleshipBattleRefusesASquadWhoseLastMemberSailsADestroyer()
	{
		ToMenu();
		Host.Server(9, 5000, 300, 3, "Captain", 0);
		Host.Server(15, 0, 2, "Idaho", 0, false, 3, 100, 18050, 0);
		Host.Server(18, 0, 2, 0, 2, 1, 100, 0, 0);
		Host.Wait(1);
		Host.Click(22);
		Host.Server(60, 12, "Wolves", 0, 3);
		Host.Server(61, 0, "Captain", 2, false);
		// Positions 1 to 4 get ship 2 and position 5 ship 0, chosen by pos < 5.
		for (int pos = 1; pos <= 5; pos++) Host.Server(61, pos, "Mate" + pos, pos < 5 ? 2 : 0, true);
		Clicks(103, 200);
		Assert.True(Box(561));
		Assert.Equal(0, Ops(13));
	}

	[Theory]
	[InlineData(false, 174, "Wolves", 327)]
	[InlineData(true, 174, "gm Wolves", 333)]
	[InlineData(true, 175, "12a", 329)]
	public void SquadChecksRefuse(bool dockSelected, int button, string typed, int message)
	{
		// Row two's name starts with "gm" (333) and row three's id is not a number (329).
		InMenu();
		if (dockSelected) Host.Click(22);
		Host.Click(button);
		Host.Type(typed);
		Host.Box(0);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(71) + Ops(72));
	}

	// After the creation form, which kept the keyboard, the admiral taps the invite prompt's field to type in it.
	[Fact]
	public void FleetIsCreatedForGoldShowsItsPageAndItsAdmiralInvites()
	{
		InMenu();
		Host.Click(199);
		Host.Type("Armada");
		// Tab moves typing from the name field to the tag field.
		Host.Key(KeyCode.Tab);
		Host.Type("ARM");
		Host.Click("FleetBoard", 16);
		Assert.True(Box(439));
		Host.Box(0);
		Assert.Equal(new object[] { "Armada", "ARM", 7 }, Sent(81));
		Host.Server(90, 5, 1, "Armada", "ARM", 0, 1000, 1, 0, true);
		Host.Server(91, 40, 7, "Captain", 1000, 2, true, -1);
		// Sentence 472 is shown to the admiral while 397 is not.
		Assert.True(Shows("Armada") && Shows(" [ARM]") && Shows("Your rank : Admiral") && Shows(Sentence(472)) && !Shows(Sentence(397)));
		Host.Click("FleetBoard", 27);
		Host.Field(0);
		Host.Type("Dave");
		Host.Box(0);
		Assert.Equal(new object[] { 5, 1, -1, -1, "Dave", 0, -1, 7, 7 }, Sent(83));
	}

	[Theory]
	[InlineData(100, "Armada", "ARM", 125)]
	[InlineData(300, "gm Armada", "ARM", 461)]
	[InlineData(300, "Armada", "AR1", 463)]
	[InlineData(300, "Armada", "", 464)]
	public void FleetCreationChecksRefuse(int gold, string name, string tag, int message)
	{
		// 100 gold fails with 125 while 300 passes; "gm" names, a digit in the tag and an empty
		// tag each get their own message, and box 439 never opens.
		InMenu(gold);
		Host.Click(199);
		Host.Type(name);
		Host.Key(KeyCode.Tab);
		Host.Type(tag);
		Host.Click("FleetBoard", 16);
		Assert.True(Box(message));
		Assert.False(Box(439));
	}

	[Fact]
	public void FleetIsJoinedByIdOrByAnsweringAnInvitation()
	{
		InMenu();
		Host.Click(199);
		// Three tabs reach the id field; "x" is refused with 329, then Backspace removes it and
		// "5" is sent on op 83.
		for (int i = 0; i < 3; i++) Host.Key(KeyCode.Tab);
		Host.Type("x");
		Host.Click("FleetBoard", 17);
		Assert.True(Box(329));
		Host.Box(0);
		Host.Key(KeyCode.Backspace);
		Host.Type("5");
		Host.Click("FleetBoard", 17);
		Host.Box(0);
		Assert.Equal(new object[] { 5, -1, -1, -1, "", 2, -1, -1, 7 }, Sent(83));
		// an applicant sees the fleet's page without the invite button
		Host.Server(90, 5, 1, "Armada", "ARM", 0, 1000, 1, 0, true);
		Host.Server(91, 40, 7, "Captain", 1000, -2, true, -1);
		Assert.True(Shows("Your rank : Applicant") && !Shows(Sentence(472)));
		// Event 93 invites to fleet 6; accepting sends 6 with the same other values as joining by
		// id.
		Host.Server(93, "Bob", "Armada", "ARM", 6);
		Assert.True(Box(477));
		Host.Box(0);
		Assert.Equal(new object[] { 6, -1, -1, -1, "", 2, -1, -1, 7 }, Sent(83));
	}

	[Fact]
	public void FleetAdmiralAcceptsMakesPrivateAndLeavesWithTheCode()
	{
		InMenu();
		InFleet();
		Host.Click(199);
		// FleetBoard 6 and 19 accept Bob, whose ids 41 and 8 from InFleet go out on op 83.
		Host.Click("FleetBoard", 6);
		Host.Click("FleetBoard", 19);
		Assert.True(Box(470));
		Host.Box(0);
		Assert.Equal(new object[] { 5, 1, 41, 8, "Bob", 1, 0, 7, 7 }, Sent(83));
		Host.Click("FleetBoard", 4);
		Host.Box(0);
		Assert.Equal(new object[] { 5, 1, -1, -1, "", 3, 1, 7, 7 }, Sent(83));
		Host.Click("FleetBoard", 15);
		// A wrong code gets box 301; the right one is the last four characters of the box starting
		// with sentence 474's first 20 characters.
		Host.Type("9999");
		Host.Box(0);
		Assert.True(Box(301));
		Host.Box(0);
		Host.Click("FleetBoard", 15);
		string box = output.Last(l => l.StartsWith("[box] " + Sentence(474).Substring(0, 20)));
		Host.Type(box.Substring(box.Length - 4));
		Host.Box(0);
		Assert.Equal(new object[] { 5, 1, 40, 7, "Captain", 1, -1, 7, 7 }, Sent(83));
	}

	[Fact]
	public void FleetWarMovesToAHarbourAndJoinsItsBattle()
	{
		InMenu();
		InFleet();
		Host.Click(199);
		Host.Click("FleetBoard", 1);
		// FleetBoard 45 sends op 88 for harbour 0, and event 95 fills its info; the move then
		// needs box 516 before op 86 sends -1 and 0.
		Host.Click("FleetBoard", 45);
		Assert.Equal(new object[] { 0 }, Sent(88));
		Host.Server(95, 0, "Foes", "FOE", 120, 80, 1);
		Assert.True(Shows("Foes") && Shows("120   (ARM : 80)") && Shows("Move here"));
		Host.Click("FleetBoard", 30);
		Assert.True(Box(516));
		Host.Box(0);
		Assert.Equal(new object[] { -1, 0 }, Sent(86));
		Host.Server(96, 40, 0, 0);
		// With the window open and a squad, the same button reads Attack and sends op 87.
		BattleTime(true, -1, false);
		Host.Click("FleetBoard", 45);
		Assert.True(Shows("Attack"));
		Host.Click("FleetBoard", 30);
		Assert.Equal(new object[] { 1 }, Sent(87));
		Host.Server(99);
		Assert.Contains(Host.VisibleTexts(), t => t.StartsWith(Sentence(513)));
		Host.Click("FleetBoard", 44);
		Assert.Equal(new object[] { 7 }, Sent(15));
		Host.Server(97);
		Assert.True(Box(540));
		Host.Box(0);
		Host.Server(98, 5, 1, 0, 0, true);
		// Waiting 4 seconds covers the scene change after event 98.
		Host.Wait(4);
		Assert.Contains("[scene] BattleMap01", output);
	}

	[Theory]
	[InlineData(false, -1, false, 515)]
	[InlineData(true, 107, true, 528)]
	[InlineData(true, 1, false, 331)]
	public void HarbourBattleChecksRefuse(bool squad, int bobShip, bool bobReady, int message)
	{
		// Row one has no squad (515), row two's Bob is ready in ship 107 (528), row three's Bob is
		// not ready (331); event 91's last value is 0 here, where InFleet gives -1.
		InMenu();
		Host.Server(90, 5, 1, "Armada", "ARM", 0, 1000, 1, 0, true);
		Host.Server(91, 40, 7, "Captain", 1000, 2, true, 0);
		BattleTime(squad, bobShip, bobReady);
		Host.Click(199);
		Host.Click("FleetBoard", 1);
		Host.Click("FleetBoard", 45);
		Host.Click("FleetBoard", 30);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(87));
	}

	// Harbour 0 held by the player's fleet (event 94), its info (event 95) shows only the holder's score.
	[Fact]
	public void HarbourHeldByThePlayersFleetShowsItsOwnScore()
	{
		InMenu();
		InFleet();
		// Event 94 gives harbour 0 to fleet 5, the player's, so 120 shows without the " (ARM :
		// 80)" part.
		Host.Server(94, 0, 5);
		Host.Click(199);
		Host.Click("FleetBoard", 1);
		Host.Click("FleetBoard", 45);
		Host.Server(95, 0, "Armada", "ARM", 120, 80, 0);
		Assert.True(Shows("120") && !Shows("120   (ARM : 80)"));
	}

	// A level 1 fleet holds 30 members.
	[Fact]
	public void FullFleetStillRemovesAKickedMember()
	{
		InMenu();
		InFleet();
		// Ids 42 to 69 add 28 sailors, filling the fleet to 30 with the player and Bob; Bob sent
		// again with -1 brings it to 29.
		for (int i = 2; i < 30; i++) Host.Server(91, 40 + i, 7 + i, "Sailor" + i, 1000, 0, true, -1);
		Host.Click(199);
		Assert.True(Shows("30 / 30"));
		Host.Server(91, 41, 8, "Bob", 1000, -1, true, -1);
		Assert.True(Shows("29 / 30"));
	}

	[Fact]
	public void LeavingAFleetKeepsTheHarbourMapForTheNextFleet()
	{
		InMenu();
		InFleet();
		// Rank -1 takes the player out of Armada before joining Navy (6), whose harbour page must
		// still offer Move here.
		Host.Server(91, 40, 7, "Captain", 1000, -1, true, -1);
		Host.Server(90, 6, 1, "Navy", "NAV", 0, 1000, 1, 0, true);
		Host.Server(91, 40, 7, "Captain", 1000, 2, true, -1);
		Host.Wait(2);
		Host.Click(199);
		Host.Click("FleetBoard", 1);
		Host.Click("FleetBoard", 45);
		Assert.True(Shows("Move here"));
	}

	// A chat board whose channels but All are closed (-1).
	[Fact]
	public void ChatTabKeepsTheChannelWhenNoOtherIsOpen()
	{
		InMenu();
		PlayerPrefs.SetInt("chatRuleAgreement", 1);
		// Only channel 0 is open, so after Tab the message still goes out with 0 and 10.
		Menu.chatBoard.buttonChannel = new[] { 0, -1, -1, -1 };
		Host.Click(185);
		Host.Key(KeyCode.Tab);
		Host.Key(KeyCode.Return);
		Host.Type("hello");
		Host.Key(KeyCode.Return);
		Assert.Equal(new object[] { 0, 10, "hello", 7 }, Sent(63));
	}

	[Fact]
	public void ChatRulesAreAgreedThenMessagesGoOutOnChannelsComeInAndTheChatCloses()
	{
		InMenu();
		Host.Click(185);
		Assert.True(Shows(Sentence(545)));
		// ChatRoom 8 closes rule sentence 545 without agreeing, and 7 agrees and stores
		// chatRuleAgreement.
		Host.Click("ChatRoom", 8);
		Assert.False(Shows(Sentence(545)));
		Host.Click(185);
		Host.Click("ChatRoom", 7);
		Assert.Equal(1, PlayerPrefs.GetInt("chatRuleAgreement"));
		Host.Key(KeyCode.Return);
		Host.Type("hello all");
		Host.Key(KeyCode.Return);
		Assert.Equal(new object[] { 0, 10, "hello all", 7 }, Sent(63));
		Host.Server(25, 0, "Bob", "hi there");
		Assert.True(Shows("Bob : hi there"));
		Host.Click("ChatRoom", 4);
		Assert.False(Shows("Bob : hi there"));
		Host.Type("squad");
		Host.Key(KeyCode.Return);
		// After Tab the next message goes on the following channel, so the two send 2 and 3.
		Host.Key(KeyCode.Tab);
		Host.Type("fleet");
		Host.Key(KeyCode.Return);
		Assert.Equal(new[] { 2, 3 }, GameServer.Received.Where(o => o.Code == 63).Skip(1).Select(o => (int)o.Parameters[1]));
		Host.Click("ChatRoom", 5);
		Assert.Equal(new object[] { 10, 7 }, Sent(62));
		Assert.False(Shows(Sentence(366)));
		Host.Server(25, 0, "Bob", "still there?");
		// The line arriving after ChatRoom 5 sends op 62 a second time, and button 185 then sends
		// op 61.
		Assert.Equal(2, Ops(62));
		Host.Click(185);
		Assert.Equal(new object[] { 10, 7 }, Sent(61));
	}

	[Fact]
	public void AlwaysChatJoinsOnEnteringTheMenuAndKeepsShowingLinesWhileClosed()
	{
		ToTitle();
		// Both preferences are set before EnterMenu, so op 61 goes out on event 9 and incoming
		// lines show with no op 62.
		PlayerPrefs.SetInt("chatRuleAgreement", 1);
		PlayerPrefs.SetInt("AlwaysChat", 1);
		EnterMenu();
		Host.Server(9, 5000, 300, 3, "Captain", 0);
		Assert.Equal(new object[] { 10, 7 }, Sent(61));
		Host.Server(25, 0, "Bob", "hi there");
		Assert.True(Shows("Bob : hi there"));
		Assert.Equal(0, Ops(62));
	}

	[Fact]
	public void NewsBoardPagesAndStoreLinkThenTheMenuLinksWhileThePatchNoticeStaysClosed()
	{
		InMenu();
		// Sentence 160 is the first news page and 433 stays hidden; NewsBoard 2 pages to 171, and
		// 0 closes the board.
		Assert.True(Shows(Sentence(160)));
		Assert.False(Shows(Sentence(433)));
		Host.Click("NewsBoard", 2);
		Assert.True(Shows(Sentence(171)) && !Shows(Sentence(160)));
		Host.Click("NewsBoard", 3);
		Host.Click("NewsBoard", 1);
		Host.Click("NewsBoard", 0);
		Assert.False(Shows(Sentence(160)));
		// Each url line is kept in order: the one NewsBoard 3 opened first, then buttons 201, 202,
		// 203 and 145.
		foreach (int button in new[] { 201, 202, 203, 145 }) Host.Click(button);
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.fleetgame", "https://store.example/android/naval-game",
			"https://store.example/ios/naval-game", "https://social.example/naval-game", "https://video.example/watch?v=guide-en" },
			output.Where(l => l.StartsWith("[url] ")).Select(l => l.Substring(6)));
	}
}
