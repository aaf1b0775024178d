/*
 * Wraps one Photon UDP peer for a Unity client. Connect creates the peer with this object as its
 * listener. Service is polled so the peer can deliver callbacks. A background thread flushes
 * queued outgoing commands every 200 ms once connected. OnStatusChanged tracks connection state,
 * starts encryption right after connecting, and turns each disconnect status it lists into a
 * connection-failed or disconnected event. OnEvent decodes each server event by its code, casts
 * parameters keyed 1, 2, 3 … in order, and raises the matching public event; a login request that
 * arrives before encryption is ready is held under a lock and replayed later.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// 與photon服務溝通及接受處理，所有封包處理都處理好係在這Scipt里頭，看到這邊如果你覺得對可以直接無視啦XD
/// </summary>
public class PhotonService : IPhotonPeerListener
{
    #region "用這個thread把photon送出去的訊息"
    /// <summary>
    /// Static, so it is shared by all instances. Only the first PhotonService constructed starts
    /// the sending thread, and later instances start none. That one thread keeps reading the peer
    /// and serverConnected of the instance that created it.
    /// </summary>
    private static bool threadStarted = false;
    /// <summary>
    /// Static lock shared by all instances. It guards encrypting, isLoginDataRequested and
    /// loginDataRequestedBool, so the check in OnEvent code 1 and the replay in the
    /// EncryptionEstablished status cannot interleave.
    /// </summary>
    private static System.Object encryptingLock = new System.Object();
    /// <summary>
    /// Set only in the instance whose constructor started the thread and null in all later ones.
    /// Nothing here joins or aborts it; the thread ends when its loop sees PhotonGlobal.EndGame.
    /// </summary>
    private System.Threading.Thread photonBg;

    public PhotonService()
    {
        peer = null;
        serverConnected = false;
        debugMessage = string.Empty;
        if (!threadStarted)
        {
            // The ThreadStart delegate binds this instance, so PhotonBackgroundOutGoing reads this
            // object's peer and serverConnected fields for the whole life of the thread.
            photonBg = new System.Threading.Thread(new System.Threading.ThreadStart(PhotonBackgroundOutGoing));
            photonBg.Start();
            threadStarted = true;
        }
    }

    /// <summary>
    /// Runs on its own thread until PhotonGlobal.EndGame becomes true, waking every 200 ms. It
    /// touches the shared counter PhotonGlobal.NeedBgThread only while connected. Each connected
    /// tick adds 1 to the counter, and once the counter is at least 5 each tick also flushes the
    /// peer's outgoing queue. Suppose the counter starts at 0 and no other code changes it. Ticks
    /// one to five raise it to 5 without sending, and the sixth tick, about one second after
    /// connecting, is the first to send.
    /// </summary>
    private void PhotonBackgroundOutGoing()
    {
        // EndGame is the only exit. Until it turns true the thread keeps sleeping and looping,
        // even while disconnected, and just skips the work.
        while (!PhotonGlobal.EndGame)
        {
            if (serverConnected)
            {
                // Sending is gated on the shared counter. The flush happens only after enough
                // connected ticks have pushed the counter to 5, unless other code sets it
                // directly.
                if (PhotonGlobal.NeedBgThread >= 5)
                {
                    // The field is copied into a local before the null check. OnStatusChanged sets
                    // peer to null on disconnect from another thread, and reading the field twice
                    // could pass the check and then call through null.
                    PhotonPeer outgoing = peer;
                    if (outgoing != null)
                    {
                        // SendOutgoingCommands pushes whatever the peer has queued. Outgoing
                        // traffic therefore keeps moving even between the calls to Service.
                        outgoing.SendOutgoingCommands();
                    }
                }
                // Incremented on every connected tick, whether or not a send happened. Once past 5
                // it keeps growing, so the gate stays open unless other code lowers the counter.
                PhotonGlobal.NeedBgThread++;
            }
            // The fixed 200 ms pause limits this thread to at most five flushes per second.
            System.Threading.Thread.Sleep(200);
        }
    }
    #endregion

    /// <summary>
    /// The current connection. Connect replaces it on each attempt, and OnStatusChanged sets it to
    /// null in each disconnect case it handles. Service and Disconnect check for null before using
    /// it.
    /// </summary>
    protected PhotonPeer peer = null;
    /// <summary>
    /// True from the Connect status until one of the disconnect statuses. The background thread
    /// reads it to decide whether to send. OnEvent code 1 reads it to decide whether a login
    /// request must wait.
    /// </summary>
    protected bool serverConnected = false;
    /// <summary>
    /// True from the start of Connect until a status settles the attempt. TimeoutDisconnect reads
    /// it to tell a failed attempt from a lost connection. The Connect status and each disconnect
    /// case clear it.
    /// </summary>
    protected bool connecting = false;
    /// <summary>
    /// Holds only the latest text passed to DebugReturn; each new message overwrites the previous
    /// one.
    /// </summary>
    protected string debugMessage = string.Empty;

    public PhotonPeer Peer { get { return peer; } }
    public bool ServerConnected { get { return serverConnected; } }
    public string DebugMessage { get { return debugMessage; } }

    #region "Net動作"
    /// <summary>
    /// Builds the address as IP, a colon, then the port. For example, IP "host" with Port 1234
    /// gives "host:1234". It creates a fresh UDP peer with this object as listener and asks it to
    /// connect to the named application. A false return means the attempt could not start, and this
    /// is reported at once through ConnectEvent(false). Otherwise the result arrives later through
    /// OnStatusChanged while Service is being called. Success is not reported through ConnectEvent
    /// here; callers can read ServerConnected instead.
    /// </summary>
    public void Connect(string IP, int Port, string ServerName)
    {
        try
        {
            string serverAddress = IP + ":" + Port.ToString();
            // Set before the peer exists. A TimeoutDisconnect during this attempt is then
            // classified as a connection failure rather than a disconnect.
            connecting = true;
            // Passing this registers the class as the peer's IPhotonPeerListener. That is how
            // OnStatusChanged, OnEvent and DebugReturn receive their input.
            peer = new PhotonPeer(this, ConnectionProtocol.Udp);
            if (!peer.Connect(serverAddress, ServerName))
            {
                ConnectEvent(false);
            }
        }
        catch (Exception ex)
        {
            // On an exception, ConnectEvent(false) is raised first and the exception is then
            // rethrown. Subscribers hear of the failure before the caller sees the exception.
            ConnectEvent(false);
            throw ex;
        }
    }

    /// <summary>
    /// Only asks the peer to close. State is not cleared here; OnStatusChanged clears it when the
    /// peer later reports a disconnect status during Service. Does nothing when no peer exists.
    /// </summary>
    public void Disconnect()
    {
        try
        {
            if (peer != null) peer.Disconnect();
        }
        catch (Exception ex) { throw ex; }
    }

    /// <summary>
    /// Must be called regularly, for example from a Unity update loop. Photon's Service sends
    /// queued commands and dispatches received ones, and OnStatusChanged and OnEvent run inside
    /// this call. All events raised from them therefore run on the thread that calls Service. Does
    /// nothing when there is no peer.
    /// </summary>
    public void Service()
    {
        try
        {
            if (peer != null)
            {
                peer.Service();
            }
        }
        catch (Exception ex) { throw ex; }
    }
    #endregion

    #region "IPhotonPeerListener"
    /// <summary>
    /// The level is ignored. Only the text is kept, readable through DebugMessage, and it is
    /// overwritten by the next call.
    /// </summary>
    public void DebugReturn(DebugLevel level, string message)
    {
        debugMessage = message;
    }

    /// <summary>
    /// Operation responses are dropped. All handling in this class goes through OnStatusChanged and
    /// OnEvent.
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse) 
    { 
    }

    /// <summary>
    /// Maps each peer status to state changes and events, and writes every status name to the Unity
    /// log first. Statuses without a case are only logged. An exception thrown inside a case is
    /// caught and logged rather than passed back into the peer. This includes one from raising an
    /// event that has no subscriber.
    /// </summary>
    public void OnStatusChanged(StatusCode statusCode)
    {
        UnityEngine.Debug.Log(statusCode.ToString());
        try
        {
            switch (statusCode)
            {
                // The transport is up, so the flags are updated and encryption starts at once.
                // encrypting is set inside the lock before EstablishEncryption is called. A login
                // request arriving in OnEvent during the exchange is then stored instead of
                // raised.
                case StatusCode.Connect:
                    {
                        serverConnected = true;
                        connecting = false;
                        lock (encryptingLock)
                        {
                            encrypting = true;
                            peer.EstablishEncryption();
                        }
                        // Gives a 30000 ms (30 s) timeout before an unresponsive server counts as
                        // lost. SentCountAllowance 30 lets a reliable command be resent up to 30
                        // times before the peer disconnects.
                        peer.DisconnectTimeout = 30000;
                        peer.SentCountAllowance = 30;
                        Debug.Log(peer.MaximumTransferUnit);
                    } break;

                // Encryption is ready. If OnEvent stored a login request while connecting or
                // encrypting, it is raised now with the stored flag and cleared, and then the
                // encrypting state ends. Both steps happen inside the lock. A request in OnEvent
                // is therefore either stored before this check and replayed here, or arrives
                // afterwards, sees encrypting false and is raised directly.
                case StatusCode.EncryptionEstablished:
                {
                    lock (encryptingLock)
                    {
                        if (isLoginDataRequested)
                        {
                            // The handler runs while encryptingLock is held. A slow handler delays
                            // any OnEvent code 1 waiting for the same lock.
                            this.handleLoginDataResquest(loginDataRequestedBool);
                            isLoginDataRequested = false;
                        }
                        encrypting = false;
                    }
                } break;

                // Without encryption the connection is closed. Clearing peer and the flags is left
                // to the disconnect status the peer reports afterwards.
                case StatusCode.EncryptionFailedToEstablish:
                {
                    peer.Disconnect();
                } break;

                // A timeout while connecting is still true counts as a failed connection. A
                // timeout after the link was up counts as a disconnect. The peer reference is
                // dropped before the handler runs, so handlers see Peer as null and
                // ServerConnected as false. The text passed is the status name,
                // "TimeoutDisconnect".
                case StatusCode.TimeoutDisconnect:
                {
                    peer = null;
                    serverConnected = false;
                    if (connecting)
                        handleConnectionFailed(StatusCode.TimeoutDisconnect.ToString());
                    else
                        handleDisconnectedFromServer(StatusCode.TimeoutDisconnect.ToString());
                    // Cleared after the handler, so the handler's branch was chosen from the
                    // attempt's state. The next connection starts from a clean value.
                    connecting = false;
                } break;

                // The server refused at its user limit. This is always reported as a connection
                // failure, whatever connecting holds.
                case StatusCode.DisconnectByServerUserLimit:
                {
                    peer = null;
                    serverConnected = false;
                    handleConnectionFailed(StatusCode.DisconnectByServerUserLimit.ToString());
                    connecting = false;
                } break;

                // DisconnectByServer, Disconnect and DisconnectByServerLogic all clear state the
                // same way. Each reports through handleDisconnectedFromServer with its own status
                // name as text, for example "DisconnectByServerLogic".
                case StatusCode.DisconnectByServer:
                {
                    peer = null;
                    serverConnected = false;
                    handleDisconnectedFromServer(StatusCode.DisconnectByServer.ToString());
                    connecting = false;
                } break;

                case StatusCode.Disconnect:
                {
                    peer = null;
                    serverConnected = false;
                    handleDisconnectedFromServer(StatusCode.Disconnect.ToString());
                    connecting = false;
                } break;

                case StatusCode.DisconnectByServerLogic:
                {
                    peer = null;
                    serverConnected = false;
                    handleDisconnectedFromServer(StatusCode.DisconnectByServerLogic.ToString());
                    connecting = false;
                } break;

                // An exception while opening the connection is reported as a connection failure,
                // with the text "ExceptionOnConnect".
                case StatusCode.ExceptionOnConnect:
                {
                    peer = null;
                    serverConnected = false;
                    handleConnectionFailed(StatusCode.ExceptionOnConnect.ToString());
                    connecting = false;
                } break;
            }
        }
        catch(Exception ex)
        {
            // The exception is logged and swallowed, so a failing handler does not leave the
            // peer's callback with an exception. The state changes made before the failure remain.
            UnityEngine.Debug.Log(ex.ToString());
        }
    }
    #endregion
    #region "EvenList"
    /// <summary>
    /// Integer message codes grouped in blocks of ten by feature. Login is 1–4, menu 11–16,
    /// missions 21–22, shop 31–33, dock 41–57, chat 61–63, squad 71–77, fleet 81–88, battle loading
    /// 91–95, in-battle 101–114 and server status 235–236. Numbers are skipped between entries, and
    /// every value is below 256, the byte range of Photon codes.
    /// </summary>
    public enum ClientEventCode : int
    {
        LoginDataBack = 1, //客戶端通知處理完成或請求重新登入
        NewRegister = 2, //使用者提出新的登入資料
        ReconnectToServer = 3, //通知玩家與server連線中
        CloseConnectionToServer = 4, //通知玩家關閉與server連線

        MenuDataRequest = 11, //玩家與伺服器基礎連線成功
        PlayerDockPosChangeRequest = 12, // 玩家於船塢頁面要求變更正在用的船資料
        RequestBattleSlot = 13, //玩家於遊戲選單要求開始對戰，伺服器給予符合條件的遊戲房號
        CancelBattleSlot = 15, //玩家取消多人對戰
        PlayerApplyNewName = 16, //玩家申請新名字

        MissionDataBack = 21, //任務內容回復
        PlayerRequestMission = 22, //玩家於任務頁要求觀看特定任務
        
        PlayerRequestNewShip = 31, //玩家要求發現新型戰艦
        PlayerAskingPurchase = 32, //玩家提出可否購買的詢問
        PlayerRequestBuy = 33, //玩家要求以金錢購買項目

        PlayerResearchShip = 41, //玩家使用研究室頁籤發現新型戰艦
        PlayerSellGun = 42, //玩家於研究室販賣船塢中的武器
        PlayerSellShip = 43, //玩家於船塢販賣船隻
        PlayerUpgradeShipRequest = 44, //請求將船隻提升排水量區間
        PlayerModifyArmorDeck = 45, //玩家於船塢調整艦橋/甲板裝甲
        PlayerModifyArmorBelt = 46, //玩家於船塢調整火藥庫/水線裝甲
        PlayerModifyGunData = 47, //玩家於船塢調整武器配置或實際武裝
        PlayerRequestShipName = 48, //玩家要求修改船隻名稱
        PlayerChangeCamoRequest = 49, //玩家於船塢調整船隻或調整外觀

        RepairWithNormal = 55, //玩家於船塢使用一般船修復該船隻
        RepairWithGold = 56, //玩家於船塢使用金幣船修復該船隻
        PlayerDockRepairFinish = 57, //玩家時間到，送出修復完成訊息

        PlayerJoinChatRoom = 61, //玩家進入聊天室
        PlayerLeaveChatRoom = 62, //玩家離開目前的聊天室
        PlayerSendChatString = 63, //玩家輸入文字送出到聊天室，沒打字不送出

        PlayerCreateSquadRequest = 71, //玩家要求創造小隊
        PlayerJoinSquad = 72, //玩家直接興厚其他人所創造的小隊
        PlayerSetSquadReady = 73, //玩家設定自己在小隊中為已準備
        InvitePlayerToSquad = 74, //玩家邀請其他人加入小隊，得送認證是否有權送出邀請
        SquadKickPlayer = 75, //小隊隊長中的刪除玩家地方
        PlayerLeaveSquad = 76, //玩家離開小隊
        SquadInviteResponse = 77, //玩家對邀請的回應，使用非同訊息所以再放一次broadcast

        PlayerCreateFleetRequest = 81, //玩家要求創立船隊
        PlayerModifyFleetRequest = 82, //玩家要求修改船隊訊息，發布者權限認定
        PlayerModifyFleetMemberRequest = 83, //玩家要求修改船隊成員訊息，權限認定
        PlayerJoinFleetRequest = 84, //玩家要求加入船隊
        playerHarbourArrival = 85, //關閉遊戲前交代下回登入狀態
        PlayerHarbourMovementRequest = 86, //玩家要求據點的移動動作
        JoinFleetBattle = 87, //玩家參加船隊戰
        PlayerHarbourInfoRequest = 88, //要求船隊據點的資料與狀態

        PlayerBattleSceneLoaded = 91, //玩家表示場景已完整讀取
        PlayerBattleSceneReady = 92, //玩家表示確認場景讀取完成，可以開始跳是啥這個船隻出海了
        PlayerMissionLoaded = 93, //玩家表示場景已完整載入，船和戰務即將生成
        PlayerStatus = 94, //傳送玩家的狀況描述，除錯用
        PlayerDataStatusBack = 95, //db玩家要求回復固定值以避免錯誤

        PlayerChangeAmmoSet = 101, //玩家變更使用之彈藥設定
        BattleRoomPlayerQuit = 102, //玩家離開戰場
        BattleRoomPlayerQuitSP = 103, //玩家於單人戰場提出離開
        ReturnMenuReceived = 104, //戰鬥端返回大廳封包
        MissionHitTarget = 105, //擊中任務內物件專屬封包
        MultiPlayHitTarget = 106, //擊中敵對船隻專用封包
        PlayerUseSmoke = 107, //玩家使用/停止使用煙幕
        PlayerMissionRespon = 108, //任務戰中自己失敗或成功送出用封包
        PlayerFireGun = 109, //玩家發射甜蜜攻擊一發
        PlayerSyncPosA = 110, //玩家戰場同步彼此位置資訊A用
        PlayerSyncPosB = 111, //玩家戰場同步彼此位置資訊B用
        playerSyncCon = 112, //玩家戰場同步開關邏輯用
        SendPlayerCapturing = 113, //檢查是否更動戰區旗幟，有就送出
        PlayerCommanderLock = 114, //送出旗艦所鎖定的目標其自您

        /// <summary>
        /// 235 and 236 are also the literal codes OnEvent handles with handleGivePlayerStatus and
        /// handleEventStatus.
        /// </summary>
        GivePlayerStatus = 235, //伺服器分析後讀取的資料回傳
        SendEventStatus = 236, //伺服器事件狀況用的
    }
    #endregion

    #region "Event實作定義"
    #region "用於OnStatusChanged"
    /// <summary>
    /// ConnectEventHandler carries success as a bool. The two string delegates receive either a
    /// StatusCode name from OnStatusChanged or a server-supplied string from OnEvent codes 6 and 7.
    /// </summary>
    public delegate void ConnectEventHandler(bool ConnectStatus);
    public delegate void DisconnectedFromServer(string statusCode);
    public delegate void ConnectionFailed(string statusCode);
    #endregion
    #region "Login類事件"
    /// <summary>
    /// Each signature fixes the types and order that OnEvent reads from keys 1 to N.
    /// LoginedChangeScene matches code 2: strings at keys 1 and 2, ints at 3 and 4, and a bool at
    /// 5.
    /// </summary>
    public delegate void LoginedChangeScene(string playerName, string access, int playerNum, int progress, bool test);
    public delegate void PlayerNameUsed();
    public delegate void UpdateAndCheckTime(int serverTime);
    public delegate void LoginDataResquest(bool nextServer);
    public delegate void ConnectionReconnected(string pass);
    public delegate void FailToConnect(int message);
    #endregion
    #region "船塢中資料，玩家本身 狀態事件"
    public delegate void UpdatePlayerProgress(int progress);
    /// <summary>
    /// Matches code 9: ints at keys 1–3, a string at key 4 and an int at key 5.
    /// </summary>
    public delegate void PlayerDataUpdate(int normalM, int goldM, int dockOwned, string playName, int pTime);
    public delegate void PlayerReceiveNationREXPdata(int nation, int us, int ijn, int ru, int km, int sn, int mn, int rm);
    /// <summary>
    /// Nine values matching keys 1–9 of code 15. Key 3 must be a string and key 5 a bool; the rest
    /// are ints.
    /// </summary>
    public delegate void DockShipDataUpdate(int dock, int ship, string shipName, int repairTime, bool repair, int level, int exp, int displacement, int camouflage);
    public delegate void DockShipRecordUpdate(int dock, int buildDate, int shipSunk, int win, int serviceTime);
    public delegate void DockApplyArmorUpdate(int dock, int ship, int deckf, int deckm, int deckr, int beltf, int beltm, int beltr);
    public delegate void DockGunDataUpdate(int dock, int ship, int sets, int gunID, int aType, int aBullets, int bType, int bBullets);
    /// <summary>
    /// Eight separate bools, one per camouflage slot 0–7, filled from keys 3–10 of code 19 after
    /// the dock and ship ints at keys 1 and 2.
    /// </summary>
    public delegate void PlayerShipCamo(int dock, int ship, bool camo0, bool camo1, bool camo2, bool camo3, bool camo4, bool camo5, bool camo6, bool camo7);
    public delegate void PlayerCamoUpdate(int dock, int ship, int camouflage);
    public delegate void ListSwapShip(int shipAID, int shipBID);
    public delegate void ModifiedDisplacement(int dock, int dis, int moneyN);
    public delegate void PlayerChatString(int chan, string name, string text);
    #endregion
    #region "單對戰場房間事件"
    public delegate void RequestMultiPlayID();
    public delegate void PlayerCancelBattle();
    /// <summary>
    /// Shares its parameter shape with FleetStartBattle: four ints and a bool, read from keys 1–5
    /// of codes 32 and 98 respectively.
    /// </summary>
    public delegate void PlayerStartBattle(int scene, int group, int match, int condition, bool reli);
    public delegate void PlayerRoomUpdate(int room, int dd, int cl, int ca, int bc, int bb, int ss, bool battleRate);
    /// <summary>
    /// Matches code 35: an int gun index at key 1 followed by five floats at keys 2–6.
    /// </summary>
    public delegate void SetGunStatus(int gun, float shootForce, float reload, float sx, float sy, float rot);
    public delegate void ReceiveRandomTable(int index, float value);
    #endregion
    #region "任務戰場房間事件"
    public delegate void RequestMissionData(int room, int pos);
    public delegate void PlayerStartMission(int nation, int missNum, int stages, int condition);
    public delegate void PlayerStageClearNext();
    public delegate void ServerMessageToPlayer(int message);
    #endregion
    #region "戰場端 訊息 事件"
    /// <summary>
    /// Matches code 50. Keys 4 and 8 are strings and every other key is an int.
    /// </summary>
    public delegate void CreatePlayerWarship(int ship, int displacement, int team, string playerName, int playerNum, int camoflage, int id, string tagName);
    public delegate void ReceiveShipArmor(int playerNum, int deckF, int deckM, int deckR, int beltF, int beltM, int beltR);
    public delegate void ReceivePlayerPosition(int num, string name, string sqName, int level, float posX, float posY, float posZ, float rotY);
    public delegate void ReceiveGunsSet(int gun, int sets, int playerNum, int typeA, int bulletA, int typeB, int bulletB);
    /// <summary>
    /// Thirteen ints matching keys 1–13 of code 55, the longest all-int event in OnEvent.
    /// </summary>
    public delegate void PlayerBattleStatusUpdate(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp, int s, int p, int t);
    public delegate void PlayerShipBattleSunk(int playerNum);
    /// <summary>
    /// Fourteen values from code 57. Ints sit at keys 1–3, floats at keys 4–9, an int at key 10,
    /// floats at keys 11–13 and an int at key 14.
    /// </summary>
    public delegate void PlayerFireWeapon(int ammoSetUsing, int barrelUse, int gunNum, float firePosX, float firePosY, float firePosZ, float fireDirX, float fireDirY, float fireDirZ, int hitID, float numX, float numY, float numB, int viewID);
    public delegate void PlayerShipSmoking(int playerNum);
    #endregion
    #region "船隻軍隊房間事件"
    public delegate void SquadDataUpdate(int sqID, string sqname, int playerPos, int sqNum);
    public delegate void SquadPlayerChange(int pos, string pname, int shipID, bool ready);
    public delegate void SquadInvitation(string pName, int sqNum);
    #endregion
    #region "遊戲戰後狀態送回房間事件"
    public delegate void PlayerReturnMenuWithResult(int win);
    public delegate void PlayerReturnMenu();
    public delegate void ReturnMenuNow();
    public delegate void ReceivePlayerReward(int dock, int shipDes, int hits, int money, int exp, int pmoney, int pexp, bool levelUp, bool isPre);
    #endregion
    #region "玩家同步用"
    /// <summary>
    /// Position sync is split across codes 75 and 76, each carrying three floats. Code 77 carries
    /// five control floats. All three begin with an int view ID at key 1 and end with an int at
    /// their last key.
    /// </summary>
    public delegate void OnSynchronizationPosA(int viewID, float px, float pz, float ry, int pCode);
    public delegate void OnSynchronizationPosB(int viewID, float py, float rx, float rz, int pCode);
    public delegate void OnSynchronizationCon(int viewID, float sp, float ta, float sa, float fa, float fc, int pCode);
    #endregion
    #region "船隊相關用"
    /// <summary>
    /// Matches code 90: ints at keys 1–2, strings at 3–4, ints at 5–8 and a bool at 9.
    /// </summary>
    public delegate void GetFleetData(int fID, int num, string fName, string fTag, int fState, int fCreationDate, int level, int exp, bool fPublic);
    public delegate void FleetAddPlayer(int pID, int pNum, string pName, int pLoginTime, int pRole, bool online, int pLocation);
    public delegate void FleetInvitation(string sPlayerName, string fName, string fTag, int fID);
    public delegate void FleetAddHarbourSimple(int ID, int fleetID);
    public delegate void FleetAddHarbour(int ID, string fleetOccupied, string fleetOccupiedTag, int winScore, int lastScore, int warStatus);
    public delegate void ServerHarbourMovementResponse(int pID, int harbour, int timeLeft);
    public delegate void FleetCancelBattle();
    public delegate void FleetStartBattle(int scene, int group, int match, int condition, bool reli);
    public delegate void FleetBattleReadyUpdate();
    public delegate void ReceiveCaptureData(int capturePointIndex, float capturePercentage);
    #endregion
    #region "Shop"
    /// <summary>
    /// Code 200 raises the parameterless PurchaseStateFinished. Code 201 passes the bool at key 1
    /// to ServerPurchaseResponse.
    /// </summary>
    public delegate void PurchaseStateFinished();
    public delegate void ServerPurchaseResponse(bool canPurchase);
    #endregion
    #region "資料同步"
    /// <summary>
    /// GivePlayerStatus takes a float and EventStatus an int, matching the single key 1 of codes
    /// 235 and 236.
    /// </summary>
    public delegate void GivePlayerStatus(float t);
    public delegate void EventStatus(int t);
    public delegate void ServerStatusBack(int fps, int ength, int loginK, int maxPlayer, int totalLogin, float redeemSIP, int addedShip,
                                     int spRoomPlayed, int mpRoomPlayed, int addedGun, int newReg, bool restart, bool maintenance,
                                     int missionLi, int pRoomPlaying, int roomLis, int mpRoomWaiting, int mpRoomPlaying, int mpPlayingPlayer,
                                     int iCreated, int aiPlaying, float diff, float diffd, bool kickop, bool kickod, int opTimes, int odTimes, int jam, int commandCalled);
    public delegate void SendCapturePointData(int point, int team, int cp);
    #endregion
    #region "Mobile Wrap"
    /// <summary>
    /// OnEvent raises these three from code 230 (a string), code 59 (two ints) and code 100 (three
    /// ints).
    /// </summary>
    public delegate void UpdateGameWithLink(string link);
    public delegate void CommanderLockTarget(int from, int target);
    public delegate void UpdateHarbourTime(int ID, int start, int end);
    #endregion
    #endregion

    #region "Event執行"
    /// <summary>
    /// Public events that game code subscribes to, one per delegate above. Each is raised directly
    /// without a null check. An event with no subscriber therefore throws NullReferenceException
    /// when its code arrives, and OnEvent or OnStatusChanged catches and logs it.
    /// </summary>
    public event ConnectEventHandler ConnectEvent;
    /// <summary>
    /// Raised in one of two places: directly from OnEvent code 1, or later from the
    /// EncryptionEstablished status with the flag that was stored.
    /// </summary>
    public event LoginDataResquest handleLoginDataResquest;
    public event LoginedChangeScene handleLoginedChangeScene;
    public event UpdateAndCheckTime handleUpdateAndCheckTime;
    public event ConnectionReconnected handleConnectionReconnected;
    public event FailToConnect handleFailToConnect;
    public event DisconnectedFromServer handleDisconnectedFromServer;
    public event ConnectionFailed handleConnectionFailed;
    public event PlayerDataUpdate handlePlayerDataUpdate;
    public event PlayerReceiveNationREXPdata handlePlayerReceiveNationREXPdata;
    public event UpdatePlayerProgress handleUpdatePlayerProgress;
    public event PlayerNameUsed handlePlayerNameUsed;
    public event DockShipDataUpdate handleDockShipDataUpdate;
    public event DockShipRecordUpdate handleDockShipRecordUpdate;
    public event DockApplyArmorUpdate handleDockApplyArmorUpdate;
    public event DockGunDataUpdate handleDockGunDataUpdate;
    public event PlayerShipCamo handlePlayerShipCamo;
    public event PlayerCamoUpdate handlePlayerCamoUpdate;
    public event ListSwapShip handleListSwapShip;
    public event ModifiedDisplacement handleModifiedDisplacement;
    public event PlayerChatString handlePlayerChatString;
    public event RequestMultiPlayID handleRequestMultiPlayID;
    public event PlayerCancelBattle handlePlayerCancelBattle;
    public event PlayerStartBattle handlePlayerStartBattle;
    public event PlayerRoomUpdate handlePlayerRoomUpdate;
    public event SetGunStatus handleSetGunStatus;
    public event ReceiveRandomTable handleReceiveRandomTable;
    public event RequestMissionData handleRequestMissionData;
    public event PlayerStartMission handlePlayerStartMission;
    public event PlayerStageClearNext handlePlayerStageClearNext;
    public event ServerMessageToPlayer handleServerMessageToPlayer;
    public event CreatePlayerWarship handleCreatePlayerWarship;
    public event ReceiveShipArmor handleReceiveShipArmor;
    public event ReceivePlayerPosition handleReceivePlayerPosition;
    public event ReceiveGunsSet handleReceiveGunsSet;
    public event PlayerBattleStatusUpdate handlePlayerBattleStatusUpdate;
    public event PlayerShipBattleSunk handlePlayerShipBattleSunk;
    public event PlayerFireWeapon handlePlayerFireWeapon;
    public event PlayerShipSmoking handlePlayerShipSmoking;
    public event SquadDataUpdate handleSquadDataUpdate;
    public event SquadPlayerChange handleSquadPlayerChange;
    public event SquadInvitation handleSquadInvitation;
    public event PlayerReturnMenuWithResult handlePlayerReturnMenuWithResult;
    public event PlayerReturnMenu handlePlayerReturnMenu;
    public event ReturnMenuNow handleReturnMenuNow;
    public event ReceivePlayerReward handleReceivePlayerReward;
    public event OnSynchronizationPosA handleOnSynchronizationPosA;
    public event OnSynchronizationPosB handleOnSynchronizationPosB;
    public event OnSynchronizationCon handleOnSynchronizationCon;
    public event GetFleetData handleGetFleetData;
    public event FleetAddPlayer handleFleetAddPlayer;
    public event FleetInvitation handleFleetInvitation;
    public event FleetAddHarbourSimple handleFleetAddHarbourSimple;
    public event FleetAddHarbour handleFleetAddHarbour;
    public event ServerHarbourMovementResponse handleServerHarbourMovementResponse;
    public event FleetCancelBattle handleFleetCancelBattle;
    public event FleetStartBattle handleFleetStartBattle;
    public event FleetBattleReadyUpdate handleFleetBattleReadyUpdate;
    public event ReceiveCaptureData handleReceiveCaptureData;
    public event PurchaseStateFinished handlePurchaseStateFinished;
    public event ServerPurchaseResponse handleServerPurchaseResponse;
    public event GivePlayerStatus handleGivePlayerStatus;
    public event EventStatus handleEventStatus;
    public event ServerStatusBack handleServerStatusBack;
    public event SendCapturePointData handleSendCapturePointData;
    public event UpdateGameWithLink handleUpdateGameWithLink;
    public event CommanderLockTarget handleCommanderLockTarget;
    public event UpdateHarbourTime handleUpdateHarbourTime;
    #endregion


    /// <summary>
    /// Set when a login request has to wait for the connection or encryption. Cleared once the
    /// request is delivered, from either path.
    /// </summary>
    private bool isLoginDataRequested = false;
    /// <summary>
    /// The bool from key 1 of the waiting request. Only the latest waiting request is kept, so a
    /// second one before encryption completes overwrites the first.
    /// </summary>
    private bool loginDataRequestedBool = false;
    /// <summary>
    /// True from the Connect status until EncryptionEstablished. It is read and written only inside
    /// encryptingLock.
    /// </summary>
    private bool encrypting = false;

    /// <summary>
    /// Decodes a server event by its byte code and raises the matching event. Parameters are read
    /// by byte keys 1, 2, 3 … and cast in the delegate's order, so the server must send exactly
    /// those boxed types. A missing key or a wrong type, such as an int where a float is expected,
    /// throws. The catch then logs the code and exception, and that event raises nothing. Codes
    /// without a case, such as 8 or 13, are ignored.
    /// </summary>
    public void OnEvent(EventData eventData)
    {                                                                                        //EventCode(0 ~ 255)
        try
        {
            switch (eventData.Code)
            {
                // While not connected, or while encryption is still running, the flag is stored
                // for the EncryptionEstablished status to replay. Otherwise the handler is raised
                // at once and any stored request is cleared. The two storing branches do the same
                // thing and differ only in their condition.
                case 1: //LoginData，若server請求則重新回傳登入資訊
                    {
                        Debug.Log("Login Received");
                        lock (encryptingLock)
                        {
                            if (!serverConnected)
                            {
                                isLoginDataRequested = true;
                                loginDataRequestedBool = (bool)eventData.Parameters[(byte)1];
                            }
                            else if (encrypting)
                            {
                                isLoginDataRequested = true;
                                loginDataRequestedBool = (bool)eventData.Parameters[(byte)1];
                            }
                            else
                            {
                                this.handleLoginDataResquest((bool)eventData.Parameters[(byte)1]);
                                isLoginDataRequested = false;
                            }
                        }
                    } break;

                case 2: //NewRegister，由伺服器依客戶端傳來資料進行的處理，將結果傳回客戶端，客戶端依判斷進行管理
                    {

                        // Strings come from keys 1 and 2, ints from 3 and 4 and a bool from 5, in
                        // the order LoginedChangeScene expects.
                        handleLoginedChangeScene((string)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2],
                                                (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5]);

                    } break;

                case 3:
                    {
                        // Passes the int at key 1 on as the server time value.
                        handleUpdateAndCheckTime((int)eventData.Parameters[(byte)1]);
                    } break;

                case 4:
                    {
                        handleConnectionReconnected((string)eventData.Parameters[(byte)1]);
                    } break;

                case 5:
                    {
                        handleFailToConnect((int)eventData.Parameters[(byte)1]);
                    } break;

                // Codes 6 and 7 reuse the handlers of OnStatusChanged but pass a string taken from
                // the event. They do not clear peer, serverConnected or connecting.
                case 6:
                    {
                        handleDisconnectedFromServer((string)eventData.Parameters[(byte)1]);
                    } break;

                case 7:
                    {
                        handleConnectionFailed((string)eventData.Parameters[(byte)1]);
                    } break;

                case 9:
                    {
                        handlePlayerDataUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2],
                                               (int)eventData.Parameters[(byte)3], (string)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5]);

                    } break;

                case 10:
                    {
                        handlePlayerReceiveNationREXPdata((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                          (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                                          (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8]);

                    } break;

                case 11:
                    {
                        handleUpdatePlayerProgress((int)eventData.Parameters[(byte)1]);
                        
                    } break;
                    
                // Code 12 carries no parameters; the handler is raised with no arguments.
                case 12:
                    {
                        handlePlayerNameUsed();
                    } break;
                case 15: //船塢船隻更新
                    {
                        // Any key among 1–9 with the wrong type makes the whole update fail in the
                        // catch below, and no partial update is raised.
                        handleDockShipDataUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3],
                                                 (int)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                                 (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8], (int)eventData.Parameters[(byte)9]);

                    } break;
                case 16: //船隻記錄後續
                    {
                        handleDockShipRecordUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5]);

                    } break;
                case 17: //船隻裝甲更新
                    {
                        handleDockApplyArmorUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                   (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                                   (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8]);

                    } break;
                case 18: //船隻武器更新
                    {
                        handleDockGunDataUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                                (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8]);

                    } break;

                case 19: //船隻迷彩更新
                    {
                        // The bools at keys 3–10 are passed in key order, so key 3 becomes camo0
                        // and key 10 becomes camo7.
                        handlePlayerShipCamo((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (bool)eventData.Parameters[(byte)3],
                                           (bool)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5], (bool)eventData.Parameters[(byte)6],
                                           (bool)eventData.Parameters[(byte)7], (bool)eventData.Parameters[(byte)8], (bool)eventData.Parameters[(byte)9],
                                           (bool)eventData.Parameters[(byte)10]);

                    } break;
                case 20: //船隻迷彩數值更新
                    {
                        handlePlayerCamoUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3]);

                    } break;
                case 21: //船隻交換
                    {
                        // For example, parameters {1: 4, 2: 9} raise handleListSwapShip(4, 9).
                        handleListSwapShip((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2]);

                    } break;
                case 22: //船塢前往下個增級
                    {
                        handleModifiedDisplacement((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3]);

                    } break;

                case 25: //聊天室
                    {
                        handlePlayerChatString((int)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3]);

                    } break;

                case 30: //多人對戰可以使用
                    {
                        // Codes 30 and 31 carry no parameters and only signal the change.
                        handleRequestMultiPlayID();
                    } break;

                case 31: //多人對戰取消
                    {
                        handlePlayerCancelBattle();

                    } break;

                case 32: //多人戰場開始戰鬥
                    {
                        handlePlayerStartBattle((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                (int)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5]);

                    } break;

                case 34: //多人對戰房間狀態
                    {
                        handlePlayerRoomUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                               (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                               (int)eventData.Parameters[(byte)7], (bool)eventData.Parameters[(byte)8]);

                    } break;

                case 35: //武器修正
                    {
                        // Keys 2–6 must be boxed floats. An int sent there fails the unbox, and
                        // the event is dropped with a log line.
                        handleSetGunStatus((int)eventData.Parameters[(byte)1], (float)eventData.Parameters[(byte)2], (float)eventData.Parameters[(byte)3],
                                           (float)eventData.Parameters[(byte)4], (float)eventData.Parameters[(byte)5], (float)eventData.Parameters[(byte)6]);

                    } break;

                case 36: //任務隨機修正
                    {
                        // Delivers one entry per event, an int index at key 1 and a float value at
                        // key 2. A table of several entries needs several events.
                        handleReceiveRandomTable((int)eventData.Parameters[(byte)1], (float)eventData.Parameters[(byte)2]);

                    } break;

                case 40: //任務戰場請求單場任務場次
                    {
                        handleRequestMissionData((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2]);

                    } break;

                case 41: //任務戰正常開始
                    {
                        handlePlayerStartMission((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2],
                                                 (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4]);

                    } break;

                case 42: //任務戰回應玩家於下個任務
                    {
                        handlePlayerStageClearNext();

                    } break;

                case 43:
                    {
                        handleServerMessageToPlayer((int)eventData.Parameters[(byte)1]);

                    } break;

                case 50: //戰鬥前3D船隻資訊

                    {
                        // The string keys 4 and 8 sit between int keys, so the casts must follow
                        // this exact pattern.
                        handleCreatePlayerWarship((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3], (string)eventData.Parameters[(byte)4],
                                                   (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6], (int)eventData.Parameters[(byte)7], (string)eventData.Parameters[(byte)8]);


                    } break;

                case 51: //戰鬥前3D船隻資訊

                    {
                        handleReceiveShipArmor((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4],
                                                (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6], (int)eventData.Parameters[(byte)7]);

                    } break;

                case 52:
                    {

                        // Key 1 is an int, keys 2 and 3 strings, key 4 an int and keys 5–8 floats.
                        // The floats are three position values and one rotation.
                        handleReceivePlayerPosition((int)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3],
                            (int)eventData.Parameters[(byte)4], (float)eventData.Parameters[(byte)5], (float)eventData.Parameters[(byte)6],
                            (float)eventData.Parameters[(byte)7], (float)eventData.Parameters[(byte)8]);

                    } break;

                case 53:
                    {
                        handleReceiveGunsSet((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                            (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                                            (int)eventData.Parameters[(byte)7]);

                    } break;

                case 55: //戰場玩家狀況
                    {
                        // All thirteen keys are cast to int; a float at any of them sends the
                        // event to the catch.
                        handlePlayerBattleStatusUpdate((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2],
                            (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6],
                            (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8], (int)eventData.Parameters[(byte)9], (int)eventData.Parameters[(byte)10],
                            (int)eventData.Parameters[(byte)11], (int)eventData.Parameters[(byte)12], (int)eventData.Parameters[(byte)13]);

                    } break;

                case 56: //玩家船隻被擊沈
                    {
                        handlePlayerShipBattleSunk((int)eventData.Parameters[(byte)1]);

                    } break;

                case 57: //玩家射擊
                    {
                        // The types alternate as in the PlayerFireWeapon delegate. Misplacing the
                        // int at key 10 among the surrounding floats would fail the cast.
                        handlePlayerFireWeapon((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                (float)eventData.Parameters[(byte)4], (float)eventData.Parameters[(byte)5], (float)eventData.Parameters[(byte)6],
                                                (float)eventData.Parameters[(byte)7], (float)eventData.Parameters[(byte)8], (float)eventData.Parameters[(byte)9],
                                                (int)eventData.Parameters[(byte)10], (float)eventData.Parameters[(byte)11], (float)eventData.Parameters[(byte)12],
                                                (float)eventData.Parameters[(byte)13], (int)eventData.Parameters[(byte)14]);

                    } break;
                case 58: //煙幕開啟
                    {
                        handlePlayerShipSmoking((int)eventData.Parameters[(byte)1]);

                    } break;
                case 59: //旗艦鎖定目標
                    {
                        // Raises the event declared with the mobile delegates, taking the ints at
                        // keys 1 and 2 as the from and target values.
                        handleCommanderLockTarget((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2]);

                    } break;
                case 60: //隊伍部分
                    {
                        // Squad data: int at key 1, string at key 2 and ints at keys 3 and 4.
                        handleSquadDataUpdate((int)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                              (int)eventData.Parameters[(byte)4]);

                    } break;

                case 61:
                    {
                        handleSquadPlayerChange((int)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                (bool)eventData.Parameters[(byte)4]);

                    } break;

                case 62:
                    {
                        handleSquadInvitation((string)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2]);

                    } break;

                case 65:
                    {
                        // Code 65 carries an int result; codes 66 and 67 carry none.
                        handlePlayerReturnMenuWithResult((int)eventData.Parameters[(byte)1]);

                    } break;

                case 66:
                    {
                        handlePlayerReturnMenu();

                    } break;

                case 67:
                    {
                        handleReturnMenuNow();

                    } break;

                case 68:
                    {
                        // Seven ints at keys 1–7 followed by two bools at keys 8 and 9.
                        handleReceivePlayerReward((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4],
                                                  (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6], (int)eventData.Parameters[(byte)7], (bool)eventData.Parameters[(byte)8],
                                                  (bool)eventData.Parameters[(byte)9]);

                    } break;

                case 75: //玩家戰鬥位置同步
                    {
                        // Codes 75–77 share a layout of an int at key 1, floats in between and an
                        // int at the last key. Only the float count differs: three, three and
                        // five.
                        handleOnSynchronizationPosA((int)eventData.Parameters[(byte)1], (float)eventData.Parameters[(byte)2], (float)eventData.Parameters[(byte)3],
                                                    (float)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5]);

                    } break;

                case 76: //玩家戰鬥位置同步
                    {
                        handleOnSynchronizationPosB((int)eventData.Parameters[(byte)1], (float)eventData.Parameters[(byte)2], (float)eventData.Parameters[(byte)3],
                                                    (float)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5]);

                    } break;

                case 77: //玩家戰鬥位置同步
                    {
                        handleOnSynchronizationCon((int)eventData.Parameters[(byte)1], (float)eventData.Parameters[(byte)2], (float)eventData.Parameters[(byte)3],
                                                   (float)eventData.Parameters[(byte)4], (float)eventData.Parameters[(byte)5], (float)eventData.Parameters[(byte)6],
                                                   (int)eventData.Parameters[(byte)7]);

                    } break;

                case 78:
                    {
                        // Three ints: a point index, a team and a value, taken from keys 1–3.
                        handleSendCapturePointData((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3]);

                    } break;

                case 90: //船隊
                    {
                        // Fleet data uses the same key order as the GetFleetData delegate; key 9
                        // must be a bool.
                        handleGetFleetData((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3], (string)eventData.Parameters[(byte)4],
                                            (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6], (int)eventData.Parameters[(byte)7], (int)eventData.Parameters[(byte)8],
                                            (bool)eventData.Parameters[(byte)9]);

                    } break;

                case 91:
                    {
                        // Key 3 is a string and key 6 a bool; the other five keys are ints.
                        handleFleetAddPlayer((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4],
                                        (int)eventData.Parameters[(byte)5], (bool)eventData.Parameters[(byte)6], (int)eventData.Parameters[(byte)7]);

                    } break;

                case 93:
                    {
                        // Three strings at keys 1–3 and an int fleet ID at key 4.
                        handleFleetInvitation((string)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3],
                                               (int)eventData.Parameters[(byte)4]);

                    } break;

                case 94:
                    {
                        handleFleetAddHarbourSimple((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2]);

                    } break;

                case 95:
                    {
                        // An int at key 1, strings at keys 2 and 3, then three ints at keys 4–6.
                        handleFleetAddHarbour((int)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2], (string)eventData.Parameters[(byte)3],
                                              (int)eventData.Parameters[(byte)4], (int)eventData.Parameters[(byte)5], (int)eventData.Parameters[(byte)6]);

                    } break;

                case 96:
                    {
                        handleServerHarbourMovementResponse((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3]);

                    } break;

                case 97:
                    {
                        // Codes 97 and 99 carry no parameters; code 98 carries four ints and a
                        // bool.
                        handleFleetCancelBattle();

                    } break;

                case 98:
                    {
                        handleFleetStartBattle((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3],
                                                (int)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5]);

                    } break;

                case 99:
                    {
                        handleFleetBattleReadyUpdate();

                    } break;

                case 100:
                    {
                        // Three ints: an ID and two time values from keys 1–3.
                        handleUpdateHarbourTime((int)eventData.Parameters[(byte)1], (int)eventData.Parameters[(byte)2], (int)eventData.Parameters[(byte)3]);

                    } break;

                case 200:
                    {
                        handlePurchaseStateFinished();

                    } break;
                case 201:
                    {
                        handleServerPurchaseResponse((bool)eventData.Parameters[(byte)1]);

                    } break;

                case 230:
                    {
                        // Passes the single string at key 1 unchanged.
                        handleUpdateGameWithLink((string)eventData.Parameters[(byte)1]);

                    } break;

                case 235:
                    {
                        // Key 1 must be a boxed float here, while code 236 below expects an int at
                        // the same key.
                        handleGivePlayerStatus((float)eventData.Parameters[(byte)1]);

                    } break;

                case 236:
                    {
                        handleEventStatus((int)eventData.Parameters[(byte)1]);

                    } break;
            }
        }
        catch (System.Exception ex)
        {
            // The message includes the event code. A bad cast in code 15, for example, logs
            // "ErrorCode : (15)" followed by the exception text. The event is not retried.
            UnityEngine.Debug.Log("ErrorCode : (" + eventData.Code.ToString() + ")\n" + ex.ToString());
        }      
    }
}
