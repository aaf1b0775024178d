/*
 * Routes a primary-mouse click on a numbered menu button to the ship modification, armor, weapon,
 * upgrade, mission and research handlers, then closes the header selector and the dropdown menu.
 * The method returns early, skipping the closing steps too, while the menu hasn't started, a
 * purchase is pending, or mouseID isn't 0. For type 3 it also returns while the settings or fleet
 * board is open. Buttons come in ID blocks, and each button's offset from its block's first ID
 * indexes the matching slot array.
 */
using UnityEngine;

public partial class Wars_MenuFunction : Wars_SceneElements {

	public override void MouseButtonClick (int mouseID, int type, int button){
		if(!menuStart){return;}
		if(canPurchase){return;}
		if(mouseID != 0){return;}

		if(type == 3){



			if(settingBoard.useSetting){return;}

			if(fleetBoard.fleetBoardActive){return;}

			// While the battle waiting panel is shown, no type-3 button does anything here, but
			// the closing steps below still run.
			if(battleWaiting.mainPanel.activeSelf){

			//Ship modification screen
			// LOCATE BUTTON AFFECTS ALL TABS

			}else if(button >= 58 && button <= 65){
				// The armor timer restarts from zero before each armor change. Buttons 60–62 and
				// 63–65 also pass an index of 0–2, so 64 calls SetArmorValue(true, 1).
				activeArmorTimer = true;
				addArmorTimer = 0;
				if(button == 59){SetArmorValue(true);
				}else if(button == 58){SetArmorValue(false);
				}else if(button >= 60 && button <= 62){SetArmorValue(false, button - 60);
				}else if(button >= 63 && button <= 65){SetArmorValue(true, button - 63);
				}
			// DOCKING AREA
			}else if(button >= 0 && button <= 7){
				// A mount that already holds a gun shows that gun's info, and an empty mount opens
				// the weapon list for it.
				if(docks[dockUse].data.gunMounted[slot[button].number] != null){DisplayRelatedWeaponInfo(dockUse, slot[button].number);}else{ListWeaponSelection(dockUse, slot[button].number);}
					
			// Weapon SELECTION
			}else if(button >= 8 && button <= 15){
				wpSelector.wpSelectBox.SetActive(false);
				if(modPanel.mainPanel.activeSelf){modPanel.mainPanel.SetActive(false);}
				// The listed-gun index is the row plus eight per page, so button 10 on page 2
				// gives 2 + 16 = 18.
				DisplayRelatedWeaponInfo(wpSelector.listedGun[(button - 8) + (wpSelector.wpSelectPage * 8)], wpSelector.use, wpSelector.sets);
			// SHIP LIST SELECTION
			}else if(button >= 22 && button <= 26){
				// Docks are offset by shipListStart, so the visible rows scroll, and only occupied
				// docks start a drag.
				if(docks[dialogue.shipListStart + (button - 22)].ship != null){
					upBoard.dragID = (button - 22);
					SetUpgradeDragActive(shipList[upBoard.dragID].slotDisplay.GetComponent<GUITexture>());
				}
			// MODIFICATION PANEL START
			}else if(button >= 35 && button <= 39){
				if(button == 35){
					ModUpdateShipStatus();
				}else if(button == 36){
					// Button 36 does nothing if a weapon view is already shown.
					if(modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponMain || modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponSub || modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponTorp){
					}else{
						ModUpdateMainGunSets(0);
						modPanel.costText.text = "0";
					}
				}else if(button == 37){
					if(modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck || modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorBelt){
					}else{
						// Advanced mode is used unless all three deck values match and all three
						// belt values match.
						if(docks[dockUse].data.deckArmor[0] == docks[dockUse].data.deckArmor[1] && docks[dockUse].data.deckArmor[0] == docks[dockUse].data.deckArmor[2] && docks[dockUse].data.beltArmor[0] == docks[dockUse].data.beltArmor[1] && docks[dockUse].data.beltArmor[0] == docks[dockUse].data.beltArmor[2]){
							modPanel.advanced = false;
						}else{
							modPanel.advanced = true;
						}

						ModDisplayArmorPanel(true);
						modPanel.costText.text = "0";
					}
				}else if(button == 38){
					if(modPanel.displaying == ShipModificationPanel.DISPLAYSET.Upgrade){
					}else{
						ModListShipUpgrades();
					}
				}
			// MODIFICATION PANEL WEAPON SETTINGS
			}else if(button >= 40 && button <= 43 || button == 105 || button == 149){
				if(button == 40){
					ModUpdateMainGunSets(0);
				}else if(button == 41){
					ModUpdateSubGunSets(0);
				}else if(button == 105){
					ModUpdateTorpGunSets(0);
				}else if(button == 149){
					ModUpdateDepthChargeSets(0);
				}
			// MODIFICATION PANEL FINISH
			}else if(button >= 56 && button <= 57){
				// Both finish buttons reset the armor data. Button 56 then calls
				// ModDisplayArmorPanel(true) and 57 calls it with false.
				if(button == 56){
					ArmorDataReset();
					ModDisplayArmorPanel(true);
				}else{
					ArmorDataReset();
					ModDisplayArmorPanel(false);
				}
			// UPGRADE
			}else if(button >= 76 && button <= 83){
				// Slot number -1 marks an empty upgrade slot.
				if(upgradeSlot[(button - 76)].number != -1){
					ModShowUpgradeBoard((button - 76));
				}
			// MISSION SELECT
			}else if(button >= 117 && button <= 123){
				if(button < 122){
					if(mission.shipSelectList[button - 117].number != -1){
						upBoard.dragID = (button - 117);
						SetUpgradeDragActive(mission.shipSelectList[upBoard.dragID].slotDisplay.GetComponent<GUITexture>());
					}
				}else{
					if(mission.selected[(button - 122)] != -1){
						// The drag ID keeps the 117-based offset (5 or 6), while the slot is
						// indexed from 122.
						upBoard.dragID = (button - 117);
						SetUpgradeDragActive(mission.selectShip[button - 122].slotDisplay.GetComponent<GUITexture>());
					}
				}
			// RESEARCH 
			}else if(button >= 156 && button <= 160){
				// The ship already in the research dock cannot be dragged again.
				if(r_researchBoard.dragShip[(button - 156)].number != -1 && r_researchBoard.dragShip[(button - 156)].number != r_researchBoard.i_dockUse){
					upBoard.dragID = (button - 156);
					SetUpgradeDragActive(r_researchBoard.dragShip[upBoard.dragID].slotDisplay.GetComponent<GUITexture>());
				}
			}else if(button == 155){
				if(r_researchBoard.i_dockUse != -1){
					// Drag ID 5 lies past the drag-ship slots 0–4 and stands for the research
					// ship.
					upBoard.dragID = 5;
					SetUpgradeDragActive(r_researchBoard.researchShip.slotDisplay.GetComponent<GUITexture>());
				}
			}else if(button == 153){
				activeArmorTimer = true;
				addArmorTimer = 0;
				ResearchShip(false);
			}else if(button == 154){
				activeArmorTimer = true;
				addArmorTimer = 0;
				ResearchShip(true);
			}
		}


		// This runs for every click type, closing the header for buttons outside 22–33 and for 27
		// and 28.
		if((button < 22 || button > 33 || button == 27 || button == 28)){
			if(headerSelect.activeSelf){
				headerSelect.SetActive(false);
			}
		}
		// Every button except 139–142 and 66 closes the dropdown menu.
		if(button < 139 || button > 142){
			if(button != 66){
				menuDown = false;
			}
		}
		
	
		
	}
	
}
