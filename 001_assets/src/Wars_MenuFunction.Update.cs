/*
 * Runs the menu scene each frame. Queued gun and armor data are applied, the loading overlay fades
 * out at start, and when a scene change is requested it fades back in, lowers the music and loads
 * the target level. If the tech tree is open, or the fleet board is open with no message box over
 * it, the frame stops there. Otherwise the pulldown menu and community board slide, the dock
 * camera is steered, and mouse presses and releases are routed, including ship drag-and-drop into
 * mission slots, the research slot or another dock position. A once-per-second tick on repairTimer
 * drives pTime, repair times and the battle-room cancel delay, and OnGUI draws a name field.
 * Because of the early returns, fades and scene loads come before all later input handling.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class Wars_MenuFunction : Wars_SceneElements
{
// Update is called once per frame
    void Update()
    {
        // Each frame applies at most one buffered gun entry, walking the list round-robin with
        // gunBufferCounter. An entry is removed only when ApplyGunBuffer returns true, so entries
        // that return false stay in the list and are tried again on a later pass.
        if(gunBuffer.Count > 0)
        {
            if(ApplyGunBuffer(gunBuffer[gunBufferCounter]) == true)
            {
                // Remove deletes the first equal element, and later entries shift down one index.
                // The counter still advances afterwards, so the entry that moved into this index
                // is next reached on the following round.
                gunBuffer.Remove(gunBuffer[gunBufferCounter]);
            }
            gunBufferCounter++;
            // Wraps to zero at the end of the list. This also covers a removal that shrank the
            // list: with count 3 and counter 2, a removal leaves count 2, the counter becomes 3,
            // and it wraps to 0.
            if(gunBufferCounter >= gunBuffer.Count)
            {
                gunBufferCounter = 0;
            }
        }

        // Same round-robin as the gun buffer, using armorBufferCounter and ApplyArmorData.
        if(armorBuffer.Count > 0)
        {
            if(ApplyArmorData(armorBuffer[armorBufferCounter]) == true)
            {
                armorBuffer.Remove(armorBuffer[armorBufferCounter]);
            }
            armorBufferCounter++;
            if(armorBufferCounter >= armorBuffer.Count)
            {
                armorBufferCounter = 0;
            }
        }

        // menuStart is false while the opening overlay is still fading out. The return at the end
        // of this block keeps the rest of Update from running until that fade is over.
        if(menuStart == false)
        {
            // Alpha drops by 1 per second, so an overlay starting at alpha 1 is gone in about a
            // second. RGB stays at mid grey 0.5.
            dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, dialogue.guiTexture.color.a - Time.deltaTime * 1.0f);
            // The loading text follows the overlay's alpha but is capped at 0.5. With the overlay
            // at 0.8 the text shows 0.5, and it only begins to fade once the overlay falls below
            // 0.5.
            dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r, dialogue.loadingText[0].color.g, dialogue.loadingText[0].color.b,
                                                     dialogue.guiTexture.color.a >= 0.5f ? 0.5f : dialogue.guiTexture.color.a);
        
            // Once fully transparent, the overlay is hidden, its text is deactivated and its
            // texture is released before menuStart flips. This makes the fade-out run once per
            // scene load.
            if(dialogue.guiTexture.color.a <= 0.0f)
            {
                dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
                dialogue.guiTexture.enabled = false;
                dialogue.loadingText[0].gameObject.SetActive(false);
                // The texture is unloaded and the reference cleared before UnloadUnusedAssets
                // runs. A null texture is later read as "no load screen shown yet" by the
                // scene-change branch.
                Resources.UnloadAsset(dialogue.guiTexture.texture);
                dialogue.guiTexture.texture = null;
                Resources.UnloadUnusedAssets();

                menuStart = true;
            }                       
            return;
        }
        else
        {
            // A scene change fades the overlay back in and returns every frame, so no input is
            // handled while the load screen appears.
            if(changeScene == true)
            {
                // A null texture marks the first frame of the change. One image name is picked at
                // random from dialogue.loadScreen; the integer Random.Range excludes its upper
                // bound, so any index it returns is within the array.
                if(dialogue.guiTexture.texture == null)
                {
                    dialogue.guiTexture.enabled = true;
                    dialogue.guiTexture.texture = (Texture)Resources.Load(dialogue.loadScreen[UnityEngine.Random.Range(0, dialogue.loadScreen.Length)]);
                    dialogue.loadingText[0].gameObject.SetActive(true);
                }
                // Alpha rises by 0.2 per second; starting from 0 it reaches the 0.5 threshold
                // after about 2.5 seconds.
                dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, dialogue.guiTexture.color.a + Time.deltaTime * 0.2f);
                dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r, dialogue.loadingText[0].color.g, dialogue.loadingText[0].color.b, dialogue.guiTexture.color.a);
                // Music volume mirrors the overlay. Alpha 0 gives volume 0.5, alpha 0.2 gives 0.3,
                // and alpha 0.5 or more gives 0, so the music is silent when the level loads.
                bgm.volume = Mathf.Clamp(0.5f - dialogue.guiTexture.color.a, 0.0f, 0.5f);
                // At alpha 0.5 the switch happens: textUse[85] is shown, the ship list start is
                // reset when heading to TitleWars, the chat room may be left, network events are
                // removed, and then the level is loaded.
                if(dialogue.guiTexture.color.a >= 0.5f)
                {
                    dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 2.0f);
                    textUse[85].gameObject.SetActive(true);
                    
                    if(targetScene == "TitleWars")
                    {
                        dialogue.shipListStart = 0;
                    }
                    
                    // The chat room is left only when a network connection exists, the chat board
                    // is active and the AlwaysChat preference is 0. PlayerPrefs.GetInt returns 0
                    // for a missing key, so an unset preference also leaves the room.
                    if(Network.connections.Length > 0 && chatBoard.chatBoardActive == true && PlayerPrefs.GetInt("AlwaysChat") == 0)
                    {
                        PlayerLeaveChatRoom(chatBoard.native, dialogue.number);
                    }                    
                    // Network event handlers are removed before Application.LoadLevel is called.
                    RemoveNetworkEvent();
                    
                    Application.LoadLevel(targetScene);
                }
                return;
            }
        }
        
        // While reconnect is set, Connect is called only from stage 0. Moving connectionStage to 1
        // straight after stops the next frames from calling it again, and connectAttempted counts
        // each try. dialogue.conUse selects which of the two addresses is used.
        if(reconnect == true)
        {
            if(connectionStage == 0)
            {
                PhotonGlobal.PS.Connect(dialogue.conUse != 0 ? "203.0.113.156" : "203.0.113.157", 3478, "NFLServer");
                connectAttempted += 1;
                connectionStage = 1;
            }                
        }

        // An open tech tree, or an open fleet board with no message box showing, blocks everything
        // below: menu slides, camera, mouse handling, the per-second tick and the purchase step.
        if(techTree.activeSelf == true || (fleetBoard.fleetBoard.activeSelf == true && messBoxBg.gameObject.activeSelf == false))
        {
            return;
        }
        
        // The pulldown menu slides down at 0.8 units per second and is activated on its first
        // step. The clamp stops overshoot: at y 1.01, a 0.02-second frame gives 0.994, which snaps
        // to 1.
        if(menuDown == true)
        {
            if(pulldownMenu.position.y > 1.0f)
            {
                if(pulldownMenu.gameObject.activeSelf == false)
                {
                    pulldownMenu.gameObject.SetActive(true);
                }
                pulldownMenu.position = new Vector3(pulldownMenu.position.x, pulldownMenu.position.y - 0.8f * Time.deltaTime, pulldownMenu.position.z);
                if(pulldownMenu.position.y < 1.0f)
                {
                    pulldownMenu.position = new Vector3(pulldownMenu.position.x, 1.0f, pulldownMenu.position.z);
                }
            }            
        }
        // Sliding back up stops at pulldownValue. The menu is deactivated only on arrival, so it
        // stays visible for the whole slide.
        if(menuDown == false)
        {
            if(pulldownMenu.position.y < pulldownValue)
            {
                pulldownMenu.position = new Vector3(pulldownMenu.position.x, pulldownMenu.position.y + 0.8f * Time.deltaTime, pulldownMenu.position.z);
                if(pulldownMenu.position.y >= pulldownValue)
                {
                    if(pulldownMenu.gameObject.activeSelf == true)
                    {
                        pulldownMenu.gameObject.SetActive(false); 
                    }                                                
                    pulldownMenu.position = new Vector3(pulldownMenu.position.x, pulldownValue, pulldownMenu.position.z);
                }
            }            
        }

        // The community board slides left at 1.5 units per second toward communityMove. If its
        // texture object is still inactive on the first frame of movement, it is activated and its
        // texture is loaded for dialogue.language.
        if(useCommunity == true)
        {
            if(community.mainBoard.position.x > communityMove)
            {
                if(community.boardTexture.gameObject.activeSelf == false)
                {
                    community.boardTexture.gameObject.SetActive(true);
                    community.boardTexture.LoadTexture(dialogue.language);
                }
                community.mainBoard.position = new Vector3(community.mainBoard.position.x - 1.5f * Time.deltaTime, community.mainBoard.position.y, community.mainBoard.position.z);
                if(community.mainBoard.position.x < communityMove)
                {
                    community.mainBoard.position = new Vector3(communityMove, community.mainBoard.position.y, community.mainBoard.position.z);
                }
            }
        }
        // Sliding right stops at x 1. On arrival the board texture is deactivated and unloaded,
        // matching the load done when the board slid in.
        if(useCommunity == false)
        {
            if(community.mainBoard.position.x < 1.0f)
            {
                community.mainBoard.position = new Vector3(community.mainBoard.position.x + 1.5f * Time.deltaTime, community.mainBoard.position.y, community.mainBoard.position.z);
                if(community.mainBoard.position.x > 1.0f)
                {
                    community.mainBoard.position = new Vector3(1.0f, community.mainBoard.position.y, community.mainBoard.position.z);
                    if(community.boardTexture.gameObject.activeSelf == true)
                    {
                        community.boardTexture.gameObject.SetActive(false);
                        community.boardTexture.UnloadTexture();
                    }                    
                }
            }
        }
        
        //UPDATEPOSITION    
        if(dockUse != -1)
        {
            // With a dock selected, the camera moves toward dockPos[1] at a speed that grows with
            // horizontal distance. At 2 units away it moves (2 × 5 + 1) = 11 units per second,
            // slowing to 1 per second near the target.
            camPos = dockPos[1].position;
            float disPos = Vector2.Distance(new Vector2(camPos.x, camPos.z), new Vector2(camTrans.position.x, camTrans.position.z));
            camTrans.position = Vector3.MoveTowards(camTrans.position, camPos, (disPos * 5.0f + 1.0f) * Time.deltaTime);
            // While button 0 is held and no element was pressed (lastClick[0] is null), horizontal
            // mouse movement since lastPos[0] turns the camera by 0.5 degrees per pixel. Pitch and
            // roll are forced to 0.
            if(mouseHold[0] == true)
            {
                if(lastPos[0].x != Input.mousePosition.x && lastClick[0] == null)
                {
                    camTrans.eulerAngles = new Vector3(0.0f, camTrans.eulerAngles.y + (Input.mousePosition.x - lastPos[0].x) * 0.5f, 0.0f);
                }                
            }
        }
        
        //CHECKMOUSEOVER
        MousePositionCheck(0, Input.mousePosition);
        // Hover state is refreshed every frame before press and release are handled, so those
        // checks see the current hover.
        if (Input.GetMouseButtonDown(0))
        {
            MouseDownCheck(0);
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                // A release while the drag icon is shown ends a drag. Where it lands depends on
                // the open panel: the mission panel, the research board, or else the dock ship
                // list.
                if(upBoard.upgradeDrag.gameObject.activeSelf == true)
                {                                        
                    if(mission.mainPanel.activeSelf == true)
                    {
                        bool shipHit = false;
                        // Each mission slot is tested against the cursor, and the first slot under
                        // it ends the loop.
                        for(int i = 0; i < mission.selectShip.Length; i++)
                        {
                            if(mission.selectShip[i].slotDisplay.GetComponent<Wars_MenuButtons>().CheckMouseOver(Input.mousePosition))
                            {                                
                                // A dragID under 5 means the drag started in the ship selection
                                // list. Values of 5 and up come from the mission slots themselves,
                                // with the slot index being dragID minus 5.
                                if(upBoard.dragID < 5)
                                {
                                    bool hasWeapon = false;
                                    // A ship qualifies only if at least one mounted gun is
                                    // non-null and its bullets[0] plus bullets[1] is above zero.
                                    for(int j = 0; j < docks[mission.shipSelectList[upBoard.dragID].number].data.gunMounted.Length; j++)
                                    {
                                        if(docks[mission.shipSelectList[upBoard.dragID].number].data.gunMounted[j] != null && docks[mission.shipSelectList[upBoard.dragID].number].data.gunMounted[j].bullets[0] + docks[mission.shipSelectList[upBoard.dragID].number].data.gunMounted[j].bullets[1] > 0)
                                        {
                                            hasWeapon = true;
                                            break;
                                        }                                    
                                    }
                                    // With no qualifying gun, or with any nonzero repairTime, a
                                    // message box is shown and the mission slots are left
                                    // unchanged.
                                    if(hasWeapon == false)
                                    {
                                        ShowMessageBox(32, 2, true);   
                                    }
                                    else
                                    {
                                        if(docks[mission.shipSelectList[upBoard.dragID].number].repairTime > 0)
                                        {
                                            ShowMessageBox(150, 2, true);
                                        }
                                        else
                                        {                                            
                                            // Replacing a filled slot first subtracts the old
                                            // ship's displacement, so currentDis stays the total
                                            // of the selected ships. For example, 300 with an old
                                            // ship of 120 and a new one of 150 becomes 330.
                                            if(mission.selected[i] != -1)
                                            {
                                                mission.currentDis -= docks[mission.selected[i]].displacement;
                                            }
                                            mission.selected[i] = mission.shipSelectList[upBoard.dragID].number;
                                            mission.currentDis += docks[mission.shipSelectList[upBoard.dragID].number].displacement;

                                            // The dragged ship fills slot 0 or slot 1. The other
                                            // slot's values are read back from its display texts:
                                            // the label and two spaces are stripped, and "Lv " is
                                            // removed to parse the level, with an empty level text
                                            // counting as 0.
                                            if(i == 0)
                                            {
                                                DisplayMissionBoard(mission.nation, mission.missNum, dialogue.playerName, docks[mission.shipSelectList[upBoard.dragID].number].shipName, docks[mission.shipSelectList[upBoard.dragID].number].shipID, docks[mission.shipSelectList[upBoard.dragID].number].level,
                                                                                                                mission.selectShip[1].slotName.text, mission.escortShip.text.Replace(dialogue.sentence[82] + "  ", string.Empty), mission.selectShip[1].number, mission.selectShip[1].slotLevel.text != string.Empty ? int.Parse(mission.selectShip[1].slotLevel.text.Replace("Lv ", string.Empty)) : 0, mission.currentDis);
                                            }
                                            else
                                            {
                                                DisplayMissionBoard(mission.nation, mission.missNum, mission.selectShip[0].slotName.text, mission.flagShip.text.Replace(dialogue.sentence[81] + "  ", string.Empty), mission.selectShip[0].number, mission.selectShip[0].slotLevel.text != string.Empty ? int.Parse(mission.selectShip[0].slotLevel.text.Replace("Lv ", string.Empty)) : 0,
                                                                                                                dialogue.playerName, docks[mission.shipSelectList[upBoard.dragID].number].shipName, docks[mission.shipSelectList[upBoard.dragID].number].shipID, docks[mission.shipSelectList[upBoard.dragID].number].level, mission.currentDis);
                                            }
                                        }
                                    }
                                }

                                // The hit is recorded even when a message box rejected the drop,
                                // so a failed drop onto a slot does not also clear a slot in the
                                // branch below.
                                shipHit = true;                               
                                break;
                            }
                        }
                        // Dragging a slot's own ship (dragID 5 or above) anywhere outside the
                        // slots removes it. Its displacement is subtracted, the slot is set to -1,
                        // and the board is redrawn with that side empty.
                        if(shipHit == false)
                        {
                            if(upBoard.dragID > 4)
                            {
                                int selectedSlot = upBoard.dragID - 5;
                                mission.currentDis -= docks[mission.selected[selectedSlot]].displacement;
                                mission.selected[selectedSlot] = -1;
                                if(selectedSlot == 0)
                                {
                                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, 0,
                                                                                                            mission.selectShip[1].slotName.text, mission.escortShip.text.Replace(dialogue.sentence[82] + "  ", string.Empty), mission.selectShip[1].number, mission.selectShip[1].slotLevel.text != string.Empty ? int.Parse(mission.selectShip[1].slotLevel.text.Replace("Lv ", string.Empty)) : 0, mission.currentDis);
                                }
                                else
                                {
                                    DisplayMissionBoard(mission.nation, mission.missNum, mission.selectShip[0].slotName.text, mission.flagShip.text.Replace(dialogue.sentence[81] + "  ", string.Empty), mission.selectShip[0].number, mission.selectShip[0].slotLevel.text != string.Empty ? int.Parse(mission.selectShip[0].slotLevel.text.Replace("Lv ", string.Empty)) : 0,
                                                                                                            string.Empty, string.Empty, -1, 0, mission.currentDis);
                                }
                            }
                        }
                        // The drag icon is hidden and dragID is reset to -1 whatever the outcome,
                        // so the next release is not read as a drag.
                        upBoard.upgradeDrag.gameObject.SetActive(false);
                        upBoard.dragID = -1;
                    }
                    else
                    {
                        if(r_researchBoard.mainBoard.gameObject.activeSelf == true)
                        {
                            // Dropping a list ship onto the research slot puts it there. Its list
                            // entry is dimmed, and the previously chosen ship's entry, found at
                            // i_dockUse minus i_startWith, gets its normal colours back.
                            if(upBoard.dragID < 5)
                            {
                                if(r_researchBoard.researchShip.slotDisplay.GetComponent<Wars_MenuButtons>().CheckMouseOver(Input.mousePosition))
                                {
                                    r_researchBoard.dragShip[upBoard.dragID].slotDisplay.GetComponent<GUITexture>().color = new Color(0.15f, 0.15f, 0.15f, 0.15f);
                                    r_researchBoard.dragShip[upBoard.dragID].slotName.color = new Color(0.1f, 0.1f, 0.1f, 1.0f);
                                    r_researchBoard.dragShip[upBoard.dragID].slotLevel.color = new Color(0.1f, 0.1f, 0.1f, 1.0f);
                                    r_researchBoard.researchShip.slotDisplay.GetComponent<GUITexture>().texture = r_researchBoard.dragShip[upBoard.dragID].slotDisplay.GetComponent<GUITexture>().texture;
                                    r_researchBoard.researchShip.slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                                    r_researchBoard.researchShip.slotName.text = docks[r_researchBoard.dragShip[upBoard.dragID].number].shipName;
                                    r_researchBoard.researchShip.slotName.color = Color.white;
                                    r_researchBoard.researchShip.slotLevel.text = "Lv " + docks[r_researchBoard.dragShip[upBoard.dragID].number].level;
                                    r_researchBoard.researchShip.slotLevel.color = Color.red;

                                    if(r_researchBoard.i_dockUse != -1)
                                    {
                                        r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                                        r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotName.color = Color.white;
                                        r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotLevel.color = Color.red;
                                    }

                                    r_researchBoard.i_dockUse = r_researchBoard.dragShip[upBoard.dragID].number;
                                    r_researchBoard.i_level = docks[r_researchBoard.dragShip[upBoard.dragID].number].level;
                                    r_researchBoard.t_level.text = "Lv " + docks[r_researchBoard.dragShip[upBoard.dragID].number].level;

                                    // Bar width is exp divided by the exp needed for the next
                                    // level, times f_barWidth. For example, exp 50,
                                    // paths.tonew[level + 1] of 200 and a width of 300 give 75
                                    // pixels.
                                    r_researchBoard.t_bar.pixelInset = new Rect(r_researchBoard.t_bar.pixelInset.x, r_researchBoard.t_bar.pixelInset.y, 
                                                                                (float)docks[r_researchBoard.i_dockUse].exp / (float)paths.tonew[r_researchBoard.i_level + 1] * r_researchBoard.f_barWidth, 
                                                                                r_researchBoard.t_bar.pixelInset.height);
                                    // Choosing a new ship resets the REXP to spend and the cost to
                                    // 0, and shows the nation's REXP total.
                                    r_researchBoard.i_useREXP = 0;
                                    r_researchBoard.t_rexp.text = rEXP.nationREXP[r_researchBoard.i_useNation].ToString();
                                    r_researchBoard.t_cost.text = "0";


                                }
                            }
                            else if(upBoard.dragID == 5)
                            {
                                // dragID 5 here is the research slot itself. Releasing it outside
                                // the slot empties the slot, restores its list entry's colours,
                                // and resets the level, bar, REXP and cost.
                                if(r_researchBoard.researchShip.slotDisplay.GetComponent<Wars_MenuButtons>().CheckMouseOver(Input.mousePosition) == false)
                                {
                                    r_researchBoard.researchShip.slotDisplay.GetComponent<GUITexture>().texture = null;
                                    r_researchBoard.researchShip.slotName.text = String.Empty;
                                    r_researchBoard.researchShip.slotLevel.text = String.Empty;

                                    r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                                    r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotName.color = Color.white;
                                    r_researchBoard.dragShip[r_researchBoard.i_dockUse - r_researchBoard.i_startWith].slotLevel.color = Color.red;

                                    r_researchBoard.i_dockUse = -1;
                                    r_researchBoard.i_level = 0;
                                    r_researchBoard.t_level.text = String.Empty;
                                    r_researchBoard.t_bar.pixelInset = new Rect(r_researchBoard.t_bar.pixelInset.x, r_researchBoard.t_bar.pixelInset.y,
                                                                                0.0f, r_researchBoard.t_bar.pixelInset.height);
                                    r_researchBoard.i_useREXP = 0;
                                    r_researchBoard.t_rexp.text = rEXP.nationREXP[r_researchBoard.i_useNation].ToString();
                                    r_researchBoard.t_cost.text = "0";
                                }
                            }
                            // Whatever happened on the research board, the drag ends here.
                            upBoard.upgradeDrag.gameObject.SetActive(false);
                            upBoard.dragID = -1;
                        }
                        else
                        {
                            // In the dock list, releasing over the entry the drag started from
                            // counts as an ordinary click. Releasing over a different entry hides
                            // headerSelect, shows message box 429 and sends a request to swap the
                            // two docks' positions.
                            for(int i = 0; i < shipList.Length; i++)
                            {
                                if(shipList[i].slotDisplay.GetComponent<Wars_MenuButtons>().CheckMouseOver(Input.mousePosition))
                                {
                                    if(upBoard.dragID == i)
                                    {            
                                        MouseUpAsButtonCheck(0);
                                    }
                                    else
                                    {
                                        if(headerSelect.activeSelf == true)
                                        {
                                            headerSelect.SetActive(false);
                                        }
                                        ShowMessageBox(429, 1, true);
                                        
                                        PlayerDockPosChangeRequest(shipList[upBoard.dragID].number, shipList[i].number, dialogue.number);
                                    }
                                }
                            }
                            upBoard.upgradeDrag.gameObject.SetActive(false);
                            upBoard.dragID = -1;
                        }
                    }
                }
                else
                {
                    // With no drag active, a release is handled as a button click.
                    MouseUpAsButtonCheck(0);
                }                
            }
        }

        // Once the modification panel shows something other than Upgrade, the extra ship icons are
        // unloaded and the flag is cleared, so this runs once per switch.
        if(extraIcon == true)
        {
            if(modPanel.displaying != ShipModificationPanel.DISPLAYSET.Upgrade)
            {
                UnloadUnusedShipIcon();
                extraIcon = false;
            }            
        }

        // The drag icon follows the mouse in 0-to-1 screen coordinates, offset by mouseShift.
        // Mouse x 480 on a 960-pixel-wide screen gives 0.5 plus the shift.
        if(upBoard.upgradeDrag.gameObject.activeSelf == true)
        {            
            upBoard.upgradeDrag.transform.position = new Vector3(Input.mousePosition.x / Screen.width + upBoard.mouseShift.x, Input.mousePosition.y / Screen.height + upBoard.mouseShift.y, 
                                                                 upBoard.upgradeDrag.transform.position.z);
        }

        // The waiting room counts roomTimer down in seconds, shown with no decimals. The countdown
        // text appears only while totalPlayer is above 0, and sentence 99 is shown once the timer
        // reaches zero or below.
        if(battleWaiting.mainPanel.activeSelf == true)
        {                                     
            if(battleWaiting.roomTimer > 0.0f)
            {
                battleWaiting.roomTimer -= Time.deltaTime;                                
                if(battleWaiting.totalPlayer > 0)
                {
                    battleWaiting.timerText.text = dialogue.sentence[94] + battleWaiting.roomTimer.ToString("F0") + dialogue.sentence[95];
                }
                else
                {
                    battleWaiting.timerText.text = String.Empty;
                }                    
            }
            else
            {
                battleWaiting.timerText.text = dialogue.sentence[99];
            }                
        }
        //PRESENCECHECK
        repairTimer += Time.deltaTime;
        // repairTimer also drives a pulse: the alpha of bgTexture 9 and 12 rises from 0 to 0.5
        // over each second, then drops back when the timer resets.
        if(bgTexture[9].gameObject.activeSelf == true)
        {
            bgTexture[9].GetComponent<GUITexture>().color = new Color(bgTexture[9].GetComponent<GUITexture>().color.r, bgTexture[9].GetComponent<GUITexture>().color.g,
                                                                     bgTexture[9].GetComponent<GUITexture>().color.b, repairTimer * 0.5f);
        }
        if(bgTexture[12].gameObject.activeSelf == true)
        {
            bgTexture[12].GetComponent<GUITexture>().color = new Color(bgTexture[12].GetComponent<GUITexture>().color.r, bgTexture[12].GetComponent<GUITexture>().color.g,
                                                                     bgTexture[12].GetComponent<GUITexture>().color.b, repairTimer * 0.5f);
        }

        // The block below runs about once per second, when repairTimer reaches 1.
        if(repairTimer >= 1.0f)
        {
            // pTime counts down one per tick and its text is updated. When it reaches 0, the bar
            // texture is released and unloaded, the bar is hidden, and AdMobManager.instance.show
            // is called.
            if(pTime > 0)
            {
                pTime--;   
                pText.text = GetTimeFromTimeStamp(pTime);
                
                if(pTime <= 0)
                {
                    // The texture is held in temp so it can be unloaded after the GUITexture and
                    // pBar.normal no longer refer to it.
                    Texture temp = pBar.GetComponent<GUITexture>().texture;
                    pBar.GetComponent<GUITexture>().texture = null;
                    pBar.normal = null;
                    Resources.UnloadAsset(temp);
                    pBar.gameObject.SetActive(false);
                    
                    AdMobManager.instance.show();
                }
            }
            // While rewards are pending, the reward board is loaded once, if it is not loaded
            // already.
            if(dialogue.reward.Count > 0)
            {                
                if(rewardBoard == null)
                {
                    LoadRewardBoard();
                }                
            }
            // Positive repair times count down and negative ones count up, one per tick, both
            // stopping at 0.
            for(int i = 0; i < docks.Length; i++)
            {
                if(docks[i].repairTime > 0)
                {
                    docks[i].repairTime--;
                    if(docks[i].repairTime <= 0)
                    {
                        docks[i].repairTime = 0;
                    }

                    // For the selected dock, reaching 1 (or -1 in the branch below) lowers
                    // repairCounter by one. PlayerDockRepairFinish is sent only when the counter
                    // reaches 0, after which the counter goes back to 5.
                    if(docks[i].repairTime == 1 && i == dockUse)
                    {
                        docks[i].repairCounter -= 1;
                        if(docks[i].repairCounter == 0)
                        {
                            docks[i].repairCounter = 5;
                            PlayerDockRepairFinish(i, dialogue.number);
                        }                        
                    }
                }
                else if(docks[i].repairTime < 0)
                {
                    docks[i].repairTime++;
                    if(docks[i].repairTime >= 0)
                    {
                        docks[i].repairTime = 0;
                    }
                    if(docks[i].repairTime == -1 && i == dockUse)
                    {
                        docks[i].repairCounter -= 1;
                        if(docks[i].repairCounter == 0)
                        {
                            docks[i].repairCounter = 5;
                            PlayerDockRepairFinish(i, dialogue.number);
                        }                        
                    } 
                }                
            }
            // The reset drops any extra time past 1 second, so a tick at 1.03 starts the next
            // second from 0, not 0.03.
            repairTimer = 0.0f;
            // The repair time display is refreshed each tick only while the repair panel is open
            // and the selected dock's time is nonzero.
            if(repairPanel.mainPanel.activeSelf == true && dockUse != -1 && docks[dockUse].repairTime != 0)
            {
                DisplayRepairTime();
            }
            // The first dockOwned docks are searched for any ship. bgTexture[9] is hidden as soon
            // as one ship is found, and shown when none is.
            bool dockActive = false;
            for(int i = 0; i < dockOwned; i++)
            {
                if(docks[i].ship != null)
                {
                    dockActive = true;
                    if(bgTexture[9].gameObject.activeSelf == true)
                    {
                        bgTexture[9].gameObject.SetActive(false);
                    }
                    break;
                }
            }
            if(dockActive == false)
            {
                bgTexture[9].gameObject.SetActive(true);
            }

            // cancelTimer counts ticks spent with the waiting room open, up to 120.
            // clickButton[104] is shown when it reaches 120, about two minutes in.
            if(battleWaiting.mainPanel.activeSelf == true)
            {
                if(cancelTimer < 120)
                {
                    cancelTimer += 1;
                    if(cancelTimer >= 120)
                    {
                        clickButton[104].gameObject.SetActive(true);
                    }
                }
            }
        }

        // While the armor timer is active, every 0.1 seconds the first button in the order 58 to
        // 65, then 153, then 154, whose texture equals its mclick texture repeats its action. Only
        // one action runs per step, so holding a button repeats it about ten times a second.
        if(activeArmorTimer == true)
        {
            addArmorTimer += Time.deltaTime;
            if(addArmorTimer >= 0.1)
            {
                addArmorTimer = 0.0f;
                if(clickButton[58].GetComponent<GUITexture>().texture == clickButton[58].mclick)
                {
                    SetArmorValue(false);
                }
                else
                {
                    if(clickButton[59].GetComponent<GUITexture>().texture == clickButton[59].mclick)
                    {
                        SetArmorValue(true);
                    }
                    else
                    {
                        if(clickButton[60].GetComponent<GUITexture>().texture == clickButton[60].mclick)
                        {
                            SetArmorValue(false, 0);
                        }
                        else
                        {
                            if(clickButton[61].GetComponent<GUITexture>().texture == clickButton[61].mclick)
                            {
                                SetArmorValue(false, 1);
                            }
                            else
                            {
                                if(clickButton[62].GetComponent<GUITexture>().texture == clickButton[62].mclick)
                                {
                                    SetArmorValue(false, 2);
                                }
                                else
                                {
                                    if(clickButton[63].GetComponent<GUITexture>().texture == clickButton[63].mclick)
                                    {
                                        SetArmorValue(true, 0);
                                    }
                                    else
                                    {
                                        if(clickButton[64].GetComponent<GUITexture>().texture == clickButton[64].mclick)
                                        {
                                            SetArmorValue(true, 1);
                                        }
                                        else
                                        {
                                            if(clickButton[65].GetComponent<GUITexture>().texture == clickButton[65].mclick)
                                            {
                                                SetArmorValue(true, 2);
                                            }
                                            else
                                            {
                                                if(clickButton[153].GetComponent<GUITexture>().texture == clickButton[153].mclick)
                                                {
                                                    ResearchShip(false);
                                                }
                                                else
                                                {
                                                    if(clickButton[154].GetComponent<GUITexture>().texture == clickButton[154].mclick)
                                                    {
                                                        ResearchShip(true);
                                                    }                                                    
                                                }                                                
                                            }                                            
                                        }                                        
                                    }                                    
                                }                                
                            }                            
                        }                        
                    }
                }                
            }            
        }

        // With purchasing allowed and message 130 first in messageBuffer, a non-empty json is sent
        // once as a buy request, with the shop and black screen hidden. It is then kept in
        // lastJson and cleared.
        if(canPurchase == true && messageBuffer[0].message == 130)
        {
            if(json != String.Empty)
            {
                shop.mainPanel.SetActive(false);
                blackScreen.gameObject.SetActive(false);
                PlayerRequestBuy(shop.shopLevel, shop.shopClick, json, Wars_Values.platform, dialogue.number);
                lastJson = json;
                json = String.Empty;
                jsonTime = 0.0f;
            }
            else
            {
                // If json stays empty for 10 seconds, lastJson is copied back. When lastJson is
                // non-empty, the request is sent again on the next frame and jsonTime is reset
                // there.
                jsonTime += Time.deltaTime;
                if(jsonTime >= 10.0f)
                {
                    json = lastJson;
                }
            }
        }        
    }

    /// <summary>
    /// Draws the name field only after the opening fade and while naming is set. GUI.TextField
    /// returns the edited text, capped at 15 characters, so it has to be assigned back on every
    /// call for typing to stick.
    /// </summary>
    void OnGUI()
    {
        if(menuStart == false)
        {
            return;
        }
        if(naming == false)
        {
            return;
        }
        GUI.skin = menuGUI;
        nameEntered1 = GUI.TextField(usernameField, nameEntered1, 15);        
    }
}
