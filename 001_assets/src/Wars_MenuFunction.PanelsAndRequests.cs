/*
 * Sends the client's menu requests to the Photon server and declares the data holders that the
 * menu's panels, docks, shop, missions and research use. Each request method packs its values into
 * a Dictionary<byte, object> with keys counting up from 1 in the order the values are listed. It
 * then sends them through the shared PhotonGlobal.PS.Peer with OpCustom, under one ClientEventCode
 * cast to byte, always with the reliable flag set to true. The nested types hold only fields,
 * except for ITEMSLOT.SetNullSlot and the PLAYERDOCK constructor. Most of them are marked
 * Serializable, so Unity shows their public fields in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public partial class Wars_MenuFunction : Wars_SceneElements {

	#region playerChangeCamoRequest
	/// <summary>
	/// Sends a camouflage change with dock, ship, camo, type and number under keys 1 to 5. The
	/// values carry no names, only these byte keys, so reordering the entries changes what each key
	/// means to the receiving side.
	/// </summary>
	private void PlayerChangeCamoRequest(int dock, int ship, int camo, bool type, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, dock},
				{2, ship},
				{3, camo},
				{4, type},
				{5, number}
			};
			// Any exception from OpCustom is caught and thrown again, so callers still see it.
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerChangeCamoRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerDockPosChangeRequest (C:sp0502)
	/// <summary>
	/// Sends a dock position change for the pair shipA and shipB under keys 1 and 2, with number
	/// under key 3.
	/// </summary>
	private void PlayerDockPosChangeRequest(int shipA, int shipB, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, shipA},
				{2, shipB},
				{3, number},
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerDockPosChangeRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerCreateSquadRequest (C:sp1101)
	/// <summary>
	/// Keys 1 and 2 carry strings and key 3 an int. Because the dictionary holds object values,
	/// ints and bools are boxed and keep their own types on the wire.
	/// </summary>
	private void PlayerCreateFleetRequest(string fName, string fTag, int playerNumber){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, fName},
				{2, fTag},
				{3, playerNumber},
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerCreateFleetRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerModifySquadRequest (C:sp1103)
	/// <summary>
	/// Same key scheme for a fleet update: fID under key 1, the name and tag under keys 2 and 3,
	/// fState under key 4, and the bool fPublic under key 5.
	/// </summary>
	private void PlayerModifyFleetRequest(int fID, string fName, string fTag, int fState, bool fPublic){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, fID},
				{2, fName},
				{3, fTag},
				{4, fState},
				{5, fPublic}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerModifyFleetRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerModifySquadMemberRequest (C:1103)
	/// <summary>
	/// Nine values, keys 1 to 9, follow the parameter list exactly. The string targetPlayerName
	/// sits at key 5 between ints, so inserting a parameter shifts every later key.
	/// </summary>
	private void PlayerModifyFleetMemberRequest(int fID, int fNum, int pID, int pNum, string targetPlayerName, int pAction, int pRole, int fpNum, int number ){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, fID},
				{2, fNum},
				{3, pID},
				{4, pNum},
				{5, targetPlayerName},
				{6, pAction},
				{7, pRole},
				{8, fpNum},
				{9, number}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerModifyFleetMemberRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerHarbourArrival (C:2103)
	/// <summary>
	/// Sends a single harbour id under key 1. The enum member it uses, playerHarbourArrival, starts
	/// with a lower-case letter unlike the others and must be referenced by that exact name.
	/// </summary>
	private void PlayerHarbourArrival(int harbour){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, harbour}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.playerHarbourArrival, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region playerHarbourMovementRequest (C:2104)
	/// <summary>
	/// Key 1 is the harbour being left and key 2 the one being moved to. Swapping the arguments
	/// reverses the move.
	/// </summary>
	private void PlayerHarbourMovementRequest(int fromHarbour, int toHarbour){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, fromHarbour},
				{2, toHarbour}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerHarbourMovementRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}
	#endregion
	
	#region joinFleetBattleRequest (C:sp0303)
	/// <summary>
	/// Takes no arguments; the only value sent is the client's Wars_Values.FleetWarsVer.
	/// </summary>
	private void JoinFleetBattle(){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, Wars_Values.FleetWarsVer} // make sure battle is the same version with server, because the chance for new patch to exist in any kind of server is impossible, we only allow each room (or language server, US, UK, etc) to serve the same game version that make sure it can be run smoothly
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.JoinFleetBattle, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}           
	#endregion
	
	#region playerHarbourInfoRequest (C:2303)
	/// <summary>
	/// Same single-key layout as PlayerHarbourArrival, but sent under a different event code.
	/// </summary>
	private void PlayerHarbourInfoRequest(int harbour){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, harbour}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerHarbourInfoRequest, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}           
	#endregion
	
	#region playerBattleSceneLoaded (C:sp0901)
	/// <summary>
	/// Sends room under key 1 and number under key 2.
	/// </summary>
	private void PlayerBattleSceneLoaded(int room, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, room},
				{2, number}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerBattleSceneLoaded, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}           
	#endregion
	
	#region playerBattleSceneReady (C:sp0902)
	/// <summary>
	/// roomPos sits at key 2 between room and number. In PlayerBattleSceneLoaded, number is key 2,
	/// so the two layouts are not interchangeable.
	/// </summary>
	private void PlayerBattleSceneReady(int room, int roomPos, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, room},
				{2, roomPos},
				{3, number}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerBattleSceneReady, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}           
	#endregion
	
	#region playerMissionLoaded (C:sp09011)
	/// <summary>
	/// Sends room under key 1 and playerNum under key 2, the same shape as PlayerBattleSceneLoaded.
	/// </summary>
	private void PlayerMissionLoaded(int room, int playerNum){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, room},
				{2, playerNum}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerMissionLoaded, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}           
	#endregion

	#region playerStatus (C:sp0904)
	/// <summary>
	/// Same room and number layout as PlayerBattleSceneLoaded, told apart only by its event code.
	/// </summary>
	private void PlayerStatus(int room, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, room},
				{2, number}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerStatus, serverData, true);
		}catch (System.Exception e){
			throw e;
		}
	}                       
	#endregion

	#region playerDataStatusBack (C:sp0905)
	/// <summary>
	/// The five values go out boxed as float under keys 1 to 5, and number as an int under key 6.
	/// </summary>
	private void PlayerDataStatusBack(float value1, float value2, float value3, float value4, float value5, int number){
		try{
			Dictionary<byte, object> serverData = new Dictionary<byte, object>(){
				{1, value1},
				{2, value2},
				{3, value3},
				{4, value4},
				{5, value5},
				{6, number}
			};
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.PlayerDataStatusBack, serverData, true);
		}catch (System.Exception ex){
			throw ex;
		}
	}                           
	#endregion
	
	//Fleet Panel and element
	#region CommunityPanel
	[System.Serializable]
	public class CommunityPanel{
		public Transform mainBoard;
		
		public Wars_MenuButtons boardTexture;
		public GameObject haveTeamBoard;
		public GameObject noTeamBoard;
		
		/// <summary>
		/// kickButton and playerList are separate Inspector-filled arrays, and nothing here keeps
		/// their lengths equal.
		/// </summary>
		public GameObject[] kickButton;
		public ITEMSLOT[] playerList;
		
		public GUIText squadName;
		public GUIText squadID;
		
		public GUIText invite;
		public GUIText dismiss;
	}
	#endregion
	
	#region SHIPDATASET
	[System.Serializable]
	public class SHIPDATASET{
		public string shipName;
		public string iconPath;
		
		public int requiredLevel;
		public int speed; 
		public int displacement;
		/// <summary>
		/// A new entry starts with type set to BB, so an entry whose type is never set reads as
		/// that class.
		/// </summary>
		public Wars_ObjectData.ShipValues.HULLClASSIFICATION type = Wars_ObjectData.ShipValues.HULLClASSIFICATION.BB;
		
		public int[] requiredShip;
		public int cost;
	}
	#endregion
	
	#region BattlePanel
	[System.Serializable]
	public class BattlePanel{
		public GameObject mainPanel;
		
		public Wars_MenuButtons battleButton;
		
		public GUIText tClass_BB;
		public GUIText tClass_BC;	
		public GUIText tClass_CA;
		public GUIText tClass_CL;	
		public GUIText tClass_DD;
		public GUIText tClass_SS;	
		
		public GUIText timerText;
		public GUIText roomText;
		public GUIText totalPlayerText;
		
		public int totalPlayer;
		
		public float roomTimer;
		
		/// <summary>
		/// Each count iClass_X pairs with the label tClass_X of the same suffix. They are plain
		/// fields, and nothing here keeps them in step with totalPlayer.
		/// </summary>
		public int iClass_BB;
		public int iClass_BC;
		public int iClass_CA;
		public int iClass_CL;
		public int iClass_DD;
		public int iClass_SS;
		
		public int dockUse;
	}
	#endregion
	
	#region PLAYERDOCK
	[System.Serializable]
	public class PLAYERDOCK{
		public GameObject ship;
		public GameObject obj;
		public int shipID;
		public bool owned;
		
		public Wars_ShipLocalValue data;
		
		public int icon;
		public string shipName;
		public int level;
		/// <summary>
		/// A new PLAYERDOCK has repairTime set to 0 by its constructor; by the comment here, 0
		/// counts the ship as sunk until a real value is assigned.
		/// </summary>
		public int repairTime; // second if full HP will be full with this amount for repair near 0, if amount is 0 ship considered as costly sunk, make sure this item dont save on player device.
		public int mainGuns, subGuns, torpGuns, dcGuns;
		public int displacement;
		public bool ready;
		public bool repair;
		public int repairCounter;
		public int exp;
		/// <summary>
		/// The constructor does not create these arrays, so a PLAYERDOCK made with new holds null
		/// here until they are assigned.
		/// </summary>
		public int[] gunNumber;
		public int[] torpNumber;
		public int[] dcNumber;
		
		/// <summary>
		/// buildDate, shipSunk, win and serviceTime are the same four fields SHIPRECORD holds.
		/// </summary>
		public string buildDate;
		public int shipSunk;
		public int win;
		public string serviceTime;
		public PLAYERDOCK(){
			repairTime = 0;
		}
	}
	#endregion

	#region NationPanel
	[System.Serializable]
	public class NationPanel{
		public GameObject mainPanel;
		
		public int selectedNation;
		
		public string shipName;
		
		public int dockUse;
	}
	#endregion
	
	#region ShipModificationPanel
	[System.Serializable]
	public class ShipModificationPanel{
		public GameObject mainPanel;
		public GUITexture mainIcon;
		public GUIText className;
		public GUIText displayShipName;
		
		public GUIText shipLvl;
		public GUIText modText;
		public GUIText costText;
		public GUIText displaceText;
		public GUIText rexpRate;
		
		public int displacement;
		public int modCost;
		
		public Wars_MenuButtons statusTab;
		public Wars_MenuButtons weaponTab;
		public Wars_MenuButtons armorTab;
		public Wars_MenuButtons upgradeTab;
		public Wars_MenuButtons camouflageTab;
		
		public GameObject lastPanel;
		
		public GameObject statusPanel;
		public GameObject weaponPanel;
		public GameObject armorPanel;
		public GameObject upgradePanel;
		public GameObject camouflagePanel;
		
		/// <summary>
		/// A new panel starts with displaying set to Nothing, the enum's zero value.
		/// </summary>
		public DISPLAYSET displaying = DISPLAYSET.Nothing;
		
		// Weapon Panel
		public Wars_MenuButtons mainGun;
		public Wars_MenuButtons subGun;
		public Wars_MenuButtons torpGun;
		public Wars_MenuButtons depthCharge;
		
		public int weaponPage;
		
		// Status
		public GUIText statusText;
		public GUIText statusLevel;
		public GUIText statusLevelUp;
		public GUIText statusLevelText;
		public GUITexture statusLevelBar;
		public float levelBarValue;
		
		// Armor Panel
		public Wars_MenuButtons belt;
		public Wars_MenuButtons deck;
		
		/// <summary>
		/// Both armor arrays are created with three entries each. HideInInspector keeps them out of
		/// the editor, though they stay public.
		/// </summary>
		[HideInInspector]
		public int[] deckArmor = new int[3];
		
		[HideInInspector]
		public int[] beltArmor = new int[3];
		
		public bool advanced;
		public GameObject basicSet;
		public GameObject advancedSet;
		
		public GUIText basicText;
		public GUIText[] advancedText;
		public GUIText[] upgradeCost;
		
		// Enum class for easier usabilities
		public enum DISPLAYSET{
			Nothing,
			Status,
			WeaponMain,
			WeaponSub,
			WeaponTorp,
			ArmorBelt,
			ArmorDeck,
			/// <summary>
			/// Nothing through ArmorDeck take 0 to 6, and Upgrade and DepthCharges are set to 9 and
			/// 10. Casting 7 or 8 to DISPLAYSET therefore gives a value with no name.
			/// </summary>
			Upgrade = 9,
			DepthCharges = 10
		}
	}
	#endregion
	
	#region WEPAON_SELECTION
	[System.Serializable]
	public class WEPAON_SELECTION{
		public GameObject wpSelectBox;
		public int use;
		public int sets;
		[HideInInspector]
		public int wpSelectPage;
		/// <summary>
		/// listedGun starts as an empty list, not null, so items can be added to it at once.
		/// </summary>
		[HideInInspector]
		public List<Wars_GlobalGunData> listedGun = new List<Wars_GlobalGunData>(0);
	}                   
	#endregion
	
	#region WEAPON_INFO
	[System.Serializable]
	public class WEAPON_INFO{
		public GameObject infoPanel;
		
		public GameObject shellSelect;
		public GameObject buySet;
		public GameObject modifySet;
		public GameObject tips;
		
		public Wars_MenuButtons[] typeButtons;
		public bool aTypeChange;
		
		public GUITexture mainIcon;
		public GUIText weaponName;
		
		public GameObject typeABulletSet;
		public GameObject typeBBulletSet;
		
		public GUIText typeABullet;
		public GUIText typeBBullet;
		
		public GUITexture typeAIcon;
		public GUITexture typeBIcon;
		
		public GUIText level;
		public GUIText weight;
		public GUIText angle;
		public GUIText damage;
		public GUIText reload;
		
		public GUIText cost;
		public GUIText magazine;
		
		[HideInInspector]
		public Wars_GlobalGunData infoGun;
		
		[HideInInspector]
		public bool buy;
		
		[HideInInspector]
		public int dock;
		[HideInInspector]
		public int sets;
		
		[HideInInspector]
		public int totalCost;
		[HideInInspector]
		public int displacement;
		
		/// <summary>
		/// These arrays have two entries each, matching the two shell entries (aType/aBullets and
		/// bType/bBullets) that GUNDATABUFFER holds.
		/// </summary>
		[HideInInspector]
		public int[] bulletType = new int[2];
		
		[HideInInspector]
		public int[] bulletCount = new int[2];
	}
	#endregion
	
	#region UPGRADE_BOARD
	[System.Serializable]
	public class UPGRADE_BOARD{
		public GameObject upgradeBoard;
		
		public ITEMSLOT currentIcon;
		public ITEMSLOT nextIcon;
		public GUITexture upgradeDrag;
		public int dragID;
		public Vector2 mouseShift;

		
		public GUIText requiredSilver;
		
		public GUIText requiredLevelLabel;
		public GUIText requiredLevel;
		public GUIText requiredREXPLabel;
		public GUIText requiredREXP;
		public GUIText currentREXP;
		
		public GUIText UpgradeLabel;
		
		public GUITexture nationFlag;
		public Texture[] nationTexture;
		
		public Color okColor;
		public Color denineColor;
	}                   
	#endregion
	
	#region RepairElementSets
	[System.Serializable]
	public class RepairElementSets{
		public GameObject mainPanel;
		
		public GUIText displayText;
		
		public GUIText normalText;
		public GUIText goldText;
		
		public Wars_MenuButtons normalButton;
		public Wars_MenuButtons goldButton;
	}                   
	#endregion
	
	// Use to filter, and menu - function fleet
	#region ITEMSLOT
	[System.Serializable]
	public class ITEMSLOT{
		public GameObject slotDisplay;
		public GUIText slotName;
		public GUIText slotLevel;
		/// <summary>
		/// -1 marks an empty slot. New slots start with it, and SetNullSlot restores it.
		/// </summary>
		public int number = -1;
		public int iconUse = -1;
		
		/// <summary>
		/// Returns the slot to empty: number and iconUse go back to -1, and the labels are cleared.
		/// Each label is skipped if it is null instead of throwing. The texture is cleared only
		/// when setTexture is true and slotDisplay is set, and GetComponent&lt;GUITexture&gt;() is
		/// not null-checked, so slotDisplay must carry a GUITexture in that case. With setTexture
		/// false, the previous picture stays visible.
		/// </summary>
		public void SetNullSlot(bool setTexture){
			
			number = -1;
			iconUse = -1;
			if(slotName != null){
				slotName.text = string.Empty;
			}
			
			if(slotLevel != null){
				slotLevel.text = string.Empty;
			}
			
			if(slotDisplay != null){
				if(setTexture){
					slotDisplay.GetComponent<GUITexture>().texture = null;
				}
			}
		}
	}
	#endregion
	
	// Shop Panel
	#region SHOPPANEL
	[System.Serializable]
	public class SHOPPANEL{
		public GameObject mainPanel;
		public GameObject topSet;
		
		public GUIText shopText;
		public GUIText moneyN;
		public GUIText moneyG;
		
		public Wars_MenuButtons[] elements;
		
		/// <summary>
		/// shopLevel and shopClick start at -1 rather than 0, so index 0 is not picked before
		/// anything is set.
		/// </summary>
		public int shopLevel = -1;
		public int shopClick = -1;
		
		public string[] top;
		public string[] gold;
		public string[] boost;
		public string[] item;
		public string[] item2;
		public string[] item3;
		public string[] item4;
		public string[] sItem;
		public string[] sItem2;
		
		public string[] topDisc;
		
		/// <summary>
		/// Each group's Title, Disc and Price values sit in separate arrays, and nothing here keeps
		/// their lengths equal. The gold group keeps its check values as strings, while every other
		/// group uses an int array.
		/// </summary>
		public string[] goldTitle; public string[] goldDisc; public string[] goldPrice; public string[] goldCheck;
		public string[] goldAppleID; public string[] goldAppleName;
		
		public string[] boostTitle; public string[] boostDisc; public string[] boostPrice;
		public int[] boostCheck;
		
		public string[] itemTitle; public string[] itemDisc; public string[] itemPrice;
		public int[] itemCheck;
		
		public string[] item2Title; public string[] item2Disc; public string[] item2Price;
		public int[] item2Check;
		
		public string[] item3Title; public string[] item3Disc; public string[] item3Price;
		public int[] item3Check;
		
		public string[] item4Title; public string[] item4Disc; public string[] item4Price;
		public int[] item4Check;
		
		public string[] sItemTitle; public string[] sItemDisc; public string[] sItemPrice;
		public int[] sItemCheck;
		
		public string[] sItem2Title; public string[] sItem2Disc; public string[] sItem2Price;
		public int[] sItem2Check;
		
		public GUIText[] title;
		public GUIText[] disc;
		public GUIText[] price;
		
		public string textureLocation;
	}
	#endregion
	
	#region MISSIONPANEL
	[System.Serializable]
	public class MISSIONPANEL{
		public GameObject mainPanel;
		public Wars_MenuButtons[] nationTab;
		
		public GUIText title;
		public GUIText flagShip;
		public GUIText escortShip;
		
		public GUIText maxTon;
		public GUIText cTon;
		public GUIText dragText;
		public GUIText briefing;
		public GUIText winLose;
		
		public Wars_MenuButtons map;
		
		public ITEMSLOT[] selectShip;
		public ITEMSLOT[] shipSelectList;
		
		/// <summary>
		/// maxDis and currentDis hold the tonnage limit and the current tonnage that the maxTon and
		/// cTon labels show.
		/// </summary>
		[HideInInspector]
		public int maxDis;
		[HideInInspector]
		public int currentDis;
		
		[HideInInspector]
		public int nation;
		
		[HideInInspector]
		public int missNum;
		
		[HideInInspector]
		public int listStart;
		
		/// <summary>
		/// selected is created with two entries, and unlike the HideInInspector fields above it, it
		/// is shown in the Inspector.
		/// </summary>
		public int[] selected = new int[2];
	}
	#endregion

	// Battle Element
	// RESEARCH *NEW* and also update to database
	#region RESEARCH
	[System.Serializable]
	public class RESEARCH{
		public Wars_MenuButtons mainBoard;
		
		public ITEMSLOT researchShip;
		public ITEMSLOT[] dragShip;
		
		/// <summary>
		/// The prefixes mark field kinds: i_ for ints, t_ for display elements and f_ for a float.
		/// </summary>
		public int i_startWith;
		
		public int i_useNation;
		public int i_useREXP;
		public int i_dockUse;
		public int i_level;
		
		public GUIText t_level;
		public GUIText t_rexp;
		public GUIText t_cost;
		public GUITexture t_bar;
		
		public float f_barWidth;
		
		public Wars_MenuButtons[] nationFlags;
	}	
	#endregion
	#region PID
	/// <summary>
	/// A struct, so assigning or passing it copies every field, and changes to a copy do not reach
	/// the original.
	/// </summary>
	public struct PLAYERDATABUFFER{
		public int normalM;
		public int goldM;
		public int dockOwned;
		
		public string playName;
		
		public int pTime; // set the time for friend recruitment, one hour sample = (hours) * (3600)
	}
	
	[System.Serializable]
	public class PLAYERSHIPBUFFER{
		public int ship;
		public string shipName;
		public int endRepair;
		public bool repair;
		public int level;
		public int exp;
		public int displacement;
		
		//AR Stuff
		public int camouflage;
		/// <summary>
		/// hasCamo is not created here, so a PLAYERSHIPBUFFER made with new holds null until it is
		/// assigned.
		/// </summary>
		public bool[] hasCamo;
	}
	#endregion
	#region DVIT
	/// <summary>
	/// A plain class, not marked Serializable, so it stays out of the Inspector. aType/aBullets and
	/// bType/bBullets form its two shell entries.
	/// </summary>
	public class GUNDATABUFFER{
		public int dock;
		public int shipID;
		public int sets;
		public int gunID;
		public int aType;
		public int aBullets;
		public int bType;
		public int bBullets;
	}

	/// <summary>
	/// Holds three deck and three belt values as separate fields, where ShipModificationPanel keeps
	/// them as int[3] arrays. Copying between the two means mapping each field to an index by hand.
	/// </summary>
	public struct ARMORBUFFER{
		public int dock;
		public int shipID;
		
		public int deckArmorF;
		public int deckArmorM;
		public int deckArmorR;
		
		public int beltArmorF;
		public int beltArmorM;
		public int beltArmorR;
	}
	#endregion
	#region DSV
	[System.Serializable]
	public class PLAYERREWARD{
		public int dock;
		public int shipDes;
		public int hits;
		public int money;
		public int exp;
		public int pmoney;
		public int pexp;
		public bool isPre;
		public int rexp;
	}
	#endregion
	#region HSR
	[System.Serializable]
	public class SHIPRECORD{
		public string buildDate;
		public int shipSunk;
		public int win;
		public string serviceTime;
	}
	#endregion
	#region REXP
	[System.Serializable]
	public class REXP{
		/// <summary>
		/// The array is not created here, so its length is whatever is assigned.
		/// </summary>
		public int[] nationREXP;
	}
	#endregion
}
