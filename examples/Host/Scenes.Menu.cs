// The menu scene, Menu: Wars_MenuFunction (tagged SceneStatus) with its boards (settings, chat, fleet, tech tree),
// the resource paths (DataPath) and the docks. Slots of the menu's lists are its click buttons, as in the scene.
// What one group of the menu's jobs needs of the scene stands in its own file, in the part named for it, called
// once before the scene's fields are filled (filled false) and once after.
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuDocks(Wars_MenuFunction menu, bool filled);
	static partial void MenuShipyard(Wars_MenuFunction menu, bool filled);
	static partial void MenuShopAndBattle(Wars_MenuFunction menu, bool filled);
	static partial void MenuSocial(Wars_MenuFunction menu, bool filled);

	static void Menu()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		NewScene();
		GameObject scene = new GameObject("Menu");
		scene.tag = "SceneStatus";
		// the boards that the menu's Awake calls into wake first
		Wars_Settings settingBoard = SettingBoard();
		Wars_ChatRoom chatBoard = new GameObject("ChatRoom").AddComponent<Wars_ChatRoom>();
		Wars_FleetBoard fleetBoard = new GameObject("FleetBoard").AddComponent<Wars_FleetBoard>();
		Wars_MenuFunction menu = Controller<Wars_MenuFunction>(scene);
		Lengths<Wars_MenuFunction>("textUse", 266, "clickButton", 204, "bgTexture", 13, "nonLanguageBG", 1, "messBoxBut", 2,
			"EventText", 3, "dockPos", 2, "slotNumber", 20, "bulletTypes", 6, "battleModeText", 3, "patchBoard", 2);
		Lengths<Wars_MenuFunction.CommunityPanel>("kickButton", 5, "playerList", 6);
		Lengths<Wars_MenuFunction.WEAPON_INFO>("typeButtons", 6);
		Lengths<Wars_MenuFunction.ShipModificationPanel>("advancedText", 3, "upgradeCost", 8);
		Lengths<Wars_MenuFunction.UPGRADE_BOARD>("nationTexture", 10);
		Lengths<Wars_MenuFunction.SHOPPANEL>("elements", 4, "title", 4, "disc", 4, "price", 4);
		Lengths<Wars_MenuFunction.MISSIONPANEL>("nationTab", 10, "selectShip", 2, "shipSelectList", 5);
		Lengths<Wars_MenuFunction.RESEARCH>("dragShip", 5, "nationFlags", 10);
		menu.settingBoard = settingBoard;
		menu.settingBoard.menuScene = menu;
		menu.chatBoard = chatBoard;
		Lengths<Wars_ChatRoom>("textUse", 17, "clickButton", 9, "messBoxBut", 2);
		menu.chatBoard.settingBoard = menu.settingBoard;
		menu.chatBoard.buttonChannel = new[] { 0, 1, 2, 3 };
		menu.chatBoard.buttonLan = new[] { 363, 364, 365, 534 };
		Host.Boards.Add(menu.chatBoard);
		menu.fleetBoard = fleetBoard;
		Lengths<Wars_FleetBoard>("textUse", 128, "clickButton", 62, "messBoxBut", 2, "fleetMemberSet", 10, "selectWindowMemberSet", 6,
			"selectWindowButtonSet", 6, "harbourPoints", 4, "shipMemberIcon", 5);
		menu.fleetBoard.settingBoard = menu.settingBoard;
		menu.fleetBoard.menuFunction = menu;
		menu.fleetBoard.missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");
		Host.Boards.Add(menu.fleetBoard);
		menu.techTree = new GameObject("TechTree");
		menu.techTree.AddComponent<Wars_TechTree>();
		MenuDocks(menu, false);
		MenuShipyard(menu, false);
		MenuShopAndBattle(menu, false);
		MenuSocial(menu, false);
		StandIn.Fill();
		PlaceButtons(menu);
		PlaceButtons(menu.settingBoard);
		PlaceButtons(menu.chatBoard);
		PlaceButtons(menu.fleetBoard);
		// the text fields' places are GUITextures of the scene
		Textures(menu.chatBoard.chatTextFieldObj, menu.chatBoard.chatContentFieldObj,
			menu.fleetBoard.newFleetNameFieldObj, menu.fleetBoard.newFleetTagFieldObj, menu.fleetBoard.exsistingFleetIDFieldObj);
		// the list slots are the menu's click buttons
		Slots(menu, menu.slot, 0);
		Slots(menu, menu.wpSelect, 8);
		Slots(menu, menu.shipList, 22);
		Slots(menu, menu.upgradeSlot, 76);
		Slots(menu, menu.mission.shipSelectList, 117);
		Slots(menu, menu.mission.selectShip, 122);
		Slots(menu, menu.r_researchBoard.dragShip, 156);
		MenuDocks(menu, true);
		MenuShipyard(menu, true);
		MenuShopAndBattle(menu, true);
		MenuSocial(menu, true);
		// the panels, boards, pages and windows stand closed until the jobs open them; the fleet board (the menu's
		// Update waits while it is open), the battle waiting panel and the mission board would take the clicks and the
		// dragged docks, and a ship's drag passes by the drag image and the research board
		Wars_MenuFunction.ShipModificationPanel mod = menu.modPanel;
		Wars_FleetBoard fleet = menu.fleetBoard;
		foreach (GameObject panel in new[] { menu.techTree, menu.headerSelect, menu.headerSelectMod, menu.headerSelectNew,
			menu.nationPanel.mainPanel, mod.mainPanel, mod.statusPanel, mod.weaponPanel, mod.armorPanel, mod.upgradePanel,
			mod.camouflagePanel, menu.wpSelector.wpSelectBox, menu.wpInfo.infoPanel, menu.wpInfo.shellSelect, menu.upBoard.upgradeBoard,
			menu.upBoard.upgradeDrag.gameObject, menu.repairPanel.mainPanel, menu.pBar.gameObject, menu.camouflageBoard,
			menu.r_researchBoard.mainBoard.gameObject, menu.shop.mainPanel, menu.battleModeBoard, menu.battleWaiting.mainPanel,
			menu.mission.mainPanel, menu.community.haveTeamBoard, menu.chatRuleAgreementBoard, fleet.fleetBoard, fleet.movingShade,
			fleet.harbourBattleReady, menu.patchBoard[1], menu.newpatch })
			panel.SetActive(false);
	}

	static void Textures(params GameObject[] objects)
	{
		foreach (GameObject g in objects) g.AddComponent<GUITexture>();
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
