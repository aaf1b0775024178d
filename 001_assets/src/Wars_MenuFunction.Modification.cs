/*
 * Drives the ship modification panel: it fills the weapon slot pages for secondary guns, torpedoes
 * and depth charges, runs the armor editor, and lists the upgrade targets of the docked ship. Each
 * panel entry point returns at once when the main panel is hidden, highlights its own tab, swaps
 * the shown sub-panel through modPanel.lastPanel, and then sets modPanel.displaying. Armor edits
 * work on copies in modPanel.deckArmor and modPanel.beltArmor and on a running
 * modPanel.displacement, all taken from the docked ship when the armor panel opens. SetArmorValue,
 * ArmorDataReset and ArmorDisplayCostDisplacement read modPanel.displaying to choose deck or belt,
 * so ModDisplayArmorPanel has to run before them. Gun icons are loaded once per gun ID and cached
 * in gunIcon, found by their position in gunIconLoaded.
 */
using UnityEngine;

public partial class Wars_MenuFunction : Wars_SceneElements
{
    /// <summary>
    /// Fills one page of up to eight on-screen slots with the secondary guns of the ship in dock
    /// dockUse. Page p covers sub gun numbers from p*8 up to but not including min((p+1)*8, 24),
    /// and slot k on the page shows sub gun number p*8+k.
    /// </summary>
    public void ModUpdateSubGunSets(int page)
    {
        if (!modPanel.mainPanel.activeSelf)
            return;

        int nowShipUse = dockUse;// Observing ship

        // The tab images are rewritten only when the weapon tab is not already showing its clicked
        // texture, so repeated page changes skip this work.
        if (modPanel.weaponTab.GetComponent<GUITexture>().texture != modPanel.weaponTab.mclick)
        {
            modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.mclick;
            modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
        }

        // lastPanel holds whichever sub-panel is visible; hiding it before showing the weapon
        // panel keeps only one sub-panel active, and it must not be null here.
        if (modPanel.lastPanel != modPanel.weaponPanel)
        {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.weaponPanel;
            modPanel.weaponPanel.SetActive(true);
        }

        if (modPanel.subGun.GetComponent<GUITexture>().texture != modPanel.subGun.mclick)
        {
            modPanel.mainGun.GetComponent<GUITexture>().texture = modPanel.mainGun.normal;
            modPanel.subGun.GetComponent<GUITexture>().texture = modPanel.subGun.mclick;
            modPanel.torpGun.GetComponent<GUITexture>().texture = modPanel.torpGun.normal;
            modPanel.depthCharge.GetComponent<GUITexture>().texture = modPanel.depthCharge.normal;
        }

        // The armor methods compare displaying against ArmorDeck to pick deck or belt, so it has
        // to match the list on screen.
        modPanel.displaying = ShipModificationPanel.DISPLAYSET.WeaponSub;

        modPanel.displaceText.text = dialogue.sentence[96] + " : " + docks[dockUse].displacement + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace;
        modPanel.weaponPage = page;
                     

        Wars_ShipLocalValue data = docks[nowShipUse].data;
        modPanel.displacement = docks[nowShipUse].displacement;
        // Copying the docked ship's displacement into modPanel.displacement replaces any running
        // figure left by the armor editor; the text shows it over the hull maximum from
        // shipData[0].
        modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[nowShipUse].data.shipData.shipData[0].maxDisplace;
        // Worked example: page 1 gives (1+1)*8 = 16, under 24, so i runs 8 to 15; page 2 gives 24;
        // page 3 gives 32, capped to 24, so the loop starts at 24 and ends at once without
        // touching any slot.
        int topNumber = ((page + 1) * 8 <= 24) ? (page + 1) * 8 : 24;
        for (int i = page * 8; i < topNumber; i++)
        {
            // Numbers at or above the ship's subGuns count have no mount, so their slot is cleared
            // and hidden in the else branch.
            if (i < docks[nowShipUse].subGuns)
            {
                // Searches the gun sets for a non-main mount whose gunNumber entry equals the
                // display number i.
                for (int j = 0; j < data.shipData.gunSets.Length; j++)
                {
                    if (!data.shipData.gunSets[j].mainGun && docks[dockUse].gunNumber[j] == i)
                    {
                        if (!slot[i - page * 8].slotDisplay.activeSelf)
                            slot[i - page * 8].slotDisplay.SetActive(true);

                        // number keeps the gun set index j rather than the display number i, so it
                        // points straight into gunSets and gunMounted.
                        slot[i - page * 8].number = j;

                        // A null entry means nothing is mounted on that set; the slot then shows
                        // the numbered placeholder slotNumber[i], which is indexed by display
                        // number, not by slot position.
                        if (data.gunMounted[j] == null)
                        {
                            // Not set
                            slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = slotNumber[i];
                            slot[i - page * 8].slotName.text = string.Empty;
                        }
                        else
                        {
                            // gunIconLoaded and gunIcon are parallel lists: the ID at position n
                            // owns the texture at position n. A first-seen ID gets index Count
                            // read before both adds, e.g. with three icons cached a new ID gets
                            // index 3 and its texture becomes gunIcon[3].
                            if (!gunIconLoaded.Contains(data.gunMounted[j].gunData.gunID))
                            {
                                slot[i - page * 8].iconUse = gunIconLoaded.Count;
                                gunIcon.Add(Resources.Load<Texture>(data.gunMounted[j].gunData.iconPath));
                                gunIconLoaded.Add(data.gunMounted[j].gunData.gunID);
                            }
                            else
                            {
                                slot[i - page * 8].iconUse = gunIconLoaded.IndexOf(data.gunMounted[j].gunData.gunID);
                            }

                            slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = gunIcon[slot[i - page * 8].iconUse];
                            // The displayed name is read from the gunData table indexed by gun ID.
                            slot[i - page * 8].slotName.text = gunData[data.gunMounted[j].gunData.gunID].gunName;
                        }

                        // Only the first matching gun set fills the slot for this display number.
                        break;
                    }

                }


            }
            else
            {
                // Unused slots on the page are both reset and hidden.
                slot[i - page * 8].SetNullSlot(true);
                slot[i - page * 8].slotDisplay.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same paging as the secondary gun list but for torpedo mounts, with a ceiling of 20: page 2
    /// loops over numbers 16 to 19 only, so slots 4 to 7 on that page are not touched by this call.
    /// </summary>
    public void ModUpdateTorpGunSets(int page)
    {
        if (!modPanel.mainPanel.activeSelf)
            return;

        int nowShipUse = dockUse;// Observing ship

        if (modPanel.weaponTab.GetComponent<GUITexture>().texture != modPanel.weaponTab.mclick)
        {
            modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.mclick;
            modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
        }

        if (modPanel.lastPanel != modPanel.weaponPanel)
        {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.weaponPanel;
            modPanel.weaponPanel.SetActive(true);
        }

        // The buttons are set in a different order than in the secondary gun list, but the end
        // state is the same: only the torpedo button shows its clicked texture.
        if (modPanel.torpGun.GetComponent<GUITexture>().texture != modPanel.torpGun.mclick)
        {
            modPanel.torpGun.GetComponent<GUITexture>().texture = modPanel.torpGun.mclick;
            modPanel.mainGun.GetComponent<GUITexture>().texture = modPanel.mainGun.normal;
            modPanel.subGun.GetComponent<GUITexture>().texture = modPanel.subGun.normal;
            modPanel.depthCharge.GetComponent<GUITexture>().texture = modPanel.depthCharge.normal;
        }

        modPanel.displaying = ShipModificationPanel.DISPLAYSET.WeaponTorp;

        modPanel.displaceText.text = dialogue.sentence[96] + " : " + docks[dockUse].displacement + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace;
        modPanel.weaponPage = page;



        Wars_ShipLocalValue data = docks[nowShipUse].data;
        modPanel.displacement = docks[nowShipUse].displacement;
        modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[nowShipUse].data.shipData.shipData[0].maxDisplace;
        int topNumber = ((page + 1) * 8 <= 20) ? (page + 1) * 8 : 20;
        for (int i = page * 8; i < topNumber; i++)
        {
            // Numbers at or above torpGuns get an empty hidden slot.
            if (i < docks[nowShipUse].torpGuns)
            {
                for (int j = 0; j < data.shipData.gunSets.Length; j++)
                {
                    // A gun set counts as a torpedo mount when it accepts any of the three torpedo
                    // types; torpNumber[j] then gives its torpedo display number.
                    if (data.shipData.gunSets[j].availableType[(int)GLOBALGUN_TYPE.TYPE_SINGLE_TORPEDO] ||
                        data.shipData.gunSets[j].availableType[(int)GLOBALGUN_TYPE.TYPE_LARGE_SPREAD_TORPEDO] ||
                        data.shipData.gunSets[j].availableType[(int)GLOBALGUN_TYPE.TYPE_SMALL_SPREAD_TORPEDO])
                    {
                        if (docks[dockUse].torpNumber[j] == i)
                        {
                            if (!slot[i - page * 8].slotDisplay.activeSelf)
                                slot[i - page * 8].slotDisplay.SetActive(true);

                            slot[i - page * 8].number = j;

                            if (data.gunMounted[j] == null)
                            {
                                // Not set
                                slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = slotNumber[i];
                                slot[i - page * 8].slotName.text = string.Empty;
                            }
                            else
                            {
                                if (!gunIconLoaded.Contains(data.gunMounted[j].gunData.gunID))
                                {
                                    slot[i - page * 8].iconUse = gunIconLoaded.Count;
                                    gunIcon.Add(Resources.Load<Texture>(data.gunMounted[j].gunData.iconPath));
                                    gunIconLoaded.Add(data.gunMounted[j].gunData.gunID);
                                }
                                else
                                {
                                    slot[i - page * 8].iconUse = gunIconLoaded.IndexOf(data.gunMounted[j].gunData.gunID);
                                }

                                slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = gunIcon[slot[i - page * 8].iconUse];
                                slot[i - page * 8].slotName.text = gunData[data.gunMounted[j].gunData.gunID].gunName;
                            }

                            break;
                        }
                    }
                }
            }
            else
            {
                slot[i - page * 8].SetNullSlot(true);
                slot[i - page * 8].slotDisplay.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same paging as the torpedo list, with a ceiling of 20, for mounts that accept small or large
    /// depth charges; they are counted by dcGuns and numbered through dcNumber.
    /// </summary>
    public void ModUpdateDepthChargeSets(int page)
    {
        if (!modPanel.mainPanel.activeSelf)
            return;

        int nowShipUse = dockUse;// Observing ship

        if (modPanel.weaponTab.GetComponent<GUITexture>().texture != modPanel.weaponTab.mclick)
        {
            modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.mclick;
            modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
        }

        if (modPanel.lastPanel != modPanel.weaponPanel)
        {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.weaponPanel;
            modPanel.weaponPanel.SetActive(true);
        }

        if (modPanel.depthCharge.GetComponent<GUITexture>().texture != modPanel.depthCharge.mclick)
        {
            modPanel.depthCharge.GetComponent<GUITexture>().texture = modPanel.depthCharge.mclick;
            modPanel.torpGun.GetComponent<GUITexture>().texture = modPanel.torpGun.normal;
            modPanel.mainGun.GetComponent<GUITexture>().texture = modPanel.mainGun.normal;
            modPanel.subGun.GetComponent<GUITexture>().texture = modPanel.subGun.normal;
        }

        modPanel.displaying = ShipModificationPanel.DISPLAYSET.DepthCharges;

        modPanel.displaceText.text = dialogue.sentence[96] + " : " + docks[dockUse].displacement + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace;
        modPanel.weaponPage = page;


        Wars_ShipLocalValue data = docks[nowShipUse].data;
        modPanel.displacement = docks[nowShipUse].displacement;
        modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[nowShipUse].data.shipData.shipData[0].maxDisplace;
        int topNumber = ((page + 1) * 8 <= 20) ? (page + 1) * 8 : 20;
        for (int i = page * 8; i < topNumber; i++)
        {
            if (i < docks[nowShipUse].dcGuns)
            {
                for (int j = 0; j < data.shipData.gunSets.Length; j++)
                {
                    // A gun set qualifies as a depth charge mount when either depth charge type is
                    // allowed on it.
                    if (data.shipData.gunSets[j].availableType[(int)GLOBALGUN_TYPE.TYPE_SMALL_DEPTH_CHARGE] ||
                        data.shipData.gunSets[j].availableType[(int)GLOBALGUN_TYPE.TYPE_LARGE_DEPTH_CHARGE])
                    {
                        if (docks[dockUse].dcNumber[j] == i)
                        {
                            if (!slot[i - page * 8].slotDisplay.activeSelf)
                                slot[i - page * 8].slotDisplay.SetActive(true);

                            slot[i - page * 8].number = j;

                            if (data.gunMounted[j] == null)
                            {
                                // Not set
                                slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = slotNumber[i];
                                slot[i - page * 8].slotName.text = string.Empty;
                            }
                            else
                            {
                                if (!gunIconLoaded.Contains(data.gunMounted[j].gunData.gunID))
                                {
                                    slot[i - page * 8].iconUse = gunIconLoaded.Count;
                                    gunIcon.Add(Resources.Load<Texture>(data.gunMounted[j].gunData.iconPath));
                                    gunIconLoaded.Add(data.gunMounted[j].gunData.gunID);
                                }
                                else
                                {
                                    slot[i - page * 8].iconUse = gunIconLoaded.IndexOf(data.gunMounted[j].gunData.gunID);
                                }

                                slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = gunIcon[slot[i - page * 8].iconUse];
                                slot[i - page * 8].slotName.text = gunData[data.gunMounted[j].gunData.gunID].gunName;
                            }

                            break;
                        }
                    }
                }
            }
            else
            {
                slot[i - page * 8].SetNullSlot(true);
                slot[i - page * 8].slotDisplay.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the armor sub-panel showing deck armor when deck is true and belt armor otherwise.
    /// </summary>
    void ModDisplayArmorPanel(bool deck)
    {
        if (!modPanel.mainPanel.activeSelf)
            return;

        int nowShipUse = dockUse;// Observing ship


        if (modPanel.armorTab.GetComponent<GUITexture>().texture != modPanel.armorTab.mclick)
        {
            modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.normal;
            modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.mclick;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
        }

        // Working copies are loaded from the ship only when arriving from another sub-panel, so
        // switching between deck and belt keeps unsaved edits and the running displacement.
        if (modPanel.lastPanel != modPanel.armorPanel)
        {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.armorPanel;
            modPanel.armorPanel.SetActive(true);

            modPanel.deckArmor[0] = docks[nowShipUse].data.deckArmor[0];
            modPanel.deckArmor[1] = docks[nowShipUse].data.deckArmor[1];
            modPanel.deckArmor[2] = docks[nowShipUse].data.deckArmor[2];

            modPanel.beltArmor[0] = docks[nowShipUse].data.beltArmor[0];
            modPanel.beltArmor[1] = docks[nowShipUse].data.beltArmor[1];
            modPanel.beltArmor[2] = docks[nowShipUse].data.beltArmor[2];

            modPanel.displacement = docks[nowShipUse].displacement;
            modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[nowShipUse].data.shipData.shipData[0].maxDisplace;

           
        }

        // All four weapon category buttons are reset to normal, since none of them applies while
        // armor is shown.
        modPanel.mainGun.GetComponent<GUITexture>().texture = modPanel.mainGun.normal;
        modPanel.subGun.GetComponent<GUITexture>().texture = modPanel.subGun.normal;
        modPanel.torpGun.GetComponent<GUITexture>().texture = modPanel.torpGun.normal;
        modPanel.depthCharge.GetComponent<GUITexture>().texture = modPanel.depthCharge.normal;

        // Advanced mode shows the three armor parts separately; basic mode shows a single value
        // per armor kind.
        if(modPanel.advanced)
        {
            if (!modPanel.advancedSet.activeSelf)
                modPanel.advancedSet.SetActive(true);

            if (modPanel.basicSet.activeSelf)
                modPanel.basicSet.SetActive(false);
        }
        else
        {
            if (modPanel.advancedSet.activeSelf)
                modPanel.advancedSet.SetActive(false);

            if (!modPanel.basicSet.activeSelf)
                modPanel.basicSet.SetActive(true);

            // Basic Adjust
            modPanel.deckArmor[2] = modPanel.deckArmor[1] = modPanel.deckArmor[0];
            modPanel.beltArmor[2] = modPanel.beltArmor[1] = modPanel.beltArmor[0];

           
            ArmorDisplayCostDisplacement(true);
        }

        if (deck)
        {
            // Set before ModUpdateArmorData and the cost helpers, which read it.
            modPanel.displaying = ShipModificationPanel.DISPLAYSET.ArmorDeck;
            if (modPanel.deck.GetComponent<GUITexture>().GetComponent<GUITexture>() != modPanel.deck.mclick)
            {
                modPanel.deck.GetComponent<GUITexture>().GetComponent<GUITexture>().texture = modPanel.deck.mclick;
                modPanel.belt.GetComponent<GUITexture>().GetComponent<GUITexture>().texture = modPanel.belt.normal;
            }
        }
        else
        {
            modPanel.displaying = ShipModificationPanel.DISPLAYSET.ArmorBelt;
            if (modPanel.belt.GetComponent<GUITexture>().GetComponent<GUITexture>() != modPanel.belt.mclick)
            {
                modPanel.belt.GetComponent<GUITexture>().GetComponent<GUITexture>().texture = modPanel.belt.mclick;
                modPanel.deck.GetComponent<GUITexture>().GetComponent<GUITexture>().texture = modPanel.deck.normal;
            }
        }

        // Update armor Data
        ModUpdateArmorData(deck);
    }


    /// <summary>
    /// Armor values are whole tenths of an inch: 35 is shown as "3.5 Inch". The basic text shows
    /// part 0, which equals all three parts in basic mode.
    /// </summary>
    void ModUpdateArmorData(bool deck)
    {
        if (deck)
        {
            modPanel.advancedText[0].text = (((float)modPanel.deckArmor[0]) / 10).ToString("F1") + " Inch";
            modPanel.advancedText[1].text = (((float)modPanel.deckArmor[1]) / 10).ToString("F1") + " Inch";
            modPanel.advancedText[2].text = (((float)modPanel.deckArmor[2]) / 10).ToString("F1") + " Inch";
            modPanel.basicText.text = (((float)modPanel.deckArmor[0]) / 10).ToString("F1") + " Inch";
        }
        else
        {
            modPanel.advancedText[0].text = (((float)modPanel.beltArmor[0]) / 10).ToString("F1") + " Inch";
            modPanel.advancedText[1].text = (((float)modPanel.beltArmor[1]) / 10).ToString("F1") + " Inch";
            modPanel.advancedText[2].text = (((float)modPanel.beltArmor[2]) / 10).ToString("F1") + " Inch";
            modPanel.basicText.text = (((float)modPanel.beltArmor[0]) / 10).ToString("F1") + " Inch";
        }

        
    }

    /// <summary>
    /// Basic-mode step of one tenth inch on part 0 of the kind on screen, kept within 0 to 200 for
    /// deck and 0 to 300 for belt, that is 20.0 and 30.0 inches. Displacement moves by three times
    /// the per-unit weight because all three parts move together: with armorWeightBelt 4, belt 50
    /// to 51 adds 12.
    /// </summary>
    void SetArmorValue(bool add)
    {
        if (add)
        {
            if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
            {
                if (modPanel.deckArmor[0] + 1 <= 200)
                {
                    modPanel.deckArmor[0]++;
                    // A step that would pass the limit changes neither armor nor displacement.
                    modPanel.displacement += docks[dockUse].data.shipData.shipData[0].armorWeightDeck * 3;
                }
            }
            else
            {
                if (modPanel.beltArmor[0] + 1 <= 300)
                {
                    modPanel.beltArmor[0]++;
                    modPanel.displacement += docks[dockUse].data.shipData.shipData[0].armorWeightBelt * 3;
                }
            }

            
            // Parts 1 and 2 are re-synced to part 0 for both kinds, not only the one being edited.
            modPanel.deckArmor[2] = modPanel.deckArmor[1] = modPanel.deckArmor[0];
            modPanel.beltArmor[2] = modPanel.beltArmor[1] = modPanel.beltArmor[0];
        }
        else
        {
            if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
            {
                if (modPanel.deckArmor[0] - 1 >= 0)
                {
                    modPanel.deckArmor[0]--;
                    modPanel.displacement -= docks[dockUse].data.shipData.shipData[0].armorWeightDeck * 3;
                }
            }
            else
            {
                if (modPanel.beltArmor[0] - 1 >= 0)
                {
                    modPanel.beltArmor[0]--;
                    modPanel.displacement -= docks[dockUse].data.shipData.shipData[0].armorWeightBelt * 3;
                }
            }

            modPanel.deckArmor[2] = modPanel.deckArmor[1] = modPanel.deckArmor[0];
            modPanel.beltArmor[2] = modPanel.beltArmor[1] = modPanel.beltArmor[0];
        }

        // cal false keeps the running displacement updated above instead of recomputing it.
        ModUpdateArmorData((modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false));
        ArmorDisplayCostDisplacement(false);
    }
    /// <summary>
    /// Advanced-mode step on a single part, which must be 0, 1 or 2; the per-unit weight is counted
    /// once, under the same 200 and 300 upper limits and 0 floor.
    /// </summary>
    void SetArmorValue(bool add, int part)
    {
        if (add)
        {
            if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
            {
                if (modPanel.deckArmor[part] + 1 <= 200)
                {
                    modPanel.deckArmor[part]++;
                    modPanel.displacement += docks[dockUse].data.shipData.shipData[0].armorWeightDeck;
                }
            }
            else
            {
                if (modPanel.beltArmor[part] + 1 <= 300)
                {
                    modPanel.beltArmor[part]++;
                    modPanel.displacement += docks[dockUse].data.shipData.shipData[0].armorWeightBelt;
                }
            }

        }
        else
        {
            if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
            {
                if (modPanel.deckArmor[part] - 1 >= 0)
                {
                    modPanel.deckArmor[part]--;
                    modPanel.displacement -= docks[dockUse].data.shipData.shipData[0].armorWeightDeck;
                }
            }
            else
            {
                if (modPanel.beltArmor[part] - 1 >= 0)
                {
                    modPanel.beltArmor[part]--;
                    modPanel.displacement -= docks[dockUse].data.shipData.shipData[0].armorWeightBelt;
                }
            }

        }
        
        ModUpdateArmorData((modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false));
        ArmorDisplayCostDisplacement(false);
    }

    /// <summary>
    /// Discards pending armor edits: the working copies are reloaded from the ship, the cost goes
    /// back to 0, displacement returns to the docked figure, and both texts turn white.
    /// </summary>
    void ArmorDataReset()
    {
        for (int i = 0; i < 3; i++)
        {
            modPanel.beltArmor[i] = docks[dockUse].data.beltArmor[i];
            modPanel.deckArmor[i] = docks[dockUse].data.deckArmor[i];
        }
        ModUpdateArmorData((modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false));

        modPanel.modCost = 0;
        modPanel.displacement = docks[dockUse].displacement;


        modPanel.costText.text = modPanel.modCost.ToString();
        modPanel.displaceText.color = Color.white;
        modPanel.costText.color = Color.white;
        modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace;
    }

    /// <summary>
    /// With cal true, displacement is rebuilt as the docked displacement plus, for each of the
    /// three parts, the change from the stored value times the per-unit weight. Example: stored
    /// deck 10, 10, 10, working 12, 12, 12 and deck weight 4 add 3*2*4 = 24. With cal false the
    /// running modPanel.displacement is shown as it is.
    /// </summary>
    void ArmorDisplayCostDisplacement(bool cal)
    {
        if (cal)
        {
            int appliedArmorWeight = 0;
            for (int n = 0; n < 3; n++)
            {
                // Deck
                appliedArmorWeight += (modPanel.deckArmor[n] - docks[dockUse].data.deckArmor[n]) * docks[dockUse].data.shipData.shipData[0].armorWeightDeck;
                // Belt
                appliedArmorWeight += (modPanel.beltArmor[n] - docks[dockUse].data.beltArmor[n]) * docks[dockUse].data.shipData.shipData[0].armorWeightBelt;
            }
            modPanel.displacement = docks[dockUse].displacement;
            modPanel.displacement += appliedArmorWeight;
        }
        // The cost is computed by CalculateArmorModCost for the docked ship and the armor kind on
        // screen.
        modPanel.modCost = CalculateArmorModCost(dockUse, (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false));
        modPanel.costText.text = modPanel.modCost.ToString();

        // Red only when the cost exceeds moneyN; a cost equal to the money stays white.
        if (modPanel.modCost > moneyN) modPanel.costText.color = Color.red;
        else modPanel.costText.color = Color.white;

        modPanel.displaceText.text = dialogue.sentence[96] + " : " + modPanel.displacement + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace;

        // Red only when displacement exceeds the hull maximum; exactly at the maximum stays white.
        if (modPanel.displacement > docks[dockUse].data.shipData.shipData[0].maxDisplace) modPanel.displaceText.color = Color.red;
        else modPanel.displaceText.color = Color.white;

        
    }

    /// <summary>
    /// Lists the ships the docked hull can be upgraded into, one per upgradeSlot, with icon, name,
    /// required level and cost, tinted by whether the player qualifies.
    /// </summary>
    void ModListShipUpgrades()
    {
        if (!modPanel.mainPanel.activeSelf)
            return;

        // An empty dock has nothing to list, so the panel is left unchanged.
        if (docks[dockUse].ship == null)
            return;

        if (modPanel.upgradeTab.GetComponent<GUITexture>().texture != modPanel.upgradeTab.mclick)
        {
            modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.normal;
            modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.mclick;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
        }

        if (modPanel.lastPanel != modPanel.upgradePanel)
        {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.upgradePanel;
            modPanel.upgradePanel.SetActive(true);
        }

        modPanel.displaying = ShipModificationPanel.DISPLAYSET.Upgrade;

        for (int i = 0; i < upgradeSlot.Length; i++)
        {
            // A slot is filled only when the hull's upgradeShip array has an entry at i that isn't
            // -1; -1 entries and positions past the array end clear and hide the slot. Each entry
            // is an index into shipData.
            if (i < docks[dockUse].data.shipData.shipData[0].upgradeShip.Length && docks[dockUse].data.shipData.shipData[0].upgradeShip[i] != -1)
            {
                // LoadShipIconWithIndex returns a position in shipIcon, which then supplies the
                // texture.
                upgradeSlot[i].iconUse = LoadShipIconWithIndex(docks[dockUse].data.shipData.shipData[0].upgradeShip[i]);
                upgradeSlot[i].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[upgradeSlot[i].iconUse];
                upgradeSlot[i].slotName.text = shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].objectName;
                upgradeSlot[i].slotLevel.text = dialogue.sentence[97] + " : " + shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].shipData[0].requiredLevel;
                upgradeSlot[i].slotDisplay.SetActive(true);

                int cost = shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].shipData[0].cost;
                // Upgrading between ship IDs 68 and 139, in either direction, costs nothing; every
                // other target costs its listed cost.
                if (docks[dockUse].data.shipData.shipData[0].upgradeShip[i] == 68 && docks[dockUse].shipID == 139)
                {
                    cost = 0;
                }
                else if (docks[dockUse].data.shipData.shipData[0].upgradeShip[i] == 139 && docks[dockUse].shipID == 68)
                {
                    cost = 0;
                }

                modPanel.upgradeCost[i].text = dialogue.sentence[98] + " : $"+ cost;

                // Both conditions must hold, and equality passes: level equal to the requirement
                // and money equal to the cost qualify.
                if(docks[dockUse].level >= shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].shipData[0].requiredLevel
                    && moneyN >= cost)
                {
                    // Can be upgradeable
                    upgradeSlot[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f);
                    upgradeSlot[i].slotLevel.color = new Color(0.39215686f, 0.74509805f, 1f);
                    modPanel.upgradeCost[i].color = new Color(1f, 0.47058824f, 0f);
                    upgradeSlot[i].slotName.color = Color.white;
                    upgradeSlot[i].number = docks[dockUse].data.shipData.shipData[0].upgradeShip[i];
                }
                else
                {
                    // Each condition is colored on its own: red where it fails, gray where it
                    // passes.
                    upgradeSlot[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.15f, 0.15f, 0.15f);

                    if (docks[dockUse].level < shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].shipData[0].requiredLevel) upgradeSlot[i].slotLevel.color = Color.red;
                    else upgradeSlot[i].slotLevel.color = Color.gray;

                    if (moneyN < cost) modPanel.upgradeCost[i].color = Color.red;
                    else modPanel.upgradeCost[i].color = Color.gray;

                    upgradeSlot[i].slotName.color = Color.gray;

                    

                    upgradeSlot[i].number = docks[dockUse].data.shipData.shipData[0].upgradeShip[i]; // Just save it! will won't be used to upgrade ship
                }
                
                
            }
            else
            {
                upgradeSlot[i].SetNullSlot(true);
                upgradeSlot[i].slotDisplay.SetActive(false);
            }
        }


    }

    
}
