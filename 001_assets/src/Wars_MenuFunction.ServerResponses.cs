/*
 * Handles server, purchase-wrapper and menu callbacks for the main menu class: connection loss and
 * reconnection, the in-app purchase flow, squad and fleet membership, camouflage preview and ship
 * swapping. Most handlers write into the shared dialogue object, which carries player, squad and
 * fleet state across scenes, and then switch menu objects on or off to match. messageBuffer acts
 * as a queue of message boxes whose first entry is the current one, so several handlers clear it
 * only when that top entry matches the message they answer. The purchase path goes from the store
 * purchase call to consume to AndroidDebugB, which stores a token in PlayerPrefs under jsonCode;
 * ServerPurchaseResponse, FailToConnect and PurchaseStateFinished read or clear that key. Leaving
 * for another scene is requested by setting changeScene and targetScene behind a transparent black
 * screen.
 */
using UnityEngine;
using System;

public partial class Wars_MenuFunction : Wars_SceneElements {

	/// <summary>
	/// Stores the server's progress value; only progress 0 changes the UI, opening the nation panel
	/// with no dock selected and putting the black screen in front of it.
	/// </summary>
	void UpdatePlayerProgress(int progress){
		dialogue.playerProgress = progress;
		if(dialogue.playerProgress == 0){
			headerSelect.SetActive(false);
			nationPanel.dockUse = 0;
			nationPanel.mainPanel.SetActive(true);
			// The black screen keeps its x and y but takes a z half a unit below the nation
			// panel's local z, so it sits just in front of that panel.
			blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, nationPanel.mainPanel.transform.localPosition.z - 0.5f);
			if(!blackScreen.gameObject.activeSelf){
				blackScreen.gameObject.SetActive(true);
			}
			bgTexture[9].gameObject.SetActive(true);
		}
	}

	void RequestMultiPlayID(){

	}

	/// <summary>
	/// Shows the failure message box for the given code; some codes also drop any stored purchase
	/// token, but only while a message is already queued.
	/// </summary>
	void FailToConnect(int message){
		if(messageBuffer.Count>0){
			if((message>=59 && message<=63) || (message==131)){
				// Emptying jsonCode makes the next ServerPurchaseResponse start a fresh store
				// purchase instead of reusing a token.
				PlayerPrefs.SetString("jsonCode",string.Empty);
				canPurchase = false;
			}
		}
		ClearTopMessage();
		ShowMessageBox(message, 2, true);
		// For code 142 the same box is queued a second time after the first one.
		if(message==142){
			ShowMessageBox(142, 2, true);
		}
	}
	
	void ServerMessageToPlayer(int message){
		ShowMessageBox(message, 2, true);
	}


	/// <summary>
	/// With permission granted and a stored token, the token is reused by setting shopLevel and
	/// canPurchase; with no token a new store purchase starts; refusal shows message 142.
	/// </summary>
	void ServerPurchaseResponse(bool canPurchase){
		if(canPurchase){
			if(PlayerPrefs.GetString("jsonCode")!=string.Empty){
				shop.shopLevel = 1;
				this.canPurchase = canPurchase;
			}else{
				CallGoogleBuy();
			}
		}else{
			ClearTopMessage();
			ShowMessageBox(142, 2, true);
		}
	}

	/// <summary>
	/// Called when the server has finished with a purchase: the stored token is emptied and
	/// canPurchase is reset, so the next purchase goes through the store again.
	/// </summary>
	void PurchaseStateFinished(){
		PlayerPrefs.SetString("jsonCode",string.Empty);
		ClearTopMessage();
		ShowMessageBox(132, 2, true);
		canPurchase = false;
	}

	/// <summary>
	/// Resets all data passed between scenes: each ship slot and its armor entry get -1 for "none",
	/// and the gun, reward and fleet member lists are emptied.
	/// </summary>
	void ClearScenePassData(){
		for(int a = 0; a < dialogue.playerShips.Length; a++){
			dialogue.playerShips[a].ship = -1;
			dialogue.armorBuffer[a].shipID = -1;
			dialogue.armorBuffer[a].dock = -1;
		}
		dialogue.gunBuffer.Clear();
		dialogue.reward.Clear();
		dialogue.eventTimes = 0;
		dialogue.fleet = new Wars_LanguageData.FLEET();
		dialogue.fleetMemberList.Clear();
	}

	/// <summary>
	/// Removes one dock's gun entries and armor entry while leaving other docks intact.
	/// </summary>
	void ClearShipScenePassData(int dock){
		//remove gun from gunBuffer
		for(int a = 0; a < dialogue.gunBuffer.Count; a++){
			if(dialogue.gunBuffer[a].dock == dock){
				dialogue.gunBuffer.RemoveAt(a);
				// Steps the index back after RemoveAt, because the next item has moved into slot
				// a; e.g. with docks [2,2,5] and dock 2, both index 0 entries go and [5] remains.
				a--;
			}
		}
		//remove armor from armorBuffer
		dialogue.armorBuffer[dock].shipID = -1;
		dialogue.armorBuffer[dock].dock = -1;
	}

	/// <summary>
	/// The three listed status codes end the session and return to the title scene; any other code
	/// is treated as recoverable and only raises the reconnect flag.
	/// </summary>
	void DisconnectedFromServer(string statusCode){
		if(statusCode.Equals("DisconnectByServer") || statusCode.Equals("DisconnectByServerLogic") || statusCode.Equals("Disconnect")){
			// z 200 and a fully transparent grey set the black screen up for the scene-change fade
			// that changeScene starts.
			blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200f);
			blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			blackScreen.gameObject.SetActive(true);
			changeScene = true;

			AdMobManager.instance.hide ();
				
			targetScene = "TitleWars";
			dialogue.ResetSquad();
			// disConnection tells the title scene the session was lost, unless logoout shows the
			// player chose to log out.
			if(!logoout){
				dialogue.disConnection = true;
			}		
			dialogue.task = 0;
			ClearScenePassData();
		}else{
			// Message 180 is queued only when it is not already the top message, so repeated
			// disconnect reports do not stack copies.
			if(messageBuffer.Count==0 || messageBuffer[0].message!=180){
				ShowMessageBox(180,1,true);
			}
			reconnect = true;
		}
	}
	
	/// <summary>
	/// While fewer than three connection attempts have been made, connectionStage returns to 0 so
	/// the connection runs again; from the third on the menu goes back to the title scene, as in
	/// DisconnectedFromServer.
	/// </summary>
	void ConnectionFailed(string statusCode){
		if(connectAttempted < 3){
			connectionStage = 0;
		}else{
			blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200f);
			blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			blackScreen.gameObject.SetActive(true);
			changeScene = true;
			AdMobManager.instance.hide ();
			targetScene = "TitleWars";
			dialogue.ResetSquad();
			if(!logoout){
				dialogue.disConnection = true;
			}		
			dialogue.task = 0;
			ClearScenePassData();
		}
	}

	/// <summary>
	/// The nextServer flag is not read; the stage moves to 2 and a reconnect starts with the stored
	/// access token and player number.
	/// </summary>
	void LoginDataRequest(bool nextServer){
		connectionStage = 2;
		ReconnectToServer(dialogue.acesseToken, dialogue.number);
	}

	/// <summary>
	/// On a successful reconnect the new access token is stored, the retry state is reset and
	/// queued messages are dismissed.
	/// </summary>
	void ConnectionReconnected(string pass){
		dialogue.acesseToken = pass;
		reconnect = false;
		connectionStage = 0;
		connectAttempted = 0;
		for(int a = 0; a < messageBuffer.Count; a ++){
			messageBuffer.RemoveAt(a);
			if(messageBuffer.Count > 0){
				ShowMessageBox(messageBuffer[0].message, messageBuffer[0].buttonType, false);
			}
			if(messageBuffer.Count==0 && messBoxBg.gameObject.activeSelf){
				messBoxBg.gameObject.SetActive(false);
			}
		}
		// Any entries left after the loop above are cleared one by one through ClearTopMessage
		// until the queue is empty.
		while(messageBuffer.Count > 0){
			ClearTopMessage();
		}

		if(blackScreen.gameObject.activeSelf){
			blackScreen.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts a store purchase for the selected shop item; its payload is the item id followed by
	/// the GetDate timestamp. A success callback gives the purchase data in ret[1] and the
	/// signature in ret[2], and both are passed to consume so the item can be bought again.
	/// </summary>
	void CallGoogleBuy(){
		iabWrapper.purchase(shop.goldCheck[shop.shopClick], 10001, shop.goldCheck[shop.shopClick] + GetDate(), delegate(object[] ret){
			if((bool)ret[0]==false){
				Debug.Log("purchase cancelled");
				CancelAction();
			}else{
				string purchase = (string)ret[1];
				string purchaseSignature = (string)ret[2];
				iabWrapper.consume_inapp(purchase, purchaseSignature, delegate(object[] ret2){
					if((bool)ret2[0]==false){
						PurchaseFailed();
					}else{
						canPurchase = true;
						// canPurchase is set before the call because AndroidDebugB does nothing
						// while it is false.
						AndroidDebugB(ret2[1].ToString());
					}
				});
			}
		});
	}

	/// <summary>
	/// Pulls the purchase token out of the consume result text and stores it under jsonCode.
	/// </summary>
	void AndroidDebugB (string message){
		if(canPurchase){

			int startPoint = 0;

			// The item check uses a lowercased copy of the message, while the token position is
			// found in the original text.
			if(message.ToLower().Contains(shop.goldCheck[shop.shopClick])){
				// The start index is the position of "purchaseToken" plus the length of
				// purchaseToken':', so copying begins at the first character of the quoted value.
				startPoint = message.IndexOf("purchaseToken")+("purchaseToken':'".Length);
				
				for(int a = startPoint; a < message.Length; a++){
					if(message[a].ToString()!="'"){
						// Characters are added onto the current content of the json field up to
						// the next single quote; with no closing quote the rest of the message is
						// taken.
						json = json + message[a];
					}else{
						break;
					}
				}
				PlayerPrefs.SetString("jsonCode",json);
			}
		}
	}

	void AndroidDebugC (string message){
	}

	/// <summary>
	/// Returns the server-aligned time as text: seconds elapsed since epochStart are added to
	/// 1970-01-01 UTC, so the result follows the server clock set in UpdateAndCheckTime. The
	/// fraction digits are always zero because whole seconds are added.
	/// </summary>
	string GetDate(){
		DateTime date = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
		date = date.AddSeconds((int)(DateTime.UtcNow - dialogue.epochStart).TotalSeconds);
		return date.ToString("yyyyMMddHHmmssffff");
	}

	void PurchaseFailed(){
		ClearTopMessage();
		ShowMessageBox(63, 2, true);
	}

	void CancelAction(){
		if(canPurchase){
			canPurchase = false;
		}
		ClearTopMessage();
		ShowMessageBox(59, 2, true);
	}

	/// <summary>
	/// Same outcome as the overload without parameters, but it also resets canPurchase; the message
	/// text is not used.
	/// </summary>
	void PurchaseFailed(string message){
		if(canPurchase){
			canPurchase = false;
		}
		ClearTopMessage();
		ShowMessageBox(63, 2, true);
	}
	/// <summary>
	/// Unlike the overload without parameters, it leaves canPurchase unchanged; the message text is
	/// not used.
	/// </summary>
	void CancelAction(string message){
		ClearTopMessage();
		ShowMessageBox(59, 2, true);
	}

	/// <summary>
	/// Shifts epochStart so that UtcNow minus epochStart gives server seconds. E.g. local time 1000
	/// s after 1970 and serverTime 900 give epochStart at 100 s; ten seconds later the difference
	/// reads 910, the server's time.
	/// </summary>
	void UpdateAndCheckTime (int serverTime){
		DateTime epoch = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
		DateTime tempDate = epoch;
		tempDate = tempDate.AddSeconds((int)(DateTime.UtcNow - epoch).TotalSeconds - serverTime);

		dialogue.epochStart = tempDate;
	}

	void SquadDataUpdate(int sqID, string sqName, int playerPos, int sqNum){
		// Clears the top message only when it is 318, the message this response answers.
		if(messageBuffer.Count>0 && messageBuffer[0].message==318){
			ClearTopMessage();
		}

		dialogue.squad.sqNum = sqNum;

		//if it's minus one, i am not in squad and let play change.
		if(playerPos==-1){
			community.squadName.text = dialogue.sentence[307];
			if(!community.noTeamBoard.activeSelf){
				community.noTeamBoard.SetActive(true);
			}
			if(community.haveTeamBoard.activeSelf){
				community.haveTeamBoard.SetActive(false);
			}

			dialogue.squad.sqID = -1;
			dialogue.squad.playerPos = -1;
			dialogue.squad.sqName = string.Empty;

			for(int a = 0; a < dialogue.squad.playerShipSQ.Length; a++){
				dialogue.squad.playerNameSQ[a] = string.Empty;
				dialogue.squad.playerShipSQ[a] = -1;

				// A member still marked as moving between harbours gets its route and timer
				// cleared before the reference is dropped.
				if(dialogue.squad.playerFleetReferenceSQ[a]!=null && dialogue.squad.playerFleetReferenceSQ[a].pMoveTime!=0){
					dialogue.squad.playerFleetReferenceSQ[a].pFromHarbour = 0;
					dialogue.squad.playerFleetReferenceSQ[a].pToHarbour = 0;
					dialogue.squad.playerFleetReferenceSQ[a].pMoveTime = 0;
				}
				dialogue.squad.playerFleetReferenceSQ[a] = null;

				if(a>0){
					if(community.playerList[a].slotDisplay.activeSelf){
						community.playerList[a].slotDisplay.SetActive(false);
					}
					dialogue.squad.playerReady[a-1] = false;
					if(community.kickButton[a-1].activeSelf){
						community.kickButton[a-1].SetActive(false);
					}
				}
			}
		}else{//if not, i have new squad.
			
			dialogue.squad.playerPos = playerPos;

			dialogue.squad.sqName = sqName;
			community.squadName.text = dialogue.sentence[307] + " : " + dialogue.squad.sqName;

			dialogue.squad.sqID = sqID;
			// The battle rating text is left empty here; SquadPlayerChange adds the number when
			// member ships arrive.
			community.squadID.text = "ID : " + dialogue.squad.sqID.ToString() + " , " + dialogue.sentence[308] + " : ";

			if(community.noTeamBoard.activeSelf){
				community.noTeamBoard.SetActive(false);
			}
			if(!community.haveTeamBoard.activeSelf){
				community.haveTeamBoard.SetActive(true);
			}

			// Position 0 is the squad leader, who gets different invite and dismiss labels from
			// other members.
			if(playerPos==0){
				community.invite.text = dialogue.sentence[313];
				community.dismiss.text = dialogue.sentence[314];
			}else{
				community.invite.text = dialogue.sentence[315];
				community.dismiss.text = dialogue.sentence[317];
			}

			if(!useCommunity){
				useCommunity = true;
			}

			fleetBoard.UpdateHarbourPageComponents();
		}
	}

	/// <summary>
	/// Updates one squad slot; shipID -1 means the slot is now empty, and any other value fills it
	/// and recomputes the squad battle rating.
	/// </summary>
	void SquadPlayerChange(int pos, string pName, int shipID, bool ready){

		if(shipID!=-1){
			dialogue.squad.playerShipSQ[pos] = shipID;
			if(pos>0){
				dialogue.squad.playerReady[pos-1] = ready;
			}
			if(pName!=string.Empty){
				dialogue.squad.playerNameSQ[pos] = pName;
				
				// Links the slot to the fleet member of the same name so harbour movement can be
				// reset when the slot clears; the first match wins.
				if(dialogue.fleetMemberList!=null){
					for(int a=0; a<dialogue.fleetMemberList.Count; a++){
						if(pName == dialogue.fleetMemberList[a].pName){
							dialogue.squad.playerFleetReferenceSQ[pos] = dialogue.fleetMemberList[a];
							break;
						}
					}
				}
			}
			// The slot icon comes from the loaded ship icons, and unused icons are released after
			// the switch.
			community.playerList[pos].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[LoadShipIconWithIndex(dialogue.squad.playerShipSQ[pos])];
			UnloadUnusedShipIcon();
			if(pName!=string.Empty){
				community.playerList[pos].slotName.text = dialogue.squad.playerNameSQ[pos];
			}
			community.playerList[pos].slotLevel.text = dialogue.shipName[shipID];
			//if member leader display kick button exept for leader
			if(dialogue.squad.playerPos==0){
				if(pos>0 && !community.kickButton[pos-1].activeSelf){
					community.kickButton[pos-1].SetActive(true);
				}
			}else{
				if(pos>0 && community.kickButton[pos-1].activeSelf){
					community.kickButton[pos-1].SetActive(false);
				}
			}

			if(!community.playerList[pos].slotDisplay.activeSelf){
				community.playerList[pos].slotDisplay.SetActive(true);
			}

			if(ready && community.playerList[pos].slotName.color != Color.green){
				community.playerList[pos].slotName.color = Color.green;
			}else if(!ready && community.playerList[pos].slotName.color != Color.white){
				community.playerList[pos].slotName.color = Color.white;
			}

			// A non-leader's own ready flag decides whether the room display is allowed and which
			// invite label is shown.
			if(pos==dialogue.squad.playerPos && dialogue.squad.playerPos>0){
				if(!ready){
					allowRoomDisplay = false;
					community.invite.text = dialogue.sentence[315];
				}else{
					allowRoomDisplay = true;
					community.invite.text = dialogue.sentence[316];
				}
			}

			//calculate battleRating
			dialogue.squad.battleRating = 0;
			for(int a=0; a<dialogue.squad.playerShipSQ.Length; a++){
				if(dialogue.squad.playerShipSQ[a]!=-1){
					dialogue.squad.battleRating = dialogue.squad.battleRating + GetBattleRating(dialogue.squad.playerShipSQ[a]);
				}
			}
			community.squadID.text = "ID : " + dialogue.squad.sqID.ToString() + " , " + dialogue.sentence[308] + " : " + dialogue.squad.battleRating.ToString();
		}else{
			dialogue.squad.playerShipSQ[pos] = -1;
			dialogue.squad.playerNameSQ[pos] = string.Empty;

			if(dialogue.squad.playerFleetReferenceSQ[pos]!=null && dialogue.squad.playerFleetReferenceSQ[pos].pMoveTime!=0){
				dialogue.squad.playerFleetReferenceSQ[pos].pFromHarbour = 0;
				dialogue.squad.playerFleetReferenceSQ[pos].pToHarbour = 0;
				dialogue.squad.playerFleetReferenceSQ[pos].pMoveTime = 0;
			}
			dialogue.squad.playerFleetReferenceSQ[pos] = null;

			if(pos>0){
				dialogue.squad.playerReady[pos-1] = ready;
			}
			community.playerList[pos].slotDisplay.GetComponent<GUITexture>().texture = null;
			UnloadUnusedShipIcon();
			community.playerList[pos].slotName.text = string.Empty;
			community.playerList[pos].slotLevel.text = string.Empty;
			// pos-1 is only valid for pos above 0, so the kick button check assumes the leader's
			// slot 0 is not cleared here while playerPos is 0.
			if(dialogue.squad.playerPos==0 && community.kickButton[pos-1].activeSelf){
				community.kickButton[pos-1].SetActive(false);
			}
			if(community.playerList[pos].slotDisplay.activeSelf){
				community.playerList[pos].slotDisplay.SetActive(false);
			}
		}

		fleetBoard.UpdateHarbourPageComponents();
	}

	/// <summary>
	/// Rates a ship by its first hull entry: requiredLevel plus a bonus chosen by hull type, and
	/// for BC, BB and SS also by level band. E.g. a BB of level 30 is not below 20 or 25 but is
	/// below 35, so it rates 30 + 10 = 40. Unlisted types rate 0.
	/// </summary>
	int GetBattleRating(int ship){
		if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.DD){
			return(shipData[ship].shipData[0].requiredLevel + 2);
		}else if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.CL){
			return(shipData[ship].shipData[0].requiredLevel + 3);
		}else if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.CA){
			return(shipData[ship].shipData[0].requiredLevel + 5);
		}else if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.BC){
			if(shipData[ship].shipData[0].requiredLevel < 35){
				return(shipData[ship].shipData[0].requiredLevel + 7);
			}else if(shipData[ship].shipData[0].requiredLevel < 45){
				return(shipData[ship].shipData[0].requiredLevel + 12);
			}else if(shipData[ship].shipData[0].requiredLevel < 55){
				return(shipData[ship].shipData[0].requiredLevel + 23);
			}else{
				return(shipData[ship].shipData[0].requiredLevel + 35);
			}
		}else if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.BB){
			if(shipData[ship].shipData[0].requiredLevel < 20){
				return(shipData[ship].shipData[0].requiredLevel + 4);
			}else if(shipData[ship].shipData[0].requiredLevel < 25){
				return(shipData[ship].shipData[0].requiredLevel + 6);
			}else if(shipData[ship].shipData[0].requiredLevel < 35){
				return(shipData[ship].shipData[0].requiredLevel + 10);
			}else if(shipData[ship].shipData[0].requiredLevel < 45){
				return(shipData[ship].shipData[0].requiredLevel + 15);
			}else if(shipData[ship].shipData[0].requiredLevel < 55){
				return(shipData[ship].shipData[0].requiredLevel + 25);
			}else{
				return(shipData[ship].shipData[0].requiredLevel + 40);
			}
		}else if(shipData[ship].shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS){
			if(shipData[ship].shipData[0].requiredLevel < 20){
				return(shipData[ship].shipData[0].requiredLevel + 2);
			}else if(shipData[ship].shipData[0].requiredLevel < 30){
				return(shipData[ship].shipData[0].requiredLevel + 5);
			}else{
				return(shipData[ship].shipData[0].requiredLevel + 30);
			}
		}
		//else
		return 0;
	}

	/// <summary>
	/// Stores the inviting squad's number so the reply from message box 325 can refer to it, then
	/// shows the invitation with the inviter's name.
	/// </summary>
	void SquadInvitation(string pName, int sqNum){

		dialogue.squad.sqNum = sqNum;

		ShowMessageBox(325, 3, true, " : " + pName);
	}

	/// <summary>
	/// Messages are shown when the chat board is open; otherwise, unless the AlwaysChat preference
	/// is non-zero, the player is taken out of the chat room instead.
	/// </summary>
	void PlayerChatString(int chan, string name, string text){
		if(chatBoard.chatBoardActive){
			chatBoard.InsertMessage(name, text, chan);
		}else{
			if(PlayerPrefs.GetInt ("AlwaysChat") == 0) {
				PlayerLeaveChatRoom(chatBoard.native, dialogue.number);
			} else {
				chatBoard.InsertMessage (name, text, chan);
			}
		}
	}

	/// <summary>
	/// Opens the camouflage panel only when a dock is selected, hiding the other menus and starting
	/// the preview on the ship's current camouflage.
	/// </summary>
	void StartCamoPanel(){
		if(dockUse!=-1){
			headerMain.SetActive(false);
			community.mainBoard.gameObject.SetActive(false);
			leftPanel.SetActive(false);
			battleWaiting.battleButton.gameObject.SetActive(false);
			headerSelect.SetActive(false);
			chatBoard.chatBoard.SetActive(false);

			camouflageBoard.SetActive(true);

			currentCamoID = dialogue.playerShips[dockUse].camouflage;
			UpdateCamoPanel();
		}
	}

	/// <summary>
	/// Refreshes the camouflage panel for currentCamoID, where 0 is the default look and n above 0
	/// uses index n-1 of the ship's camo arrays. Ships with no camo paths get a disabled panel
	/// instead.
	/// </summary>
	void UpdateCamoPanel(){
		if(dockUse<0){
			return;
		}
		if(shipData[docks[dockUse].shipID].camoPath != null && shipData[docks[dockUse].shipID].camoPath.Length>0){


			//Update
			//if camouflage is default
			if(currentCamoID==0){
				textUse[237].text = dialogue.sentence[420];
				textUse[241].text = string.Empty;
			}else{
				textUse[237].text = shipData[docks[dockUse].shipID].camoName[currentCamoID-1];
				textUse[238].text = shipData[docks[dockUse].shipID].camoPrice[currentCamoID-1].ToString();
				textUse[241].text = "+" + shipData[docks[dockUse].shipID].camoREXP[currentCamoID-1].ToString() + "% REXP";
			}

			// The apply button is hidden when the previewed camouflage is already the equipped
			// one.
			if(currentCamoID == dialogue.playerShips[dockUse].camouflage){
				clickButton[190].gameObject.SetActive(false);
			}else{
				clickButton[190].gameObject.SetActive(true);
				//if camouflage is default
				if(currentCamoID==0){
					textUse[238].gameObject.SetActive(false);
					textUse[239].gameObject.SetActive(true);
				}else if(dialogue.playerShips[dockUse].hasCamo[currentCamoID-1]){
					textUse[238].gameObject.SetActive(false);
					textUse[239].gameObject.SetActive(true);
				}else{
					textUse[238].gameObject.SetActive(true);
					textUse[239].gameObject.SetActive(false);
				}
			}
			//load ship
			docks[dockUse].obj.SetActive(false);
			if(camoTempShip != null){
				Destroy(camoTempShip);
				Resources.UnloadUnusedAssets();
				camoTempShip = null;
			}
			if(currentCamoID==0){
				camoTempShip = Instantiate(Resources.Load("Objects/Model/" + shipData[docks[dockUse].shipID].objectPath, typeof(GameObject)), docks[dockUse].ship.transform.position, docks[dockUse].ship.transform.rotation) as GameObject;
			}else{
				camoTempShip = Instantiate(Resources.Load("Objects/Model/" + shipData[docks[dockUse].shipID].camoPath[currentCamoID-1], typeof(GameObject)), docks[dockUse].ship.transform.position, docks[dockUse].ship.transform.rotation) as GameObject;
			}
			
			// Parenting to the dock ship keeps the preview at its place.
			camoTempShip.transform.parent = docks[dockUse].ship.transform;
		}else{
			textUse[237].text = dialogue.sentence[420];
			textUse[238].gameObject.SetActive(false);
			textUse[239].gameObject.SetActive(false);
			clickButton[190].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Applies a server-confirmed camouflage change: the preview copy becomes the dock's model and
	/// the old model is destroyed. It only runs when the dock still holds the ship the server
	/// named.
	/// </summary>
	void PlayerCamoUpdate(int dock, int ship, int camouflage){
		if(docks[dock].shipID == ship){

			GameObject oldObj = docks[dock].obj;
			docks[dock].obj = camoTempShip;

			//Destroy old ship and load resource
			camoTempShip = null;
			Destroy(oldObj);
			Resources.UnloadUnusedAssets();
			if(camouflage>0){
				// Camouflage n above 0 marks owned flag n-1 as true; the default, 0, has no flag.
				dialogue.playerShips[dock].hasCamo[camouflage-1] = true;
			}
			ClearTopMessage();
			headerMain.SetActive(true);
			community.mainBoard.gameObject.SetActive(true);
			leftPanel.SetActive(true);
			if(chatBoard.chatBoardActive){
				chatBoard.chatBoard.SetActive(true);
			}
			dialogue.playerShips[dock].camouflage = camouflage;
			battleWaiting.battleButton.gameObject.SetActive(true);
			camouflageBoard.SetActive(false);

			// The object made visible is found through dockUse, not dock, so both are assumed to
			// be the same dock.
			docks[dockUse].obj.SetActive(true);
		}else{
			battleWaiting.battleButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Copies the server's eight camouflage ownership flags into the dock's ship record, only when
	/// the dock still holds that ship.
	/// </summary>
	void PlayerShipCamo(int dock, int ship, bool camo0, bool camo1, bool camo2, bool camo3, bool camo4, bool camo5, bool camo6, bool camo7){
		if(docks[dock].shipID == ship){
			dialogue.playerShips[dock].hasCamo[0] = camo0;
			dialogue.playerShips[dock].hasCamo[1] = camo1;
			dialogue.playerShips[dock].hasCamo[2] = camo2;
			dialogue.playerShips[dock].hasCamo[3] = camo3;
			dialogue.playerShips[dock].hasCamo[4] = camo4;
			dialogue.playerShips[dock].hasCamo[5] = camo5;
			dialogue.playerShips[dock].hasCamo[6] = camo6;
			dialogue.playerShips[dock].hasCamo[7] = camo7;
		}
	}

	/// <summary>
	/// Swaps two dock slots across all four parallel arrays so that dock, ship, armor and record
	/// entries stay lined up by index.
	/// </summary>
	void ListSwapShip(int shipAID, int shipBID){

		PLAYERDOCK tempDock = docks[shipAID];
		PLAYERSHIPBUFFER tempShipBuffer = dialogue.playerShips[shipAID];
		ARMORBUFFER tempArmorBuffer = dialogue.armorBuffer[shipAID];
		SHIPRECORD tempRecord = dialogue.shipRecord[shipAID];

		docks[shipAID] = docks[shipBID];
		docks[shipBID] = tempDock;

		dialogue.playerShips[shipAID] = dialogue.playerShips[shipBID];
		dialogue.playerShips[shipBID] = tempShipBuffer;

		dialogue.armorBuffer[shipAID] = dialogue.armorBuffer[shipBID];
		dialogue.armorBuffer[shipBID] = tempArmorBuffer;

		dialogue.shipRecord[shipAID] = dialogue.shipRecord[shipBID];
		dialogue.shipRecord[shipBID] = tempRecord;

		//swap gun buffer bonus
		for(int a = 0; a < dialogue.gunBuffer.Count; a ++){
			if(dialogue.gunBuffer[a].dock==shipAID){
				dialogue.gunBuffer[a].dock = shipBID;
			}else if(dialogue.gunBuffer[a].dock==shipBID){
				dialogue.gunBuffer[a].dock = shipAID;
			}
		}

		ListPlayerShip(dialogue.shipListStart);

		// The selected dock follows its ship to the new index, so the selection stays on the same
		// ship.
		if(dockUse==shipAID){
			dockUse = shipBID;
			lastDock = shipBID;
		}else if(dockUse==shipBID){
			dockUse = shipAID;
			lastDock = shipAID;
		}
		if(messageBuffer.Count>0 && messageBuffer[0].message == 429){
			ClearTopMessage();
		}
	}

	/// <summary>
	/// Opens the invite name entry; naming with an emptied buffer starts collecting the name.
	/// </summary>
	public void FleetInvite(){
		ShowMessageBox(476, 3, true);
		nameEntered1 = string.Empty;
		naming = true;
	}

	/// <summary>
	/// Keeps the inviting fleet's id for the reply and shows who invited the player along with the
	/// fleet tag and name.
	/// </summary>
	public void FleetInvitation(string sPlayerName, string fName, string fTag, int fID){
		tmpFleetID = fID;
		Debug.Log("Being invited");
		ShowMessageBox(477, 3, true, sPlayerName + dialogue.sentence[478] + "\n" + fTag + " : " + fName);
	}

	public void CreateFleet(){
		ShowMessageBox(439, 3, true);
	}

	public void JoinFleet(){
		ShowMessageBox(441, 3, true);
	}

	/// <summary>
	/// Both branches generate a four-digit code that the player must type back to confirm leaving;
	/// role 2 gets message 474 and others get 442.
	/// </summary>
	public void LeaveFleet(){
		if(dialogue.fleet.player.pRole==2){
			confirmLeaveFleet = UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
			ShowMessageBox(474, 3, true, confirmLeaveFleet);
			nameEntered1 = string.Empty;
			naming = true;
		}else{
			confirmLeaveFleet = UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString() + UnityEngine.Random.Range(0, 9).ToString();
			ShowMessageBox(442, 3, true, confirmLeaveFleet);
			nameEntered1 = string.Empty;
			naming = true;
		}
	}
	
	/// <summary>
	/// Clears the top message only when it is 473, then passes the fleet data to the fleet board
	/// when one exists.
	/// </summary>
	public void GetFleetData(int fID, int fNumber, string fName, string fTag, int fState, int fCreationDate, int fLevel, int fExp, bool fPublic){
		
		if(messageBuffer.Count>0 && messageBuffer[0].message==473){
			Debug.Log("fleetMessageCleared");
			ClearTopMessage();
		}

		if(fleetBoard!=null){
			fleetBoard.UpdateFleetData(fID, fNumber, fName, fTag, fState, fCreationDate, fLevel, fExp, fPublic);
		}
	}

	public void FleetAddPlayer(int pID, int pNum, string pName, int pLoginTime, int pRole, bool online, int pLocation){
		
		if(messageBuffer.Count>0 && messageBuffer[0].message==473){
			Debug.Log("fleetMessageCleared");
			ClearTopMessage();
		}
		
		if(fleetBoard!=null){
			fleetBoard.AddMember(pID, pNum, pName, pLoginTime, pRole, online, pLocation);
		}
	}

	public void FleetAddHarbourSimple(int ID, int fleetID){
		fleetBoard.AddHarbour(ID, fleetID);
	}

	public void FleetAddHarbour(int ID, string fleetOccupied, string fleetOccupiedTag, int winScore, int lastScore, int warStatus){

		fleetBoard.AddHarbour(ID, fleetOccupied, fleetOccupiedTag, winScore, lastScore, warStatus);
		fleetBoard.UpdateHarbourDetailWindow();
	}

	/// <summary>
	/// Only the first start and end time entries of the harbour are overwritten.
	/// </summary>
	public void UpdateHarbourTime(int ID, int start, int end){
		missionData.harbourPoints[ID].startTime[0] = start;
		missionData.harbourPoints[ID].endTime[0] = end;
	}

	public void FleetConfirmPlayerMovement(int harbour){
		PlayerHarbourArrival(harbour);
	}

	public void FleetJoinFleetBattle(){
		JoinFleetBattle();
	}

	/// <summary>
	/// Updates a fleet member's harbour movement: with no time left the member is placed at the
	/// harbour and the timer cleared, otherwise the destination and remaining time are stored and
	/// the board animates the move. Unknown pIDs are ignored.
	/// </summary>
	public void ServerHarbourMovementResponse(int pID, int harbour, int timeLeft){
		Debug.Log("Server Harbour Movement Respond pID : " + pID + ", harbour : " + harbour + ", timeLeft : " + timeLeft);
		if(dialogue.fleetMemberList!=null && dialogue.fleetMemberList.Exists(m => m.pID == pID)){
			int memberIndex = 0;
			// The loop keeps the last matching index; Exists above ensures at least one match.
			for(int a=0; a<dialogue.fleetMemberList.Count; a++){
				if(dialogue.fleetMemberList[a].pID == pID){
					memberIndex = a;
				}
			}

			if(timeLeft<=0){
				dialogue.fleetMemberList[memberIndex].pLocation = harbour;
				dialogue.fleetMemberList[memberIndex].pMoveTime = 0;
				fleetBoard.UpdateHarbourPageComponents();
			}else{
				if(harbour!=dialogue.fleetMemberList[memberIndex].pToHarbour){
					dialogue.fleetMemberList[memberIndex].pToHarbour = harbour;
				}
				dialogue.fleetMemberList[memberIndex].pMoveTime = timeLeft;
				fleetBoard.MoveToHarbour(pID, harbour, timeLeft);
			}
		}
	}

	public void HarbourInfoRequest(int harbour){
		PlayerHarbourInfoRequest(harbour);
	}

	public void HarbourMovementRequest(int fromHarbour, int toHarbour){
		PlayerHarbourMovementRequest(fromHarbour, toHarbour);
	}

	/// <summary>
	/// Stores the match settings in dialogue for the battle scene, records the start time in server
	/// seconds using epochStart, and starts the change to the battle scene.
	/// </summary>
	public void FleetStartBattle(int room, int group, int match, int condition, bool reliable){

		dialogue.room = room;
		dialogue.group = group;
		dialogue.match = match;
		dialogue.condition = condition;
		dialogue.multi = true;
		dialogue.reliable = reliable;

		dialogue.startTime = (int)(DateTime.UtcNow - dialogue.epochStart).TotalSeconds;
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200f);
		blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		changeScene = true;
		AdMobManager.instance.hide ();
		targetScene = "BattleMap01";
	}

	public void FleetCancelBattle(){
		fleetBoard.FleetCancelBattle();
	}

	/// <summary>
	/// Opens the fleet board on page 1 when it is closed, then passes the ready update to it.
	/// </summary>
	void FleetBattleReadyUpdate(){
		if(fleetBoard!=null && !fleetBoard.fleetBoard.activeSelf){
			fleetBoard.ToggleFleetBoard();
			fleetBoard.currentPage = 1;
			fleetBoard.UpdateHarbourPageComponents();
			fleetBoard.ChangeFleetPage();
		}
		if(fleetBoard!=null){
			fleetBoard.FleetBattleReadyUpdate();
		}
	}

	public void CancelBattle(){
		CancelBattleSlot(dialogue.number);
	}

	public void KickPlayer(){
		
	}
}
