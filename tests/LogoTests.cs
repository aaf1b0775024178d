/*
 * Drives the Logo scene to check first-run setup: a fresh start writes default key and newcomer
 * settings and asks about the tutorial, while a second start keeps an edited key and asks nothing.
 */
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
		Assert.Contains("[scene] TitleWars", output);
	}

	[Fact]
	public void ALaterRunSkipsThePromptAndKeepsTheSettings()
	{
		StandIn.Start("Logo");
		Host.Wait(20);
		Host.Box(1);
		PlayerPrefs.SetString("forward", "UpArrow");
		StandIn.Quit();
		// Clearing output before the restart lets the DoesNotContain check see only the second
		// run's lines.
		output.Clear();
		Host.Reset(prefs);
		StandIn.Start("Logo");
		Host.Wait(20);
		Assert.DoesNotContain(output, l => l.StartsWith("[box]"));
		Assert.Contains("[scene] TitleWars", output);
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		Assert.Equal(KeyCode.UpArrow, dialogue.keyboardControl.forward);
	}
}
