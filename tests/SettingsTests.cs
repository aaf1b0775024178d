using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SettingsAreStoredAndShownAgainAndALanguageChangeWithoutTheCustomFileStaysInEnglish() => InTemp(() =>
	{
		ToTitle();
		Host.Click(9);
		// Each setting button is clicked once, from the defaults.
		foreach (int button in new[] { 2, 3, 4, 6, 8, 9, 11, 12, 13 }) Host.Click("SettingBoard", button);
		Host.Click("SettingBoard", 0);
		// These are the values one click leaves.
		Assert.Equal(new[] { 1, 0, 0, 6, 6, 4, 0, 0, 4 }, new[] { "SteerControl", "AutoCenter", "AutoFire", "CamSen", "GunSen", "Volume",
			"BGM", "HitPointAssist", "GraphicLevel" }.Select(k => PlayerPrefs.GetInt(k)));
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		// The stored CamSen of 6 reaches the dialogue object as 1.2.
		Assert.Equal(1.2f, dialogue.camSen);
		Host.Click(9);
		var texts = Host.VisibleTexts();
		// The reopened board starts at the language label, then the nine settings; a stored 0 is
		// shown as OFF.
		Assert.Equal(new[] { "EN", "1", "OFF", "OFF", "6", "6", "4", "OFF", "OFF", "4" }, texts.GetRange(texts.IndexOf("EN"), 10));
		// The temp folder has no custom language file, so the language stays EN and the title
		// scene loads a second time.
		Host.Click("SettingBoard", 1);
		Host.Wait(3);
		Assert.Equal("EN", PlayerPrefs.GetString("UseLanguage"));
		Assert.Equal("EN", dialogue.language);
		Assert.Equal(2, output.FindAll(l => l == "[scene] TitleWars").Count);
	});
}
