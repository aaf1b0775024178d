/*
 * Handles a released click in the ship menu scene by routing it on the click `type` and `button`
 * index. Clicks of type 3 come from on-screen buttons. Many of them open a numbered prompt with
 * ShowMessageBox, and some change panels, the camera or the displayed ship directly. Clicks of
 * type 1 act on the prompt at messageBuffer[0]: they check its message number and then clear the
 * prompt, chain to another prompt, or send a Player… request with dialogue.number. Text typed into
 * a prompt arrives in nameEntered1 while `naming` is true, and each branch that consumes it clears
 * both. The selected dock in dockUse, the squad and fleet state in dialogue, and the panel objects
 * are fields shared with the rest of the partial class, so the order in which these branches run
 * matters.
 */
using UnityEngine;
using System;

public partial class Wars_MenuFunction : Wars_SceneElements
{
    /// <summary>
    /// Entry point for a completed click; only clicks with mouseID 0 reach the branches. Type 1
    /// clicks use the message number of the top prompt, with button 0 taking a different path from
    /// every other button, and type 3 clicks use the button index. Any other type skips straight to
    /// the armor timer reset at the end. Branches that return early skip that reset too.
    /// </summary>
    public override void MouseButtonUpAsButton(int mouseID, int type, int button)
    {
        // Every click is ignored until menuStart is set, and while canPurchase is true.
        // canPurchase is raised when a stored purchase is resent from message 374 or button 186,
        // so all menu input stays blocked until other code clears it.
        if (!menuStart)
            return;
        if (mouseID != 0)
            return;
        if (canPurchase)
            return;
        if (type == 1)
        {
            if (button == 0)
            {
                // Confirming prompt 46, which button 142 opens, leaves the menu for the TitleWars
                // scene. The dialogue task, squad and scene pass data are cleared, and the server
                // connection is closed under dialogue.number before prompt 181 is shown.
                if (messageBuffer[0].message == 46)
                {
                    // The black screen is moved to z 200 and given zero alpha before it is
                    // activated, so it starts out invisible.
                    blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200.0f);
                    blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0);
                    blackScreen.gameObject.SetActive(true);
                    dialogue.task = 0;
                    dialogue.disConnection = false;
                    changeScene = true;
                    AdMobManager.instance.hide();
                    targetScene = "TitleWars";
                    dialogue.ResetSquad();
                    logoout = true;
                    ClearScenePassData();
                    CloseConnectionToServer(dialogue.number);
                    ShowMessageBox(181, 1, true);
                }
                else if (messageBuffer[0].message == 17)
                {
                    // Prompt 17 chains into prompt 22 and turns naming on, so the next
                    // confirmation of 22 reads the text typed into nameEntered1.
                    ClearTopMessage();
                    ShowMessageBox(22, 2, true);
                    naming = true;
                }
                else if (messageBuffer[0].message == 18)
                {
                    // Prompt 18 is raised by the nation buttons 69–75. The typed ship name must
                    // pass both the general name check and the owned-name check. On failure,
                    // prompt 21 or 23 is shown without clearing the prompt underneath, and the
                    // typed text is discarded.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(21, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    if (!CheckOwnedShipName(nameEntered1))
                    {
                        ShowMessageBox(23, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    ShowMessageBox(20, 1, true);
                    naming = false;
                    // On success a new ship is requested for the nation chosen on the nation panel
                    // and the dock recorded in nationPanel.dockUse. The name buffer is emptied
                    // afterwards so the next prompt starts blank.
                    PlayerRequestNewShip(nameEntered1, nationPanel.selectedNation, nationPanel.dockUse, dialogue.number);
                    nameEntered1 = string.Empty;
                }
                else if (messageBuffer[0].message == 54)
                {
                    // Prompt 54 is reached through button 109 and then prompt 57. It runs the same
                    // validation as prompt 18, but with its own error prompts 56 and 55, and it
                    // requests the ship into nullDock, the first empty dock that button 109 found.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(56, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    if (!CheckOwnedShipName(nameEntered1))
                    {
                        ShowMessageBox(55, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    ShowMessageBox(24, 1, true);
                    naming = false;
                    PlayerRequestNewShip(nameEntered1, nationPanel.selectedNation, nullDock, dialogue.number);
                    nameEntered1 = string.Empty;
                }
                else if (messageBuffer[0].message == 21 || messageBuffer[0].message == 55)
                {
                    // Confirming an error prompt 21 or 55 only removes that prompt and turns
                    // naming back on. The name prompt is not shown again here.
                    ClearTopMessage();
                    naming = true;
                }
                else if (messageBuffer[0].message == 22)
                {
                    // Prompt 22 renames the player and applies only the general name check, not
                    // the owned-ship check. On failure it keeps nameEntered1 as typed and shows
                    // prompt 21.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(21, 2, true);
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    ShowMessageBox(20, 1, true);
                    naming = false;
                    PlayerApplyNewName(nameEntered1, dialogue.number);
                    nameEntered1 = string.Empty;
                }
                else if (messageBuffer[0].message == 300)
                {
                    // Prompt 300 carries the four-digit code generated under prompt 28. The sale
                    // goes through only if the typed text matches confirmSellShip exactly;
                    // otherwise prompt 301 is shown and nothing is sent.
                    if (nameEntered1 != confirmSellShip)
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(301, 2, true);
                    }
                    else
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(24, 1, true);
                        PlayerSellShip(dockUse, docks[dockUse].shipID, dialogue.number);
                    }
                }
                else if (messageBuffer[0].message == 28)
                {
                    // Prompt 28 is opened by button 32. A ship below level 9 is sold at once. From
                    // level 9 up, the sale first asks for a typed confirmation code through prompt
                    // 300.
                    if (docks[dockUse].level < 9)
                    {
                        ClearTopMessage();
                        ShowMessageBox(24, 1, true);
                        PlayerSellShip(dockUse, docks[dockUse].shipID, dialogue.number);
                    }
                    else
                    {
                        ClearTopMessage();
                        // Builds the confirmation code from four Random.Range(0, 9) calls. The
                        // integer overload excludes its upper bound, so each digit is 0 through 8,
                        // giving codes such as "4082".
                        confirmSellShip = UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
                        ShowMessageBox(300, 3, true, confirmSellShip);
                        nameEntered1 = string.Empty;
                        naming = true;
                    }
                }
                else if (messageBuffer[0].message == 29)
                {
                    ClearTopMessage();
                    ShowMessageBox(24, 1, true);
                    // Prompt 29 is raised by button 196 after its money, level and research checks
                    // pass. This branch sends the upgrade toward the ship in
                    // upBoard.nextIcon.number and closes the upgrade board and modification
                    // panels.
                    PlayerUpgradeShipRequest(dockUse, docks[dockUse].shipID, upBoard.nextIcon.number, dialogue.number);
                    upBoard.upgradeBoard.SetActive(false);
                    modPanel.mainPanel.SetActive(false);
                    modPanel.upgradePanel.SetActive(false);
                    modPanel.displaying = ShipModificationPanel.DISPLAYSET.Nothing;

                    // If an upgrade indicator was being shown, the flag and bgTexture[12] are
                    // cleared here. The dock-selection code raises them again when another upgrade
                    // becomes available.
                    if (dialogue.needUpgrade)
                    {
                        dialogue.needUpgrade = false;
                        bgTexture[12].gameObject.SetActive(false);
                    }
                }
                else if (messageBuffer[0].message == 326)
                {
                    // Prompt 326 creates a squad under the typed name for the selected dock. A
                    // name that fails CheckName shows prompt 333 and returns before anything is
                    // sent.
                    ClearTopMessage();
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        naming = false;
                        nameEntered1 = String.Empty;
                        ShowMessageBox(333, 2, true);
                        return;
                    }
                    else
                    {
                        ShowMessageBox(318, 1, true);
                        PlayerCreateSquadRequest(nameEntered1, dockUse, docks[dockUse].shipID, dialogue.number);
                    }
                    naming = false;
                    nameEntered1 = String.Empty;
                }
                else if (messageBuffer[0].message == 328)
                {
                    ClearTopMessage();
                    // Prompt 328 joins a squad by typed ID. CheckSquadID has to pass before
                    // int.Parse runs, so the parse only ever sees text that check accepted.
                    if (!CheckSquadID(nameEntered1))
                    {
                        naming = false;
                        nameEntered1 = String.Empty;
                        ShowMessageBox(329, 2, true);
                        return;
                    }
                    else
                        PlayerJoinSquad(int.Parse(nameEntered1), dockUse, docks[dockUse].shipID, dialogue.number);
                    naming = false;
                    nameEntered1 = String.Empty;
                }
                else if (messageBuffer[0].message == 170)
                {
                    ClearTopMessage();
                    // Prompt 170 is the warning that button 130 shows for a squad with a battle
                    // rating above 80. Confirming it still queues for battle, but only while the
                    // device reports local area network reachability; otherwise prompt 52 appears.
                    if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    {
                        ShowMessageBox(31, 1, true);
                        // battleWaiting.dockUse is set before the request so the waiting panel
                        // knows which dock is queued. The last argument 0 matches the normal
                        // battle request from button 130, while button 200 passes 1.
                        battleWaiting.dockUse = dockUse;
                        RequestBattleSlot(dockUse, Wars_Values.platform, dialogue.number, 0);
                        allowRoomDisplay = true;
                    }
                    else
                    {
                        ShowMessageBox(52, 3, true);
                    }
                }
                else if (messageBuffer[0].message == 332)
                {
                    // Prompt 332 appears from button 176 when there is no local network.
                    // Confirming it sends the opposite of this member's current ready flag;
                    // playerReady is indexed by playerPos - 1, so this is meant for positions
                    // above 0.
                    PlayerSetSquadReady(dockUse, 
                                   docks[dockUse].shipID, dialogue.squad.sqNum, 
                                   dialogue.squad.playerPos, !dialogue.squad.playerReady[dialogue.squad.playerPos-1],
                                   dialogue.number);
                }
                else if (messageBuffer[0].message == 325)
                {
                    ClearTopMessage();
                    // Prompt 325 accepts a squad invitation. It needs a selected dock, since the
                    // reply carries that dock's ship; with dockUse -1 prompt 327 is shown instead.
                    if (dockUse == -1)
                    {
                        ShowMessageBox(327, 2, true);
                    }
                    else
                    {
                        SquadInviteResponse(dialogue.squad.sqNum, dockUse, docks[dockUse].shipID, dialogue.number);
                        ShowMessageBox(318, 1, true);
                    }
                }
                else if (messageBuffer[0].message == 330)
                {
                    // Prompt 330 is opened only by the squad leader through button 176. It invites
                    // the player whose typed name passes CheckName into the current squad.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(21, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    else
                    {
                        ClearTopMessage();
                        naming = false;
                        InvitePlayerToSquad(nameEntered1, dialogue.squad.sqNum, dialogue.number);
                        nameEntered1 = string.Empty;
                    }
                }
                else if (messageBuffer[0].message == 23 || messageBuffer[0].message == 56)
                {
                    // Confirming error prompts 23 and 56 behaves like 21 and 55: the top prompt is
                    // removed and text entry is re-enabled.
                    ClearTopMessage();
                    naming = true;
                }
                else if (messageBuffer[0].message == 57)
                {
                    // Prompt 57 is shown by button 109 once an empty dock exists. Confirming it
                    // chains to the ship-naming prompt 54 with naming switched on.
                    ClearTopMessage();
                    ShowMessageBox(54, 3, true);
                    naming = true;
                }
                else if (messageBuffer[0].message == 52)
                {
                    // Prompt 52 is the no-network notice. Confirming it still requests a battle
                    // slot, passing the literal 100 where other requests pass
                    // Wars_Values.platform.
                    ClearTopMessage();
                    ShowMessageBox(31, 1, true);
                    battleWaiting.dockUse = dockUse;
                    RequestBattleSlot(dockUse, 100, dialogue.number, 0);
                    allowRoomDisplay = true;
                }
                else if (messageBuffer[0].message == 67)
                {
                    // The tutorial scene can only be entered when playerPos is -1. Any squad
                    // position, leader or member, gets prompt 321 instead.
                    if (dialogue.squad.playerPos > -1)
                    {
                        ShowMessageBox(321, 2, true);
                    }
                    else
                    {
                        changeScene = true;
                        AdMobManager.instance.hide();
                        targetScene = "TutorialWars";
                        dialogue.needTutorial = false;
                        ClearTopMessage();
                    }
                }
                else if (messageBuffer[0].message == 127)
                {
                    // Prompts 127 and 557 both buy a shop item that needs a ship name. They run
                    // the same two name checks as prompt 54 before PlayerRequestBuy sends the
                    // current shopLevel, shopClick and typed name.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(56, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    if (!CheckOwnedShipName(nameEntered1))
                    {
                        ShowMessageBox(55, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    naming = false;
                    shop.mainPanel.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                    ShowMessageBox(128, 1, true);
                    PlayerRequestBuy(shop.shopLevel, shop.shopClick, nameEntered1, Wars_Values.platform, dialogue.number);
                    nameEntered1 = string.Empty;
                }
                else if (messageBuffer[0].message == 557)
                {
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(56, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    if (!CheckOwnedShipName(nameEntered1))
                    {
                        ShowMessageBox(55, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    naming = false;
                    shop.mainPanel.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                    ShowMessageBox(128, 1, true);
                    PlayerRequestBuy(shop.shopLevel, shop.shopClick, nameEntered1, Wars_Values.platform, dialogue.number);
                    nameEntered1 = string.Empty;
                }
                else if (messageBuffer[0].message == 239)
                {
                    // Prompt 239 is opened by button 148 after the rename fee check passes. After
                    // the two name checks it sends the rename, closes the modification panel, and
                    // resets its tabs as button 34 does.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(56, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    if (!CheckOwnedShipName(nameEntered1))
                    {
                        ShowMessageBox(55, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    ClearTopMessage();
                    naming = false;
                    ShowMessageBox(128, 1, true);
                    PlayerRequestShipName(dockUse, nameEntered1, dialogue.number);
                    nameEntered1 = string.Empty;
                    modPanel.mainPanel.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                    modPanel.lastPanel.SetActive(false);

                    modPanel.displaying = ShipModificationPanel.DISPLAYSET.Nothing;

                    modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.mclick;
                    modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.normal;
                    modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
                    modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
                    modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
                    
                }
                else if (messageBuffer[0].message == 129)
                {
                    // Prompt 129 buys the shop item in shopClick. For shopLevel above 1 the buy is
                    // sent directly with no name. For levels 0 and 1 the item is stored in the
                    // LastPurchase preference and PlayerAskingPurchase is called instead.
                    if (shop.shopLevel > 1)
                    {
                        ClearTopMessage();
                        shop.mainPanel.SetActive(false);
                        blackScreen.gameObject.SetActive(false);
                        ShowMessageBox(128, 1, true);
                        PlayerRequestBuy(shop.shopLevel, shop.shopClick, string.Empty, Wars_Values.platform, dialogue.number);
                    }
                    else
                    {
                        ClearTopMessage();
                        ShowMessageBox(130, 1, true);
                        // LastPurchase is read back by the message 374 and button 186 branches,
                        // which resend the buy with the saved jsonCode preference.
                        PlayerPrefs.SetInt("LastPurchase", shop.shopClick);
                        PlayerAskingPurchase(dialogue.number);
                    }
                }
                else if (messageBuffer[0].message == 157)
                {
                    ClearTopMessage();
                    ShowMessageBox(24, 1, true);
                    // Prompt 157 comes from button 100 and sells the gun set that the weapon info
                    // panel holds in wpInfo.dock and wpInfo.sets.
                    PlayerSellGun(wpInfo.dock, docks[wpInfo.dock].shipID, wpInfo.sets, dialogue.number);
                    wpInfo.infoPanel.SetActive(false);
                }
                else if (messageBuffer[0].message == 374)
                {
                    // Resends a stored purchase at shop level 0 using the saved jsonCode and
                    // LastPurchase preferences. canPurchase is set first, so the guard at the top
                    // of this method blocks further clicks until other code clears it.
                    canPurchase = true;
                    ShowMessageBox(130, 1, true);
                    lastJson = PlayerPrefs.GetString("jsonCode");
                    shop.shopClick = PlayerPrefs.GetInt("LastPurchase");
                    shop.shopLevel = 0;
                    shop.mainPanel.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                    jsonTime = 0;
                    PlayerRequestBuy(shop.shopLevel, shop.shopClick, lastJson, Wars_Values.platform, dialogue.number);
                }
                else if (messageBuffer[0].message == 421)
                {
                    ClearTopMessage();
                    ShowMessageBox(24, 1, true);
                    // Prompt 421 is raised by button 190 when the selected camouflage is not owned
                    // and enough of the matching currency is held. Here the change is sent with
                    // the flag true, while button 190 sends false for owned or default camouflage.
                    PlayerChangeCamoRequest(dockUse, dialogue.playerShips[dockUse].ship, currentCamoID, true, dialogue.number);
                }
                else if (messageBuffer[0].message == 439)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    // Prompt 439 creates a fleet from the name and tag held on the fleet board;
                    // the values are logged before the request is sent.
                    Debug.Log(fleetBoard.newFleetName + " " + fleetBoard.newFleetTag + " " + dialogue.number);
                    PlayerCreateFleetRequest(fleetBoard.newFleetName, fleetBoard.newFleetTag, dialogue.number);
                }
                else if (messageBuffer[0].message == 440)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    // Prompt 440 sends a fleet member request with mode 3. The argument after it
                    // is 0 when dialogue.fleet.fPublic is false and 1 when it is true.
                    if (!dialogue.fleet.fPublic)
                        PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, -1, -1, string.Empty, 3, 0, dialogue.fleet.player.pNum, dialogue.number);
                    else
                        PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, -1, -1, string.Empty, 3, 1, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 441)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    // Prompt 441 targets an existing fleet by the ID typed on the fleet board.
                    // int.Parse throws if that text is not a whole number.
                    PlayerModifyFleetMemberRequest(int.Parse(fleetBoard.exsistingFleetID), -1, -1, -1, string.Empty, 2, -1, -1, dialogue.number);
                }
                else if (messageBuffer[0].message == 442)
                {
                    // Prompts 442 and 474 both need the typed text to equal confirmLeaveFleet.
                    // When it matches, a mode 1 request with -1 is sent for the player's own
                    // member entry; otherwise prompt 301 is shown.
                    if (nameEntered1 != confirmLeaveFleet)
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(301, 2, true);
                    }
                    else
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(473, 1, true);
                        PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, dialogue.fleet.player.pID, dialogue.fleet.player.pNum, dialogue.fleet.player.pName, 1, -1, dialogue.fleet.player.pNum, dialogue.number);
                    }
                }
                else if (messageBuffer[0].message == 467)
                {
                    // Prompts 467, 468, 469, 470 and 475 each send a mode 1 request for
                    // fleetBoard.selectedFleetMember. They differ only in the value after the 1:
                    // -1, 1, 0, 0 and 2 respectively.
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, fleetBoard.selectedFleetMember.pID, fleetBoard.selectedFleetMember.pNum, fleetBoard.selectedFleetMember.pName, 1, -1, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 468)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, fleetBoard.selectedFleetMember.pID, fleetBoard.selectedFleetMember.pNum, fleetBoard.selectedFleetMember.pName, 1, 1, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 469)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, fleetBoard.selectedFleetMember.pID, fleetBoard.selectedFleetMember.pNum, fleetBoard.selectedFleetMember.pName, 1, 0, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 470)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, fleetBoard.selectedFleetMember.pID, fleetBoard.selectedFleetMember.pNum, fleetBoard.selectedFleetMember.pName, 1, 0, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 471)
                {
                    ClearTopMessage();
                    // Prompt 471 invites the selected fleet member into the player's squad. That
                    // needs a squad, so playerPos -1 shows prompt 479 instead.
                    if (dialogue.squad.playerPos == -1)
                        ShowMessageBox(479, 2, true);
                    else
                        InvitePlayerToSquad(fleetBoard.selectedFleetMember.pName, dialogue.squad.sqNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 474)
                {
                    if (nameEntered1 != confirmLeaveFleet)
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(301, 2, true);
                    }
                    else
                    {
                        naming = false;
                        ClearTopMessage();
                        ShowMessageBox(473, 1, true);
                        PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, dialogue.fleet.player.pID, dialogue.fleet.player.pNum, dialogue.fleet.player.pName, 1, -1, dialogue.fleet.player.pNum, dialogue.number);
                    }
                }
                else if (messageBuffer[0].message == 475)
                {
                    ClearTopMessage();
                    ShowMessageBox(473, 1, true);
                    PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, fleetBoard.selectedFleetMember.pID, fleetBoard.selectedFleetMember.pNum, fleetBoard.selectedFleetMember.pName, 1, 2, dialogue.fleet.player.pNum, dialogue.number);
                }
                else if (messageBuffer[0].message == 476)
                {
                    // Prompt 476 sends the typed name with mode 0 for the player's fleet once it
                    // passes CheckName.
                    if (!Wars_LoginScene.CheckName(nameEntered1))
                    {
                        ShowMessageBox(21, 2, true);
                        nameEntered1 = string.Empty;
                        naming = false;
                        return;
                    }
                    else
                    {
                        ClearTopMessage();
                        naming = false;
                        PlayerModifyFleetMemberRequest(dialogue.fleet.fID, dialogue.fleet.fNumber, -1, -1, nameEntered1, 0, -1, dialogue.fleet.player.pNum, dialogue.number);
                        nameEntered1 = string.Empty;
                    }
                }
                else if (messageBuffer[0].message == 477)
                {
                    ClearTopMessage();
                    // Prompt 477 acts on tmpFleetID, which is filled elsewhere, and skips the
                    // request when it is -1. The ID is reset either way so it cannot be reused.
                    if (tmpFleetID != -1)
                        PlayerModifyFleetMemberRequest(tmpFleetID, -1, -1, -1, string.Empty, 2, -1, -1, dialogue.number);
                    tmpFleetID = -1;
                }
                else if (messageBuffer[0].message == 516)
                {
                    // Prompt 516 requests the harbour move already recorded in the player's fleet
                    // entry, from pFromHarbour to pToHarbour.
                    PlayerHarbourMovementRequest(dialogue.fleet.player.pFromHarbour, dialogue.fleet.player.pToHarbour);
                    ClearTopMessage();
                }
                else
                {
                    // Any other message number confirmed with button 0 simply closes the top
                    // prompt.
                    ClearTopMessage();
                }
            }
            else if (messageBuffer[0].message == 18 || messageBuffer[0].message == 54)
            {
                // A button other than 0 on the ship naming prompts 18 or 54 abandons the new-ship
                // flow and resets the chosen nation and dock to -1.
                nationPanel.dockUse = -1;
                nationPanel.selectedNation = -1;
                naming = false;
                ClearTopMessage();
            }
            else if (messageBuffer[0].message == 239)
            {
                nameEntered1 = string.Empty;
                naming = false;
                ClearTopMessage();
            }
            else if (messageBuffer[0].message == 67)
            {
                // A button other than 0 on prompt 67 skips the tutorial, clears needTutorial, and
                // queues a normal battle without the network check that button 130 applies.
                ClearTopMessage();
                dialogue.needTutorial = false;
                ShowMessageBox(31, 1, true);
                battleWaiting.dockUse = dockUse;
                RequestBattleSlot(dockUse, Wars_Values.platform, dialogue.number, 0);
                allowRoomDisplay = true;
            }
            else if (messageBuffer[0].message == 127)
            {
                naming = false;
                ClearTopMessage();
            }
            else if (messageBuffer[0].message == 300)
            {
                naming = false;
                ClearTopMessage();
            }
            else if (messageBuffer[0].message == 325)
            {
                // A button other than 0 on the invitation prompt 325 clears the stored squad
                // number to -1, dropping the invitation locally.
                ClearTopMessage();
                dialogue.squad.sqNum = -1;
            }
            else if (messageBuffer[0].message == 374)
            {
                // A button other than 0 on prompt 374 does not resend the purchase. It opens
                // prompt 129 for the item in shopClick, with line breaks stripped from its shop
                // title.
                ShowMessageBox(129, 3, true, shop.title[shop.shopClick].text.Replace("\n", string.Empty));
            }
            else
            {
                // A button other than 0 on any other prompt clears every entry field and flag
                // before closing it, so the next prompt starts empty.
                naming = false;
                nameEntered1 = string.Empty;
                nameEntered2 = string.Empty;
                intEntered1 = 0;
                intEntered2 = 0;
                boolEntered1 = false;
                boolEntered2 = false;
                ClearTopMessage();
            }
        }
        else if (type == 3)
        {
            // While the settings board or the fleet board is up, every type 3 button is ignored.
            if (settingBoard.useSetting)
                return;
            if (fleetBoard.fleetBoardActive)
                return;
            // Main Operative Button
            if (button >= 22 && button <= 26)
            {
                // A squad member who is already marked ready cannot switch ships. Buttons 22–26
                // are the five visible ship slots.
                if (dialogue.squad.playerPos > 0 && dialogue.squad.playerReady[dialogue.squad.playerPos - 1])
                    return;
                if (!headerSelect.activeSelf)
                {
                    headerSelect.SetActive(true);
                }
                // The slot index is added to shipListStart to get the dock. For example, button 24
                // with shipListStart 3 gives slot 2 and dock 5.
                int clickOn = button - 22;
                shipListSlot = clickOn;
                dockUse = shipListSlot + dialogue.shipListStart;
                // Places the selection header in normalized screen x. Slot 0 aligns to the
                // background width; other slots use the slot's pixel inset. For example, a
                // 1000-pixel screen with inset x -300 gives x = 700 / 1000 = 0.7.
                float x = clickOn == 0 ? (Screen.width - nonLanguageBG[0].pixelInset.width) / Screen.width : (Screen.width + shipList[clickOn].slotDisplay.GetComponent<GUITexture>().pixelInset.x) / Screen.width;
                headerSelect.transform.position = new Vector3(x, 1.0f, 0);

                if (docks[dockUse].ship != null)
                {
                    textUse[242].text = dialogue.shipName[docks[dockUse].shipID];
                }
                else
                {
                    textUse[242].text = string.Empty;
                }

                // The displayed 3D ship changes only when a different dock is picked. The new ship
                // moves to dockPos[1] and is shown, and the previous one is hidden and put back at
                // dockPos[0].
                if (lastDock != dockUse)
                {
                    if (dockUse != -1 && docks[dockUse].ship != null)
                    {
                        docks[dockUse].ship.transform.position = dockPos[1].position;
                        docks[dockUse].ship.transform.rotation = dockPos[1].rotation;
                        docks[dockUse].ship.gameObject.SetActive(true);

                        // When the leader, or a member who is not yet ready, picks a ship, a
                        // not-ready state is sent for the new ship.
                        if ((dialogue.squad.playerPos > 0 && !dialogue.squad.playerReady[dialogue.squad.playerPos - 1]
                            || dialogue.squad.playerPos == 0))
                            PlayerSetSquadReady(dockUse, docks[dockUse].shipID, dialogue.squad.sqNum, dialogue.squad.playerPos, false, dialogue.number);
                    }
                    if (lastDock != -1 && docks[lastDock].ship != null)
                    {
                        docks[lastDock].ship.gameObject.SetActive(false);
                        docks[lastDock].ship.transform.position = dockPos[0].position;
                        docks[lastDock].ship.transform.rotation = dockPos[0].rotation;
                    }
                    if (dockUse != -1 && docks[dockUse].ship != null)
                    {
                        // Camera distance is interpolated between the ship's camMinDis and
                        // camMaxDis by camDisValue and negated. For example, min 20, max 60 and
                        // value 0.25 give 20 + 0.25 × 40 = 30, so z is -30.
                        Camera.main.transform.localPosition = new Vector3(0, docks[dockUse].data.shipData.shipData[0].camHeightMenu, (camDisValue * (docks[dockUse].data.shipData.shipData[0].camMaxDis - docks[dockUse].data.shipData.shipData[0].camMinDis) + docks[dockUse].data.shipData.shipData[0].camMinDis) * -1);
                        Camera.main.transform.LookAt(new Vector3(camTrans.position.x, camTrans.position.y + docks[dockUse].data.shipData.shipData[0].centerHeightMenu, camTrans.position.z));
                    }
                    else if (docks[dockUse].ship == null)
                    {
                        // An empty dock has no ship data, so the battle button is hidden and the
                        // camera goes to a fixed view 30 units back and 8 up, looking 4 units
                        // above the anchor.
                        if (battleWaiting.battleButton.gameObject.activeSelf)
                        {
                            battleWaiting.battleButton.gameObject.SetActive(false);
                        }

                        Camera.main.transform.localPosition = new Vector3(0, 8, -30);
                        Camera.main.transform.LookAt(new Vector3(camTrans.position.x, camTrans.position.y + 4, camTrans.position.z));
                    }

                    lastDock = dockUse;
                }
                // A dock still under repair opens the repair panel with the black screen just in
                // front of it, half a unit below the panel's z. The mod header, new-ship header
                // and battle button are all hidden while it is open.
                if (docks[dockUse].repairTime != 0)
                {
                    if (headerSelectMod.activeSelf)
                    {
                        headerSelectMod.SetActive(false);
                    }
                    if (headerSelectNew.activeSelf)
                    {
                        headerSelectNew.SetActive(false);
                    }
                    DisplayRepairTime();
                    if (!repairPanel.mainPanel.activeSelf)
                    {
                        repairPanel.mainPanel.SetActive(true);
                        blackScreen.gameObject.SetActive(true);
                        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, repairPanel.mainPanel.transform.position.z - 0.5f);
                    }
                    if (battleWaiting.battleButton.gameObject.activeSelf)
                    {
                        battleWaiting.battleButton.gameObject.SetActive(false);
                    }
                }
                else
                {
                    CheckBattleButton();

                    if (docks[dockUse].ship != null)
                    {
                        // Readiness is read through shipList[clickOn].number rather than dockUse.
                        // Only a ready ship gets the modification header.
                        if (docks[shipList[clickOn].number].ready)
                        {
                            if (!headerSelectMod.activeSelf)
                            {
                                headerSelectMod.SetActive(true);
                            }
                            if (headerSelectNew.activeSelf)
                            {
                                headerSelectNew.SetActive(false);
                            }
                            if (bgTexture[9].gameObject.activeSelf)
                            {
                                bgTexture[9].gameObject.SetActive(false);
                            }
                            if (dialogue.needUpgrade)
                            {
                                bool canUpgrade = false;
                                // Scans the ship's upgrade targets. The first one whose
                                // requiredLevel is at or below the dock's level shows the
                                // bgTexture[12] indicator and stores HasUpgrade = 1; if none
                                // qualifies, the indicator is hidden.
                                for (int i = 0; i < docks[dockUse].data.shipData.shipData[0].upgradeShip.Length; i++)
                                {
                                    if (shipData[docks[dockUse].data.shipData.shipData[0].upgradeShip[i]].shipData[0].requiredLevel <= docks[dockUse].level)
                                    {
                                        canUpgrade = true;
                                        bgTexture[12].gameObject.SetActive(true);
                                        PlayerPrefs.SetInt("HasUpgrade", 1);
                                        break;
                                    }
                                }
                                if (canUpgrade)
                                {
                                    bgTexture[12].gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("HasUpgrade", 1);
                                }
                                else
                                {
                                    bgTexture[12].gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            if (headerSelectMod.activeSelf)
                            {
                                headerSelectMod.SetActive(false);
                            }
                            if (headerSelectNew.activeSelf)
                            {
                                headerSelectNew.SetActive(false);
                            }
                        }
                        if (repairPanel.mainPanel.activeSelf)
                        {
                            repairPanel.mainPanel.SetActive(false);
                            blackScreen.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (headerSelectMod.activeSelf)
                        {
                            headerSelectMod.SetActive(false);
                        }
                        if (!headerSelectNew.activeSelf)
                        {
                            headerSelectNew.SetActive(true);
                        }
                        if (repairPanel.mainPanel.activeSelf)
                        {
                            repairPanel.mainPanel.SetActive(false);
                            blackScreen.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (button == 27) //Up
            {
                // Scrolls the five-slot list while another ship lies past the last visible slot.
                // With dockOwned 7, the start can rise to 2, showing docks 2 through 6.
                if (dialogue.shipListStart + 5 < dockOwned)
                {
                    dialogue.shipListStart++;
                    ListPlayerShip(dialogue.shipListStart);
                }
            }
            else if (button == 28) //Down
            {
                if (dialogue.shipListStart - 1 > -1)
                {
                    dialogue.shipListStart--;
                    ListPlayerShip(dialogue.shipListStart);
                }
            }

            else if (button == 108)
            {
                // Closes the reward board. The field is nulled before Destroy so no later code
                // reaches the destroyed object through it, and unused assets are then unloaded to
                // free what it held.
                clickButton[108].gameObject.SetActive(false);
                GameObject obj = rewardBoard;
                rewardBoard = null;
                Destroy(obj);
                blackScreen.gameObject.SetActive(false);

                Resources.UnloadUnusedAssets();
            }
            else if (button == 185 && !chatBoard.chatBoardActive)
            {
                // Chat opens only after the chatRuleAgreement preference is non-zero; until then
                // the rule agreement board is shown instead.
                if (PlayerPrefs.GetInt("chatRuleAgreement") == 0)
                {
                    if (!chatRuleAgreementBoard.activeSelf)
                        chatRuleAgreementBoard.SetActive(true);
                }
                else
                {
                    if (chatBoard.chatBoardActive)
                    {
                        chatBoard.DisableChat();
                        if (PlayerPrefs.GetInt("AlwaysChat") == 0)
                            PlayerLeaveChatRoom(chatBoard.native, dialogue.number);
                    }
                    else
                    {
                        chatBoard.ActiveChat();
                        PlayerJoinChatRoom(chatBoard.native, dialogue.number);
                    }
                }
            }

            else if (battleWaiting.mainPanel.activeSelf)
            {
                // While the battle waiting panel is open, the only later button that does anything
                // is 104. It cancels the queued slot, stops room updates, resets the player count
                // and shows prompt 33. Buttons tested above this branch still work.
                if (button == 104)
                {
                    battleWaiting.mainPanel.gameObject.SetActive(false);
                    if (blackScreen.gameObject.activeSelf)
                        blackScreen.gameObject.SetActive(false);
                    CancelBattleSlot(dialogue.number);
                    allowRoomDisplay = false;
                    battleWaiting.totalPlayer = 0;
                    ShowMessageBox(33, 1, true);
                }
            }
            else if (button == 66)
            {
                menuDown = !menuDown;
            }
            else if (button == 67)
            {
                if (!shop.mainPanel.activeSelf)
                    DisplayShopElements(0);
            }
            else if (button == 30) //Operative
            {
                // The Operative button recomputes the dock from the remembered slot and list
                // start, then loads that dock into the modification panel.
                headerSelect.SetActive(false);
                dockUse = shipListSlot + dialogue.shipListStart;
                LoadModificationsMainData(dockUse);
            }
            else if (button == 32)
            {
                ShowMessageBox(28, 3, true);
            }
            else if (button == 33)
            {
                headerSelect.SetActive(false);
                nationPanel.dockUse = dockUse;
                nationPanel.mainPanel.SetActive(true);
                // The black screen is placed half a unit in front of the nation panel's z so it
                // sits directly behind the panel.
                blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, nationPanel.mainPanel.transform.localPosition.z - 0.5f);
                if (!blackScreen.gameObject.activeSelf)
                    blackScreen.gameObject.SetActive(true);
            }
            else if (button >= 68 && button <= 75)
            {
                if (button == 68)
                {
                    nationPanel.dockUse = -1;
                    nationPanel.mainPanel.SetActive(false);
                    if (blackScreen.gameObject.activeSelf)
                        blackScreen.gameObject.SetActive(false);
                }
                else if (button >= 69 && button <= 75)
                {
                    // Nation buttons 69–75 map to nations 0–6, for example 71 → 2. The chosen
                    // nation then leads into the ship naming prompt 18.
                    nationPanel.selectedNation = button - 69;
                    nationPanel.mainPanel.SetActive(false);
                    if (blackScreen.gameObject.activeSelf)
                        blackScreen.gameObject.SetActive(false);
                    ShowMessageBox(18, 3, true);
                    naming = true;
                }
            }
            else if (button == 34)
            {
                // Closing the modification panel clears its displayed set and leaves the status
                // tab with its clicked texture and the other tabs normal.
                modPanel.mainPanel.SetActive(false);
                blackScreen.gameObject.SetActive(false);
                modPanel.lastPanel.SetActive(false);

                modPanel.displaying = ShipModificationPanel.DISPLAYSET.Nothing;

                modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.mclick;
                modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.normal;
                modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
                modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
                modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;
            }
            else if (button >= 42 && button <= 43)
            {
                if (button == 42) //Left
                {
                    // Paging left is allowed only above page 0, and it goes to the updater for
                    // whichever weapon set the panel is showing.
                    if (modPanel.weaponPage - 1 >= 0)
                    {
                        if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponMain)
                            ModUpdateMainGunSets(modPanel.weaponPage - 1);
                        else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponSub)
                            ModUpdateSubGunSets(modPanel.weaponPage - 1);
                        else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponTorp)
                            ModUpdateTorpGunSets(modPanel.weaponPage - 1);
                        else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.DepthCharges)
                            ModUpdateDepthChargeSets(modPanel.weaponPage - 1);

                    }
                }
                else if (button == 43) //Right
                {
                    if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponMain)
                    {
                        // Paging right is allowed while guns remain beyond the current page of 8.
                        // For example, on page 0 with 9 main guns, 9 − 16 = −7 > −8 so page 1
                        // opens; with 8 guns it is −8 and paging stops.
                        if ((docks[dockUse].mainGuns - ((modPanel.weaponPage + 2) * 8)) > -8)
                            ModUpdateMainGunSets(modPanel.weaponPage + 1);
                    }
                    else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponSub)
                    {
                        if ((docks[dockUse].subGuns - ((modPanel.weaponPage + 2) * 8)) > -8)
                            ModUpdateSubGunSets(modPanel.weaponPage + 1);
                    }
                    else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponTorp)
                    {
                        if ((docks[dockUse].torpGuns - ((modPanel.weaponPage + 2) * 8)) > -8)
                            ModUpdateTorpGunSets(modPanel.weaponPage + 1);
                    }
                    else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.DepthCharges)
                    {
                        if ((docks[dockUse].dcGuns - ((modPanel.weaponPage + 2) * 8)) > -8)
                            ModUpdateDepthChargeSets(modPanel.weaponPage + 1);
                    }
                }
            }
            else if (button >= 44 && button <= 46)
            {
                if (button == 45)
                {
                    if (wpSelector.wpSelectPage - 1 > -1)
                    {
                        DisplayWeaponSelectPage(wpSelector.wpSelectPage - 1);
                    }
                }
                else if (button == 44)
                {
                    // The weapon selector pages the same way over listedGun, with button 44 moving
                    // forward and 45 moving back.
                    if ((wpSelector.listedGun.Count - ((wpSelector.wpSelectPage + 2) * 8)) > -8)
                    {
                        DisplayWeaponSelectPage(wpSelector.wpSelectPage + 1);
                    }
                }
                else if (button == 46)
                {
                    wpSelector.wpSelectBox.SetActive(false);
                    // When the selector closes, the black screen goes back behind the modification
                    // panel if that panel is still open, and is hidden otherwise.
                    if (modPanel.mainPanel.activeSelf)
                        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, modPanel.mainPanel.transform.localPosition.z - 0.5f);
                    else
                        blackScreen.gameObject.SetActive(false);
                }
            }
            else if ((button >= 47 && button <= 53) || (button >= 99 && button <= 102))
            {
                if (button >= 47 && button <= 50)
                {
                    if (button == 47)
                    {
                        // Adds one bind of type A shells only if the count stays at or below 999
                        // and both types together fit the magazine. For example, with bind 2,
                        // magazine 20, A 10 and B 8: 12 + 8 = 20 is accepted, and the next click,
                        // 14 + 8 = 22, is refused.
                        if (wpInfo.bulletCount[0] + wpInfo.infoGun.bind <= 999
                            && wpInfo.bulletCount[0] + wpInfo.infoGun.bind + wpInfo.bulletCount[1] <= wpInfo.infoGun.magazine)
                        {
                            wpInfo.bulletCount[0] += wpInfo.infoGun.bind;
                            wpInfo.typeABullet.text = wpInfo.bulletCount[0].ToString();
                        }
                    }
                    else if (button == 48)
                    {
                        // Removing one bind is refused if it would take the count below zero.
                        if (wpInfo.bulletCount[0] - wpInfo.infoGun.bind >= 0)
                        {
                            wpInfo.bulletCount[0] -= wpInfo.infoGun.bind;
                            wpInfo.typeABullet.text = wpInfo.bulletCount[0].ToString();
                        }
                    }
                    else if (button == 49)
                    {
                        if (wpInfo.bulletCount[1] + wpInfo.infoGun.bind <= 999
                            && wpInfo.bulletCount[1] + wpInfo.infoGun.bind + wpInfo.bulletCount[0] <= wpInfo.infoGun.magazine)
                        {
                            wpInfo.bulletCount[1] += wpInfo.infoGun.bind;
                            wpInfo.typeBBullet.text = wpInfo.bulletCount[1].ToString();
                        }
                    }
                    else if (button == 50)
                    {
                        if (wpInfo.bulletCount[1] - wpInfo.infoGun.bind >= 0)
                        {
                            wpInfo.bulletCount[1] -= wpInfo.infoGun.bind;
                            wpInfo.typeBBullet.text = wpInfo.bulletCount[1].ToString();
                        }
                    }
                    // Cost and weight are refreshed after any of the four count buttons, even when
                    // the count did not change.
                    WeaponInfoDisplayCostWeight();
                }
                else if (button >= 51 && button <= 52)
                {
                    // Before the shell picker opens, each type button is enabled or greyed
                    // according to the gun's bulletUsed flags.
                    for (int i = 0; i < wpInfo.typeButtons.Length; i++)
                    {
                        if (wpInfo.infoGun.bulletUsed[i])
                        {
                            wpInfo.typeButtons[i].disabled = false;
                            wpInfo.typeButtons[i].GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                        }
                        else
                        {
                            wpInfo.typeButtons[i].disabled = true;
                            wpInfo.typeButtons[i].GetComponent<GUITexture>().color = new Color(0.15f, 0.15f, 0.15f, 0.5f);
                        }
                    }

                    if (button == 51)
                    {
                        // Puts the shell picker just right of the type icon, vertically centred on
                        // it. Half the screen size is added to the inset before dividing by the
                        // screen size to get normalized coordinates.
                        wpInfo.shellSelect.transform.position = new Vector3((wpInfo.typeAIcon.pixelInset.x + wpInfo.typeAIcon.pixelInset.width + Screen.width / 2.0f) / Screen.width, (wpInfo.typeAIcon.pixelInset.y + (wpInfo.typeAIcon.pixelInset.height / 2.0f) + Screen.height / 2.0f) / Screen.height, wpInfo.shellSelect.transform.position.z);
                        wpInfo.aTypeChange = true;
                    }
                    else if (button == 52)
                    {
                        wpInfo.shellSelect.transform.position = new Vector3((wpInfo.typeBIcon.pixelInset.x + wpInfo.typeBIcon.pixelInset.width + Screen.width / 2.0f) / Screen.width, (wpInfo.typeBIcon.pixelInset.y + (wpInfo.typeBIcon.pixelInset.height / 2.0f) + Screen.height / 2.0f) / Screen.height, wpInfo.shellSelect.transform.position.z);
                        wpInfo.aTypeChange = false;
                    }
                    wpInfo.shellSelect.SetActive(true);
                    // The black screen is moved half a unit in front of the shell picker's z so
                    // the picker sits on top of it.
                    blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, wpInfo.shellSelect.transform.localPosition.z - 0.5f);
                }
                else if (button == 53)
                {
                    wpInfo.infoPanel.SetActive(false);
                    ReturnModPanelData(false);
                }
                else if (button >= 99 && button <= 102)
                {
                    if (button == 99)
                    {
                        // The reset button uses the gun's defaults, with counts multiplied by
                        // bind, when the buy set is showing. Otherwise it restores the counts and
                        // types of the gun already mounted in that slot.
                        if (wpInfo.buySet.activeSelf)
                        {
                            wpInfo.bulletCount[0] = wpInfo.infoGun.defaultBulletCount[0] * wpInfo.infoGun.bind;
                            wpInfo.bulletCount[1] = wpInfo.infoGun.defaultBulletCount[1] * wpInfo.infoGun.bind;
                            wpInfo.bulletType[0] = wpInfo.infoGun.defaultBulletType[0];
                            wpInfo.bulletType[1] = wpInfo.infoGun.defaultBulletType[1];
                        }
                        else
                        {
                            wpInfo.bulletCount[0] = docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[0];
                            wpInfo.bulletCount[1] = docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[1];
                            wpInfo.bulletType[0] = docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bulletType[0];
                            wpInfo.bulletType[1] = docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bulletType[1];
                        }
                        wpInfo.typeABullet.text = wpInfo.bulletCount[0].ToString();
                        wpInfo.typeBBullet.text = wpInfo.bulletCount[1].ToString();
                        wpInfo.typeAIcon.texture = bulletTypes[wpInfo.bulletType[0]];
                        wpInfo.typeBIcon.texture = bulletTypes[wpInfo.bulletType[1]];
                        WeaponInfoDisplayCostWeight();
                    }
                    else if (button == 100)
                    {
                        ShowMessageBox(157, 3, true);
                    }
                    else if (button >= 101)
                    {
                        bool allowComfirm = false;
                        if (button == 101)
                        {
                            // Button 101 changes a mounted gun and is only allowed when at least
                            // one of the two shell counts or types differs from what is mounted.
                            // Button 102 needs no such change.
                            for (int i = 0; i < 2; i++)
                            {
                                if (wpInfo.bulletCount[i] != docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bullets[i])
                                {
                                    allowComfirm = true;
                                    break;
                                }
                                if (wpInfo.bulletType[i] != docks[wpInfo.dock].data.gunMounted[wpInfo.sets].bulletType[i])
                                {
                                    allowComfirm = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            allowComfirm = true;
                        }

                        // Checks run in a fixed order: money, then displacement against the
                        // selected dock's maximum, then gun level against the dock's level, then
                        // whether anything changed. Only the first failing check shows its prompt.
                        if (wpInfo.totalCost > moneyN)
                        {
                            ShowMessageBox(26, 2, true);
                        }
                        else if (wpInfo.displacement > docks[dockUse].data.shipData.shipData[0].maxDisplace)
                        {
                            ShowMessageBox(27, 2, true);
                        }
                        else if (wpInfo.infoGun.level > docks[dockUse].level)
                        {
                            ShowMessageBox(156, 2, true);
                        }
                        else if (allowComfirm)
                        {
                            ShowMessageBox(24, 1, true);
                            if (button == 101)
                            {
                                PlayerModifyGunData(wpInfo.dock, docks[wpInfo.dock].shipID, wpInfo.sets, docks[wpInfo.dock].data.gunMounted[wpInfo.sets].gunData.gunID,
                                                    wpInfo.bulletType[0], wpInfo.bulletCount[0], wpInfo.bulletType[1], wpInfo.bulletCount[1], dialogue.number);
                            }
                            else
                            {
                                // A new gun can be bought only into an empty slot. If the slot
                                // already holds a gun, prompt 202 is shown and the method returns
                                // before anything is sent.
                                if (docks[wpInfo.dock].data.gunMounted[wpInfo.sets] != null)
                                {
                                    ShowMessageBox(202, 2, true);
                                    return;
                                }
                                PlayerModifyGunData(wpInfo.dock, docks[wpInfo.dock].shipID, wpInfo.sets, wpInfo.infoGun.gunID,
                                                    wpInfo.bulletType[0], wpInfo.bulletCount[0], wpInfo.bulletType[1], wpInfo.bulletCount[1], dialogue.number);
                            }
                            wpInfo.infoPanel.SetActive(false);
                        }
                        else
                        {
                            ShowMessageBox(25, 2, true);
                        }
                    }
                }
            }
            else if (button >= 16 && button <= 21)
            {
                // Shell type buttons 16–21 map to types 0–5. aTypeChange, set by buttons 51 and
                // 52, decides whether slot A or slot B receives the type.
                int setTo = button - 16;
                if (wpInfo.aTypeChange)
                {
                    wpInfo.bulletType[0] = setTo;
                    wpInfo.typeAIcon.texture = bulletTypes[wpInfo.bulletType[0]];
                }
                else
                {
                    wpInfo.bulletType[1] = setTo;
                    wpInfo.typeBIcon.texture = bulletTypes[wpInfo.bulletType[1]];
                }
                wpInfo.shellSelect.SetActive(false);
                // With the picker closed, the black screen goes back behind the weapon info panel.
                blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, wpInfo.infoPanel.transform.localPosition.z - 0.5f);
            }
            else if (button >= 54 && button <= 55)
            {
                if (button == 54)
                {
                    modPanel.advanced = false;
                    ArmorDataReset();
                    // Buttons 54 and 55 switch the armor panel between basic and advanced mode.
                    // Both reset the armor data first and redraw the deck view if deck armor is
                    // showing, otherwise the belt view.
                    ModDisplayArmorPanel(modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false);
                }
                else
                {
                    modPanel.advanced = true;
                    ArmorDataReset();
                    ModDisplayArmorPanel(modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck ? true : false);
                }
            }
            else if (button >= 58 && button <= 65)
            {
                // Buttons 58–65 stop the repeating armor adjustment; the same reset also runs at
                // the end of this method for any click that does not return early.
                activeArmorTimer = false;
                addArmorTimer = 0.0f;
            }
            else if (button >= 97 && button <= 98)
            {
                if (button == 97)
                {
                    bool allowComfirm = false;
                    // Armor is saved only if at least one of the three values differs from the
                    // dock's current deck or belt armor, whichever set is showing.
                    for (int i = 0; i < 3; i++)
                    {
                        if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
                        {
                            if (modPanel.deckArmor[i] != docks[dockUse].data.deckArmor[i])
                            {
                                allowComfirm = true;
                                break;
                            }
                        }
                        else
                        {
                            if (modPanel.beltArmor[i] != docks[dockUse].data.beltArmor[i])
                            {
                                allowComfirm = true;
                                break;
                            }
                        }
                    }
                    if (modPanel.modCost > moneyN)
                    {
                        ShowMessageBox(26, 2, true);
                    }
                    else if (modPanel.displacement > docks[dockUse].data.shipData.shipData[0].maxDisplace)
                    {
                        ShowMessageBox(27, 2, true);
                    }
                    else if (allowComfirm)
                    {
                        ShowMessageBox(24, 1, true);
                        if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
                            PlayerModifyArmorDeck(dockUse, docks[dockUse].shipID, modPanel.deckArmor[0], modPanel.deckArmor[1], modPanel.deckArmor[2], dialogue.number);
                        else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorBelt)
                            PlayerModifyArmorBelt(dockUse, docks[dockUse].shipID, modPanel.beltArmor[0], modPanel.beltArmor[1], modPanel.beltArmor[2], dialogue.number);
                        modPanel.mainPanel.SetActive(false);
                    }
                    else
                    {
                        ShowMessageBox(25, 2, true);
                    }
                }
                else if (button == 98)
                {
                    ArmorDataReset();
                }
            }
            else if (button == 103)
            {
                // The battle mode board opens only if the ship is within its maximum displacement
                // and no fleet harbour move is under way. A squad member (playerPos above 0) gets
                // prompt 319 instead.
                if (docks[dockUse].ship != null && docks[dockUse].displacement > docks[dockUse].data.shipData.shipData[0].maxDisplace)
                {
                    ShowMessageBox(27, 2, true);
                    return;
                }
                if (dialogue.fleet != null && dialogue.fleetMemberList != null && dialogue.fleet.player.pMoveTime > 0)
                {
                    ShowMessageBox(542, 2, true);
                    return;
                }
                if (!battleModeBoard.activeSelf)
                {
                    if (dialogue.squad.playerPos <= 0)
                    {
                        battleModeBoard.SetActive(true);
                        battleWaiting.battleButton.gameObject.SetActive(false);
                        blackScreen.gameObject.SetActive(true);
                        blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, battleModeBoard.transform.position.z - 0.5f);
                    }
                    else if (dialogue.squad.playerPos > 0)
                    {
                        ShowMessageBox(319, 2, true);
                    }
                }
            }
            else if (button >= 106 && button <= 107)
            {
                // A non-zero pTime cuts the repair time to 70%, truncated. For example, 3000
                // seconds becomes 2100.
                int repairTime = (pTime != 0) ? (int)((float)docks[dockUse].repairTime * 0.7f) : docks[dockUse].repairTime;
                if (button == 106) //Normal Repair
                {
                    // Normal repair costs 150 per started minute, with a minimum of 150. For
                    // example, 2100 seconds gives 35 + 1 = 36 minutes and 5400; under 60 seconds
                    // gives 150. The same expression is repeated in the call below, so both must
                    // change together.
                    int repairCost = (repairTime / 60) <= 0 ? 150 : ((repairTime / 60) + 1) * 150;

                    if (repairCost > moneyN)
                    {
                        ShowMessageBox(26, 2, true);
                    }
                    else
                    {
                        RepairWithNormal(dockUse, (repairTime / 60) <= 0 ? 150 : ((repairTime / 60) + 1) * 150, dialogue.number);
                        ShowMessageBox(20, 1, true);
                    }
                }
                else if (button == 107)//Gold Repair
                {
                    // Gold repair costs 1 per started hour, with a minimum of 1. For example, 2100
                    // seconds gives 0 hours and costs 1, and 7200 seconds gives 2 + 1 = 3.
                    int repairCost = (repairTime / 60 / 60) <= 0 ? 1 : ((repairTime / 60 / 60) + 1) * 1;
                    if (repairCost > moneyG)
                    {
                        ShowMessageBox(26, 2, true);
                    }
                    else
                    {
                        RepairWithGold(dockUse, (repairTime / 60 / 60) <= 0 ? 1 : ((repairTime / 60 / 60) + 1) * 1, dialogue.number);
                        ShowMessageBox(20, 1, true);
                    }
                }
            }
            else if (button == 109)
            {
                nullDock = -1;
                // Finds the first dock with no ship and stores it in nullDock, which prompt 54
                // later uses as the target. With no empty dock, prompt 50 is shown.
                for (int i = 0; i < docks.Length; i++)
                {
                    if (docks[i].ship == null)
                    {
                        nullDock = i;
                        break;
                    }
                }
                if (nullDock != -1)
                {
                    ShowMessageBox(57, 3, true);
                }
                else
                {
                    ShowMessageBox(50, 2, true);
                }
            }
            else if (button == 111)
            {
                if (shop.mainPanel.activeSelf)
                {
                    shop.mainPanel.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                }
            }
            else if (button >= 112 && button <= 116)
            {
                // Shop buttons 112–116 are passed on as indexes −1 through 3.
                ShopClickFunction(button - 113);
            }
            else if (button == 131)
            {
                battleModeBoard.SetActive(false);
                battleWaiting.battleButton.gameObject.SetActive(true);
                blackScreen.gameObject.SetActive(false);
            }
            else if (button == 130)
            {
                if (dialogue.squad.playerPos > 0)
                {
                    ShowMessageBox(319, 2, true);
                }
                else
                {
                    if (dialogue.squad.playerPos == 0)
                    {
                        // A squad leader can start only when every occupied slot is ready.
                        // playerShipSQ is offset by one from playerReady, so slot i of playerReady
                        // pairs with playerShipSQ[i + 1], and −1 there marks an empty slot.
                        for (int i = 0; i < dialogue.squad.playerReady.Length; i++)
                        {
                            if (!dialogue.squad.playerReady[i] && dialogue.squad.playerShipSQ[i + 1] != -1)
                            {
                                ShowMessageBox(331, 2, true);
                                return;
                            }
                        }
                    }
                    if (CheckHasGun())
                    {
                        if (docks[dockUse].repairTime != 0)
                        {
                            ShowMessageBox(150, 2, true);
                            return;
                        }
                        // A squad with a battle rating above 80 gets the warning prompt 170 first.
                        // Confirming that prompt, under the type 1 branch, performs the actual
                        // request.
                        if (dialogue.squad.playerPos >= 0 && dialogue.squad.battleRating > 80)
                        {
                            ShowMessageBox(170, 3, true);
                            return;
                        }
                        else
                        {
                            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                            {
                                ShowMessageBox(31, 1, true);
                                battleWaiting.dockUse = dockUse;
                                RequestBattleSlot(dockUse, Wars_Values.platform, dialogue.number, 0);
                                allowRoomDisplay = true;
                            }
                            else
                            {
                                ShowMessageBox(52, 3, true);
                            }
                        }
                    }
                    else if (docks[dockUse].repairTime != 0)
                    {
                        // Without a usable gun, a dock under repair gets prompt 38 or 39 depending
                        // on its repair flag; any other dock gets prompt 32.
                        ShowMessageBox(docks[dockUse].repair ? 38 : 39, 2, true);
                    }
                    else
                    {
                        ShowMessageBox(32, 2, true);
                    }
                    // The mode board is closed and the battle button restored on every path that
                    // reaches here, including after a request was sent. The early returns above
                    // leave the board open.
                    battleModeBoard.SetActive(false);
                    battleWaiting.battleButton.gameObject.SetActive(true);
                    blackScreen.gameObject.SetActive(false);
                }
            }
            else if (button == 200)
            {
                // Mode 1 battle, requested with last argument 1, accepts only BB or BC hulls. The
                // player's own ship and every occupied squad slot are checked, and a failure
                // closes the board.
                if (docks[dockUse].data.shipData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.BB && docks[dockUse].data.shipData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.BC)
                {
                    ShowMessageBox(561, 2, true);
                    battleModeBoard.SetActive(false);
                    battleWaiting.battleButton.gameObject.SetActive(true);
                    blackScreen.gameObject.SetActive(false);
                    return;
                }
                if (dialogue.squad.playerPos > 0)
                {
                    ShowMessageBox(319, 2, true);
                }
                else
                {
                    if (dialogue.squad.playerPos == 0)
                    {
                        for (int i = 0; i < dialogue.squad.playerReady.Length; i++)
                        {
                            if (dialogue.squad.playerShipSQ[i + 1] != -1)
                            {
                                if (shipData[dialogue.squad.playerShipSQ[i + 1]].shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.BB &&
                                    shipData[dialogue.squad.playerShipSQ[i + 1]].shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.BC)
                                {
                                    ShowMessageBox(561, 2, true);
                                    battleModeBoard.SetActive(false);
                                    battleWaiting.battleButton.gameObject.SetActive(true);
                                    blackScreen.gameObject.SetActive(false);
                                    return;
                                }
                                if (!dialogue.squad.playerReady[i] && dialogue.squad.playerShipSQ[i + 1] != -1)
                                {
                                    ShowMessageBox(331, 2, true);
                                    return;
                                }
                            }
                        }
                    }
                    if (CheckHasGun())
                    {
                        if (docks[dockUse].repairTime != 0)
                        {
                            ShowMessageBox(150, 2, true);
                            return;
                        }
                        ShowMessageBox(31, 1, true);
                        battleWaiting.dockUse = dockUse;
                        RequestBattleSlot(dockUse, Wars_Values.platform, dialogue.number, 1);
                        allowRoomDisplay = true;
                    }
                    else if (docks[dockUse].repairTime != 0)
                    {
                        ShowMessageBox(docks[dockUse].repair ? 38 : 39, 2, true);
                    }
                    else
                    {
                        ShowMessageBox(32, 2, true);
                    }
                    battleModeBoard.SetActive(false);
                    battleWaiting.battleButton.gameObject.SetActive(true);
                    blackScreen.gameObject.SetActive(false);
                }
            }
            else if (button == 201)
            {
                Application.OpenURL("https://store.example/android/naval-game");
            }
            else if (button == 202)
            {
                Application.OpenURL("https://store.example/ios/naval-game");
            }
            else if (button == 203)
            {
                Application.OpenURL("https://social.example/naval-game");
            }
            else if (button == 129)
            {
                // Button 129 starts the tutorial from the mode board with the same squad
                // restriction as prompt 67.
                if (dialogue.squad.playerPos > -1)
                {
                    ShowMessageBox(321, 2, true);
                }
                else
                {
                    changeScene = true;
                    AdMobManager.instance.hide();
                    targetScene = "TutorialWars";
                    dialogue.needTutorial = false;
                    battleModeBoard.SetActive(false);
                    ClearTopMessage();
                }
            }
            else if (button == 128)
            {
                if (dialogue.squad.playerPos > -1)
                {
                    ShowMessageBox(320, 2, true);
                }
                else if (!CheckHasGun())
                {
					// Missions need a usable gun, following the same repair and prompt rules as
					// button 130. Squad members of any position are refused with prompt 320.
					if (docks[dockUse].repairTime != 0)
						ShowMessageBox(docks[dockUse].repair ? 38 : 39, 2, true);
					else
						ShowMessageBox(32, 2, true);
                }
                else
                {
                    battleModeBoard.SetActive(false);
                    mission.listStart = 0;
                    // Each nation tab's local z is reset to one unit in front of the mission panel
                    // before the panel is filled.
                    for (int i = 0; i < mission.nationTab.Length; i++)
                    {
                        mission.nationTab[i].transform.localPosition = new Vector3(mission.nationTab[i].transform.position.x, mission.nationTab[i].transform.position.y, mission.mainPanel.transform.position.z - 1.0f);
                    }
                    // Ship nations 1, 3 and 5 open mission nation 1, and 0, 2 and 4 open mission
                    // nation 0. Any other value keeps the previous mission.nation.
                    if (docks[dockUse].data.shipData.shipData[0].nation == 1 ||
                       docks[dockUse].data.shipData.shipData[0].nation == 3 ||
                       docks[dockUse].data.shipData.shipData[0].nation == 5)
                    {
                        mission.nation = 1;
                    }
                    else if (docks[dockUse].data.shipData.shipData[0].nation == 0 ||
                             docks[dockUse].data.shipData.shipData[0].nation == 2 ||
                             docks[dockUse].data.shipData.shipData[0].nation == 4)
                    {
                        mission.nation = 0;
                    }
                    mission.missNum = 0;
                    mission.selected[0] = dockUse;
                    mission.currentDis = docks[dockUse].displacement;
                    // The escort text has dialogue.sentence[82] plus two spaces removed, and the
                    // second slot's level is parsed from its label after dropping the "Lv "
                    // prefix, with 0 when the label is empty.
                    DisplayMissionBoard(mission.nation, 0, dialogue.playerName, docks[dockUse].shipName, docks[dockUse].data.shipData.objectNum, docks[dockUse].level, string.Empty,
                                        mission.escortShip.text.Replace(dialogue.sentence[82] + "  ", string.Empty), mission.selectShip[1].number, mission.selectShip[1].slotLevel.text != string.Empty ? int.Parse(mission.selectShip[1].slotLevel.text.Replace("Lv ", string.Empty)) : 0, mission.currentDis);
                }
            }
            else if (button == 124)
            {
                // Closing the mission board unloads its map texture, clears both selections to −1
                // and re-evaluates the battle button.
                mission.map.UnloadTexture();
                mission.mainPanel.SetActive(false);
                blackScreen.gameObject.SetActive(false);
                mission.selected[0] = mission.selected[1] = -1;
                CheckBattleButton();
            }
            else if (button == 125)
            {
                // The mission ship list scrolls with the same five-slot rule as the main ship
                // list.
                if (mission.listStart + 5 < dockOwned)
                {
                    mission.listStart++;
                    MissionListPlayShip(mission.listStart);
                }
            }
            else if (button == 126)
            {
                if (mission.listStart - 1 > -1)
                {
                    mission.listStart--;                    
                    MissionListPlayShip(mission.listStart);
                }
            }
            else if (button == 127)
            {
                if (mission.selected[0] == -1)
                {
                    ShowMessageBox(122, 2, true);
                    return;
                }
                // The request asks for 2 ships when a second ship is selected and 1 otherwise,
                // after first requiring that a lead ship is selected.
                PlayerRequestMission(mission.selected[1] != -1 ? 2 : 1, mission.nation, mission.missNum, dialogue.number);
                ShowMessageBox(24, 1, true);
            }
            else if (button == 132)
            {
                // Nation tab buttons 132, 133, 183, 184, 194 and 195 select mission nations 0
                // through 5. Each one pushes the old tab back, clears selections, and starts the
                // list and mission index at 0.
                if (mission.nation != 0)
                {                    
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x, mission.nationTab[mission.nation].transform.position.y, mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 0;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty,  string.Empty, -1, -1, 0);
                }
            }
            else if (button == 133)
            {
                if (mission.nation != 1)
                {
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x, mission.nationTab[mission.nation].transform.position.y, mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 1;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 134)
            {
                if (!shop.mainPanel.activeSelf)
                    DisplayShopElements(0);
            }
            else if (button == 135 && !chatBoard.chatBoardActive)
            {
                // The panel for button 137 opens from 135 and closes from 137; button 136 unloads
                // its own texture before hiding.
                if (!clickButton[137].gameObject.activeSelf)
                    clickButton[137].gameObject.SetActive(true);                
            }
            else if (button == 136 && !chatBoard.chatBoardActive)
            {
                clickButton[136].UnloadTexture();
                clickButton[136].gameObject.SetActive(false);                
            }
            else if (button == 137)
            {                
                clickButton[137].gameObject.SetActive(false);
            }
            else if (button == 138)
            {
                ListWeaponSelection(wpInfo.dock, wpInfo.sets);
            }
            else if (button == 139)
            {
                useCommunity = true;
                menuDown = false;
            }
            else if (button == 140)
            {
                if (!techTree.activeSelf)
                {
                    techTree.gameObject.SetActive(true);
                    // The tech tree loads page 0 each time it is opened from a hidden state.
                    techTree.GetComponent<Wars_TechTree>().LoadTechTree(0);
                    menuDown = false;
                }
            }
            else if (button == 141)
            {
                if (!settingBoard.useSetting)
                {
                    settingBoard.ActiveSettings();
                    menuDown = false;
                }
            }
            else if (button == 142)
            {
                // Prompt 46 is not stacked twice; it opens only when no prompt is showing or a
                // different one is on top.
                if (messageBuffer.Count == 0 || messageBuffer[0].message != 46)
                {
                    ShowMessageBox(46, 3, true);
                    menuDown = false;
                }
            }
            else if (button == 143)
            {
                // Mission paging stays within the current nation's mission array and clears both
                // selected ships on every step.
                if (mission.missNum + 1 < missionData.nationMission[mission.nation].missions.Length)
                {
                    mission.missNum++;
                    mission.selected[0] = mission.selected[1] = -1;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 144)
            {
                if (mission.missNum - 1 >= 0)
                {
                    mission.missNum--;
                    mission.selected[0] = mission.selected[1] = -1;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 145)
            {
                // The guide link is chosen by the device language: Chinese, Japanese, or a default
                // for every other language.
                if (Application.systemLanguage == SystemLanguage.Chinese)
                {
                    Application.OpenURL("https://video.example/watch?v=guide-zh");
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    Application.OpenURL("https://video.example/watch?v=guide-ja");
                }
                else
                {
                    Application.OpenURL("https://video.example/watch?v=guide-en");
                }
            }
            else if (button == 146)
            {
                // Button 146 steps forward through shop levels 3→4, 5→6, 4→7 and 7→8. Button 147
                // reverses those steps; any other level ignores both buttons.
                if (shop.shopLevel == 3)
                {
                    DisplayShopElements(4);
                }
                else if (shop.shopLevel == 5)
                {
                    DisplayShopElements(6);
                }
                else if (shop.shopLevel == 4)
                {
                    DisplayShopElements(7);
                }
                else if (shop.shopLevel == 7)
                {
                    DisplayShopElements(8);
                }
            }
            else if (button == 147)
            {
                if (shop.shopLevel == 4)
                {
                    DisplayShopElements(3);
                }
                else if (shop.shopLevel == 6)
                {
                    DisplayShopElements(5);
                }
                else if (shop.shopLevel == 7)
                {
                    DisplayShopElements(4);
                }
                else if (shop.shopLevel == 8)
                {
                    DisplayShopElements(7);
                }
            }
            else if (button == 148)
            {
                if (docks[dockUse].ship != null)
                {
                    // The rename fee is 2.5% of the ship's cost, truncated, plus 1. For example, a
                    // cost of 40000 gives 1001, which is passed into prompt 239 as the text
                    // "1001)".
                    if (moneyN >= ((int)(docks[dockUse].data.shipData.shipData[0].cost * 0.025f) + 1))
                    {
                        nameEntered1 = string.Empty;
                        ShowMessageBox(239, 3, true, ((int)(docks[dockUse].data.shipData.shipData[0].cost * 0.025f) + 1) + ")");
                        naming = true;
                    }
                    else
                    {
                        ShowMessageBox(26, 2, true);
                    }
                }
            }
            else if (button == 150)
            {
                if (!r_researchBoard.mainBoard.gameObject.activeSelf)
                {
                    researchNation = 0;
                    LoadResearchBoard(researchNation);
                }
            }
            else if (button == 151)
            {
                if (r_researchBoard.mainBoard.gameObject.activeSelf)
                {
                    r_researchBoard.mainBoard.UnloadTexture();
                    r_researchBoard.mainBoard.gameObject.SetActive(false);
                    blackScreen.gameObject.SetActive(false);
                }
            }
            else if (button == 161)
            {
                // The research ship list scrolls with the same five-slot rule over dockOwned.
                if (r_researchBoard.i_startWith - 1 >= 0)
                {
                    r_researchBoard.i_startWith--;
                    ListResearchShip(r_researchBoard.i_startWith);
                }
            }
            else if (button == 162)
            {
                if (r_researchBoard.i_startWith + 5 < dockOwned)
                {
                    r_researchBoard.i_startWith++;
                    ListResearchShip(r_researchBoard.i_startWith);
                }
            }
            else if (button >= 163 && button <= 169)
            {
                if (r_researchBoard.mainBoard.gameObject.activeSelf)
                {
                    // Research nation buttons 163–169 map to nations 0–6 and reload the board, but
                    // only while it is open.
                    researchNation = button - 163;
                    LoadResearchBoard(researchNation);
                }
            }
            else if (button == 152)
            {
                if (r_researchBoard.i_dockUse != -1 && r_researchBoard.i_useREXP != 0)
                {
                    // Research charges 1.25 × the REXP used, truncated, against moneyN. For
                    // example, 1000 REXP needs 1250. The board is reloaded after the request so it
                    // shows the new state.
                    if ((int)(r_researchBoard.i_useREXP * 1.25f) > moneyN)
                    {
                        ShowMessageBox(26, 2, true);
                    }
                    else
                    {
                        PlayerResearchShip(r_researchBoard.i_dockUse, r_researchBoard.i_useREXP, dialogue.number);
                        ShowMessageBox(24, 1, true);
                        LoadResearchBoard(researchNation);
                    }
                }
            }
            else if (button == 173)
            {
                useCommunity = !useCommunity ? true : false;
                // The community toggle flips useCommunity and shows the clicked texture while it
                // is on.
                clickButton[173].GetComponent<GUITexture>().texture = !useCommunity ? clickButton[173].normal : clickButton[173].mclick;
            }
            else if (button == 174)
            {
                // Creating or joining a squad needs a selected dock, because the squad request
                // carries that dock's ship. Without one, prompt 327 is shown.
                if (dockUse != -1)
                {
                    ShowMessageBox(326, 3, true);
                    nameEntered1 = string.Empty;
                    naming = true;
                }
                else
                {
                    ShowMessageBox(327, 2, true);
                }
            }
            else if (button == 175)
            {
                if (dockUse != -1)
                {
                    ShowMessageBox(328, 3, true);
                    nameEntered1 = string.Empty;
                    naming = true;
                }
                else
                {
                    ShowMessageBox(327, 2, true);
                }
            }
            else if (button == 176)
            {
                // Button 176 opens the invite prompt for the leader (playerPos 0). For anyone else
                // it toggles readiness, after the same gun and repair checks as a battle start and
                // with local network reachability required before sending.
                if (dialogue.squad.playerPos == 0)
                {
                    ShowMessageBox(330, 3, true);
                    nameEntered1 = string.Empty;
                    naming = true;
                }
                else
                {
                    if (dockUse == -1)
                    {
                        ShowMessageBox(327, 2, true);
                        return;
                    }
                    if (CheckHasGun())
                    {
                        if (docks[dockUse].repairTime != 0)
                        {
                            ShowMessageBox(150, 2, true);
                            return;
                        }
                        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                        {
                            PlayerSetSquadReady(dockUse,
                                           docks[dockUse].shipID, dialogue.squad.sqNum,
                                           dialogue.squad.playerPos,
                                           !dialogue.squad.playerReady[dialogue.squad.playerPos - 1],
                                           dialogue.number);
                        }
                        else
                        {
                            ShowMessageBox(332, 3, true);
                        }
                    }
                    else if (docks[dockUse].repairTime != 0)
                    {
                        ShowMessageBox(docks[dockUse].repair ? 38 : 39, 2, true);
                    }
                    else
                    {
                        ShowMessageBox(32, 2, true);
                    }
                }
            }
            else if (button == 177)
            {
                ShowMessageBox(318, 1, true);
                PlayerLeaveSquad(dialogue.number);
            }
            else if (button >= 178 && button <= 182)
            {
                // Only the leader can kick. Buttons 178–182 become squad slots 1–5.
                if (dialogue.squad.playerPos == 0)
                    SquadKickPlayer(button - 177, dialogue.squad.sqNum, dialogue.number);
            }
            else if (button == 183)
            {
                if (mission.nation != 2)
                {
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x, mission.nationTab[mission.nation].transform.position.y, mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 2;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 184)
            {
                if (mission.nation != 3)
                {
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x, mission.nationTab[mission.nation].transform.position.y, mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 3;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 186)
            {
                // Same resend as message 374, but with shop level 1.
                canPurchase = true;
                ShowMessageBox(130, 1, true);
                lastJson = PlayerPrefs.GetString("jsonCode");
                shop.shopClick = PlayerPrefs.GetInt("LastPurchase");
                shop.shopLevel = 1;
                shop.mainPanel.SetActive(false);
                blackScreen.gameObject.SetActive(false);
                jsonTime = 0;
                PlayerRequestBuy(shop.shopLevel, shop.shopClick, lastJson, Wars_Values.platform, dialogue.number);
            }
            else if (button == 187)
            {
                newpatch.SetActive(false);
            }
            else if (button == 188)
            {
                if (shipData[docks[dockUse].shipID].camoPath != null)
                {

                    // Camouflage IDs run from 0 to camoPath.Length inclusive, with 0 taken as no
                    // camouflage and ID n as entry n − 1. With three paths, 0 steps back to 3, and
                    // 3 steps forward to 0.
                    currentCamoID--;
                    if (currentCamoID < 0)
                        currentCamoID = shipData[docks[dockUse].shipID].camoPath.Length;

                    UpdateCamoPanel();
                }
            }
            else if (button == 189)
            {
                if (shipData[docks[dockUse].shipID].camoPath != null)
                {

                    currentCamoID++;
                    if (currentCamoID > shipData[docks[dockUse].shipID].camoPath.Length)
                        currentCamoID = 0;

                    UpdateCamoPanel();
                }
            }
            else if (button == 190)
            {
                if (shipData[docks[dockUse].shipID].camoPath != null)
                {
                    if (shipData[docks[dockUse].shipID].camoPath.Length > 0)
                    {
                        // ID 0, or a camouflage the ship already owns, is applied directly. An
                        // unowned one has its price checked against moneyN when camoSilver is set
                        // and against moneyG otherwise, and if affordable it opens prompt 421 to
                        // confirm.
                        if (currentCamoID == 0)
                        {                            
                            ShowMessageBox(24, 1, true);
                            PlayerChangeCamoRequest(dockUse, dialogue.playerShips[dockUse].ship, 0, false, dialogue.number);
                        }
                        else if (dialogue.playerShips[dockUse].hasCamo[currentCamoID - 1])
                        {
                            ShowMessageBox(24, 1, true);
                            PlayerChangeCamoRequest(dockUse, dialogue.playerShips[dockUse].ship, currentCamoID, false, dialogue.number);
                        }
                        else
                        {
                            if (!docks[dockUse].data.shipData.camoSilver[currentCamoID - 1] && moneyG < docks[dockUse].data.shipData.camoPrice[currentCamoID - 1])
                                ShowMessageBox(125, 2, true);
                            else if (docks[dockUse].data.shipData.camoSilver[currentCamoID - 1] && moneyN < docks[dockUse].data.shipData.camoPrice[currentCamoID - 1])
                                ShowMessageBox(26, 2, true);
                            else ShowMessageBox(421, 3, true);
                        }
                    }
                }
                UpdateCamoPanel();
            }
            else if (button == 191)
            {
                // Leaving the camouflage view restores the main header, community board, left
                // panel, chat (if active) and battle button. It destroys the preview ship and
                // shows the dock object again.
                headerMain.SetActive(true);
                community.mainBoard.gameObject.SetActive(true);
                leftPanel.SetActive(true);
                if (chatBoard.chatBoardActive)
                    chatBoard.chatBoard.SetActive(true);
                battleWaiting.battleButton.gameObject.SetActive(true);
                if (camoTempShip != null)
                {
                    Destroy(camoTempShip);
                    camoTempShip = null;
                }
                camouflageBoard.SetActive(false);
                docks[dockUse].obj.SetActive(true);
            }
            else if (button == 39)
            {
                // The camouflage panel opens only for a ship with at least one camouflage path,
                // and closes the modification panel the same way button 34 does.
                if (docks[dockUse].data != null && docks[dockUse].data.shipData.camoPath != null)
                {
                    if (docks[dockUse].data.shipData.camoPath.Length > 0)
                    {
                        modPanel.mainPanel.SetActive(false);
                        blackScreen.gameObject.SetActive(false);
                        modPanel.lastPanel.SetActive(false);

                        modPanel.displaying = ShipModificationPanel.DISPLAYSET.Nothing;

                        modPanel.statusTab.GetComponent<GUITexture>().texture = modPanel.statusTab.mclick;
                        modPanel.weaponTab.GetComponent<GUITexture>().texture = modPanel.weaponTab.normal;
                        modPanel.armorTab.GetComponent<GUITexture>().texture = modPanel.armorTab.normal;
                        modPanel.upgradeTab.GetComponent<GUITexture>().texture = modPanel.upgradeTab.normal;
                        modPanel.camouflageTab.GetComponent<GUITexture>().texture = modPanel.camouflageTab.normal;

                        StartCamoPanel();
                    }
                }
            }
            else if (button == 192)
            {
                // Buttons 192 and 193 switch which of the two patch board pages is visible.
                patchBoard[0].SetActive(false);
                patchBoard[1].SetActive(true);
            }
            else if (button == 193)
            {
                patchBoard[0].SetActive(true);
                patchBoard[1].SetActive(false);
            }
            else if (button == 194)
            {
                if (mission.nation != 4)
                {
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x, 
                                                                                            mission.nationTab[mission.nation].transform.position.y, 
                                                                                            mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 4;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 195)
            {
                if (mission.nation != 5)
                {
                    mission.selected[0] = mission.selected[1] = -1;
                    mission.nationTab[mission.nation].transform.localPosition = new Vector3(mission.nationTab[mission.nation].transform.position.x,
                                                                                            mission.nationTab[mission.nation].transform.position.y,
                                                                                            mission.mainPanel.transform.position.z - 1.0f);
                    mission.nation = 5;
                    mission.missNum = 0;
                    mission.listStart = 0;
                    DisplayMissionBoard(mission.nation, mission.missNum, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, -1, -1, 0);
                }
            }
            else if (button == 196)
            {
                int requiredREXP = shipData[upBoard.nextIcon.number].requiredREXP;
                int cost = shipData[upBoard.nextIcon.number].shipData[0].cost;
                // An upgrade from ship 139 to 68, or from 68 to 139, is free and needs no REXP.
                // All other upgrades check money, then level, then the target nation's REXP before
                // prompt 29 opens.
                if (upBoard.nextIcon.number == 68 && docks[dockUse].shipID == 139)
                {
                    cost = 0;
                    requiredREXP = 0;
                }
                else if (upBoard.nextIcon.number == 139 && docks[dockUse].shipID == 68)
                {
                    cost = 0;
                    requiredREXP = 0;
                }
                if (moneyN < cost)
                {
                    ShowMessageBox(26, 2, true);
                    return;
                }
                else if (docks[dockUse].level < shipData[upBoard.nextIcon.number].shipData[0].requiredLevel)
                {
                    ShowMessageBox(156, 2, true);
                    return;
                }
                else if (dialogue.rEXP.nationREXP[shipData[upBoard.nextIcon.number].shipData[0].nation] < requiredREXP)
                {
                    ShowMessageBox(458, 2, true);
                    return;
                }
                ShowMessageBox(29, 3, true);                
            }
            else if (button == 197)
            {
                // Entering the test scene for the upgrade target is blocked while a fleet harbour
                // move is under way.
                if (dialogue.fleet != null && dialogue.fleetMemberList != null && dialogue.fleet.player.pMoveTime > 0)
                {
                    ShowMessageBox(542, 2, true);
                    return;
                }
                dialogue.shipToTest = upBoard.nextIcon.number;
                changeScene = true;
                AdMobManager.instance.hide();
                targetScene = "TestShip";
                dialogue.needTutorial = false;
                ClearTopMessage();
            }
            else if (button == 198)
            {
                upBoard.upgradeBoard.SetActive(false);
                ReturnModPanelData(false);
            }
            else if (button == 199 && fleetBoard != null)
            {
                fleetBoard.ToggleFleetBoard();
            }
        }
        
        // Any armor adjustment still repeating is stopped after every click that did not return
        // early.
        if (activeArmorTimer)
        {
            activeArmorTimer = false;
            addArmorTimer = 0.0f;
        }
    }
}
