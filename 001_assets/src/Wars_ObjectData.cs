/*
 * Holds the inspector-edited stats for one playable unit: identity, unlock requirements,
 * camouflage options, and nested ship, submarine, plane and gun-mount settings. OnValidate repairs
 * the data whenever the inspector changes it. It keeps the camouflage arrays in step, fixes
 * gun-mount flag arrays and names, collapses shipData to a single clamped entry, and supplies
 * submarine data only for submarine hulls. Data moves one way, from camoPath and gunSets into the
 * dependent arrays, so those two arrays decide the sizes of the others.
 */
using UnityEngine;
using System;

public class Wars_ObjectData : MonoBehaviour
{
	public string objectName;
	public int objectNum;
	
    public bool premium;
    public string objectIcon;
	
	public string hitboxPath;
	public string transPath;
	public string objectPath;
	/// <summary>
	/// camoPath, camoName, camoSilver, camoPrice and camoREXP are parallel, one index per
	/// camouflage; OnValidate resizes the other four to camoPath's length.
	/// </summary>
	public string[] camoPath;
	public string[] camoName;
	public bool[] camoSilver;	
	public int[] camoPrice;
    public int[] camoREXP;
	
	public int maxHp;
	public float maxSpeed;
	public float minSpeed;
	public int battleRating;
	
	public int requiredLevel;
	public int requiredREXP;
	
	/// <summary>
	/// OnValidate keeps at most one entry here; submarine data is created only for an SS hull.
	/// </summary>
	public ShipValues[] shipData;
	public SubmarineValues[] subData;   
	public PlaneValues[] planeData;
	public GunPos[] gunSets;

	//Hide from inspector
	[HideInInspector]
	public bool netPlayer;

	//Validate
    void OnValidate()
    {
		// A null camoPath resets all five camouflage arrays to empty, discarding whatever the
		// other four held.
		if(camoPath==null)
		{
			camoPath = new string[0];
			camoName = new string[0];
			camoSilver = new bool[0];
			camoPrice = new int[0];
			camoREXP = new int[0];			
		}
		
    	if(camoPath!=null)
    	{
	    	if(camoPath.Length>0)
	    	{
				// Rebuilds all four arrays if any is null or mismatched, copying old entries that
				// still fit; new slots stay null, false or 0. Example: camoPath length 3 and
				// camoPrice [500] gives camoPrice [500, 0, 0]. An empty camoPath leaves the others
				// untouched.
				if(camoName==null || camoSilver==null || camoPrice==null || camoREXP==null || camoName.Length!=camoPath.Length || camoSilver.Length!=camoPath.Length || camoPrice.Length!=camoPath.Length || camoREXP.Length!=camoPath.Length)
				{
					string[] cacheName = camoName;
					
					bool[] cacheSilver = camoSilver;
					
					int[] cachePrice = camoPrice;
					
					int[] cacheREXP = camoREXP;
					
					
					
					camoName = new string[camoPath.Length];
					
					camoSilver = new bool[camoPath.Length];
					
					camoPrice = new int[camoPath.Length];
					
					camoREXP = new int[camoPath.Length];
					
					for(int i=0; i<camoPath.Length; i++)
					{
						if(cacheName!=null && i<cacheName.Length)
						{
							camoName[i] = cacheName[i];
						}
						
						if(cacheSilver!=null && i<cacheSilver.Length)
						{
							camoSilver[i] = cacheSilver[i];
						}
						
						if(cachePrice!=null && i<cachePrice.Length)
						{
							camoPrice[i] = cachePrice[i];
						}
						
						if(cacheREXP!=null && i<cacheREXP.Length)
						{
							camoREXP[i] = cacheREXP[i];
						}
					}
				}	    
			}
    	}
	
		for(int i=0; i<gunSets.Length; i++)
		{
			if(gunSets[i]!=null)
			{
				// Forces exactly six type flags and keeps the leading ones. Example: [true, false]
				// becomes [true, false, false, false, false, false], and eight flags are cut to
				// six.
				if(gunSets[i].availableType.Length!=6)
				{
					bool[] cacheType = gunSets[i].availableType;
					
					gunSets[i].availableType = new bool[6];
					
					for(int j=0; j<cacheType.Length && j<6; j++)
					{
						gunSets[i].availableType[j] = cacheType[j];
					}
				}
			}
			
	        // Names come from the slot index, so reordering gunSets renames every entry, e.g. slot
	        // 2 becomes "mainGun_2" or "SubGun_2".
	        if (gunSets[i].mainGun) 
	        {
	            gunSets[i].name = "mainGun_" + i.ToString();
	        }
	        else 
	        {
	            gunSets[i].name = "SubGun_" + i.ToString();
	        }			
		}
		

				
        if (shipData.Length > 0) 
        {
			// More than one entry is replaced by a single fresh ShipValues, so every value in the
			// old entries is lost, not only the extras.
			if(shipData.Length>1)
			{
				shipData = new ShipValues[1];
				shipData[0] = new ShipValues(objectName);
			}
			else
			{
	        	shipData[0].name = objectName;
			}

			// Copied before the range check further down, so an out-of-range ship level can be
			// copied here as it stands.
			if (requiredLevel == 0)
			{
				requiredLevel = shipData[0].requiredLevel;
			}
			
			if(shipData[0].maxDisplace<0)
			{
				shipData[0].maxDisplace = 0;
			}
			
			if(shipData[0].minDisplace<0)
			{
				shipData[0].minDisplace = 0;
			}
			
			// After the zero floors, capping min at max guarantees minDisplace <= maxDisplace.
			if (shipData[0].minDisplace > shipData[0].maxDisplace)
			{
				shipData[0].minDisplace = shipData[0].maxDisplace;
			}
			
			if (shipData[0].maxDisplace < shipData[0].minDisplace)
			{
				shipData[0].maxDisplace = shipData[0].minDisplace;
			}

			if(shipData[0].armorWeightDeck<0)
			{
				shipData[0].armorWeightDeck = 0;
			}
			
			if(shipData[0].armorWeightBelt<0)
			{
				shipData[0].armorWeightBelt = 0;
			}
			
			if(shipData[0].armorCostDeck<0)
			{
				shipData[0].armorCostDeck = 0;
			}
			
			if(shipData[0].armorCostBelt<0)
			{
				shipData[0].armorCostBelt = 0;
			}
			
			if(shipData[0].upgradeTime<0)
			{
				shipData[0].upgradeTime = 0;
			}
			
			if(shipData[0].repairTime<0)
			{
				shipData[0].repairTime = 0;
			}
			
			if(shipData[0].armorSellDeck<0)
			{
				shipData[0].armorSellDeck = 0;
			}
			
			if(shipData[0].armorSellBelt<0)
			{
				shipData[0].armorSellBelt = 0;
			}

			// Sell values are capped at cost only after both are floored at zero. Example:
			// armorCostBelt 100 and armorSellBelt 150 leaves sell at 100.
			if(shipData[0].armorSellBelt>shipData[0].armorCostBelt)
			{
				shipData[0].armorSellBelt = shipData[0].armorCostBelt;
			}
			
			if(shipData[0].armorSellDeck>shipData[0].armorCostDeck)
			{
				shipData[0].armorSellDeck = shipData[0].armorCostDeck;
			}
			
			if(shipData[0].cost<0)
			{
				shipData[0].cost = 0;
			}
			
			if(shipData[0].sell<0)
			{
				shipData[0].sell = 0;
			}
			
			if(shipData[0].sell>shipData[0].cost)
			{
				shipData[0].sell = shipData[0].cost;
			}
			
			// Any level outside 1 to 999 resets to 1 rather than to the nearest bound, so 1000
			// becomes 1.
			if(shipData[0].requiredLevel<1 || shipData[0].requiredLevel>999)
			{
				shipData[0].requiredLevel = 1;
			}
			
			// Nation indexes outside 0 to 7 fall back to 0.
			if(shipData[0].nation<0 || shipData[0].nation>7)
			{
				shipData[0].nation = 0;
			}
			
			if(shipData[0].camMinDis<0)
			{
				shipData[0].camMinDis = 0;
			}
			
			// Raises the max camera distance to the min, so a max below the min collapses the
			// range to one value.
			if (shipData[0].camMaxDis < shipData[0].camMinDis)
			{
				shipData[0].camMaxDis = shipData[0].camMinDis;
			}
			
			if(shipData[0].centerHeightMenu<0)
			{
				shipData[0].centerHeightMenu = 0;
			}
			
			if(shipData[0].camHeightMenu<0)
			{
				shipData[0].camHeightMenu = 0;
			}
			
			// A wrong-sized armor array is replaced by a zeroed three-element array; unlike the
			// gun mounts below, the old values are not kept.
			if(shipData[0].defaultArmorDeck.Length!=3)
			{
				shipData[0].defaultArmorDeck = new int[3];
			}
			
			if(shipData[0].defaultArmorBelt.Length!=3)
			{
				shipData[0].defaultArmorBelt = new int[3];
			}
			
			// Sizes the array to gunSets and keeps the old entries; new slots get -1. Example: [3,
			// 5] with four gun sets becomes [3, 5, -1, -1].
			if(shipData[0].defaultGunMounted.Length!=gunSets.Length)
			{
				int[] cache = shipData[0].defaultGunMounted;
				
				shipData[0].defaultGunMounted = new int[gunSets.Length];
				
				for(int i=0; i<gunSets.Length; i++)
				{
					if(i<cache.Length)
					{
						shipData[0].defaultGunMounted[i] = cache[i];
					}
					else
					{
						shipData[0].defaultGunMounted[i] = -1;
					}
				}
			}

            // Any count other than four is replaced by four zero vectors, and the old points are
            // dropped.
            if (shipData[0].floatPoints == null || shipData[0].floatPoints.Length != 4)
			{
                shipData[0].floatPoints = new Vector2[4];
			}

			// Only an exact zero is bumped to 0.01; negative depths pass through.
			if (shipData[0].waterDepth == 0f)
			{
				shipData[0].waterDepth = 0.01f;
			}
        }
		
		if(shipData!=null)
		{
	        if (shipData.Length > 0)
			{
	            // For SS hulls this makes sure exactly one SubmarineValues exists. A missing or
	            // multi-entry array is replaced by a fresh entry named after objectName, while a
	            // single existing entry is kept as is. Other hull types leave subData as it is.
	            if (shipData[0].type == ShipValues.HULLClASSIFICATION.SS)
				{
	            	if(subData==null || subData.Length==0)
	            	{
						subData = new SubmarineValues[1];
	            		subData[0] = new SubmarineValues();
	            		subData[0].name = objectName;
	            	}
					
					if(subData.Length>1)
					{
						subData = new SubmarineValues[1];
	            		subData[0] = new SubmarineValues();
	            		subData[0].name = objectName;
					}
				}
			}
		}
    }
	
    //Ship Value
    [System.Serializable]
    public class ShipValues
    {
		/// <summary>
		/// Keeps the field initializers: type DD, waterDepth 1, requiredLevel 1, tiltPower 1.
		/// </summary>
		public ShipValues () {}
    	
    	/// <summary>
    	/// Values start at 1; SS (6) is the one that makes OnValidate supply submarine data.
    	/// </summary>
    	public enum HULLClASSIFICATION
	    {
			DD = 1,
			CL = 2,
			CA = 3,
			BC = 4,
			BB = 5,
			SS = 6,
			CG = 7,
	    }
		
    	/// <summary>
    	/// Used by OnValidate when it collapses shipData; only the name is meaningful, since the
    	/// turn fields already default to zero.
    	/// </summary>
    	public ShipValues (string nameIn)
    	{
    		name = nameIn;
			
			maxturnAngle = 0;
			turnLag = 0;
    	}
    	
		/// <summary>
		/// Set from objectName by OnValidate.
		/// </summary>
		[HideInInspector]
        public string name;

		public HULLClASSIFICATION type = HULLClASSIFICATION.DD;

		public float maxturnAngle;
        public float turnLag;

        public float acce;

        public float dece;

        public float resis;
		/// <summary>
		/// OnValidate turns an exact 0 into 0.01.
		/// </summary>
		public float waterDepth = 1f;

        public int[] steamUse;

        public float centerHeight;

        public float camHeight;

        public float centerHeightMenu;
		
        public float camHeightMenu;

        public float camMinDis;

        public float camMaxDis;
				
		public int upgradeTime;
		
		public int repairTime;
		
		public int nation;
				
		public int cost;
		
		public int sell;
		
		public int[] requiredShip;
		
		public int[] upgradeShip;
		
		public int requiredLevel = 1;
		
		public float tiltPower = 1;
		
		//=====================
		//Upgrade value
		public float fullLoadSpeed;
		public float fullLoadAcc;
		public float fullLoadTurn;
		public int minDisplace;
		public int maxDisplace;
		public int armorWeightDeck;
		public int armorWeightBelt;
		public int armorCostDeck;
		public int armorCostBelt;
		public int armorSellDeck;
		public int armorSellBelt;

		/// <summary>
		/// OnValidate keeps both armor arrays at three entries and defaultGunMounted at one entry
		/// per gunSets slot, with -1 filling new slots.
		/// </summary>
		public int[] defaultArmorDeck;
		public int[] defaultArmorBelt;
		public int[] defaultGunMounted;

		//Floatation
		public Vector2[] floatPoints;
		public Vector3[] propellersPos;
		public float waterLine;
		public int floatMass;

		public Vector3 flagPos;
		public Vector3 flagRot;

    }

	//Submarine Value
	[System.Serializable]
    public class SubmarineValues
    {	
		[HideInInspector]
		public string name;
		
    	public float diveSpeed;

        public float initDepth;

        public float diveDepth;

        public float periscopeDepth;

        public float maxDepth;

        public float uwMaxSpeed;

        public float diveDuration;

        public float torpDepth;

        public float uwCamHeight;
    }
	
	//Gun Positions
    [System.Serializable]
    public class GunPos
    {
		/// <summary>
		/// Overwritten by OnValidate from mainGun and the slot index.
		/// </summary>
		[HideInInspector]
        public string name;
		
        public int space;
		
		public float maxRotY;
		
		public float defaultAngle;
		
		public float igRot;
		
		public float igAngle;
		
		public bool mainGun;
        
		public bool hasEar;
		
		/// <summary>
		/// Resized to exactly six flags by OnValidate.
		/// </summary>
		public bool[] availableType;
    }
	
	//Plane Value
	[System.Serializable]
	public class PlaneValues
	{
		/// <summary>
		/// OnValidate never touches plane entries, so this name is left as serialized.
		/// </summary>
		[HideInInspector]
		public string name;
		
        public float engineStatTime;

        public float minRPM;

        public float maxRPM;
		
		public float maxDrag;
		
		public float minDrag;
		public float dirDrag;
        public float takeOffSpeed;
        public float liftPower;
        public float enginePowerChange;
	}
}
