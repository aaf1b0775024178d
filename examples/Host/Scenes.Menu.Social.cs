// The social part of the menu scene: the squad board (community panel), the chat board and its rules agreement,
// the fleet board with its pages and harbour map, the settings board of the pull-down menu, the news board and
// the patch board. Each board's buttons and texts stand on the page that shows them, so that a closed page
// hides them and takes no clicks.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuSocial(Wars_MenuFunction menu, bool filled)
	{
		if (!filled)
		{
			// five member lines in a harbour's window (buttons 35-39), a ship icon for each of the six squad places
			Lengths<Wars_FleetBoard>("selectWindowMemberSet", 5, "shipMemberIcon", 6);
			// the news board stands in the menu scene: close, store link, next and previous page
			Lengths<Wars_NewsBoard>("textUse", 8, "clickButton", 4, "pageObject", 3);
			Host.Boards.Add(new GameObject("NewsBoard").AddComponent<Wars_NewsBoard>());
			return;
		}

		// Squad board: create 174 and join 175 without a squad; invite or ready 176, leave 177, kick 178-182, the
		// members and the squad's ID in one; the board's title is the menu's text 229
		Wars_MenuFunction.CommunityPanel community = menu.community;
		On(community.noTeamBoard, menu.clickButton, 174, 175);
		On(community.noTeamBoard, menu.textUse, 192, 193, 194, 195);
		On(community.haveTeamBoard, menu.clickButton, 176, 177, 178, 179, 180, 181, 182);
		On(community.haveTeamBoard, menu.textUse, 212, 213, 214, 215);
		Object.Destroy(community.squadName.gameObject);
		community.squadName = menu.textUse[229];
		On(community.haveTeamBoard, community.squadID, community.invite, community.dismiss);
		for (int i = 0; i < community.kickButton.Length; i++)
		{
			Object.Destroy(community.kickButton[i]);
			community.kickButton[i] = menu.clickButton[178 + i].gameObject;
			community.kickButton[i].SetActive(false);
		}
		// the squad list shows the members' ships (the battle-rating check reads the squad that list shows)
		foreach (Wars_MenuFunction.ITEMSLOT member in community.playerList)
		{
			member.slotDisplay.AddComponent<GUITexture>();
			member.slotDisplay.transform.parent = community.haveTeamBoard.transform;
			On(member.slotDisplay, member.slotName, member.slotLevel);
			member.slotDisplay.SetActive(false);
		}

		// Chat: send 1, close 5, the channel tabs All, Language, Squad, Fleet on 2, 3, 4, 6 and their labels
		// 1, 2, 3, 13; the rules board (agree 7, decline 8) is the menu's
		Wars_ChatRoom chat = menu.chatBoard;
		chat.buttonText = new[] { 1, 2, 3, 13 };
		chat.buttonNumber = new[] { 2, 3, 4, 6 };
		Object.Destroy(chat.chatRuleAgreementBoard);
		chat.chatRuleAgreementBoard = menu.chatRuleAgreementBoard;
		chat.messageBox = menu.messBoxBg.gameObject;
		chat.techTree = menu.techTree;
		chat.patchNote = menu.newpatch;
		chat.camoBoard = menu.camouflageBoard;
		chat.allColor = Color.white;
		chat.allColorDark = new Color(0.5f, 0.5f, 0.5f);
		chat.nativeColor = new Color(0.6f, 1, 0.6f);
		chat.nativeColorDark = new Color(0.3f, 0.5f, 0.3f);
		chat.squadColor = new Color(0.5f, 0.8f, 1);
		chat.squadColorDark = new Color(0.25f, 0.4f, 0.5f);
		chat.fleetColor = new Color(1, 0.8f, 0.4f);
		chat.fleetColorDark = new Color(0.5f, 0.4f, 0.2f);
		chat.warningColor = Color.red;
		chat.announceColor = new Color(1, 0.92f, 0.016f);
		chat.eventColor = new Color(1, 0.6f, 0.2f);
		On(chat.chatRuleAgreementBoard, chat.clickButton, 7, 8);
		On(chat.chatRuleAgreementBoard, chat.textUse, 14, 15, 16);
		foreach (int b in new[] { 0, 1, 2, 3, 4, 5, 6 })
		{
			chat.clickButton[b].autoLoad = b != 0;
			On(chat.chatBoard, chat.clickButton[b]);
		}
		On(chat.chatBoard, chat.textUse, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13);
		chat.chatTextFieldObj.transform.parent = chat.chatContentFieldObj.transform.parent = chat.chatBoard.transform;

		// Fleet board: tabs 0 and 1, close 26; the fleet page (member list and actions, or the forms to create
		// and join), the member window, the harbour map (harbours on 45-48) with its harbour window and the
		// battle-ready notice (cancel 44)
		Wars_FleetBoard fleet = menu.fleetBoard;
		fleet.topOnButtonTextColor = Color.white;
		fleet.topOffButtonTextColor = new Color(0.5f, 0.5f, 0.5f);
		fleet.topOnButtonColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		fleet.topOffButtonColor = new Color(0.25f, 0.25f, 0.25f, 0.5f);
		fleet.playerNameColor = new Color(1, 0.92f, 0.016f);
		fleet.otherOnlineNameColor = Color.white;
		fleet.otherOfflineNameColor = new Color(0.5f, 0.5f, 0.5f);
		Transform board = fleet.fleetBoard.transform;
		foreach (GameObject page in new[] { fleet.fleetPage, fleet.habourPage, fleet.harbourDetailWindow, fleet.movingShade, fleet.harbourBattleReady })
			page.transform.parent = board;
		fleet.noFleetPage.transform.parent = fleet.haveFleetPage.transform.parent = fleet.selectWindow.transform.parent = fleet.fleetPage.transform;
		fleet.harbourDetailHarbourPage.transform.parent = fleet.harbourDetailPlayerPage.transform.parent = fleet.harbourDetailWindow.transform;
		On(fleet.fleetBoard, fleet.clickButton, 0, 1, 26);
		On(fleet.fleetBoard, fleet.textUse, 0, 1);
		On(fleet.noFleetPage, fleet.clickButton, 16, 17);
		On(fleet.noFleetPage, fleet.textUse, 63, 64, 65, 66, 67, 68, 70, 71, 72);
		foreach (GameObject field in new[] { fleet.newFleetNameFieldObj, fleet.newFleetTagFieldObj, fleet.exsistingFleetIDFieldObj })
			field.transform.parent = fleet.noFleetPage.transform;
		On(fleet.haveFleetPage, fleet.clickButton, 2, 3, 4, 15, 27, 61);
		On(fleet.haveFleetPage, fleet.textUse, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 73, 74, 83, 84, 85, 127);
		// the invite button, which admirals and commanders see, shows its label
		On(fleet.clickButton[27].gameObject, fleet.textUse[82]);
		for (int i = 0; i < fleet.fleetMemberSet.Length; i++)
		{
			fleet.fleetMemberSet[i].transform.parent = fleet.haveFleetPage.transform;
			On(fleet.fleetMemberSet[i], fleet.clickButton[5 + i]);
			On(fleet.fleetMemberSet[i], fleet.textUse, 13 + i * 5, 14 + i * 5, 15 + i * 5, 16 + i * 5, 17 + i * 5);
		}
		for (int i = 0; i < fleet.selectWindowButtonSet.Length; i++)
		{
			Object.Destroy(fleet.selectWindowButtonSet[i]);
			fleet.selectWindowButtonSet[i] = fleet.clickButton[18 + i].gameObject;
		}
		On(fleet.selectWindow, fleet.clickButton, 18, 19, 20, 21, 22, 23, 25);
		On(fleet.selectWindow, fleet.textUse, 75, 76, 77, 78, 79, 80, 81);
		for (int i = 0; i < fleet.harbourPoints.Length; i++)
		{
			Wars_FleetBoard.HarbourPoint harbour = fleet.harbourPoints[i];
			harbour.ID = i;
			harbour.buttonID = 45 + i;
			harbour.popupOnRight = i < fleet.harbourPoints.Length / 2;
			Object.Destroy(harbour.harbourPointBase.gameObject);
			harbour.harbourPointBase = fleet.clickButton[45 + i].guiTexture;
			On(fleet.habourPage, fleet.clickButton[45 + i]);
			harbour.harbourPointObject.transform.parent = harbour.flag.transform.parent = fleet.habourPage.transform;
			harbour.flag.SetActive(false);
		}
		fleet.shipIcon.transform.parent = fleet.habourPage.transform;
		fleet.shipIcon.gameObject.SetActive(false);
		foreach (GUITexture icon in fleet.shipMemberIcon)
		{
			icon.transform.parent = fleet.habourPage.transform;
			icon.gameObject.SetActive(false);
		}
		Object.Destroy(fleet.harbourDetailActionButton);
		fleet.harbourDetailActionButton = fleet.clickButton[30].gameObject;
		On(fleet.harbourDetailWindow, fleet.clickButton, 28, 29, 34);
		On(fleet.harbourDetailWindow, fleet.textUse, 86, 93, 94, 119, 120, 121);
		On(fleet.harbourDetailHarbourPage, fleet.clickButton, 30);
		On(fleet.harbourDetailHarbourPage, fleet.textUse, 87, 88, 89, 90, 91, 92, 95, 122, 123, 124);
		On(fleet.harbourDetailPlayerPage, fleet.clickButton, 35, 36, 37, 38, 39, 40, 41);
		On(fleet.harbourDetailPlayerPage, fleet.textUse, Enumerable.Range(96, 18).ToArray());
		On(fleet.movingShade, fleet.textUse, 114);
		On(fleet.harbourBattleReady, fleet.clickButton, 44);
		On(fleet.harbourBattleReady, fleet.textUse, 115, 116, 117, 118, 125, 126);

		// Settings board: its buttons and texts on its panel
		Wars_Settings settings = menu.settingBoard;
		On(settings.settingPanel, settings.clickButton);
		On(settings.settingPanel, settings.textUse);

		// Patch board: its two pages (192 next, 193 back) and close 187 on the notice the menu shows in its period
		foreach (GameObject page in menu.patchBoard) page.transform.parent = menu.newpatch.transform;
		On(menu.newpatch, menu.clickButton, 187, 192, 193);
		On(menu.newpatch, menu.textUse, 244, 245, 246, 247, 248);

		// News board: its title, close and store labels on the board, its lines on three pages
		Wars_NewsBoard news = (Wars_NewsBoard)Host.Boards.Find(b => b is Wars_NewsBoard);
		PlaceButtons(news);
		On(news.gameObject, news.clickButton);
		On(news.gameObject, news.textUse, 3, 6, 7);
		foreach (GameObject page in news.pageObject) page.transform.parent = news.transform;
		On(news.pageObject[0], news.textUse, 0);
		On(news.pageObject[1], news.textUse, 1, 2);
		On(news.pageObject[2], news.textUse, 4, 5);
		news.pageObject[1].SetActive(false);
		news.pageObject[2].SetActive(false);
	}
}
