/*
 * Drives three menu panels of the scene: a four-slot shop, the battle stand-by button and the
 * mission board. DisplayShopElements fills the four shop slots from one of nine parallel data sets
 * chosen by level and stores that level in shop.shopLevel. ShopClickFunction reads shop.shopLevel
 * to decide whether a click opens a category page or starts a purchase, checking moneyG or moneyN,
 * the dock count and free docks before opening a refusal, confirm or naming message box.
 * CheckBattleButton keeps the battle button's tint in step with the ready flag of docks[dockUse],
 * and DisplayMissionBoard closes other panels, swaps cached ship icons and writes the mission
 * texts from missionData.
 */
using UnityEngine;

public partial class Wars_MenuFunction : Wars_SceneElements
{
	#region Shop function
	//Display Shop
	private void DisplayShopElements(int level)
    {
        // Shows the shop panel and fills its four slots for the given page; every branch from 0 to
        // 8 writes the key, title, description and price of all four slots, so no slot keeps text
        // from the previous page. A level outside 0 to 8 changes no slot text but is still stored
        // as shop.shopLevel, which decides how ShopClickFunction reads the next click.
        shop.mainPanel.SetActive(true);
        blackScreen.gameObject.SetActive(true);
        // The black screen keeps its x and y and takes the panel's z minus 0.5, so its depth
        // follows wherever the shop panel currently sits.
        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, shop.mainPanel.transform.position.z - 0.5f);

        // Button 186 is visible only while the "jsonCode" preference holds a non-empty string; the
        // same preference blocks level 1 purchases in ShopClickFunction.
        if (PlayerPrefs.GetString("jsonCode") != "")
        {
            clickButton[186].gameObject.SetActive(true);
        }
        else
        {
            clickButton[186].gameObject.SetActive(false);
        }

        shop.shopText.text = dialogue.sentence[68];

        // Both balances are shown; purchase checks use moneyG on levels 2, 3, 4, 7 and 8 and
        // moneyN on levels 5 and 6.
        shop.moneyN.text = moneyN.ToString();
        shop.moneyG.text = moneyG.ToString();

        // Buttons 146 and 147 start hidden on every call and only levels 3 to 8 turn them back on,
        // so the top page and levels 1 and 2 never show them.
        clickButton[146].gameObject.SetActive(false);
        clickButton[147].gameObject.SetActive(false);

        // Top page: every element gets a key from shop.top, so the loop below shows all four;
        // titles and descriptions are blanked and only the price line carries text, taken from
        // topDisc.
        if (level == 0)
        {
            shop.elements[0].gameObject.name = shop.top[0];
            shop.elements[1].gameObject.name = shop.top[1];
            shop.elements[2].gameObject.name = shop.top[2];
            shop.elements[3].gameObject.name = shop.top[3];
            shop.title[0].text = "";
            shop.title[1].text = "";
            shop.title[2].text = "";
            shop.title[3].text = "";
            shop.disc[0].text = "";
            shop.disc[1].text = "";
            shop.disc[2].text = "";
            shop.disc[3].text = "";
            shop.price[0].text = dialogue.StringToLanguage(shop.topDisc[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.topDisc[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.topDisc[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.topDisc[3]);
        }
        else if (level == 1)
        {
            // Level 1 writes goldPrice into the price texts as stored, without passing it through
            // StringToLanguage as the other pages do.
            shop.elements[0].gameObject.name = shop.gold[0];
            shop.elements[1].gameObject.name = shop.gold[1];
            shop.elements[2].gameObject.name = shop.gold[2];
            shop.elements[3].gameObject.name = shop.gold[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.goldTitle[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.goldTitle[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.goldTitle[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.goldTitle[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.goldDisc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.goldDisc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.goldDisc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.goldDisc[3]);
            shop.price[0].text = shop.goldPrice[0];
            shop.price[1].text = shop.goldPrice[1];
            shop.price[2].text = shop.goldPrice[2];
            shop.price[3].text = shop.goldPrice[3];
        }
        else if (level == 2)
        {
            shop.elements[0].gameObject.name = shop.boost[0];
            shop.elements[1].gameObject.name = shop.boost[1];
            shop.elements[2].gameObject.name = shop.boost[2];
            shop.elements[3].gameObject.name = shop.boost[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.boostTitle[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.boostTitle[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.boostTitle[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.boostTitle[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.boostDisc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.boostDisc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.boostDisc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.boostDisc[3]);
            shop.price[0].text = dialogue.StringToLanguage(shop.boostPrice[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.boostPrice[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.boostPrice[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.boostPrice[3]);
        }
        else if (level == 3)
        {
            shop.elements[0].gameObject.name = shop.item[0];
            shop.elements[1].gameObject.name = shop.item[1];
            shop.elements[2].gameObject.name = shop.item[2];
            shop.elements[3].gameObject.name = shop.item[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.itemTitle[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.itemTitle[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.itemTitle[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.itemTitle[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.itemDisc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.itemDisc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.itemDisc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.itemDisc[3]);
            shop.price[0].text = dialogue.StringToLanguage(shop.itemPrice[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.itemPrice[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.itemPrice[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.itemPrice[3]);
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }
        else if (level == 4)
        {
            shop.elements[0].gameObject.name = shop.item2[0];
            shop.elements[1].gameObject.name = shop.item2[1];
            shop.elements[2].gameObject.name = shop.item2[2];
            shop.elements[3].gameObject.name = shop.item2[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.item2Title[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.item2Title[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.item2Title[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.item2Title[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.item2Disc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.item2Disc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.item2Disc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.item2Disc[3]);
            shop.price[0].text = dialogue.StringToLanguage(shop.item2Price[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.item2Price[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.item2Price[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.item2Price[3]);
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }
        else if (level == 5)
        {
            // priceSpecial4 grows with dialogue.playerProgress in fixed steps; progress 0 or below
            // leaves it at 0 and any progress of 9 or more gives 500000. For example, progress 3
            // gives 25000.
            int priceSpecial4 = 0;
            if (dialogue.playerProgress == 1) priceSpecial4 = 5000;
            else if (dialogue.playerProgress == 2) priceSpecial4 = 10000;
            else if (dialogue.playerProgress == 3) priceSpecial4 = 25000;
            else if (dialogue.playerProgress == 4) priceSpecial4 = 50000;
            else if (dialogue.playerProgress == 5) priceSpecial4 = 75000;
            else if (dialogue.playerProgress == 6) priceSpecial4 = 120000;
            else if (dialogue.playerProgress == 7) priceSpecial4 = 200000;
            else if (dialogue.playerProgress == 8) priceSpecial4 = 300000;
            else if (dialogue.playerProgress >= 9) priceSpecial4 = 500000;
            shop.elements[0].gameObject.name = shop.sItem[0];
            shop.elements[1].gameObject.name = shop.sItem[1];
            shop.elements[2].gameObject.name = shop.sItem[2];
            shop.elements[3].gameObject.name = shop.sItem[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.sItemTitle[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.sItemTitle[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.sItemTitle[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.sItemTitle[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.sItemDisc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.sItemDisc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.sItemDisc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.sItemDisc[3]);
            // Slot 0 combines priceSpecial4 with sItemPrice[0] for its price text, while the other
            // three slots show their stored prices unchanged.
            shop.price[0].text = dialogue.StringToLanguage(priceSpecial4 + shop.sItemPrice[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.sItemPrice[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.sItemPrice[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.sItemPrice[3]);
            // sItemCheck[0] is overwritten with the progress-based value, so the level 5 check in
            // ShopClickFunction compares moneyN against it; with progress 3 and moneyN 20000, a
            // click on slot 0 is refused with message 26.
            shop.sItemCheck[0] = priceSpecial4;
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }
        else if (level == 6)
        {
            shop.elements[0].gameObject.name = shop.sItem2[0];
            shop.elements[1].gameObject.name = shop.sItem2[1];
            shop.elements[2].gameObject.name = shop.sItem2[2];
            shop.elements[3].gameObject.name = shop.sItem2[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.sItem2Title[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.sItem2Title[1]);
            shop.title[2].text = dialogue.StringToLanguage(shop.sItem2Title[2]);
            shop.title[3].text = dialogue.StringToLanguage(shop.sItem2Title[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.sItem2Disc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.sItem2Disc[1]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.sItem2Disc[2]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.sItem2Disc[3]);
            shop.price[0].text = dialogue.StringToLanguage(shop.sItem2Price[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.sItem2Price[1]);
            shop.price[2].text = dialogue.StringToLanguage(shop.sItem2Price[2]);
            shop.price[3].text = dialogue.StringToLanguage(shop.sItem2Price[3]);
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }
        else if (level == 7)
        {
            // Slots 0, 1 and 3 are written first and slot 2 after them; all four end up filled
            // from the item3 arrays.
            shop.elements[0].gameObject.name = shop.item3[0];
            shop.elements[1].gameObject.name = shop.item3[1];
            shop.elements[3].gameObject.name = shop.item3[3];
            shop.title[0].text = dialogue.StringToLanguage(shop.item3Title[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.item3Title[1]);
            shop.title[3].text = dialogue.StringToLanguage(shop.item3Title[3]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.item3Disc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.item3Disc[1]);
            shop.disc[3].text = dialogue.StringToLanguage(shop.item3Disc[3]);
            shop.price[0].text = dialogue.StringToLanguage(shop.item3Price[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.item3Price[1]);
            shop.price[3].text = dialogue.StringToLanguage(shop.item3Price[3]);
            shop.elements[2].gameObject.name = shop.item3[2];
            shop.title[2].text = dialogue.StringToLanguage(shop.item3Title[2]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.item3Disc[2]);
            shop.price[2].text = dialogue.StringToLanguage(shop.item3Price[2]);
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }
        else if (level == 8)
        {
            // The current UTC time and the deadline are both shifted back by the same seven hours,
            // so the comparison gives the same result as comparing the two UTC values directly.
            System.DateTime HawaiiDatetime = System.DateTime.UtcNow.AddHours(-7); ;
            System.DateTime myDeadLine = new System.DateTime(2015, 6, 20, 0, 0, 0, System.DateTimeKind.Utc);
            myDeadLine = myDeadLine.AddHours(-7); ;
            // Up to and including the deadline, slots 2 and 3 are filled from item4; afterwards
            // slot 3 gets an empty key and empty texts, so the loop below hides it.
            if (HawaiiDatetime <= myDeadLine)
            {
                shop.elements[2].gameObject.name = shop.item4[2];
                shop.elements[3].gameObject.name = shop.item4[3];
                shop.title[2].text = dialogue.StringToLanguage(shop.item4Title[2]);
                shop.title[3].text = dialogue.StringToLanguage(shop.item4Title[3]);
                shop.disc[2].text = dialogue.StringToLanguage(shop.item4Disc[2]);
                shop.disc[3].text = dialogue.StringToLanguage(shop.item4Disc[3]);
                shop.price[2].text = dialogue.StringToLanguage(shop.item4Price[2]);
                shop.price[3].text = dialogue.StringToLanguage(shop.item4Price[3]);
            }
            else
            {
                shop.elements[3].gameObject.name = "";
                shop.title[3].text = "";
                shop.disc[3].text = "";
                shop.price[3].text = "";
            }
            // Slot 2 is written again here whatever the deadline check gave, so only slot 3
            // depends on the date; slots 0 and 1 always come from item4.
            shop.elements[2].gameObject.name = shop.item4[2];
            shop.title[2].text = dialogue.StringToLanguage(shop.item4Title[2]);
            shop.disc[2].text = dialogue.StringToLanguage(shop.item4Disc[2]);
            shop.price[2].text = dialogue.StringToLanguage(shop.item4Price[2]);
            shop.elements[0].gameObject.name = shop.item4[0];
            shop.elements[1].gameObject.name = shop.item4[1];
            shop.title[0].text = dialogue.StringToLanguage(shop.item4Title[0]);
            shop.title[1].text = dialogue.StringToLanguage(shop.item4Title[1]);
            shop.disc[0].text = dialogue.StringToLanguage(shop.item4Disc[0]);
            shop.disc[1].text = dialogue.StringToLanguage(shop.item4Disc[1]);
            shop.price[0].text = dialogue.StringToLanguage(shop.item4Price[0]);
            shop.price[1].text = dialogue.StringToLanguage(shop.item4Price[1]);
            clickButton[146].gameObject.SetActive(true);
            clickButton[147].gameObject.SetActive(true);
        }

        // A slot whose key is empty is hidden; any other is shown and loads its texture for
        // dialogue.language. The level 8 branch relies on this to hide slot 3 after the deadline.
        for (int i = 0; i < shop.elements.Length; i++)
        {
            if (shop.elements[i].gameObject.name != "")
            {
                shop.elements[i].gameObject.SetActive(true);
                shop.elements[i].LoadTexture(dialogue.language);
            }
            else
            {
                shop.elements[i].gameObject.SetActive(false);
            }
        }

        // Stored last, so ShopClickFunction interprets the next click against the page that was
        // just drawn.
        shop.shopLevel = level;
    }

    //Shop Shop Call Back function from Main Function Update
    private void ShopClickFunction(int click)
    {
        // Routes a slot click by shop.shopLevel. On the top page clicks 0 to 3 open levels 1, 2, 3
        // and 5, and any other value does nothing. On levels 1 to 8, -1 returns to the top page;
        // any other click indexes the four-entry slot arrays, so it must be 0 to 3. No purchase is
        // completed here: each path ends in ShowMessageBox with either a refusal or a prompt.
        bool dockOpen = false;
        // Recorded before any branching, so the clicked slot is kept in shop state even on paths
        // that return early.
        shop.shopClick = click;
        if (shop.shopLevel == 0)
        {
            if (click == 0)
            {
                DisplayShopElements(1);
            }
            else if (click == 1)
            {
                DisplayShopElements(2);
            }
            else if (click == 2)
            {
                DisplayShopElements(3);
            }
            else if (click == 3)
            {
                DisplayShopElements(5);
            }
        }
        else if (shop.shopLevel >= 1 && shop.shopLevel <= 8)
        {
            // Returning right after redrawing the top page keeps the purchase checks below from
            // indexing the slot arrays with -1.
            if (click == -1)
            {
                DisplayShopElements(0);
                return;
            }
            if (shop.shopLevel == 1)
            {
                // Level 1 is refused with message 374 while the "jsonCode" preference is
                // non-empty; otherwise confirm message 129 receives the slot title with its line
                // breaks removed so it reads as one line.
                if (PlayerPrefs.GetString("jsonCode") != string.Empty)
                {
                    ShowMessageBox(374, 3, true);
                    return;
                }
                ShowMessageBox(129, 3, true, shop.title[click].text.Replace("\n", string.Empty));
            }
            else if (shop.shopLevel == 2)
            {
                // Only a strictly smaller moneyG refuses, so a balance equal to boostCheck[click]
                // is enough.
                if (moneyG < shop.boostCheck[click])
                {
                    ShowMessageBox(125, 2, true);
                    return;
                }
                ShowMessageBox(129, 3, true, shop.title[click].text.Replace("\n", string.Empty));
            }
            else if (shop.shopLevel == 3 )
            {
                if (moneyG < shop.itemCheck[click])
                {
                    ShowMessageBox(125, 2, true);
                    return;
                }
                // On levels 3 and 5, slot 0 is refused with message 126 once dockOwned exceeds 49,
                // so with 50 or more docks; the other slots instead need a dock with no ship.
                if (click == 0)
                {
                    if (dockOwned > 49)
                    {
                        ShowMessageBox(126, 2, true);
                        return;
                    }
                    else
                    {
                        ShowMessageBox(129, 3, true, shop.title[click].text.Replace("\n", string.Empty));
                        return;
                    }
                }
                else
                {
                    // Scans the first (int)dockOwned docks and sets dockOpen if any has a null
                    // ship. With no free dock message 50 is shown; otherwise message 127 opens and
                    // naming is set. When dockOwned is 0 the loop never runs and the result is
                    // message 50.
                    for (int i = 0; i < (int)dockOwned; i++)
                    {
                        if (docks[i].ship == null)
                        {
                            dockOpen = true;
                        }
                    }
                    if (dockOpen == false)
                    {
                        ShowMessageBox(50, 2, true);
                        return;
                    }
                    else
                    {
                        ShowMessageBox(127, 3, true);
                        naming = true;
                        return;
                    }
                }
            }
            else if (shop.shopLevel == 4)
            {
                if (moneyG < shop.item2Check[click])
                {
                    ShowMessageBox(125, 2, true);
                    return;
                }
                else
                {
                    if (click == 2 || click == 3)
                    {
                        // Slots 2 and 3 add a fixed 1000000 or 2500000 to moneyN and are refused
                        // with message 238 if the total would pass 999999999. For example, moneyN
                        // 998000000 plus 2500000 gives 1000500000 and is refused, while slot 2
                        // with the same balance gives 999000000 and passes.
                        int moneyCheck = (click == 2 ? 1000000 : 2500000);
                        if (this.moneyN + moneyCheck > 999999999)
                        {
                            ShowMessageBox(238, 2, true);
                            return;
                        }
                        ShowMessageBox(129, 3, true, shop.title[click].text.Replace("\n", string.Empty));
                    }
                    else
                    {
                        // Level 4 slots 0 and 1 use the same free-dock scan as level 3 before
                        // opening the naming message.
                        for (int i = 0; i < (int)dockOwned; i++)
                        {
                            if (docks[i].ship == null)
                            {
                                dockOpen = true;
                            }
                        }
                        if (!dockOpen)
                        {
                            ShowMessageBox(50, 2, true);
                            return;
                        }
                        ShowMessageBox(127, 3, true);
                        naming = true;
                        return;
                    }
                }
            }
            else if (shop.shopLevel == 5)
            {
                // Level 5 compares moneyN, not moneyG, and the slot 0 threshold comes from the
                // progress value that DisplayShopElements wrote into sItemCheck[0] when it drew
                // this page.
                if (moneyN < shop.sItemCheck[click])
                {
                    ShowMessageBox(26, 2, true);
                    return;
                }
                else
                {
                    if (click == 0)
                    {
                        if (dockOwned > 49)
                        {
                            ShowMessageBox(126, 2, true);
                            return;
                        }
                        ShowMessageBox(129, 3, true, shop.title[click].text.Replace("\n", string.Empty));
                    }
                    else
                    {
                        for (int i = 0; i < (int)dockOwned; i++)
                        {
                            // An exception while reading docks[i] is caught and dockOwned is
                            // logged, and the scan carries on with the next index, so such a dock
                            // simply does not count as free.
                            try
                            {
                                if (docks[i].ship == null)
                                {
                                    dockOpen = true;
                                }
                            }
                            catch
                            {
                                Debug.Log(dockOwned);
                            }
                        }
                        if (dockOpen == false)
                        {
                            ShowMessageBox(50, 2, true);
                            return;
                        }
                        else
                        {
                            ShowMessageBox(127, 3, true);
                            naming = true;
                            return;
                        }
                    }
                }
            }
            else if (shop.shopLevel == 6)
            {
                // moneyN is cast to int before the comparison with sItem2Check[click]; every level
                // 6 slot then needs a free dock.
                if ((int)moneyN < shop.sItem2Check[click])
                {
                    ShowMessageBox(26, 2, true);
                    return;
                }
                else
                {
                    for (int i = 0; i < (int)dockOwned; i++)
                    {
                        if (docks[i].ship == null)
                        {
                            dockOpen = true;
                        }
                    }
                    if (dockOpen == false)
                    {
                        ShowMessageBox(50, 2, true);
                        return;
                    }
                    else
                    {
                        ShowMessageBox(127, 3, true);
                        naming = true;
                        return;
                    }
                }
            }
            else if (shop.shopLevel == 7)
            {
                // Level 7 refuses with message 125 when moneyG is below item3Check[click]; every
                // slot that passes needs a free dock before message 127 opens and naming is set.
                if (shop.shopClick == 1)
                {
                    if (moneyG < shop.item3Check[click])
                    {
                        ShowMessageBox(125, 2, true);
                        return;
                    }
                }
                else
                {
                    if (moneyG < shop.item3Check[click])
                    {
                        ShowMessageBox(125, 2, true);
                        return;
                    }
                }
                for (int i = 0; i < (int)dockOwned; i++)
                {
                    if (docks[i].ship == null)
                    {
                        dockOpen = true;
                    }
                }
                if (dockOpen == false)
                {
                    ShowMessageBox(50, 2, true);
                    return;
                }
                else
                {
                    ShowMessageBox(127, 3, true);
                    naming = true;
                    return;
                }
            }
            else if (shop.shopLevel == 8)
            {
                // Level 8 refuses with message 125 when moneyG is short. Slot 1 skips the dock
                // scan and opens message 557 with naming set; the other slots scan for a free dock
                // and open message 127.
                if (moneyG < shop.item4Check[click])
                {
                    ShowMessageBox(125, 2, true);
                    return;
                }
                else
                {
                    if (click == 1)
                    {
                        dockOpen = true;
                        ShowMessageBox(557, 3, true);
                        naming = true;
                    }
                    else
                    {
                        for (int i = 0; i < (int)dockOwned; i++)
                        {
                            if (docks[i].ship == null)
                            {
                                dockOpen = true;
                            }
                        }
                        if (!dockOpen)
                        {
                            ShowMessageBox(50, 2, true);
                            return;
                        }
                        else
                        {
                            ShowMessageBox(127, 3, true);
                            naming = true;
                            return;
                        }
                    }
                }
            }
        }
    }

    #endregion

	#region BattlePanel function
    //Battle Stand by Panel Functions
    private void CheckBattleButton()
    {
        // Makes the battle button visible and tints it by docks[dockUse].ready, so dockUse must be
        // a valid index into docks. The disabled flag mirrors the current tint, so the colour is
        // rewritten only when ready changes: not ready gives a dark 0.25 grey at alpha 0.4 and
        // disabled true, ready gives 0.5 grey at alpha 0.5 and disabled false.
        if (!battleWaiting.battleButton.gameObject.activeSelf)
        {
            battleWaiting.battleButton.gameObject.SetActive(true);
        }
        if (docks[dockUse].ready == false && !battleWaiting.battleButton.disabled)
        {
            battleWaiting.battleButton.GetComponent<GUITexture>().color = new Color(0.25f, 0.25f, 0.25f, 0.4f);
            battleWaiting.battleButton.disabled = true;
        }
        else if (docks[dockUse].ready == true && battleWaiting.battleButton.disabled)
        {
            battleWaiting.battleButton.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            battleWaiting.battleButton.disabled = false;
        }
    }
	#endregion

	#region MissionBoard function
    /// <summary>
    /// Opens the board for mission missNum of the given nation. A ship class of -1 marks an empty
    /// flag or escort slot, and each class is compared with selectShip[].number to decide whether
    /// its icon must be unloaded or loaded again; cDisplacement is shown as the current tonnage
    /// next to the mission's maxTonAllow.
    /// </summary>
    private void DisplayMissionBoard(int nation, int missNum, string flagPlayer,
        string flagName, int flagClass, int flagLevel, string escortPlayer,
        string escortName, int escortClass, int escortLevel, int cDisplacement)
    {
        // Hides the upgrade board, mod panel, weapon selector and weapon info panel when they are
        // open, so only the mission board stays in front.
        ClearTopMessage();
        if (upBoard.upgradeBoard.activeSelf)
        {
            upBoard.upgradeBoard.SetActive(false);
        }
        if (modPanel.mainPanel.activeSelf)
        {
            modPanel.mainPanel.SetActive(false);
        }
        if (wpSelector.wpSelectBox.activeSelf)
        {
            wpSelector.wpSelectBox.SetActive(false);
        }
        if (wpInfo.infoPanel.activeSelf)
        {
            wpInfo.infoPanel.SetActive(false);
        }
        // The tab's localPosition takes the tab's world-space x and y and the panel's world z plus
        // 1.
        mission.nationTab[nation].transform.localPosition = new Vector3(mission.nationTab[nation].transform.position.x, mission.nationTab[nation].transform.position.y, mission.mainPanel.transform.position.z +1f);
        // The black screen is switched on only together with the panel, but is repositioned on
        // every call at the panel's z minus 1.5.
        if (!mission.mainPanel.activeSelf)
        {
            mission.mainPanel.SetActive(true);
            blackScreen.gameObject.SetActive(true);
        }
        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, mission.mainPanel.transform.position.z - 1.5f);
        // && binds tighter than ||, so the icon is unloaded when the slot holds a loaded icon
        // (iconUse 0 or more) and the new class is -1 or differs from the one shown. For example,
        // a slot showing class 4 with iconUse 2 and a new flagClass of 7 unloads icon 2 before
        // class 7 is loaded.
        if (mission.selectShip[0].iconUse >= 0 && flagClass == -1 || (mission.selectShip[0].iconUse >= 0 && mission.selectShip[0].number != flagClass))
        {
            UnloadUnusedShipIcon(mission.selectShip[0].iconUse);
        }
        if (mission.selectShip[1].iconUse >= 0 && escortClass == -1 || (mission.selectShip[1].iconUse >= 0 && mission.selectShip[1].number != escortClass))
        {
            UnloadUnusedShipIcon(mission.selectShip[1].iconUse);
        }
        int load = -1;
        // The icon is loaded only when the class changes; the same class reuses its texture and
        // iconUse, while the name, level, tint and heading text are refreshed on each call.
        if (flagClass >= 0)
        {
            if (mission.selectShip[0].number != flagClass)
            {
                load = LoadShipIconWithIndex(flagClass);
                mission.selectShip[0].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[load];
                mission.selectShip[0].iconUse = load;
            }
            mission.selectShip[0].slotName.text = flagPlayer;
            mission.selectShip[0].slotLevel.text = "Lv " + flagLevel;
            mission.selectShip[0].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            mission.flagShip.text = dialogue.sentence[81] + "  " + flagName;
        }
        else
        {
            // An empty flag slot shows its heading without a ship name, blanks the name and level,
            // and uses the nullSlot texture with a dimmer, more transparent tint.
            mission.flagShip.text = dialogue.sentence[81];
            mission.selectShip[0].slotName.text = "";
            mission.selectShip[0].slotLevel.text = "";
            mission.selectShip[0].slotDisplay.GetComponent<GUITexture>().texture = nullSlot;
            mission.selectShip[0].slotDisplay.GetComponent<GUITexture>().color = new Color(0.3529412f, 0.3529412f, 0.3529412f, 0.19607843f);
        }
        // The escort slot follows the same rules as the flag slot, using selectShip[1] and
        // sentence 82.
        if (escortClass >= 0)
        {
            if (mission.selectShip[1].number != escortClass)
            {
                load = LoadShipIconWithIndex(escortClass);
                mission.selectShip[1].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[load];
                mission.selectShip[1].iconUse = load;
            }
            mission.selectShip[1].slotName.text = escortPlayer;
            mission.selectShip[1].slotLevel.text = "Lv " + escortLevel;
            mission.selectShip[1].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            mission.escortShip.text = dialogue.sentence[82] + "  " + escortName;
        }
        else
        {
            mission.escortShip.text = dialogue.sentence[82];
            mission.selectShip[1].slotName.text = "";
            mission.selectShip[1].slotLevel.text = "";
            mission.selectShip[1].slotDisplay.GetComponent<GUITexture>().texture = nullSlot;
            mission.selectShip[1].slotDisplay.GetComponent<GUITexture>().color = new Color(0.3529412f, 0.3529412f, 0.3529412f, 0.19607843f);
        }
        mission.title.text = dialogue.sentence[missionData.nationMission[mission.nation].missions[mission.missNum].missionName];
        // Stored only after the icon comparisons above, so the next call compares its classes
        // against the ones now on screen.
        mission.selectShip[0].number = flagClass;
        mission.selectShip[1].number = escortClass;
        mission.currentDis = cDisplacement;
        mission.nation = nation;
        // maxDis comes from the mission's maxTonAllow, and both tonnage figures are shown after
        // sentences 84 and 85.
        mission.maxDis = missionData.nationMission[nation].missions[missNum].maxTonAllow;
        mission.maxTon.text = dialogue.sentence[84] + mission.maxDis;
        mission.cTon.text = dialogue.sentence[85] + mission.currentDis;
        // The map path is set before LoadTexture, so the texture for this mission loads in the
        // current language.
        mission.map.path = missionData.nationMission[nation].missions[missNum].mapTexturePath;
        mission.map.LoadTexture(dialogue.language);
        // Mission descriptions hold line breaks as a literal backslash-n, which is turned into
        // real newlines before the language conversion.
        mission.briefing.text = dialogue.StringToLanguage(dialogue.sentence[missionData.nationMission[nation].missions[missNum].discription].Replace("\\n", "\n"));
        // The result text lists the mission time and sentence 119, then adds sentence 117 on its
        // own line only when the first stage's sunkAll is true.
        mission.winLose.text = dialogue.sentence[116] + " : " + GetTimeFromTimeStamp(missionData.nationMission[nation].missions[missNum].missionTime) +
            "\n" + dialogue.sentence[119] + (!missionData.nationMission[nation].missions[missNum].stages[0].sunkAll ? "" : "\n" + dialogue.sentence[117]);
        // Refreshes the ship list starting from the stored mission.listStart, so the list keeps
        // its scroll position between calls.
        MissionListPlayShip(mission.listStart);

        if (dialogue.squad.sqID != -1 && dialogue.squad.playerNameSQ[0] == dialogue.playerName)
        {
            
        }
    }
	#endregion
}
