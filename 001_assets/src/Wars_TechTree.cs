using UnityEngine;
using System.Collections.Generic;

// The tech tree board of the menu: a nation's ships along their upgrade lines, each slot with the ship's icon,
// name and required level, and beside it (textUse) the ships it is upgraded from. Its button 0 closes it.
public class Wars_TechTree : Wars_SceneElements
{
	public Wars_MenuFunction menuFunction;
	public Wars_MenuFunction.ITEMSLOT[] ships;

	/// <summary>
	/// Empty rather than null, so closing the board before any load passes an empty list.
	/// </summary>
	private Wars_MenuFunction.ITEMSLOT[] shown = new Wars_MenuFunction.ITEMSLOT[0];

	void Awake()
	{
		InitializationElements(true);
	}

	void Update()
	{
		MousePositionCheck(0, Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			MouseDownCheck(0);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			MouseUpAsButtonCheck(0);
		}
	}

	public void LoadTechTree(int nation)
	{
		Wars_ResourcePath paths = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		// the nation's first ships, then the ships each one upgrades to
		List<int> line = new List<int>();
		for(int i = 0; i < paths.shipData.Length; i++)
		{
			Wars_ObjectData ship = paths.GetShipData(i);
			if(ship != null && ship.shipData[0].nation == nation && ship.shipData[0].requiredShip.Length == 0)
			{
				line.Add(i);
			}
		}
		// line grows while this loop runs, so added ships are visited too: roots first, then their
		// upgrades level by level. Contains keeps each ship once, e.g. roots 0 and 3 both
		// upgrading to 5 give 0, 3, 5.
		for(int i = 0; i < line.Count; i++)
		{
			foreach(int next in paths.GetShipData(line[i]).shipData[0].upgradeShip)
			{
				if(!line.Contains(next) && paths.GetShipData(next) != null)
				{
					line.Add(next);
				}
			}
		}

		// Ships beyond the slot count are left out; textUse needs at least ships.Length entries.
		shown = new Wars_MenuFunction.ITEMSLOT[System.Math.Min(line.Count, ships.Length)];
		for(int i = 0; i < ships.Length; i++)
		{
			textUse[i].text = string.Empty;
			if(i < shown.Length)
			{
				ships[i].number = line[i];
				ships[i].slotDisplay.SetActive(true);
				shown[i] = ships[i];
				foreach(int required in paths.GetShipData(line[i]).shipData[0].requiredShip)
				{
					// Comma-separated list of the ships this one upgrades from; roots show
					// nothing.
					textUse[i].text += (textUse[i].text == string.Empty ? string.Empty : ", ") + dialogue.shipName[required];
				}
			}
			else
			{
				ships[i].SetNullSlot(true);
				ships[i].slotDisplay.SetActive(false);
			}
		}
		menuFunction.LoadTechTreeIcons(shown, true);
	}

	public override void MouseButtonUpAsButton(int mouseID, int type, int button)
	{
		if(type == 3 && button == 0)
		{
			menuFunction.LoadTechTreeIcons(shown, false);
			gameObject.SetActive(false);
		}
	}
}
