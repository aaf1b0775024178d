/*
 * Holds one gun model's stats, keeps them in range while edited in the Unity editor, and builds
 * the runtime state for one gun mount from them. Wars_LocalGunData.InitialLocalGun takes a stats
 * record and a parent transform, fills a hidden bullet pool from the record's bullet model, and
 * starts any Wars_NavalGun on the same object. RequestBullet then hands out bullets from that
 * pool, so InitialLocalGun must run first.
 */
using UnityEngine;

public class Wars_GlobalGunData : MonoBehaviour
{
	public string gunName;
	public int gunID;
	public int gunType;
	public int nation = 0;
	public string objectPath;
	public string iconPath;

	public float rotateSpeed;
	public float shootForce;
	public float maxShootAngle;
	public float bFlyTime;
	public float recoilForce;
	public int damage;
	public float gunInch;

	public float armorPiercing; 

	public int space;
	public int level;
	public int weight;
	public int cost;
	public int sell;
	public int magazine;

	public int barrelCount;

	public float minReload;
	public float maxReload;

	public Vector2 spread;

	public int bind;
	public int costPerBind;
	public int sellPerBind;
	public int weightPerBind;

	public int[] defaultBulletType = new int[2];
	public int[] defaultBulletCount = new int[2];
	public bool[] bulletUsed = new bool[6] {false, false, false, false, false, false};
	public int[] bulletDataID = new int[6];
	public string bulletModel = string.Empty;

	public int particleUse;
	public int soundUse;

	public Wars_BulletData[] bulletData = new Wars_BulletData[6];

	/// <summary>
	/// Unity calls this in the editor when the component loads or an inspector value changes. The
	/// array lengths are fixed before defaultBulletType[0] and [1] are read, so those reads stay in
	/// range.
	/// </summary>
	void OnValidate ()
	{
		if (rotateSpeed < 0)
			rotateSpeed = 0;

		if (particleUse < -1)  particleUse = -1;
		if (soundUse < -1)     soundUse  = -1;

		if (maxShootAngle < 0)
			maxShootAngle = 0;

		if (shootForce < 0)
			shootForce = 0;

		// minReload is made positive before maxReload is compared to it, so afterwards 0 <
		// minReload <= maxReload.
		if (minReload <= 0)
			minReload = 0.1f;

		if (maxReload < minReload)
			maxReload = minReload;

		if (bind < 1)
			bind = 1;

		if (defaultBulletType.Length > 2)
			defaultBulletType = new int[2];

		if (defaultBulletCount.Length > 2)
			defaultBulletCount = new int[2];

		if (defaultBulletType.Length < 2)
			defaultBulletType = new int[2];

		if (defaultBulletCount.Length < 2)
			defaultBulletCount = new int[2];

		if (bulletUsed.Length != 6)
			bulletUsed = new bool[6];

		if (bulletDataID.Length != 6)
			bulletDataID = new int[6];

		if (bulletData.Length != 6)
			bulletData = new Wars_BulletData[6];

		if (defaultBulletType [0] < 0 || defaultBulletType [0] > 6)
			defaultBulletType [0] = 0;

		if (defaultBulletType [1] < 0 || defaultBulletType [1] > 6)
			defaultBulletType [1] = 0;

		if (defaultBulletCount [0] < 0)
			defaultBulletCount [0] = 0;

		if (defaultBulletCount [1] < 0)
			defaultBulletCount [1] = 0;

		if (costPerBind < 0)
			costPerBind = 0;

		if (weightPerBind < 0)
			weightPerBind = 0;

		if (sellPerBind < 0)
			sellPerBind = 0;

		// costPerBind was already clamped to at least 0, so this keeps sellPerBind within
		// 0..costPerBind.
		if (sellPerBind > costPerBind)
			sellPerBind = costPerBind; 

		if (nation < -1 || nation > 7)
			nation = 0;

		if (magazine < 0 || magazine > 1998)
			magazine = 0;

		// The magazine must hold both default loads times bind. For example, counts 10 and 5 with
		// bind 3 raise a magazine of 20 to 45.
		if (magazine < defaultBulletCount[0] * bind + defaultBulletCount[1] * bind)
			magazine = defaultBulletCount[0] * bind + defaultBulletCount[1] * bind;

		// If the default loads need more than 1998 rounds, the magazine is set to 1900 and both
		// default counts are cleared. For example, counts 700 and 400 with bind 2 need 2200
		// rounds.
		if (magazine < 0 || magazine > 1998)
			{ magazine = 1900; defaultBulletCount[0] = 0; defaultBulletCount[1] = 0; }

		if (sell < 0)
			sell = 0;

		if (sell > cost)
			sell = cost;

		if (damage < 0)
			damage = 0;

		if (gunInch < 0)
			gunInch = 0;

		if (armorPiercing < 0)
			armorPiercing = 0;

		if (armorPiercing > 1)
			armorPiercing = 1;
	}
}

public class Wars_LocalGunData : MonoBehaviour
{
	[HideInInspector]
	public bool init = false;

	public Wars_GlobalGunData gunData;
	public Wars_NavalGun gunObject;

	public float reloadTime = 0;
	public float spreadRateH = 0;

	public float spreadRateV = 0;

	public int[] bullets = new int[2];
	public int[] bulletType = new int[2];

	public bool actived = false;

	[HideInInspector]
	public Transform mother;

	public GunData data;

	/// <summary>
	/// data.firePosition must already be assigned, because its length sizes the pool. The pool
	/// holds one salvo for each reload that fits into the flight time, plus one more salvo. With 2
	/// fire positions, bFlyTime 6 and maxReload 2.5, the ratio is 6 / 2 = 3, so the pool gets 2 * 3
	/// + 2 = 8 bullets. A maxReload of 0.5 makes the divisor zero, and the infinite ratio is
	/// clamped to magazine.
	/// </summary>
	public void InitialLocalGun (Wars_GlobalGunData gunData, Transform mother)
	{
		this.gunData = gunData;
		this.mother  = mother;
		reloadTime = gunData.maxReload;

		int totalShell = this.data.firePosition.Length * Mathf.CeilToInt (Mathf.Clamp (gunData.bFlyTime / Mathf.Abs (gunData.maxReload - 0.5f), 0, gunData.magazine));
		totalShell += this.data.firePosition.Length; 
		if (totalShell > gunData.magazine)
			totalShell = gunData.magazine + this.data.firePosition.Length;

		this.data.bulletPool = new Wars_BulletsControl[totalShell];

		for (int i = 0; i < this.data.bulletPool.Length; i++) {
			// Each bullet is spawned at this gun's position and rotation, hidden, and parented
			// under mother.
			this.data.bulletPool [i] = (Instantiate (Resources.Load (gunData.bulletModel, typeof(GameObject)), transform.position, transform.rotation) as GameObject).GetComponent<Wars_BulletsControl> ();
			this.data.bulletPool [i].gameObject.SetActive (false);
			this.data.bulletPool [i].transform.parent = mother;
		}

		if (GetComponent<Wars_NavalGun>() != null)
		{
			gunObject = GetComponent<Wars_NavalGun>();
			gunObject.InitializeGun();
		}

		init = true;
	}

	/// <summary>
	/// Returns the first inactive bullet in the pool, or null if every bullet is active. The bullet
	/// is not activated here, so the same one comes back until the caller activates it. Before
	/// InitialLocalGun runs, bulletPool is null and this call throws.
	/// </summary>
	public Wars_BulletsControl RequestBullet ()
	{
		for (int i = 0; i < data.bulletPool.Length; i++) {
			if (!data.bulletPool [i].gameObject.activeSelf)
				return data.bulletPool [i];
		}
		return null;
	}

	[System.Serializable]
	public class GunData
	{
		public Transform[] firePosition;

		public Transform[] gunBarrel;
		public Transform[] gunRecoiler;
		public ParticleSystem[] gunFire;
		public AudioSource[] fireSound;
		public Transform gunEar;
		public MeshRenderer[] bulletObject;

		/// <summary>
		/// Filled by InitialLocalGun.
		/// </summary>
		[HideInInspector]
		public Wars_BulletsControl[] bulletPool;
	}
}
