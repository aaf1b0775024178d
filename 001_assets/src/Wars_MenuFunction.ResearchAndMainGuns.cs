/*
 * Drives three menu overlays on shared class state: the research board, which spends a nation's
 * research points (REXP) on one docked ship's experience; the weapon info panel for a mounted or
 * candidate gun; and the ship modification panel's status and main-gun tabs. LoadResearchBoard
 * resets the board and fills its ship list through ListResearchShip, and ResearchShip then edits
 * the points assigned to the dock in r_researchBoard.i_dockUse. Both DisplayRelatedWeaponInfo
 * overloads fill wpInfo before calling WeaponInfoDisplayCostWeight, which reads those fields, so
 * it must run last. LoadModificationsMainData opens the modification panel before
 * ModUpdateShipStatus, which does nothing while that panel is hidden.
 */
using UnityEngine;

public partial class Wars_MenuFunction : Wars_SceneElements {
    /// <summary>
    /// Setup runs only when the board is hidden: it loads the language texture and puts the black
    /// screen 0.5 nearer the camera on z than the board. i_startWith is reset only then, so
    /// switching nation on an open board keeps the list scroll position.
    /// </summary>
    private void LoadResearchBoard(int nation) {
        if (!r_researchBoard.mainBoard.gameObject.activeSelf) {
            r_researchBoard.mainBoard.LoadTexture(dialogue.language);
            r_researchBoard.mainBoard.gameObject.SetActive(true);
            blackScreen.gameObject.SetActive(true);
            blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, r_researchBoard.mainBoard.transform.position.z - 0.5f);
            r_researchBoard.i_startWith = 0;
        }
        // The chosen nation's flag is drawn brighter (0.5 grey) and the others dimmed (0.15 grey).
        for (int i = 0; i < r_researchBoard.nationFlags.Length; i++) {
            if (nation != i) {
                r_researchBoard.nationFlags[i].GetComponent<GUITexture>().color = new Color(  0.15f, 0.15f, 0.15f, 0.5f  );
            } else {
                r_researchBoard.nationFlags[i].GetComponent<GUITexture>().color = new Color(  0.5f, 0.5f, 0.5f, 0.5f  );                
            }

        }
        r_researchBoard.i_useNation = nation;
        r_researchBoard.i_level = 0;
        // -1 means no ship chosen yet, which turns ResearchShip into a no-op until a dock is
        // picked.
        r_researchBoard.i_dockUse = -1;
        r_researchBoard.i_useREXP = 0;
        // A bar width of zero empties the progress bar.
        r_researchBoard.t_bar.pixelInset = new Rect(r_researchBoard.t_bar.pixelInset.x, r_researchBoard.t_bar.pixelInset.y, 0, r_researchBoard.t_bar.pixelInset.height);

        r_researchBoard.t_rexp.text = rEXP.nationREXP[nation].ToString();
        r_researchBoard.t_cost.text = "0";
        r_researchBoard.t_level.text = string.Empty;
        r_researchBoard.researchShip.slotDisplay.GetComponent<GUITexture>().texture = null;
        r_researchBoard.researchShip.slotLevel.text = string.Empty;
        r_researchBoard.researchShip.slotName.text = string.Empty;
        ListResearchShip(r_researchBoard.i_startWith);
    }

    /// <summary>
    /// Use to handle research ship adding function
    /// ture : add	/false : remove
    /// </summary>
    private void ResearchShip(bool add) {
        // Nothing can be added or removed until a dock has been chosen.
        if (r_researchBoard.i_dockUse == -1) { return; }
        if (add == false) {
            // Removal first trims to a multiple of 1000 and then steps down by 1000, never below
            // zero: 2350 becomes 2000, 3000 becomes 2000, and 1000 becomes 0.
            if (r_researchBoard.i_useREXP % 1000 > 0) {
                r_researchBoard.i_useREXP -= r_researchBoard.i_useREXP % 1000;
            } else if ((r_researchBoard.i_useREXP - 1000) > 0) {
                r_researchBoard.i_useREXP -= 1000;
            } else {
                r_researchBoard.i_useREXP = 0;
            }
        } else {
            // A step of 1000 is capped twice. With 2500 REXP available and 2000 already used, the
            // first cap gives 500. With dock exp 400, a threshold tonew[i_level + 1] of 3000 and
            // 2000 used, the second cap gives 600, so the ship never goes past the next level's
            // threshold.
            int addREXP =  1000;
            if (r_researchBoard.i_useREXP + addREXP > rEXP.nationREXP[r_researchBoard.i_useNation]) {
                addREXP =  rEXP.nationREXP[r_researchBoard.i_useNation] - r_researchBoard.i_useREXP;
            }
            if (docks[r_researchBoard.i_dockUse].exp + r_researchBoard.i_useREXP + addREXP > paths.tonew[r_researchBoard.i_level + 1 ]) {
                addREXP =  paths.tonew[r_researchBoard.i_level + 1]  - docks[r_researchBoard.i_dockUse].exp - r_researchBoard.i_useREXP;
            }
            r_researchBoard.i_useREXP += addREXP;
        }
        // Shows the nation's REXP minus the amount now assigned; the nation total itself is not
        // changed here.
        r_researchBoard.t_rexp.text		= (rEXP.nationREXP[r_researchBoard.i_useNation] - r_researchBoard.i_useREXP).ToString();
        r_researchBoard.t_level.text	= (  "Lv " + r_researchBoard.i_level.ToString()  );
        // When the assigned amount exactly fills the gap to the threshold, the label shows the
        // next level.
        if (r_researchBoard.i_useREXP == paths.tonew[r_researchBoard.i_level + 1] - docks[r_researchBoard.i_dockUse].exp) {
            r_researchBoard.t_level.text	= (  "Lv " + (r_researchBoard.i_level + 1).ToString()  );
        }
        // Money cost is 1.25 per REXP, truncated: 2600 REXP costs 3250. The text turns red when
        // this exceeds moneyN.
        r_researchBoard.t_cost.text		= ((int)(r_researchBoard.i_useREXP * 1.25f)).ToString();
        if ((int)(r_researchBoard.i_useREXP * 1.25f) > moneyN) {
            r_researchBoard.t_cost.color = Color.red;
        } else {
            r_researchBoard.t_cost.color = Color.white;
        }
        // Bar width is (dock exp + assigned) / threshold times f_barWidth, so 400 + 2600 out of
        // 3000 gives a full bar.
        r_researchBoard.t_bar.pixelInset = new Rect(r_researchBoard.t_bar.pixelInset.x, r_researchBoard.t_bar.pixelInset.y, (float)(docks[r_researchBoard.i_dockUse].exp + r_researchBoard.i_useREXP ) / (float)paths.tonew[r_researchBoard.i_level + 1] * r_researchBoard.f_barWidth, r_researchBoard.t_bar.pixelInset.height);
    }

    /// <summary>
    /// This function use to list ship from start sequence	startWith = i
    /// </summary>
    private void ListResearchShip (int startWith) {
        // Fills the drag slots with consecutive docks starting at index startWith. It stops once
        // the docks run out, which leaves any later slots as they were.
        for (int i = 0; i < r_researchBoard.dragShip.Length; i++) {
            if (( i + startWith ) >= docks.Length) { break; }

            // Docks that are not owned get their slot hidden. Owned docks with no ship show the
            // null-slot texture with number -1.
            if (docks[i+startWith].owned == true) {
                if (r_researchBoard.dragShip[i].slotDisplay.activeSelf == false) {
                    r_researchBoard.dragShip[i].slotDisplay.SetActive(true);
                }
                if (docks[i + startWith].ship != null) {
                    // The icon is found by the ship ID's position in shipIconLoaded, so that
                    // ship's icon must already be in the cache.
                    r_researchBoard.dragShip[i].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[shipIconLoaded.IndexOf(docks[i+startWith].shipID)];
                    r_researchBoard.dragShip[i].slotName.text = docks[i+startWith].shipName;
                    r_researchBoard.dragShip[i].slotLevel.text = "Lv " + docks[i+startWith].level.ToString();
                    r_researchBoard.dragShip[i].number = i+startWith;
                    // A ship is selectable only if it belongs to the board's nation, is level 59
                    // or lower, and is not the dock already chosen. Selectable slots keep the dock
                    // index in number and get iconUse 1. All other ships are dimmed and get number
                    // -1 and iconUse -1.
                    if (shipData[docks[i + startWith].shipID].shipData[0].nation == r_researchBoard.i_useNation && docks[i+startWith].level <= 59 && (i+startWith) != r_researchBoard.i_dockUse) {
                        r_researchBoard.dragShip[i].slotDisplay.GetComponent<GUITexture>().color = new Color(  0.5f, 0.5f, 0.5f, 0.5f);
                        r_researchBoard.dragShip[i].slotName.color = Color.white;
                        r_researchBoard.dragShip[i].slotLevel.color =  Color.red;
                        r_researchBoard.dragShip[i].iconUse = 1;
                    } else {
                        r_researchBoard.dragShip[i].slotDisplay.GetComponent<GUITexture>().color = new Color(  0.15f, 0.15f, 0.15f, 0.15f);
                        r_researchBoard.dragShip[i].slotName.color = new Color(0.1f, 0.1f, 0.1f, 1);
                        r_researchBoard.dragShip[i].slotLevel.color = new Color(0.1f, 0.1f, 0.1f, 1);
                        r_researchBoard.dragShip[i].number = -1;
                        r_researchBoard.dragShip[i].iconUse = -1;
                    }
                } else {
                    r_researchBoard.dragShip[i].SetNullSlot(false);
                    r_researchBoard.dragShip[i].slotDisplay.GetComponent<GUITexture>().texture = nullSlot;
                    r_researchBoard.dragShip[i].slotDisplay.GetComponent<GUITexture>().color = new Color( 0.15f, 0.15f, 0.15f, 0.15f);
                    r_researchBoard.dragShip[i].number = -1;
                }
            } else {
                r_researchBoard.dragShip[i].SetNullSlot(false);
                r_researchBoard.dragShip[i].slotDisplay.SetActive(false);
            }
        }
    }


    //======= weapon info background funtion

    private void DisplayRelatedWeaponInfo(  int use, int sets ) {
        // Opens the info panel for the gun mounted on dock use at set sets. It shows the modify
        // controls instead of the buy controls, and takes bullet counts and types from the dock's
        // own mounted copy.
        if (wpInfo.modifySet.activeSelf == false) {
            wpInfo.modifySet.SetActive(true);
        }
        if (wpInfo.buySet.activeSelf == true) {
            wpInfo.buySet.SetActive(false);
        }
        wpInfo.tips.SetActive(false);
        wpInfo.dock = use;
        wpInfo.sets = sets;
        // Name, level, damage, reload and magazine come from the global gunData table by ID, while
        // infoGun holds the dock's local gun data.
        int gunId = docks[use].data.gunMounted[sets].gunData.gunID;
        wpInfo.infoGun = docks[use].data.gunMounted[sets].gunData; //display gun data from dock local data
        wpInfo.mainIcon.texture = gunIcon[LoadGunIconWithIndex(gunId)];
        wpInfo.weaponName.text				= gunData[gunId].gunName;
        wpInfo.level.text							= gunData[gunId].level.ToString();
        wpInfo.angle.text      				= ("~" + GunRange(gunId).ToString("F1") );
        wpInfo.damage.text						= gunData[gunId].damage.ToString();
        wpInfo.reload.text						= (gunData[gunId].maxReload.ToString() + "s");
        wpInfo.magazine.text					= gunData[gunId].magazine.ToString();
        // The mounted bullet counts are copied into wpInfo. WeaponInfoDisplayCostWeight later
        // compares edited counts against the dock's mounted values to price the change.
        wpInfo.bulletCount[0]		 = docks[use].data.gunMounted[sets].bullets[0];
        wpInfo.bulletCount[1]		 = docks[use].data.gunMounted[sets].bullets[1];
        wpInfo.bulletType[0]		 = docks[use].data.gunMounted[sets].bulletType[0];
        wpInfo.bulletType[1]		 = docks[use].data.gunMounted[sets].bulletType[1];
        wpInfo.typeABullet.text 			= wpInfo.bulletCount[0].ToString();
        wpInfo.typeBBullet.text 			= wpInfo.bulletCount[1].ToString();
        wpInfo.typeAIcon.texture 	 = bulletTypes[wpInfo.bulletType[0]];
        wpInfo.typeBIcon.texture 	 = bulletTypes[wpInfo.bulletType[1]];
        wpInfo.cost.color = Color.white;
        wpInfo.weight.color = Color.white;

        // The second bullet row is shown only for gunType 0.
        if (wpInfo.infoGun.gunType != 0) {
            wpInfo.typeBBulletSet.SetActive(false);
        } else {
            wpInfo.typeBBulletSet.SetActive(true);
        }

        if (blackScreen.gameObject.activeSelf == false) {
            blackScreen.gameObject.SetActive(true);
        }
        // Places the black screen 0.5 in front of the info panel on z, using the panel's local z.
        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, wpInfo.infoPanel.transform.localPosition.z - 0.5f);


        wpInfo.infoPanel.SetActive(true);

        if (modPanel.mainPanel.activeSelf == true) {
            modPanel.mainPanel.SetActive(false);
        }

        // buySet is hidden at this point, so the cost is priced as a change to the existing mount.
        WeaponInfoDisplayCostWeight();
    }

    private void DisplayRelatedWeaponInfo(Wars_GlobalGunData gunInfo, int use, int sets) {
        // Shows a candidate gun from gunInfo for dock use and set sets. If that set already has a
        // gun, the buy controls stay hidden and the tips are shown; an empty set shows the buy
        // controls.
        if (wpInfo.modifySet.activeSelf == true) {
            wpInfo.modifySet.SetActive(false);
        }
        if (docks[use].data.gunMounted[sets] != null) {
            if (wpInfo.buySet.activeSelf == true) {
                wpInfo.buySet.SetActive(false);
            }
            wpInfo.tips.SetActive(true);
        } else {
            if (wpInfo.buySet.activeSelf == false) {
                wpInfo.buySet.SetActive(true);
            }
            wpInfo.tips.SetActive(false);
        }


        wpInfo.dock = use;
        wpInfo.sets = sets;
        int gunId = gunInfo.gunID;

        wpInfo.mainIcon.texture = gunIcon[LoadGunIconWithIndex(gunId)];
        wpInfo.weaponName.text				= gunInfo.gunName;
        wpInfo.level.text						= gunInfo.level.ToString();
        wpInfo.angle.text      			= ("~" + GunRange(gunInfo.gunID).ToString ("F1") );
        wpInfo.damage.text					= gunInfo.damage.ToString();
        wpInfo.reload.text					= (gunInfo.maxReload.ToString() + "s" );
        wpInfo.magazine.text				= gunInfo.magazine.ToString();
        // Starting bullets are the default count per bind times bind. For example, a default of 5
        // with bind 4 gives 20.
        wpInfo.bulletCount[0]				 = gunInfo.defaultBulletCount[0] * gunInfo.bind;
        wpInfo.bulletCount[1]				= gunInfo.defaultBulletCount[1] * gunInfo.bind;
        wpInfo.bulletType[0]				= gunInfo.defaultBulletType[0];
        wpInfo.bulletType[1]				= gunInfo.defaultBulletType[1];

        wpInfo.typeABullet.text 			= wpInfo.bulletCount[0].ToString();
        wpInfo.typeBBullet.text 			= wpInfo.bulletCount[1].ToString();
        wpInfo.typeAIcon.texture 		= bulletTypes[wpInfo.bulletType[0]];
        wpInfo.typeBIcon.texture 		= bulletTypes[wpInfo.bulletType[1]];

        if (gunInfo.gunType != 0) {
            wpInfo.typeBBulletSet.SetActive(false);
        } else {
            wpInfo.typeBBulletSet.SetActive(true);
        }

        if (blackScreen.gameObject.activeSelf == false) {
            blackScreen.gameObject.SetActive(true);
        }
        blackScreen.transform.position = new Vector3( blackScreen.transform.position.x, blackScreen.transform.position.y, wpInfo.infoPanel.transform.localPosition.z - 0.5f); 

        // infoGun has to be assigned before WeaponInfoDisplayCostWeight, which reads its weight,
        // cost and bind.
        wpInfo.infoGun = gunInfo;
        wpInfo.infoPanel.SetActive(true);

        if (wpInfo.infoGun.gunType != 0) {
            wpInfo.typeBBulletSet.SetActive(false);
        } else {
            wpInfo.typeBBulletSet.SetActive(true);
        }
        WeaponInfoDisplayCostWeight();
    }

    //==================== other function

    private float GunRange(int gunID) {
        // Estimates horizontal range by stepping fixed physics ticks. Shells (gunType 0) and large
        // depth charges use the ballistic model; the three torpedo types use flight time times
        // shootForce times 0.58. Any other type returns 0.
        float distance = 2.0f;
        float yAdjust = 0;
        int minFly = 0;
        float velocity = 0;
        int timeStep = 0;
        int riseStepsLeft = 0;

        if (gunData[gunID].gunType == 0 || gunData[gunID].gunType == (int)GLOBALGUN_TYPE.TYPE_LARGE_DEPTH_CHARGE) {

            // minFly is the number of ticks to the apex: the vertical launch speed sin(angle) *
            // shootForce divided by the speed lost each tick, g * droppingForce * dt (g is
            // negative, hence * -1). With angle 30, force 10, g -9.81, droppingForce 1 and dt
            // 0.02, this is 5 / 0.1962, which truncates to 25.
            minFly = (int)(Mathf.Sin(gunData[gunID].maxShootAngle * Mathf.Deg2Rad) * gunData[gunID].shootForce / (Physics.gravity.y * gunData[gunID].bulletData[gunData[gunID].defaultBulletType[0]].droppingForce * Time.fixedDeltaTime * -1));//==== check minFly
            // velocity is how much the per-tick drop grows each tick (g * droppingForce * dt *
            // dt), so yAdjust grows in a straight line over time.
            velocity = Physics.gravity.y * gunData[gunID].bulletData[gunData[gunID].defaultBulletType[0]].droppingForce * Time.fixedDeltaTime * -1 * Time.fixedDeltaTime;
            riseStepsLeft = minFly;

            // yAdjust keeps growing during the rise ticks. After those, each tick takes the
            // current yAdjust off the 2.0 starting height and counts a fall tick, until the height
            // reaches zero.
            while (distance > 0) {
                yAdjust += velocity;
                riseStepsLeft--;
                if (riseStepsLeft < 0) {
                    distance -= yAdjust;
                    timeStep++;
                }
            }
            // Horizontal speed per tick is shootForce * dt * cos(angle). Range is that speed times
            // (rise ticks + an equal number of mirrored fall ticks + the extra fall ticks). In the
            // example, 0.1732 per tick over 50 ticks gives 8.66 plus the extra ticks.
            return (  minFly * 2 * gunData[gunID].shootForce * Time.fixedDeltaTime * Mathf.Cos(gunData[gunID].maxShootAngle * Mathf.Deg2Rad) + timeStep * gunData[gunID].shootForce * Time.fixedDeltaTime * Mathf.Cos(gunData[gunID].maxShootAngle * Mathf.Deg2Rad)  );
        } else if (gunData[gunID].gunType == (int)GLOBALGUN_TYPE.TYPE_SINGLE_TORPEDO || gunData[gunID].gunType == (int)GLOBALGUN_TYPE.TYPE_LARGE_SPREAD_TORPEDO || gunData[gunID].gunType == (int)GLOBALGUN_TYPE.TYPE_SMALL_SPREAD_TORPEDO) {

            return (gunData[gunID].bFlyTime * gunData[gunID].shootForce * 0.58f);
        }
        return 0;
    }

    private void WeaponInfoDisplayCostWeight() {
        int cost = 0;
        int tempDisplace;

        // Bullets count by whole binds because integer division drops the remainder: with bind 10,
        // 25 + 10 bullets make 3 binds of weightPerBind.
        int weight = wpInfo.infoGun.weight + (wpInfo.bulletCount[0] + wpInfo.bulletCount[1]) / wpInfo.infoGun.bind * wpInfo.infoGun.weightPerBind; //calculation gun weight
        // With the buy controls shown, cost is the gun's full price plus bullet binds, and the
        // displacement is the ship's current displacement plus the whole new weight.
        if (wpInfo.buySet.activeSelf == true) {
            cost = wpInfo.infoGun.cost + (  wpInfo.bulletCount[0] + wpInfo.bulletCount[1]  ) / wpInfo.infoGun.bind * wpInfo.infoGun.costPerBind; //calculation gun cost
            wpInfo.cost.text = "$" + cost.ToString();
            tempDisplace = docks[wpInfo.dock].displacement + weight;
        } else {
            // When modifying, only the change in bullets is priced. Fewer bullets give a negative
            // cost from sellPerBind, and C# division truncates toward zero, so -25 with bind 10
            // gives -2 binds. More bullets use costPerBind.
            cost = (  wpInfo.bulletCount[0] + wpInfo.bulletCount[1] - (  docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[0] + docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[1]  ) );
            if (cost < 0) {
                cost = cost / wpInfo.infoGun.bind * wpInfo.infoGun.sellPerBind;
            } else {
                cost = cost / wpInfo.infoGun.bind * wpInfo.infoGun.costPerBind;
            }
            wpInfo.cost.text = "$" + cost.ToString();
            // The new displacement swaps the mounted gun's weight, with its bullets, for the
            // edited weight.
            tempDisplace = weight - (wpInfo.infoGun.weight + ( docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[0] + docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[1]  ) / wpInfo.infoGun.bind * wpInfo.infoGun.weightPerBind) + docks[wpInfo.dock].displacement;
        }

        // displacement and totalCost are stored in wpInfo for later use.
        wpInfo.displacement = tempDisplace;
        wpInfo.totalCost = cost;
        wpInfo.weight.text = weight.ToString();

        // Cost is red when it is more than moneyN; a negative cost (a refund) is never red.
        if (moneyN < cost) {
            wpInfo.cost.color = Color.red;
        } else {
            wpInfo.cost.color = Color.white;
        }

        // Level is red when the ship is below the gun's required level, and weight is red when the
        // resulting displacement is over the hull's maxDisplace.
        if (docks[wpInfo.dock].level < wpInfo.infoGun.level) {
            wpInfo.level.color = Color.red;
        } else {
            wpInfo.level.color = Color.white;
        }

        if (tempDisplace > docks[wpInfo.dock].data.shipData.shipData[0].maxDisplace) {
            wpInfo.weight.color = Color.red;
        } else {
            wpInfo.weight.color = Color.white;
        }
    }


    //==== Function finish



    //==================== Modfication panel

    public void LoadModificationsMainData(  int use  ) {
        // An empty dock opens nothing.
        if (docks[use].ship == null) {
            return;
        }

        modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.mclick;

        modPanel.mainIcon.texture = shipIcon[shipIconLoaded.IndexOf(docks[use].shipID)];
        modPanel.className.text = docks[use].data.shipData.objectName;
        modPanel.shipLvl.text = "Lv" + docks[use].level.ToString();
        modPanel.displayShipName.text = docks[use].shipName;
        // The camouflage tab is drawn brighter only when the ship type has a non-empty camoPath.
        if (  docks[use].data.shipData.camoPath != null && docks[use].data.shipData.camoPath.Length > 0  ) {
            modPanel.camouflageTab.GetComponent<GUITexture>().color = new Color(  0.5f, 0.5f, 0.5f, 0.5f);
        } else {
            modPanel.camouflageTab.GetComponent<GUITexture>().color = new Color(  0.1f, 0.1f, 0.1f, 0.5f);
        }
        if (blackScreen.gameObject.activeSelf == false) {
            blackScreen.gameObject.SetActive(true);
        }
        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, modPanel.mainPanel.transform.localPosition.z - 0.5f); 

        modPanel.displaying = ShipModificationPanel.DISPLAYSET.Status;
        modPanel.mainPanel.SetActive(true);
        // ModUpdateShipStatus reads the dock at dockUse rather than use.
        ModUpdateShipStatus();

    }

    public void ModUpdateShipStatus() {
        // Switches the modification panel to its status tab and redraws it. It returns at once if
        // the panel is hidden.
        if (modPanel.mainPanel.activeSelf == false) { return; }
        if (modPanel.weaponTab.GetComponent<GUITexture>().texture != modPanel.statusTab.mclick) {
            modPanel.statusTab.GetComponent<GUITexture>().texture 				= modPanel.statusTab.mclick;
            modPanel.weaponTab.GetComponent<GUITexture>().texture			= modPanel.weaponTab.normal;
            modPanel.armorTab.GetComponent<GUITexture>().texture			= modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture			= modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture		= modPanel.camouflageTab.normal;
        }
        // lastPanel tracks the visible sub-panel, so the previous one is hidden before status
        // becomes current.
        if (modPanel.lastPanel != modPanel.statusPanel) {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.statusPanel;
        }
        if (modPanel.statusPanel.activeSelf == false) {
            modPanel.statusPanel.SetActive(true);
        }
        modPanel.displaying = ShipModificationPanel.DISPLAYSET.Status;
        modPanel.displaceText.text      = dialogue.sentence[96] + " : " + (  docks[dockUse].displacement.ToString() + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace.ToString() );
        modPanel.rexpRate.text          = dialogue.sentence[486] + REXPgainRate(  docks[dockUse].data, dialogue.playerShips[dockUse].camouflage  ).ToString() + "%";
        float tempExp   = 1.0f;
        // When level + 1 is outside the tonew table, the ship is treated as max level and the bar
        // is full. Otherwise the fill is exp / threshold: 1500 of 3000 gives half a bar and "50%".
        if (docks[dockUse].level + 1 >= paths.tonew.Length) {//==== max level
            tempExp = 1.0f;
        } else {
            tempExp = (float)docks[dockUse].exp / (float)paths.tonew[docks[dockUse].level + 1];
        }
        modPanel.statusLevelBar.pixelInset  = new Rect( modPanel.statusLevelBar.pixelInset.x, modPanel.statusLevelBar.pixelInset.y, modPanel.levelBarValue * tempExp, modPanel.statusLevelBar.pixelInset.height );
        modPanel.statusLevel.text           = docks[dockUse].level.ToString();
        modPanel.statusLevelUp.text         = (  tempExp * 100).ToString( "F0" ) + "% " + dialogue.sentence[109];
        // Speed has a fixed part, maxSpeed * (1 - fullLoadSpeed), plus a load part that shrinks in
        // a straight line from minDisplace to maxDisplace. With max speed 30, fullLoadSpeed 0.2,
        // displacement range 1000 to 2000 and 1500 loaded, the result is 24 + 0.5 * 6 = 27.
        float speed = docks[dockUse].data.shipData.maxSpeed * (1 - docks[dockUse].data.shipData.shipData[0].fullLoadSpeed) + (1 - (float)( docks[dockUse].displacement - docks[dockUse].data.shipData.shipData[0].minDisplace) / (float)(docks[dockUse].data.shipData.shipData[0].maxDisplace - docks[dockUse].data.shipData.shipData[0].minDisplace)) * docks[dockUse].data.shipData.maxSpeed * docks[dockUse].data.shipData.shipData[0].fullLoadSpeed;
        // Whole speeds are printed with no decimals, and others with one.
        modPanel.statusText.text            = dialogue.sentence[110] + "      " 
            + speed.ToString(speed%1 != 0 ? "F1" : "F0") 
            + "    " + dialogue.sentence[115] + "\n"+
            dialogue.sentence[111] +"  :  " + docks[dockUse].shipSunk.ToString() + "\n"+
            dialogue.sentence[112] +"  :  " + docks[dockUse].win.ToString() + "\n"+
            dialogue.sentence[113] +"  :  " + docks[dockUse].serviceTime + "\n"+
            dialogue.sentence[114] +"  :  " + docks[dockUse].buildDate + "\n";

    }

    /// <summary>
    /// Returns the REXP gain percentage: a base set by hull class and, for SS, BC and BB, by
    /// required level, plus 90 for premium ships, plus the camouflage bonus.
    /// </summary>
    private int REXPgainRate(Wars_ShipLocalValue playerShip, int camouflage) {
        int gainRate = 0;
        int camoRate = 0;
        // Camouflage numbers start at 1 and index camoREXP from 0. Any exception in the lookup,
        // such as an index past the array, leaves the bonus at 0.
        try {
            camoRate = (camouflage != 0)? playerShip.shipData.camoREXP[camouflage-1] : 0;
        } catch {
        }

        if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.DD) {
            gainRate = 10 + ((playerShip.shipData.premium)?90:0) + camoRate; 
        } else if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.CL) {
            gainRate = 9 + ((playerShip.shipData.premium)?90:0) + camoRate; 
        } else if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.CA) {
            gainRate = 8 + ((playerShip.shipData.premium)?90:0) + camoRate; 
        } else if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS) {
            // Higher required levels get lower bases. For example, a premium BB at required level
            // 30 with a camo bonus of 5 gets 6 + 90 + 5 = 101.
            if (playerShip.shipData.shipData[0].requiredLevel < 25) {
                gainRate = 10 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else if (playerShip.shipData.shipData[0].requiredLevel < 35) {
                gainRate = 9 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else {
                gainRate = 6 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            }
        } else if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.BC) {
            if (playerShip.shipData.shipData[0].requiredLevel < 40) {
                gainRate = 8 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else {
                gainRate = 5 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            }
        } else if (playerShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.BB) {
            if (playerShip.shipData.shipData[0].requiredLevel < 18) {
                gainRate = 9 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else if (playerShip.shipData.shipData[0].requiredLevel < 27) {
                gainRate = 8 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else if (playerShip.shipData.shipData[0].requiredLevel < 37) {
                gainRate = 6 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else if (playerShip.shipData.shipData[0].requiredLevel < 48) {
                gainRate = 5 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else if (playerShip.shipData.shipData[0].requiredLevel < 55) {
                gainRate = 4 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            } else {
                gainRate = 2 + ((playerShip.shipData.premium)?90:0) + camoRate; 
            }
        }
        // A hull class not listed here returns 0, with no premium or camo bonus.
        return gainRate;
    }


    /// <summary>
    /// Sets page
    /// </summary>
    public void ModUpdateMainGunSets(int page) {
        // Switches to the weapon tab and main-gun sub-tab and fills the 8 visible slots for the
        // given page. It returns early if the panel is hidden.
        if (modPanel.mainPanel.activeSelf == false) { return; }
        int nowShipUse = dockUse;
        if (modPanel.weaponTab.GetComponent<GUITexture>().texture != modPanel.weaponTab.mclick) {
            modPanel.statusTab.GetComponent<GUITexture>().texture 				= modPanel.statusTab.normal;
            modPanel.weaponTab.GetComponent<GUITexture>().texture			= modPanel.weaponTab.mclick;
            modPanel.armorTab.GetComponent<GUITexture>().texture			= modPanel.armorTab.normal;
            modPanel.upgradeTab.GetComponent<GUITexture>().texture			= modPanel.upgradeTab.normal;
            modPanel.camouflageTab.GetComponent<GUITexture>().texture		= modPanel.camouflageTab.normal;
        }
        if (modPanel.lastPanel != modPanel.weaponPanel) {
            modPanel.lastPanel.SetActive(false);
            modPanel.lastPanel = modPanel.weaponPanel;
            modPanel.weaponPanel.SetActive(true);
        }
        if (modPanel.mainGun.GetComponent<GUITexture>().texture != modPanel.mainGun.mclick) {
            modPanel.mainGun.GetComponent<GUITexture>().texture = modPanel.mainGun.mclick;
            modPanel.subGun.GetComponent<GUITexture>().texture = modPanel.subGun.normal;
            modPanel.torpGun.GetComponent<GUITexture>().texture = modPanel.torpGun.normal;
            modPanel.depthCharge.GetComponent<GUITexture>().texture = modPanel.depthCharge.normal;
        }
        modPanel.displaying = ShipModificationPanel.DISPLAYSET.WeaponMain;
        modPanel.displaceText.text = dialogue.sentence[96] + " : " + docks[dockUse].displacement.ToString() + " / " + docks[dockUse].data.shipData.shipData[0].maxDisplace.ToString();
        modPanel.weaponPage = page;
        Wars_ShipLocalValue tempShip = docks[nowShipUse].data;
        modPanel.displacement = docks[nowShipUse].displacement;
        modPanel.displaceText.text						= dialogue.sentence[96] + " : " + (  modPanel.displacement.ToString() + " / " + docks[nowShipUse].data.shipData.shipData[0].maxDisplace.ToString() );

        // Each page holds 8 slot numbers, capped at 24: page 0 covers 0 to 7 and page 2 covers 16
        // to 23. Page 3 or above gives an empty range.
        int topNumber = ((page + 1) * 8 <= 24)?( (page + 1) * 8 ): 24;
        for (int i = page * 8; i < topNumber; i++) {
            // For each main-gun number below the ship's count, the matching gun set is the main
            // set whose gunNumber equals that number. The slot keeps the set index j, and the
            // search stops at the first match.
            if (i < docks[nowShipUse].mainGuns) {
                for (int j = 0; j < tempShip.shipData.gunSets.Length; j++) {
                    if ((tempShip.shipData.gunSets[j].mainGun == true) && docks[dockUse].gunNumber[j] == i) {
                        if (slot[i - page * 8].slotDisplay.activeSelf == false) {
                            slot[i - page * 8].slotDisplay.SetActive(true);
                        }
                        slot[i - page * 8].number = j;
                        // An empty mount shows the numbered placeholder texture for its slot
                        // number.
                        if (tempShip.gunMounted[j] == null) {
                            slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = slotNumber[i];
                            slot[i - page * 8].slotName.text = string.Empty;
                        } else {
                            // Icons are loaded on demand and cached: gunIcon and gunIconLoaded are
                            // appended together, so an ID's position in one is its texture's index
                            // in the other.
                            if (!(gunIconLoaded.Contains(tempShip.gunMounted[j].gunData.gunID))) {
                                slot[i - page * 8].iconUse = gunIconLoaded.Count;
                                gunIcon.Add(Resources.Load<Texture>(tempShip.gunMounted[j].gunData.iconPath));
                                gunIconLoaded.Add(tempShip.gunMounted[j].gunData.gunID);
                            } else {
                                slot[i - page * 8].iconUse = gunIconLoaded.IndexOf(tempShip.gunMounted[j].gunData.gunID);
                            }
                            slot[i - page * 8].slotDisplay.GetComponent<GUITexture>().texture = gunIcon[ slot[i - page * 8].iconUse ];
                            slot[i - page * 8].slotName.text						= gunData[tempShip.gunMounted[j].gunData.gunID].gunName;
                        }
                        break;
                    }
                }
				
            } else {
                // Numbers at or past the ship's main-gun count get their slots cleared and hidden.
                slot[i - page * 8].SetNullSlot(true);
                slot[i - page * 8].slotDisplay.SetActive(false);
            }
        }




    }//Function finish
}//Class Finish
