// The docks' part of the menu scene (entering the menu, the captain's name, logging out and reconnecting, the
// docks and the ship status panel, a new ship for an empty dock). As the scene holds them: the panels these jobs
// open (the dock headers, the nation, modification and repair panels, the premium bar, the dragged ship icon)
// and the boards their clicks go past (battle waiting, mission, research, fleet) stand closed, and the buttons
// that sit on a panel are its children.
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuDocks(Wars_MenuFunction menu, bool filled)
	{
		if (!filled) return;
		foreach (GameObject panel in new[] { menu.headerSelect, menu.headerSelectMod, menu.headerSelectNew, menu.nationPanel.mainPanel,
			menu.modPanel.mainPanel, menu.repairPanel.mainPanel, menu.pBar.gameObject, menu.upBoard.upgradeDrag.gameObject,
			menu.battleWaiting.mainPanel, menu.mission.mainPanel, menu.r_researchBoard.mainBoard.gameObject, menu.fleetBoard.fleetBoard })
			panel.SetActive(false);
		// the empty dock's header holds the new-ship button (33), the nation panel its close (68) and nation (69-75)
		// buttons, the pull-down menu the log-out button (142)
		menu.headerSelectNew.transform.parent = menu.headerSelect.transform;
		menu.clickButton[33].transform.parent = menu.headerSelectNew.transform;
		for (int i = 68; i <= 75; i++) menu.clickButton[i].transform.parent = menu.nationPanel.mainPanel.transform;
		menu.clickButton[142].transform.parent = menu.pulldownMenu;
	}
}
