/*
 * Builds a self-contained test battle: it picks a random nation and match, spawns the player ship
 * and one opponent per `otherShip` entry, fits armor and guns, gives each opponent an AI, and
 * finally hands everything to the player controls. Ship, gun, bullet and hit-particle data are
 * loaded lazily into caches indexed like the `path` lists, so each index is loaded once and then
 * shared. `CreatePlayerWarship` assembles a ship from transform, hitbox and model prefabs,
 * `DeployElements` sets armor and displacement and mounts guns through `CreateGunsSet`, and
 * `Start` then replaces the placeholder armor values. Each frame `Update` queues `ThreadUpdate` on
 * the thread pool, gated by `canUseThread` so only one run is pending at a time. `OnValidate`
 * keeps inspector input within the shapes that `DeployElements` reads.
 */
using UnityEngine;
using System.Threading;

public class Wars_TestShip : MonoBehaviour {
	public Wars_ShipControls playerControl;

	public Material[] sprayColors;
	public AudioSource[] bgms;

	/// <summary>
	/// When true, `DeployElements` takes armor and guns from the ship data's first `shipData` entry
	/// and ignores the inspector's belt, deck and guns.
	/// </summary>
	public bool useDefaultData = false;

	[System.Serializable]
	public class TestShipData {
		public int shipClass;

		public int[] belt;
		public int[] deck;

		public TestGunData[] guns;
	}

	[System.Serializable] 
	public class TestGunData {
		public int gunType;
		public int sets;
	}

	public TestShipData playerShip;
	public TestShipData[] otherShip;

	public Wars_ResourcePath path;
	public Wars_ShipLocalValue playerObject = null;
	public System.Collections.Generic.List<Wars_ShipLocalValue> otherObject;

	/// <summary>
	/// Receives the player ship first and then each opponent in `otherShip` order; `ThreadUpdate`
	/// walks this list.
	/// </summary>
	public System.Collections.Generic.List<Wars_ShipLocalValue> playerObj;

	/// <summary>
	/// `Start` sizes these caches to the matching `path` list lengths; an entry stays null until
	/// its index is first loaded.
	/// </summary>
	public Wars_ObjectData[] shipData;
	public Wars_GlobalGunData[] gunData;
	public Wars_BulletData[] bulletData;

	/// <summary>
	/// Indexed by a bullet's `hitParticlesID` entries: one instance per index is created under this
	/// transform and shared by every bullet that uses that index.
	/// </summary>
	public Wars_HitParticles[] bulletSpray;
	public Wars_HitParticles[] bulletMetals;
	public Wars_HitParticles[] bulletGround;

	/// <summary>
	/// Half-width of the random spawn square; with 30, each ship's x and z fall within origin ±30.
	/// </summary>
	public float dis = 30;

	public int ailevel;
	public int condition;

	private Wars_MissionData missionData;
	private Wars_LanguageData dialogue;
	private Transform sea;

	/// <summary>
	/// Runs when inspector values change. A belt or deck array that is null or not exactly three
	/// long is replaced by a new zero-filled array, so a belt of {5, 7} becomes {0, 0, 0}; negative
	/// gun types and slots are raised to 0.
	/// </summary>
	void OnValidate () {
		if(playerShip.belt == null) {
			playerShip.belt = new int[3];
		}
		if(playerShip.deck == null) {
			playerShip.deck = new int[3];
		}
		if(playerShip.belt.Length != 3) {
			playerShip.belt = new int[3];
		}
		if(playerShip.deck.Length != 3) {
			playerShip.deck = new int[3];
		}
		for(int i = 0; i < playerShip.guns.Length; i++) {
			if(playerShip.guns[i].gunType < 0) {
				playerShip.guns[i].gunType = 0;
			}
			if(playerShip.guns[i].sets < 0) {
				playerShip.guns[i].sets = 0;
			}
		}

		// The same rules are applied to each opponent's data.
		for(int j = 0; j < otherShip.Length; j++) {
			if(otherShip[j].belt == null) {
				otherShip[j].belt = new int[3];
			}
			if(otherShip[j].deck == null) {
				otherShip[j].deck = new int[3];
			}
			if(otherShip[j].belt.Length != 3) {
				otherShip[j].belt = new int[3];
			}
			if(otherShip[j].deck.Length != 3) {
				otherShip[j].deck = new int[3];
			}
			for(int i = 0; i < otherShip[j].guns.Length; i++) {
				if(otherShip[j].guns[i].gunType < 0) {
					otherShip[j].guns[i].gunType = 0;
				}
				if(otherShip[j].guns[i].sets < 0) {
					otherShip[j].guns[i].sets = 0;
				}
			}
		}

	}

	// Use this for initialization
	void Start () {
		// `Start` needs an object tagged DataPath; its lists supply every resource name used
		// below.
		path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		if(GameObject.FindWithTag("Dialogue") != null) {
			dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		}

		//Load model setting
		missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");

		// Integer `Random.Range` excludes the upper bound, giving 0..Length-1. One random index
		// serves as both mission and match, and `CreatePlayerWarship` reads `dialogue.mission` to
		// place ships, so these assignments must come before any spawning.
		int randomNation = Random.Range(0, missionData.nationMission.Length);
		int randomMission = Random.Range(0, missionData.multiPlayMatch.Length);

		dialogue.nation = randomNation;
		dialogue.mission = randomMission;
		dialogue.match = randomMission;
		dialogue.condition = condition; 

		// The caches are sized here, before any create call indexes them.
		shipData = new Wars_ObjectData[path.shipData.Length];
		gunData = new Wars_GlobalGunData[path.gunData.Length];
		bulletData = new Wars_BulletData[path.bulletData.Length];

		bulletSpray = new Wars_HitParticles[path.sprayData.Length];
		bulletMetals = new Wars_HitParticles[path.hitMetalData.Length];
		bulletGround = new Wars_HitParticles[path.hitGroundData.Length];

		if(playerShip.shipClass >= shipData.Length) {
			playerShip.shipClass = 0;
		}
		// Loads the class's data prefab from "Data/" plus the game-mode string plus the path
		// entry, then stamps its display name from `dialogue.shipName` at the same index.
		if(shipData[playerShip.shipClass] == null) {
			shipData[playerShip.shipClass] = (Resources.Load("Data/" + Wars_Values.GetGameModeString() + path.shipData[playerShip.shipClass], typeof(GameObject)) as GameObject).GetComponent<Wars_ObjectData>();
			shipData[playerShip.shipClass].objectName = dialogue.shipName[playerShip.shipClass];
			shipData[playerShip.shipClass].objectNum = playerShip.shipClass;
		}

		// A camo value of 0 selects the base model and k selects `camoPath[k-1]`; with two camo
		// paths the draw is 0, 1 or 2. Team 0 is the player.
		playerObject = CreatePlayerWarship(playerShip.shipClass, 0, true, Random.Range(0, shipData[playerShip.shipClass].camoPath.Length + 1)).GetComponent<Wars_ShipLocalValue>();
		DeployElements(playerObject, playerShip);
		// Mass is set only after `DeployElements`, because that method accumulates displacement
		// from armor and guns.
		playerObject.GetComponent<Rigidbody>().mass = playerObject.displacement;

		playerObject.hp = playerObject.shipData.maxHp;

		// Replaces the placeholder 1s written by `DeployElements`; for example, a deck armor of 5
		// gives 300. Both belt sides get the same value.
		playerObject.deck[0] = playerObject.deckArmor[0] * 60;
		playerObject.deck[1] = playerObject.deckArmor[1] * 60;
		playerObject.deck[2] = playerObject.deckArmor[2] * 60;

		playerObject.beltLeft[0] = playerObject.beltArmor[0] * 60;
		playerObject.beltLeft[1] = playerObject.beltArmor[1] * 60;
		playerObject.beltLeft[2] = playerObject.beltArmor[2] * 60;

		playerObject.beltRight[0] = playerObject.beltArmor[0] * 60;
		playerObject.beltRight[1] = playerObject.beltArmor[1] * 60;
		playerObject.beltRight[2] = playerObject.beltArmor[2] * 60;


		playerObj.Add(playerObject);

		// A fresh list, so index i here matches `otherShip[i]` in the loop.
		otherObject = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);

		playerObject.isPlayer = true;
		// The second argument is the inverse of `dialogue.multi`, which is read here, before it is
		// set to true after the loop.
		playerObject.GetComponent<Wars_ShipManager>().SetShipEnable(true, !dialogue.multi);

		for(int i = 0; i < otherShip.Length; i++) {
			if(otherShip[i].shipClass >= shipData.Length) {
				otherShip[i].shipClass = 0;
			}
			if(shipData[otherShip[i].shipClass] == null) {
				shipData[otherShip[i].shipClass] = (Resources.Load("Data/" + Wars_Values.GetGameModeString() + path.shipData[otherShip[i].shipClass], typeof(GameObject)) as GameObject).GetComponent<Wars_ObjectData>();
				shipData[otherShip[i].shipClass].objectName = dialogue.shipName[otherShip[i].shipClass];
				shipData[otherShip[i].shipClass].objectNum = otherShip[i].shipClass;
			}
			otherObject.Add(CreatePlayerWarship(otherShip[i].shipClass, 1, false, Random.Range(0, shipData[otherShip[i].shipClass].camoPath.Length + 1)).GetComponent<Wars_ShipLocalValue>());
			DeployElements(otherObject[i], otherShip[i]);
			// Same armor derivation as the player's; the chained assignment gives the left and
			// right belts equal values.
			for(int k = 0; k < 3; k++) {
				otherObject[i].deck[k] = otherObject[i].deckArmor[k] * 60;
				otherObject[i].beltLeft[k] = otherObject[i].beltRight[k] = otherObject[i].beltArmor[k] * 60;
			}
			otherObject[i].GetComponent<Wars_ShipManager>().SetShipEnable(true, !dialogue.multi);
			
			// Each opponent is registered with the player's controls.
			playerControl.ControlAddShip(otherObject[i]);

			otherObject[i].GetComponent<Rigidbody>().mass = otherObject[i].displacement;

			// The AI lives on a child at the ship's origin. It is given a target list holding only
			// the player ship, plus the match origin shifted by 1000 on both axes.
			GameObject go = new GameObject("AIObject");
			go.transform.parent = otherObject[i].transform;
			go.transform.localPosition = Vector3.zero;

			Wars_AIObject ai = go.AddComponent<Wars_AIObject>();

			System.Collections.Generic.List<Wars_ShipLocalValue> playerList = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);
			playerList.Add(playerObject);

			ai.aiLevel = ailevel;
			ai.Initialize(otherObject[i], playerList, missionData.multiPlayMatch[randomMission].origin[0] + 1000.0f, missionData.multiPlayMatch[randomMission].origin[1] + 1000.0f, dialogue);
			playerObj.Add(otherObject[i]);
		}

		// Set only after every `SetShipEnable` call has read the earlier value.
		dialogue.multi = true;

		// Passes 300 random values, indexed 0 to 299, to the controls before they are initialized.
		for(int i = 0; i < 300; i++) {
			playerControl.ReceiveRandomTable(i, Random.value);
		}
		playerControl.Initialize(playerObject.shipData, playerObject, missionData, sea, 1000, false);
	}

	// Update is called once per frame
	private bool canUseThread = true;
	private Thread warsThread;
	/// <summary>
	/// The flag is cleared on the main thread before queuing and set back at the end of
	/// `ThreadUpdate`, so a new run is queued only after the previous one finishes. Pressing J acts
	/// on the first opponent, so this needs at least one `otherShip` entry.
	/// </summary>
	void Update () {
		if(canUseThread) {
			canUseThread = false;
			ThreadPool.QueueUserWorkItem(delegate { ThreadUpdate(); });
		}
		
		if(Input.GetKeyDown(KeyCode.J)) {
			otherObject[0].PlayerShipSmoking();
		}
	}

	public int mainThreadRun;
	public int otherThreadRun;
	/// <summary>
	/// Runs on a thread-pool thread. For every ship and gun slot that is assigned and whose mounted
	/// gun is initialized, it rotates the turret; only guns on the player's ship also compute
	/// `LandPoint`. Exceptions are caught per gun and logged, so one failing gun does not skip the
	/// rest.
	/// </summary>
	void ThreadUpdate() {
		for(int i = 0; i < playerObj.Count; i++) {
			for(int j = 0; j < playerObj[i].gunMounted.Length; j++) {
				try {
					if(playerObj[i].gunAssinged[j] && playerObj[i].gunMounted[j].init) {
						playerObj[i].gunMounted[j].gunObject.TurretRotation();
						if(playerObj[i].gunMounted[j].gunObject.shipValue.isPlayer) {
							playerObj[i].gunMounted[j].gunObject.LandPoint();
						}
					}
				} catch(System.Exception e) {
					Debug.Log(e.ToString());
				}
			}
		}
		// Reaching this line lets `Update` queue the next run; if it is never reached, no further
		// runs are queued.
		canUseThread = true;
	}

	/// <summary>
	/// Spawns the sea and light prefab for condition `conNum` at (`originX`, 0, `originZ`). It then
	/// detaches that prefab's children so they keep their world placement without following `sea`.
	/// </summary>
	void SetStageCondition(int conNum, int mObject, float originX, float originZ) {
		sea = (Instantiate(Resources.Load<GameObject>(missionData.conditions[conNum].seaLight), Vector3.zero, Quaternion.identity) as GameObject).transform;
		sea.position = new Vector3(originX, 0, originZ);
		sea.DetachChildren();

		// Fog, ambient light and skybox are global render settings, so they affect the whole
		// scene.
		RenderSettings.fogColor = missionData.conditions[conNum].fogColor;
		RenderSettings.fogStartDistance = missionData.conditions[conNum].nearFog;
		RenderSettings.fogEndDistance = missionData.conditions[conNum].farFog;
		RenderSettings.ambientLight = missionData.conditions[conNum].areaColor;

		for(int i = 0; i < sprayColors.Length; i++) {
			// Changes the shared materials themselves, so every renderer that uses a spray
			// material picks up the condition's tint.
			sprayColors[i].SetColor("_TintColor", missionData.conditions[conNum].sprayColor);
		}
		RenderSettings.skybox = Resources.Load<Material>(missionData.conditions[conNum].skyBoxUse);

		// The map object prefab is instantiated at the position stored in the prefab.
		Instantiate(Resources.Load<GameObject>(missionData.mapObjects[mObject]));
	}

	/// <summary>
	/// Fills in armor, displacement and guns. Displacement is added onto its current value with +=,
	/// from `minDisplace` plus each armor value times its per-unit weight. For example,
	/// `minDisplace` 10000, deck {10, 10, 10} at weight 2 and belt {20, 20, 20} at weight 3 give
	/// 10000 + 60 + 180 = 10240 before guns.
	/// </summary>
	void DeployElements(Wars_ShipLocalValue pObject, TestShipData ship) {
		int setLength = useDefaultData ? pObject.shipData.shipData[0].defaultGunMounted.Length : ship.guns.Length;

		pObject.hp = pObject.shipData.maxHp;
		pObject.beltArmor[0] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[0] : ship.belt[0];
		pObject.beltArmor[1] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[1] : ship.belt[1];
		pObject.beltArmor[2] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[2] : ship.belt[2];
		pObject.deckArmor[0] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[0] : ship.deck[0];
		pObject.deckArmor[1] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[1] : ship.deck[1];
		pObject.deckArmor[2] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[2] : ship.deck[2];

		pObject.displacement += pObject.shipData.shipData[0].minDisplace;
		
		pObject.displacement += pObject.deckArmor[0] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[1] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[2] * pObject.shipData.shipData[0].armorWeightDeck;

		pObject.displacement += pObject.beltArmor[0] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[1] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[2] * pObject.shipData.shipData[0].armorWeightBelt;

		// Placeholder armor state; `Start` overwrites these with armor × 60 afterwards.
		pObject.beltLeft[0] = pObject.beltLeft[1] = pObject.beltLeft[2] = 1;
		pObject.beltRight[0] = pObject.beltRight[1] = pObject.beltRight[2] = 1;
		pObject.deck[0] = pObject.deck[1] = pObject.deck[2] = 1;

		// On the default path, entry i is mounted in slot i only when its gun id lies in
		// 0..`gunData.Length`-1, and other entries are skipped (`mountIndex` stays -1). On the
		// custom path every gun is created, and its slot falls back to 0 as in `CreateGunsSet`.
		for(int i = 0; i < setLength; i++) {
			int mountIndex = -1;
			if(useDefaultData) {
				if(pObject.shipData.shipData[0].defaultGunMounted[i] >= 0 && pObject.shipData.shipData[0].defaultGunMounted[i] < gunData.Length) {
					CreateGunsSet(pObject.shipData.shipData[0].defaultGunMounted[i], i, pObject.gameObject);				
					mountIndex = i;
				}
			} else {
				CreateGunsSet(ship.guns[i].gunType, ship.guns[i].sets, pObject.gameObject);
				mountIndex = ship.guns[i].sets < pObject.gunMounted.Length ? ship.guns[i].sets : 0;
			}
			
			if(mountIndex != -1) {
				// Adds the gun's weight plus ammunition weight for both bullet types as bullets /
				// bind × `weightPerBind`. For example, 120 bullets with a bind of 4 and
				// `weightPerBind` 2 add 60. It reads the `bullets` values that `CreateGunsSet` has
				// just written.
				pObject.displacement += pObject.gunMounted[mountIndex].gunData.weight + (pObject.gunMounted[mountIndex].bullets[0] / pObject.gunMounted[mountIndex].gunData.bind * pObject.gunMounted[mountIndex].gunData.weightPerBind) + (pObject.gunMounted[mountIndex].bullets[1] / pObject.gunMounted[mountIndex].gunData.bind * pObject.gunMounted[mountIndex].gunData.weightPerBind);
				pObject.gunMounted[mountIndex].GetComponent<Wars_NavalGun>().ApplyDataToGun(pObject, mountIndex);
				pObject.gunMounted[mountIndex].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
			}
		}
	}

	GameObject CreatePlayerWarship(int ship, int team, bool isPlayer, int camo) {
		if(ship >= shipData.Length) {
			ship = 0;
		}

		if(shipData[ship] == null) {
			shipData[ship] = (Resources.Load("Data/" + Wars_Values.GetGameModeString() + path.shipData[ship], typeof(GameObject)) as GameObject).GetComponent<Wars_ObjectData>();
			shipData[ship].objectName = dialogue.shipName[ship];
			shipData[ship].objectNum = ship;
		}

		GameObject warship = new GameObject(shipData[ship].objectName);
		// Freezing the Y position and the X and Z rotation leaves only horizontal movement and
		// turning about the vertical axis.
		warship.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        float drag = 5.0f;
        warship.GetComponent<Rigidbody>().drag = warship.GetComponent<Rigidbody>().angularDrag = drag;
		warship.AddComponent<Wars_ShipLocalValue>();
		warship.AddComponent<Wars_ShipManager>();
		
		Wars_ShipLocalValue wObject = warship.GetComponent<Wars_ShipLocalValue>();
		Wars_ShipManager wManager = warship.GetComponent<Wars_ShipManager>();
		// Local values are applied before the transform prefab configures the root and the manager
		// is initialized against it.
		wObject.ApplyLocalValue(shipData[ship], 0, team, transform);

		warship = Object.Instantiate(Resources.Load("Objects/Transform/"+shipData[ship].transPath, typeof(GameObject))) as GameObject;
		warship.GetComponent<Wars_ApplyData>().ApplyDataToObject(wObject.transform);
		wManager.InitializeShip(wObject, wObject.GetComponent<Rigidbody>());
		
		warship = Object.Instantiate(Resources.Load("Objects/HitBox/"+shipData[ship].hitboxPath, typeof(GameObject))) as GameObject;
		// On the player's ship the hitbox collider is disabled, while it is still stored as
		// `clickBox`.
		if(isPlayer) {
			warship.GetComponent<Collider>().enabled = false;
		}
		wObject.clickBox = warship.GetComponent<Collider>();
		warship.transform.parent = wObject.transform;
		warship.transform.localPosition = warship.transform.localEulerAngles = Vector3.zero;
		warship.transform.localScale = Vector3.one;
		
		if(camo == 0) {
			warship = Object.Instantiate(Resources.Load("Objects/Model/"+shipData[ship].objectPath, typeof(GameObject))) as GameObject;
		} else {
			warship = Object.Instantiate(Resources.Load("Objects/Model/"+shipData[ship].camoPath[camo - 1], typeof(GameObject))) as GameObject;
		}
		warship.transform.parent = wObject.transform;
		warship.transform.localPosition = warship.transform.localEulerAngles = Vector3.zero;
		warship.transform.localScale = Vector3.one;
		
		// The steam count comes from the model's `Wars_ApplyData`. Each placeholder transform is
		// replaced by a particle prefab chosen through `steamUse[i]`, placed at the placeholder's
		// local pose, and the placeholder is then destroyed.
		wObject.shipSteam = new Wars_ShipParticles[warship.GetComponent<Wars_ApplyData>().shipSteam.Length];
		for(int i = 0; i < wObject.shipSteam.Length; i++) {
			wObject.shipSteam[i] = (Instantiate(Resources.Load<GameObject>(path.shipSteam[shipData[ship].shipData[0].steamUse[i]])) as GameObject).GetComponent<Wars_ShipParticles>();
			wObject.shipSteam[i].transform.parent = warship.GetComponent<Wars_ApplyData>().shipSteam[i].parent;
			wObject.shipSteam[i].transform.localPosition = warship.GetComponent<Wars_ApplyData>().shipSteam[i].localPosition;
			wObject.shipSteam[i].transform.localEulerAngles = warship.GetComponent<Wars_ApplyData>().shipSteam[i].localEulerAngles;
			Object.Destroy(warship.GetComponent<Wars_ApplyData>().shipSteam[i].gameObject);
		}
		
		if(warship.GetComponent<Wars_ApplyData>() != null) {
			warship.GetComponent<Wars_ApplyData>().ApplyObjects(wObject.transform);
		}
		
		// The ship is placed at y = 0, at the current mission's origin plus a random offset in
		// ±`dis` on x and z.
		wObject.transform.position = new Vector3(missionData.multiPlayMatch[dialogue.mission].origin[0] + Random.Range(dis * -1.0f, dis), 0, missionData.multiPlayMatch[dialogue.mission].origin[1] + Random.Range(dis * -1.0f, dis));

		return wObject.gameObject;
	}

	/// <summary>
	/// Loads gun type `gun` once, along with its used bullets and their three hit-particle kinds
	/// (spray, metal, ground), each cached by index. It then builds one gun instance with fire
	/// particles and sounds and mounts it in slot `sets` of `ship`.
	/// </summary>
	void CreateGunsSet(int gun, int sets, GameObject ship) {
		if(gun >= gunData.Length) {
			gun = 0;
		}

		if(gunData[gun] == null) {
			gunData[gun] = (Resources.Load(path.gunData[gun], typeof(GameObject)) as GameObject).GetComponent<Wars_GlobalGunData>();
			// These values are written onto the cached prefab component, so every gun of this type
			// shares them.
			gunData[gun].gunID = gun;
			for(int i = 0; i < gunData[gun].bulletDataID.Length; i++) {
				if(gunData[gun].bulletUsed[i]) {
					if(bulletData[gunData[gun].bulletDataID[i]] == null) {
						bulletData[gunData[gun].bulletDataID[i]] = (Resources.Load(path.bulletData[gunData[gun].bulletDataID[i]], typeof(GameObject)) as GameObject).GetComponent<Wars_BulletData>();

						if(bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] == null) {
							GameObject gObj = (GameObject)Object.Instantiate(Resources.Load(path.sprayData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]], typeof(GameObject)));
							gObj.transform.parent = this.transform;
							bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] = gObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[0] = bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]];

						if(bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] == null) {
							GameObject gObj = (GameObject)Object.Instantiate(Resources.Load(path.hitMetalData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]], typeof(GameObject)));
							gObj.transform.parent = this.transform;
							bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] = gObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[1] = bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]];

						if(bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] == null) {
							GameObject gObj = (GameObject)Object.Instantiate(Resources.Load(path.hitGroundData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]], typeof(GameObject)));
							gObj.transform.parent = this.transform;
							bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] = gObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[2] = bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]];
					}
					gunData[gun].bulletData[i] = bulletData[gunData[gun].bulletDataID[i]];
				}
			}
		}

		//Load gun mesh
		GameObject lGun = Object.Instantiate(Resources.Load(gunData[gun].objectPath, typeof(GameObject))) as GameObject;
		lGun.name = gunData[gun].gunName;
		
		Wars_LocalGunData gunValue = lGun.AddComponent<Wars_LocalGunData>();
		
		//Apply gun data
		lGun.GetComponent<Wars_ApplyData>().ApplyGunData(gunValue.transform);
		
		//Add Component
		gunValue.gameObject.AddComponent<Wars_NavalGun>();
		
		// One fire particle and one sound slot are created per fire position.
		gunValue.data.gunFire = new ParticleSystem[gunValue.data.firePosition.Length];
		gunValue.data.fireSound = new AudioSource[gunValue.data.firePosition.Length];
		GameObject oldFirePosition;
		int soundPos = 0;
		
		//Add Fire Particles
		for(soundPos = 0; soundPos < gunValue.data.firePosition.Length; soundPos++) {
			// A fire particle is made only when `particleUse` is within `path.gunFire`; otherwise
			// that slot stays null. Particles are parented to this object at its origin.
			if(gunData[gun].particleUse >= 0 && gunData[gun].particleUse < path.gunFire.Length) {
				gunValue.data.gunFire[soundPos] = (Instantiate(Resources.Load<GameObject>(path.gunFire[gunData[gun].particleUse])) as GameObject).GetComponent<ParticleSystem>();
				gunValue.data.gunFire[soundPos].transform.parent = this.transform;
				gunValue.data.gunFire[soundPos].transform.localPosition = Vector3.zero;
				gunValue.data.gunFire[soundPos].transform.localEulerAngles = Vector3.zero;
			}
			
			gunValue.data.fireSound[soundPos] = (Instantiate(Resources.Load<GameObject>(path.soundEffect[gunData[gun].soundUse])) as GameObject).GetComponent<AudioSource>();
			gunValue.data.fireSound[soundPos].transform.parent = gunValue.data.firePosition[soundPos].parent;
			gunValue.data.fireSound[soundPos].transform.localPosition = gunValue.data.firePosition[soundPos].localPosition;
			gunValue.data.fireSound[soundPos].transform.localEulerAngles = gunValue.data.firePosition[soundPos].localEulerAngles;
			
			// The sound object takes over the placeholder's pose and becomes the fire position,
			// and the old placeholder is destroyed.
			oldFirePosition = gunValue.data.firePosition[soundPos].gameObject;
			gunValue.data.firePosition[soundPos] = gunValue.data.fireSound[soundPos].transform;
			Destroy(oldFirePosition);
		}
		gunValue.InitialLocalGun(gunData[gun], this.transform);
		
		Wars_ShipLocalValue sObj = ship.GetComponent<Wars_ShipLocalValue>();
		
		// An out-of-range slot falls back to 0, the same fallback `DeployElements` uses for its
		// weight lookup.
		if(sets >= sObj.gunMounted.Length) {
			sets = 0;
		}
		// The gun's ear part is removed when the ship's slot is marked as having no ear.
		if(gunValue.data.gunEar != null) {
			if(!sObj.shipData.gunSets[sets].hasEar) {
				Destroy(gunValue.data.gunEar.gameObject);
			}
		}
		sObj.ApplyGunToObject(gunValue, sets);
		
		// Stored as a count of single rounds: a default count of 30 with a bind of 4 gives 120,
		// which `DeployElements` divides back by bind.
		gunValue.bullets[0] = (gunData[gun].defaultBulletCount[0] * gunData[gun].bind);
		gunValue.bullets[1] = (gunData[gun].defaultBulletCount[1] * gunData[gun].bind);
		gunValue.bulletType[0] = gunData[gun].defaultBulletType[0];
		gunValue.bulletType[1] = gunData[gun].defaultBulletType[1];
		
		// The gun sits at the slot's mount point, turned about Y by the slot's default angle.
		gunValue.transform.parent = sObj.gunPos[sets];
		gunValue.transform.localPosition = Vector3.zero;
		gunValue.transform.localEulerAngles = new Vector3(0, sObj.shipData.gunSets[sets].defaultAngle, 0);
	}
}
