/*
 * Drives the fleet menu's pop-ups and lists: the upgrade board, the weapon picker, the dock ship
 * list, the modification panel's refresh and the repair panel's time and cost text. Ship and gun
 * icons are loaded on demand into parallel caches (texture list plus ID list, same index), which
 * the display methods read through and the unload methods prune. Most pop-ups share one
 * blackScreen object, which is activated and moved to 0.5 below the z of whatever panel is shown.
 * Several methods work on the dock selected by dockUse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public partial class Wars_MenuFunction : Wars_SceneElements
{
	private void ModShowUpgradeBoard(int showSlot)
	{
		// Opens the upgrade board and hides the modification panel. It assumes both ship icons are
		// already in the shipIcon cache.
		upBoard.upgradeBoard.SetActive(true);
		if (modPanel.mainPanel.activeSelf)
		{
			modPanel.mainPanel.SetActive(false);
		}
		upBoard.currentIcon.slotDisplay.GetComponent<GUITexture>().texture = shipIcon[shipIconLoaded.IndexOf(docks[dockUse].shipID)];
		upBoard.currentIcon.slotName.text = docks[dockUse].shipName;
		upBoard.currentIcon.slotLevel.text = "Lv " + docks[dockUse].level.ToString();
		upBoard.nextIcon.slotDisplay.GetComponent<GUITexture>().texture = shipIcon[shipIconLoaded.IndexOf(upgradeSlot[showSlot].number)];
		upBoard.nextIcon.slotName.text = shipData[upgradeSlot[showSlot].number].objectName;
		upBoard.nextIcon.number = upgradeSlot[showSlot].number;
		int REXPVal = shipData[upBoard.nextIcon.number].requiredREXP;
		int SilverVal = shipData[upBoard.nextIcon.number].shipData[0].cost;
		// Upgrading between this pair of ship IDs, in either direction, costs no silver and no
		// REXP.
		if (upBoard.nextIcon.number == 68 && docks[dockUse].shipID == 139)
		{
			SilverVal = 0;
			REXPVal = 0;
		}
		else if (upBoard.nextIcon.number == 139 && docks[dockUse].shipID == 68)
		{
			SilverVal = 0;
			REXPVal = 0;
		}
		upBoard.requiredSilver.text = SilverVal.ToString();
		upBoard.requiredLevel.text = shipData[upBoard.nextIcon.number].shipData[0].requiredLevel.ToString();
		upBoard.requiredREXP.text = REXPVal.ToString();
		upBoard.currentREXP.text = "(      " + dialogue.rEXP.nationREXP[shipData[upBoard.nextIcon.number].shipData[0].nation].ToString() + ")";
		// Any exception while picking the flag texture is swallowed, leaving whatever texture the
		// flag already had.
		try
		{
			upBoard.nationFlag.texture = upBoard.nationTexture[shipData[upBoard.nextIcon.number].shipData[0].nation];
		}
		catch { }
		// Each requirement colours its own labels. OK stays true only if silver, dock level and
		// nation REXP all meet their thresholds, and the Upgrade label takes the combined result.
		bool OK = true;
		if (moneyN < SilverVal)
		{
			upBoard.requiredSilver.color = upBoard.denineColor;
			OK = false;
		}
		else
		{
			upBoard.requiredSilver.color = upBoard.okColor;
		}
		if (docks[dockUse].level < shipData[upBoard.nextIcon.number].shipData[0].requiredLevel)
		{
			upBoard.requiredLevelLabel.color = upBoard.denineColor;
			upBoard.requiredLevel.color = upBoard.denineColor;
			OK = false;
		}
		else
		{
			upBoard.requiredLevelLabel.color = upBoard.okColor;
			upBoard.requiredLevel.color = upBoard.okColor;
		}
		if (dialogue.rEXP.nationREXP[shipData[upBoard.nextIcon.number].shipData[0].nation] < REXPVal)
		{
			upBoard.requiredREXPLabel.color = upBoard.denineColor;
			upBoard.requiredREXP.color = upBoard.denineColor;
			OK = false;
		}
		else
		{
			upBoard.requiredREXPLabel.color = upBoard.okColor;
			upBoard.requiredREXP.color = upBoard.okColor;
		}
		if (!OK)
		{
			upBoard.UpgradeLabel.color = upBoard.denineColor;
		}
		else
		{
			upBoard.UpgradeLabel.color = upBoard.okColor;
		}
		if (!blackScreen.gameObject.activeSelf)
		{
			blackScreen.gameObject.SetActive(true);
		}
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, upBoard.upgradeBoard.transform.localPosition.z - 0.5f);
		extraIcon = true;
	}
	private void SetUpgradeDragActive(GUITexture targetGUI)
	{
		// Converts the source GUITexture's centre from pixels to viewport space: root position
		// times screen size, plus inset offset, plus half the inset size, all divided by screen
		// size. For example, root x 0.5 on a 1000 px screen with inset x -50 and width 100 gives
		// (500 - 50 + 50) / 1000 = 0.5. Adding 15 to z lifts the copy above the source.
		upBoard.upgradeDrag.transform.position = new Vector3(((targetGUI.transform.root.position.x * Screen.width) + targetGUI.pixelInset.x + (targetGUI.pixelInset.width / 2)) / Screen.width,
			((targetGUI.transform.root.position.y * Screen.height) + targetGUI.pixelInset.y + (targetGUI.pixelInset.height / 2)) / Screen.height, 
			targetGUI.transform.position.z + 15);
		// Stores the offset from the cursor to the drag image so the image does not jump to the
		// cursor when dragging starts.
		upBoard.mouseShift = new Vector2(upBoard.upgradeDrag.transform.position.x - (Input.mousePosition.x / Screen.width), 
			upBoard.upgradeDrag.transform.position.y - (Input.mousePosition.y / Screen.height));
		upBoard.upgradeDrag.texture = targetGUI.texture;
		upBoard.upgradeDrag.gameObject.SetActive(true);
	}
	private void ListWeaponSelection(int use, int sets)
	{
		// A dock with no ship leaves the picker closed and untouched.
		if (docks[use].ship == null)
		{
			return;
		}
		wpSelector.use = use;
		wpSelector.sets = sets;
		wpSelector.listedGun.Clear();
		List<Wars_GlobalGunData> GunToSelect = new List<Wars_GlobalGunData>(0);
		// A gun qualifies if it fits the set's space, is nation-neutral (-1) or matches the ship's
		// nation, and is of a type the set allows. One specific ship and gun pairing is excluded.
		for (int i = 0; i < gunData.Length; i++)
		{
			if (docks[use].data.shipData.gunSets[sets].space >= gunData[i].space)
			{
				if (gunData[i].nation == -1 || gunData[i].nation == docks[use].data.shipData.shipData[0].nation)
				{
					if (docks[use].data.shipData.gunSets[sets].availableType[gunData[i].gunType])
					{
						if (!(docks[use].data.shipData.objectNum == 114 && gunData[i].gunID == 145))
						{
							GunToSelect.Add(gunData[i]);
						}
					}
				}
			}
		}
		int listedCount = 0;
		// Selection sort by descending damage: each pass moves the highest-damage gun to the list.
		// maxDMG starts at 0 and the test is strict, so when every remaining gun has zero damage
		// the first one is taken. Listing stops after 1500 entries and any guns left over are
		// dropped.
		while (GunToSelect.Count > 0)
		{
			int maxDMG = 0;
			int maxIndex = 0;
			for (int i = 0; i < GunToSelect.Count; i++)
			{
				if (GunToSelect[i].damage > maxDMG)
				{
					maxIndex = i;
					maxDMG = GunToSelect[i].damage;
				}
			}
			wpSelector.listedGun.Add(GunToSelect[maxIndex]);
			GunToSelect.Remove(GunToSelect[maxIndex]);
			listedCount++;
			if (listedCount >= 1500)
			{
				GunToSelect.Clear();
			}
		}
		wpSelector.wpSelectBox.SetActive(true);
		if (!blackScreen.gameObject.activeSelf)
		{
			blackScreen.gameObject.SetActive(true);
		}
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, wpSelector.wpSelectBox.transform.localPosition.z - 0.5f);
		DisplayWeaponSelectPage(0);
	}
	private void DisplayWeaponSelectPage(int page)
	{
		if (!wpSelector.wpSelectBox.activeSelf)
		{
			return;
		}
		wpSelector.wpSelectPage = page;
		for (int i = 0; i < wpSelect.Length; i++)
		{
			// Page p shows list entries from p*8 onward. For example, page 2, slot 3 reads entry
			// 19. Slots past the end of the list are blanked and hidden.
			int wpLoadNum = page * 8 + i; 
			if (wpLoadNum < wpSelector.listedGun.Count)
			{
				int currentGunIcon = LoadGunIconWithIndex(wpSelector.listedGun[wpLoadNum].gunID);
				wpSelect[i].slotDisplay.GetComponent<GUITexture>().texture = gunIcon[currentGunIcon];
				wpSelect[i].iconUse = currentGunIcon;
				wpSelect[i].slotName.text = wpSelector.listedGun[wpLoadNum].gunName;
				// The gun's name turns red when the current dock's level is below the gun's level.
				if (docks[dockUse].level < gunData[wpSelector.listedGun[wpLoadNum].gunID].level)
				{
					wpSelect[i].slotName.color = Color.red;
				}
				else
				{
					wpSelect[i].slotName.color = Color.white;
				}
				if (!wpSelect[i].slotDisplay.activeSelf)
				{
					wpSelect[i].slotDisplay.SetActive(true);
				}
			}
			else
			{
				wpSelect[i].SetNullSlot(true);
				wpSelect[i].slotDisplay.SetActive(false);
			}
		}
	}
	private void ListPlayerShip(int startWith)
	{
		// Fills the visible slots with docks starting at startWith. Once the dock index runs past
		// the array, the remaining slots keep their previous contents.
		for (int i = 0; i < shipList.Length; i++)
		{
			if (i + startWith >= docks.Length)
			{
				break;
			}
			if (docks[i + startWith].owned)
			{
				if (!shipList[i].slotDisplay.activeSelf)
				{
					shipList[i].slotDisplay.SetActive(true);
				}
				if (docks[i + startWith].ship != null)
				{
					shipList[i].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[shipIconLoaded.IndexOf(docks[i + startWith].shipID)];
					// Ready ships are drawn brighter (0.5 grey) than unready ones (0.1 grey).
					if (docks[i + startWith].ready)
					{
						shipList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
					}
					else
					{
						shipList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.1f, 0.1f, 0.1f, 0.5f);
					}
					shipList[i].slotName.text = docks[i + startWith].shipName;
					shipList[i].slotLevel.text = "Lv " + docks[i + startWith].level.ToString();
					// number records the absolute dock index so a slot click can find its dock.
					shipList[i].number = i + startWith;
				}
				else
				{
					shipList[i].SetNullSlot(false);
					shipList[i].slotDisplay.GetComponent<GUITexture>().texture = nullSlot;
					shipList[i].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
					shipList[i].number = i + startWith;
				}
			}
			else
			{
				shipList[i].SetNullSlot(false);
				shipList[i].slotDisplay.SetActive(false);
			}
		}
	}

	private int LoadGunIconWithIndex(int gunID)
	{
		// Loads the texture at most once. Its position in gunIcon always equals the ID's position
		// in gunIconLoaded, so the returned index works for both lists.
		if (!gunIconLoaded.Contains(gunID))
		{
			int addIndex = gunIcon.Count;
			gunIcon.Add(Resources.Load(gunData[gunID].iconPath) as Texture);
			gunIconLoaded.Add(gunID);
			return addIndex;
		}
		return gunIconLoaded.IndexOf(gunID);
	}
	private int LoadShipIconWithIndex(int shipID)
	{
		if (!shipIconLoaded.Contains(shipID))
		{//if icon not loaded
			int addIndex = shipIcon.Count;
			shipIcon.Add(Resources.Load(shipData[shipID].objectIcon) as Texture);
			shipIconLoaded.Add(shipID);
			return addIndex;
		}
		return shipIconLoaded.IndexOf(shipID);
	}
	private int CalculateDisplacement(int use)
	{
		if (docks[use].ship == null)
		{
			return 0;
		}
		int GunWeight = 0;
		// Each mounted gun adds its own weight plus one weightPerBind for every full bind of both
		// ammo counts. Integer division drops partial binds: 25 bullets with bind 10 count as 2
		// binds.
		for (int set = 0; set < docks[use].data.shipData.gunSets.Length; set++)
		{
			if (docks[use].data.gunMounted[set] != null)
			{ //if gun exists
				GunWeight += docks[use].data.gunMounted[set].gunData.weight;
				GunWeight += (docks[use].data.gunMounted[set].bullets[0] / docks[use].data.gunMounted[set].gunData.bind) * docks[use].data.gunMounted[set].gunData.weightPerBind;
				GunWeight += (docks[use].data.gunMounted[set].bullets[1] / docks[use].data.gunMounted[set].gunData.bind) * docks[use].data.gunMounted[set].gunData.weightPerBind;
			}
		}
		int ArmorWeight = 0;
		// Three deck layers and three belt layers are each multiplied by the ship's per-unit
		// armour weight.
		for (int armor = 0; armor < 3; armor++)
		{
			ArmorWeight += docks[use].data.deckArmor[armor] * docks[use].data.shipData.shipData[0].armorWeightDeck;
			ArmorWeight += docks[use].data.beltArmor[armor] * docks[use].data.shipData.shipData[0].armorWeightBelt;
		}
		// shipIndex converts the dock index to a visible list slot. Only slots 0 to 4 are
		// recoloured.
		int shipIndex = use - dialogue.shipListStart;
		// The ship counts as ready only when the computed total equals its stored displacement
		// exactly. In that case, if message 24 is on top of the buffer, it is cleared and the
		// modification panel is refreshed.
		if (docks[use].data.shipData.shipData[0].minDisplace + GunWeight + ArmorWeight == docks[use].displacement)
		{
			docks[use].ready = true;
			if (shipIndex < 5 && shipIndex > -1)
			{
				shipList[shipIndex].slotDisplay.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (messageBuffer.Count > 0)
			{
				if (messageBuffer[0].message == 24)
				{
					ClearTopMessage();
					ReturnModPanelData(true);
				}
			}
		}
		else
		{
			docks[use].ready = false;
			if (shipIndex < 5 && shipIndex > -1)
			{
				shipList[shipIndex].slotDisplay.GetComponent<GUITexture>().color = new Color(0.1f, 0.1f, 0.1f);
			}
		}
		return docks[use].data.shipData.shipData[0].minDisplace + GunWeight + ArmorWeight;
	}
	private int CalculateArmorModCost(int use, bool deck)
	{
		if (docks[use].ship == null)
		{
			return 0;
		}
		int ArmorChange = 0;
		// Sums the net change over all three layers before pricing. For example, +2 on one layer
		// and -3 on another gives -1, priced once at the sell rate.
		for (int armor = 0; armor < 3; armor++)
		{
			if (deck)
			{
				ArmorChange += modPanel.deckArmor[armor] - docks[use].data.deckArmor[armor];
			}
			else
			{
				ArmorChange += modPanel.beltArmor[armor] - docks[use].data.beltArmor[armor];
			}
		}
		int finalPayment = 0;
		if (deck)
		{
			// A net decrease uses the sell rate and yields a negative payment. A net increase, or
			// no change, uses the cost rate.
			if (ArmorChange < 0)
			{
				finalPayment = (ArmorChange) * docks[use].data.shipData.shipData[0].armorSellDeck;
			}
			else
			{
				finalPayment = (ArmorChange) * docks[use].data.shipData.shipData[0].armorCostDeck;
			}
		}
		else
		{
			if (ArmorChange < 0)
			{
				finalPayment = (ArmorChange) * docks[use].data.shipData.shipData[0].armorSellBelt;
			}
			else
			{
				finalPayment = (ArmorChange) * docks[use].data.shipData.shipData[0].armorCostBelt;
			}
		}
		return finalPayment;
	}
	private void ReturnModPanelData(bool update)
	{
		// With nothing selected in the panel, only the dim screen is hidden.
		if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.Nothing)
		{
			if (blackScreen.gameObject.activeSelf)
			{
				blackScreen.gameObject.SetActive(false);
			}
			return;
		}
		if (!blackScreen.gameObject.activeSelf)
		{
			blackScreen.gameObject.SetActive(true);
		}
		modPanel.mainPanel.SetActive(true);
		blackScreen.transform.position = new Vector3(blackScreen.transform.position.x, blackScreen.transform.position.y, modPanel.mainPanel.transform.position.z - 0.5f);
		// When update is set, the section currently displayed is redrawn. Weapon and depth-charge
		// sections restart at set 0 and have their cost reset to "0".
		if (update)
		{
			if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponMain)
			{
				ModUpdateMainGunSets(0);
				modPanel.costText.text = "0";
			}
			else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponSub)
			{
				ModUpdateSubGunSets(0);
				modPanel.costText.text = "0";
			}
			else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.WeaponTorp)
			{
				ModUpdateTorpGunSets(0);
				modPanel.costText.text = "0";
			}
			else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.DepthCharges)
			{
				ModUpdateDepthChargeSets(0);
				modPanel.costText.text = "0";
			}
			else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorDeck)
			{
				ModDisplayArmorPanel(true);
			}
			else if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.ArmorBelt)
			{
				ModDisplayArmorPanel(false);
			}
		}
	}
	public void LoadTechTreeIcons(ITEMSLOT[] slots, bool load)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			if (load)
			{
				// Loading goes through the icon cache. Unloading clears each slot's texture and
				// then prunes the cache.
				slots[i].slotDisplay.GetComponent<GUITexture>().texture = shipIcon[LoadShipIconWithIndex(slots[i].number)];
				slots[i].slotLevel.text = "Lv" + shipData[slots[i].number].shipData[0].requiredLevel.ToString();
				slots[i].slotName.text = dialogue.shipName[slots[i].number];
			}
			else
			{
				slots[i].slotDisplay.GetComponent<GUITexture>().texture = null;
			}
		}
		if (!load)
		{
			UnloadUnusedShipIcon();
		}
	}
	public void RestartScene()
	{
		// Only sets the scene-change flag and the target name "Menu". No scene is loaded in this
		// method.
		changeScene = true;
		targetScene = "Menu";
	}
	private void UnloadUnusedShipIcon()
	{
		// Pruning is skipped while the upgrade board or upgrade mode is active, because those may
		// show icons that no dock owns.
		if (modPanel.displaying == ShipModificationPanel.DISPLAYSET.Upgrade || upBoard.upgradeBoard.activeSelf)
		{//if still using upboard
			Debug.Log("upgrade is using");
			return;
		}
		// An icon is kept if any dock or any squad entry uses its ship ID. Otherwise it is
		// unloaded from both parallel lists, and i steps back so the entry shifted into this index
		// is checked too.
		for (int i = 0; i < shipIcon.Count; i++)
		{
			bool inUse = false;
			for (int dock = 0; dock < docks.Length; dock++)
			{
				if (shipIconLoaded[i] == docks[dock].shipID)
				{
					inUse = true;
					break;
				}
			}
			for (int SQ = 0; SQ < dialogue.squad.playerShipSQ.Length; SQ++)
			{
				if (shipIconLoaded[i] == dialogue.squad.playerShipSQ[SQ])
				{
					inUse = true;
					break;
				}
			}
			if (!inUse)
			{
				Texture unLoaded = shipIcon[i];
				Resources.UnloadAsset(unLoaded);
				shipIcon.RemoveAt(i);
				shipIconLoaded.RemoveAt(i);
				i--;
			}
		}
		Resources.UnloadUnusedAssets();
	}
	private void UnloadUnusedShipIcon(int icon)
	{
		// Checks only the docks, not the squad, before unloading the single cached icon at this
		// index.
		bool inUse = false;
		for (int dock = 0; dock < docks.Length; dock++)
		{
			if (shipIconLoaded[icon] == docks[dock].shipID)
			{
				inUse = true;
				break;
			}
		}
		if (!inUse)
		{
			Texture unLoaded = shipIcon[icon];
			Resources.UnloadAsset(unLoaded);
			shipIcon.RemoveAt(icon);
			shipIconLoaded.RemoveAt(icon);
			Resources.UnloadUnusedAssets();
		}
	}
	private bool CheckOwnedShipName(string nameInput)
	{
		for (int i = 0; i < docks.Length; i++)
		{
			// Returns false when any dock holding a ship already uses this name. Empty docks are
			// ignored.
			if (docks[i].ship != null && nameInput == docks[i].shipName)
			{
				return false;
			}
		}
		return true;
	}
	private bool CheckSquadID(string idInput)
	{
		// Accepts only the characters 0 to 9, so an empty input passes.
		char[] charArray = idInput.ToCharArray();
		for (int i = 0; i < charArray.Length; i++)
		{
			if (charArray[i] < '0' || charArray[i] > '9')
			{
				return false;
			}
		}
		return true;
	}
	private void DisplayRepairTime()
	{
		// A negative repair time hides both cost texts and both buttons and shows a fixed sentence
		// instead.
		if (docks[dockUse].repairTime < 0)
		{
			if (repairPanel.normalText.gameObject.activeSelf)
			{
				repairPanel.normalText.gameObject.SetActive(false);
			}
			if (repairPanel.goldText.gameObject.activeSelf)
			{
				repairPanel.goldText.gameObject.SetActive(false);
			}
			if (repairPanel.normalButton.gameObject.activeSelf)
			{
				repairPanel.normalButton.gameObject.SetActive(false);
			}
			if (repairPanel.goldButton.gameObject.activeSelf)
			{
				repairPanel.goldButton.gameObject.SetActive(false);
			}
			repairPanel.displayText.text = dialogue.sentence[544];
		}
		else
		{
			if (!repairPanel.normalText.gameObject.activeSelf)
			{
				repairPanel.normalText.gameObject.SetActive(true);
			}
			if (!repairPanel.goldText.gameObject.activeSelf)
			{
				repairPanel.goldText.gameObject.SetActive(true);
			}
			if (!repairPanel.normalButton.gameObject.activeSelf)
			{
				repairPanel.normalButton.gameObject.SetActive(true);
			}
			if (!repairPanel.goldButton.gameObject.activeSelf)
			{
				repairPanel.goldButton.gameObject.SetActive(true);
			}
			int repairTime = docks[dockUse].repairTime;
			// When pTime is nonzero the time is cut to 70 percent and truncated: 10000 s becomes
			// 7000 s.
			if (pTime != 0)
			{
				repairTime = (int)(((float)(docks[dockUse].repairTime)) * 0.7f);
			}
			// Splits seconds into days, hours, minutes and seconds. Each of the first three parts
			// is omitted when the total in that unit is zero. The plural suffix is added only in
			// English and only when a part exceeds 1. For example, 93784 s reads 1 day, 2 hours, 3
			// minutes, 4 seconds.
			repairPanel.displayText.text = dialogue.sentence[37] + ((!docks[dockUse].repair) ? dialogue.sentence[39] : dialogue.sentence[38]) + "\n" +
				dialogue.sentence[40] + ((repairTime / 86400) <= 0 ? string.Empty : (repairTime / 86400).ToString() + dialogue.sentence[41] + ((repairTime / 86400) <= 1 ? "  " : ((dialogue.language != "EN") ? "  " : dialogue.sentence[279]))) +
				((repairTime / 3600) <= 0 ? string.Empty : ((repairTime % 86400) / 3600).ToString() + dialogue.sentence[42] + (((repairTime % 86400) / 3600) <= 1 ? "  " : ((dialogue.language != "EN") ? "  " : dialogue.sentence[279]))) +
				((repairTime / 60) <= 0 ? string.Empty : ((repairTime % 3600) / 60).ToString() + dialogue.sentence[43] + (((repairTime % 3600) / 60) <= 1 ? "  " : ((dialogue.language != "EN") ? "  " : dialogue.sentence[279]))) +
				(repairTime % 60).ToString() + dialogue.sentence[44] + ((repairTime % 60) <= 1 ? "  " : ((dialogue.language != "EN") ? "  " : dialogue.sentence[279])) + dialogue.sentence[45];
			// Both branches use the same pricing. Gold is whole hours plus 1, with a minimum of 1.
			// Normal cost is (whole minutes plus 1) times 150, with a minimum of 150. For example,
			// 7000 s costs 2 gold or 117 * 150 = 17550.
			if (docks[dockUse].repair)
			{
				if ((repairTime / 60) / 60 <= 0)
				{
					repairPanel.goldText.text = "1";
				}
				else
				{
					repairPanel.goldText.text = (((repairTime / 60) / 60 + 1) * 1).ToString();
				}
				if ((repairTime / 60) <= 0)
				{
					repairPanel.normalText.text = "150";
				}
				else
				{
					repairPanel.normalText.text = (((repairTime / 60) + 1) * 150).ToString();
				}
			}
			else
			{
				if ((repairTime / 60) / 60 <= 0)
				{
					repairPanel.goldText.text = "1";
				}
				else
				{
					repairPanel.goldText.text = (((repairTime / 60) / 60 + 1) * 1).ToString();
				}
				if ((repairTime / 60) <= 0)
				{
					repairPanel.normalText.text = "150";
				}
				else
				{
					repairPanel.normalText.text = (((repairTime / 60) + 1) * 150).ToString();
				}
			}
		}
	}
}
