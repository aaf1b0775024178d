// The menu's shop, battle queue and mission board (J18-J20), as the Menu scene holds them: the shop's contents
// (its Inspector strings: tile textures, titles, descriptions, prices as shown, and the prices the code checks,
// which agree), and their buttons and texts on the panel they belong to. The shop's tiles are click buttons
// 113-116 and the battle button is click button 103.
using UnityEngine;

public static partial class Scenes
{
	static partial void MenuShopAndBattle(Wars_MenuFunction menu, bool filled)
	{
		if (!filled) return;
		Wars_MenuFunction.SHOPPANEL shop = menu.shop;
		for (int i = 0; i < shop.elements.Length; i++)
		{
			Object.Destroy(shop.elements[i].gameObject);
			shop.elements[i] = menu.clickButton[113 + i];
		}
		Object.Destroy(menu.battleWaiting.battleButton.gameObject);
		menu.battleWaiting.battleButton = menu.clickButton[103];

		shop.textureLocation = "Main_Menu/Shop";
		shop.top = new[] { "Gold", "Premium", "GoldItems", "SilverItems" };
		shop.topDisc = new[] { "Gold", "Premium time", "Docks and ships for gold", "Docks and ships for silver" };
		// level 1: gold for real money, by the store's SKUs (a fourth pack is not sold)
		shop.gold = new[] { "Gold_01", "Gold_02", "Gold_03", "" };
		shop.goldTitle = new[] { "100 Gold", "550 Gold", "1200 Gold", "" };
		shop.goldDisc = new[] { "A handful of gold.", "A bag of gold.", "A chest of gold.", "" };
		shop.goldPrice = new[] { "US$ 0.99", "US$ 4.99", "US$ 9.99", "" };
		shop.goldCheck = new[] { "gold_01", "gold_02", "gold_03", "" };
		// level 2: premium time for gold
		shop.boost = new[] { "Premium_1", "Premium_7", "Premium_30", "Premium_90" };
		shop.boostTitle = new[] { "Premium 1 day", "Premium 7 days", "Premium 30 days", "Premium 90 days" };
		shop.boostDisc = new[] { "More silver and experience from every battle, no ads.", "", "", "" };
		shop.boostPrice = new[] { "30 Gold", "150 Gold", "500 Gold", "1200 Gold" };
		shop.boostCheck = new[] { 30, 150, 500, 1200 };
		// levels 3, 4, 7, 8: a dock, ships and silver for gold (level 4's last two are silver)
		shop.item = new[] { "Dock", "Fubuki", "Myoko", "Kongo" };
		shop.itemTitle = new[] { "Dock", "Fubuki", "Myoko", "Kongo" };
		shop.itemDisc = new[] { "One more dock for a ship.", "Destroyer", "Heavy cruiser", "Battlecruiser" };
		shop.itemPrice = new[] { "100 Gold", "300 Gold", "900 Gold", "1500 Gold" };
		shop.itemCheck = new[] { 100, 300, 900, 1500 };
		shop.item2 = new[] { "Ayanami", "Takao", "Silver_1M", "Silver_2M5" };
		shop.item2Title = new[] { "Ayanami", "Takao", "1,000,000 Silver", "2,500,000 Silver" };
		shop.item2Disc = new[] { "Destroyer", "Heavy cruiser", "", "" };
		shop.item2Price = new[] { "400 Gold", "1100 Gold", "200 Gold", "450 Gold" };
		shop.item2Check = new[] { 400, 1100, 200, 450 };
		shop.item3 = new[] { "Ise", "Nagato", "IseHybrid", "Gato" };
		shop.item3Title = new[] { "Ise", "Nagato", "Ise (hybrid)", "Gato" };
		shop.item3Disc = new[] { "Battleship", "Battleship", "Hybrid battleship", "Submarine" };
		shop.item3Price = new[] { "2000 Gold", "3000 Gold", "2500 Gold", "800 Gold" };
		shop.item3Check = new[] { 2000, 3000, 2500, 800 };
		shop.item4 = new[] { "Mutsuki", "Clemson", "Omaha", "NewMexico" };
		shop.item4Title = new[] { "Mutsuki", "Clemson", "Omaha", "New Mexico" };
		shop.item4Disc = new[] { "Destroyer", "Destroyer", "Light cruiser", "Battleship, until 20 June 2015" };
		shop.item4Price = new[] { "50 Gold", "50 Gold", "600 Gold", "2200 Gold" };
		shop.item4Check = new[] { 50, 50, 600, 2200 };
		// levels 5, 6: a dock and ships for silver (the dock's price is set by the captain's progress, after it)
		shop.sItem = new[] { "Dock", "Clemson", "Mutsuki", "Omaha" };
		shop.sItemTitle = new[] { "Dock", "Clemson", "Mutsuki", "Omaha" };
		shop.sItemDisc = new[] { "One more dock for a ship.", "Destroyer", "Destroyer", "Light cruiser" };
		shop.sItemPrice = new[] { " Silver", "5000 Silver", "5000 Silver", "60000 Silver" };
		shop.sItemCheck = new[] { 0, 5000, 5000, 60000 };
		shop.sItem2 = new[] { "Fubuki", "Ayanami", "Gato", "NewMexico" };
		shop.sItem2Title = new[] { "Fubuki", "Ayanami", "Gato", "New Mexico" };
		shop.sItem2Disc = new[] { "Destroyer", "Destroyer", "Submarine", "Battleship" };
		shop.sItem2Price = new[] { "30000 Silver", "32000 Silver", "55000 Silver", "300000 Silver" };
		shop.sItem2Check = new[] { 30000, 32000, 55000, 300000 };

		// the buttons and texts on the panel they belong to
		Wars_MenuFunction.MISSIONPANEL mission = menu.mission;
		Wars_MenuFunction.BattlePanel waiting = menu.battleWaiting;
		On(shop.mainPanel, menu.clickButton, 111, 112, 113, 114, 115, 116, 146, 147, 186);
		On(shop.mainPanel, shop.shopText, shop.moneyN, shop.moneyG, menu.textUse[234]);
		On(shop.mainPanel, shop.title);
		On(shop.mainPanel, shop.disc);
		On(shop.mainPanel, shop.price);
		On(menu.battleModeBoard, menu.clickButton, 128, 129, 130, 131, 200);
		On(menu.battleModeBoard, menu.battleModeText);
		On(menu.battleModeBoard, menu.textUse[265]);
		On(waiting.mainPanel, menu.clickButton[104], waiting.tClass_BB, waiting.tClass_BC, waiting.tClass_CA, waiting.tClass_CL,
			waiting.tClass_DD, waiting.tClass_SS, waiting.timerText, waiting.roomText, waiting.totalPlayerText);
		On(mission.mainPanel, menu.clickButton, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 132, 133, 143, 144, 183, 184, 194, 195);
		On(mission.mainPanel, mission.title, mission.flagShip, mission.escortShip, mission.maxTon, mission.cTon, mission.dragText,
			mission.briefing, mission.winLose);
		foreach (Wars_MenuFunction.ITEMSLOT s in mission.shipSelectList) On(mission.mainPanel, s.slotName, s.slotLevel);
		foreach (Wars_MenuFunction.ITEMSLOT s in mission.selectShip) On(mission.mainPanel, s.slotName, s.slotLevel);
	}
}
