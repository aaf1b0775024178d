using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	// From the menu (dock 0: the Clemson "Fletcher"), event 32 into BattleMap01, room 5, and the ships the server
	// sends: the player's (view 1) at the origin, an enemy (view 2) 30 m ahead, broadside on.
	void ToBattle(int match = 1, int displacement = 1052, int enemyBelt = 5, float wait = 4, float reload = 4f)
	{
		ToMenu();
		Host.Server(9, 5000, 20, 3, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, 1052, 0);
		Host.Server(32, 5, 0, match, 0, true);
		Host.Wait(5);
		Ship(1, 0, "Captain", displacement, 5, 0f);
		// 1007 + 9 × belt keeps the enemy at full weight whatever her belt: 1052 t at belt 5, 1907
		// t at belt 100.
		Ship(2, 1, "Enemy", 1007 + 9 * enemyBelt, enemyBelt, 30f);
		GameServer.SendEvent(35, 0, 85f, reload, 0.8f, 1.5f, 25f);
		Host.Wait(wait);
	}

	// A Clemson with armour 5 (belt as given), two 4" guns (AP first), torpedoes and depth charges.
	static void Ship(int view, int team, string name, int displacement, int belt, float z)
	{
		GameServer.SendEvent(50, 0, displacement, team, name, view - 1, 0, view, "");
		// The enemy's object is named "Enemy" but shows "Foe". A ship placed off the origin lies
		// at 90°, broadside on.
		GameServer.SendEvent(52, view, name == "Enemy" ? "Foe" : name, "", 3, 0f, 0f, z, z == 0 ? 0f : 90f);
		GameServer.SendEvent(51, view, 5, 5, 5, belt, belt, belt);
		GameServer.SendEvent(53, 0, 0, view, 1, 100, 0, 50);
		GameServer.SendEvent(53, 0, 1, view, 1, 100, 0, 50);
		GameServer.SendEvent(53, 10, 2, view, 3, 6, 3, 0);
		GameServer.SendEvent(53, 13, 3, view, 4, 10, 4, 0);
	}

	static GameServer.Operation Op(byte code) { return GameServer.Received.Single(o => o.Code == code); }
	static object[] Values(GameServer.Operation op) { return op.Parameters.Values.ToArray(); }

	[Fact]
	public void TheBattleSceneBuildsTheShipsTheServerSendsAndReportsThemReady()
	{
		ToBattle();
		Assert.Equal("BattleMap01", StandIn.CurrentScene);
		// Scene ready: room 5 and player 7.
		Assert.Equal(new object[] { 5, 7 }, Values(Op(91)));
		// One ready report (operation 92) for each ship, 0 then 1.
		Assert.Equal(new[] { 0, 1 }, GameServer.Received.Where(o => o.Code == 92).Select(o => (int)o.Parameters[2]));
		Assert.Contains("1200 / 1200", Host.VisibleTexts());
		Assert.Contains("4\"/50 Mk 9  100", Host.VisibleTexts());
	}

	// The server's gun data (event 35) may give a gun a reload of half a second: it is fitted and fires.
	[Fact]
	public void AGunReloadingInHalfASecondIsFittedAndFires()
	{
		ToBattle(reload: 0.5f);
		Host.Key(KeyCode.Space);
		Assert.Equal(1, Ops(109));
	}

	[Theory]
	[InlineData(1052, 1)]
	[InlineData(1051, 0)]
	public void AShipIsEnabledOnlyWhenItsHullArmourAndGunsWeighItsDisplacement(int displacement, int ready)
	{
		ToBattle(displacement: displacement);
		// One ton short, the player's ship is neither reported ready nor built.
		Assert.Equal(ready, GameServer.Received.Count(o => o.Code == 92 && (int)o.Parameters[2] == 0));
		Assert.Equal(ready == 1, GameObject.Find("Captain") != null);
	}

	[Fact]
	public void HeldKeysSteerTheShipAndItsPositionGoesOut()
	{
		ToBattle();
		Host.Command("hold W");
		Host.Command("hold D");
		Host.Wait(3);
		Host.Command("release D");
		GameServer.Operation last = GameServer.Received.Last(o => o.Code == 110);
		// Positions go out unreliable. After three seconds ahead and to starboard, parameters 2
		// and 3 have both passed 1.
		Assert.False(last.Reliable);
		Assert.True((float)last.Parameters[2] > 1 && (float)last.Parameters[3] > 1);
		Assert.Contains(GameServer.Received, o => o.Code == 112 && (float)o.Parameters[1] > 0 && (float)o.Parameters[2] > 0);
		// Event 75 puts view 2 at x 5, z 40, heading 90, with sequence number 1.
		Host.Server(75, 2, 5f, 40f, 90f, 1);
		Host.Step();
		Assert.Equal(new Vector3(5, 0, 40), GameObject.Find("Enemy").transform.position);
	}

	[Theory]
	[InlineData(6, 9f)]
	[InlineData(3, 5f)]
	public void APositionOlderThanTheLastOneReceivedIsDropped(int code, float x)
	{
		ToBattle();
		Host.Server(75, 2, 5f, 40f, 90f, 5);
		// After number 5, number 6 moves her to x 9, while number 3 is older and leaves her at x
		// 5.
		Host.Server(75, 2, 9f, 40f, 90f, code);
		Host.Step();
		Assert.Equal(x, GameObject.Find("Enemy").transform.position.x);
	}

	[Fact]
	public void FiringSendsTheShotTheServersShotHitsAndTheServerDecidesTheDamage()
	{
		ToBattle();
		Host.Key(KeyCode.Space);
		GameServer.Operation shot = GameServer.Received.First(o => o.Code == 109);
		Assert.Equal(new object[] { 5, 7, 0, 0, 0 }, Values(shot).Take(5));
		Assert.True((float)shot.Parameters[11] > 0.99f);
		Assert.Equal(new object[] { 0, 1, 2 }, Values(shot).Skip(11));
		// the server numbers the shot (4) and sends it back: fired unseen, it hits the enemy amidships
		Host.Server(57, 0, 0, 0, 0f, 1.5f, 8.4f, 0f, 0f, 1f, 4, 0.5f, 0.5f, 0.5f, 1);
		Host.Wait(1);
		Assert.Equal(new object[] { 5, 1, 4, false, false, 1, 2, 0, 1, 0.5f, 7 }, Values(Op(106)));
		Assert.Contains("Hits  1", Host.VisibleTexts());
		// the enemy's shot flies and hits us; only the server reports it
		Host.Server(57, 0, 0, 0, 0f, 1.5f, 21.6f, 0f, 0f, -1f, 9, 0.5f, 0.5f, 0.5f, 2);
		Host.Wait(1);
		// Still one hit report: the hit on our own ship is not reported from here.
		Assert.Equal(1, Ops(106));
		// Event 55 sets the damage, bringing the hull down to 800 of 1200.
		Host.Server(55, 300, 300, 300, 300, 300, 300, 300, 300, 300, 800, 2, 1, 0);
		Assert.Contains("800 / 1200", Host.VisibleTexts());
		Host.Server(56, 1);
		Assert.NotNull(GameObject.Find("Captain").GetComponent<Wars_ShipManager>().meParticle); // her magazine blows up
		Host.Wait(5);
		int shots = Ops(109);
		Host.Key(KeyCode.Space);
		// A sunk ship fires no more.
		Assert.Equal(shots, Ops(109));
	}

	// A shell fired from close by reaches the enemy in its first moments, before it takes collisions, and hits her once.
	[Fact]
	public void AShotFromCloseByHitsOnce()
	{
		ToBattle();
		// The shell starts at z 25, 5 m short of the enemy at z 30.
		Host.Server(57, 0, 0, 0, 0f, 1.5f, 25f, 0f, 0f, 1f, 4, 0.5f, 0.5f, 0.5f, 1);
		Host.Wait(1);
		Assert.Equal(1, Ops(106));
	}

	// An AP shell bounces off the belt when the shot's bounce value is over 1 - ((belt / 8 - gun inch) * 1.5 + 10 *
	// (1 - armour piercing)) / 100: 0.976 for a belt of 5 against a 4" gun, 0.798 for a belt of 100.
	[Theory]
	[InlineData(0.99f, 5, false)]
	[InlineData(0.9f, 5, true)]
	[InlineData(0.9f, 100, false)]
	public void AnArmourPiercingShellPenetratesOrBouncesOffTheBelt(float bounce, int belt, bool penetrates)
	{
		ToBattle(enemyBelt: belt);
		Host.Server(36, 0, 0.5f);
		Host.Server(36, 1, 0.5f);
		Host.Server(36, 2, bounce);
		Host.Key(KeyCode.Space);
		Host.Wait(1);
		// sparks on the enemy's hull where a shell went in
		Assert.Equal(penetrates, GameObject.Find("Hit_Metal(Clone)").transform.position.z > 25);
	}

	// Convoy Escort, stage 1: the shot stays here and every hit is reported; the stage cleared (event 42), the
	// battle fades into the next stage, whose scene reports itself loaded again.
	[Fact]
	public void InAMissionTheShotStaysHereEveryHitIsReportedAndAClearedStageGoesOn()
	{
		ToMenu();
		Host.Server(41, 0, 0, 0, 0);
		Host.Wait(5);
		Ship(1, 0, "Captain", 1052, 5, 0f);
		Ship(2, 1, "Enemy", 1052, 5, 30f);
		Host.Wait(4);
		Assert.Equal(new object[] { 0, 7 }, Values(Op(93)));
		Host.Key(KeyCode.Space);
		Host.Wait(1);
		// In a mission the player's shot is not sent (no operation 109).
		Assert.Equal(0, Ops(109));
		GameServer.Operation hit = GameServer.Received.First(o => o.Code == 105 && (int)o.Parameters[6] == 1); // the computer's enemy hits too
		// The hit names view 1 as the ship that fired and view 2 as the ship hit.
		Assert.Equal(new object[] { -1, 1, 2 }, new object[] { hit.Parameters[3], hit.Parameters[6], hit.Parameters[7] });
		Host.Server(42);
		Host.Wait(4);
		// The map loaded once for each stage, and the ready report (93) went out again.
		Assert.Equal(2, output.Count(l => l == "[scene] BattleMap01"));
		Assert.Equal(2, Ops(93));
		// Operation 104, which goes out when a battle returns to the menu, is never sent between
		// stages.
		Assert.Equal(0, Ops(104));
		Assert.Equal(1, GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>().match);
	}

	static bool Smoking(string ship) { return GameObject.Find(ship).GetComponent<Wars_ShipLocalValue>().smokePoint.gameObject.activeSelf; }

	// The fire and smoke buttons leave the lock alone; a click on the enemy ahead locks her.
	[Fact]
	public void SmokeTheLockAndTheCommandersTargetShow()
	{
		ToBattle();
		Assert.False(Smoking("Enemy"));
		Host.Server(58, 2);
		Assert.True(Smoking("Enemy"));
		Host.Click(6);
		Host.Click(21);
		Assert.True(Smoking("Captain"));
		// Smoke (operation 107) names room 5, view 1 and player 7. Neither button sent a lock
		// (114).
		Assert.Equal(new object[] { 5, 1, 7 }, Values(Op(107)));
		Assert.Equal(0, Ops(114));
		Host.Click(15);
		Assert.Equal(new object[] { 5, 2, 7 }, Values(Op(114)));
		Assert.Contains("Foe  30 m", Host.VisibleTexts());
		// Event 59 gives view 1's target as view 2; -1 clears it.
		Host.Server(59, 1, 2);
		Assert.Contains("> Foe", Host.VisibleTexts());
		Host.Server(59, 1, -1);
		Assert.DoesNotContain("> Foe", Host.VisibleTexts());
	}

	[Fact]
	public void AShipInACapturePointClaimsItAfterTheOpeningThreeMinutes()
	{
		ToBattle(match: 0);
		// At 175 s no claim (operation 113) has gone out. By 181 s, past the three minutes, one
		// has, with parameter 1 set to 1.
		Host.Wait(175);
		Assert.Equal(0, Ops(113));
		Host.Wait(6);
		Assert.Equal(1, GameServer.Received.Last(o => o.Code == 113).Parameters[1]);
		Host.Server(78, 1, 0, 15);
		Assert.Contains("50%", Host.VisibleTexts());
	}

	// The officer speaks at the battle's start and when it is won (event 65).
	[Fact]
	public void TheOfficerSpeaksAtTheStartAndAtTheWin()
	{
		ToBattle(wait: 1.5f);
		string[] lines = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>().officers;
		Assert.Contains(lines[2], Host.VisibleTexts());
		Host.Wait(2.5f);
		Host.Server(65, 1);
		Host.Wait(1);
		Assert.Contains(lines[4], Host.VisibleTexts());
	}

	[Fact]
	public void TheEndOfTheBattleReturnsToTheMenuWithTheReward()
	{
		ToBattle();
		Host.Server(66);
		// Three seconds after event 66 the battle is still shown; by six the menu is.
		Host.Wait(3);
		Assert.Equal("BattleMap01", StandIn.CurrentScene);
		Host.Wait(3);
		Assert.Equal("Menu", StandIn.CurrentScene);
		Assert.Equal(new object[] { 5, 7 }, Values(Op(104)));
		Host.Server(68, 0, 3, 1, 1500, 200, 100, 30, false, false);
		Host.Wait(4);
		// Operation 11 went out only on the first entry: the returning menu asks the server
		// nothing.
		Assert.Equal(1, Ops(11));
		Assert.Contains("Fletcher  (Level : 3)", Host.VisibleTexts());
		Assert.Contains("+30 REXP", Host.VisibleTexts());
	}
}
