// The menu scene, Menu: Wars_MenuFunction (tagged SceneStatus) with its boards (settings, chat, fleet, tech tree),
// the resource paths (DataPath) and the docks. Slots of the menu's lists are its click buttons, as in the scene.
using UnityEngine;

public static partial class Scenes
{
	static void Menu()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		Wars_MenuFunction menu = Controller<Wars_MenuFunction>("Menu");
		menu.gameObject.tag = "SceneStatus";
		Lengths<Wars_MenuFunction>("textUse", 266, "clickButton", 204, "bgTexture", 13, "nonLanguageBG", 1, "messBoxBut", 2,
			"EventText", 3, "dockPos", 2, "slotNumber", 20, "bulletTypes", 6, "battleModeText", 3, "patchBoard", 2);
		Lengths<Wars_MenuFunction.CommunityPanel>("kickButton", 5, "playerList", 6);
		Lengths<Wars_MenuFunction.WEAPON_INFO>("typeButtons", 6);
		Lengths<Wars_MenuFunction.ShipModificationPanel>("advancedText", 3, "upgradeCost", 8);
		Lengths<Wars_MenuFunction.UPGRADE_BOARD>("nationTexture", 10);
		Lengths<Wars_MenuFunction.SHOPPANEL>("elements", 4, "title", 4, "disc", 4, "price", 4);
		Lengths<Wars_MenuFunction.MISSIONPANEL>("nationTab", 10, "selectShip", 2, "shipSelectList", 5);
		Lengths<Wars_MenuFunction.RESEARCH>("dragShip", 5, "nationFlags", 10);
		menu.settingBoard = SettingBoard();
		menu.settingBoard.menuScene = menu;
		menu.techTree = new GameObject("TechTree");
		menu.techTree.AddComponent<Wars_TechTree>();
		StandIn.Fill();
		PlaceButtons(menu);
		PlaceButtons(menu.settingBoard);
		menu.techTree.SetActive(false);
		// the list slots are the menu's click buttons
		Slots(menu, menu.slot, 0);
		Slots(menu, menu.wpSelect, 8);
		Slots(menu, menu.shipList, 22);
		Slots(menu, menu.upgradeSlot, 76);
		Slots(menu, menu.mission.shipSelectList, 117);
		Slots(menu, menu.mission.selectShip, 122);
		Slots(menu, menu.r_researchBoard.dragShip, 156);
	}

	static void Slots(Wars_MenuFunction menu, Wars_MenuFunction.ITEMSLOT[] slots, int firstButton)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			Object.Destroy(slots[i].slotDisplay);
			slots[i].slotDisplay = menu.clickButton[firstButton + i].gameObject;
		}
	}
}
