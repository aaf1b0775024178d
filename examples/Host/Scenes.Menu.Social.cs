// The social part of the menu scene: the squad board (community panel), the chat board and its rules agreement,
// the fleet board with its pages and harbour map, the settings board of the pull-down menu, the news board and
// the patch board. Each board's buttons and texts stand on the page that shows them, so that a closed page
// hides them and takes no clicks; the boards, pages and windows stand closed as the scene holds them.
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

		// the panels whose state the menu's clicks go past
		menu.upBoard.upgradeDrag.gameObject.SetActive(false);
		menu.battleWaiting.mainPanel.SetActive(false);
		menu.mission.mainPanel.SetActive(false);
		menu.r_researchBoard.mainBoard.gameObject.SetActive(false);
		menu.camouflageBoard.SetActive(false);

		// Squad board: create 174 and join 175 without a squad; invite or ready 176, leave 177, kick 178-182, the
		// members and the squad's ID in one; the board's title is the menu's text 229
		Wars_MenuFunction.CommunityPanel community = menu.community;
		Under(community.noTeamBoard, menu.clickButton[174], menu.clickButton[175]);
		Texts(community.noTeamBoard, menu.textUse, 192, 193, 194, 195);
		for (int i = 176; i <= 182; i++) Under(community.haveTeamBoard, menu.clickButton[i]);
		Texts(community.haveTeamBoard, menu.textUse, 212, 213, 214, 215);
		Object.Destroy(community.squadName.gameObject);
		community.squadName = menu.textUse[229];
		foreach (GUIText text in new[] { community.squadID, community.invite, community.dismiss }) text.transform.parent = community.haveTeamBoard.transform;
		for (int i = 0; i < community.kickButton.Length; i++)
		{
			Object.Destroy(community.kickButton[i]);
			community.kickButton[i] = menu.clickButton[178 + i].gameObject;
			community.kickButton[i].SetActive(false);
		}
		foreach (Wars_MenuFunction.ITEMSLOT member in community.playerList)
		{
			member.slotDisplay.AddComponent<GUITexture>();
			member.slotDisplay.transform.parent = community.haveTeamBoard.transform;
			member.slotName.transform.parent = member.slotLevel.transform.parent = member.slotDisplay.transform;
			member.slotDisplay.SetActive(false);
		}
		community.haveTeamBoard.SetActive(false);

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
		Under(chat.chatRuleAgreementBoard, chat.clickButton[7], chat.clickButton[8]);
		Texts(chat.chatRuleAgreementBoard, chat.textUse, 14, 15, 16);
		foreach (int b in new[] { 0, 1, 2, 3, 4, 5, 6 })
		{
			chat.clickButton[b].autoLoad = b != 0;
			Under(chat.chatBoard, chat.clickButton[b]);
		}
		Texts(chat.chatBoard, chat.textUse, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13);
		chat.chatTextFieldObj.transform.parent = chat.chatContentFieldObj.transform.parent = chat.chatBoard.transform;
		menu.chatRuleAgreementBoard.SetActive(false);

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
		Under(fleet.fleetBoard, fleet.clickButton[0], fleet.clickButton[1], fleet.clickButton[26]);
		Texts(fleet.fleetBoard, fleet.textUse, 0, 1);
		Under(fleet.noFleetPage, fleet.clickButton[16], fleet.clickButton[17]);
		Texts(fleet.noFleetPage, fleet.textUse, 63, 64, 65, 66, 67, 68, 70, 71, 72);
		foreach (GameObject field in new[] { fleet.newFleetNameFieldObj, fleet.newFleetTagFieldObj, fleet.exsistingFleetIDFieldObj })
			field.transform.parent = fleet.noFleetPage.transform;
		Under(fleet.haveFleetPage, fleet.clickButton[2], fleet.clickButton[3], fleet.clickButton[4], fleet.clickButton[15], fleet.clickButton[27], fleet.clickButton[61]);
		Texts(fleet.haveFleetPage, fleet.textUse, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 73, 74, 82, 83, 84, 85, 127);
		for (int i = 0; i < fleet.fleetMemberSet.Length; i++)
		{
			fleet.fleetMemberSet[i].transform.parent = fleet.haveFleetPage.transform;
			Under(fleet.fleetMemberSet[i], fleet.clickButton[5 + i]);
			Texts(fleet.fleetMemberSet[i], fleet.textUse, 13 + i * 5, 14 + i * 5, 15 + i * 5, 16 + i * 5, 17 + i * 5);
		}
		for (int i = 0; i < fleet.selectWindowButtonSet.Length; i++)
		{
			Object.Destroy(fleet.selectWindowButtonSet[i]);
			fleet.selectWindowButtonSet[i] = fleet.clickButton[18 + i].gameObject;
		}
		Under(fleet.selectWindow, fleet.clickButton[18], fleet.clickButton[19], fleet.clickButton[20], fleet.clickButton[21], fleet.clickButton[22], fleet.clickButton[23], fleet.clickButton[25]);
		Texts(fleet.selectWindow, fleet.textUse, 75, 76, 77, 78, 79, 80, 81);
		for (int i = 0; i < fleet.harbourPoints.Length; i++)
		{
			Wars_FleetBoard.HarbourPoint harbour = fleet.harbourPoints[i];
			harbour.ID = i;
			harbour.buttonID = 45 + i;
			harbour.popupOnRight = i < fleet.harbourPoints.Length / 2;
			Object.Destroy(harbour.harbourPointBase.gameObject);
			harbour.harbourPointBase = fleet.clickButton[45 + i].guiTexture;
			Under(fleet.habourPage, fleet.clickButton[45 + i]);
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
		Under(fleet.harbourDetailWindow, fleet.clickButton[28], fleet.clickButton[29], fleet.clickButton[34]);
		Texts(fleet.harbourDetailWindow, fleet.textUse, 86, 93, 94, 119, 120, 121);
		Under(fleet.harbourDetailHarbourPage, fleet.clickButton[30]);
		Texts(fleet.harbourDetailHarbourPage, fleet.textUse, 87, 88, 89, 90, 91, 92, 95, 122, 123, 124);
		for (int i = 35; i <= 41; i++) Under(fleet.harbourDetailPlayerPage, fleet.clickButton[i]);
		Texts(fleet.harbourDetailPlayerPage, fleet.textUse, Enumerable.Range(96, 18).ToArray());
		Texts(fleet.movingShade, fleet.textUse, 114);
		Under(fleet.harbourBattleReady, fleet.clickButton[44]);
		Texts(fleet.harbourBattleReady, fleet.textUse, 115, 116, 117, 118, 125, 126);
		fleet.movingShade.SetActive(false);
		fleet.harbourBattleReady.SetActive(false);
		fleet.fleetBoard.SetActive(false);

		// Settings board: its buttons and texts on its panel
		Wars_Settings settings = menu.settingBoard;
		Under(settings.settingPanel, settings.clickButton);
		Texts(settings.settingPanel, settings.textUse);

		// Patch board: its two pages (192 next, 193 back) and close 187 on the notice the menu shows in its period
		foreach (GameObject page in menu.patchBoard) page.transform.parent = menu.newpatch.transform;
		Under(menu.newpatch, menu.clickButton[187], menu.clickButton[192], menu.clickButton[193]);
		Texts(menu.newpatch, menu.textUse, 244, 245, 246, 247, 248);
		menu.patchBoard[1].SetActive(false);
		menu.newpatch.SetActive(false);

		// News board: its title, close and store labels on the board, its lines on three pages
		Wars_NewsBoard news = (Wars_NewsBoard)Host.Boards.Find(b => b is Wars_NewsBoard);
		PlaceButtons(news);
		Under(news.gameObject, news.clickButton);
		Texts(news.gameObject, news.textUse, 3, 6, 7);
		foreach (GameObject page in news.pageObject) page.transform.parent = news.transform;
		Texts(news.pageObject[0], news.textUse, 0);
		Texts(news.pageObject[1], news.textUse, 1, 2);
		Texts(news.pageObject[2], news.textUse, 4, 5);
		news.pageObject[1].SetActive(false);
		news.pageObject[2].SetActive(false);

		void Under(GameObject parent, params Wars_MenuButtons[] buttons)
		{
			foreach (Wars_MenuButtons b in buttons) b.transform.parent = parent.transform;
		}
		void Texts(GameObject parent, GUIText[] texts, params int[] indexes)
		{
			if (indexes.Length == 0) indexes = Enumerable.Range(0, texts.Length).ToArray();
			foreach (int i in indexes) texts[i].transform.parent = parent.transform;
		}
	}
}
