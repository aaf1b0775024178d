using UnityEngine;
using Xunit;

public class LogoTests : GameTest
{
	[Fact]
	public void FirstRunWritesDefaultsAndAsksForTheTutorial()
	{
		StandIn.Start("Logo");
		Host.Wait(20);
		Assert.Equal("W", PlayerPrefs.GetString("forward"));
		Assert.Equal(1, PlayerPrefs.GetInt("NewToGame01"));
		Assert.Contains("[box] Would you like to play the tutorial first?", output);
		Host.Box(1);
		Assert.Equal(1, PlayerPrefs.GetInt("NeedTutorial"));
	}
}
