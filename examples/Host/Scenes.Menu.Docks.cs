// The docks' part of the menu scene (entering the menu, the captain's name, logging out and reconnecting, the
// docks and the ship status panel, a new ship for an empty dock). As the scene holds them, the buttons that sit
// on a panel are its children.
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuDocks(Wars_MenuFunction menu, bool filled)
	{
		if (!filled) return;
		// a dock's header holds its ship's name (text 242), the empty dock's header the new-ship button (33), the nation
		// panel its close (68) and nation (69-75) buttons, the pull-down menu the log-out button (142)
		menu.headerSelectNew.transform.parent = menu.headerSelect.transform;
		On(menu.headerSelect, menu.textUse[242]);
		On(menu.headerSelectNew, menu.clickButton, 33);
		On(menu.nationPanel.mainPanel, menu.clickButton, 68, 69, 70, 71, 72, 73, 74, 75);
		menu.clickButton[142].transform.parent = menu.pulldownMenu;
	}
}
