using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SettingsAreStoredAndALanguageChangeWithoutTheCustomFileStaysInEnglish() => InTemp(() =>
	{
		ToTitle();
		Host.Click(9);
		Host.Click("SettingBoard", 2);
		Host.Click("SettingBoard", 3);
		Host.Click("SettingBoard", 6);
		Host.Click("SettingBoard", 9);
		Assert.Equal(1, PlayerPrefs.GetInt("SteerControl"));
		Assert.Equal(0, PlayerPrefs.GetInt("AutoCenter"));
		Assert.Equal(6, PlayerPrefs.GetInt("CamSen"));
		Assert.Equal(4, PlayerPrefs.GetInt("Volume"));
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		Assert.Equal(1.2f, dialogue.camSen);
		Host.Click("SettingBoard", 1);
		Host.Wait(3);
		Assert.Equal("EN", PlayerPrefs.GetString("UseLanguage"));
		Assert.Equal("EN", dialogue.language);
		Assert.Equal(2, output.FindAll(l => l == "[scene] TitleWars").Count);
	});
}
