/*
 * Applies server updates to the menu scene: player money and pTime, ship data per dock, ship
 * records, gun and armor data, battle-room status, and mission or battle start. Most handlers
 * write to two places: the local docks array and UI, and matching fields under dialogue. Several
 * handlers clear messageBuffer entries by numeric code, then rebuild the ship list through
 * ListPlayerShip. Rewards are queued by ReceivePlayerReward and shown one per LoadRewardBoard
 * call. Ship icons are cached in the parallel lists shipIcon and shipIconLoaded.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System;
using System.Linq;

using ExitGames.Client.Photon;

//Wars_MenuFunction

public partial class Wars_MenuFunction : Wars_SceneElements
{
	/// <summary>
	/// Fills the mission ship-select slots from docks, beginning at dock startWith; the loop stops
	/// at whichever runs out first, the slots or the docks. For example, with 6 slots, 8 docks and
	/// startWith 4, slots 0 to 3 show docks 4 to 7 and slots 4 and 5 are not touched.
	/// </summary>
	private void MissionListPlayShip(int startWith)
	{
		for (int i = 0; i < mission.shipSelectList.Length && i + startWith < docks.Length; i++)
		{
			if (docks[i + startWith].owned)
			{
				if (!mission.shipSelectList[i].slotDisplay.activeSelf) { mission.shipSelectList[i].slotDisplay.SetActive(true); }
				
				if (docks[i + startWith].ship != null)
				{
					//set normal display form
					mission.shipSelectList[i].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[shipIconLoaded.IndexOf(docks[i + startWith].shipID)];
					mission.shipSelectList[i].slotName.text = docks[i + startWith].shipName;
					mission.shipSelectList[i].slotLevel.text = "Lv " + docks[i + startWith].level;
					// number holds the dock index for a selectable slot; the other branches set it
					// to -1.
					mission.shipSelectList[i].number = i + startWith;
					
					//checking allow nation
					bool isAllowed = false;
					// The ship's nation is read from the first entry of its shipData and must
					// match one entry in the mission's nationAllow list.
					for (int j = 0; j < missionData.nationMission[mission.nation].missions[mission.missNum].nationAllow.Length; j++)
					{
						if (shipData[docks[i + startWith].shipID].shipData[0].nation == missionData.nationMission[mission.nation].missions[mission.missNum].nationAllow[j]) { isAllowed = true; break; }
					}
					
					bool isAvailable = false;
					// A ship is selectable only if its nation is allowed, its displacement still
					// fits, and it is not already in either selected slot. For example, with
					// currentDis 20000 and maxDis 35000, a ship of 12000 fits (32000), but one of
					// 16000 does not (36000).
					if (isAllowed && docks[i + startWith].displacement + mission.currentDis <= mission.maxDis && i + startWith != mission.selected[0] && i + startWith != mission.selected[1])
					{
						isAvailable = true;
					}
					
					if (isAvailable)
					{
						//available & selectable
						mission.shipSelectList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
						mission.shipSelectList[i].slotName.color = Color.white;
						mission.shipSelectList[i].slotLevel.color = Color.red;
						mission.shipSelectList[i].iconUse = 1;
					}
					else
					{
						//nonselectable
						mission.shipSelectList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.15f, 0.15f, 0.15f, 0.15f);
						mission.shipSelectList[i].slotName.color = new Color(0.1f, 0.1f, 0.1f, 1f);
						mission.shipSelectList[i].slotLevel.color = new Color(0.1f, 0.1f, 0.1f, 1f);
						mission.shipSelectList[i].number = -1;
						mission.shipSelectList[i].iconUse = -1;
					}
					
				}
				else
				{
					//null slot
					mission.shipSelectList[i].SetNullSlot(false);
					mission.shipSelectList[i].slotDisplay.GetComponent<GUITexture>().texture = nullSlot;
					mission.shipSelectList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.15f, 0.15f, 0.15f, 0.15f);
					// An empty owned dock uses the same -1 marker as a ship that cannot be
					// selected.
					mission.shipSelectList[i].number = -1;
				}
			}
			else
			{
				//dock not owned
				mission.shipSelectList[i].SetNullSlot(false);
				// The slot for a dock that is not owned is hidden entirely.
				mission.shipSelectList[i].slotDisplay.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Formats a duration in seconds as days, hours, minutes and seconds. Days appear only if at
	/// least one day has passed. Hours and minutes appear once the total reaches an hour or a
	/// minute, even when their remainder is 0. Seconds appear only when nonzero. Counts of 1 or
	/// less get two spaces after them; larger counts get sentence[279] in EN. For example, 7200
	/// gives 2 hours and 0 minutes, with no seconds part.
	/// </summary>
	private string GetTimeFromTimeStamp(int timestamp)
	{
		int inT = timestamp;
		string time = ( (inT / 86400 > 0) ? (inT / 86400) + dialogue.sentence[41] + (( inT / 86400 <= 1) ? "  " : ( (dialogue.language == "EN") ? dialogue.sentence[279] : "  " ) ) : "" ) +
							( (inT / 3600 <= 0) ? "" : (inT % 86400 / 3600) + dialogue.sentence[42] + ( (inT % 86400 / 3600 <= 1) ? "  " : ( (dialogue.language == "EN") ? dialogue.sentence[279] : "  " ) ) ) +
							( (inT / 60 <= 0) ? "" : (inT % 3600 / 60) + dialogue.sentence[43] + ( (inT % 3600 / 60 <= 1) ? "  " : ( (dialogue.language == "EN") ? dialogue.sentence[279] : "  " ) ) ) +
							( (inT % 60 <= 0) ? "" : (inT % 60) + dialogue.sentence[44] + ( (inT % 60 <= 1) ? "  " : ( (dialogue.language == "EN") ? dialogue.sentence[279] : "  " ) ) );
		
		return time;
	}
	
	/// <summary>
	/// The pTime argument is an end time in seconds since dialogue.epochStart. Here it becomes
	/// remaining seconds, minus 2. For example, an end time of 1000100 at a current time of 1000000
	/// leaves 98.
	/// </summary>
	private void PlayerDataUpdate(int normalM, int goldM, int dockOwned, string playName, int pTime)
	{
		moneyN = normalM;
		moneyG = goldM;
		
		if (pTime != 0)
		{
			// Seconds since epochStart in UTC, the same base that the server times use in this
			// file.
			double nowTime = (System.DateTime.UtcNow - dialogue.epochStart).TotalSeconds;
			this.pTime = pTime - (int)nowTime - 2;
			
			// Negative remaining time is clamped to 0, so the cleanup block below runs.
			if (this.pTime < 0)
			{
				this.pTime = 0;
				AdMobManager.instance.show();
			}
			
			if (this.pTime > 0)
			{
				if (AdMobManager.instance != null) { AdMobManager.instance.hide(); }
				pBar.gameObject.SetActive(true);
				pBar.LoadTexture(dialogue.language);
				pText.text = GetTimeFromTimeStamp(this.pTime);
			}
		}
		else
		{
			this.pTime = 0;
			AdMobManager.instance.show();
		}
		
		// Clears the bar's references before Resources.UnloadAsset so nothing still points at the
		// unloaded texture, then hides the bar.
		if (this.pTime == 0 && pBar.gameObject.activeSelf)
		{
			Texture tex = pBar.GetComponent<GUITexture>().texture;
			pBar.GetComponent<GUITexture>().texture = null;
			pBar.normal = null;
			Resources.UnloadAsset(tex);
			pBar.gameObject.SetActive(false);
			AdMobManager.instance.show();
		}
		
		textUse[0].text = playName;
		textUse[1].text = moneyN.ToString();
		textUse[2].text = moneyG.ToString();
		
		// Only sets owned to true for the first dockOwned docks, and never sets it back to false.
		// For example, dockOwned 3 marks docks 0, 1 and 2.
		if (this.dockOwned != dockOwned)
		{
			for (int i = 0; i < docks.Length; i++)
			{
				if (i < dockOwned) { docks[i].owned = true; }
			}
			
			this.dockOwned = dockOwned;
			ListPlayerShip(dialogue.shipListStart);
		}
		
		// Removes only the first entry with code 22, then clears the top message if it is 20 or
		// 128.
		if (messageBuffer.Count > 0)
		{
			for (int i = 0; i < messageBuffer.Count; i++)
			{
				if (messageBuffer[i].message == 22)
				{
					messageBuffer.Remove(messageBuffer[i]);
					break;
				}
			}
			
			if (messageBuffer.Count > 0 && messageBuffer[0].message == 20)
			{
				ClearTopMessage();
			}
			
			if (messageBuffer.Count > 0 && messageBuffer[0].message == 128)
			{
				ClearTopMessage();
			}
		}
		
		dialogue.playerName = playName;
		dialogue.playerData.playName = playName;
		dialogue.playerData.dockOwned = dockOwned;
		dialogue.playerData.goldM = goldM;
		dialogue.playerData.normalM = normalM;
		// Stores the raw end time, not the remaining seconds held in this.pTime.
		dialogue.playerData.pTime = pTime;
		
		// loadChat makes the automatic chat join happen at most once, and only when the AlwaysChat
		// preference is 1.
		if (!loadChat)
		{
			if (PlayerPrefs.GetInt("AlwaysChat") == 1)
			{
				PlayerJoinChatRoom(chatBoard.native, dialogue.number);
			}
			
			loadChat = true;
		}
		
		dialogue.task = 2;
	}
	
	/// <summary>
	/// A ship of -1 means the dock is empty. If the dock's ship object is replaced or removed, the
	/// object is destroyed and its ids are reset before icons are pruned.
	/// </summary>
	private void DockShipDataUpdate(int dock, int ship, string shipName, int repairTime, bool repair, int level, int exp, int displacement, int camouflage)
	{
		if (ship == -1 || (docks[dock].ship != null && docks[dock].shipID != ship))
		{
			GameObject boat = docks[dock].ship;
			docks[dock].ship = null;
			Destroy(boat);
			docks[dock].shipID = -1;
			docks[dock].icon = -1;
			
			UnloadUnusedShipIcon();
		}
		
		// These values are written before the early return so that an emptied dock is also
		// recorded in dialogue.playerShips.
		dialogue.playerShips[dock].ship = ship;
		dialogue.playerShips[dock].level = level;
		dialogue.playerShips[dock].endRepair = repairTime;
		dialogue.playerShips[dock].repair = repair;
		dialogue.playerShips[dock].shipName = shipName;
		dialogue.playerShips[dock].displacement = displacement;
		dialogue.playerShips[dock].exp = exp;
		dialogue.playerShips[dock].camouflage = camouflage;
		
		// Empty-dock path: clears repair time and scene data, refreshes the list, and hides the
		// battle button if the dock is in use.
		if (ship == -1)
		{
			docks[dock].repairTime = 0;
			ClearShipScenePassData(dock);
			
			if (messageBuffer.Count > 0 && messageBuffer[0].message != 130)
			{
				ClearTopMessage();
			}
			
			ListPlayerShip(dialogue.shipListStart);
			
			if (dock == dockUse)
			{
				battleWaiting.battleButton.gameObject.SetActive(false);
			}
			return;
		}
		
		// Builds the ship only when no object exists yet. It creates a named root with
		// Wars_ShipLocalValue, instantiates the transform prefab and applies it, then loads the
		// model. Camouflage 0 uses objectPath; any other value n uses camoPath[n-1], so camouflage
		// 2 loads camoPath[1].
		if (docks[dock].ship == null)
		{
			docks[dock].ship = new GameObject(shipData[ship].objectName);
			docks[dock].ship.transform.position = dockPos[0].position;
			Wars_ShipLocalValue localVal = docks[dock].ship.AddComponent<Wars_ShipLocalValue>();
			localVal.ApplyLocalValue(shipData[ship], 0, 0, transform);
			GameObject trans = Instantiate(Resources.Load("Objects/Transform/" + shipData[ship].transPath, typeof(GameObject)), docks[dock].ship.transform.position, docks[dock].ship.transform.rotation) as GameObject;
			trans.GetComponent<Wars_ApplyData>().ApplyDataToObject(docks[dock].ship.transform);
			
			if (dialogue.playerShips[dock].camouflage == 0)
			{
				docks[dock].obj = (Instantiate(Resources.Load("Objects/Model/" + shipData[ship].objectPath, typeof(GameObject))) as GameObject);
			}
			else
			{
				docks[dock].obj = (Instantiate(Resources.Load("Objects/Model/" + shipData[ship].camoPath[dialogue.playerShips[dock].camouflage - 1], typeof(GameObject))) as GameObject);
			}
			
			docks[dock].obj.transform.parent = localVal.transform;
			// The chained assignment zeroes both the model's local position and trans's local
			// rotation.
			docks[dock].obj.transform.localPosition = trans.transform.localEulerAngles = Vector3.zero;
			docks[dock].obj.transform.localScale = Vector3.one;
		}
		
		// Only lastDock is shown, at dockPos[1]; every other dock's ship is hidden at dockPos[0].
		if (lastDock == dock)
		{
			docks[dock].ship.transform.position = dockPos[1].position;
			docks[dock].ship.transform.rotation = dockPos[1].rotation;
			docks[dock].ship.gameObject.SetActive(true);
		}
		else
		{
			docks[dock].ship.gameObject.SetActive(false);
			docks[dock].ship.transform.position = dockPos[0].position;
			docks[dock].ship.transform.rotation = dockPos[0].rotation;
		}
		
		docks[dock].data = docks[dock].ship.GetComponent<Wars_ShipLocalValue>();
		
		// The icon index matches the index in shipIconLoaded because both lists are appended
		// together.
		if (!shipIconLoaded.Contains(ship))
		{
			docks[dock].icon = shipIcon.Count;
			shipIcon.Add(Resources.Load<Texture>(docks[dock].data.shipData.objectIcon));
			shipIconLoaded.Add(ship);
		}
		else
		{
			docks[dock].icon = shipIconLoaded.IndexOf(ship);
		}
		
		// Separate running counters give each gun set its ordinal within each category.
		int mG = 0;
		
		int sG = 0;
		
		int tpG = 0;
		
		int dG = 0;
		
		docks[dock].mainGuns = 0;
		
		docks[dock].subGuns = 0;
		
		docks[dock].torpGuns = 0;
		
		docks[dock].dcGuns = 0;
		
		docks[dock].gunNumber = new int[docks[dock].data.shipData.gunSets.Length];
		docks[dock].torpNumber = new int[docks[dock].data.shipData.gunSets.Length];
		docks[dock].dcNumber = new int[docks[dock].data.shipData.gunSets.Length];
		
		// Main sets are numbered in gunNumber. Non-main sets without spread torpedoes are numbered
		// as sub guns. A set may also be counted as a torpedo or depth-charge set. For example,
		// sets [main, main, sub, spread torpedo, sub with depth charge] give gunNumber
		// [0,1,0,0,1], torpNumber[3]=0 and dcNumber[4]=0. A spread-torpedo set keeps the default
		// gunNumber of 0.
		for (int i = 0; i < docks[dock].data.shipData.gunSets.Length; i++)
		{
			if (docks[dock].data.shipData.gunSets[i].mainGun)
			{
				docks[dock].mainGuns ++;
				docks[dock].gunNumber[i] = mG;
				mG ++;
			}
			else if (!docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_LARGE_SPREAD_TORPEDO] && !docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_SMALL_SPREAD_TORPEDO])
			{
				docks[dock].subGuns ++;
				docks[dock].gunNumber[i] = sG;
				sG ++;
			}
			
			if (docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_SINGLE_TORPEDO] || docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_LARGE_SPREAD_TORPEDO] || docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_SMALL_SPREAD_TORPEDO])
			{
				docks[dock].torpGuns ++;
				docks[dock].torpNumber[i] = tpG;
				tpG ++;
			}
			
			if (docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_SMALL_DEPTH_CHARGE] || docks[dock].data.shipData.gunSets[i].availableType[(int)GLOBALGUN_TYPE.TYPE_LARGE_DEPTH_CHARGE])
			{
				docks[dock].dcGuns ++;
				docks[dock].dcNumber[i] = dG;
				dG ++;
			}
		}
		
		docks[dock].shipID = ship;
		docks[dock].owned = true;
		docks[dock].level = level;
		docks[dock].shipName = shipName;

		// A non-negative repairTime is an end time converted to remaining seconds plus 2, with a
		// floor of 0. A negative value carries its end time as an absolute value and stays
		// negative. If that end has already passed, the result would turn positive, so it becomes
		// -5 instead. For example, -1000050 at a current time of 1000000 gives -52.
		double nowTime = (System.DateTime.UtcNow - dialogue.epochStart).TotalSeconds;
		if (repairTime >= 0)
		{
			docks[dock].repairTime = repairTime - (int)nowTime + 2;
			if (docks[dock].repairTime < 0) { docks[dock].repairTime = 0; }
		}
		else
		{
			docks[dock].repairTime = (Mathf.Abs(repairTime) - (int)nowTime + 2) * -1;
			if (docks[dock].repairTime > 0) { docks[dock].repairTime = -5; }
		}
		
		docks[dock].repair = repair;
		docks[dock].displacement = displacement;
		docks[dock].repairCounter = 1;
		docks[dock].exp = exp;
		// The list and displacement are rebuilt only after every docks field above is set.
		ListPlayerShip(dialogue.shipListStart);
		CalculateDisplacement(dock);
		
		// Drops the first code-19 message, then clears the top message unless it is 130.
		if (messageBuffer.Count > 0)
		{
			for (int i = 0; i < messageBuffer.Count; i++)
			{
				if (messageBuffer[i].message == 19)
				{
					messageBuffer.Remove(messageBuffer[i]);
					break;
				}
			}
			
			if (messageBuffer.Count > 0 && messageBuffer[0].message != 130)
			{
				ClearTopMessage();
			}
		}
		
		// A repair time of 0 closes the repair panel for the dock in use. Any other value,
		// including a negative one, opens the panel and hides the battle button.
		if (docks[dock].repairTime == 0)
		{
			docks[dock].repairTime = 0;
			
			if (dockUse == dock && repairPanel.mainPanel.activeSelf)
			{
				repairPanel.mainPanel.SetActive(false);
				blackScreen.gameObject.SetActive(false);
			}
			
			if (dockUse == dock)
			{
				CheckBattleButton();
			}
		}
		else if (dockUse == dock)
		{
			if (headerSelectMod.activeSelf) { headerSelectMod.SetActive(false); }
			if (headerSelectNew.activeSelf) { headerSelectNew.SetActive(false); }
			DisplayRepairTime();
			if (!repairPanel.mainPanel.activeSelf)
			{
				repairPanel.mainPanel.SetActive(true);
				blackScreen.gameObject.SetActive(true);
				// The black screen is placed 0.5 in front of the panel along z.
				blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, repairPanel.mainPanel.transform.position.z - 0.5f);
			}
			battleWaiting.battleButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows dialogue.reward[0] and removes it, so each call handles one queued reward. The list
	/// must not be empty. A reward for a dock that no longer has a ship is dropped without showing
	/// a board.
	/// </summary>
	private void LoadRewardBoard()
	{
		if (docks[dialogue.reward[0].dock].shipID == -1 || docks[dialogue.reward[0].dock].ship == null)
		{
			dialogue.reward.RemoveAt(0);
			return;
		}
		
		rewardBoard = Instantiate(Resources.Load<GameObject>("Interface/COMMON/Main_Menu/Reward/MissionResult")) as GameObject;
		Wars_ShipMaker result = rewardBoard.GetComponent<Wars_ShipMaker>();
		
		for (int i = 0; i < result.markers.Length; i++)
		{
			result.markers[i].fontSize = SetOnGUIResolution(result.markers[i].fontSize);
			result.markers[i].pixelOffset = SetOnGUIResolution(result.markers[i].pixelOffset);
		}
		
		float ratio = 1;
		// Progress is exp over paths.tonew[level+1], or 1 at the last level. For example, exp 300
		// against 1200 gives 0.25, shown as "25.0%", with a bar width of 0.25 × 261 × scaleRatios.
		if (docks[dialogue.reward[0].dock].level + 1 >= paths.tonew.Length)
		{
			ratio = 1;
		}
		else
		{
			ratio = (float)docks[dialogue.reward[0].dock].exp / (float)paths.tonew[docks[dialogue.reward[0].dock].level + 1];
		}
		
		rewardBoard.GetComponent<GUITexture>().pixelInset = SetOnGUIResolution(rewardBoard.GetComponent<GUITexture>().pixelInset, false);
		result.markers[0].text = docks[dialogue.reward[0].dock].shipName + "  (Level : " + docks[dialogue.reward[0].dock].level + ")";
		// A count above 1 gets an "s" only in EN.
		result.markers[1].text = dialogue.reward[0].shipDes + ( (dialogue.reward[0].shipDes <= 1) ? "  " + dialogue.sentence[100] : "  " + dialogue.sentence[100] + ( (dialogue.language == "EN") ? "s" : "" ) );
		result.markers[2].text = dialogue.reward[0].hits + ( (dialogue.reward[0].hits <= 1) ? "  " + dialogue.sentence[101] : "  " + dialogue.sentence[101] + ( (dialogue.language == "EN") ? "s" : "" ) );
		result.markers[3].text = dialogue.reward[0].money.ToString();
		result.markers[4].text = dialogue.reward[0].exp.ToString() + "  " + dialogue.sentence[102];
		// Bonus values of 0 or less show as "0"; positive values show with a "+".
		result.markers[5].text = ( (dialogue.reward[0].pmoney <= 0) ? "0" : "+" + dialogue.reward[0].pmoney.ToString());
		result.markers[6].text = ( (dialogue.reward[0].pexp <= 0) ? "0" : "+" + dialogue.reward[0].pexp.ToString() + "  " + dialogue.sentence[102]);
		result.markers[7].text = (ratio * 100f).ToString("F1") + "%";
		result.markers[8].text = dialogue.sentence[240];
		result.markers[9].text = dialogue.sentence[241];
		result.markers[10].text = dialogue.sentence[242];
		result.markers[11].text = dialogue.sentence[243];
		result.markers[12].text = dialogue.sentence[244];
		result.markers[13].text = dialogue.sentence[245];
		result.markers[14].text = dialogue.sentence[246];
		result.markers[15].text = dialogue.sentence[247];
		// Turns a literal backslash-n in the sentence into a real line break.
		result.markers[16].text = dialogue.sentence[248].Replace("\\n", "\n");
		result.markers[17].text = "+" + dialogue.reward[0].rexp + " REXP";
		
		// Markers 15 and 16 are alternatives: 16 is shown when pTime is 0, and 15 otherwise.
		if (pTime == 0)
		{
			result.markers[15].gameObject.SetActive(false);
			result.markers[16].gameObject.SetActive(true);
		}
		else
		{
			result.markers[15].gameObject.SetActive(true);
			result.markers[16].gameObject.SetActive(false);
		}
		
		clickButton[108].gameObject.SetActive(true);
		
		Transform barIn = result.transform.Find("Levelvalue");
		barIn.GetComponent<GUITexture>().pixelInset = SetOnGUIResolution(barIn.GetComponent<GUITexture>().pixelInset, false);
		barIn.GetComponent<GUITexture>().pixelInset = new Rect(barIn.GetComponent<GUITexture>().pixelInset.x, barIn.GetComponent<GUITexture>().pixelInset.y, ratio * 261 * scaleRatios, barIn.GetComponent<GUITexture>().pixelInset.height);
		
		blackScreen.gameObject.SetActive(true);
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, rewardBoard.transform.position.z - 0.5f);
		
		dialogue.reward.RemoveAt(0);
	}
	
	/// <summary>
	/// Returns true if any mounted gun on the dockUse ship has bullets in either of its first two
	/// slots. Unmounted sets are skipped.
	/// </summary>
	private bool CheckHasGun()
	{
		bool hasG = false;
		
		for (int i = 0; i < docks[dockUse].data.shipData.gunSets.Length; i++)
		{
			if (docks[dockUse].data.gunMounted[i] != null)
			{
				if (docks[dockUse].data.gunMounted[i].bullets[0] > 0 || docks[dockUse].data.gunMounted[i].bullets[1] > 0) { hasG = true; }
			}
		}
		
		return hasG;
	}
	
	private void DockShipRecordUpdate(int dock, int buildDate, int shipSunk, int win, int serviceTime)
	{
		// Now minus UtcNow gives the local offset, so buildDate, which counts from epochStart in
		// UTC, is shown as a local day-month-year date.
		double nowTime = (System.DateTime.Now - dialogue.epochStart).TotalSeconds;
		double serverTime = (System.DateTime.UtcNow - dialogue.epochStart).TotalSeconds;
		double deltaTime = nowTime - serverTime;
		System.DateTime factoryDate = dialogue.epochStart.AddSeconds(buildDate + deltaTime);
		
		string buildTime = "" + factoryDate.Day + " - " + factoryDate.Month + " - " + factoryDate.Year;
		dialogue.shipRecord[dock].buildDate = docks[dock].buildDate = buildTime;
		docks[dock].shipSunk = dialogue.shipRecord[dock].shipSunk = shipSunk;
		docks[dock].win = dialogue.shipRecord[dock].win = win;
		
		// Same layout as GetTimeFromTimeStamp, but with no seconds and no spacing, and
		// sentence[279] is added for any count above 1 in every language. For example, 176400
		// gives 2 days, 1 hour, 0 minutes.
		string time = ( (serviceTime / 86400 > 0) ? (serviceTime / 86400) + dialogue.sentence[41] + ( (serviceTime / 86400 <= 1) ? "" : dialogue.sentence[279] ) : "" ) +
							( (serviceTime / 3600 <= 0) ? "" : (serviceTime % 86400 / 3600) + dialogue.sentence[42] + ( (serviceTime % 86400 / 3600 <= 1) ? "" : dialogue.sentence[279] ) ) +
							( (serviceTime / 60 <= 0) ? "" : (serviceTime % 3600 / 60) + dialogue.sentence[43] + ( (serviceTime % 3600 / 60 <= 1) ? "" : dialogue.sentence[279] ) );
		
		docks[dock].serviceTime = dialogue.shipRecord[dock].serviceTime = time;
		
		// The status view is refreshed only if it is the one currently shown.
		if (modPanel.displaying == Wars_MenuFunction.ShipModificationPanel.DISPLAYSET.Status)
		{
			ModUpdateShipStatus();
		}
	}
	
	/// <summary>
	/// Only queues the gun data in gunBuffer; nothing is applied here.
	/// </summary>
	private void DockGunDataUpdate(int dock, int ship, int sets, int gunID, int aType, int aBullets, int bType, int bBullets)
	{
		GUNDATABUFFER buffer = new GUNDATABUFFER();
		buffer.dock = dock;
		buffer.shipID = ship;
		buffer.sets = sets;
		buffer.gunID = gunID;
		buffer.aType = aType;
		buffer.aBullets = aBullets;
		buffer.bType = bType;
		buffer.bBullets = bBullets;
		gunBuffer.Add(buffer);
	}
	
	/// <summary>
	/// Applies armor at once through ApplyArmorData; when that returns false, the data is kept in
	/// armorBuffer.
	/// </summary>
	private void DockApplyArmorUpdate(int dock, int ship, int deckArmorF, int deckArmorM, int deckArmorR, int beltArmorF, int beltArmorM, int beltArmorR)
	{
		ARMORBUFFER buffer;
		buffer = new ARMORBUFFER();
		buffer.dock = dock;
		buffer.shipID = ship;
		buffer.deckArmorF = deckArmorF;
		buffer.deckArmorM = deckArmorM;
		buffer.deckArmorR = deckArmorR;
		buffer.beltArmorF = beltArmorF;
		buffer.beltArmorM = beltArmorM;
		buffer.beltArmorR = beltArmorR;
		
		//apply data if ship exist
		if (!ApplyArmorData(buffer))
		{
			//put in buffer
			armorBuffer.Add(buffer);
		}
	}
	
	/// <summary>
	/// Updates money and the dock's displacement in both places, then recalculates.
	/// </summary>
	private void ModifiedDisplacement(int dock, int displacement, int moneyN)
	{
		this.moneyN = moneyN;
		textUse[1].text = moneyN.ToString();
		docks[dock].displacement = displacement;
		dialogue.playerShips[dock].displacement = displacement;
		CalculateDisplacement(dock);
	}
	
	private void PlayerNameUsed()
	{
		ClearTopMessage();
		
		nameEntered1 = string.Empty;
		ShowMessageBox(17, 2, true);
	}
	
	/// <summary>
	/// Acts only when the top message is 130: purchasing is turned off and the stored jsonCode is
	/// emptied.
	/// </summary>
	private void PlayerPurchaseFinished()
	{
		if (messageBuffer.Count > 0 && messageBuffer[0].message == 130)
		{
			canPurchase = false;
			PlayerPrefs.SetString("jsonCode", string.Empty);
			ClearTopMessage();
		}
	}
	
	/// <summary>
	/// Ignored unless allowRoomDisplay is set. The first update opens the waiting panel behind a
	/// fully transparent black screen.
	/// </summary>
	private void PlayerRoomUpdate(int room, int dd, int cl, int ca, int bc, int bb, int ss, bool battleRate)
	{
		if (!allowRoomDisplay) { return; }
		
		if (messageBuffer.Count > 0 && messageBuffer[0].message == 31)
		{
			ClearTopMessage();
		}
		
		if (!battleWaiting.mainPanel.activeSelf)
		{
			battleWaiting.mainPanel.SetActive(true);
			blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, battleWaiting.mainPanel.transform.position.z - 0.5f);
			blackScreen.gameObject.SetActive(true);
			clickButton[104].gameObject.SetActive(false);
			cancelTimer = 0;
		}
		
		battleWaiting.iClass_BB = bb;
		battleWaiting.iClass_BC = bc;
		battleWaiting.iClass_CA = ca;
		battleWaiting.iClass_CL = cl;
		battleWaiting.iClass_DD = dd;
		battleWaiting.iClass_SS = ss;
		
		battleWaiting.tClass_BB.text = bb + "  " + dialogue.sentence[86];
		battleWaiting.tClass_BC.text = bc + "  " + dialogue.sentence[87];
		battleWaiting.tClass_CA.text = ca + "  " + dialogue.sentence[88];
		battleWaiting.tClass_CL.text = cl + "  " + dialogue.sentence[89];
		battleWaiting.tClass_DD.text = dd + "  " + dialogue.sentence[90];
		battleWaiting.tClass_SS.text = ss + "  " + dialogue.sentence[91];
		
		// The old total is read before it is overwritten, so the timer resets only when players
		// join. With battleRate it is 90 seconds. Otherwise it is 30 for fewer than 4 players, 20
		// for 4 or 5, and 10 for 6 or more. For example, going from 3 to 5 players sets it to 20.
		int total = battleWaiting.totalPlayer;
		battleWaiting.totalPlayer = dd + cl + ca + bc + bb + ss;
		battleWaiting.totalPlayerText.text = dialogue.sentence[92] + battleWaiting.totalPlayer;
		battleWaiting.roomText.text = dialogue.sentence[93] + room;
		
		if (total < battleWaiting.totalPlayer)
		{
			if (battleRate)
			{
				battleWaiting.roomTimer = 90f;
			}
			else
			{
				if (battleWaiting.totalPlayer < 4)
				{
					battleWaiting.roomTimer = 30f;
				}
				else if (battleWaiting.totalPlayer < 6)
				{
					battleWaiting.roomTimer = 20f;
				}
				else
				{
					battleWaiting.roomTimer = 10f;
				}
			}
		}
		
		battleWaiting.timerText.text = dialogue.sentence[94] + battleWaiting.roomTimer.ToString("F0") + dialogue.sentence[95];
	}
	
	private void RequestMissionData(int room, int pos)
	{
		// Sends the dock selected at position pos.
		dialogue.room = room;
		MissionDataBack(mission.selected[pos], pos, dialogue.number);
	}
	
	private void PlayerCancelBattle()
	{
		if (messageBuffer[0].message == 33)
		{
			ClearTopMessage();
		}
		
		// Setting totalPlayer to 0 means the next room update counts as growth and resets the
		// timer.
		battleWaiting.battleButton.gameObject.SetActive(true);
		blackScreen.gameObject.SetActive(false);
		blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0.33333334f);
		allowRoomDisplay = false;
		battleWaiting.totalPlayer = 0;
	}
	
	/// <summary>
	/// Stores the match parameters in dialogue and requests the scene change through changeScene
	/// and targetScene. No scene is loaded here.
	/// </summary>
	private void PlayerStartBattle(int room, int group, int match, int condition, bool reliable)
	{
		dialogue.room = room;
		dialogue.group = group;
		dialogue.match = match;
		dialogue.condition = condition;
		dialogue.multi = true;
		dialogue.reliable = reliable;
		dialogue.startTime = (int)((System.DateTime.UtcNow - dialogue.epochStart).TotalSeconds);
		
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200f);
		blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		changeScene = true;
		AdMobManager.instance.hide();
		targetScene = "BattleMap01";
	}
	
	/// <summary>
	/// Single-player start: multi is false, and stage is stored in dialogue.match.
	/// </summary>
	private void PlayerStartMission(int nation, int missNum, int stage, int condition)
	{
		dialogue.nation = nation;
		dialogue.mission = missNum;
		dialogue.match = stage;
		dialogue.condition = condition;
		dialogue.multi = false;
		
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, 200f);
		blackScreen.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		changeScene = true;
		AdMobManager.instance.hide();
		targetScene = "BattleMap01";
	}
	
	private void ReceivePlayerReward(int dock, int hits, int shipDes, int money, int exp, int prate, int rexp, bool levelUp, bool isPre)
	{
		PLAYERREWARD reward = new PLAYERREWARD();
		
		reward.dock = dock;
		reward.shipDes = shipDes;
		reward.hits = hits;
		reward.money = money;
		reward.exp = exp;
		reward.rexp = rexp;
		// The bonus is the portion above 100 percent. For example, prate 150 with money 200 gives
		// 100. A prate below 100 gives a negative value, which LoadRewardBoard shows as "0".
		reward.pmoney = (int)(((float)prate / 100f - 1f) * money);
		reward.pexp = (int)(((float)prate / 100f - 1f) * exp);
		reward.isPre = isPre;
		
		dialogue.reward.Add(reward);
	}
	
	private void PlayerReceiveNationREXPdata(int nation, int us, int ijn, int rn, int km, int sn, int mn, int rm)
	{
		// A nation other than -1 sets only that index, always taking the us value. A nation of -1
		// fills all seven indexes in parameter order, in both dialogue.rEXP and rEXP.
		if (nation != -1)
		{
			dialogue.rEXP.nationREXP[nation] = rEXP.nationREXP[nation] = us;
		}
		else
		{
			dialogue.rEXP.nationREXP[0] = rEXP.nationREXP[0] = us;
			dialogue.rEXP.nationREXP[1] = rEXP.nationREXP[1] = ijn;
			dialogue.rEXP.nationREXP[2] = rEXP.nationREXP[2] = rn;
			dialogue.rEXP.nationREXP[3] = rEXP.nationREXP[3] =  km;
			dialogue.rEXP.nationREXP[4] = rEXP.nationREXP[4] =  sn;
			dialogue.rEXP.nationREXP[5] = rEXP.nationREXP[5] =  mn;
			dialogue.rEXP.nationREXP[6] = rEXP.nationREXP[6] = rm;
		}
	}
}
