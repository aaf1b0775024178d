using UnityEngine;

// The settings board, opened from the title and the menu: the language and the PlayerPrefs settings that the
// logo scene writes and the game reads. A language change replaces the language object and restarts the scene.
public class Wars_Settings : Wars_SceneElements
{
	public GameObject settingPanel;
	public Wars_LoginScene loginScene;
	public Wars_MenuFunction menuScene;
	[HideInInspector]
	public bool useSetting;

	/// <summary>
	/// The order here is the order ChangeLanguage cycles through, and each entry forms the resource
	/// name "Logics/Dialogue_" + entry.
	/// </summary>
	private static readonly string[] languages = {"EN", "ZH", "JP", "RU", "CUSTOM"};

	void Awake()
	{
		InitializationElements(true);
		settingPanel.SetActive(false);
	}

	void Update()
	{
		if(!useSetting)
		{
			return;
		}
		// Mouse input is handled only while the board is open.
		MousePositionCheck(0, Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			MouseDownCheck(0);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			MouseUpAsButtonCheck(0);
		}
	}

	public void ActiveSettings()
	{
		useSetting = true;
		settingPanel.SetActive(true);
		ShowSettings();
	}

	void ShowSettings()
	{
		textUse[0].text = dialogue.language;
		textUse[1].text = dialogue.steerControl.ToString();
		textUse[2].text = dialogue.autoCenter ? "ON" : "OFF";
		textUse[3].text = dialogue.autoFire ? "ON" : "OFF";
		textUse[4].text = PlayerPrefs.GetInt("CamSen").ToString();
		textUse[5].text = PlayerPrefs.GetInt("GunSen").ToString();
		textUse[6].text = PlayerPrefs.GetInt("Volume").ToString();
		textUse[7].text = PlayerPrefs.GetInt("BGM") == 1 ? "ON" : "OFF";
		textUse[8].text = PlayerPrefs.GetInt("HitPointAssist") == 1 ? "ON" : "OFF";
		textUse[9].text = PlayerPrefs.GetInt("GraphicLevel").ToString();
	}

	/// <summary>
	/// Only type 3 presses are handled. Button 0 saves and closes, and every other button changes
	/// one setting.
	/// </summary>
	public override void MouseButtonUpAsButton(int mouseID, int type, int button)
	{
		if(type != 3)
		{
			return;
		}
		if(button == 0)
		{
			PlayerPrefs.Save();
			useSetting = false;
			settingPanel.SetActive(false);
		}
		else if(button == 1)
		{
			ChangeLanguage();
		}
		else if(button == 2)
		{
			// Steering cycles 0, 1, 2, 0. The ship controls read it as 0 joystick only, 1
			// telegraph and wheel only, 2 both.
			dialogue.steerControl = (dialogue.steerControl + 1) % 3;
			PlayerPrefs.SetInt("SteerControl", dialogue.steerControl);
		}
		else if(button == 3)
		{
			dialogue.autoCenter = !dialogue.autoCenter;
			PlayerPrefs.SetInt("AutoCenter", dialogue.autoCenter ? 1 : 0);
		}
		else if(button == 4)
		{
			dialogue.autoFire = !dialogue.autoFire;
			PlayerPrefs.SetInt("AutoFire", dialogue.autoFire ? 1 : 0);
		}
		else if(button == 5 || button == 6)
		{
			// Sensitivity is stored as 1..10 and the game uses stored / 5, so 5 gives 1.0 and 10
			// gives 2.0.
			dialogue.camSen = ChangeValue("CamSen", button == 6, 1, 10) / 5f;
		}
		else if(button == 7 || button == 8)
		{
			dialogue.gunSen = ChangeValue("GunSen", button == 8, 1, 10) / 5f;
		}
		else if(button == 9 || button == 10)
		{
			// Volume 0..10 becomes listener volume 0..1 in steps of 0.1.
			AudioListener.volume = ChangeValue("Volume", button == 10, 0, 10) / 10f;
		}
		else if(button == 11)
		{
			PlayerPrefs.SetInt("BGM", PlayerPrefs.GetInt("BGM") == 1 ? 0 : 1);
		}
		else if(button == 12)
		{
			PlayerPrefs.SetInt("HitPointAssist", PlayerPrefs.GetInt("HitPointAssist") == 1 ? 0 : 1);
		}
		else if(button == 13)
		{
			// Graphic level cycles 0..5 and is applied at once. Passing false leaves out the
			// expensive quality changes.
			PlayerPrefs.SetInt("GraphicLevel", (PlayerPrefs.GetInt("GraphicLevel") + 1) % 6);
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("GraphicLevel"), false);
		}
		// Redraw after every press so the board shows what is now stored.
		ShowSettings();
	}

	int ChangeValue(string key, bool up, int min, int max)
	{
		// A key not yet written reads as 0, so the first press on a 1..10 value lands on 1 either
		// way.
		int value = Mathf.Clamp(PlayerPrefs.GetInt(key) + (up ? 1 : -1), min, max);
		PlayerPrefs.SetInt(key, value);
		return value;
	}

	// The next language whose language object ships with the game.
	void ChangeLanguage()
	{
		// If the current language is not in the list, IndexOf gives -1 and the search starts at
		// EN.
		int now = System.Array.IndexOf(languages, dialogue.language);
		// The loop tries every other language once. If none loads, nothing changes and the board
		// stays open.
		for(int i = 1; i < languages.Length; i++)
		{
			string lang = languages[(now + i) % languages.Length];
			Wars_LanguageData newLan = Resources.Load<Wars_LanguageData>("Logics/Dialogue_" + lang);
			if(newLan == null)
			{
				continue;
			}
			dialogue.ReplaceLanguage(newLan);
			// as at the logo: without a readable Dialogue_CUSTOM.txt the game stays in English
			if(lang == "CUSTOM" && !dialogue.ReadToFile("Dialogue_CUSTOM.txt"))
			{
				lang = "EN";
				dialogue.ReplaceLanguage(Resources.Load<Wars_LanguageData>("Logics/Dialogue_" + lang));
			}
			// Saved before the restart so the reloaded scene reads the new language.
			PlayerPrefs.SetString("UseLanguage", lang);
			PlayerPrefs.Save();
			useSetting = false;
			settingPanel.SetActive(false);
			// The login scene is tried first. Only one of the two scenes is expected to be set.
			if(loginScene != null)
			{
				loginScene.RestartScene();
			}
			else if(menuScene != null)
			{
				menuScene.RestartScene();
			}
			return;
		}
	}
}
