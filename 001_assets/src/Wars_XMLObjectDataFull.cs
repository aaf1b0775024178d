/*
 * Converts an object definition (hull, submarine, plane and gun-mount data) between the Unity
 * component Wars_ObjectData and a plain class that XmlSerializer can write and read. The second
 * constructor copies a component into this form. The UnloadFromXML overloads copy it back out,
 * either into a component on a new GameObject or into one the caller supplies. Each nested value
 * class mirrors a nested type of Wars_ObjectData and is rebuilt entry by entry in both directions,
 * while array-valued fields are handed over as the same array references.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XmlSerializer writes the public fields. objectName and objectNum become the attributes name and
/// num on the root element, and the four nested arrays become wrapper elements with the item names
/// given on them.
/// </summary>
public class Wars_XMLObjectDataFull {
	
	[Serializable]
	public class ShipValues {
		/// <summary>
		/// The values start at 1, so an enum left at 0 would match no named member; the field
		/// initializer on type sets DD instead.
		/// </summary>
		public enum HULLClASSIFICATION{
			DD = 1,
			CL = 2,
			CA = 3,
			BC = 4,
			BB = 5,
			SS = 6,
			CG = 7,
		}
		public string name;
		public float maxturnAngle;
		public float turnLag;
		public float acce;
		public float dece;
		public float resis;
		/// <summary>
		/// The defaults DD and requiredLevel 1 apply when the XML omits those elements; the copy
		/// constructor overwrites both.
		/// </summary>
		public HULLClASSIFICATION type = HULLClASSIFICATION.DD;
		public int[] steamUse;
		public float centerHeight;
		public float camHeight;
		public float centerHeightMenu;
		public float camHeightMenu;
		public float camMinDis;
		public float camMaxDis;
		public int requiredLevel = 1;
		public int upgradeTime;
		public int repairTime;
		public int nation;
		public int cost;
		public int sell;
		public int[] requiredShip;
		public int[] upgradeShip;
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
		public int[] defaultArmorDeck;
		public int[] defaultArmorBelt;
		public int[] defaultGunMounted;
	}
	[Serializable]
	public class SubmarineValues{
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
	[Serializable]
	public class GunPos  {
		public string name;
		public int space;
		public float maxRotY;
		public float defaultAngle;
		public float igRot;
		public float igAngle;
		public bool mainGun;
		public bool hasEar;
		public bool[] availableType;
	}
	[Serializable]
	public class PlaneValues{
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
	
	[XmlAttribute("name")]
	public string objectName;
	[XmlAttribute("num")]
	public int objectNum;
	public bool premium;
	public string objectIcon;
	public string hitboxPath;
	public string transPath;
	public string objectPath;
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
	/// The wrapper element ShipValues holds one Shipvalue element per entry; XmlSerializer matches
	/// names case-sensitively, so the XML must use this exact spelling with a lowercase v.
	/// </summary>
	[XmlArray("ShipValues")]
	[XmlArrayItem("Shipvalue")]
	public ShipValues[] shipData;
	[XmlArray("SubmarineValues")]
	[XmlArrayItem("SubmarineValue")]
	public SubmarineValues[] subData;
	[XmlArray("PlaneValues")]
	[XmlArrayItem("PlaneValue")]
	public PlaneValues[] planeData;
	[XmlArray("GunSets")]
	[XmlArrayItem("GunSet")]
	public GunPos[] gunSets;
	public bool netPlayer;
	
	/// <summary>
	/// XmlSerializer needs this public parameterless constructor to create instances while reading;
	/// without it deserialization fails.
	/// </summary>
	public Wars_XMLObjectDataFull()
	{
	}
	
	/// <summary>
	/// Builds the XML form from a component. objectNum is taken from number rather than from
	/// o.objectNum, so the caller decides the numbering that is written out. With a null o every
	/// field keeps its default, and the arrays stay null.
	/// </summary>
	public Wars_XMLObjectDataFull(Wars_ObjectData o, int number) : this()
	{
		if(o == null)
			return;
		objectName = o.objectName;
		objectNum = number;
		premium = o.premium;
		objectIcon = o.objectIcon;
		hitboxPath = o.hitboxPath;
		transPath = o.transPath;
		objectPath = o.objectPath;
		camoPath = o.camoPath;
		camoName = o.camoName;
		camoSilver = o.camoSilver;
		camoPrice = o.camoPrice;
		camoREXP = o.camoREXP;
		maxHp = o.maxHp;
		maxSpeed = o.maxSpeed;
		minSpeed = o.minSpeed;
		battleRating = o.battleRating;
		requiredLevel = o.requiredLevel;
		requiredREXP = o.requiredREXP;
		
		// A missing source array becomes an empty array instead of null, so the loop runs zero
		// times and readers of shipData see Length 0.
		shipData = new ShipValues[o.shipData != null ? o.shipData.Length : 0];
		for(int i = 0; i < shipData.Length; i++)
		{
			// Each entry is a new object, but array fields such as steamUse, requiredShip and
			// defaultArmorDeck are assigned, not cloned. Both sides therefore share those arrays,
			// and a change made through one shows in the other.
			Wars_ObjectData.ShipValues src = o.shipData[i];
			ShipValues dst = new ShipValues();
			dst.name = src.name;
			// The hull class is converted by its numeric value, so a source value of 3 becomes CA
			// here; the meaning carries over only while both enums use the same numbering.
			dst.type = (ShipValues.HULLClASSIFICATION)src.type;
			dst.maxturnAngle = src.maxturnAngle;
			dst.turnLag = src.turnLag;
			dst.acce = src.acce;
			dst.dece = src.dece;
			dst.resis = src.resis;
			dst.steamUse = src.steamUse;
			dst.centerHeight = src.centerHeight;
			dst.camHeight = src.camHeight;
			dst.centerHeightMenu = src.centerHeightMenu;
			dst.camHeightMenu = src.camHeightMenu;
			dst.camMinDis = src.camMinDis;
			dst.camMaxDis = src.camMaxDis;
			dst.requiredLevel = src.requiredLevel;
			dst.upgradeTime = src.upgradeTime;
			dst.repairTime = src.repairTime;
			dst.nation = src.nation;
			dst.cost = src.cost;
			dst.sell = src.sell;
			dst.requiredShip = src.requiredShip;
			dst.upgradeShip = src.upgradeShip;
			dst.fullLoadSpeed = src.fullLoadSpeed;
			dst.fullLoadAcc = src.fullLoadAcc;
			dst.fullLoadTurn = src.fullLoadTurn;
			dst.minDisplace = src.minDisplace;
			dst.maxDisplace = src.maxDisplace;
			dst.armorWeightDeck = src.armorWeightDeck;
			dst.armorWeightBelt = src.armorWeightBelt;
			dst.armorCostDeck = src.armorCostDeck;
			dst.armorCostBelt = src.armorCostBelt;
			dst.armorSellDeck = src.armorSellDeck;
			dst.armorSellBelt = src.armorSellBelt;
			dst.defaultArmorDeck = src.defaultArmorDeck;
			dst.defaultArmorBelt = src.defaultArmorBelt;
			dst.defaultGunMounted = src.defaultGunMounted;
			shipData[i] = dst;
		}
		
		// The same null-to-empty rule applies as for shipData. Submarine entries hold only numbers
		// and a string, so each copy is fully independent of its source.
		subData = new SubmarineValues[o.subData != null ? o.subData.Length : 0];
		for(int i = 0; i < subData.Length; i++)
		{
			Wars_ObjectData.SubmarineValues src = o.subData[i];
			SubmarineValues dst = new SubmarineValues();
			dst.name = src.name;
			dst.diveSpeed = src.diveSpeed;
			dst.initDepth = src.initDepth;
			dst.diveDepth = src.diveDepth;
			dst.periscopeDepth = src.periscopeDepth;
			dst.maxDepth = src.maxDepth;
			dst.uwMaxSpeed = src.uwMaxSpeed;
			dst.diveDuration = src.diveDuration;
			dst.torpDepth = src.torpDepth;
			dst.uwCamHeight = src.uwCamHeight;
			subData[i] = dst;
		}
		
		planeData = new PlaneValues[o.planeData != null ? o.planeData.Length : 0];
		for(int i = 0; i < planeData.Length; i++)
		{
			Wars_ObjectData.PlaneValues src = o.planeData[i];
			PlaneValues dst = new PlaneValues();
			dst.name = src.name;
			dst.engineStatTime = src.engineStatTime;
			dst.minRPM = src.minRPM;
			dst.maxRPM = src.maxRPM;
			dst.maxDrag = src.maxDrag;
			dst.minDrag = src.minDrag;
			dst.dirDrag = src.dirDrag;
			dst.takeOffSpeed = src.takeOffSpeed;
			dst.liftPower = src.liftPower;
			dst.enginePowerChange = src.enginePowerChange;
			planeData[i] = dst;
		}
		
		// Gun mounts are copied like ships: each entry is a new object, but availableType is
		// shared by reference.
		gunSets = new GunPos[o.gunSets != null ? o.gunSets.Length : 0];
		for(int i = 0; i < gunSets.Length; i++)
		{
			Wars_ObjectData.GunPos src = o.gunSets[i];
			GunPos dst = new GunPos();
			dst.name = src.name;
			dst.space = src.space;
			dst.maxRotY = src.maxRotY;
			dst.defaultAngle = src.defaultAngle;
			dst.igRot = src.igRot;
			dst.igAngle = src.igAngle;
			dst.mainGun = src.mainGun;
			dst.hasEar = src.hasEar;
			dst.availableType = src.availableType;
			gunSets[i] = dst;
		}
	}
	
	/// <summary>
	/// Each call creates a new GameObject in the scene, adds a Wars_ObjectData component and fills
	/// it. The object stays in the scene until something destroys it.
	/// </summary>
	public Wars_ObjectData UnloadFromXML()
	{
		Wars_ObjectData data = new GameObject().AddComponent<Wars_ObjectData>();
		UnloadFromXML(data);
		return data;
	}
	
	/// <summary>
	/// Overwrites target's fields with this object's values, and null XML arrays become empty
	/// arrays on the target. Every completed path returns true, so the result carries no failure
	/// signal.
	/// </summary>
	public bool UnloadFromXML(Wars_ObjectData target)
	{
		target.objectName = objectName;
		target.objectNum = objectNum;
		target.premium = premium;
		target.objectIcon = objectIcon;
		target.hitboxPath = hitboxPath;
		target.transPath = transPath;
		target.objectPath = objectPath;
		target.camoPath = camoPath;
		target.camoName = camoName;
		target.camoSilver = camoSilver;
		target.camoPrice = camoPrice;
		target.camoREXP = camoREXP;
		target.maxHp = maxHp;
		target.maxSpeed = maxSpeed;
		target.minSpeed = minSpeed;
		target.battleRating = battleRating;
		target.requiredLevel = requiredLevel;
		target.requiredREXP = requiredREXP;
		
		// target.shipData is replaced, not merged, so any entries the component held before are
		// dropped.
		target.shipData = new Wars_ObjectData.ShipValues[shipData != null ? shipData.Length : 0];
		for(int i = 0; i < target.shipData.Length; i++)
		{
			ShipValues src = shipData[i];
			Wars_ObjectData.ShipValues dst = new Wars_ObjectData.ShipValues();
			dst.name = src.name;
			// This cast back by number mirrors the one in the constructor, so a round trip keeps
			// the same hull value.
			dst.type = (Wars_ObjectData.ShipValues.HULLClASSIFICATION)src.type;
			dst.maxturnAngle = src.maxturnAngle;
			dst.turnLag = src.turnLag;
			dst.acce = src.acce;
			dst.dece = src.dece;
			dst.resis = src.resis;
			dst.steamUse = src.steamUse;
			dst.centerHeight = src.centerHeight;
			dst.camHeight = src.camHeight;
			dst.centerHeightMenu = src.centerHeightMenu;
			dst.camHeightMenu = src.camHeightMenu;
			dst.camMinDis = src.camMinDis;
			dst.camMaxDis = src.camMaxDis;
			dst.requiredLevel = src.requiredLevel;
			dst.upgradeTime = src.upgradeTime;
			dst.repairTime = src.repairTime;
			dst.nation = src.nation;
			dst.cost = src.cost;
			dst.sell = src.sell;
			dst.requiredShip = src.requiredShip;
			dst.upgradeShip = src.upgradeShip;
			dst.fullLoadSpeed = src.fullLoadSpeed;
			dst.fullLoadAcc = src.fullLoadAcc;
			dst.fullLoadTurn = src.fullLoadTurn;
			dst.minDisplace = src.minDisplace;
			dst.maxDisplace = src.maxDisplace;
			dst.armorWeightDeck = src.armorWeightDeck;
			dst.armorWeightBelt = src.armorWeightBelt;
			dst.armorCostDeck = src.armorCostDeck;
			dst.armorCostBelt = src.armorCostBelt;
			dst.armorSellDeck = src.armorSellDeck;
			dst.armorSellBelt = src.armorSellBelt;
			dst.defaultArmorDeck = src.defaultArmorDeck;
			dst.defaultArmorBelt = src.defaultArmorBelt;
			dst.defaultGunMounted = src.defaultGunMounted;
			target.shipData[i] = dst;
		}
		
		target.subData = new Wars_ObjectData.SubmarineValues[subData != null ? subData.Length : 0];
		for(int i = 0; i < target.subData.Length; i++)
		{
			SubmarineValues src = subData[i];
			Wars_ObjectData.SubmarineValues dst = new Wars_ObjectData.SubmarineValues();
			dst.name = src.name;
			dst.diveSpeed = src.diveSpeed;
			dst.initDepth = src.initDepth;
			dst.diveDepth = src.diveDepth;
			dst.periscopeDepth = src.periscopeDepth;
			dst.maxDepth = src.maxDepth;
			dst.uwMaxSpeed = src.uwMaxSpeed;
			dst.diveDuration = src.diveDuration;
			dst.torpDepth = src.torpDepth;
			dst.uwCamHeight = src.uwCamHeight;
			target.subData[i] = dst;
		}
		
		target.planeData = new Wars_ObjectData.PlaneValues[planeData != null ? planeData.Length : 0];
		for(int i = 0; i < target.planeData.Length; i++)
		{
			PlaneValues src = planeData[i];
			Wars_ObjectData.PlaneValues dst = new Wars_ObjectData.PlaneValues();
			dst.name = src.name;
			dst.engineStatTime = src.engineStatTime;
			dst.minRPM = src.minRPM;
			dst.maxRPM = src.maxRPM;
			dst.maxDrag = src.maxDrag;
			dst.minDrag = src.minDrag;
			dst.dirDrag = src.dirDrag;
			dst.takeOffSpeed = src.takeOffSpeed;
			dst.liftPower = src.liftPower;
			dst.enginePowerChange = src.enginePowerChange;
			target.planeData[i] = dst;
		}
		
		target.gunSets = new Wars_ObjectData.GunPos[gunSets != null ? gunSets.Length : 0];
		for(int i = 0; i < target.gunSets.Length; i++)
		{
			GunPos src = gunSets[i];
			Wars_ObjectData.GunPos dst = new Wars_ObjectData.GunPos();
			dst.name = src.name;
			dst.space = src.space;
			dst.maxRotY = src.maxRotY;
			dst.defaultAngle = src.defaultAngle;
			dst.igRot = src.igRot;
			dst.igAngle = src.igAngle;
			dst.mainGun = src.mainGun;
			dst.hasEar = src.hasEar;
			dst.availableType = src.availableType;
			target.gunSets[i] = dst;
		}
		return true;
	}
}
