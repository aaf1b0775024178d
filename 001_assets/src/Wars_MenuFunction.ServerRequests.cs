/*
 * Connects the menu scene to the Photon game server in both directions. AddNetworkEvent and
 * RemoveNetworkEvent attach and detach this object's handlers on the shared PhotonGlobal.PS
 * service, so server replies and pushes reach the menu only between those two calls. Every other
 * method except EventStatus packs its arguments into a byte-keyed Dictionary, numbered from 1 in
 * argument order, and sends it with Peer.OpCustom under an OperationCode. None of them return a
 * result; any answer arrives later through the subscribed handlers. EventStatus is the only
 * handler written here; it updates a label and, past a threshold, rewrites two ship upgrade lists
 * in shipData.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Wars_MenuFunction : Wars_SceneElements
{
    /// <summary>
    /// Subscribes each menu handler to its matching event on PhotonGlobal.PS. Every += adds one
    /// more delegate, so calling this twice without RemoveNetworkEvent in between makes each server
    /// event run its handler twice. PhotonGlobal.PS must already exist, because every line
    /// dereferences it.
    /// </summary>
    void AddNetworkEvent()
    {
        PhotonGlobal.PS.handleDockShipDataUpdate += new PhotonService.DockShipDataUpdate(DockShipDataUpdate);
        PhotonGlobal.PS.handleDockShipRecordUpdate += new PhotonService.DockShipRecordUpdate(DockShipRecordUpdate);
        PhotonGlobal.PS.handleDockGunDataUpdate += new PhotonService.DockGunDataUpdate(DockGunDataUpdate);
        PhotonGlobal.PS.handleDockApplyArmorUpdate += new PhotonService.DockApplyArmorUpdate(DockApplyArmorUpdate);
        PhotonGlobal.PS.handleModifiedDisplacement += new PhotonService.ModifiedDisplacement(ModifiedDisplacement);
        PhotonGlobal.PS.handlePlayerNameUsed += new PhotonService.PlayerNameUsed(PlayerNameUsed);
        PhotonGlobal.PS.handlePlayerRoomUpdate += new PhotonService.PlayerRoomUpdate(PlayerRoomUpdate);
        PhotonGlobal.PS.handleRequestMissionData += new PhotonService.RequestMissionData(RequestMissionData);
        PhotonGlobal.PS.handlePlayerCancelBattle += new PhotonService.PlayerCancelBattle(PlayerCancelBattle);
        PhotonGlobal.PS.handlePlayerStartBattle += new PhotonService.PlayerStartBattle(PlayerStartBattle);
        PhotonGlobal.PS.handleReceivePlayerReward += new PhotonService.ReceivePlayerReward(ReceivePlayerReward);
        PhotonGlobal.PS.handlePlayerReceiveNationREXPdata += new PhotonService.PlayerReceiveNationREXPdata(PlayerReceiveNationREXPdata);
        PhotonGlobal.PS.handleUpdatePlayerProgress += new PhotonService.UpdatePlayerProgress(UpdatePlayerProgress);
        PhotonGlobal.PS.handleRequestMultiPlayID += new PhotonService.RequestMultiPlayID(RequestMultiPlayID);
        // FailToConnect, DisconnectedFromServer and ConnectionFailed are three separate events,
        // and each one is wired to its own handler.
        PhotonGlobal.PS.handleFailToConnect += new PhotonService.FailToConnect(FailToConnect);
        PhotonGlobal.PS.handleDisconnectedFromServer += new PhotonService.DisconnectedFromServer(DisconnectedFromServer);
        PhotonGlobal.PS.handleConnectionFailed += new PhotonService.ConnectionFailed(ConnectionFailed);
        PhotonGlobal.PS.handleServerMessageToPlayer += new PhotonService.ServerMessageToPlayer(ServerMessageToPlayer);
        PhotonGlobal.PS.handleServerPurchaseResponse += new PhotonService.ServerPurchaseResponse(ServerPurchaseResponse);
        PhotonGlobal.PS.handlePurchaseStateFinished += new PhotonService.PurchaseStateFinished(PurchaseStateFinished);
        PhotonGlobal.PS.handleLoginDataResquest += new PhotonService.LoginDataResquest(LoginDataRequest);
        PhotonGlobal.PS.handleConnectionReconnected += new PhotonService.ConnectionReconnected(ConnectionReconnected);
        PhotonGlobal.PS.handleUpdateAndCheckTime += new PhotonService.UpdateAndCheckTime(UpdateAndCheckTime);
        PhotonGlobal.PS.handleSquadDataUpdate += new PhotonService.SquadDataUpdate(SquadDataUpdate);
        PhotonGlobal.PS.handleSquadPlayerChange += new PhotonService.SquadPlayerChange(SquadPlayerChange);
        PhotonGlobal.PS.handleSquadInvitation += new PhotonService.SquadInvitation(SquadInvitation);
        PhotonGlobal.PS.handlePlayerChatString += new PhotonService.PlayerChatString(PlayerChatString);
        PhotonGlobal.PS.handlePlayerCamoUpdate += new PhotonService.PlayerCamoUpdate(PlayerCamoUpdate);
        PhotonGlobal.PS.handlePlayerShipCamo += new PhotonService.PlayerShipCamo(PlayerShipCamo);
        PhotonGlobal.PS.handleListSwapShip += new PhotonService.ListSwapShip(ListSwapShip);
        PhotonGlobal.PS.handleGetFleetData += new PhotonService.GetFleetData(GetFleetData);
        PhotonGlobal.PS.handleFleetAddPlayer += new PhotonService.FleetAddPlayer(FleetAddPlayer);
        PhotonGlobal.PS.handleFleetInvitation += new PhotonService.FleetInvitation(FleetInvitation);
        PhotonGlobal.PS.handleFleetAddHarbourSimple += new PhotonService.FleetAddHarbourSimple(FleetAddHarbourSimple);
        PhotonGlobal.PS.handleFleetAddHarbour += new PhotonService.FleetAddHarbour(FleetAddHarbour);
        PhotonGlobal.PS.handleServerHarbourMovementResponse += new PhotonService.ServerHarbourMovementResponse(ServerHarbourMovementResponse);
        PhotonGlobal.PS.handleFleetCancelBattle += new PhotonService.FleetCancelBattle(FleetCancelBattle);
        PhotonGlobal.PS.handleFleetStartBattle += new PhotonService.FleetStartBattle(FleetStartBattle);
        PhotonGlobal.PS.handlePlayerDataUpdate += new PhotonService.PlayerDataUpdate(PlayerDataUpdate);
        PhotonGlobal.PS.handlePlayerStartMission += new PhotonService.PlayerStartMission(PlayerStartMission);
        PhotonGlobal.PS.handleFleetBattleReadyUpdate += new PhotonService.FleetBattleReadyUpdate(FleetBattleReadyUpdate);
        PhotonGlobal.PS.handleUpdateHarbourTime += new PhotonService.UpdateHarbourTime(UpdateHarbourTime);
        // EventStatus is the one subscribed handler whose body appears below. It receives an
        // integer count from the service.
        PhotonGlobal.PS.handleEventStatus += new PhotonService.EventStatus(EventStatus);
    }
    /// <summary>
    /// Mirrors AddNetworkEvent line for line. A freshly constructed delegate still removes the
    /// earlier subscription, because C# delegate removal matches on target object and method, not
    /// on the delegate instance. Removing a delegate that was never added does nothing. If this is
    /// not called before the object goes away, the service keeps a reference to it and keeps
    /// invoking its handlers.
    /// </summary>
    void RemoveNetworkEvent()
    {
        // Any event added in AddNetworkEvent needs a matching line in this method. A missing line
        // leaves that handler attached after the menu is torn down.
        PhotonGlobal.PS.handleDockShipDataUpdate -= new PhotonService.DockShipDataUpdate(DockShipDataUpdate);
        PhotonGlobal.PS.handleDockShipRecordUpdate -= new PhotonService.DockShipRecordUpdate(DockShipRecordUpdate);
        PhotonGlobal.PS.handleDockGunDataUpdate -= new PhotonService.DockGunDataUpdate(DockGunDataUpdate);
        PhotonGlobal.PS.handleDockApplyArmorUpdate -= new PhotonService.DockApplyArmorUpdate(DockApplyArmorUpdate);
        PhotonGlobal.PS.handleModifiedDisplacement -= new PhotonService.ModifiedDisplacement(ModifiedDisplacement);
        PhotonGlobal.PS.handlePlayerNameUsed -= new PhotonService.PlayerNameUsed(PlayerNameUsed);
        PhotonGlobal.PS.handlePlayerRoomUpdate -= new PhotonService.PlayerRoomUpdate(PlayerRoomUpdate);
        PhotonGlobal.PS.handleRequestMissionData -= new PhotonService.RequestMissionData(RequestMissionData);
        PhotonGlobal.PS.handlePlayerCancelBattle -= new PhotonService.PlayerCancelBattle(PlayerCancelBattle);
        PhotonGlobal.PS.handlePlayerStartBattle -= new PhotonService.PlayerStartBattle(PlayerStartBattle);
        PhotonGlobal.PS.handleReceivePlayerReward -= new PhotonService.ReceivePlayerReward(ReceivePlayerReward);
        PhotonGlobal.PS.handlePlayerReceiveNationREXPdata -= new PhotonService.PlayerReceiveNationREXPdata(PlayerReceiveNationREXPdata);
        PhotonGlobal.PS.handleUpdatePlayerProgress -= new PhotonService.UpdatePlayerProgress(UpdatePlayerProgress);
        PhotonGlobal.PS.handleRequestMultiPlayID -= new PhotonService.RequestMultiPlayID(RequestMultiPlayID);
        PhotonGlobal.PS.handleFailToConnect -= new PhotonService.FailToConnect(FailToConnect);
        PhotonGlobal.PS.handleDisconnectedFromServer -= new PhotonService.DisconnectedFromServer(DisconnectedFromServer);
        PhotonGlobal.PS.handleConnectionFailed -= new PhotonService.ConnectionFailed(ConnectionFailed);
        PhotonGlobal.PS.handleServerMessageToPlayer -= new PhotonService.ServerMessageToPlayer(ServerMessageToPlayer);
        PhotonGlobal.PS.handleServerPurchaseResponse -= new PhotonService.ServerPurchaseResponse(ServerPurchaseResponse);
        PhotonGlobal.PS.handlePurchaseStateFinished -= new PhotonService.PurchaseStateFinished(PurchaseStateFinished);
        PhotonGlobal.PS.handleLoginDataResquest -= new PhotonService.LoginDataResquest(LoginDataRequest);
        PhotonGlobal.PS.handleConnectionReconnected -= new PhotonService.ConnectionReconnected(ConnectionReconnected);
        PhotonGlobal.PS.handleUpdateAndCheckTime -= new PhotonService.UpdateAndCheckTime(UpdateAndCheckTime);
        PhotonGlobal.PS.handleSquadDataUpdate -= new PhotonService.SquadDataUpdate(SquadDataUpdate);
        PhotonGlobal.PS.handleSquadPlayerChange -= new PhotonService.SquadPlayerChange(SquadPlayerChange);
        PhotonGlobal.PS.handleSquadInvitation -= new PhotonService.SquadInvitation(SquadInvitation);
        PhotonGlobal.PS.handlePlayerChatString -= new PhotonService.PlayerChatString(PlayerChatString);
        PhotonGlobal.PS.handlePlayerCamoUpdate -= new PhotonService.PlayerCamoUpdate(PlayerCamoUpdate);
        PhotonGlobal.PS.handlePlayerShipCamo -= new PhotonService.PlayerShipCamo(PlayerShipCamo);
        PhotonGlobal.PS.handleListSwapShip -= new PhotonService.ListSwapShip(ListSwapShip);
        PhotonGlobal.PS.handleGetFleetData -= new PhotonService.GetFleetData(GetFleetData);
        PhotonGlobal.PS.handleFleetAddPlayer -= new PhotonService.FleetAddPlayer(FleetAddPlayer);
        PhotonGlobal.PS.handleFleetInvitation -= new PhotonService.FleetInvitation(FleetInvitation);
        PhotonGlobal.PS.handleFleetAddHarbourSimple -= new PhotonService.FleetAddHarbourSimple(FleetAddHarbourSimple);
        PhotonGlobal.PS.handleFleetAddHarbour -= new PhotonService.FleetAddHarbour(FleetAddHarbour);
        PhotonGlobal.PS.handleServerHarbourMovementResponse -= new PhotonService.ServerHarbourMovementResponse(ServerHarbourMovementResponse);
        PhotonGlobal.PS.handleFleetCancelBattle -= new PhotonService.FleetCancelBattle(FleetCancelBattle);
        PhotonGlobal.PS.handleFleetStartBattle -= new PhotonService.FleetStartBattle(FleetStartBattle);
        PhotonGlobal.PS.handlePlayerDataUpdate -= new PhotonService.PlayerDataUpdate(PlayerDataUpdate);
        PhotonGlobal.PS.handlePlayerStartMission -= new PhotonService.PlayerStartMission(PlayerStartMission);
        PhotonGlobal.PS.handleFleetBattleReadyUpdate -= new PhotonService.FleetBattleReadyUpdate(FleetBattleReadyUpdate);
        PhotonGlobal.PS.handleUpdateHarbourTime -= new PhotonService.UpdateHarbourTime(UpdateHarbourTime);
        PhotonGlobal.PS.handleEventStatus -= new PhotonService.EventStatus(EventStatus);
    }

    /// <summary>
    /// Stores the pushed count on dialogue, where other menu code can read it, and shows it in
    /// label textUse[243].
    /// </summary>
    void EventStatus(int eventTimes)
    {
        dialogue.eventTimes = eventTimes;
        // An int's ToString gives plain digits, so a count of 42 shows "Event Count : 42".
        textUse[243].text = "Event Count : " + eventTimes.ToString();

        //event success then trade ship unlock;
        if (eventTimes >= 300)
        {
            // Runs only when the count reaches 300: a count of 300 qualifies and 299 does not. The
            // upgrade list of shipData[82], variant 0, is replaced by a new two-entry array
            // holding 107 and 148, and the previous array is discarded.
            shipData[82].shipData[0].upgradeShip = new int[2];
            shipData[82].shipData[0].upgradeShip[0] = 107;
            shipData[82].shipData[0].upgradeShip[1] = 148;

            // Does the same for shipData[72], variant 0, with a three-entry array of 81, 82 and
            // 149. New arrays are built on every qualifying call, so repeated events rebuild
            // identical lists. A later count under 300 changes nothing, since this method never
            // restores the earlier arrays.
            shipData[72].shipData[0].upgradeShip = new int[3];
            shipData[72].shipData[0].upgradeShip[0] = 81;
            shipData[72].shipData[0].upgradeShip[1] = 82;
            shipData[72].shipData[0].upgradeShip[2] = 149;
        }
    }

    /// <summary>
    /// Sends a research request carrying dock, rexp and number under keys 1 to 3. The server reads
    /// values by key, so the key numbering, not the parameter names, is the contract with the
    /// server.
    /// </summary>
    void PlayerResearchShip(int dock,int rexp,int number)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, rexp },
                    {(byte)3, number}

                        };


            // The third argument, true, asks Photon to send the operation reliably, so it is
            // resent until acknowledged rather than dropped.
            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerResearchShip, parameter, true);

        }catch(System.Exception ex){
            // Any exception from building or sending the request goes back to the caller. Nothing
            // is retried or shown to the player here.
            throw ex;
        }
                  
       
    }
    /// <summary>
    /// Sends a login with account at key 1 and password at key 2.
    /// </summary>
    void LoginDataBack(string account, string password)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, account},
                    {(byte)2, password}
                   
                        };
            

            // The extra arguments choose channel 0 and set Photon's encrypt flag. Only this
            // method, NewRegister and ReconnectToServer pass these arguments; every other request
            // uses the three-argument form.
            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerLoginAccountRequest, parameter, true, 0, true);

        }catch(System.Exception ex){
                throw ex;
        }
    }
    /// <summary>
    /// Registers a new account. invitor is sent as given at key 3, next to the same credential keys
    /// the login uses.
    /// </summary>
    void NewRegister(string account, string password,string invitor)
    {
        try
        {
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, account},
                    {(byte)2, password},
                    {(byte)3, invitor}
                   
                        };
            

            // Uses the same channel and encrypt settings as the login call.
            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerNewAccountRequest, parameter, true, 0, true);

        }catch(System.Exception ex){
            throw ex;
        }
    }
    /// <summary>
    /// Tells the server that playerNum is closing its connection. The method only sends this
    /// request; it does not disconnect the local peer itself.
    /// </summary>
    void CloseConnectionToServer(int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerCloseConnect, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }
    /// <summary>
    /// Sends a reconnect request with pass at key 1 and playerNum at key 2.
    /// </summary>
    void ReconnectToServer(string pass, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                { (byte)1, pass},
                {(byte)2, playerNum}
                    };
            

            // Encrypted on channel 0, matching LoginDataBack.
            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerReconnectToServer, parameter, true, 0, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }


    /// <summary>
    /// Sends a purchase query carrying only num at key 1. Any answer arrives through the events
    /// subscribed in AddNetworkEvent, not through a return value.
    /// </summary>
    void PlayerAskingPurchase(int num)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, num}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.ServerPurchaseRequest, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }

    }
    /// <summary>
    /// Sends a buy request with five keys: shopLevel, click, nameUse, platform and number at keys 1
    /// to 5, in that order. The values are not checked on the client before sending.
    /// </summary>
    void PlayerRequestBuy(int shopLevel, int click, string nameUse, int platform, int number)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                { (byte)1,shopLevel},
                {(byte)2, click},

                {(byte)3, nameUse},
                {(byte)4, platform},
                {(byte)5, number}
                    };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerRequestBuy, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
       
        
        
    }


    /// <summary>
    /// Asks for menu data for playerNum. Sending is asynchronous, so the menu shows nothing new
    /// until a handler runs.
    /// </summary>
    void MenuDataRequest(int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.MenuDataRequest, parameter, true);

        }catch(System.Exception ex){
                throw ex;
        }

        
    }

    /// <summary>
    /// Sends a purchase of a new ship. shipName is the only string, at key 1, followed by nation,
    /// dock and playerNum as ints at keys 2 to 4.
    /// </summary>
    void PlayerRequestNewShip(string shipName, int nation, int dock, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, shipName },
                    {(byte)2, nation},
                    {(byte)3, dock},
                    {(byte)4, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerBuyNewShip, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }

    /// <summary>
    /// Sells gun set sets on ship in dock. playerNum goes last, at key 4, as in most requests here.
    /// </summary>
    void PlayerSellGun(int dock, int ship, int sets ,int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, ship},
                    {(byte)3, sets},
                    {(byte)4, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerSellGun, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }

    /// <summary>
    /// Sells ship from dock. The player number arrives as playerN and is sent at key 3.
    /// </summary>
    void PlayerSellShip(int dock, int ship, int playerN)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, ship},
                    {(byte)3, playerN}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerSellShip, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }

    }
    /// <summary>
    /// Sends nextShip exactly as given. This method does not check that nextShip is a permitted
    /// upgrade of ship.
    /// </summary>
    void PlayerUpgradeShipRequest(int dockUse, int ship, int nextShip, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dockUse },
                    {(byte)2, ship},
                    {(byte)3, nextShip},
                    {(byte)4, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerUpgradeShip, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }

    }
    /// <summary>
    /// Sends dock, ship and the three values deckArmorF, deckArmorM and deckArmorR at keys 3 to 5,
    /// then playerNum at key 6.
    /// </summary>
    void PlayerModifyArmorDeck(int dock, int ship, int deckArmorF, int deckArmorM, int deckArmorR , int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, ship},
                    {(byte)3, deckArmorF},
                    {(byte)4, deckArmorM},
                    {(byte)5, deckArmorR},
                    {(byte)6, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerModifyArmorDeck, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }
    /// <summary>
    /// Uses the same six-key layout as PlayerModifyArmorDeck. Only the op code tells the two apart,
    /// so calling the wrong method would send belt values as deck values, or the other way round.
    /// </summary>
    void PlayerModifyArmorBelt(int dock, int ship, int beltArmorF, int beltArmorM, int beltArmorR, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, ship},
                    {(byte)3, beltArmorF},
                    {(byte)4, beltArmorM},
                    {(byte)5, beltArmorR},
                    {(byte)6, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerModifyArmorBelt, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }
    /// <summary>
    /// This request has nine keys, the most of any here, and it is the only ship-changing request
    /// without a player number. slot is sent at key 9.
    /// </summary>
    void PlayerModifyGunData(int dock, int ship, int sets, int gun, int typeA, int typeB, int bulletA, int bulletB, int slot)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock },
                    {(byte)2, ship},
                    {(byte)3, sets},
                    {(byte)4, gun},
                    {(byte)5, typeA},
                    {(byte)6, typeB},
                    {(byte)7, bulletA},
                    {(byte)8, bulletB},
                    {(byte)9, slot}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerModifyGunData, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }

    }

    /// <summary>
    /// Sends the shipName string unchanged at key 1. The client performs no length or emptiness
    /// check.
    /// </summary>
    void PlayerApplyNewName(string shipName, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, shipName},
                    {(byte)2, playerNum}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerApplyNewName, parameter, true);

        }catch(System.Exception ex){
            throw ex;
        }
        
    }

    /// <summary>
    /// Requests a battle slot. Key 3 is filled from Wars_Values.version rather than from a
    /// parameter, so every battle request carries the client's version value without callers
    /// supplying it. playerNum and type follow at keys 4 and 5.
    /// </summary>
    void RequestBattleSlot(int dock, int platform, int playerNum, int type)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                        { (byte)1, dock},
                        {(byte)2, platform},
                        {(byte)3, Wars_Values.version},
                        {(byte)4, playerNum},
                        {(byte)5, type}
                        };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerWantBattle, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
            
    }

    /// <summary>
    /// Sends only playerNum; no dock or slot is named in the cancel.
    /// </summary>
    void CancelBattleSlot(int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                { (byte)1, playerNum}
                    };
            

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerCancelBattle, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
        
    }

    /// <summary>
    /// Sends dock, cost and playerNum. cost is the value the caller computed, sent as is.
    /// </summary>
    void RepairWithNormal(int dock, int cost, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock},
                    {(byte)2, cost},
                    {(byte)3, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerRepairShip, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
        
    }

    /// <summary>
    /// Uses the same three keys as RepairWithNormal; only the op code differs.
    /// </summary>
    void RepairWithGold(int dock, int cost, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock},
                    {(byte)2, cost},
                    {(byte)3, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerRepairWithGold, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }

    }

    /// <summary>
    /// Reports a finished repair for dock with two keys.
    /// </summary>
    void PlayerDockRepairFinish(int dock, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock},
                    {(byte)2, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerDockRepairFinish, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }

    }

    /// <summary>
    /// Asks for data on mission position pos for dock. The subscribed RequestMissionData event
    /// shares the op code's name.
    /// </summary>
    void MissionDataBack(int dock, int pos, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock},
                    {(byte)2, pos},
                    {(byte)3, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.RequestMissionData, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }

    }

    /// <summary>
    /// Sends a mission request with playerCount at key 1, then nation, missNum and playerNum.
    /// </summary>
    void PlayerRequestMission(int playerCount, int nation, int missNum, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, playerCount},
                    {(byte)2, nation},
                    {(byte)3, missNum},
                    {(byte)4, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerWantMission, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
    }

    /// <summary>
    /// Sends the squad name string at key 1, followed by the dock and ship the player brings.
    /// </summary>
    void PlayerCreateSquadRequest(string sqName, int dock, int ship, int playerNum)
    {
       
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, sqName},
                    {(byte)2, dock},
                    {(byte)3, ship},
                    {(byte)4, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.CreateNewSquadRequest, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }       
    }
    /// <summary>
    /// Joins squad sqID using the same four-key shape as the create request, with an int id in
    /// place of the name.
    /// </summary>
    void PlayerJoinSquad(int sqID, int dock, int ship, int playerNum)
    {
       
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, sqID},
                    {(byte)2, dock},
                    {(byte)3, ship},
                    {(byte)4, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerJoinSquad, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }       
    }

    /// <summary>
    /// Sends ready at key 5, the only bool parameter in these requests. sqNum and pos identify the
    /// squad position being set.
    /// </summary>
    void PlayerSetSquadReady(int dock, int ship, int sqNum, int pos, bool ready, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dock},
                    {(byte)2, ship},
                    {(byte)3, sqNum},
                    {(byte)4, pos},
                    {(byte)5, ready},
                    {(byte)6, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerSetSquadReady, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
    }

    /// <summary>
    /// Invites a player by the name string pName at key 1 into squad sqNum. The op code is used as
    /// it is spelled.
    /// </summary>
    void InvitePlayerToSquad(string pName, int sqNum,int playerNum)
    {
        
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, pName},
                    {(byte)2, sqNum},
                    {(byte)3, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.InviteSquadiorn, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
       
    }

    /// <summary>
    /// Sends the name to check at key 2, between the int keys dockUse and number.
    /// </summary>
    void PlayerRequestShipName(int dockUse, string nameEntered, int number)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, dockUse},
                    {(byte)2, nameEntered},
                    {(byte)3, number}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerCheckShipName, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }      
    }

    /// <summary>
    /// Removes the member at position pos from squad sqNum on behalf of playerNum.
    /// </summary>
    void SquadKickPlayer(int pos, int sqNum, int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, pos},
                    {(byte)2, sqNum},
                    {(byte)3, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.SquadKickPlayer, parameter, true);
        }catch(System.Exception ex){
            throw ex;
        }
    }



    /// <summary>
    /// Sends only playerNum; no squad number is included in the request.
    /// </summary>
    void PlayerLeaveSquad(int playerNum)
    {
        try{
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, playerNum}
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerLeaveSquad, parameter, true);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
            
    }

    /// <summary>
    /// Sends the reply to a squad invitation. It has the same four keys as PlayerJoinSquad (squad,
    /// dock, ship, player) but a different op code.
    /// </summary>
    void SquadInviteResponse(int sqNum, int dock, int ship , int playerNum)
    {

        try
        {
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, sqNum},
                    {(byte)2, dock},
                    {(byte)3, ship},
                    {(byte)4, playerNum}
                        };


            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.SquadInviteResponse, parameter, true);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }



    /// <summary>
    /// Sends native at key 1 and playerNum at key 2. The trailing comma after the last entry is
    /// legal in a C# collection initializer.
    /// </summary>
    void PlayerJoinChatRoom(int native, int playerNum)
    {
        try
        {
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, native},
                    {(byte)2, playerNum},
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerJoinChatRoom, parameter, true);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }


    /// <summary>
    /// Uses the same two-key layout as PlayerJoinChatRoom; only the op code differs.
    /// </summary>
    void PlayerLeaveChatRoom(int native, int playerNum)
    {
        try
        {
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, native},
                    {(byte)2, playerNum},
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerLeaveChatRoom, parameter, true);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Sends a chat message with channel at key 1, native at key 2, the text string at key 3 and
    /// playerNum at key 4. The text is sent as given, with no length check here.
    /// </summary>
    void PlayerSendChatString(int channel,int native, string text, int playerNum)
    {
        try
        {
            var parameter = new Dictionary<byte, object>{
                    { (byte)1, channel},
                    { (byte)2, native},
                    {(byte)3, text},
                    {(byte)4, playerNum},
                        };
			

            PhotonGlobal.PS.Peer.OpCustom((byte)OperationCode.PlayerChatString, parameter, true);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }




}
