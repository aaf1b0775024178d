/*
 * Drives a two-tab fleet screen. One tab lists fleet members ten to a page and has text fields for
 * creating or joining a fleet. The other shows a harbour map with ship icons moving between
 * harbours and a detail window with battle times and the members docked there. Fleet, member,
 * squad and harbour state all live on the shared dialogue object. Network-facing public methods
 * (UpdateFleetData, AddMember, AddHarbour, MoveToHarbour, FleetBattleReadyUpdate) write that state
 * and then redraw the affected views. Clicks arrive as numeric button ids in
 * MouseButtonUpAsButton, while Update runs one-second timers for movement, countdowns and
 * harbour-opening notices.
 */
using UnityEngine;
using System;

public class Wars_FleetBoard : Wars_SceneElements {

	/// <summary>
	/// Role values are compared with the integer pRole fields. Pending is negative, so the checks
	/// "pRole &gt;= 0" mean a confirmed member. The ordering Seaman &lt; Commander &lt; Admiral is
	/// what the select window uses to decide who may act on whom.
	/// </summary>
	public enum Role{
		Pending = -2,
		Seaman = 0,
		Commander = 1,
		Admiral = 2,
	}

	[System.Serializable]
	public class HarbourPoint{
		public string name;
		public int ID;
		public GameObject harbourPointObject;
		public GameObject flag;
		public GUITexture harbourPointBase;
		public int buttonID;
		public int[] neighbouring;
		public int[] startTime;
		public int[] endTime;
		/// <summary>
		/// Chooses which side of the screen the detail window opens on. True places it at 0.75 of
		/// the width; false places it at 0.25.
		/// </summary>
		public bool popupOnRight;
	}

	public GUISkin guiSkin;

	public bool testOnly;
	public GameObject fleetBoard;
	/// <summary>
	/// Mirrors fleetBoard.activeSelf. It is set in Awake and ToggleFleetBoard, and OnGUI reads it
	/// before drawing the text fields.
	/// </summary>
	public bool fleetBoardActive;
	public Wars_Settings settingBoard;
	public GameObject selectWindow;

	public GameObject harbourDetailWindow;
	public GameObject movingShade, harbourBattleReady;

	public GameObject fleetPage;
	public GameObject haveFleetPage, noFleetPage;

	public GameObject habourPage;
			public GameObject harbourDetailActionButton;
			public GameObject harbourDetailHarbourPage, harbourDetailPlayerPage;

	/// <summary>
	/// Ten row objects for the fleet member list. Row i uses textUse 13+i*5 through 17+i*5 and
	/// clickButton i+5.
	/// </summary>
	public GameObject[] fleetMemberSet;
	/// <summary>
	/// Rows of the harbour detail player page. The array length is the page size. Row i uses
	/// textUse 96+i*3 through 98+i*3 and clickButton 35+i, and button ids 35 to 39 imply five rows.
	/// </summary>
	public GameObject[] selectWindowMemberSet;
	/// <summary>
	/// Six action buttons in the member select window. UpdateFleetPageComponents enables them from
	/// the viewer's role and the selected member's role.
	/// </summary>
	public GameObject[] selectWindowButtonSet;

	public HarbourPoint[] harbourPoints;

	[HideInInspector] public Wars_LanguageData.FLEETMEMBER[] harbourMemberList;

	public Color topOnButtonTextColor;
	public Color topOffButtonTextColor;
	public Color topOnButtonColor;
	public Color topOffButtonColor;

	public Color playerNameColor;
	public Color otherOnlineNameColor;
	public Color otherOfflineNameColor;

	public GameObject newFleetNameFieldObj;
	public GameObject newFleetTagFieldObj;
	public GameObject exsistingFleetIDFieldObj;

	public Wars_MenuFunction menuFunction;

	/// <summary>
	/// Zero shows the fleet tab and one shows the harbour tab; ChangeFleetPage reads it.
	/// </summary>
	public int currentPage;
			private int currentHarbourDetailPage;
			private int currentHarbourSelected;
			/// <summary>
			/// One page counter is shared by the fleet member list and the harbour detail player
			/// list. Selecting a harbour resets it to zero.
			/// </summary>
			private int currentMemberListPage;
			/// <summary>
			/// These bounds are recomputed by UpdateHarbourDetailWindow. The start and end values
			/// are indices into the location-sorted member list for the selected harbour.
			/// </summary>
			private int currentMemberListPageMin, currentMemberListPageMax;
			private int currentMemberListStart, currentMemberListEnd;

	/// <summary>
	/// Accumulates frame time so UpdateMovingShade does its work once per second.
	/// </summary>
	private float moveTimer;

			/// <summary>
			/// Set to 1 when a harbour is clicked, so the next Update refreshes the battle-time
			/// text at once instead of after a second.
			/// </summary>
			private float harbourTimeCounter;

			/// <summary>
			/// Both battleReadyTimer and waitingDotCounter drive the animated dots on the
			/// battle-ready panel. The counter cycles 0 to 5.
			/// </summary>
			private float battleReadyTimer;
			private int waitingDotCounter;
			/// <summary>
			/// Paces the harbour-opening chat notices to at most one check per second.
			/// </summary>
			private float notificationCounter;

	/// <summary>
	/// Screen rects for the OnGUI text fields. They are taken from the GUITexture placeholders,
	/// scaled, and rebuilt in ScreenSizeChanged.
	/// </summary>
	private Rect newFleetNameField, newFleetTagField, exsistingFleetIDField;

	private Wars_ResourcePath paths;

	[HideInInspector] public string newFleetName;
	[HideInInspector] public string newFleetTag;
	[HideInInspector] public string exsistingFleetID;

	public GUITexture shipIcon;
	public GUITexture[] shipMemberIcon;
	/// <summary>
	/// Offsets of the player and squad ship icons from a harbour base. They are measured at harbour
	/// 0 in Awake and reused at every harbour so each icon keeps the same relative placement.
	/// </summary>
	Vector2 shipIconOffset;
	Vector2 shipMemberIconOffset;

	public Wars_MissionData missionData;

	[HideInInspector] public Wars_LanguageData.FLEETMEMBER selectedFleetMember;
			
			/// <summary>
			/// Half-second poll timer for finding the local player's row in the member list.
			/// </summary>
			float checkPlayerTimeer;

	/// <summary>
	/// Sets up labels, harbour state and text-field rects. It reads missionData and dialogue, so
	/// both must be assigned before the object wakes.
	/// </summary>
	void Awake () {
		fleetBoardActive = fleetBoard.activeSelf;
		InitializationElements(true);
		// The offsets must be read before any code moves the icons, because the icons' editor
		// positions define them.
		shipIconOffset = shipIcon.pixelInset.position - harbourPoints[0].harbourPointBase.pixelInset.position;
		shipMemberIconOffset = shipMemberIcon[0].pixelInset.position - harbourPoints[0].harbourPointBase.pixelInset.position;

		// Fills fixed labels from the localized sentence table. Slots not set here are either
		// filled later, such as 2, 3 and 8 in UpdateFleetPageComponents, or keep their editor
		// text.
		textUse[0].text = 	dialogue.sentence[381];
		textUse[1].text = 	dialogue.sentence[382];

		textUse[4].text = 	dialogue.sentence[383];

		textUse[5].text = 	dialogue.sentence[387];
		textUse[6].text = 	dialogue.sentence[388];
		textUse[7].text = 	dialogue.sentence[389];

		textUse[9].text = 	dialogue.sentence[391];

		textUse[10].text =	dialogue.sentence[393];
		textUse[11].text =	dialogue.sentence[394];
		textUse[12].text =	dialogue.sentence[395];

		// Sentence 396 goes into the fifth label slot (17+i*5) of each of the ten member rows.
		textUse[17].text =	dialogue.sentence[396];
		textUse[22].text =	dialogue.sentence[396];
		textUse[27].text =	dialogue.sentence[396];
		textUse[32].text =	dialogue.sentence[396];
		textUse[37].text =	dialogue.sentence[396];
		textUse[42].text =	dialogue.sentence[396];
		textUse[47].text =	dialogue.sentence[396];
		textUse[52].text =	dialogue.sentence[396];
		textUse[57].text =	dialogue.sentence[396];
		textUse[62].text =	dialogue.sentence[396];

		textUse[63].text =	dialogue.sentence[397];
		textUse[64].text =	dialogue.sentence[398];
		textUse[65].text =	dialogue.sentence[399];
		textUse[66].text =	dialogue.sentence[400];
		textUse[67].text =	dialogue.sentence[401];
		textUse[68].text =	dialogue.sentence[402];

		textUse[70].text =	dialogue.sentence[403];
		textUse[71].text =	dialogue.sentence[404];

		textUse[72].text =	dialogue.sentence[405];

		textUse[76].text =	dialogue.sentence[412];
		textUse[122].text =	dialogue.sentence[412];
		textUse[77].text =	dialogue.sentence[413];
		textUse[78].text =	dialogue.sentence[414];
		textUse[79].text =	dialogue.sentence[415];
		textUse[80].text =	dialogue.sentence[416];
		textUse[81].text =	dialogue.sentence[417];
		textUse[82].text =	dialogue.sentence[472];

		textUse[87].text = 	dialogue.sentence[487];

		textUse[89].text = 	dialogue.sentence[488];

		textUse[91].text = 	dialogue.sentence[493];
		textUse[93].text = 	dialogue.sentence[499];
		textUse[94].text =	dialogue.sentence[508];
		textUse[95].text =	dialogue.sentence[500];

		textUse[98].text =	dialogue.sentence[412];
		textUse[101].text =	dialogue.sentence[412];
		textUse[104].text =	dialogue.sentence[412];
		textUse[107].text =	dialogue.sentence[412];
		textUse[110].text =	dialogue.sentence[412];

		textUse[111].text =	dialogue.sentence[388];
		textUse[112].text =	dialogue.sentence[389];

		textUse[115].text = dialogue.sentence[513];
		textUse[116].text =	dialogue.sentence[514];
		textUse[117].text =	dialogue.sentence[493];
		textUse[119].text =	dialogue.sentence[519];
		textUse[120].text =	dialogue.sentence[523];

		textUse[123].text =	dialogue.sentence[529];

		// Creates the per-harbour state array, sized to the map, only when it is missing or empty.
		// An existing array is kept, so data that arrived earlier survives.
		if(dialogue.fleet.harbours == null || dialogue.fleet.harbours.Length == 0){
			dialogue.fleet.harbours = new Wars_LanguageData.HARBOUR[harbourPoints.Length];
		}

		for(int i=0; i<harbourPoints.Length; i ++){
			// Fills any empty slot so later code can read the harbour fields without null checks.
			if(dialogue.fleet.harbours[i] == null){
				dialogue.fleet.harbours[i] = new Wars_LanguageData.HARBOUR();
			}
			// A failure for one harbour is logged and the loop moves on. Fields after the failing
			// line keep their inspector values for that harbour only.
			try{
				harbourPoints[i].name = dialogue.harbourName[i];
				harbourPoints[i].startTime = missionData.harbourPoints[i].startTime;
				harbourPoints[i].endTime = missionData.harbourPoints[i].endTime;
				harbourPoints[i].neighbouring = missionData.harbourPoints[i].neighbouring;

			}
			catch(Exception ex){
				Debug.Log (ex.ToString());
			}
		}
		dialogue.fleet.moveTimeRequired = missionData.harbourPointTimeRequired;

		// The text fields start empty, and OnGUI edits these strings in place.
		newFleetName = string.Empty;
		newFleetTag = string.Empty;
		exsistingFleetID = string.Empty;

		// Scales a base font size of 35 to the screen, and the text-field rects below get the same
		// scaling.
		guiSkin.textField.fontSize = SetOnGUIResolution(35);
		newFleetNameField = newFleetNameFieldObj.GetComponent<GUITexture>().pixelInset;
		newFleetNameField = SetOnGUIResolution(transform, newFleetNameField);

		newFleetTagField = newFleetTagFieldObj.GetComponent<GUITexture>().pixelInset;
		newFleetTagField = SetOnGUIResolution(transform, newFleetTagField);

		exsistingFleetIDField = exsistingFleetIDFieldObj.GetComponent<GUITexture>().pixelInset;
		exsistingFleetIDField = SetOnGUIResolution(transform, exsistingFleetIDField);

		// Looks up the object tagged "DataPath". UpdateFleetData uses its fleetLevel table.
		paths = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();

		selectWindow.SetActive(false);
		harbourDetailWindow.SetActive(false);

		// Starts the detail window countdown at zero.
		harbourTimeCounter = 0f;

	}

	/// <summary>
	/// Called when the screen resolution changes. It repeats the rect and font setup from Awake.
	/// </summary>
	protected override void ScreenSizeChanged(){
		guiSkin.textField.fontSize = SetOnGUIResolution(35);
		newFleetNameField = newFleetNameFieldObj.GetComponent<GUITexture>().pixelInset;
		newFleetNameField = SetOnGUIResolution(transform, newFleetNameField);
		
		newFleetTagField = newFleetTagFieldObj.GetComponent<GUITexture>().pixelInset;
		newFleetTagField = SetOnGUIResolution(transform, newFleetTagField);
		
		exsistingFleetIDField = exsistingFleetIDFieldObj.GetComponent<GUITexture>().pixelInset;
		exsistingFleetIDField = SetOnGUIResolution(transform, exsistingFleetIDField);

		if (dialogue.fleetMemberList != null) {
			// Re-sorting also redraws the fleet page, because SortMember always ends with
			// UpdateFleetPageComponents.
			SortMember(dialogue.fleet.playerListSortMode);
		}
	}

	/// <summary>
	/// Runs once per frame. It is skipped entirely while the settings board is in use, so no timer
	/// or countdown advances during that time.
	/// </summary>
	void Update () {
		if (settingBoard != null && settingBoard.useSetting) {
			return;
		}
		MousePositionCheck(0, Input.mousePosition);

		if(Input.GetMouseButtonDown(0)){
			MouseDownCheck(0);
		}
		else if(Input.GetMouseButtonUp(0)){
			MouseUpAsButtonCheck(0);
		}

		UpdateMovingShade();

		// Polls every half second once the player belongs to a fleet but their own row has not
		// been marked. Row index i maps to page i/10 and slot i%10. For example, i=23 is on page
		// 2, slot 3, labels 28 to 31, and it is only recoloured when that page is the one shown.
		if (dialogue.fleet.fID != 0 && !dialogue.fleet.playerFound) {
			checkPlayerTimeer += Time.deltaTime;
			if(checkPlayerTimeer >= 0.5f){
				checkPlayerTimeer = 0f;
				// because there is no other fleets memeber in fleet list, the player information will not been get from the packet
				for(int i=0; i<dialogue.fleetMemberList.Count; i++){
					if(dialogue.fleetMemberList[i].pName.Equals(dialogue.playerName)){
						if(i/10 == currentMemberListPage){
							textUse[13 + i%10*5].color = playerNameColor;
							textUse[14 + i%10*5].color = playerNameColor;
							textUse[15 + i%10*5].color = playerNameColor;
							textUse[16 + i%10*5].color = playerNameColor;
						}
						dialogue.fleet.playerFound = true;
						Debug.Log ("Get Player");
						break;
					}
				}
			}
		}

		// Advances the waiting dots once per second while the battle-ready panel is shown. The
		// counter wraps from 6 back to 0, so the text shows one to six dots.
		if(harbourBattleReady.activeSelf){
			battleReadyTimer += Time.deltaTime;
			if(battleReadyTimer >= 1f){
				battleReadyTimer = 0f;
				waitingDotCounter ++;
				if(waitingDotCounter>=6)
				{
					waitingDotCounter = 0;
				}
				UpdateharbourBattleReady();
			}
		}
		UpdateHarbourDetailWindowBattleTime();

		// Only confirmed members of a named fleet get harbour-opening notices.
		if(dialogue.fleet.fName != string.Empty && dialogue.fleet.player.pRole >= 0){
			notificationCounter += Time.deltaTime;
			if(notificationCounter > 1f)
			{
				notificationCounter = 0f;
				for(int i=0; i<harbourPoints.Length; i++){
					bool inTime = false;
					// Seconds since the fleet war start, folded into one 604800-second week. A
					// harbour window counts as open when start < t <= end. For example, with start
					// 3600 and end 7200, t=3600 is outside and t=3601 is inside.
					int currentTime = (int)((DateTime.UtcNow-dialogue.fleetWarStart).TotalSeconds)%604800;
					int j = 0;
					for(; j<harbourPoints[i].startTime.Length; j++){
						if(currentTime > harbourPoints[i].startTime[j] && currentTime <= harbourPoints[i].endTime[j]){
							inTime = true;
						}
					}
					if(inTime){
						// Posts the chat notice once per opening. The flag is cleared whenever the
						// harbour is outside every window, so the next week's opening notifies
						// again.
						if(!dialogue.fleet.harbours[i].startNotified){
							menuFunction.chatBoard.InsertMessage(string.Empty, dialogue.sentence[553]+dialogue.harbourName[i], -3);
							dialogue.fleet.harbours[i].startNotified = true;
						}
					}
					else{
						if(dialogue.fleet.harbours[i].startNotified){
							dialogue.fleet.harbours[i].startNotified = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the three text fields with immediate-mode GUI. The skin is assigned before the early
	/// returns, and drawing stops while settings, the black screen, a closed board or a message box
	/// is up.
	/// </summary>
	void OnGUI(){
		
		GUI.skin = guiSkin;
		if (settingBoard != null && settingBoard.useSetting) {
			return;
		}
		if (blackScreen != null && blackScreen.gameObject.activeSelf) {
			return;
		}
		if (fleetBoard != null && !fleetBoard.activeSelf) {
			return;
		}
		if(menuFunction.messBoxBg.gameObject.activeSelf){
			return;
		}

		// The fields show only on the fleet tab while the no-fleet page is visible. The last
		// argument of each TextField caps its length at 30, 5 and 6 characters.
		if(fleetBoardActive && noFleetPage.activeSelf && fleetPage.activeSelf){
			
			newFleetName = GUI.TextField(newFleetNameField, newFleetName, 30);
			newFleetTag = GUI.TextField(newFleetTagField, newFleetTag, 5);
			exsistingFleetID = GUI.TextField(exsistingFleetIDField, exsistingFleetID, 6);
		}
	}

	/// <summary>
	/// Editor-only sync, called when inspector values change. It copies name, ID and neighbour
	/// lists from missionData into the harbour entry with the same index. At run time Awake
	/// replaces the name with the localized one.
	/// </summary>
	void OnValidate(){
		for(int i=0; i<missionData.harbourPoints.Length; i ++){
			if(missionData.harbourPoints[i] != null && harbourPoints[i] != null){
				harbourPoints[i].name = missionData.harbourPoints[i].name;
				harbourPoints[i].ID = missionData.harbourPoints[i].ID;
				harbourPoints[i].neighbouring = missionData.harbourPoints[i].neighbouring;
			}
		}
	}

	/// <summary>
	/// Dispatches clicks on this board by button id. Ids not matched by any earlier branch are
	/// compared against each harbour's buttonID.
	/// </summary>
	public override void MouseButtonUpAsButton(int mouseID, int type, int button){
		if(type == (int)Wars_SceneButton.Type.FleetBoard){
			if(button == 0)
			{
				// Fleet tab. It refreshes and re-sorts the list with the saved mode, which undoes
				// the location sort the harbour player page applies, and closes the detail window.
				currentPage = 0;
				UpdateFleetPageComponents();
				SortMember(dialogue.fleet.playerListSortMode);
				harbourDetailWindow.SetActive(false);
				ChangeFleetPage();
			}
			else if(button == 1)
			{
				currentPage = 1;
				UpdateHarbourPageComponents();
				ChangeFleetPage();
			}
			else if(button == 2)
			{
				if(currentMemberListPage > 0){
					currentMemberListPage --;
					UpdateFleetPageComponents();
				}
			}
			else if(button == 3)
			{
				// The last page index is ceil(count/10)-1. For example, 25 members give
				// ceil(2.5)-1 = 2, so pages 0 to 2 exist.
				if(currentMemberListPage < Mathf.CeilToInt((float)(dialogue.fleetMemberList.Count)/(float)(10)) - 1){
					currentMemberListPage ++;
					UpdateFleetPageComponents();
				}
			}
			else if(button == 4)
			{
				// Only an Admiral gets the confirmation box for this action.
				if(dialogue.fleet.player.pRole == (int)Role.Admiral){
					menuFunction.ShowMessageBox(440, 3, true);
				}
			}
			else if(button >= 5 && button <= 14)
			{
				if(!selectWindow.activeSelf){
					// Buttons 5 to 14 are the ten visible rows, so the member index is page*10 +
					// button-5. For example, page 1 and button 7 select member 12. Clicks are
					// ignored while the select window is already open.
					selectedFleetMember = dialogue.fleetMemberList[currentMemberListPage*10+button-5];
					selectWindow.SetActive(true);
					UpdateFleetPageComponents();
				}
			}
			else if(button == 15)
			{
				menuFunction.LeaveFleet();
			}
			else if(button == 16)
			{
				// Create-fleet checks run in order: money, tag length, fleet name, tag length
				// again, tag characters, tag name. The first failure shows its message and stops.
				if(menuFunction.moneyG < 200){
					menuFunction.ShowMessageBox(125, 2, true);
					return;
				}

				if(newFleetTag.Length > 70){
					menuFunction.ShowMessageBox(460, 2, true);     // tag text too long (3-70 characters only)
					return;
				}

				if(!Wars_LoginScene.CheckName(newFleetName)){
					menuFunction.ShowMessageBox(461, 2, true);     // please type legal fleet name
					return;
				}
					
				if(newFleetTag.Length > 6){
					menuFunction.ShowMessageBox(462, 2, true);     // tag too long (2-6 letters only)
					return;
				}

				char[] tag = newFleetTag.ToCharArray();
				// Only ASCII letters pass. An empty tag skips the loop and is left to CheckName.
				for(int i=0; i<tag.Length; i++){
					if(tag[i] >= 'A' && tag[i] <= 'Z'){
						continue;
					}
					if(tag[i] >= 'a' && tag[i] <= 'z'){
						continue;
					}
					menuFunction.ShowMessageBox(463, 2, true);   // tag can't contain symbol or number (2-6 letters only)
					return;
				}

				if(!Wars_LoginScene.CheckName(newFleetTag)){
					menuFunction.ShowMessageBox(464, 2, true);     // please type legal tag
					return;
				}


				
				CreateFleet();
			}
			else if(button == 17)
			{
				int fleetID = -1;
				// The text only has to parse as an integer. JoinFleet is then called without the
				// parsed value.
				if(int.TryParse(exsistingFleetID, out fleetID)){
					menuFunction.JoinFleet();
				}
				else{
					menuFunction.ShowMessageBox(329, 2, true);
				}
			}
			else if(button == 18)
			{
				// My Administrator
				menuFunction.ShowMessageBox(471, 3, true);
			}
			else if(button == 19)
			{
				// Rank Up to Seaman
				menuFunction.ShowMessageBox(470, 3, true);
			}
			else if(button == 20)
			{
				// Rank Up to Officer
				menuFunction.ShowMessageBox(467, 3, true);
			}
			else if(button == 21)
			{
				// Rank Up to Admiral
				int countCommander = 0;
				// Counts existing Commanders in the list. The promotion prompt is offered only
				// while there are fewer than six.
				for(int i=0; i<dialogue.fleetMemberList.Count; i++){
					if(dialogue.fleetMemberList[i].pRole == (int)Role.Commander){
						countCommander ++;
					}
				}

				if(countCommander < 6){
					menuFunction.ShowMessageBox(468, 3, true);
				}
				else{
					menuFunction.ShowMessageBox(485, 2, true);   // total 6 commander only text
				}
			}
			else if(button == 22)
			{
				// Kick
				menuFunction.ShowMessageBox(469, 3, true);
			}
			else if(button == 23)
			{
				// Leave
				menuFunction.ShowMessageBox(475, 3, true);
			}
			else if(button == 25){
				if(selectWindow.activeSelf){
					selectWindow.SetActive(false);
				}
			}
			else if(button == 26){
				ToggleFleetBoard();
				harbourDetailWindow.SetActive(false);
			}
			else if(button == 27){
				// invite player give to fleet.
				menuFunction.FleetInvite();
			}
			else if(button == 28 || button == 34){
				// The detail window closes only when the menu's message buffer is empty.
				if(menuFunction.messageBuffer.Count == 0){
					harbourDetailWindow.SetActive(false);
				}
			}
			else if(button == 29){
				// Flips between the harbour-info page (0) and the player-list page (1), then
				// redraws.
				if(currentHarbourDetailPage == 0){
					currentHarbourDetailPage = 1;
				}
				else{
					currentHarbourDetailPage = 0;
				}
				UpdateHarbourDetailWindow(harbourPoints[currentHarbourSelected]);
			}
			else if(button == 30){
				// The action button's label decides its meaning. When UpdateHarbourDetailWindow
				// set it to sentence 500, the click is a move request. Otherwise it is a battle
				// join.
				if(textUse[95].text.Equals(dialogue.sentence[500])){
					// Records the current location, which may be -1, as the origin and the
					// selected harbour as the destination, then asks for confirmation.
					if(dialogue.fleet.player.pLocation == -1){
						dialogue.fleet.player.pFromHarbour = dialogue.fleet.player.pLocation;
						dialogue.fleet.player.pToHarbour = currentHarbourSelected;
						menuFunction.ShowMessageBox(516, 3, true);
						harbourDetailWindow.SetActive(false);
					}
					else{
						dialogue.fleet.player.pFromHarbour = dialogue.fleet.player.pLocation;
						dialogue.fleet.player.pToHarbour = currentHarbourSelected;
						menuFunction.ShowMessageBox(516, 3, true);
						harbourDetailWindow.SetActive(false);
					}
				}
				else{
					if(dialogue.squad.sqNum == -1){
						menuFunction.ShowMessageBox(515, 2, true);   // you don't have squad
					}
					else if(dialogue.squad.battleRating > missionData.harbourPoints[currentHarbourSelected].br){
						menuFunction.ShowMessageBox(528, 2, true);   // squad BR too high
					}
					else{
						bool isReady = true;
						int playerCount= 0;             // squad direct order number, not include squad leader
						// playerReady[i] belongs to playerNameSQ[i+1], because slot 0 holds the
						// squad leader. Only filled slots are counted and checked.
						for(int i=0; i<dialogue.squad.playerReady.Length; i++){
							if(dialogue.squad.playerNameSQ[i+1] != string.Empty){
								playerCount ++;
								if(!dialogue.squad.playerReady[i]){
									isReady = false;
								}
							}
						}
						if(playerCount<0){
							menuFunction.ShowMessageBox(537, 2, true);   // Your squad mambers are not enough to participate
						}
						else if(!isReady){
							menuFunction.ShowMessageBox(331, 2, true);   // people are not ready
						}
						else{
							// Starts the join and resets the dot animation so the ready panel
							// begins at one dot.
							menuFunction.FleetJoinFleetBattle();
							battleReadyTimer = 0f;
							waitingDotCounter = 0;
						}
						// Whatever the check outcome inside this branch, the cancel button is
						// hidden and the window closes.
						clickButton[44].gameObject.SetActive(false);
						harbourDetailWindow.SetActive(false);
					}
				}
			}
			else if(button >= 35 && button <= 39){
				// Rows 35 to 39 map to start + page*rows + (button-35). For example, start 4, page
				// 1, five rows and button 36 give index 10.
				selectedFleetMember = dialogue.fleetMemberList[currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length+button-35];
				menuFunction.ShowMessageBox(471, 3, true);
			}
			else if(button == 40){
				if(currentMemberListPage > 0){
					currentMemberListPage --;
					UpdateHarbourDetailWindow(harbourPoints[currentHarbourSelected]);
				}
			}
			else if(button == 41){
				// currentMemberListPageMax comes from the last UpdateHarbourDetailWindow call for
				// the player page.
				if(currentMemberListPage < currentMemberListPageMax){
					currentMemberListPage ++;
					UpdateHarbourDetailWindow(harbourPoints[currentHarbourSelected]);
				}
			}
			else if(button == 44){
				menuFunction.CancelBattle();
				clickButton[44].gameObject.SetActive(false);
			}
			else if(button == 61){
				// Cycles the saved sort mode through 0, 1, 2 and 3, then re-sorts and redraws.
				dialogue.fleet.playerListSortMode ++;
				if(dialogue.fleet.playerListSortMode > 3){
					dialogue.fleet.playerListSortMode = 0;
				}
				SortMember(dialogue.fleet.playerListSortMode);
				UpdateFleetPageComponents();
			}
			else{
				// Harbour map clicks. Info is requested only for harbours with an ID other than
				// -1. The window opens on its info page at list page zero, and the countdown is
				// primed to refresh on the next frame.
				for(int i=0; i<harbourPoints.Length; i ++){
					if(button == harbourPoints[i].buttonID){
						// request harbour information
						if(harbourPoints[i].ID != -1){
							menuFunction.HarbourInfoRequest(i);
						}
						harbourTimeCounter = 1f;
						harbourDetailWindow.SetActive(true);
						currentHarbourSelected = i;
						currentHarbourDetailPage = 0;
						currentMemberListPage = 0;
						UpdateHarbourDetailWindow(harbourPoints[currentHarbourSelected]);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps fleet level to member cap. Level 1 gives 30 and level 2 gives 50. Levels 3 to 8 add 5
	/// each, reaching 80. Levels 9 to 19 go 90 to 190 in steps of 10. Level 20 and above gives 200,
	/// and anything below 1 falls back to 30. UpdateFleetPageComponents sets this as the list
	/// capacity, and AddMember compares Count against it.
	/// </summary>
	public static int MemberCountWithLevel(int lv){
		if(lv == 1){
			return 30;
		}
		else if(lv == 2){
			return 50;
		}
		else if(lv == 3){
			return 55;
		}
		else if(lv == 4){
			return 60;
		}
		else if(lv == 5){
			return 65;
		}
		else if(lv == 6){
			return 70;
		}
		else if(lv == 7){
			return 75;
		}
		else if(lv == 8){
			return 80;
		}
		else if(lv == 9){
			return 90;
		}
		else if(lv == 10){
			return 100;
		}
		else if(lv == 11){
			return 110;
		}
		else if(lv == 12){
			return 120;
		}
		else if(lv == 13){
			return 130;
		}
		else if(lv == 14){
			return 140;
		}
		else if(lv == 15){
			return 150;
		}
		else if(lv == 16){
			return 160;
		}
		else if(lv == 17){
			return 170;
		}
		else if(lv == 18){
			return 180;
		}
		else if(lv == 19){
			return 190;
		}
		else if(lv >= 20){
			return 200;
		}
		return 30;
	}

	/// <summary>
	/// Shows the selected tab and hides the other. The harbour tab button is hidden when the player
	/// has no fleet name but a role of 0 or more; a Pending role keeps it. On the fleet tab it
	/// picks the no-fleet or have-fleet page and, with a fleet, resets to member page zero.
	/// </summary>
	public void ChangeFleetPage(){
		if(dialogue.fleet.fName == string.Empty && dialogue.fleet.player.pRole >= 0){
			clickButton[1].gameObject.SetActive(false);
			textUse[1].gameObject.SetActive(false);
		}
		else{
			clickButton[1].gameObject.SetActive(true);
			textUse[1].gameObject.SetActive(true);
		}
		if(currentPage == 0){
			fleetPage.SetActive(true);
			habourPage.SetActive(false);
			if(dialogue.fleet.fName == string.Empty){
				noFleetPage.SetActive(true);
				haveFleetPage.SetActive(false);
			}
			else{
				noFleetPage.SetActive(false);
				haveFleetPage.SetActive(true);
				currentMemberListPage = 0;
			}
			clickButton[0].guiTexture.color = topOnButtonColor;
			clickButton[1].guiTexture.color = topOffButtonColor;
			textUse[0].color = topOnButtonTextColor;
			textUse[1].color = topOffButtonTextColor;
		}
		else if(currentPage == 1){
			fleetPage.SetActive(false);
			habourPage.SetActive(true);
			clickButton[0].guiTexture.color = topOffButtonColor;
			clickButton[1].guiTexture.color = topOnButtonColor;
			textUse[0].color = topOffButtonTextColor;
			textUse[1].color = topOnButtonTextColor;
		}
	}

	/// <summary>
	/// Applies a fleet update in which an empty string or -1 means keep the current value. fID,
	/// fNumber and fPublic are always overwritten.
	/// </summary>
	public void UpdateFleetData(int fID, int fNumber, string fName, string fTag, int fState, int fCreationDate, int fLevel, int fExp, bool fPublic){
		dialogue.fleet.fID = fID;
		dialogue.fleet.fNumber = fNumber;
		if(!fName.Equals(string.Empty)){
			dialogue.fleet.fName = fName;
		}
		if(!fTag.Equals(string.Empty)){
			dialogue.fleet.fTag = fTag;
		}
		if(fState != -1){
			dialogue.fleet.fState = fState;
		}
		if(fCreationDate != -1){
			dialogue.fleet.fCreationDate = fCreationDate;
		}
		if(fLevel != -1){
			dialogue.fleet.fLevel = fLevel;
		}
		// Converts raw experience into a percent of the next level's threshold, using the level
		// already updated above. For example, fExp 450 at level 3 with fleetLevel[4] = 1500 gives
		// 30. At level 20 or above the stored value is left alone, and the page shows 100%.
		if(fExp != -1 && dialogue.fleet.fLevel < 20){
			dialogue.fleet.fExp = (int)((float)fExp / (float)paths.fleetLevel[dialogue.fleet.fLevel+1] * 100f);
		}
		dialogue.fleet.fPublic = fPublic;

		ChangeFleetPage();
		UpdateFleetPageComponents();
	}

	public void UpdateFleetState(int fleetState){
		dialogue.fleet.fState = fleetState;
		UpdateFleetPageComponents();
	}

	/// <summary>
	/// Updates the harbour map from fleet and squad state. Nothing beyond hiding the own icon
	/// happens without a fleet.
	/// </summary>
	public void UpdateHarbourPageComponents(){
		if(dialogue.fleet.fName == string.Empty && shipIcon.gameObject.activeSelf){
			shipIcon.gameObject.SetActive(false);
		}
		if(dialogue.fleet.fName != string.Empty){

			if(dialogue.fleet.player.pLocation == -1){
				if(shipIcon.gameObject.activeSelf){
					shipIcon.gameObject.SetActive(false);
				}
			}
			else{
				if(!shipIcon.gameObject.activeSelf){
					shipIcon.gameObject.SetActive(true);
				}
				// Icons are snapped to their harbour only when not moving. While pMoveTime is
				// above zero, UpdateMovingShade places them along the route.
				if(dialogue.fleet.player.pMoveTime == 0){
					Rect oldRect = shipIcon.pixelInset;
					Rect toRect = harbourPoints[dialogue.fleet.player.pLocation].harbourPointBase.pixelInset;
					oldRect.position = toRect.position + shipIconOffset;
					shipIcon.pixelInset = oldRect;
				}
			}

			// Squad icon i belongs to squad slot i. It is hidden for an empty slot, for the local
			// player (who uses shipIcon), for a slot with no fleet reference, and for a member
			// with no location.
			for(int i=0; i<shipMemberIcon.Length; i++){
				if(dialogue.squad.playerNameSQ[i] == string.Empty){
					if(shipMemberIcon[i].gameObject.activeSelf){
						shipMemberIcon[i].gameObject.SetActive(false);
					}
				}
				else if(dialogue.squad.playerNameSQ[i] == dialogue.playerName){
					if(shipMemberIcon[i].gameObject.activeSelf){
						shipMemberIcon[i].gameObject.SetActive(false);
					}
				}
				else if(dialogue.squad.playerFleetReferenceSQ[i] == null){
					if(shipMemberIcon[i].gameObject.activeSelf){
						shipMemberIcon[i].gameObject.SetActive(false);
					}
				}
				else if(dialogue.squad.playerFleetReferenceSQ[i].pLocation == -1){
					if(shipMemberIcon[i].gameObject.activeSelf){
						shipMemberIcon[i].gameObject.SetActive(false);
					}
				}
				else{
					if(!shipMemberIcon[i].gameObject.activeSelf){
						shipMemberIcon[i].gameObject.SetActive(true);
					}
					if(dialogue.squad.playerFleetReferenceSQ[i].pMoveTime == 0){
						Rect oldRect = shipMemberIcon[i].pixelInset;
						oldRect.position = harbourPoints[dialogue.squad.playerFleetReferenceSQ[i].pLocation].harbourPointBase.pixelInset.position + shipMemberIconOffset;
						shipMemberIcon[i].pixelInset = oldRect;
					}
				}
			}

			// Shows a flag on every harbour whose owner id equals this fleet's id.
			for(int i=0; i<harbourPoints.Length; i++){
				if(dialogue.fleet.harbours[i].fleetID == dialogue.fleet.fID){
					harbourPoints[i].flag.SetActive(true);
				}
				else{
					harbourPoints[i].flag.SetActive(false);
				}
			}

		}
	}

	/// <summary>
	/// Fills the battle-ready panel for the player's current harbour, so pLocation must be a valid
	/// harbour index while the panel is shown. The title and subtitle sentences depend on whether
	/// this fleet is the occupier.
	/// </summary>
	private void UpdateharbourBattleReady(){
		if(harbourBattleReady.activeSelf){
			textUse[115].text = dialogue.sentence[513];
			// Appends waitingDotCounter+1 dots, so the counter range 0 to 5 shows one to six dots.
			for(int i=0; i<waitingDotCounter+1; i++){
				textUse[115].text += ".";
			}
			if(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].fleetOccupied == dialogue.fleet.fName){

				textUse[125].text = dialogue.sentence[531] + dialogue.harbourName[dialogue.fleet.player.pLocation];
				textUse[126].text = dialogue.sentence[533];
			}
			else{
				textUse[125].text = dialogue.sentence[530] + dialogue.harbourName[dialogue.fleet.player.pLocation];
				textUse[126].text = dialogue.sentence[532];
			}

			// The situation code picks the status sentence. For an unoccupied harbour the mapping
			// starts one sentence later and has no case 3. Otherwise codes 0 to 3 map to sentences
			// 494 to 497.
			if(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].fleetOccupied == string.Empty){
				switch(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].situation){
					case 0:
						textUse[118].text = dialogue.sentence[495];
						break;
					case 1:
						textUse[118].text = dialogue.sentence[496];
						break;
					case 2:
						textUse[118].text = dialogue.sentence[497];
						break;
				}
			}
			else if(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].fleetOccupied == dialogue.fleet.fName){
				switch(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].situation){
					case 0:
						textUse[118].text = dialogue.sentence[494];
						break;
					case 1:
						textUse[118].text = dialogue.sentence[495];
						break;
					case 2:
						textUse[118].text = dialogue.sentence[496];
						break;
					case 3:
						textUse[118].text = dialogue.sentence[497];
						break;
				}
			}
			else{
				switch(dialogue.fleet.harbours[dialogue.fleet.player.pLocation].situation){
					case 0:
						textUse[118].text = dialogue.sentence[494];
						break;
					case 1:
						textUse[118].text = dialogue.sentence[495];
						break;
					case 2:
						textUse[118].text = dialogue.sentence[496];
						break;
					case 3:
						textUse[118].text = dialogue.sentence[497];
						break;
				}
			}
		}
	}

	/// <summary>
	/// Advances movement once per second and keeps the shade and ship icons in step with it.
	/// </summary>
	private void UpdateMovingShade(){
		moveTimer += Time.deltaTime;
		if(moveTimer>=1f){
			moveTimer = 0f;
			// Counts down the player's own trip. On reaching zero it sends the movement request
			// once and stores -1, which stops further countdown and animation until new state
			// arrives.
			if(dialogue.fleet.player.pMoveTime > 0){
				dialogue.fleet.player.pMoveTime --;
				if(dialogue.fleet.player.pMoveTime <= 0){
					menuFunction.HarbourMovementRequest(dialogue.fleet.player.pFromHarbour, dialogue.fleet.player.pToHarbour);
					dialogue.fleet.player.pMoveTime = -1;
				}
			}
			// Squad members' trips are counted down locally and stop at zero without a request.
			// The local player is skipped because their countdown is handled above.
			for(int i=0; i<dialogue.squad.playerNameSQ.Length; i++){
				if(dialogue.squad.playerFleetReferenceSQ[i] != null &&
				   dialogue.squad.playerFleetReferenceSQ[i].pMoveTime > 0 &&
				   dialogue.squad.playerFleetReferenceSQ[i].pName != dialogue.playerName){
					dialogue.squad.playerFleetReferenceSQ[i].pMoveTime --;
					if(dialogue.squad.playerFleetReferenceSQ[i].pMoveTime <= 0){
						dialogue.squad.playerFleetReferenceSQ[i].pMoveTime = 0;
					}
				}
			}

			if(dialogue.fleet.player.pMoveTime > 0){
				if(!movingShade.activeSelf){
					movingShade.SetActive(true);
				}
				// Builds the remaining-time text from minutes (pMoveTime%3600/60) and seconds.
				// Minutes are left out below 60 seconds. In English, sentence 279 is appended to
				// values above 1. For example, 75 seconds gives "1" plus the minute word, then
				// "15" plus the second word with the plural suffix.
				textUse[114].text = dialogue.sentence[512] + "\n" + 
					((dialogue.fleet.player.pMoveTime/60<=0)?string.Empty:((dialogue.fleet.player.pMoveTime%3600/60).ToString()+dialogue.sentence[43]+((dialogue.fleet.player.pMoveTime%3600/60<=1)?"  ":(dialogue.language == "EN")?dialogue.sentence[279]:"  "))) +
						(dialogue.fleet.player.pMoveTime%60).ToString()+dialogue.sentence[44]+((dialogue.fleet.player.pMoveTime%60<=1)?" ":(dialogue.language == "EN")?dialogue.sentence[279]+" ":" ")+dialogue.sentence[45];
			}
			else{
				if(movingShade.activeSelf){
					movingShade.SetActive(false);
					// When the trip ends the shade closes once and the icons are redrawn. That
					// snaps them to whatever location the state now holds.
					UpdateHarbourPageComponents();
				}
			}

			if(dialogue.fleet.player.pFromHarbour != -1 && dialogue.fleet.player.pMoveTime > 0){
				Rect oldRect = shipIcon.pixelInset;
				Rect fromRect = harbourPoints[dialogue.fleet.player.pFromHarbour].harbourPointBase.pixelInset;
				// Places the icon by linear interpolation from origin to destination with fraction
				// clamp01((95 - pMoveTime)/95). For example, 95 seconds left gives the origin, and
				// 38 left gives 57/95 = 0.6 of the way.
				oldRect.position = fromRect.position + (harbourPoints[dialogue.fleet.player.pToHarbour].harbourPointBase.pixelInset.position - harbourPoints[dialogue.fleet.player.pFromHarbour].harbourPointBase.pixelInset.position) * (Mathf.Clamp01((float)(95-dialogue.fleet.player.pMoveTime)/95f)) + shipIconOffset;
				shipIcon.pixelInset = oldRect;
			}

			for(int i=0; i<dialogue.squad.playerNameSQ.Length; i++){
				if(dialogue.squad.playerFleetReferenceSQ[i] != null &&
				   dialogue.squad.playerFleetReferenceSQ[i].pMoveTime > 0 &&
				   dialogue.squad.playerFleetReferenceSQ[i].pName != dialogue.playerName){
					Rect oldRect = shipMemberIcon[i].pixelInset;
					// Member icons use the same interpolation. Their pFromHarbour and pToHarbour
					// must be valid harbour indices while pMoveTime is above zero.
					Rect fromRect = harbourPoints[dialogue.squad.playerFleetReferenceSQ[i].pFromHarbour].harbourPointBase.pixelInset;
					oldRect.position = fromRect.position + (harbourPoints[dialogue.squad.playerFleetReferenceSQ[i].pToHarbour].harbourPointBase.pixelInset.position - harbourPoints[dialogue.squad.playerFleetReferenceSQ[i].pFromHarbour].harbourPointBase.pixelInset.position) * (Mathf.Clamp01((float)(95-dialogue.squad.playerFleetReferenceSQ[i].pMoveTime)/95f)) + shipMemberIconOffset;
					shipMemberIcon[i].pixelInset = oldRect;
				}
			}
		}
	}

	/// <summary>
	/// Once per second while the detail window is open, rewrites the selected harbour's next battle
	/// window and either an in-progress notice or a countdown.
	/// </summary>
	private void UpdateHarbourDetailWindowBattleTime(){
		if(harbourDetailWindow.activeSelf){
			harbourTimeCounter += Time.deltaTime;
			if(harbourTimeCounter >= 1f){
				harbourTimeCounter = 0f;
				HarbourPoint harbour = harbourPoints[currentHarbourSelected];
				int currentTimeInWeek = (int)((DateTime.UtcNow-dialogue.fleetWarStart).TotalSeconds)%604800;

				int battleIndex = -1;
				// Absolute start of the current weekly cycle, in seconds after epochStart:
				// fleetWarStart plus whole elapsed weeks, minus epochStart. Adding a window's
				// seconds-into-week gives an absolute time that GenerateHarbourDateText can
				// format.
				int timeReductionOffset = (int)((dialogue.fleetWarStart.AddSeconds((Mathf.Abs((int)((DateTime.UtcNow-dialogue.fleetWarStart).TotalSeconds))/604800)*604800)-dialogue.epochStart).TotalSeconds);

				// Local clock offset from UTC in seconds, added so the shown times are local.
				int timeDifferent = (int)((DateTime.Now - DateTime.UtcNow).TotalSeconds);

				battleIndex = CheckBattleTime(currentTimeInWeek);

				int reductionOffset = 0;				// calculate extra addition time (exceed to next war cycle)
				// When CheckBattleTime fell back to index 0 because every window this week has
				// ended, the window shown is next week's, one week (604800 s) later. For example,
				// with ends 100000 and 300000 and now 400000, index 0 is shifted forward a week.
				if(missionData.harbourPoints[currentHarbourSelected].endTime[battleIndex] < currentTimeInWeek){
					reductionOffset = 604800;
				}
				textUse[121].text = dialogue.sentence[520]+
					GenerateHarbourDateText((missionData.harbourPoints[currentHarbourSelected].startTime[battleIndex]+timeReductionOffset + timeDifferent +reductionOffset)) + "\n"+dialogue.sentence[521]+
					GenerateHarbourDateText((missionData.harbourPoints[currentHarbourSelected].endTime[battleIndex]+timeReductionOffset + timeDifferent +reductionOffset)) + "\n";

				if((currentTimeInWeek > missionData.harbourPoints[currentHarbourSelected].startTime[battleIndex])&&(currentTimeInWeek <= missionData.harbourPoints[currentHarbourSelected].endTime[battleIndex])){
					textUse[121].text += dialogue.sentence[524];
				}
				else{
					// Seconds until the window starts, wrapped forward one week if negative. For
					// example, 90061 seconds renders as 1 day, 1 hour (3661/3600), 1 minute and 1
					// second, and zero parts are left out.
					int remainTimeToWar = missionData.harbourPoints[currentHarbourSelected].startTime[battleIndex] - (currentTimeInWeek)+((missionData.harbourPoints[currentHarbourSelected].startTime[battleIndex] - (currentTimeInWeek)>=0)?0:604800);
					
					string days = (remainTimeToWar/86400 > 0 )? ((remainTimeToWar/86400).ToString()+dialogue.sentence[41]+((remainTimeToWar/86400<= 1)?"  ":(dialogue.language == "EN")?dialogue.sentence[279]:"  ")) : string.Empty;
					string hours = (remainTimeToWar/3600 <= 0 ? string.Empty : ((remainTimeToWar%86400/3600).ToString()+dialogue.sentence[42]+((remainTimeToWar%86400/3600<= 1)?"  ":(dialogue.language == "EN")?dialogue.sentence[279]:"  ")));
					string minutes = (remainTimeToWar/60 <= 0 ? string.Empty : ((remainTimeToWar%3600/60).ToString()+dialogue.sentence[43]+((remainTimeToWar%3600/60<=1)?"  ":(dialogue.language == "EN")?dialogue.sentence[279]:"  ")));
					string seconds = (remainTimeToWar%60 <= 0 ? string.Empty : ((remainTimeToWar%60).ToString()+dialogue.sentence[44]+((remainTimeToWar%60<=1)?"  ":(dialogue.language == "EN")?dialogue.sentence[279]:"  ")));
					textUse[121].text += dialogue.sentence[522] + "\n" + days + hours + minutes + seconds;
				}
			}
		}
	}

	/// <summary>
	/// Returns the first window, in array order, whose end is after currentTime, so windows listed
	/// in ascending order yield the current or next one. As a side effect it sets
	/// isFleetBattleTime, here using start &lt;= t &lt; end. Past all windows it returns 0 with the
	/// flag false.
	/// </summary>
	private int CheckBattleTime(int currentTime){
		for(int i=0; i<missionData.harbourPoints[currentHarbourSelected].endTime.Length; i++){
			if(currentTime < missionData.harbourPoints[currentHarbourSelected].endTime[i]){
				if(currentTime >= missionData.harbourPoints[currentHarbourSelected].startTime[i]){
					dialogue.fleet.isFleetBattleTime = true;
				}
				else{
					dialogue.fleet.isFleetBattleTime = false;
				}
				return i;
			}
		}
		dialogue.fleet.isFleetBattleTime = false;
		return 0;
	}

	/// <summary>
	/// Redraws the detail window for the harbour most recently clicked.
	/// </summary>
	public void UpdateHarbourDetailWindow(){
		UpdateHarbourDetailWindow(harbourPoints[currentHarbourSelected]);
	}

	/// <summary>
	/// Renders the detail window for one harbour. Page 0 shows the occupier, the battle-rating
	/// limit, the status and the action button. Page 1 shows the fleet members docked at that
	/// harbour.
	/// </summary>
	private void UpdateHarbourDetailWindow(HarbourPoint harbourPoint){
		// The window's transform position is in screen-fraction units.
		if(harbourPoint.popupOnRight){
			harbourDetailWindow.transform.position = new Vector3(0.75f, 0.5f, 0f);
		}
		else{
			harbourDetailWindow.transform.position = new Vector3(0.25f, 0.5f, 0f);
		}
		// The occupier's tag is appended to the title only when the harbour has an owner (fleetID
		// other than -1).
		textUse[86].text = harbourPoint.name + ((dialogue.fleet.harbours[harbourPoint.ID].fleetID == -1)?string.Empty:(" ["+dialogue.fleet.harbours[harbourPoint.ID].fleetOccupiedTag+"]"));
		if(currentHarbourDetailPage == 0){
			harbourDetailHarbourPage.SetActive(true);
			harbourDetailPlayerPage.SetActive(false);
			textUse[94].text = dialogue.sentence[508];
			textUse[88].text = (dialogue.fleet.harbours[harbourPoint.ID].fleetID != -1)?dialogue.fleet.harbours[harbourPoint.ID].fleetOccupied: dialogue.sentence[494];
			textUse[124].text = missionData.harbourPoints[harbourPoint.ID].br.ToString();

			// The status sentence depends on the harbour's situation only during a battle window.
			// isFleetBattleTime was last set by CheckBattleTime, so it reflects the harbour that
			// was selected then.
			if(dialogue.fleet.isFleetBattleTime){
				switch(dialogue.fleet.harbours[currentHarbourSelected].situation){
					case 0:
						textUse[92].text = dialogue.sentence[494];
						break;
					case 1:
						textUse[92].text = dialogue.sentence[495];
						break;
					case 2:
						textUse[92].text = dialogue.sentence[496];
						break;
					case 3:
						textUse[92].text = dialogue.sentence[497];
						break;
				}
			}
			else{
				textUse[92].text = dialogue.sentence[494];
			}

			// When the player is elsewhere or has no location, the button offers a move, labelled
			// with sentence 500, and button 30 later relies on that label.
			if(harbourPoint.ID != dialogue.fleet.player.pLocation || dialogue.fleet.player.pLocation == -1){
				bool canGo = CheckCanMove(harbourPoint.ID);
				int playerIndexInSquad = 0;
				// Finds the player's squad slot. It stays 0 when not found, which is handled like
				// the squad leader.
				for(int i=0; i<dialogue.squad.playerNameSQ.Length; i++){
					if(dialogue.squad.playerNameSQ[i] == dialogue.playerName)
						playerIndexInSquad = i;
				}
				// A ready non-leader squad member gets no action button.
				if(playerIndexInSquad > 0 && dialogue.squad.playerReady[playerIndexInSquad-1] == true){
					harbourDetailActionButton.SetActive(false);
				}
				else{
					if(canGo){
						textUse[95].text = dialogue.sentence[500];
						harbourDetailActionButton.SetActive(true);
					}
					else{
						harbourDetailActionButton.SetActive(false);
					}
				}
			}
			else{
				// At the player's own harbour, only a squad leader or a player without a squad
				// gets the battle button. It shows only inside a window (start < t <= end), worded
				// by whether this fleet owns the harbour.
				if(dialogue.squad.sqNum != -1 && dialogue.squad.playerNameSQ[0] != dialogue.playerName){
					harbourDetailActionButton.SetActive(false);
				}
				else{
					bool inBattleHour = false;
					int currentTimeInWeek = (int)((DateTime.UtcNow-dialogue.fleetWarStart).TotalSeconds)%604800;
					for(int i=0; i<harbourPoint.startTime.Length; i++){
						if(currentTimeInWeek > harbourPoint.startTime[i] &&
						   currentTimeInWeek <= harbourPoint.endTime[i]){
							inBattleHour = true;
							break;
						}
					}
					if(inBattleHour){
						if(dialogue.fleet.harbours[harbourPoint.ID].fleetID == dialogue.fleet.fID){
							textUse[95].text = dialogue.sentence[502];
						}
						else{
							textUse[95].text = dialogue.sentence[501];
						}
						harbourDetailActionButton.SetActive(true);
					}
					else{
						harbourDetailActionButton.SetActive(false);
					}
				}
			}
		}
		else{
			harbourDetailHarbourPage.SetActive(false);
			harbourDetailPlayerPage.SetActive(true);
			textUse[94].text = dialogue.sentence[509];
			// Sorting by location makes the members at this harbour contiguous. The sort reorders
			// the shared member list that the fleet tab also pages through.
			SortMember(-1);
			currentMemberListStart = -1;
			currentMemberListEnd = 0;
			
			// Scans for the harbour's block. End becomes the last matching index, and start the
			// last non-matching index before the first match, plus one after the loop. For
			// example, locations [-1,-1,2,2,2,5] for harbour 2 give start 2 and end 4.
			for(int i=0; i<dialogue.fleetMemberList.Count; i++){
				if(dialogue.fleetMemberList[i].pLocation == harbourPoint.ID){
					currentMemberListEnd = i;
				}
				else if(currentMemberListEnd == 0){
					currentMemberListStart = i;
				}
			}
			currentMemberListStart ++;
			// With no match, or a single match at index 0, end stays 0 and start is forced to 0.
			if(currentMemberListEnd == 0){
				currentMemberListStart = 0;
			}
			currentMemberListPageMin = 0;
			// Last page index within the block. For example, end 4, start 2 and five rows give
			// (4-2)/5 = 0, a single page.
			currentMemberListPageMax = (currentMemberListEnd - currentMemberListStart)/selectWindowMemberSet.Length;
			
			textUse[113].text = (currentMemberListPage+1).ToString()+" / "+(currentMemberListPageMax+1).ToString();
			for(int i=0; i<selectWindowMemberSet.Length; i++){
				// A row is filled only while the index is inside the list and the member is at
				// this harbour, so rows past the block are hidden.
				if(dialogue.fleetMemberList.Count > currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length +i &&
				   dialogue.fleetMemberList[currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length +i].pLocation == harbourPoint.ID){
					textUse[96 + i*3].gameObject.SetActive(true);
					textUse[97 + i*3].gameObject.SetActive(true);
					textUse[98 + i*3].gameObject.SetActive(true);
					clickButton[35+i].gameObject.SetActive(true);
					// Numbering restarts at 1 for each harbour. The local player and offline
					// members get no clickable button.
					textUse[96 + i*3].text = (currentMemberListPage*selectWindowMemberSet.Length + i + 1).ToString()+".";
					textUse[97 + i*3].text = dialogue.fleetMemberList[currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length +i].pName;
					if(dialogue.fleetMemberList[currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length +i].pName == dialogue.playerName){
						clickButton[35+i].gameObject.SetActive(false);
						textUse[96 + i*3].color = playerNameColor;
						textUse[97 + i*3].color = playerNameColor;
					}
					else if(dialogue.fleetMemberList[currentMemberListStart + currentMemberListPage*selectWindowMemberSet.Length +i].online){
						clickButton[35+i].gameObject.SetActive(true);
						textUse[96 + i*3].color = otherOnlineNameColor;
						textUse[97 + i*3].color = otherOnlineNameColor;
					}
					else{
						clickButton[35+i].gameObject.SetActive(false);
						textUse[96 + i*3].color = otherOfflineNameColor;
						textUse[97 + i*3].color = otherOfflineNameColor;
					}
				}
				else{
					textUse[96 + i*3].gameObject.SetActive(false);
					textUse[97 + i*3].gameObject.SetActive(false);
					textUse[98 + i*3].gameObject.SetActive(false);
					clickButton[35+i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// A player with no location may move to any harbour. Otherwise only harbours in the current
	/// harbour's neighbouring list are reachable, and staying put counts only if it is listed.
	/// </summary>
	private bool CheckCanMove(int hid){
		if(dialogue.fleet.player.pLocation == -1){
			return true;
		}
		for(int i=0; i<harbourPoints[dialogue.fleet.player.pLocation].neighbouring.Length; i++){
			if(harbourPoints[dialogue.fleet.player.pLocation].neighbouring[i] == hid){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Redraws the fleet tab: header details, sort and role labels, select-window buttons for the
	/// viewer's role, and the ten member rows of the current page.
	/// </summary>
	private void UpdateFleetPageComponents(){

		textUse[2].text = dialogue.fleet.fName;
		textUse[3].text = (" [" + dialogue.fleet.fTag + "]");
		textUse[5].text = dialogue.sentence[387] + " " + GenerateDateText(dialogue.fleet.fCreationDate);
		// Sets the list capacity to the level cap, which AddMember uses as the join limit.
		// List<T>.Capacity cannot be set below Count.
		dialogue.fleetMemberList.Capacity = MemberCountWithLevel(dialogue.fleet.fLevel);
		textUse[8].text = dialogue.fleetMemberList.Count.ToString()+" / "+dialogue.fleetMemberList.Capacity;
		if(dialogue.fleet.fPublic){
			textUse[9].text = dialogue.sentence[391];
		}
		else{
			textUse[9].text = dialogue.sentence[392];
		}
		switch(dialogue.fleet.fState){
			case 0:
				textUse[4].text = dialogue.sentence[383] +" "+ dialogue.sentence[384];
				break;
			case 1:
				textUse[4].text = dialogue.sentence[383] +" "+ dialogue.sentence[385];
				break;
			case 2:
				textUse[4].text = dialogue.sentence[383] +" "+ dialogue.sentence[386];
				break;
		}
		if(dialogue.fleet.fLevel >= 20){
			textUse[83].text = "Exp : 100%";
		}
		else{
			textUse[83].text = "EXP : "+dialogue.fleet.fExp+"%";
		}
		textUse[84].text = "LV : "+dialogue.fleet.fLevel;
		textUse[85].text = "ID : "+dialogue.fleet.fID;
		textUse[127].text = dialogue.sentence[546];
		switch(dialogue.fleet.playerListSortMode){
			case 0:
				textUse[127].text += dialogue.sentence[547];
				break;
			case 1:
				textUse[127].text += dialogue.sentence[548];
				break;
			case 2:
				textUse[127].text += dialogue.sentence[549];
				break;
			case 3:
				textUse[127].text += dialogue.sentence[550];
				break;
		}
		switch(dialogue.fleet.player.pRole){
		case (int)Role.Seaman:
			textUse[74].text = dialogue.sentence[411] +" "+ dialogue.sentence[408];
			break;
		case (int)Role.Commander:
			textUse[74].text = dialogue.sentence[411] +" "+ dialogue.sentence[407];
			break;
		case (int)Role.Admiral:
			textUse[74].text = dialogue.sentence[411] +" "+ dialogue.sentence[406];
			break;
		case (int)Role.Pending:
			textUse[74].text = dialogue.sentence[411] +" "+ dialogue.sentence[409];
			break;
		}
		textUse[73].text = dialogue.sentence[410] +" "+ (currentMemberListPage+1);
		if(selectedFleetMember != null){
			textUse[75].text = selectedFleetMember.pName;
		}
		// Button 0 is shown to every confirmed member. Button 1 needs a Pending target and button
		// 2 a target ranked below the viewer; Pending counts as below. Only an Admiral sees
		// buttons 3 to 5, for Seaman targets and Commander targets respectively. The invite button
		// needs Commander or above.
		if(dialogue.fleet.player.pRole == (int)Role.Admiral){
			clickButton[27].gameObject.SetActive(true);
			selectWindowButtonSet[0].SetActive(true);
			selectWindowButtonSet[1].SetActive((selectedFleetMember.pRole == (int)Role.Pending)?true:false);
			selectWindowButtonSet[2].SetActive((selectedFleetMember.pRole < dialogue.fleet.player.pRole)?true:false);
			selectWindowButtonSet[3].SetActive((selectedFleetMember.pRole == (int)Role.Seaman)?true:false);
			selectWindowButtonSet[4].SetActive((selectedFleetMember.pRole == (int)Role.Commander)?true:false);
			selectWindowButtonSet[5].SetActive((selectedFleetMember.pRole == (int)Role.Commander)?true:false);
		}
		else if(dialogue.fleet.player.pRole == (int)Role.Commander){
			clickButton[27].gameObject.SetActive(true);
			selectWindowButtonSet[0].SetActive(true);
			selectWindowButtonSet[1].SetActive((selectedFleetMember.pRole == (int)Role.Pending)?true:false);
			selectWindowButtonSet[2].SetActive((selectedFleetMember.pRole < dialogue.fleet.player.pRole)?true:false);
			selectWindowButtonSet[3].SetActive((false)?true:false);
			selectWindowButtonSet[4].SetActive((false)?true:false);
			selectWindowButtonSet[5].SetActive((false)?true:false);
		}
		else if(dialogue.fleet.player.pRole == (int)Role.Seaman){
			clickButton[27].gameObject.SetActive(false);
			selectWindowButtonSet[0].SetActive(true);
			selectWindowButtonSet[1].SetActive((false)?true:false);
			selectWindowButtonSet[2].SetActive((false)?true:false);
			selectWindowButtonSet[3].SetActive((false)?true:false);
			selectWindowButtonSet[4].SetActive((false)?true:false);
			selectWindowButtonSet[5].SetActive((false)?true:false);
		}
		else if(dialogue.fleet.player.pRole == (int)Role.Pending){
			clickButton[27].gameObject.SetActive(false);
			selectWindowButtonSet[0].SetActive(false);
			selectWindowButtonSet[1].SetActive(false);
			selectWindowButtonSet[2].SetActive(false);
			selectWindowButtonSet[3].SetActive(false);
			selectWindowButtonSet[4].SetActive(false);
			selectWindowButtonSet[5].SetActive(false);
		}

		// Fills rows for page*10 up to the list size and hides the rest. Each row shows number,
		// name, last login date and role. The local player's row is highlighted and not clickable,
		// which also sets playerFound.
		for(int i=0; i<10; i++){
			if(currentMemberListPage*10+i < dialogue.fleetMemberList.Count){
				textUse[13 + i*5].text = (currentMemberListPage*10+i + 1).ToString()+".";
				textUse[14 + i*5].text = dialogue.fleetMemberList[currentMemberListPage*10+i].pName;
				textUse[15 + i*5].text = GenerateDateText(dialogue.fleetMemberList[currentMemberListPage*10+i].pLoginTime);

				switch(dialogue.fleetMemberList[currentMemberListPage*10+i].pRole){
					case (int)Role.Seaman:
						textUse[16 + i*5].text = dialogue.sentence[408];
						break;
					case (int)Role.Commander:
						textUse[16 + i*5].text = dialogue.sentence[407];
						break;
					case (int)Role.Admiral:
						textUse[16 + i*5].text = dialogue.sentence[406];
						break;
					case (int)Role.Pending:
						textUse[16 + i*5].text = dialogue.sentence[409];
						break;
				}
				if(dialogue.fleetMemberList[currentMemberListPage*10+i].pName.Equals(dialogue.playerName)){
					textUse[13 + i*5].color = playerNameColor;
					textUse[14 + i*5].color = playerNameColor;
					textUse[15 + i*5].color = playerNameColor;
					textUse[16 + i*5].color = playerNameColor;
					clickButton[i+5].gameObject.SetActive(false);
					dialogue.fleet.playerFound = true;
				}
				else if(dialogue.fleetMemberList[currentMemberListPage*10+i].online){
					textUse[13 + i*5].color = otherOnlineNameColor;
					textUse[14 + i*5].color = otherOnlineNameColor;
					textUse[15 + i*5].color = otherOnlineNameColor;
					textUse[16 + i*5].color = otherOnlineNameColor;
					textUse[17 + i*5].color = otherOnlineNameColor;
						// Other members' rows are clickable only when the viewer is not Pending.
						if(dialogue.fleet.player.pRole == (int)Role.Pending){
							clickButton[i+5].gameObject.SetActive(false);
						}
						else{
							clickButton[i+5].gameObject.SetActive(true);
						}
				}
				else{
					textUse[13 + i*5].color = otherOfflineNameColor;
					textUse[14 + i*5].color = otherOfflineNameColor;
					textUse[15 + i*5].color = otherOfflineNameColor;
					textUse[16 + i*5].color = otherOfflineNameColor;
					textUse[17 + i*5].color = otherOfflineNameColor;
						if(dialogue.fleet.player.pRole == (int)Role.Pending){
							clickButton[i+5].gameObject.SetActive(false);
						}
						else{
						clickButton[i+5].gameObject.SetActive(true);
					}
				}
				fleetMemberSet[i].SetActive(true);
			}
			else{
				fleetMemberSet[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opening the board redraws both the tab state and the member list. The menu's board button
	/// then shows its pressed texture while the board is open.
	/// </summary>
	public void ToggleFleetBoard(){
		if(!fleetBoard.activeSelf){
			fleetBoard.SetActive(true);
			ChangeFleetPage();
			UpdateFleetPageComponents();
		}
		else{
			fleetBoard.SetActive(false);
		}
		fleetBoardActive = fleetBoard.activeSelf;
		if(menuFunction != null){
			menuFunction.clickButton[199].GetComponent<GUITexture>().texture = (!fleetBoard.activeSelf)?menuFunction.clickButton[199].normal:menuFunction.clickButton[199].mclick;
		}
	}

	/// <summary>
	/// timeLeft is an absolute arrival time in seconds after epochStart, turned here into seconds
	/// remaining. For example, now + 60 becomes 60. If several entries share the pID, the last one
	/// is updated. The origin is the member's current location.
	/// </summary>
	public void MoveToHarbour(int pID, int targetHarbour, int timeLeft){
		if(dialogue.fleetMemberList != null && dialogue.fleetMemberList.Exists(m => m.pID == pID)){
			int index = 0;
			for(int i=0; i<dialogue.fleetMemberList.Count; i++){
				if(dialogue.fleetMemberList[i].pID == pID){
					index = i;
				}
			}
			dialogue.fleetMemberList[index].pFromHarbour = dialogue.fleetMemberList[index].pLocation;
			dialogue.fleetMemberList[index].pToHarbour = targetHarbour;
			dialogue.fleetMemberList[index].pMoveTime = timeLeft - (int)((DateTime.UtcNow-dialogue.epochStart).TotalSeconds);
		}
	}

	/// <summary>
	/// Single entry point for member add, update and removal, with pRole -1 meaning removal. A call
	/// is acted on only when the list has room or already holds the pID, so an unknown member
	/// arriving at a full list is ignored.
	/// </summary>
	public void AddMember(int pID, int pNum, string pName, int pLoginTime, int pRole, bool online, int pLocation){
		if(dialogue.fleetMemberList.Count  < dialogue.fleetMemberList.Capacity || dialogue.fleetMemberList.Exists(m => m.pID == pID)){
			Wars_LanguageData.FLEETMEMBER newMember = new Wars_LanguageData.FLEETMEMBER();
			for(int i=0; i<dialogue.fleetMemberList.Count; i++){
				if(dialogue.fleetMemberList[i].pID == pID){
					// An update copies role, online state and location, mirrors them onto the
					// player record when the name matches, and clears any trip in progress.
					if(pRole != -1){
						dialogue.fleetMemberList[i].pRole = pRole;
						dialogue.fleetMemberList[i].online = online;
						dialogue.fleetMemberList[i].pLocation = pLocation;
						if(pName.Equals(dialogue.playerName)){
							dialogue.fleet.player.pRole = pRole;
							dialogue.fleet.player.online = online;
							dialogue.fleet.player.pLocation = pLocation;
						}
						dialogue.fleetMemberList[i].pToHarbour = 0;
						dialogue.fleetMemberList[i].pFromHarbour = 0;
						dialogue.fleetMemberList[i].pMoveTime = 0;
						SortMember(dialogue.fleet.playerListSortMode);
						UpdateHarbourPageComponents();
						UpdateFleetPageComponents();
						ChangeFleetPage();
					}
					else{
						// Removing the player or an Admiral resets the whole fleet record, keeping
						// only the harbour array and move time, and empties the list. Any other
						// removal deletes just that entry.
						if(pID == dialogue.fleet.player.pID || dialogue.fleetMemberList[i].pRole == (int)Role.Admiral){
							dialogue.fleet = new Wars_LanguageData.FLEET(){ harbours = dialogue.fleet.harbours, moveTimeRequired = dialogue.fleet.moveTimeRequired };
							dialogue.fleetMemberList.Clear();
						}
						else{
							dialogue.fleetMemberList.RemoveAt(i);
						}
						UpdateHarbourPageComponents();
						UpdateFleetPageComponents();
						ChangeFleetPage();
					}
					return;
				}
			}
			
			// A new member is appended only for a real role. When the name matches, the player
			// record becomes that same list entry, and the list is then re-sorted and every view
			// redrawn.
			if(pRole != -1){
				newMember.pID = pID;
				newMember.pNum = pNum;
				newMember.pName = pName;
				newMember.pLoginTime = pLoginTime;
				newMember.pRole = pRole;
				newMember.online = online;
				newMember.pLocation = pLocation;
				dialogue.fleetMemberList.Add(newMember);
				if(pName.Equals(dialogue.playerName)){
					dialogue.fleet.player = newMember;
				}
				SortMember(dialogue.fleet.playerListSortMode);
				UpdateHarbourPageComponents();
				UpdateFleetPageComponents();
				ChangeFleetPage();
			}
		}
	}

	/// <summary>
	/// Stores the owning fleet id for a harbour and redraws the detail window for it, whichever
	/// harbour was selected.
	/// </summary>
	public void AddHarbour(int ID, int fleetID){
		dialogue.fleet.harbours[ID].fleetID = fleetID;
		UpdateHarbourDetailWindow(harbourPoints[ID]);
	}
	/// <summary>
	/// Updates the occupier's name, keeping the previous tag when the new one is empty. The window
	/// is redrawn only if this harbour is the one selected.
	/// </summary>
	public void AddHarbour(int ID, string fleetOccupied, string fleetOccupiedTag){
		dialogue.fleet.harbours[ID].ID = ID;
		dialogue.fleet.harbours[ID].fleetOccupied = fleetOccupied;
		if(!fleetOccupiedTag.Equals(string.Empty)){
			dialogue.fleet.harbours[ID].fleetOccupiedTag = fleetOccupiedTag;
		}
		if(currentHarbourSelected == ID){
			UpdateHarbourDetailWindow(harbourPoints[ID]);
		}
	}

	/// <summary>
	/// Same as the overload above, then stores the battle status and writes the score label. The
	/// label holds just the win score when this fleet owns the harbour; otherwise it adds this
	/// fleet's tag and last score.
	/// </summary>
	public void AddHarbour(int ID, string fleetOccupied, string fleetOccupiedTag, int winScore, int lastScore, int battleStatus){
		dialogue.fleet.harbours[ID].ID = ID;
		dialogue.fleet.harbours[ID].fleetOccupied = fleetOccupied;
		if(!fleetOccupiedTag.Equals(string.Empty)){
			dialogue.fleet.harbours[ID].fleetOccupiedTag = fleetOccupiedTag;
		}
		if(currentHarbourSelected == ID){
			UpdateHarbourDetailWindow(harbourPoints[ID]);
		}

		dialogue.fleet.harbours[ID].situation = battleStatus;
		if(dialogue.fleet.harbours[ID].fleetID == dialogue.fleet.fID){
			textUse[90].text = winScore.ToString();
		}
		else{
			textUse[90].text = (winScore.ToString()+"   ("+dialogue.fleet.fTag+" : "+lastScore+")");
		}
	}

	/// <summary>
	/// Sorts the shared member list in place and redraws the fleet tab. Negating a bool comparison
	/// puts online members first; Mode 0 is online, then higher role, then name. Mode 1 is role
	/// then name, mode 2 is name, and mode 3 is most recent login then name. Mode -1, for the
	/// harbour list, is location ascending (so -1 comes first), then online, then name.
	/// </summary>
	private void SortMember(int mode){
		if(mode == 0){
			dialogue.fleetMemberList.Sort((x, y)=>(x.online.CompareTo(y.online) != 0)?-x.online.CompareTo(y.online):(x.pRole.CompareTo(y.pRole) != 0)?-x.pRole.CompareTo(y.pRole):x.pName.CompareTo(y.pName));
		}
		else if(mode == 1){
			dialogue.fleetMemberList.Sort((x, y)=>(x.pRole.CompareTo(y.pRole) != 0)?-x.pRole.CompareTo(y.pRole):x.pName.CompareTo(y.pName));
		}
		else if(mode == 2){
			dialogue.fleetMemberList.Sort((x, y)=>(x.pName.CompareTo(y.pName)));
		}
		else if(mode == 3){
			dialogue.fleetMemberList.Sort((x, y)=>(x.pLoginTime.CompareTo(y.pLoginTime) != 0)?-x.pLoginTime.CompareTo(y.pLoginTime):x.pName.CompareTo(y.pName));
		}
		// harbour list
		else if(mode == -1){
			dialogue.fleetMemberList.Sort((x, y)=>(x.pLocation.CompareTo(y.pLocation) != 0)?x.pLocation.CompareTo(y.pLocation):(x.online.CompareTo(y.online) != 0)?-x.online.CompareTo(y.online):x.pName.CompareTo(y.pName));
		}
		UpdateFleetPageComponents();
	}

	/// <summary>
	/// Sends the creation request only when the menu exists and the Photon connection reports it is
	/// connected. Otherwise the click does nothing.
	/// </summary>
	public void CreateFleet(){
		if(menuFunction != null && PhotonGlobal.PS.ServerConnected){
			menuFunction.CreateFleet();
		}
	}

	/// <summary>
	/// Hides the battle-ready panel and shows message 540.
	/// </summary>
	public void FleetCancelBattle(){
		harbourBattleReady.SetActive(false);
		menuFunction.ShowMessageBox(540, 2, true);
	}

	/// <summary>
	/// Only the squad leader, in slot 0, gets the cancel button while the battle-ready panel is
	/// shown.
	/// </summary>
	public void FleetBattleReadyUpdate(){
		if(dialogue.squad.playerNameSQ[0] == dialogue.playerName){
			clickButton[44].gameObject.SetActive(true);
		}
		else{
			clickButton[44].gameObject.SetActive(false);
		}
		harbourBattleReady.SetActive(true);
	}

	/// <summary>
	/// Formats seconds after epochStart as "day - month - year" without leading zeros.
	/// </summary>
	public string GenerateDateText(int time){
		DateTime dateTemp = dialogue.epochStart.AddSeconds(time);
		string returnDate = dateTemp.Date.Day.ToString()+" - "+ dateTemp.Date.Month.ToString()+ " - "+dateTemp.Date.Year.ToString();
		return returnDate;
	}
	/// <summary>
	/// Formats seconds after epochStart as a 12-hour time followed by "month - day - year". Hour 0
	/// shows as 12 am and hour 13 as 1 pm, and minutes are zero-padded, so hour 0 and minute 5 give
	/// "12:05 am".
	/// </summary>
	public string GenerateHarbourDateText(int time){
		DateTime dateTemp = dialogue.epochStart.AddSeconds(time);
		string returnDate = ((dateTemp.Hour%12 == 0)?"12":(dateTemp.Hour%12).ToString())+
								":"+
							((dateTemp.Minute >= 10)?dateTemp.Minute.ToString():"0"+dateTemp.Minute.ToString()) +
								" "+
							((dateTemp.Hour<12)?"am":"pm")
								+"  , "+
							dateTemp.Date.Month.ToString()+
								" - "+
							dateTemp.Date.Day.ToString()+
								" - "+
							dateTemp.Date.Year.ToString();
		return returnDate;
	}
}
