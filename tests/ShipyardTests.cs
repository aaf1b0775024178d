using System;
using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

// The dock and ship jobs of the menu: guns, armour, upgrade, rename, sell, repair, camouflage, dock order,
// research and the tech tree.
public class ShipyardTests : GameTest
{
	/// <summary>
	/// Current Unix time in whole seconds; repair tests add an offset, so Now + 630 sets the repair
	/// end ten and a half minutes ahead.
	/// </summary>
	static int Now { get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; } }

	// In the menu with this money, "Fletcher" in dock 0 (Clemson class, ship 0, with its guns but none in set 1,
	// and 0.5 inch armour: 1027 tons; another ship without them), and the dock selected.
	void ToDock(int silver = 50000, int gold = 20, int level = 3, int displacement = 1027, int ship = 0, int repairTime = 0, int camo = 0)
	{
		ToMenu();
		Host.Server(9, silver, gold, 3, "Captain", 0);
		Host.Server(15, 0, ship, "Fletcher", repairTime, false, level, 100, displacement, camo);
		if (ship == 0) Fit(0, slot1: false);
		// The one-second wait lets the menu take in events 9 and 15 before button 22 selects the
		// dock.
		Host.Wait(1);
		Host.Click(22);
	}

	// J11
	[Fact]
	public void BuyingAGunSendsItWithTheChosenAmmunitionAndMountsIt()
	{
		ToDock();
		Clicks(30, 36, 1, 9, 47, 102);
		Assert.Equal(new object[] { 0, 0, 1, 0, 0, 110, 1, 50, 7 }, Sent(47));
		Assert.True(Box(24));
		// Event 22 brings the new displacement 1053 and silver 48520 that the asserts below read,
		// event 18 the slot contents, and the half-second wait lets slot 1's name refresh.
		Host.Server(22, 0, 1053, 48520);
		Host.Server(18, 0, 0, 1, 0, 0, 110, 1, 50);
		Host.Wait(0.5f);
		Assert.Equal("4\"/50 Mk 9", Menu.slot[1].slotName.text);
		Assert.Contains("Displacement : 1053 / 1180", Host.VisibleTexts());
		Assert.Contains("48520", Host.VisibleTexts());
	}

	// Changing a mounted gun lists the others; the chosen one's info offers no Buy, and the closed list shows none.
	[Fact]
	public void AMountedGunIsNotBoughtOverButItsShellsAreModified()
	{
		ToDock();
		Clicks(30, 36, 0, 138);
		// The third entry of the open list is read before clicks 9 and 102, so the following
		// DoesNotContain shows the list is hidden, not renamed.
		string other = Menu.wpSelect[2].slotName.text;
		Assert.Contains(other, Host.VisibleTexts());
		Clicks(9, 102);
		Assert.DoesNotContain(other, Host.VisibleTexts());
		Assert.False(Box(202));
		Clicks(53, 0, 48, 51, 17, 101);
		// Against the purchase test, the third value is 0 because slot 0 was clicked, not slot 1,
		// and the fifth and sixth values are 1 and 90 instead of 0 and 110.
		Assert.Equal(new object[] { 0, 0, 0, 0, 1, 90, 1, 50, 7 }, Sent(47));
	}

	[Theory]
	[InlineData(41, "21\" Mk 15 Triple Torpedo Tube")]
	[InlineData(105, "21\" Mk 15 Triple Torpedo Tube")]
	[InlineData(149, "Mk 3 Depth Charge Rack")]
	public void TheSubTorpedoAndDepthChargePagesListTheirGunSets(int page, string firstSlot)
	{
		// Pages 41 and 105 both put the triple torpedo tube first.
		ToDock();
		Clicks(30, 36, page);
		Assert.Equal(firstSlot, Menu.slot[0].slotName.text);
	}

	// The editor keeps a gun set's six slot types when the Inspector gives it more (OnValidate).
	[Fact]
	public void AGunSetGivenMoreThanSixSlotTypesKeepsItsSix()
	{
		Wars_ObjectData clemson = Resources.Load<Wars_ObjectData>("Data/Ships/US_DD_Clemson");
		bool[] types = clemson.gunSets[0].availableType;
		// The array grows by one true entry; after StandIn.Validate the original elements must be
		// back, compared one by one.
		clemson.gunSets[0].availableType = types.Append(true).ToArray();
		StandIn.Validate(clemson);
		Assert.Equal(types, clemson.gunSets[0].availableType);
	}

	[Theory]
	[InlineData(1450, "$1450", 1052, 1, 9)]
	[InlineData(1480, "$1480", 1053, 1, 9, 47)]
	[InlineData(0, "$0", 1027, 0)]
	[InlineData(-30, "$-30", 1025, 0, 48, 50)]
	public void TheWeaponInfoSumsCostAndDisplacement(int cost, string costText, int displacement, params int[] clicks)
	{
		// Clicks 1 and 9 raise cost to 1450 and tons from 1027 to 1052; adding 47 gives 1480 and
		// 1053; clicks 48 and 50 give -30 shown as "$-30" and a lighter 1025.
		ToDock();
		Clicks(30, 36);
		Clicks(clicks);
		Assert.Contains(costText, Host.VisibleTexts());
		Assert.Equal(new[] { cost, displacement }, new[] { Menu.wpInfo.totalCost, Menu.wpInfo.displacement });
	}

	[Theory]
	[InlineData(1000, 1027, 26, 1, 9, 102)]
	[InlineData(50000, 1160, 27, 1, 9, 102)]
	[InlineData(50000, 1000, 156, 1, 8, 102)]
	[InlineData(50000, 1027, 25, 0, 101)]
	public void GunChecksRefuseAndSendNothing(int silver, int displacement, int message, params int[] clicks)
	{
		// Row two: one gun adds 25 tons (1027 to 1052 above), and 1160 + 25 = 1185 is over 1180,
		// so message 27; row one has 1000 silver for a 1450 gun, message 26.
		ToDock(silver, displacement: displacement);
		Clicks(30, 36);
		Clicks(clicks);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(47));
	}

	[Fact]
	public void SellingAGunSendsItsSetAndEmptiesTheSlot()
	{
		ToDock();
		// Box(0) confirms box 157; event 18 with -1 as its fourth value then leaves slot 0's name
		// empty, and event 22 brings 1002 tons.
		Clicks(30, 36, 0, 100);
		Assert.True(Box(157));
		Host.Box(0);
		Assert.Equal(new object[] { 0, 0, 0, 7 }, Sent(42));
		Host.Server(22, 0, 1002, 50500);
		Host.Server(18, 0, 0, 0, -1, 0, 0, 0, 0);
		Host.Wait(0.5f);
		Assert.Equal("", Menu.slot[0].slotName.text);
		Assert.Contains("Displacement : 1002 / 1180", Host.VisibleTexts());
	}

	// J12
	[Fact]
	public void HoldingTheArmourButtonRepeatsAndTheDeckIsSent()
	{
		ToDock();
		Clicks(30);
		Host.Click(37);
		// Dragging 59 onto itself for half a second keeps the button held, and the texts then show
		// 1.0 Inch instead of the 0.5 inch the dock starts with.
		Host.Drag(59, 59, 0.5f);
		Assert.Contains("1.0 Inch", Host.VisibleTexts());
		Host.Click(97);
		Assert.Equal(new object[] { 0, 0, 10, 10, 10, 7 }, Sent(45));
		Host.Server(22, 0, 1057, 49550);
		// Event 17 echoes the three 10s sent, after event 22 set 1057 tons and 49550 silver.
		Host.Server(17, 0, 0, 10, 10, 10, 5, 5, 5);
		Host.Wait(0.5f);
		Assert.Contains("Displacement : 1057 / 1180", Host.VisibleTexts());
		Assert.Contains("49550", Host.VisibleTexts());
	}

	[Theory]
	[InlineData(46, new object[] { 0, 0, 4, 5, 6, 7 }, "0", 1027, 57, 55, 60, 65)]
	[InlineData(45, new object[] { 0, 0, 6, 6, 6, 7 }, "90", 1033, 59)]
	[InlineData(45, new object[] { 0, 0, 4, 4, 4, 7 }, "-45", 1021, 58)]
	[InlineData(46, new object[] { 0, 0, 5, 6, 5, 7 }, "40", 1030, 57, 55, 64)]
	public void ArmourChangesSumTheirCostAndDisplacement(byte op, object[] sent, string cost, int displacement, params int[] clicks)
	{
		// Row two: button 59 alone takes the ship from 1027 to 1033 tons for 90 silver; row
		// three's 58 lowers it to 1021 with -45 shown; op 45 rows send three equal values, op 46
		// rows differing ones.
		ToDock();
		Clicks(30, 37);
		Clicks(clicks);
		Assert.Contains(cost, Host.VisibleTexts());
		Assert.Contains("Displacement : " + displacement + " / 1180", Host.VisibleTexts());
		Host.Click(97);
		Assert.Equal(sent, Sent(op));
	}

	[Theory]
	[InlineData(50, 1027, 26, 59)]
	[InlineData(50000, 1178, 27, 59)]
	[InlineData(50000, 1027, 25)]
	public void ArmourChecksRefuseAndSendNothing(int silver, int displacement, int message, params int[] clicks)
	{
		// Row two: 1178 tons leaves no room for the 6 tons one press of 59 adds (1027 to 1033), so
		// 1184 over 1180 gives 27; row three clicks nothing before 97 and gets 25.
		ToDock(silver, displacement: displacement);
		Clicks(30, 37);
		Clicks(clicks);
		Host.Click(97);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(45));
	}

	// J13
	[Fact]
	public void UpgradingSendsTheNextHullAndTheDockHoldsIt()
	{
		ToDock(100000, level: 8);
		// Level 8 and event 10's 20000 REXP meet the board's 60000 silver, level 8 and 12000 REXP;
		// the theory below lowers one at a time.
		Host.Server(10, -1, 20000, 0, 0, 0, 0, 0, 0);
		Clicks(30, 38, 76);
		// the board shows the silver, level and REXP the upgrade needs
		var texts = Host.VisibleTexts();
		// GetRange reads three texts from where 60000 appears, so they must be shown one after
		// another in this order.
		Assert.Equal(new[] { "60000", "8", "12000" }, texts.GetRange(texts.IndexOf("60000"), 3));
		Host.Click(196);
		Assert.True(Box(29));
		Host.Box(0);
		Assert.Equal(new object[] { 0, 0, 1, 7 }, Sent(44));
		// Event 15 now holds ship 1 with 9000 tons; event 9's 40000 is the 100000 silver less the
		// 60000 upgrade.
		Host.Server(15, 0, 1, "Fletcher", 0, false, 8, 100, 9000, 0);
		Host.Server(9, 40000, 20, 3, "Captain", 0);
		Host.Click(30);
		Assert.Equal("Omaha-class light cruiser", Menu.modPanel.className.text);
		Assert.Contains("40000", Host.VisibleTexts());
	}

	[Theory]
	[InlineData(0, 50000, 8, 20000, 26)]
	[InlineData(0, 100000, 7, 20000, 156)]
	[InlineData(0, 100000, 8, 11000, 458)]
	[InlineData(68, 0, 6, 0, 29)]
	public void UpgradeChecksRefuseButTheFubukiAyanamiSwapIsFree(int ship, int silver, int level, int rexp, int message)
	{
		// Rows fail on 50000 under 60000 silver (26), level 7 under 8 (156) and 11000 under 12000
		// REXP (458); ship 68 at level 6 without money still reaches confirmation box 29.
		ToDock(silver, level: level, ship: ship);
		Host.Server(10, -1, rexp, rexp, 0, 0, 0, 0, 0);
		Clicks(30, 38, 76, 196);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(44));
	}

	// J14
	[Fact]
	public void RenamingSendsTheTypedNameAndTheListShowsIt()
	{
		ToDock();
		Host.Click(148);
		Assert.True(Box(239));
		Host.Type("Reuben");
		Host.Box(0);
		Assert.Equal(new object[] { 0, "Reuben", 7 }, Sent(48));
		Host.Server(15, 0, 0, "Reuben", 0, false, 3, 100, 1027, 0);
		// Event 9's 49874 is 126 less than 50000, the rename's price.
		Host.Server(9, 49874, 20, 3, "Captain", 0);
		Assert.Equal("Reuben", Menu.shipList[0].slotName.text);
	}

	[Theory]
	[InlineData(125, "Reuben", 26)]
	[InlineData(50000, "Fletcher", 55)]
	[InlineData(50000, "gm boat", 56)]
	public void RenameChecksRefuseAndSendNothing(int silver, string name, int message)
	{
		// 125 silver is one short of the 126 a rename took above (26); "Fletcher" is the name the
		// ship already has (55).
		ToDock(silver);
		Host.Click(148);
		Host.Type(name);
		Host.Box(0);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(48));
	}

	[Fact]
	public void SellingAShipSendsItAndEmptiesTheDock()
	{
		ToDock();
		Host.Click(32);
		Assert.True(Box(28));
		Host.Box(0);
		Assert.Equal(new object[] { 0, 0, 7 }, Sent(43));
		// Ship -1 with an empty name in event 15 clears dock 0.
		Host.Server(15, 0, -1, "", 0, false, 0, 0, 0, 0);
		Assert.DoesNotContain("Fletcher", Host.VisibleTexts());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FromLevelNineASaleNeedsTheShownCode(bool right)
	{
		ToDock(level: 9);
		Host.Click(32);
		Host.Box(0);
		// Substring skips the six characters of "[box] " and sentence 300, leaving the code the
		// box shows; an "x" in front makes it wrong, so op 43 is not sent and box 301 shows.
		string code = output.Last(l => l.StartsWith("[box] " + Sentence(300))).Substring(6 + Sentence(300).Length);
		Host.Type(right ? code : "x" + code);
		Host.Box(0);
		Assert.Equal(right ? 1 : 0, Ops(43));
		Assert.Equal(!right, Box(301));
	}

	// J15
	[Fact]
	public void RepairingWithSilverPaysPerMinuteAndTheEventClosesThePanel()
	{
		// A repair 630 seconds ahead shows 1650 silver; event 9's 48350 is 50000 less that sum.
		ToDock(repairTime: Now + 630);
		Assert.Contains("1650", Host.VisibleTexts());
		Host.Click(106);
		Assert.Equal(new object[] { 0, 1650, 7 }, Sent(55));
		Assert.True(Box(20));
		Host.Server(9, 48350, 20, 3, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, 1027, 0);
		Assert.DoesNotContain("1650", Host.VisibleTexts());
	}

	[Theory]
	[InlineData(107, 50000, 20, 56, 1)]
	[InlineData(106, 1000, 20, 0, 26)]
	[InlineData(107, 50000, 0, 0, 26)]
	public void RepairWithGoldPaysPerHourAndBothCheckTheMoney(int button, int silver, int gold, byte op, int costOrMessage)
	{
		// Columns are button, silver, gold, expected op (0 when refused) and the cost sent or
		// message shown; gold for the same 630 seconds sends 1 on op 56.
		ToDock(silver, gold, repairTime: Now + 630);
		Host.Click(button);
		if (op != 0) Assert.Equal(new object[] { 0, costOrMessage, 7 }, Sent(op));
		else Assert.True(Box(costOrMessage) && Ops(55) + Ops(56) == 0);
	}

	[Fact]
	public void TheRepairTimerAsksTheServerToFinish()
	{
		// The repair ends 3 seconds ahead; waiting 5 seconds passes that end, so op 57 goes out
		// with no click.
		ToDock(repairTime: Now + 3);
		Assert.Contains(Host.VisibleTexts(), t => t.StartsWith(Sentence(37)));
		Host.Wait(5);
		Assert.Equal(new object[] { 0, 7 }, Sent(57));
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, 1027, 0);
		Assert.DoesNotContain(Host.VisibleTexts(), t => t.StartsWith(Sentence(37)));
	}

	// J16
	[Fact]
	public void BuyingACamouflageSendsItAndTheShipWearsIt()
	{
		ToDock();
		Clicks(30, 39, 189);
		Assert.Contains("Measure 21 Navy Blue", Host.VisibleTexts());
		Assert.Contains("15000", Host.VisibleTexts());
		Host.Click(190);
		Assert.True(Box(421));
		Host.Box(0);
		Assert.Equal(new object[] { 0, 0, 1, true, 7 }, Sent(49));
		// Event 20 puts camouflage 1 on dock 0; the battle button must then be active, and the
		// ship page shows sentence 486 with 12%.
		Host.Server(20, 0, 0, 1);
		Assert.True(Menu.battleWaiting.battleButton.gameObject.activeSelf);
		Host.Click(30);
		Assert.Contains(Sentence(486) + "12%", Host.VisibleTexts());
	}

	[Theory]
	[InlineData(50000, 0, 2, 125)]
	[InlineData(1000, 20, 1, 26)]
	public void CamouflageChecksRefuseAndSendNothing(int silver, int gold, int steps, int message)
	{
		// Row one steps twice with no gold (125); row two has 1000 silver, below the 15000 listed
		// at the first step (26).
		ToDock(silver, gold);
		Clicks(30, 39);
		for (int i = 0; i < steps; i++) Host.Click(189);
		Host.Click(190);
		Assert.True(Box(message));
		Assert.Equal(0, Ops(49));
	}

	[Fact]
	public void OwnedAndDefaultCamouflagesApplyWithoutPaying()
	{
		ToDock(camo: 1);
		// Event 19's flags mark camouflages as owned; with camouflage 1 worn, one step sends 2
		// with false, and after event 20 sets 2 the same clicks send 0, also false, with box 421
		// never shown.
		Host.Server(19, 0, 0, true, true, false, false, false, false, false, false);
		Clicks(30, 39, 189, 190);
		Assert.Equal(new object[] { 0, 0, 2, false, 7 }, Sent(49));
		Host.Server(20, 0, 0, 2);
		Clicks(30, 39, 189, 190);
		Assert.Equal(new object[] { 0, 0, 0, false, 7 }, Sent(49));
		Assert.False(Box(421));
	}

	[Fact]
	public void DraggingADockOntoAnotherSwapsThem()
	{
		ToDock();
		// Event 15 fills dock 1 with a Gato; the drag asks with box 429, sends 0 and 1 on op 12,
		// and event 21 then swaps the list order.
		Host.Server(15, 1, 3, "Gato", 0, false, 8, 0, 1500, 0);
		Host.Drag(22, 23, 0);
		Assert.True(Box(429));
		Assert.Equal(new object[] { 0, 1, 7 }, Sent(12));
		Host.Server(21, 0, 1);
		Assert.Equal(new[] { "Gato", "Fletcher" }, new[] { Menu.shipList[0].slotName.text, Menu.shipList[1].slotName.text });
	}

	// J17
	[Fact]
	public void ResearchSendsTheREXPUpToTheNextLevelAndTheShipReachesIt()
	{
		ToDock();
		// Event 10 gives 5000 REXP; the drag and click 154 set the target to Lv 4, and op 41 sends
		// 620, which event 15 confirms as 100 + 620 = 720.
		Host.Server(10, -1, 5000, 0, 0, 0, 0, 0, 0);
		Host.Click(150);
		Host.Drag(156, 155, 0);
		Host.Click(154);
		Assert.Contains("Lv 4", Host.VisibleTexts());
		Host.Click(152);
		Assert.Equal(new object[] { 0, 620, 7 }, Sent(41));
		Host.Server(15, 0, 0, "Fletcher", 0, false, 4, 720, 1027, 0);
		Assert.Equal("Lv 4", Menu.shipList[0].slotLevel.text);
	}

	[Theory]
	[InlineData(300, 50000, "375", 300)]
	[InlineData(5000, 700, "775", 0)]
	public void ResearchIsBoundByTheNationsREXPAndTheSilver(int rexp, int silver, string cost, int sent)
	{
		// Row one has only 300 REXP, so 300 is sent and 375 shown; row two's 700 silver is under
		// the 775 shown, so message 26 and nothing is sent.
		ToDock(silver);
		Host.Server(10, -1, rexp, 0, 0, 0, 0, 0, 0);
		Host.Click(150);
		Host.Drag(156, 155, 0);
		Host.Click(154);
		Assert.Contains(cost, Host.VisibleTexts());
		Host.Click(152);
		if (sent == 0) Assert.True(Box(26) && Ops(41) == 0);
		else Assert.Equal(new object[] { 0, sent, 7 }, Sent(41));
	}

	[Fact]
	public void TheTechTreeShowsTheNationsUpgradeLinesAndCloses()
	{
		ToDock();
		Host.Click(140);
		var texts = Host.VisibleTexts();
		foreach (string ship in new[] { "Clemson-class destroyer", "Gato-class submarine", "New Mexico-class battleship", "Lv8", "Lv20" })
			Assert.Contains(ship, texts);
		// The Omaha must appear twice in the tree, and clicking TechTree button 0 closes it before
		// button 30 shows the displacement again.
		Assert.Equal(2, texts.Count(t => t == "Omaha-class light cruiser"));
		Host.Click("TechTree", 0);
		Assert.DoesNotContain("Lv20", Host.VisibleTexts());
		Host.Click(30);
		Assert.Contains("Displacement : 1027 / 1180", Host.VisibleTexts());
	}
}
