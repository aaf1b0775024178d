// The menu's shipyard, as the scene holds it: the ship modification panel (status, weapons, armour, upgrade and
// camouflage tabs), the weapon list and weapon info panels, the upgrade board, the repair panel, the camouflage
// board, the research board and the tech tree board, what each shows standing on it.
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuShipyard(Wars_MenuFunction menu, bool filled)
	{
		if (!filled)
		{
			// unset in the scene: Awake starts the panel on its status page
			StandIn.LeaveEmpty.Add("ShipModificationPanel.lastPanel");
			// the tech tree board: ten ship slots, each with the text of the ships it is upgraded from, and a close button
			Lengths<Wars_TechTree>("ships", 10, "textUse", 10, "clickButton", 1);
			return;
		}
		Wars_TechTree techTree = menu.techTree.GetComponent<Wars_TechTree>();
		techTree.menuFunction = menu;
		PlaceButtons(techTree);
		Host.Boards.Add(techTree);
		// the slots and texts stand on the board
		foreach (Wars_MenuFunction.ITEMSLOT ship in techTree.ships)
		{
			ship.slotDisplay.AddComponent<GUITexture>();
			On(menu.techTree, ship.slotDisplay.transform, ship.slotName, ship.slotLevel);
		}
		On(menu.techTree, techTree.textUse);
		// the upgrade board's two ship icons; the research board's ship slot is its button 155, where ships are dropped
		menu.upBoard.currentIcon.slotDisplay.AddComponent<GUITexture>();
		menu.upBoard.nextIcon.slotDisplay.AddComponent<GUITexture>();
		Slots(menu, new[] { menu.r_researchBoard.researchShip }, 155);
		// the weapon info's shell types are buttons 16-21
		for (int i = 0; i < menu.wpInfo.typeButtons.Length; i++)
		{
			Object.Destroy(menu.wpInfo.typeButtons[i].gameObject);
			menu.wpInfo.typeButtons[i] = menu.clickButton[16 + i];
		}
		// what each panel shows stands on it
		Wars_MenuFunction.ShipModificationPanel mod = menu.modPanel;
		On(mod.mainPanel, mod.mainIcon, mod.className, mod.displayShipName, mod.shipLvl, mod.modText, mod.costText, mod.displaceText,
			mod.rexpRate, mod.statusPanel.transform, mod.weaponPanel.transform, mod.armorPanel.transform, mod.upgradePanel.transform,
			mod.camouflagePanel.transform);
		On(mod.statusPanel, mod.statusText, mod.statusLevel, mod.statusLevelUp, mod.statusLevelText, mod.statusLevelBar);
		On(mod.armorPanel, mod.basicSet.transform, mod.advancedSet.transform);
		On(mod.basicSet, mod.basicText);
		On(mod.advancedSet, mod.advancedText);
		On(mod.upgradePanel, mod.upgradeCost);
		// the labels that Awake writes for a panel stand on it: the weapon page's hint and title, the armour page's
		// deck, belt, basic and advanced
		On(mod.weaponPanel, menu.textUse, 153, 154);
		On(mod.armorPanel, menu.textUse, 172, 173, 174, 175);
		// the weapon list: its slots (buttons 8-15) with their guns' names and levels, its pages (44, 45) and close (46)
		foreach (Wars_MenuFunction.ITEMSLOT slot in menu.wpSelect) On(slot.slotDisplay, slot.slotName, slot.slotLevel);
		On(menu.wpSelector.wpSelectBox, menu.clickButton, 8, 9, 10, 11, 12, 13, 14, 15, 44, 45, 46);
		Wars_MenuFunction.WEAPON_INFO info = menu.wpInfo;
		// apply (101) for a mounted gun, buy (102) for a new one
		On(info.modifySet, menu.clickButton[101]);
		On(info.buySet, menu.clickButton[102]);
		On(info.infoPanel, info.mainIcon, info.weaponName, info.typeABullet, info.typeBBullet, info.typeAIcon, info.typeBIcon, info.level,
			info.weight, info.angle, info.damage, info.reload, info.cost, info.magazine, info.buySet.transform, info.modifySet.transform,
			info.tips.transform, info.typeABulletSet.transform, info.typeBBulletSet.transform);
		// its figures' and buttons' labels; the tip (sell first) on the tip, buy on the buy set, sell, apply and change
		// weapon on the mounted gun's set
		On(info.infoPanel, menu.textUse, 155, 157, 158, 159, 160, 161, 162, 163, 164, 168, 170);
		On(info.tips, menu.textUse[156]);
		On(info.buySet, menu.textUse[165]);
		On(info.modifySet, menu.textUse, 166, 167, 169);
		Wars_MenuFunction.UPGRADE_BOARD up = menu.upBoard;
		// the required figures in white when met, in red when not
		up.okColor = Color.white;
		up.denineColor = Color.red;
		On(up.upgradeBoard, up.requiredSilver, up.requiredLevelLabel, up.requiredLevel, up.requiredREXPLabel, up.requiredREXP,
			up.currentREXP, up.UpgradeLabel, up.nationFlag, up.currentIcon.slotDisplay.transform, up.currentIcon.slotName,
			up.currentIcon.slotLevel, up.nextIcon.slotDisplay.transform, up.nextIcon.slotName, up.nextIcon.slotLevel);
		On(up.upgradeBoard, menu.textUse, 179, 180, 181, 182, 183, 184, 185);
		On(menu.repairPanel.mainPanel, menu.repairPanel.displayText, menu.repairPanel.normalText, menu.repairPanel.goldText);
		On(menu.repairPanel.mainPanel, menu.textUse, 176, 177, 178);
		On(menu.camouflageBoard, menu.textUse, 237, 238, 239, 240, 241);
		Wars_MenuFunction.RESEARCH research = menu.r_researchBoard;
		On(research.mainBoard.gameObject, research.t_level, research.t_rexp, research.t_cost, research.t_bar,
			research.researchShip.slotName, research.researchShip.slotLevel);
		On(research.mainBoard.gameObject, menu.textUse, 250, 255, 257, 259, 261, 262, 263);
		// the +/- buttons show their pressed texture while held (the auto-repeat reads it)
		foreach (int b in new[] { 58, 59, 60, 61, 62, 63, 64, 65, 153, 154 })
		{
			Wars_MenuButtons button = menu.clickButton[b];
			button.clickTexture = true;
			button.normal = new Texture { name = button.name };
			button.mclick = new Texture { name = button.name + "_Click" };
			button.guiTexture.texture = button.normal;
		}
	}
}
