/*
 * Builds a test battle in which a player warship and extra ships are assembled from resource data,
 * armed, given AI and handed to a ship controller, and then keeps their turrets turning and a sea
 * surface moving. Start picks a mission and stage condition, sizes the lazily filled data caches,
 * creates each ship through CreatePlayerWarship, and fits armor and guns through DeployElements,
 * which calls CreateGunsSet per gun. Update shows frames per second, queues ThreadUpdate on a
 * thread-pool worker only when the previous run has finished, and in gameMode 1 pushes wave values
 * into shared statics and the sea material. The caches are sized in Start, so the creation methods
 * need Start to have run first.
 */
using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Test-scene driver; the inspector fields below choose ships, loadouts, AI level, stage condition,
/// mission and wave settings.
/// </summary>
public class Wars_TestShipsGuns : MonoBehaviour
{
	public Wars_ShipControls playerControl;
	public Material[] sprayColors;
	public AudioSource[] bgms;
	public bool useDefaultData;
	/// <summary>
	/// Loadout for the player's ship; belt and deck are kept at three entries by OnValidate.
	/// </summary>
	public Wars_TestShipsGuns.TestShipData playerShip;
	/// <summary>
	/// One loadout per extra ship; Start indexes otherObject by the same j, so each creation must
	/// add exactly one entry.
	/// </summary>
	public Wars_TestShipsGuns.TestShipData[] otherShip;
	public Wars_ResourcePath path;
	public Wars_ShipLocalValue playerObject;
	/// <summary>
	/// Extra ships created in Start; any inspector contents are replaced by a new empty list.
	/// </summary>
	public System.Collections.Generic.List<Wars_ShipLocalValue> otherObject;
	/// <summary>
	/// Every ship whose guns ThreadUpdate turns: the player first, then each extra ship in creation
	/// order.
	/// </summary>
	public System.Collections.Generic.List<Wars_ShipLocalValue> playerObj;
	/// <summary>
	/// Caches indexed like the matching lists on path; a null entry means not loaded yet, and the
	/// first use loads it.
	/// </summary>
	public Wars_ObjectData[] shipData;
	public Wars_GlobalGunData[] gunData;
	public Wars_BulletData[] bulletData;
	public Wars_HitParticles[] bulletSpray;
	public Wars_HitParticles[] bulletMetals;
	public Wars_HitParticles[] bulletGround;
	/// <summary>
	/// Loaded from Resources in Start; supplies conditions, map objects and match origins.
	/// </summary>
	private Wars_MissionData missionData;
	private Wars_LanguageData dialogue;
	public Transform sea;
	public Renderer seaRenderer;
	public GUIText testText;
	private Thread warsThread;
	public int mainThreadRun;
	public int otherThreadRun;
	public bool testAllShips;
	public int from;
	public int to = 30;
	public int ailevel;
	public int condition;
	public int gameMode;
	public int mission;
	public float speed = 1f;
	public float waveScaleX = 0.5f;
	public float waveScaleZ = 0.5f;
	public float waveAmplitude = 0.5f;
	public float waveHeight;
	/// <summary>
	/// Half-width of the random spawn offset around the match origin on x and z; 30 gives offsets
	/// in [-30, 30].
	/// </summary>
	public float dis = 30f;
	/// <summary>
	/// True when no ThreadUpdate is queued or running; Update clears it before queuing and
	/// ThreadUpdate sets it back at its end.
	/// </summary>
	private bool canUseThread = true;
	private float fpsTimer;
	private int fps;
	private int frame;
	/// <summary>
	/// Shared by every instance and flipped on each Start, so successive Starts alternate between
	/// keeping the chosen mission and forcing mission 1.
	/// </summary>
	private static int startToggle;

	/// <summary>
	/// Editor check: replaces any null or wrong-length belt or deck with a new three-zero array
	/// (earlier values are lost) and raises negative gun types and mount indices to 0, since
	/// DeployElements reads indices 0 to 2 and CreateGunsSet uses these values as array indices.
	/// </summary>
	private void OnValidate()
	{
		if (this.playerShip.belt == null)
		{
			this.playerShip.belt = new int[3];
		}
		if (this.playerShip.deck == null)
		{
			this.playerShip.deck = new int[3];
		}
		if (this.playerShip.belt.Length != 3)
		{
			this.playerShip.belt = new int[3];
		}
		if (this.playerShip.deck.Length != 3)
		{
			this.playerShip.deck = new int[3];
		}
		for (int i = 0; i < this.playerShip.guns.Length; i++)
		{
			if (this.playerShip.guns[i].gunType < 0)
			{
				this.playerShip.guns[i].gunType = 0;
			}
			if (this.playerShip.guns[i].sets < 0)
			{
				this.playerShip.guns[i].sets = 0;
			}
		}
		for (int i = 0; i < this.otherShip.Length; i++)
		{
			if (this.otherShip[i].belt == null)
			{
				this.otherShip[i].belt = new int[3];
			}
			if (this.otherShip[i].deck == null)
			{
				this.otherShip[i].deck = new int[3];
			}
			if (this.otherShip[i].belt.Length != 3)
			{
				this.otherShip[i].belt = new int[3];
			}
			if (this.otherShip[i].deck.Length != 3)
			{
				this.otherShip[i].deck = new int[3];
			}
			for (int j = 0; j < this.otherShip[i].guns.Length; j++)
			{
				if (this.otherShip[i].guns[j].gunType < 0)
				{
					this.otherShip[i].guns[j].gunType = 0;
				}
				if (this.otherShip[i].guns[j].sets < 0)
				{
					this.otherShip[i].guns[j].sets = 0;
				}
			}
		}
	}

	/// <summary>
	/// Order matters: the mission is settled and written to dialogue before ships are created,
	/// because CreatePlayerWarship reads dialogue.mission for the spawn origin.
	/// </summary>
	private void Start()
	{
		Wars_Values.gameMode = this.gameMode;
		// Needs an object tagged DataPath; FindWithTag returns null when none exists, and
		// GetComponent on it then throws.
		this.path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		// dialogue stays null when no object carries the Dialogue tag.
		if (GameObject.FindWithTag("Dialogue") != null)
		{
			this.dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		}
		this.missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");
		// Integer Random.Range excludes the maximum, so this is a valid index into nationMission.
		int randomNation = UnityEngine.Random.Range(0, this.missionData.nationMission.Length);
		// -1 asks for a random match index.
		if (this.mission == -1)
		{
			this.mission = UnityEngine.Random.Range(0, this.missionData.multiPlayMatch.Length);
		}
		// First Start keeps the mission, the next forces mission 1, and so on alternately.
		if (Wars_TestShipsGuns.startToggle == 0)
		{
			Wars_TestShipsGuns.startToggle = 1;
		}
		else
		{
			Wars_TestShipsGuns.startToggle = 0;
			this.mission = 1;
		}
		// A non-empty player name wins over both choices above and forces mission 0.
		if (!this.dialogue.playerName.Equals(string.Empty))
		{
			this.mission = 0;
		}
		this.dialogue.nation = randomNation;
		this.dialogue.mission = this.mission;
		// match and mission both receive the same index.
		this.dialogue.match = this.mission;
		this.dialogue.condition = this.condition;
		// With an empty name the full stage is built from the chosen condition; otherwise only
		// condition 0's fog, ambient light and spray tint are applied and the inspector sea and
		// seaRenderer are kept.
		if (this.dialogue.playerName.Equals(string.Empty))
		{
			this.SetStageCondition(this.dialogue.condition, this.missionData.multiPlayMatch[this.mission].mapUse, this.missionData.multiPlayMatch[this.mission].origin[0], this.missionData.multiPlayMatch[this.mission].origin[1]);
		}
		else
		{
			RenderSettings.fogColor = this.missionData.conditions[0].fogColor;
			RenderSettings.fogStartDistance = this.missionData.conditions[0].nearFog;
			RenderSettings.fogEndDistance = this.missionData.conditions[0].farFog;
			RenderSettings.ambientLight = this.missionData.conditions[0].areaColor;
			for (int i = 0; i < this.sprayColors.Length; i++)
			{
				this.sprayColors[i].SetColor("_TintColor", this.missionData.conditions[0].sprayColor);
			}
		}
		// All entries start null and are filled on demand.
		this.shipData = new Wars_ObjectData[this.path.shipData.Length];
		this.gunData = new Wars_GlobalGunData[this.path.gunData.Length];
		this.bulletData = new Wars_BulletData[this.path.bulletData.Length];
		this.bulletSpray = new Wars_HitParticles[this.path.sprayData.Length];
		this.bulletMetals = new Wars_HitParticles[this.path.hitMetalData.Length];
		this.bulletGround = new Wars_HitParticles[this.path.hitGroundData.Length];
		if (!this.dialogue.playerName.Equals(string.Empty))
		{
			this.playerShip.shipClass = this.dialogue.shipToTest;
		}
		// A class past the end of the list falls back to 0.
		if (this.playerShip.shipClass >= this.shipData.Length)
		{
			this.playerShip.shipClass = 0;
		}
		// Loaded here so camoPath is known before choosing a camo; Range(0, Length + 1) yields 0
		// for the base model or k for camoPath[k - 1], e.g. two camos give 0, 1 or 2.
		if (this.shipData[this.playerShip.shipClass] == null)
		{
			this.shipData[this.playerShip.shipClass] = Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + this.path.shipData[this.playerShip.shipClass]);
			this.shipData[this.playerShip.shipClass].objectName = this.dialogue.shipName[this.playerShip.shipClass];
			this.shipData[this.playerShip.shipClass].objectNum = this.playerShip.shipClass;
		}
		this.playerObject = this.CreatePlayerWarship(this.playerShip.shipClass, 0, true, UnityEngine.Random.Range(0, this.shipData[this.playerShip.shipClass].camoPath.Length + 1)).GetComponent<Wars_ShipLocalValue>();
		this.DeployElements(this.playerObject, this.playerShip);
		// Mass follows the displacement that DeployElements accumulated.
		this.playerObject.GetComponent<Rigidbody>().mass = this.playerObject.displacement;
		this.playerObject.hp = this.playerObject.shipData.maxHp;
		// DeployElements set these to 1; they are now scaled by 60 from the armor values, e.g.
		// deck armor 5 gives 300.
		this.playerObject.deck[0] = this.playerObject.deckArmor[0] * 60;
		this.playerObject.deck[1] = this.playerObject.deckArmor[1] * 60;
		this.playerObject.deck[2] = this.playerObject.deckArmor[2] * 60;
		this.playerObject.beltLeft[0] = this.playerObject.beltArmor[0] * 60;
		this.playerObject.beltLeft[1] = this.playerObject.beltArmor[1] * 60;
		this.playerObject.beltLeft[2] = this.playerObject.beltArmor[2] * 60;
		this.playerObject.beltRight[0] = this.playerObject.beltArmor[0] * 60;
		this.playerObject.beltRight[1] = this.playerObject.beltArmor[1] * 60;
		this.playerObject.beltRight[2] = this.playerObject.beltArmor[2] * 60;
		this.playerObj.Add(this.playerObject);
		this.otherObject = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);
		this.playerObject.isPlayer = true;
		// The second argument is the opposite of dialogue.multi as it stands now, before it may be
		// set true below.
		this.playerObject.GetComponent<Wars_ShipManager>().SetShipEnable(true, !this.dialogue.multi);
		if (!this.dialogue.playerName.Equals(string.Empty))
		{
			// A named player starts at the world origin instead of the random spawn point.
			this.playerObject.transform.position = Vector3.zero;
		}
		for (int j = 0; j < this.otherShip.Length; j++)
		{
			if (this.otherShip[j].shipClass >= this.shipData.Length)
			{
				this.otherShip[j].shipClass = 0;
			}
			// Named-player branch: extra ships join team 0 with AI level -3 and a fixed spawn; the
			// other branch uses team 1 and the inspector AI level.
			if (!this.dialogue.playerName.Equals(string.Empty))
			{
				if (this.shipData[this.otherShip[j].shipClass] == null)
				{
					this.shipData[this.otherShip[j].shipClass] = (Resources.Load("Data/" + Wars_Values.GetGameModeString() + this.path.shipData[this.otherShip[j].shipClass], typeof(GameObject)) as GameObject).GetComponent<Wars_ObjectData>();
					this.shipData[this.otherShip[j].shipClass].objectName = this.dialogue.shipName[this.otherShip[j].shipClass];
					this.shipData[this.otherShip[j].shipClass].objectNum = this.otherShip[j].shipClass;
				}
				// A failed creation is logged by ship class and nothing is added for it.
				try
				{
					this.otherObject.Add(this.CreatePlayerWarship(this.otherShip[j].shipClass, 0, false, UnityEngine.Random.Range(0, this.shipData[this.otherShip[j].shipClass].camoPath.Length + 1)).GetComponent<Wars_ShipLocalValue>());
				}
				catch
				{
					Debug.Log(this.otherShip[j].shipClass);
				}
				this.DeployElements(this.otherObject[j], this.otherShip[j]);
				this.otherObject[j].GetComponent<Wars_ShipManager>().SetShipEnable(true, !this.dialogue.multi);
				this.playerControl.ControlAddShip(this.otherObject[j]);
				this.otherObject[j].GetComponent<Rigidbody>().mass = this.otherObject[j].displacement;
				// The AI lives on a child at the ship's origin and is given only the player as a
				// target, with the match origin plus 1000 on x and z.
				GameObject go = new GameObject("AIObject");
				go.transform.parent = this.otherObject[j].transform;
				go.transform.localPosition = Vector3.zero;
				Wars_AIObject ai = go.AddComponent<Wars_AIObject>();
				System.Collections.Generic.List<Wars_ShipLocalValue> playerList = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);
				playerList.Add(this.playerObject);
				ai.aiLevel = -3;
				ai.Initialize(this.otherObject[j], playerList, this.missionData.multiPlayMatch[this.mission].origin[0] + 1000f, this.missionData.multiPlayMatch[this.mission].origin[1] + 1000f, this.dialogue);
				this.playerObj.Add(this.otherObject[j]);
				// Overrides the random spawn with a fixed position and a yaw of -70 degrees.
				this.otherObject[j].transform.position = new Vector3(40f, 0f, 150f);
				this.otherObject[j].transform.eulerAngles = new Vector3(0f, -70f, 0f);
			}
			else
			{
				if (this.shipData[this.otherShip[j].shipClass] == null)
				{
					this.shipData[this.otherShip[j].shipClass] = (Resources.Load("Data/" + Wars_Values.GetGameModeString() + this.path.shipData[this.otherShip[j].shipClass], typeof(GameObject)) as GameObject).GetComponent<Wars_ObjectData>();
					this.shipData[this.otherShip[j].shipClass].objectName = this.dialogue.shipName[this.otherShip[j].shipClass];
					this.shipData[this.otherShip[j].shipClass].objectNum = this.otherShip[j].shipClass;
				}
				try
				{
					this.otherObject.Add(this.CreatePlayerWarship(this.otherShip[j].shipClass, 1, false, UnityEngine.Random.Range(0, this.shipData[this.otherShip[j].shipClass].camoPath.Length + 1)).GetComponent<Wars_ShipLocalValue>());
					// Unlike the named branch, here DeployElements runs inside the try.
					this.DeployElements(this.otherObject[j], this.otherShip[j]);
				}
				catch
				{
					Debug.Log(this.otherShip[j].shipClass);
				}
				this.otherObject[j].GetComponent<Wars_ShipManager>().SetShipEnable(true, !this.dialogue.multi);
				this.playerControl.ControlAddShip(this.otherObject[j]);
				this.otherObject[j].GetComponent<Rigidbody>().mass = this.otherObject[j].displacement;
				GameObject go = new GameObject("AIObject");
				go.transform.parent = this.otherObject[j].transform;
				go.transform.localPosition = Vector3.zero;
				Wars_AIObject ai = go.AddComponent<Wars_AIObject>();
				System.Collections.Generic.List<Wars_ShipLocalValue> playerList = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);
				playerList.Add(this.playerObject);
				ai.aiLevel = this.ailevel;
				ai.Initialize(this.otherObject[j], playerList, this.missionData.multiPlayMatch[this.mission].origin[0] + 1000f, this.missionData.multiPlayMatch[this.mission].origin[1] + 1000f, this.dialogue);
				this.playerObj.Add(this.otherObject[j]);
			}
			// Same ×60 armor scaling as the player; left and right belts get the same value.
			for (int k = 0; k < 3; k++)
			{
				this.otherObject[j].deck[k] = this.otherObject[j].deckArmor[k] * 60;
				this.otherObject[j].beltLeft[k] = (this.otherObject[j].beltRight[k] = this.otherObject[j].beltArmor[k] * 60);
			}
		}
		// Set only after all ships are enabled, so the SetShipEnable calls above used the earlier
		// value.
		if (this.dialogue.playerName.Equals(string.Empty))
		{
			this.dialogue.multi = true;
		}
		// Fills indices 0 to 299 of the controller's random table.
		for (int j = 0; j < 300; j++)
		{
			this.playerControl.ReceiveRandomTable(j, UnityEngine.Random.value);
		}
		// The sea passed here is the one SetStageCondition made, or the inspector one for a named
		// player.
		this.playerControl.Initialize(this.playerObject.shipData, this.playerObject, this.missionData, this.sea, 1000, false);
		this.playerControl.testDrive = true;
	}

	/// <summary>
	/// Per frame: FPS readout, thread dispatch, a debug key, and wave animation.
	/// </summary>
	private void Update()
	{
		if (this.testText != null)
		{
			this.fpsTimer += Time.deltaTime;
			this.frame++;
			// Counts frames until a second has passed, shows the count and resets the timer to 0,
			// so the overshoot past one second is dropped.
			if (this.fpsTimer >= 1f)
			{
				this.fps = this.frame;
				this.frame = 0;
				this.testText.text = "FPS : " + this.fps.ToString();
				this.fpsTimer = 0f;
			}
		}
		// Keeps at most one ThreadUpdate in flight.
		if (this.canUseThread)
		{
			this.canUseThread = false;
			ThreadPool.QueueUserWorkItem(delegate { this.ThreadUpdate(); });
		}
		// Debug key; needs at least one extra ship in otherObject.
		if (UnityEngine.Input.GetKeyDown(KeyCode.J))
		{
			this.otherObject[0].PlayerShipSmoking();
		}
		// Wave phases advance by speed per second and wrap into [0, 5), e.g. 4.9 plus 0.2 becomes
		// 0.1; a phase only moves while its scale is nonzero.
		if (this.gameMode == 1)
		{
			Wars_Values.waveScaleX = this.waveScaleX;
			Wars_Values.waveScaleZ = this.waveScaleZ;
			Wars_Values.waveAmplitude = this.waveAmplitude;
			Wars_Values.waveHeight = this.waveHeight;
			if (Wars_Values.waveScaleX != 0f)
			{
				Wars_Values.waveX += Time.deltaTime * this.speed;
				if (Wars_Values.waveX >= 5f)
				{
					Wars_Values.waveX -= 5f;
				}
			}
			if (Wars_Values.waveScaleZ != 0f)
			{
				Wars_Values.waveZ += Time.deltaTime * this.speed;
				if (Wars_Values.waveZ >= 5f)
				{
					Wars_Values.waveZ -= 5f;
				}
			}
			// The sea follows the observed ship, or else the main camera, on x and z at height 0.
			if (this.playerControl.observeObject != null)
			{
				this.sea.position = new Vector3(this.playerControl.observeObject.transform.position.x, 0f, this.playerControl.observeObject.transform.position.z);
			}
			else
			{
				this.sea.position = new Vector3(Camera.main.transform.position.x, 0f, Camera.main.transform.position.z);
			}
			// sharedMaterial changes the material for every renderer that shares it; the property
			// names must match the sea shader.
			this.seaRenderer.sharedMaterial.SetFloat("_useTimeX", Wars_Values.waveX);
			this.seaRenderer.sharedMaterial.SetFloat("_useTimeZ", Wars_Values.waveZ);
			this.seaRenderer.sharedMaterial.SetFloat("_scaleFoctorX", Wars_Values.waveScaleX);
			this.seaRenderer.sharedMaterial.SetFloat("_scaleFoctorZ", Wars_Values.waveScaleZ);
			this.seaRenderer.sharedMaterial.SetFloat("_am", Wars_Values.waveAmplitude);
			this.seaRenderer.sharedMaterial.SetFloat("_seaHeight", Wars_Values.waveHeight);
		}
	}

	/// <summary>
	/// Runs on a thread-pool thread: for each assigned and initialized gun of each ship it turns
	/// the turret, and only the player's guns also get LandPoint.
	/// </summary>
	private void ThreadUpdate()
	{
		for (int i = 0; i < this.playerObj.Count; i++)
		{
			for (int j = 0; j < this.playerObj[i].gunMounted.Length; j++)
			{
				// Each gun's exception is caught and logged, so one failing gun does not stop the
				// rest.
				try
				{
					if (this.playerObj[i].gunAssinged[j] && this.playerObj[i].gunMounted[j].init)
					{
						this.playerObj[i].gunMounted[j].gunObject.TurretRotation();
						if (this.playerObj[i].gunMounted[j].gunObject.shipValue.isPlayer)
						{
							this.playerObj[i].gunMounted[j].gunObject.LandPoint();
						}
					}
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
				}
			}
		}
		// Lets Update queue the next run.
		this.canUseThread = true;
	}

	/// <summary>
	/// Builds the stage for condition conNum: instantiates its sea prefab at the match origin,
	/// applies fog, ambient light, spray tint and skybox, and instantiates map object mObject; the
	/// new sea replaces the inspector sea and seaRenderer.
	/// </summary>
	private void SetStageCondition(int conNum, int mObject, float originX, float originZ)
	{
		this.sea = (UnityEngine.Object.Instantiate(Resources.Load<GameObject>(this.missionData.conditions[conNum].seaLight), Vector3.zero, Quaternion.identity) as GameObject).transform;
		this.sea.position = new Vector3(originX, 0f, originZ);
		// Unparents the sea's children so they stay put when Update moves the sea.
		this.sea.DetachChildren();
		this.seaRenderer = this.sea.GetComponent<Renderer>();
		RenderSettings.fogColor = this.missionData.conditions[conNum].fogColor;
		RenderSettings.fogStartDistance = this.missionData.conditions[conNum].nearFog;
		RenderSettings.fogEndDistance = this.missionData.conditions[conNum].farFog;
		RenderSettings.ambientLight = this.missionData.conditions[conNum].areaColor;
		for (int i = 0; i < this.sprayColors.Length; i++)
		{
			this.sprayColors[i].SetColor("_TintColor", this.missionData.conditions[conNum].sprayColor);
		}
		RenderSettings.skybox = Resources.Load<Material>(this.missionData.conditions[conNum].skyBoxUse);
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>(this.missionData.mapObjects[mObject]));
	}

	/// <summary>
	/// Fits armor and guns from the loadout, or from the ship's defaults when useDefaultData is
	/// set, and adds their weight to displacement.
	/// </summary>
	private void DeployElements(Wars_ShipLocalValue pObject, Wars_TestShipsGuns.TestShipData ship)
	{
		// Default data uses one entry per default mount; otherwise one per loadout gun.
		int setLength = (!this.useDefaultData) ? ship.guns.Length : pObject.shipData.shipData[0].defaultGunMounted.Length;
		pObject.hp = pObject.shipData.maxHp;
		if (this.gameMode == 1)
		{
			if (pObject.floatPower == null || pObject.floatPower.Length != 6)
			{
				pObject.floatPower = new int[6];
			}
		}
		pObject.beltArmor[0] = ((!this.useDefaultData) ? ship.belt[0] : pObject.shipData.shipData[0].defaultArmorBelt[0]);
		pObject.beltArmor[1] = ((!this.useDefaultData) ? ship.belt[1] : pObject.shipData.shipData[0].defaultArmorBelt[1]);
		pObject.beltArmor[2] = ((!this.useDefaultData) ? ship.belt[2] : pObject.shipData.shipData[0].defaultArmorBelt[2]);
		pObject.deckArmor[0] = ((!this.useDefaultData) ? ship.deck[0] : pObject.shipData.shipData[0].defaultArmorDeck[0]);
		pObject.deckArmor[1] = ((!this.useDefaultData) ? ship.deck[1] : pObject.shipData.shipData[0].defaultArmorDeck[1]);
		pObject.deckArmor[2] = ((!this.useDefaultData) ? ship.deck[2] : pObject.shipData.shipData[0].defaultArmorDeck[2]);
		// Adds to the existing displacement, so a second call on the same ship counts weight
		// twice; e.g. minDisplace 1000 and deck armor 2, 2, 2 at weight 5 with zero belt give 1030
		// before guns.
		pObject.displacement += pObject.shipData.shipData[0].minDisplace;
		pObject.displacement += pObject.deckArmor[0] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[1] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[2] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.beltArmor[0] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[1] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[2] * pObject.shipData.shipData[0].armorWeightBelt;
		// Temporary values; Start replaces them with armor × 60.
		pObject.beltLeft[0] = (pObject.beltLeft[1] = (pObject.beltLeft[2] = 1f));
		pObject.beltRight[0] = (pObject.beltRight[1] = (pObject.beltRight[2] = 1f));
		pObject.deck[0] = (pObject.deck[1] = (pObject.deck[2] = 1f));
		for (int i = 0; i < setLength; i++)
		{
			int mountIndex = -1;
			// Default entry i puts that gun type on mount i; a type outside gunData, such as a
			// negative one, leaves the mount empty.
			if (this.useDefaultData)
			{
				if (pObject.shipData.shipData[0].defaultGunMounted[i] >= 0 && pObject.shipData.shipData[0].defaultGunMounted[i] < this.gunData.Length)
				{
					this.CreateGunsSet(pObject.shipData.shipData[0].defaultGunMounted[i], i, pObject.gameObject);
					mountIndex = i;
				}
			}
			else
			{
				this.CreateGunsSet(ship.guns[i].gunType, ship.guns[i].sets, pObject.gameObject);
				// Mirrors CreateGunsSet, which moves an out-of-range mount index to 0.
				mountIndex = ((ship.guns[i].sets < pObject.gunMounted.Length) ? ship.guns[i].sets : 0);
			}
			if (mountIndex != -1)
			{
				// Gun weight plus weightPerBind for each bind of both ammo counts; CreateGunsSet
				// sets bullets to default count × bind, e.g. weight 50, bind 2, counts 10 and 5
				// with weightPerBind 1 give 50 + 10 + 5 = 65.
				pObject.displacement += pObject.gunMounted[mountIndex].gunData.weight + pObject.gunMounted[mountIndex].bullets[0] / pObject.gunMounted[mountIndex].gunData.bind * pObject.gunMounted[mountIndex].gunData.weightPerBind + pObject.gunMounted[mountIndex].bullets[1] / pObject.gunMounted[mountIndex].gunData.bind * pObject.gunMounted[mountIndex].gunData.weightPerBind;
				pObject.gunMounted[mountIndex].GetComponent<Wars_NavalGun>().ApplyDataToGun(pObject, mountIndex);
				pObject.gunMounted[mountIndex].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
			}
		}
	}

	/// <summary>
	/// Assembles a ship: a root with a Rigidbody, ship values and manager, then the transform,
	/// hitbox and model prefabs instantiated from Resources paths, steam effects, and a random
	/// spawn near the match origin; returns the root.
	/// </summary>
	private GameObject CreatePlayerWarship(int ship, int team, bool isPlayer, int camo)
	{
		if (ship >= this.shipData.Length)
		{
			ship = 0;
		}
		if (this.shipData[ship] == null)
		{
			this.shipData[ship] = Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + this.path.shipData[ship]);
			this.shipData[ship].objectName = this.dialogue.shipName[ship];
			this.shipData[ship].objectNum = ship;
		}
		GameObject warship = new GameObject(this.shipData[ship].objectName);
		Rigidbody rigidbody = warship.AddComponent<Rigidbody>();
		// Mode 0 keeps the ship level on a fixed plane with drag 3; other modes leave the body
		// free with drag 2.
		if (this.gameMode == 0)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			rigidbody.angularDrag = (rigidbody.drag = 3f);
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.angularDrag = (rigidbody.drag = 2f);
		}
		Wars_ShipLocalValue wObject = warship.AddComponent<Wars_ShipLocalValue>();
		Wars_ShipManager wManager = warship.AddComponent<Wars_ShipManager>();
		wObject.ApplyLocalValue(this.shipData[ship], 0, team, base.transform);
		// warship is reused for each instantiated prefab; wObject and rigidbody keep the root.
		warship = (UnityEngine.Object.Instantiate(Resources.Load("Objects/Transform/" + this.shipData[ship].transPath, typeof(GameObject))) as GameObject);
		warship.GetComponent<Wars_ApplyData>().ApplyDataToObject(wObject.transform);
		wManager.InitializeShip(wObject, rigidbody);
		warship = (UnityEngine.Object.Instantiate(Resources.Load("Objects/HitBox/" + this.shipData[ship].hitboxPath, typeof(GameObject))) as GameObject);
		// The player's hitbox collider is disabled but still stored as clickBox.
		if (isPlayer)
		{
			warship.GetComponent<Collider>().enabled = false;
		}
		wObject.clickBox = warship.GetComponent<Collider>();
		warship.transform.parent = wObject.transform;
		warship.transform.localPosition = Vector3.zero;
		warship.transform.localEulerAngles = Vector3.zero;
		warship.transform.localScale = Vector3.one;

		// Camo 0 is the base model; camo k uses camoPath[k - 1].
		if (camo == 0)
		{
			warship = (UnityEngine.Object.Instantiate(Resources.Load("Objects/Model/" + this.shipData[ship].objectPath, typeof(GameObject))) as GameObject);
		}
		else
		{
			warship = (UnityEngine.Object.Instantiate(Resources.Load("Objects/Model/" + this.shipData[ship].camoPath[camo - 1], typeof(GameObject))) as GameObject);
		}

		warship.transform.parent = wObject.transform;
		warship.transform.localPosition = Vector3.zero;
		warship.transform.localEulerAngles = Vector3.zero;
		warship.transform.localScale = Vector3.one;

		// Each steam placeholder in the model is swapped for a steam prefab chosen by steamUse[i],
		// which takes the placeholder's parent and local pose before the placeholder is destroyed.
		wObject.shipSteam = new Wars_ShipParticles[warship.GetComponent<Wars_ApplyData>().shipSteam.Length];
		for (int i = 0; i < wObject.shipSteam.Length; i++)
		{
			wObject.shipSteam[i] = (UnityEngine.Object.Instantiate(Resources.Load<GameObject>(this.path.shipSteam[this.shipData[ship].shipData[0].steamUse[i]])) as GameObject).GetComponent<Wars_ShipParticles>();
			wObject.shipSteam[i].transform.parent = warship.GetComponent<Wars_ApplyData>().shipSteam[i].parent;
			wObject.shipSteam[i].transform.localPosition = warship.GetComponent<Wars_ApplyData>().shipSteam[i].localPosition;
			wObject.shipSteam[i].transform.localEulerAngles = warship.GetComponent<Wars_ApplyData>().shipSteam[i].localEulerAngles;
			UnityEngine.Object.Destroy(warship.GetComponent<Wars_ApplyData>().shipSteam[i].gameObject);
		}
		if (warship.GetComponent<Wars_ApplyData>() != null)
		{
			warship.GetComponent<Wars_ApplyData>().ApplyObjects(wObject.transform);
		}
		// Uses dialogue.mission, so Start sets it before any ship is created.
		wObject.transform.position = new Vector3(this.missionData.multiPlayMatch[this.dialogue.mission].origin[0] + UnityEngine.Random.Range(this.dis * -1f, this.dis), 0f, this.missionData.multiPlayMatch[this.dialogue.mission].origin[1] + UnityEngine.Random.Range(this.dis * -1f, this.dis));
		return wObject.gameObject;
	}

	/// <summary>
	/// Puts one gun of type gun on mount sets of ship, first loading and caching the gun's data,
	/// its bullet data and the shared hit effects.
	/// </summary>
	private void CreateGunsSet(int gun, int sets, GameObject ship)
	{
		if (gun >= this.gunData.Length)
		{
			// A type past the end of the list falls back to 0.
			gun = 0;
		}
		// Runs only on the first use of a gun type; later guns of the type reuse the linked data.
		if (this.gunData[gun] == null)
		{
			this.gunData[gun] = (Resources.Load(this.path.gunData[gun], typeof(GameObject)) as GameObject).GetComponent<Wars_GlobalGunData>();
			this.gunData[gun].gunID = gun;
			for (int i = 0; i < this.gunData[gun].bulletDataID.Length; i++)
			{
				if (this.gunData[gun].bulletUsed[i])
				{
					// Each bullet type loads once and links one spray, one metal-hit and one
					// ground-hit instance per particle ID, shared by every bullet that uses that
					// ID and parented under this object.
					if (this.bulletData[this.gunData[gun].bulletDataID[i]] == null)
					{
						this.bulletData[this.gunData[gun].bulletDataID[i]] = (Resources.Load(this.path.bulletData[this.gunData[gun].bulletDataID[i]], typeof(GameObject)) as GameObject).GetComponent<Wars_BulletData>();
						if (this.bulletSpray[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[0]] == null)
						{
							GameObject gObj = UnityEngine.Object.Instantiate(Resources.Load(this.path.sprayData[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[0]], typeof(GameObject))) as GameObject;
							gObj.transform.parent = base.transform;
							this.bulletSpray[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[0]] = gObj.GetComponent<Wars_HitParticles>();
						}
						this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticles[0] = this.bulletSpray[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[0]];
						if (this.bulletMetals[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[1]] == null)
						{
							GameObject gObj = UnityEngine.Object.Instantiate(Resources.Load(this.path.hitMetalData[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[1]], typeof(GameObject))) as GameObject;
							gObj.transform.parent = base.transform;
							this.bulletMetals[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[1]] = gObj.GetComponent<Wars_HitParticles>();
						}
						this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticles[1] = this.bulletMetals[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[1]];
						if (this.bulletGround[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[2]] == null)
						{
							GameObject gObj = UnityEngine.Object.Instantiate(Resources.Load(this.path.hitGroundData[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[2]], typeof(GameObject))) as GameObject;
							gObj.transform.parent = base.transform;
							this.bulletGround[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[2]] = gObj.GetComponent<Wars_HitParticles>();
						}
						this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticles[2] = this.bulletGround[this.bulletData[this.gunData[gun].bulletDataID[i]].hitParticlesID[2]];
					}
					this.gunData[gun].bulletData[i] = this.bulletData[this.gunData[gun].bulletDataID[i]];
				}
			}
		}
		GameObject lGun = UnityEngine.Object.Instantiate(Resources.Load(this.gunData[gun].objectPath, typeof(GameObject))) as GameObject;
		lGun.name = this.gunData[gun].gunName;
		Wars_LocalGunData gunValue = lGun.AddComponent<Wars_LocalGunData>();
		lGun.GetComponent<Wars_ApplyData>().ApplyGunData(gunValue.transform);
		gunValue.gameObject.AddComponent<Wars_NavalGun>();
		gunValue.data.gunFire = new ParticleSystem[gunValue.data.firePosition.Length];
		gunValue.data.fireSound = new AudioSource[gunValue.data.firePosition.Length];
		// One muzzle effect and one sound per fire position, each made only when its index is
		// valid; an invalid sound index leaves a null entry.
		for (int i = 0; i < gunValue.data.firePosition.Length; i++)
		{
			if (this.gunData[gun].particleUse >= 0 && this.gunData[gun].particleUse < this.path.gunFire.Length)
			{
				gunValue.data.gunFire[i] = (UnityEngine.Object.Instantiate(Resources.Load<GameObject>(this.path.gunFire[this.gunData[gun].particleUse])) as GameObject).GetComponent<ParticleSystem>();
				gunValue.data.gunFire[i].transform.parent = base.transform;
				gunValue.data.gunFire[i].transform.localPosition = Vector3.zero;
				gunValue.data.gunFire[i].transform.localEulerAngles = Vector3.zero;
			}
			if (this.gunData[gun].soundUse >= 0 && this.gunData[gun].soundUse < this.path.soundEffect.Length)
			{
				gunValue.data.fireSound[i] = (UnityEngine.Object.Instantiate(Resources.Load<GameObject>(this.path.soundEffect[this.gunData[gun].soundUse])) as GameObject).GetComponent<AudioSource>();
				Wars_Values.ResetTransformation(gunValue.data.fireSound[i].transform, base.transform);
			}
			else
			{
				gunValue.data.fireSound[i] = null;
			}
		}
		gunValue.InitialLocalGun(this.gunData[gun], base.transform);
		Wars_ShipLocalValue sObj = ship.GetComponent<Wars_ShipLocalValue>();
		// An out-of-range mount index falls back to 0.
		if (sets >= sObj.gunMounted.Length)
		{
			sets = 0;
		}
		// The gun's ear part is removed when the mount has no ear.
		if (gunValue.data.gunEar != null && !sObj.shipData.gunSets[sets].hasEar)
		{
			UnityEngine.Object.Destroy(gunValue.data.gunEar.gameObject);
		}
		sObj.ApplyGunToObject(gunValue, sets);
		// Ammo is default count × bind, e.g. 10 × 2 = 20; DeployElements divides by bind again for
		// weight.
		gunValue.bullets[0] = this.gunData[gun].defaultBulletCount[0] * this.gunData[gun].bind;
		gunValue.bullets[1] = this.gunData[gun].defaultBulletCount[1] * this.gunData[gun].bind;
		gunValue.bulletType[0] = this.gunData[gun].defaultBulletType[0];
		gunValue.bulletType[1] = this.gunData[gun].defaultBulletType[1];
		// Sits at the mount's origin, turned by the mount's default yaw.
		gunValue.transform.parent = sObj.gunPos[sets];
		gunValue.transform.localPosition = Vector3.zero;
		gunValue.transform.localEulerAngles = new Vector3(0f, sObj.shipData.gunSets[sets].defaultAngle, 0f);
	}

	/// <summary>
	/// Inspector loadout of one ship: class, three belt and three deck armor values, and guns.
	/// </summary>
	[Serializable]
	public class TestShipData
	{
		/// <summary>
		/// Index into path.shipData; a value past the end becomes 0.
		/// </summary>
		public int shipClass;
		public int[] belt;
		public int[] deck;
		/// <summary>
		/// Each entry puts one gun type on one mount.
		/// </summary>
		public Wars_TestShipsGuns.TestGunData[] guns;
	}

	/// <summary>
	/// One gun on one mount: gunType indexes gunData and sets picks the mount; either one past its
	/// end becomes 0.
	/// </summary>
	[Serializable]
	public class TestGunData
	{
		public int gunType;
		public int sets;
	}
}
