/*
 * Holds one gun's stats as a flat record for XmlSerializer and converts between it and a
 * Wars_GlobalGunData component. The two-argument constructor copies the component's values into
 * the record, while UnloadFromXML builds a new component from the record. Most fields are copied
 * one-to-one in both directions. The exceptions are the gun ID, which the constructor takes from a
 * separate number, and spread, which the record keeps as two floats.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class Wars_XMLGlobalGunData
{

	#region variables
	/// <summary>
	/// Only gunName and gunID carry XmlAttribute, so they are written as the attributes "name" and
	/// "num". XmlSerializer writes the other public fields as child elements by default.
	/// </summary>
	[XmlAttribute("name")]
	public string gunName;		//備考用		XMLは半角32文字まで

	[XmlAttribute("num")]
	public int gunID;

	public int gunType;
	public int nation;
	public string objectPath;

	public string iconPath;

	public float rotateSpeed;   //追加　【毎秒角度を調整】
	public float shootForce;	//弾速
	public float maxShootAngle;   //追加マックスどこまで上下できるか。
	public float bFlyTime;		//弾生存時間

	public float recoilForce;   //追加　【射撃反動】
	public int damage;
	public float gunInch;       //追加　【大砲のインチ】
	public float armorPiercing; //追加　【貫通力】

	public int space;			//搭載スペース
	public int level;
	public int weight;
	public int cost;			//コスト
	public int sell;			//売値
	public int magazine;		//装填数
	public int barrelCount;
	public float minReload;
	public float maxReload;
	public float spreadX;
	public float spreadY;

	/// <summary>
	/// These initial sizes (2 and 6) only matter for a record built with the parameterless
	/// constructor. The two-argument constructor replaces these arrays with the component's own.
	/// </summary>
	public int[] defaultBulletType = new int[2];
	public int[] defaultBulletCount = new int[2];

	public int bind;			//なくても可、0or1or2　何個セットできるか
	public int costPerBind;		//なくても可（0）	１個セットするごとに増えるコスト
	public int sellPerBind;
	public int weightPerBind;   //なくても可（0）

	public bool[] bulletUsed = new bool[6];	//全て"0"で可

	public int[] bulletDataID = new int[6];	//全て"0"で可
	public string bulletModel = string.Empty;
	public int particleUse;
	public int soundUse;
	#endregion
	#region constructor
	/// <summary>
	/// XmlSerializer needs a public parameterless constructor to create instances while
	/// deserializing.
	/// </summary>
	public Wars_XMLGlobalGunData() { }

	public Wars_XMLGlobalGunData(Wars_GlobalGunData o, int number)
		: this()
	{
		this.gunName = o.gunName;
		// The ID comes from the number argument, not from o.gunID, so the caller decides the
		// number written to "num".
		this.gunID = number;
		this.gunType = o.gunType;
		this.nation = o.nation;
		this.objectPath = o.objectPath;
		this.iconPath = o.iconPath;

		this.rotateSpeed = o.rotateSpeed;
		this.shootForce = o.shootForce;
		this.maxShootAngle = o.maxShootAngle;
		this.bFlyTime = o.bFlyTime;

		this.recoilForce = o.recoilForce;
		this.damage = o.damage;
		this.gunInch = o.gunInch;
		this.armorPiercing = o.armorPiercing;

		this.space = o.space;
		this.level = o.level;
		this.weight = o.weight;
		this.cost = o.cost;
		this.sell = o.sell;
		this.magazine = o.magazine;
		this.barrelCount = o.barrelCount;
		this.minReload = o.minReload;
		this.maxReload = o.maxReload;
		// The component's spread is split into two floats here. UnloadFromXML puts them back
		// together, so spread (2, 0.5) is stored as spreadX 2 and spreadY 0.5.
		this.spreadX = o.spread.x;
		this.spreadY = o.spread.y;
		this.defaultBulletType = o.defaultBulletType;
		this.defaultBulletCount = o.defaultBulletCount;

		this.bind = o.bind;
		this.costPerBind = o.costPerBind;
		this.sellPerBind = o.sellPerBind;
		this.weightPerBind = o.weightPerBind;

		this.bulletUsed = o.bulletUsed;
		this.bulletDataID = o.bulletDataID;
		this.bulletModel = o.bulletModel;
		this.particleUse = o.particleUse;
		this.soundUse = o.soundUse;

	}
	#endregion
	#region method
	public Wars_GlobalGunData UnloadFromXML()
	{
		// Each call creates a new GameObject in the scene to host the component. Calling this once
		// per gun leaves one object per gun, and the caller must keep or destroy them.
		Wars_GlobalGunData newData = new GameObject().AddComponent<Wars_GlobalGunData>();
		newData.gunName = gunName;
		newData.gunID = gunID;
		newData.gunType = gunType;
		newData.nation = nation;
		newData.objectPath = objectPath;
		newData.iconPath = iconPath;

		newData.rotateSpeed = rotateSpeed;
		newData.shootForce = shootForce;
		newData.maxShootAngle = maxShootAngle;
		newData.bFlyTime = bFlyTime;

		newData.recoilForce = recoilForce;
		newData.damage = damage;
		newData.gunInch = gunInch;
		newData.armorPiercing = armorPiercing;

		newData.space = space;
		newData.level = level;
		newData.weight = weight;
		newData.cost = cost;
		newData.sell = sell;
		newData.magazine = magazine;
		newData.barrelCount = barrelCount;
		newData.minReload = minReload;
		newData.maxReload = maxReload;
		// Rebuilds the Vector2 from the two floats split apart in the constructor.
		newData.spread = new Vector2(spreadX, spreadY);
		newData.defaultBulletType = defaultBulletType;
		newData.defaultBulletCount = defaultBulletCount;

		newData.bind = bind;
		newData.costPerBind = costPerBind;
		newData.sellPerBind = sellPerBind;
		newData.weightPerBind = weightPerBind;


		newData.bulletUsed = bulletUsed;
		newData.bulletDataID = bulletDataID;
		newData.bulletModel = bulletModel;

		newData.particleUse = particleUse;
		newData.soundUse = soundUse;
		
		return newData;


	}
	#endregion

}
