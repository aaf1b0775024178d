/*
 * Sets up the main menu scene and keeps its local ship docks in step with the data carried between
 * scenes in the shared dialogue object. Awake loads bullet, gun, ship and mission data from
 * resource paths, links each gun to its bullet data and allocates fifty docks. It then either
 * starts a fresh session (task 1) or rebuilds money, docks, armor, guns and squad from stored
 * scene data (task 2), and finally fills localized labels, places the pulldown menu and applies
 * saved chat preferences. ApplyGunBuffer and ApplyArmorData apply a buffered change to a dock only
 * when that dock holds a ship with the matching ID, write the buffer back into dialogue so the
 * next scene sees it, and recompute the dock's displacement.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System;


public partial class Wars_MenuFunction : Wars_SceneElements
{
    #region Declarations
    public ITEMSLOT[] slot = new ITEMSLOT[8];

    public ITEMSLOT[] wpSelect = new ITEMSLOT[8];

    public ITEMSLOT[] shipList = new ITEMSLOT[5];

    public ITEMSLOT[] upgradeSlot = new ITEMSLOT[8];

    public GameObject[] EventText;

    public GameObject testSub;

    public GUISkin menuGUI;

    public Transform camTrans;

    public Transform[] dockPos;

    public PLAYERDOCK[] docks;

    public int dockUse = -1;

    public NationPanel nationPanel;

    public ShipModificationPanel modPanel;

    public Texture[] slotNumber;

    public Texture[] bulletTypes;

    public WEAPON_INFO wpInfo;

    public WEPAON_SELECTION wpSelector;

    public UPGRADE_BOARD upBoard;

    public GameObject headerMain;

    public GameObject headerSelect;

    public GameObject headerSelectMod;

    public GameObject headerSelectNew;

    public GameObject leftPanel;

    public BattlePanel battleWaiting;

    public RepairElementSets repairPanel;

    public string[] productName;

    public SHOPPANEL shop;

    public MISSIONPANEL mission;

    public GameObject battleModeBoard;

    public GUIText[] battleModeText;

    public Wars_MenuButtons pBar;

    public GUIText pText;

    public Wars_Settings settingBoard;

    public Wars_ChatRoom chatBoard;
    public GameObject chatRuleAgreementBoard;

    public Wars_FleetBoard fleetBoard;

    public Transform pulldownMenu;

    public GameObject techTree;

    public RESEARCH r_researchBoard;

    public REXP rEXP;

    public CommunityPanel community;

    public AudioSource bgm;

    public GameObject camouflageBoard;
    public GameObject newpatch;

    public GameObject[] patchBoard;

    private bool menuStart = false;

    private Wars_ResourcePath paths;

    [HideInInspector]
    public int moneyN;

    [HideInInspector]
    public int moneyG;

    private int pTime;

    private int dockOwned;

    private int shipListSlot;

    private PLAYERDOCK modifyDock;

    private Wars_GlobalGunData[] gunData;

    private Wars_ObjectData[] shipData;

    private Wars_BulletData[] bulletData;

    private Wars_MissionData missionData;

    private string nameEntered1 = string.Empty;

    private string nameEntered2 = string.Empty;

    private bool extraIcon = false;

    private bool naming;

    private int intEntered1;
    private int intEntered2;
    private bool boolEntered1;
    private bool boolEntered2;

    /// <summary>
    /// Written as offsets around a centre point; Awake rescales it against the message box
    /// background through SetOnGUIResolution.
    /// </summary>
    private Rect usernameField = new Rect(-180f, -75f, 360f, 58.54f);

    private bool changeScene = false;

    private GameObject rewardBoard;

    private Texture nullSlot;

    private int researchNation;

    private Vector3 camPos = Vector3.zero;

    private float camDisValue = 1f;

    private int lastDock = -1;

    private string targetScene = string.Empty;

    private int tmpFleetID = -1;

    public List<Texture> shipIcon;

    public List<int> shipIconLoaded;

    public List<Texture> gunIcon;

    public List<int> gunIconLoaded;

    private int gunBufferCounter;

    private int armorBufferCounter;

    public List<GUNDATABUFFER> gunBuffer;

    public List<ARMORBUFFER> armorBuffer;

    private bool allowRoomDisplay = false;

    private float repairTimer;

    private string json = string.Empty;

    private string lastJson = string.Empty;

    private float jsonTime = 10f;
    private bool logoout;

    private int nullDock = -1;

    private string confirmSellShip = string.Empty;

    private string confirmLeaveFleet = string.Empty;

    private bool canPurchase = false;

    private float pulldownValue;

    private int cancelTimer;

    private bool menuDown;

    private bool reconnect;

    private int connectionStage;

    private int connectAttempted;

    public bool activeArmorTimer;

    private float addArmorTimer;

    private bool useCommunity = false;

    private float communityMove;

    private bool loadChat;

    private int currentCamoID;

    private GameObject camoTempShip;
    #endregion

    #region Awake
    private void Awake()
    {
        AddNetworkEvent();
        // A locked cursor is hidden and pinned, so it is released here for the menu to be
        // clickable.
        if (Screen.lockCursor)
            Screen.lockCursor = false;
        // The level bar's pixel width is captured before InitializationElements runs, and is
        // multiplied by scaleRatios further down.
        modPanel.levelBarValue = modPanel.statusLevelBar.pixelInset.width;
        InitializationElements(true);
        // Texture shown for empty ship slots, taken from the folder of the current language.
        nullSlot = Resources.Load<Texture>("Interface/" + dialogue.language + "/Main_Menu/ShipList/btn_Empty/btn_Empty");
        if (dialogue.testSub)
            testSub.gameObject.SetActive(true);
        // The event label is chosen from a language tag in the dialogue object's name; EN is
        // tested first, and a name with none of the three tags activates no label.
        if (dialogue.gameObject.name.Contains("EN"))
            EventText[0].gameObject.SetActive(true);
        else if (dialogue.gameObject.name.Contains("ZH"))
            EventText[1].gameObject.SetActive(true);
        else if (dialogue.gameObject.name.Contains("JP"))
            EventText[2].gameObject.SetActive(true);
        modPanel.levelBarValue *= scaleRatios;
        modPanel.statusLevelText.text = dialogue.sentence[108];
        modPanel.modText.text = dialogue.sentence[133];
        // The scene must contain an object tagged DataPath that carries Wars_ResourcePath, or the
        // GetComponent call fails before any data is loaded.
        paths = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
        // Bullets are loaded first because the gun loop below indexes straight into this array.
        bulletData = new Wars_BulletData[paths.bulletData.Length];
        for (int i = 0; i < bulletData.Length; i++)
        {
            bulletData[i] = Resources.Load<Wars_BulletData>(paths.bulletData[i]);
        }
        gunData = new Wars_GlobalGunData[paths.gunData.Length];
        for (int i = 0; i < gunData.Length; i++)
        {
            // If a gun asset fails to load, setting gunID throws; the catch leaves the entry null,
            // logs its index, and the bullet linking below skips it.
            try
            {
                gunData[i] = Resources.Load<Wars_GlobalGunData>(paths.gunData[i]);
                gunData[i].gunID = i;
            }
            catch
            {
                gunData[i] = null;
                Debug.Log(i);
            }
            if (gunData[i] != null)
            {
                // Each bullet slot flagged as used takes its bulletDataID as an index into the
                // loaded bullets, e.g. bulletUsed[1] true with bulletDataID[1] = 3 makes
                // bulletData[1] the same object as bulletData[3] of the shared list.
                for (int j = 0; j < gunData[i].bulletUsed.Length; j++)
                {
                    if (gunData[i].bulletUsed[j])
                    {
                        gunData[i].bulletData[j] = bulletData[gunData[i].bulletDataID[j]];
                    }
                }
            }
        }
        shipData = new Wars_ObjectData[paths.shipData.Length];
        for (int i = 0; i < shipData.Length; i++)
        {
            // The path is "Data/" plus the game mode string plus the ship path, so each mode loads
            // its own ship assets; a missing asset stays null and gets no name or number.
            shipData[i] = Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + paths.shipData[i]);
            if (shipData[i] != null)
            {
                // Names come from dialogue.shipName at the same index, so the two lists must line
                // up one to one.
                shipData[i].objectName = dialogue.shipName[i];
                shipData[i].objectNum = i;
            }
        }
        missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");

        // Icon caches and change buffers start empty and are filled later as items are needed.
        shipIcon = new List<Texture>(0);
        shipIconLoaded = new List<int>(0);
        gunIcon = new List<Texture>(0);
        gunIconLoaded = new List<int>(0);

        gunBuffer = new List<GUNDATABUFFER>(0);
        armorBuffer = new List<ARMORBUFFER>(0);

        // Fifty fresh dock objects replace whatever array the inspector held, so every dock index
        // up to 49 exists before task 2 fills them.
        docks = new PLAYERDOCK[50];
        for (int i = 0; i < docks.Length; i++)
        {
            docks[i] = new PLAYERDOCK();
        }

        // Three entries each, matching the F, M and R fields of ARMORBUFFER at indexes 0, 1 and 2.
        modPanel.beltArmor = new int[3];
        modPanel.deckArmor = new int[3];

        // Two entries, one for each of the a and b bullet kinds carried in gun buffers.
        wpInfo.bulletCount = new int[2];
        wpInfo.bulletType = new int[2];

        if (modPanel.lastPanel == null)
            modPanel.lastPanel = modPanel.statusPanel;

        blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 1f / 3f);

        menuGUI.textField.fontSize = SetOnGUIResolution(35);
        usernameField = SetOnGUIResolution(messBoxBg.transform, usernameField);

        Resources.UnloadUnusedAssets();

        // Ten entries; in task 2 this array is replaced by the one held in dialogue.
        rEXP.nationREXP = new int[10];

        bool patch = false;
        // Task 1 clears every player ship and armor buffer to ship -1 and gives each ship nine
        // fresh camouflage flags; armorBuffer must be at least as long as playerShips.
        if (dialogue.task == 1)
        {
            for (int i = 0; i < dialogue.playerShips.Length; i++)
            {
                dialogue.playerShips[i].ship = -1;
                dialogue.armorBuffer[i].shipID = -1;
                dialogue.playerShips[i].hasCamo = new bool[9];
            }
            // With no progress yet, message box 22 opens and naming is set; otherwise menu data is
            // requested for the player number and the patch notice becomes eligible.
            if (dialogue.playerProgress == 0)
            {
                ShowMessageBox(22, 2, true);
                naming = true;
            }
            else
            {
                MenuDataRequest(dialogue.number);
                patch = true;
            }
        }
        else if (dialogue.task == 2)
        {
            // Task 2 restores money, owned docks, name and play time from the stored player data.
            PlayerDataUpdate(dialogue.playerData.normalM, dialogue.playerData.goldM, dialogue.playerData.dockOwned, dialogue.playerData.playName, dialogue.playerData.pTime);
            for (int i = 0; i < dialogue.playerShips.Length; i++)
            {
                docks[i].buildDate = dialogue.shipRecord[i].buildDate;
                docks[i].shipSunk = dialogue.shipRecord[i].shipSunk;
                docks[i].win = dialogue.shipRecord[i].win;
                docks[i].serviceTime = dialogue.shipRecord[i].serviceTime;
                // Record fields are copied for every dock, but ship data only for docks whose ship
                // is not -1.
                if (dialogue.playerShips[i].ship != -1)
                    DockShipDataUpdate(i, dialogue.playerShips[i].ship, dialogue.playerShips[i].shipName, dialogue.playerShips[i].endRepair, dialogue.playerShips[i].repair, dialogue.playerShips[i].level, dialogue.playerShips[i].exp, dialogue.playerShips[i].displacement, dialogue.playerShips[i].camouflage);
            }
            // Armor and gun buffers are replayed after the ships have been restored.
            for (int i = 0; i < dialogue.armorBuffer.Length; i++)
            {
                DockApplyArmorUpdate(i, dialogue.armorBuffer[i].shipID, dialogue.armorBuffer[i].deckArmorF, dialogue.armorBuffer[i].deckArmorM, dialogue.armorBuffer[i].deckArmorR,
                    dialogue.armorBuffer[i].beltArmorF, dialogue.armorBuffer[i].beltArmorM, dialogue.armorBuffer[i].beltArmorR);
            }
            for (int i = 0; i < dialogue.gunBuffer.Count; i++)
            {
                DockGunDataUpdate(dialogue.gunBuffer[i].dock, dialogue.gunBuffer[i].shipID, dialogue.gunBuffer[i].sets, dialogue.gunBuffer[i].gunID,
                    dialogue.gunBuffer[i].aType, dialogue.gunBuffer[i].aBullets, dialogue.gunBuffer[i].bType, dialogue.gunBuffer[i].bBullets);
            }
            rEXP.nationREXP = dialogue.rEXP.nationREXP;
            // A lost server connection only sets the reconnect flag here; nothing reconnects in
            // Awake.
            if (!PhotonGlobal.PS.ServerConnected)
                reconnect = true;
            SquadDataUpdate(dialogue.squad.sqID, dialogue.squad.sqName, dialogue.squad.playerPos, dialogue.squad.sqNum);
            for (int i = 0; i < dialogue.squad.playerShipSQ.Length; i++)
                SquadPlayerChange(i, dialogue.squad.playerNameSQ[i], dialogue.squad.playerShipSQ[i], i == 0 ? false : dialogue.squad.playerReady[i - 1]);
        }

        for (int i = 0; i < shop.elements.Length; i++)
            shop.elements[i].path = shop.textureLocation;
        battleModeText[0].text = dialogue.sentence[103];
        battleModeText[1].text = dialogue.sentence[104];
        battleModeText[2].text = dialogue.sentence[105];

        // Sentences hold a literal backslash-n, which is turned into a real line break.
        textUse[153].text = dialogue.sentence[159].Replace("\\n", "\n");
        textUse[154].text = dialogue.sentence[223];
        textUse[156].text = dialogue.sentence[202];
        textUse[155].text = dialogue.sentence[203].Replace("\\n", "\n");
        textUse[157].text = dialogue.sentence[204];
        textUse[158].text = dialogue.sentence[206];
        textUse[159].text = dialogue.sentence[207];
        textUse[160].text = dialogue.sentence[208];
        textUse[161].text = dialogue.sentence[209];
        textUse[162].text = dialogue.sentence[210];
        textUse[163].text = dialogue.sentence[211];
        textUse[164].text = dialogue.sentence[212];
        textUse[165].text = dialogue.sentence[213];
        textUse[166].text = dialogue.sentence[214];
        textUse[167].text = dialogue.sentence[215];
        textUse[168].text = dialogue.sentence[216];
        textUse[169].text = dialogue.sentence[217];
        textUse[170].text = dialogue.sentence[218];
        textUse[172].text = dialogue.sentence[220];
        textUse[173].text = dialogue.sentence[221];
        textUse[174].text = dialogue.sentence[222];
        textUse[175].text = dialogue.sentence[224];
        textUse[176].text = dialogue.sentence[250];
        textUse[177].text = dialogue.sentence[261];
        textUse[178].text = dialogue.sentence[262];
        textUse[179].text = dialogue.sentence[263];
        textUse[180].text = dialogue.sentence[264];
        textUse[181].text = dialogue.sentence[265];
        textUse[182].text = dialogue.sentence[266];
        textUse[183].text = dialogue.sentence[267];
        textUse[184].text = dialogue.sentence[268];
        textUse[185].text = dialogue.sentence[269];
        textUse[186].text = dialogue.sentence[294];
        textUse[187].text = dialogue.sentence[295];
        textUse[188].text = dialogue.sentence[296];
        textUse[189].text = dialogue.sentence[297];
        textUse[232].text = dialogue.sentence[175];
        textUse[233].text = dialogue.sentence[251].Replace("\\n", "\n");
        textUse[265].text = dialogue.sentence[560];
        textUse[191].text = dialogue.sentence[302];
        textUse[192].text = dialogue.sentence[303];
        textUse[193].text = dialogue.sentence[304];
        textUse[194].text = dialogue.sentence[305];
        textUse[195].text = dialogue.sentence[306];
        textUse[212].text = dialogue.sentence[309];
        textUse[213].text = dialogue.sentence[310];
        textUse[214].text = dialogue.sentence[311];
        textUse[215].text = dialogue.sentence[312];
        // The squad name is appended after " : " only when the player belongs to a named squad.
        textUse[229].text = dialogue.squad.sqName == string.Empty ? dialogue.sentence[307] : dialogue.sentence[307] + " : " + dialogue.squad.sqName;
        textUse[234].text = dialogue.sentence[374];
        textUse[239].text = dialogue.sentence[418];
        textUse[240].text = dialogue.sentence[419];
        textUse[235].text = dialogue.sentence[377];
        textUse[236].text = dialogue.sentence[378];
        textUse[244].text = dialogue.sentence[431];
        textUse[245].text = dialogue.sentence[432];
        textUse[246].text = dialogue.sentence[435];

        DateTime patchTimeStart = new DateTime(2015, 6, 12, 0, 0, 0, DateTimeKind.Utc);
        DateTime patchTimeEnd = new DateTime(2015, 7, 3, 7, 0, 0, DateTimeKind.Utc);
        // The patch notice opens only before the end time in UTC, and only if the task-1 branch
        // set patch.
        if (DateTime.UtcNow < patchTimeEnd)
        {
            if(patch)
                newpatch.SetActive(true);
        }
        {
            // Both times are moved from UTC to local time by the machine's offset in hours, e.g.
            // an offset of +8 turns 0:00 UTC into 8:00.
            patchTimeStart = patchTimeStart.AddHours((DateTime.Now - DateTime.UtcNow).TotalHours);
            patchTimeEnd = patchTimeEnd.AddHours((DateTime.Now - DateTime.UtcNow).TotalHours);

            textUse[247].text = dialogue.sentence[433].Replace("\\n", "\n");
            textUse[248].text = dialogue.sentence[434] + "  " + patchTimeStart.Year.ToString()
                + "/" + patchTimeStart.Month.ToString() + "/" + patchTimeStart.Day.ToString()
                + " " + patchTimeStart.Hour.ToString() + ":" + patchTimeStart.Minute.ToString() + (patchTimeStart.Minute <= 9 ? "0" : string.Empty)
                + "  -  " + patchTimeEnd.Year.ToString()
                + "/" + patchTimeEnd.Month.ToString() + "/" + patchTimeEnd.Day.ToString()
                + " " + patchTimeEnd.Hour.ToString() + ":" + patchTimeEnd.Minute.ToString() + (patchTimeEnd.Minute <= 9 ? "0" : string.Empty);
            // conUse is zero-based, so one is added for display.
            textUse[249].text = dialogue.sentence[438] + "   " + (dialogue.conUse + 1).ToString();
            textUse[250].text = dialogue.sentence[451];
            textUse[255].text = dialogue.sentence[452];
            textUse[257].text = dialogue.sentence[453];
            textUse[259].text = dialogue.sentence[454];
            textUse[261].text = dialogue.sentence[455];
            textUse[262].text = dialogue.sentence[456];
            textUse[263].text = dialogue.sentence[457];
            r_researchBoard.f_barWidth = r_researchBoard.t_bar.pixelInset.width;
            mission.dragText.text = dialogue.sentence[83];
            // Two selection slots, each starting at -1.
            mission.selected = new int[2];
            mission.selected[0] = -1;
            mission.selected[1] = -1;

            textUse[85].gameObject.SetActive(false);

            if (dialogue.showNews)
            {
                dialogue.showNews = false;
            }

            // GUI elements are placed in viewport space, so a y above 1 is off the top of the
            // screen; a button inset of -108 on a 1080-pixel screen gives 1.1.
            pulldownValue = 1f + Mathf.Abs(clickButton[142].GetComponent<GUITexture>().pixelInset.y) / Screen.height;
            pulldownMenu.position = new Vector3(pulldownMenu.position.x, pulldownValue, pulldownMenu.position.z);
            pulldownMenu.gameObject.SetActive(false);

            // On a Korean system three buttons reload textures with a "_k" suffix, two through the
            // object name and one through the path, and the first replaces nation texture 1.
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                clickButton[70].UnloadTexture();
                clickButton[70].gameObject.name += "_k";
                clickButton[70].LoadTexture(dialogue.language);
                clickButton[133].UnloadTexture();
                clickButton[133].path += "_k";
                clickButton[133].LoadTexture(dialogue.language);
                clickButton[164].UnloadTexture();
                clickButton[164].gameObject.name += "_k";
                clickButton[164].LoadTexture(dialogue.language);
                upBoard.nationTexture[1] = clickButton[70].GetComponent<GUITexture>().texture;
            }

            // Fraction of the screen left beside the community board, e.g. a 480-pixel board on a
            // 1920-pixel screen gives 0.75.
            communityMove = 1 - community.boardTexture.GetComponent<GUITexture>().pixelInset.width / Screen.width;
            // A missing agreement key is stored as 0, which forces AlwaysChat off and disables
            // chat.
            if (!PlayerPrefs.HasKey("chatRuleAgreement"))
            {
                PlayerPrefs.SetInt("chatRuleAgreement", 0);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetInt("chatRuleAgreement") == 0)
            {
                PlayerPrefs.SetInt("AlwaysChat", 0);
                PlayerPrefs.Save();
                chatBoard.DisableChat();
            }
        // Only after the rules were agreed does a saved AlwaysChat of 1 turn chat on.
        if (PlayerPrefs.GetInt("chatRuleAgreement") != 0)
            {
                if (PlayerPrefs.GetInt("AlwaysChat") == 1)
                {
                    chatBoard.ActiveChat();
                }
            }
            // The event count label is filled only when at least one event is counted.
            if (dialogue.eventTimes > 0)
            {
                textUse[243].text = "Event Count : " + dialogue.eventTimes;
            }
            chatBoard.DisableChat();
        }

        
    }
    #endregion

    #region Functions
    /// <summary>
    /// The text field font is recomputed from its base size of 35 whenever the screen size changes.
    /// </summary>
    protected override void ScreenSizeChanged()
    {
        menuGUI.textField.fontSize = SetOnGUIResolution(35);
    }

    /// <summary>
    /// A buffer for a dock with no ship, or with a different ship ID, is refused with false, so
    /// changes made for a ship that has since been replaced are not applied.
    /// </summary>
    private bool ApplyGunBuffer(GUNDATABUFFER buffer)
    {
        if (docks[buffer.dock].ship == null)
            return false;
        if (docks[buffer.dock].shipID != buffer.shipID)
            return false;

        Wars_ShipLocalValue values = docks[buffer.dock].data;
        // The change is recorded for scene transfer before the dock is changed.
        ApplyScenePassGunBuffer(buffer);

        Wars_LocalGunData newGunData;
        // A gunID of -1 removes the gun in that set: the slot is cleared, its object destroyed and
        // unused assets released.
        if (buffer.gunID == -1)
        {
            newGunData = values.gunMounted[buffer.sets];
            values.gunMounted[buffer.sets] = null;
            if (newGunData != null)
                Destroy(newGunData.gameObject);
            Resources.UnloadUnusedAssets();
            // Displacement is recalculated for the dock after every change to its mounting.
            docks[buffer.dock].data.displacement = CalculateDisplacement(buffer.dock);
            return true;
        }
        else
        {
            // A new mount is built only when the slot is empty or holds a different gun; the same
            // gun is reused and only its ammunition changes.
            if (values.gunMounted[buffer.sets] == null || values.gunMounted[buffer.sets].gunData.gunID != buffer.gunID)
            {
                // An empty holder named after the gun receives the instantiated model through
                // ApplyGunData, is parented to the set's mount point at zero offset, and is turned
                // to the set's default yaw.
                GameObject gun = new GameObject(gunData[buffer.gunID].gunName);
                newGunData = gun.AddComponent<Wars_LocalGunData>();
                GameObject go = Instantiate(Resources.Load<GameObject>(gunData[buffer.gunID].objectPath), newGunData.transform.position, newGunData.transform.rotation) as GameObject;
                go.GetComponent<Wars_ApplyData>().ApplyGunData(newGunData.transform);
                newGunData.transform.parent = values.gunPos[buffer.sets];
                newGunData.transform.localPosition = Vector3.zero;
                newGunData.transform.localEulerAngles = new Vector3(0, values.shipData.gunSets[buffer.sets].defaultAngle, 0);
                newGunData.gunData = gunData[buffer.gunID];
                // The previous gun is destroyed only after its replacement is built.
                if (values.gunMounted[buffer.sets] != null)
                {
                    Destroy(values.gunMounted[buffer.sets].gameObject);
                    Resources.UnloadUnusedAssets();
                }
                // If the model carries a gunEar part but the gun set is marked without one, that
                // part is removed.
                if (newGunData.data.gunEar != null && !values.shipData.gunSets[buffer.sets].hasEar)
                    Destroy(newGunData.data.gunEar.gameObject);
            }
            else
                newGunData = values.gunMounted[buffer.sets];

            // Index 0 holds the a bullet type and count and index 1 the b type and count, so both
            // arrays need two entries.
            newGunData.bulletType[0] = buffer.aType;
            newGunData.bulletType[1] = buffer.bType;
            newGunData.bullets[0] = buffer.aBullets;
            newGunData.bullets[1] = buffer.bBullets;

            values.gunMounted[buffer.sets] = newGunData;
            docks[buffer.dock].data.displacement = CalculateDisplacement(buffer.dock);
            return true;
        }
    }

    /// <summary>
    /// Updates the shared gun buffer list, keyed on the dock and gun set: the first entry with the
    /// same pair is overwritten, otherwise the buffer is appended, e.g. a new buffer for dock 2,
    /// set 1 replaces the stored one for dock 2, set 1.
    /// </summary>
    private void ApplyScenePassGunBuffer(GUNDATABUFFER buffer)
    {
        bool existed = false;
        for (int i = 0; i < dialogue.gunBuffer.Count; i++)
        {
            if (dialogue.gunBuffer[i].dock == buffer.dock && dialogue.gunBuffer[i].sets == buffer.sets)
            {
                dialogue.gunBuffer[i] = buffer;
                existed = true;
                break;
            }
        }
        if (!existed)
            dialogue.gunBuffer.Add(buffer);
    }

    /// <summary>
    /// Works like ApplyGunBuffer for armor: an empty or mismatched dock gives false, and a matching
    /// shipID of -1 gives true without applying anything.
    /// </summary>
    private bool ApplyArmorData(ARMORBUFFER buffer)
    {
        if (docks[buffer.dock].ship == null)
            return false;
        if (docks[buffer.dock].shipID != buffer.shipID)
            return false;
        if (docks[buffer.dock].shipID == -1)
            return true;

        // Front, middle and rear values go to indexes 0, 1 and 2 of each armor array.
        docks[buffer.dock].data.deckArmor[0] = buffer.deckArmorF;
        docks[buffer.dock].data.deckArmor[1] = buffer.deckArmorM;
        docks[buffer.dock].data.deckArmor[2] = buffer.deckArmorR;
        docks[buffer.dock].data.beltArmor[0] = buffer.beltArmorF;
        docks[buffer.dock].data.beltArmor[1] = buffer.beltArmorM;
        docks[buffer.dock].data.beltArmor[2] = buffer.beltArmorR;

        // The buffer is stored by dock index, so the dock number must lie within
        // dialogue.armorBuffer.
        dialogue.armorBuffer[buffer.dock] = buffer;
        docks[buffer.dock].data.displacement = CalculateDisplacement(buffer.dock);

        return true;
    }
    #endregion
}
