/*
 * Checks that entering the menu sends code 11 with 7 as its second parameter, and that events 9
 * and 15 put the money, ship name and level on screen.
 */
using System.Linq;
using ServerStandIn;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void EnteringTheMenuAsksForThePlayerDataAndShowsIt()
	{
		ToMenu();
		Assert.Equal(7, GameServer.Received.Single(o => o.Code == 11).Parameters[1]);
		Host.Server(9, 5000, 20, 3, "Captain", 0);
		Host.Server(15, 0, 0, "Fletcher", 0, false, 3, 100, 1052, 0);
		Host.Wait(1);
		var texts = Host.VisibleTexts();
		Assert.Contains("5000", texts);
		Assert.Contains("20", texts);
		Assert.Contains("Fletcher", texts);
		Assert.Contains("Lv 3", texts);
		Assert.DoesNotContain(Sentence(374), texts);
	}
}
