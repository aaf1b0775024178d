/*
 * Lists resource paths by index and loads ship and gun data from Resources, returning null for an
 * index past the end. Ship paths are prefixed with Data/ and the current game mode string. In the
 * editor it can also regenerate the tonew level table.
 */
using UnityEngine;

public class Wars_ResourcePath : MonoBehaviour 
{
	public string[] shipData;
	public string[] gunData;
	public string[] bulletData;
	public string[] sprayData;
	public string[] hitMetalData;
	public string[] hitGroundData;
	public string[] gunFire;
	public string[] soundEffect;
	public string[] shipSteam;
	public string[] bgmPath;

	public int[] tonew;
	public int[] fleetLevel;
	public bool useAuto = false;
	public bool newEXP = false;
	public bool report = false;
	public int startLevel;
	public int endLevel;
	public int startExp;
	public float newPercent;
	public float increasePercent;

	void OnValidate()
	{
		if(tonew == null) return;
		if(tonew.Length > 3)
		{
			int exp = startExp;

			int endLimit = (endLevel+1) <= tonew.Length? endLevel+1 : tonew.Length;
			int total = 0;
			// Covers levels from startLevel up to endLevel, capped at the table end. With newEXP
			// on it builds a geometric series: startExp 100 and newPercent 1.5 give 100, 150, 225.
			// Otherwise each value grows by increasePercent, so 10 turns 200 into 220.
			for(int i = startLevel ; i < endLimit ; i++) 
			{
				if(useAuto)
				{
					if(newEXP)
					{
						tonew[i] = 0;
						tonew[i] += exp;
						exp = (int)(exp*newPercent);
					}
					else
					{
						tonew[i] = (int)(tonew[i]*(1+increasePercent/100));
					}

				}
				if(report)
				{
					total += tonew[i];
				}
			}
			
			if(report) Debug.Log(total);
		}
	}

	public Wars_ObjectData GetShipData(int pos)
	{
		if(shipData.Length > pos)
		{
			return Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + shipData[pos]);
		}
		
		return null;
	}

	public Wars_GlobalGunData GetGunData(int pos)
	{
		if(gunData.Length > pos)
		{
			return Resources.Load<Wars_GlobalGunData>(gunData[pos]);
		}
		
		return null;
	}
}
