/*
 * Converts game object data and resource path data between their MonoBehaviour form and plain
 * classes that XmlSerializer can read and write. Each converter's constructor copies a live
 * component into the XML form. UnloadFromXML goes the other way: it creates a new GameObject, adds
 * the component, and copies every value back. Nested ship, submarine and gun-set entries are
 * rebuilt one element at a time, and a null nested array becomes an empty one. Plain arrays such
 * as the camo lists are assigned by reference, so the two forms share them.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class Wars_XMLObjectData
{
	/// <summary>
	/// objectName and objectNum are written as the XML attributes name and num. The other public
	/// fields, which have no attribute, become child elements.
	/// </summary>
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
	/// These element names are the XML format, including the lowercase v in Shipvalue. If one is
	/// renamed, reading older files leaves that array null, and UnloadFromXML then turns it into an
	/// empty array.
	/// </summary>
	[ XmlArray("GunSets"), XmlArrayItem("GunSet") ]
	public GunPos[] gunSets;

	[ XmlArray("ShipValues"), XmlArrayItem("Shipvalue") ]
	public ShipValues[] shipData;

	[ XmlArray("SubmarineValues"), XmlArrayItem("SubmarineValue") ]
	public SubmarineValues[] subData;

	/// <summary>
	/// XmlSerializer needs this public parameterless constructor to create instances while it
	/// reads.
	/// </summary>
	public Wars_XMLObjectData ()
	{

	}

	/// <summary>
	/// A null o leaves every field at its default. objectNum is taken from number, not from
	/// o.objectNum.
	/// </summary>
	public Wars_XMLObjectData (Wars_ObjectData o, int number)
		: this ()
	{
		if (o == null)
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

		// A null source becomes an empty array, so the loop below runs zero times and later
		// readers get an empty array instead of null.
		if (o.shipData != null)
			shipData = new ShipValues[o.shipData.Length];
		else
			shipData = new ShipValues[0];

		for (int i = 0; i < shipData.Length; i++) {
			shipData [i] = new ShipValues ();
			// The enum is converted by its numeric value, so the two HULLClASSIFICATION types must
			// keep matching numbers.
			shipData [i].type = (ShipValues.HULLClASSIFICATION)o.shipData [i].type;
			shipData [i].maxturnAngle = o.shipData [i].maxturnAngle;
			shipData [i].turnLag = o.shipData [i].turnLag;
			shipData [i].acce = o.shipData [i].acce;
			shipData [i].dece = o.shipData [i].dece;
			shipData [i].resis = o.shipData [i].resis;
			shipData [i].steamUse = o.shipData [i].steamUse;
			shipData [i].centerHeight = o.shipData [i].centerHeight;
			shipData [i].camHeight = o.shipData [i].camHeight;
			shipData [i].centerHeightMenu = o.shipData [i].centerHeightMenu;
			shipData [i].camHeightMenu = o.shipData [i].camHeightMenu;
			shipData [i].camMinDis = o.shipData [i].camMinDis;
			shipData [i].camMaxDis = o.shipData [i].camMaxDis;
			shipData [i].requiredLevel = o.shipData [i].requiredLevel;
			shipData [i].upgradeTime = o.shipData [i].upgradeTime;
			shipData [i].repairTime = o.shipData [i].repairTime;
			shipData [i].nation = o.shipData [i].nation;
			shipData [i].cost = o.shipData [i].cost;
			shipData [i].sell = o.shipData [i].sell;
			// These arrays, like steamUse and the armor arrays, are shared with the source, not
			// copied.
			shipData [i].requiredShip = o.shipData [i].requiredShip;
			shipData [i].upgradeShip = o.shipData [i].upgradeShip;
			shipData [i].fullLoadSpeed = o.shipData [i].fullLoadSpeed;
			shipData [i].fullLoadAcc = o.shipData [i].fullLoadAcc;
			shipData [i].fullLoadTurn = o.shipData [i].fullLoadTurn;
			shipData [i].minDisplace = o.shipData [i].minDisplace;
			shipData [i].maxDisplace = o.shipData [i].maxDisplace;
			shipData [i].armorWeightDeck = o.shipData [i].armorWeightDeck;
			shipData [i].armorWeightBelt = o.shipData [i].armorWeightBelt;
			shipData [i].armorCostDeck = o.shipData [i].armorCostDeck;
			shipData [i].armorCostBelt = o.shipData [i].armorCostBelt;
			shipData [i].armorSellDeck = o.shipData [i].armorSellDeck;
			shipData [i].armorSellBelt = o.shipData [i].armorSellBelt;
			shipData [i].defaultArmorDeck = o.shipData [i].defaultArmorDeck;
			shipData [i].defaultArmorBelt = o.shipData [i].defaultArmorBelt;
			shipData [i].defaultGunMounted = o.shipData [i].defaultGunMounted;
		}

		if (o.subData != null)
			subData = new SubmarineValues[o.subData.Length];
		else
			subData = new SubmarineValues[0];
		for (int i = 0; i < subData.Length; i++) {
			subData [i] = new SubmarineValues ();
			subData [i].diveSpeed = o.subData [i].diveSpeed;
			subData [i].initDepth = o.subData [i].initDepth;
			subData [i].diveDepth = o.subData [i].diveDepth;
			subData [i].periscopeDepth = o.subData [i].periscopeDepth;
			subData [i].maxDepth = o.subData [i].maxDepth;
			subData [i].uwMaxSpeed = o.subData [i].uwMaxSpeed;
			subData [i].diveDuration = o.subData [i].diveDuration;
			subData [i].torpDepth = o.subData [i].torpDepth;
			subData [i].uwCamHeight = o.subData [i].uwCamHeight;
		}

		// As with shipData, this builds new GunPos objects, but each entry's availableType array
		// is shared with the source.
		if (o.gunSets != null)
			gunSets = new GunPos[o.gunSets.Length];
		else
			gunSets = new GunPos[0];
		for (int i = 0; i < gunSets.Length; i++) {
			gunSets [i] = new GunPos ();
			gunSets [i].space = o.gunSets [i].space;
			gunSets [i].maxRotY = o.gunSets [i].maxRotY;
			gunSets [i].defaultAngle = o.gunSets [i].defaultAngle;
			gunSets [i].igRot = o.gunSets [i].igRot;
			gunSets [i].igAngle = o.gunSets [i].igAngle;
			gunSets [i].mainGun = o.gunSets [i].mainGun;
			gunSets [i].hasEar = o.gunSets [i].hasEar;
			gunSets [i].availableType = o.gunSets [i].availableType;
		}
	}

	/// <summary>
	/// Each call creates a new GameObject in the scene that holds a fresh Wars_ObjectData, and the
	/// caller owns that object. The copy rules match the constructor, in the opposite direction.
	/// </summary>
	public Wars_ObjectData UnloadFromXML ()
	{
		Wars_ObjectData _od = new GameObject ().AddComponent<Wars_ObjectData> ();

		_od.objectName = objectName;
		_od.objectNum = objectNum;
		_od.premium = premium;
		_od.objectIcon = objectIcon;
		_od.hitboxPath = hitboxPath;
		_od.transPath = transPath;
		_od.objectPath = objectPath;
		_od.camoPath = camoPath;
		_od.camoName = camoName;
		_od.camoSilver = camoSilver;
		_od.camoPrice = camoPrice;
		_od.camoREXP = camoREXP;
		_od.maxHp = maxHp;
		_od.maxSpeed = maxSpeed;
		_od.minSpeed = minSpeed;
		_od.battleRating = battleRating;
		_od.requiredLevel = requiredLevel;
		_od.requiredREXP = requiredREXP;

		if (shipData != null)
			_od.shipData = new Wars_ObjectData.ShipValues[shipData.Length];
		else
			_od.shipData = new Wars_ObjectData.ShipValues[0];
		for (int i = 0; i < _od.shipData.Length; i++) {
			_od.shipData [i] = new Wars_ObjectData.ShipValues ();
			// This is the same numeric enum cast as in the constructor, in the opposite direction.
			_od.shipData [i].type = (Wars_ObjectData.ShipValues.HULLClASSIFICATION)shipData [i].type;
			_od.shipData [i].maxturnAngle = shipData [i].maxturnAngle;
			_od.shipData [i].turnLag = shipData [i].turnLag;
			_od.shipData [i].acce = shipData [i].acce;
			_od.shipData [i].dece = shipData [i].dece;
			_od.shipData [i].resis = shipData [i].resis;
			_od.shipData [i].steamUse = shipData [i].steamUse;
			_od.shipData [i].centerHeight = shipData [i].centerHeight;
			_od.shipData [i].camHeight = shipData [i].camHeight;
			_od.shipData [i].centerHeightMenu = shipData [i].centerHeightMenu;
			_od.shipData [i].camHeightMenu = shipData [i].camHeightMenu;
			_od.shipData [i].camMinDis = shipData [i].camMinDis;
			_od.shipData [i].camMaxDis = shipData [i].camMaxDis;
			_od.shipData [i].requiredLevel = shipData [i].requiredLevel;
			_od.shipData [i].upgradeTime = shipData [i].upgradeTime;
			_od.shipData [i].repairTime = shipData [i].repairTime;
			_od.shipData [i].nation = shipData [i].nation;
			_od.shipData [i].cost = shipData [i].cost;
			_od.shipData [i].sell = shipData [i].sell;
			_od.shipData [i].requiredShip = shipData [i].requiredShip;
			_od.shipData [i].upgradeShip = shipData [i].upgradeShip;
			_od.shipData [i].fullLoadSpeed = shipData [i].fullLoadSpeed;
			_od.shipData [i].fullLoadAcc = shipData [i].fullLoadAcc;
			_od.shipData [i].fullLoadTurn = shipData [i].fullLoadTurn;
			_od.shipData [i].minDisplace = shipData [i].minDisplace;
			_od.shipData [i].maxDisplace = shipData [i].maxDisplace;
			_od.shipData [i].armorWeightDeck = shipData [i].armorWeightDeck;
			_od.shipData [i].armorWeightBelt = shipData [i].armorWeightBelt;
			_od.shipData [i].armorCostDeck = shipData [i].armorCostDeck;
			_od.shipData [i].armorCostBelt = shipData [i].armorCostBelt;
			_od.shipData [i].armorSellDeck = shipData [i].armorSellDeck;
			_od.shipData [i].armorSellBelt = shipData [i].armorSellBelt;
			_od.shipData [i].defaultArmorDeck = shipData [i].defaultArmorDeck;
			_od.shipData [i].defaultArmorBelt = shipData [i].defaultArmorBelt;
			_od.shipData [i].defaultGunMounted = shipData [i].defaultGunMounted;
		}

		if (subData != null)
			_od.subData = new Wars_ObjectData.SubmarineValues[subData.Length];
		else
			_od.subData = new Wars_ObjectData.SubmarineValues[0];
		// Loops over _od.subData, which is never null here, so a missing subData yields an empty
		// array without an indexing error.
		for (int i = 0; i < _od.subData.Length; i++) {
			_od.subData [i] = new Wars_ObjectData.SubmarineValues ();
			_od.subData [i].diveSpeed = subData [i].diveSpeed;
			_od.subData [i].initDepth = subData [i].initDepth;
			_od.subData [i].diveDepth = subData [i].diveDepth;
			_od.subData [i].periscopeDepth = subData [i].periscopeDepth;
			_od.subData [i].maxDepth = subData [i].maxDepth;
			_od.subData [i].uwMaxSpeed = subData [i].uwMaxSpeed;
			_od.subData [i].diveDuration = subData [i].diveDuration;
			_od.subData [i].torpDepth = subData [i].torpDepth;
			_od.subData [i].uwCamHeight = subData [i].uwCamHeight;
		}

		if (gunSets != null)
			_od.gunSets = new Wars_ObjectData.GunPos[gunSets.Length];
		else
			_od.gunSets = new Wars_ObjectData.GunPos[0];
		for (int i = 0; i < _od.gunSets.Length; i++) {
			_od.gunSets [i] = new Wars_ObjectData.GunPos ();
			_od.gunSets [i].space = gunSets [i].space;
			_od.gunSets [i].maxRotY = gunSets [i].maxRotY;
			_od.gunSets [i].defaultAngle = gunSets [i].defaultAngle;
			_od.gunSets [i].igRot = gunSets [i].igRot;
			_od.gunSets [i].igAngle = gunSets [i].igAngle;
			_od.gunSets [i].mainGun = gunSets [i].mainGun;
			_od.gunSets [i].hasEar = gunSets [i].hasEar;
			_od.gunSets [i].availableType = gunSets [i].availableType;
		}
		return _od;
	}

	/// <summary>
	/// Serializable mirror of Wars_ObjectData.ShipValues. Both the constructor and UnloadFromXML
	/// copy it field by field, so a new field must be added to both loops or it is silently lost.
	/// </summary>
	[System.Serializable]
	public class ShipValues
	{
		/// <summary>
		/// The members start at 1 and there is no zero member, which is why type starts at DD.
		/// XmlSerializer writes enums by name, so a number outside 1..7 cast into type makes
		/// serialization fail.
		/// </summary>
		public enum HULLClASSIFICATION {
			DD = 1,
			CL = 2,
			CA = 3,
			BC = 4,
			BB = 5,
			SS = 6,
			CG = 7,
		}

		public HULLClASSIFICATION type = HULLClASSIFICATION.DD;

		public float maxturnAngle;
		public float turnLag = 0;
		public float acce;
		public float dece;
		public float resis;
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

	/// <summary>
	/// Mirror of Wars_ObjectData.SubmarineValues, copied field by field in both directions like
	/// ShipValues.
	/// </summary>
	[System.Serializable]
	public class SubmarineValues
	{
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

	/// <summary>
	/// Mirror of Wars_ObjectData.GunPos. Its availableType array is passed by reference in both
	/// directions.
	/// </summary>
	[System.Serializable]
	public class GunPos
	{
		public int space;
		public float maxRotY;
		public float defaultAngle;

		public float igRot;
		public float igAngle;

		public bool mainGun;
		public bool hasEar;

		public bool[] availableType;
	}
}

/// <summary>
/// Uses the same pattern for Wars_ResourcePath, with one level of fields and no nested types. Its
/// path and level arrays are passed by reference, not copied.
/// </summary>
public class Wars_XMLResourcePath
{
	public string[] shipData;
	public string[] gunData;
	public string[] bulletData;
	public string[] sprayData;
	public string[] hitMetalData;
	public string[] hitGroundData;
	public string[] bgmPath;

	public int[] tonew;
	public int[] fleetLevel;
	public bool useAuto = false;
	public int startLevel;
	public int startExp = 0;
	public float newPercent = 0.0f;

	/// <summary>
	/// Required by XmlSerializer, like the parameterless constructor of Wars_XMLObjectData.
	/// </summary>
	public Wars_XMLResourcePath ()
	{

	}

	public Wars_XMLResourcePath (Wars_ResourcePath o)
		: this ()
	{
		// With a null o the defaults stay: useAuto false, startExp 0 and newPercent 0.
		if (o == null)
			return;

		shipData = o.shipData;
		gunData = o.gunData;
		bulletData = o.bulletData;
		sprayData = o.sprayData;
		hitMetalData = o.hitMetalData;
		hitGroundData = o.hitGroundData;
		tonew = o.tonew;
		fleetLevel = o.fleetLevel;
		useAuto = o.useAuto;
		startLevel = o.startLevel;
		startExp = o.startExp;
		newPercent = o.newPercent;
	}

	public Wars_ResourcePath UnloadFromXML ()
	{
		// Each call creates another scene object, which the caller owns.
		Wars_ResourcePath _rp = new GameObject ().AddComponent<Wars_ResourcePath> ();

		_rp.shipData = shipData;
		_rp.gunData = gunData;
		_rp.bulletData = bulletData;
		_rp.sprayData = sprayData;
		_rp.hitMetalData = hitMetalData;
		_rp.hitGroundData = hitGroundData;
		_rp.tonew = tonew;
		_rp.fleetLevel = fleetLevel;
		_rp.useAuto = useAuto;
		_rp.startLevel = startLevel;
		_rp.startExp = startExp;
		_rp.newPercent = newPercent;
		return _rp;
	}
}
