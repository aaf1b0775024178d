/*
 * Runs a scripted tutorial battle. At startup it builds the player's ship and a set of dummy
 * ships, either from inspector data or from each ship class's defaults, and loads ship, gun,
 * bullet and hit-particle assets lazily into per-index caches. Progress is kept in two counters:
 * `step` indexes the tutorial text strings, and `action` indexes `actions`, whose entries are the
 * step values where the player must do something instead of tapping on. Each frame Update animates
 * hint graphics and a fade transition, clamps camera, aim and movement to what the current step
 * allows, and advances both counters when the current action's condition is met. MouseButtonClick
 * advances plain text steps, handles the steering-choice and message-box buttons, and switches
 * panels on for the step just reached. Turret rotation runs on a thread-pool worker, with at most
 * one job queued at a time.
 */
using UnityEngine;
using System.Threading;
using System;

/// <summary>
/// dialogue, clickButton, messageBuffer, ShowMessageBox, ClearTopMessage, InitializationElements
/// and the mouse-check methods are not declared here, so they come from Wars_SceneElements;
/// MouseButtonClick overrides its click handler.
/// </summary>
public class Wars_Tutorial : Wars_SceneElements {
	
	/// <summary>
	/// Start disables every clickButton on this control object except index 15, and later steps
	/// re-enable specific indices one at a time.
	/// </summary>
	public Wars_ShipControls playerControl;
	
	public Material sprayColor;
	
	/// <summary>
	/// When true, DeployElements reads armor and gun layout from the ship class's first shipData
	/// entry and ignores the TestShipData armor and gun fields.
	/// </summary>
	public bool useDefaultData;
	[System.Serializable]
	public class TestGunData{
		public int gunType;
		public int sets;
	}
	
	[System.Serializable]
	public class TestShipData{
		public int shipClass;
		public int[] belt;
		public int[] deck;
		public TestGunData[] guns;
	}
	
	public TestShipData playerShip;
	public TestShipData[] otherShip;
	
	/// <summary>
	/// Editor validation for the player ship and every other ship: null or wrong-length belt and
	/// deck arrays are replaced, and negative gun fields are raised to 0.
	/// </summary>
	void OnValidate () {
		if(playerShip.belt == null){
			playerShip.belt = new int[3];
		}
		if(playerShip.deck == null){
			playerShip.deck = new int[3];
		}
		// A wrong length replaces the whole array with zeros, so a four-entry belt {5,5,5,5}
		// becomes {0,0,0} rather than being trimmed.
		if(playerShip.belt.Length != 3){
			playerShip.belt = new int[3];
		}
		if(playerShip.deck.Length != 3){
			playerShip.deck = new int[3];
		}
		for(int i=0;i < playerShip.guns.Length;i++){
			if(playerShip.guns[i].gunType < 0){
				playerShip.guns[i].gunType = 0;
			}
			if(playerShip.guns[i].sets < 0){
				playerShip.guns[i].sets = 0;
			}
		}
		for(int i=0;i < otherShip.Length;i++){
			if(otherShip[i].belt == null){
				otherShip[i].belt = new int[3];
			}
			if(otherShip[i].deck == null){
				otherShip[i].deck = new int[3];
			}
			if(otherShip[i].belt.Length != 3){
				otherShip[i].belt = new int[3];
			}
			if(otherShip[i].deck.Length != 3){
				otherShip[i].deck = new int[3];
			}
			for(int j=0;j < otherShip[i].guns.Length;j++){
				if(otherShip[i].guns[j].gunType < 0){
					otherShip[i].guns[j].gunType = 0;
				}
				if(otherShip[i].guns[j].sets < 0){
					otherShip[i].guns[j].sets = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Found by tag in Start; its path lists are indexed by the same numbers as the lazy caches
	/// below.
	/// </summary>
	public Wars_ResourcePath path;
	
	public Wars_ShipLocalValue playerObject;
	
	public float dis = 30f;
	
	/// <summary>
	/// Ships whose turrets ThreadUpdate rotates; Start adds only the player ship.
	/// </summary>
	public System.Collections.Generic.List<Wars_ShipLocalValue> playerObj;
	public System.Collections.Generic.List<Wars_ShipLocalValue> otherObject;
	
	/// <summary>
	/// Lazy caches, each sized in Start to its matching path list; a null slot means that asset has
	/// not been loaded yet.
	/// </summary>
	Wars_ObjectData[] shipData;
	Wars_GlobalGunData[] gunData;
	Wars_BulletData[] bulletData;
	/// <summary>
	/// One hit-particle instance per particle id, parented under this object and shared by every
	/// bullet type that names that id.
	/// </summary>
	Wars_HitParticles[] bulletSpray,bulletMetals,bulletGround;
	
	/// <summary>
	/// Hidden in Start and switched on as the tutorial reaches the steps that teach them.
	/// </summary>
	public GameObject gunControls,weaponSets,movements,armorSet,shootSetting,steer,joyStick;//tutorial
	public GameObject targetPositionIndicator;
	public GameObject directionIndicator;
	
	public Transform blackBG;
	public GUIText turText,nextText;
	public GUITexture arrow,arrow1,arrow2;
	
	public Wars_ResourcePath turString;
	
	/// <summary>
	/// step only ever rises by one per advance except in the message-box rewind; the range checks
	/// in Update (for example actions[3] to actions[5]) read actions as ascending, and Update
	/// indexes it up to actions[11].
	/// </summary>
	public int step;
	public int action;
	public int[] actions;
	
	/// <summary>
	/// Counts down from blackScreenTimerInterval to 0 during a fade; 0 means no fade is running.
	/// </summary>
	float blackScreenTimer;
	float blackScreenTimerInterval = 1f;
	float flashTimer;
	
	
	/// <summary>
	/// Indexed by action; the texture of the current action pulses while the player is on that
	/// action's step.
	/// </summary>
	public GUITexture[] flashTexture;
	int lastAction;
	
	public GUITexture tips;
	public string[] tipsString;
	public int[] actionTips;
	
	Vector3 directionIndicatorTarget = Vector3.zero;
	
	/// <summary>
	/// The smaller of height/1080 and width/1920, so offsets laid out for 1920x1080 shrink evenly;
	/// at 2560x1080 the ratios are 1 and 1.333, giving 1.
	/// </summary>
	float GUITextureSizeMultiplier;
	
	/// <summary>
	/// finger and finger2 are the animated hand hints; fingerTimer drives their looped motion and
	/// lastFingerStep detects a step change so textures are swapped once.
	/// </summary>
	public GUITexture finger,finger2;
	float fingerTimer;
	int lastFingerStep;
	
	public float camMoved;
	float lastcam;
	
	
	/// <summary>
	/// Hits still needed on the current dummy target: set to 6 after actions[7], to 1 after
	/// actions[10], and lowered by TutorialEnemyHit.
	/// </summary>
	int dummyHealth;
	
	public ParticleSystem magazineExplosion;
	
	/// <summary>
	/// Builds the scene in order: data caches, player ship, other ships, their placement, control
	/// lockdown, localized strings and screen scaling.
	/// </summary>
	void Start () {
		InitializationElements(true);
		
		path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		
		// When on, ThreadUpdate also calls LandPoint for the player's guns.
		if(PlayerPrefs.GetInt("HitPointAssist") == 1){
			useLp = true;
		}else{
			useLp = false;
		}
		
		shipData = new Wars_ObjectData[path.shipData.Length];
		gunData = new Wars_GlobalGunData[path.gunData.Length];
		bulletData = new Wars_BulletData[path.bulletData.Length];
		bulletSpray = new Wars_HitParticles[path.sprayData.Length];
		bulletMetals = new Wars_HitParticles[path.hitMetalData.Length];
		bulletGround = new Wars_HitParticles[path.hitGroundData.Length];
		
		
		// The player ship is made with team 0 and isPlayer true, which disables its hitbox
		// collider in CreatePlayerWarship.
		playerObject = CreatePlayerWarship(playerShip.shipClass,0,true).GetComponent<Wars_ShipLocalValue>();
		DeployElements(playerObject,playerShip,true);
		// Each armor pool is the armor value times 60; belt armor 5 gives 300 on both the left and
		// the right side.
		playerObject.hp = playerObject.shipData.maxHp;
		playerObject.deck[0] = playerObject.deckArmor[0] * 60;
		playerObject.deck[1] = playerObject.deckArmor[1] * 60;
		playerObject.deck[2] = playerObject.deckArmor[2] * 60;
		playerObject.beltLeft[0] = playerObject.beltArmor[0] * 60;
		playerObject.beltLeft[1] = playerObject.beltArmor[1] * 60;
		playerObject.beltLeft[2] = playerObject.beltArmor[2] * 60;
		playerObject.beltRight[0] = playerObject.beltArmor[0] * 60;
		playerObject.beltRight[1] = playerObject.beltArmor[1] * 60;
		playerObject.beltRight[2] = playerObject.beltArmor[2] * 60;
		playerObject.GetComponent<Wars_ShipManager>().SetShipEnable(true,true);
		// Mass is set from the displacement DeployElements has just summed, so it must follow that
		// call.
		playerObject.GetComponent<Rigidbody>().mass = playerObject.displacement;
		playerObject.isPlayer = true;
		
		playerObj.Add(playerObject);
		
		otherObject = new System.Collections.Generic.List<Wars_ShipLocalValue>(0);
		for(int i=0;i < otherShip.Length;i++){
			// Random.Range with int arguments excludes the upper bound, so the team passed here is
			// 0 or 1.
			otherObject.Add(CreatePlayerWarship(otherShip[i].shipClass,UnityEngine.Random.Range(0,2),false).GetComponent<Wars_ShipLocalValue>());
			
			DeployElements(otherObject[i],otherShip[i],false);
			otherObject[i].GetComponent<Wars_ShipManager>().SetShipEnable(true,true);
			otherObject[i].GetComponent<Rigidbody>().mass = otherObject[i].displacement;
		}
		
		playerObject.GetComponent<Rigidbody>().position = new Vector3(34f,0f,0f);
		playerObject.transform.eulerAngles = new Vector3(0f,180f,0f);
		playerObject.playerTeam = 0;
				
		// These lines index otherObject up to 2, so otherShip needs at least three entries; all
		// three start on team 0 and become targets only when a later step sets team 1 and calls
		// AddEnemy.
		otherObject[0].transform.position = new Vector3(-30f,0f,0f);
		otherObject[0].playerTeam = 0;
		
		otherObject[0].transform.eulerAngles = new Vector3(0f,180f,0f);
		otherObject[1].transform.position = new Vector3(106.5539f,0f,-163.4508f);
		otherObject[1].transform.eulerAngles = new Vector3(0f,210f,0f);
		otherObject[1].gameObject.SetActive(true);
		otherObject[1].playerTeam = 0;
		
		otherObject[2].transform.position = new Vector3(128.396423f,0f,-249.9752808f);
		otherObject[2].transform.eulerAngles = new Vector3(0f,225f,0f);
		otherObject[2].playerTeam = 0;
		otherObject[2].gameObject.SetActive(true);
		
		otherObject[1].shipName = otherObject[1].name = dialogue.shipName[otherShip[1].shipClass];
		otherObject[2].shipName = otherObject[2].name = dialogue.shipName[otherShip[2].shipClass];
		
		for(int i=0;i < playerControl.clickButton.Length;i++){
			playerControl.clickButton[i].disabled = true;
		}
		playerControl.clickButton[15].disabled = false;//
		
		playerControl.Initialize(playerObject.shipData,playerObject,null,null,1000,true);
		shootSetting.SetActive(false);
		gunControls.SetActive(false);
		weaponSets.SetActive(false);
		movements.SetActive(false);
		armorSet.SetActive(false);
		steer.SetActive(false);
		joyStick.SetActive(false);
		
		// The suffix is prefixed to this object's name, so a Japanese system with an object named
		// X loads "Logics/JPX"; any other language uses EN.
		string langext = "EN";
		if(Application.systemLanguage == SystemLanguage.Chinese){
			langext = "ZH";
		}else if(Application.systemLanguage == SystemLanguage.Japanese){
			langext = "JP";
		}else if(Application.systemLanguage == SystemLanguage.Russian){
			langext = "RU";
		}
		// The loaded asset's shipData list is used as the tutorial text, one string per step.
		turString = (Wars_ResourcePath)Resources.Load("Logics/" + langext + gameObject.name,typeof(Wars_ResourcePath));
		DisplayStepString();
		
		sprayColor.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
		
		nextText.text = dialogue.sentence[134];
		
		dialogue.autoFire = false;
		
		// Picking the smaller ratio keeps the scaled hints inside the screen on both wide and tall
		// displays.
		if(Screen.height/1080f < Screen.width/1920f){
			GUITextureSizeMultiplier = Screen.height/1080f;
		}else{			
			GUITextureSizeMultiplier = Screen.width/1920f;
		}
		
		
		
		//randomtable initialize
		for(int i=0;i < 300;i++){
			// Fills entries 0 to 299 with random values from 0 to 0.5.
			playerControl.ReceiveRandomTable(i,UnityEngine.Random.value * 0.5f);
		}//
		
   	}
	
	/// <summary>
	/// Sets hp and armor, adds hull, armor and gun weight to displacement, then mounts guns; with
	/// default data, subGun false mounts only slots whose gunSets entry is mainGun, while custom
	/// data ignores subGun.
	/// </summary>
	void DeployElements(Wars_ShipLocalValue pObject,TestShipData ship,bool subGun){
		
		int guns = useDefaultData ? pObject.shipData.shipData[0].defaultGunMounted.Length : ship.guns.Length;
		
		pObject.hp = pObject.shipData.maxHp;
		pObject.beltArmor[0] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[0] : ship.belt[0];
		pObject.beltArmor[1] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[1] : ship.belt[1];
		pObject.beltArmor[2] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorBelt[2] : ship.belt[2];
		pObject.deckArmor[0] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[0] : ship.deck[0];
		pObject.deckArmor[1] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[1] : ship.deck[1];
		pObject.deckArmor[2] = useDefaultData ? pObject.shipData.shipData[0].defaultArmorDeck[2] : ship.deck[2];
		
		// displacement is added to, not assigned; for example minDisplace 1000, deck {2,2,2} at
		// weight 10 and belt {3,3,3} at weight 20 give 1000 + 60 + 180 = 1240 before guns.
		pObject.displacement += pObject.shipData.shipData[0].minDisplace;
		pObject.displacement += pObject.deckArmor[0] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[1] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.deckArmor[2] * pObject.shipData.shipData[0].armorWeightDeck;
		pObject.displacement += pObject.beltArmor[0] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[1] * pObject.shipData.shipData[0].armorWeightBelt;
		pObject.displacement += pObject.beltArmor[2] * pObject.shipData.shipData[0].armorWeightBelt;
		
		for(int i=0;i < guns;i++){
			// -1 marks a slot where nothing was mounted, so no weight is added and ApplyDataToGun
			// is skipped.
			int gunSet = -1;
			if(useDefaultData){
				// Default guns go into slot i, and only when the gun index is within gunData.
				if(pObject.shipData.shipData[0].defaultGunMounted[i] >= 0 && pObject.shipData.shipData[0].defaultGunMounted[i] < gunData.Length){
					if(subGun || pObject.shipData.gunSets[i].mainGun){
						CreateGunsSet(pObject.shipData.shipData[0].defaultGunMounted[i],i,pObject.gameObject);
						gunSet = i;
					}
				}
			}else{
				
				
				// CreateGunsSet moves an out-of-range slot to 0, and the same fallback here makes
				// the weight come from the slot the gun actually went into.
				CreateGunsSet(ship.guns[i].gunType,ship.guns[i].sets,pObject.gameObject);
				gunSet = ship.guns[i].sets < pObject.gunMounted.Length ? ship.guns[i].sets : 0;
			}
			if(gunSet != -1){
				
				pObject.displacement += pObject.gunMounted[gunSet].gunData.weight;
				// CreateGunsSet stored bullets as defaultBulletCount times bind, so each term
				// works out to defaultBulletCount times weightPerBind.
				pObject.displacement += pObject.gunMounted[gunSet].bullets[0] / pObject.gunMounted[gunSet].gunData.bind * pObject.gunMounted[gunSet].gunData.weightPerBind;
				pObject.displacement += pObject.gunMounted[gunSet].bullets[1] / pObject.gunMounted[gunSet].gunData.bind * pObject.gunMounted[gunSet].gunData.weightPerBind;
				pObject.gunMounted[gunSet].GetComponent<Wars_NavalGun>().ApplyDataToGun(pObject,gunSet);
			}
		}
	}
	
	/// <summary>
	/// Builds a ship root with a Rigidbody, Wars_ShipLocalValue and Wars_ShipManager, then
	/// instantiates the layout, hitbox and model prefabs plus steam particles, and returns the
	/// root.
	/// </summary>
	GameObject CreatePlayerWarship(int ship,int team,bool isPlayer){
		// A class number past the end of the list falls back to class 0.
		if(ship >= shipData.Length){
			ship = 0;
		}
		// Loaded once per class; the name and number are written onto the shared asset at that
		// time.
		if(shipData[ship] == null){
			shipData[ship] = (Wars_ObjectData)(Resources.Load("Data/" + Wars_Values.GetGameModeString() + path.shipData[ship], typeof(Wars_ObjectData)));
			shipData[ship].objectName = dialogue.shipName[ship];
			shipData[ship].objectNum = ship;
		}
		GameObject shipObject = new GameObject(shipData[ship].objectName);
		Rigidbody tempRigbody = shipObject.AddComponent<Rigidbody>();
		// Holding Y and the X and Z rotations leaves only movement on the water plane and turning
		// about the vertical axis.
		tempRigbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		tempRigbody.drag = tempRigbody.angularDrag = 3f;
		Wars_ShipLocalValue tempValue = shipObject.AddComponent<Wars_ShipLocalValue>();
		Wars_ShipManager tempManager = shipObject.AddComponent<Wars_ShipManager>();
		
		tempValue.ApplyLocalValue(shipData[ship],0,team,transform);
		
		// shipObject is reused for each prefab instance; the root stays reachable through
		// tempValue.
		shipObject = (GameObject)Instantiate(Resources.Load("Objects/Transform/" + shipData[ship].transPath,typeof(GameObject)));
		shipObject.GetComponent<Wars_ApplyData>().ApplyDataToObject(tempValue.transform);
		
		// Called after the layout prefab has applied its data to the root.
		tempManager.InitializeShip(tempValue,tempRigbody);
		
		//= Add HitBox =//
		shipObject = (GameObject)Instantiate(Resources.Load("Objects/HitBox/" + shipData[ship].hitboxPath,typeof(GameObject)));
		// Only the player's hitbox collider is disabled; every ship keeps it as clickBox.
		if(isPlayer){
			shipObject.GetComponent<Collider>().enabled = false;
		}
		tempValue.clickBox = shipObject.GetComponent<Collider>();
		shipObject.transform.parent = tempValue.transform;
		shipObject.transform.localPosition = shipObject.transform.localEulerAngles = Vector3.zero;
		shipObject.transform.localScale = Vector3.one;
		
		shipObject = (GameObject)Instantiate(Resources.Load("Objects/Model/" + shipData[ship].objectPath,typeof(GameObject)));
		shipObject.transform.parent = tempValue.transform;
		shipObject.transform.localPosition = shipObject.transform.localEulerAngles = Vector3.zero;
		shipObject.transform.localScale = Vector3.one;
		
		// Each placeholder transform in the model's shipSteam list is replaced by a particle
		// prefab chosen by steamUse[i], copying its parent and local pose before the placeholder
		// is destroyed.
		tempValue.shipSteam = new Wars_ShipParticles[shipObject.GetComponent<Wars_ApplyData>().shipSteam.Length];
		for(int i=0;i < tempValue.shipSteam.Length;i++){
			tempValue.shipSteam[i] = ((GameObject)Instantiate(Resources.Load<GameObject>(path.shipSteam[shipData[ship].shipData[0].steamUse[i]]))).GetComponent<Wars_ShipParticles>();
			tempValue.shipSteam[i].transform.parent = shipObject.GetComponent<Wars_ApplyData>().shipSteam[i].parent;
			tempValue.shipSteam[i].transform.localPosition = shipObject.GetComponent<Wars_ApplyData>().shipSteam[i].localPosition;
			tempValue.shipSteam[i].transform.localEulerAngles = shipObject.GetComponent<Wars_ApplyData>().shipSteam[i].localEulerAngles;
			Destroy(shipObject.GetComponent<Wars_ApplyData>().shipSteam[i].gameObject);
		}
		return tempValue.gameObject;
	}
	
	/// <summary>
	/// Instantiates one gun of type gun on mount slot sets of ship, with its fire particles,
	/// sounds, ammo and local pose.
	/// </summary>
	void CreateGunsSet(int gun,int sets,GameObject ship){
		if(gun >= gunData.Length){
			gun = 0;
		}
		
		// First use of a gun type loads its data and, for each bullet slot marked used, loads that
		// bullet data once and the spray, metal and ground particles once per particle id.
		if(gunData[gun] == null){
			gunData[gun] = (Resources.Load(path.gunData[gun],typeof(GameObject)) as GameObject).GetComponent<Wars_GlobalGunData>();
			gunData[gun].gunID = gun;
			for(int i=0;i < gunData[gun].bulletDataID.Length;i++){
				if(gunData[gun].bulletUsed[i]){
					if(bulletData[gunData[gun].bulletDataID[i]] == null){
						bulletData[gunData[gun].bulletDataID[i]] = (Resources.Load(path.bulletData[gunData[gun].bulletDataID[i]],typeof(GameObject)) as GameObject).GetComponent<Wars_BulletData>();
					
						if(bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] == null){
							GameObject tempHitParticle = (GameObject)Instantiate(Resources.Load(path.sprayData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]],typeof(GameObject)));
							tempHitParticle.transform.parent = transform;
							bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] = tempHitParticle.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[0] = bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]];
					
						if(bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] == null){
							GameObject tempHitParticle = (GameObject)Instantiate(Resources.Load(path.hitMetalData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]],typeof(GameObject)));
							tempHitParticle.transform.parent = transform;
							bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] = tempHitParticle.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[1] = bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]];
					
						if(bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] == null){
							GameObject tempHitParticle = (GameObject)Instantiate(Resources.Load(path.hitGroundData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]],typeof(GameObject)));
							tempHitParticle.transform.parent = transform;
							bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] = tempHitParticle.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[2] = bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]];
					}
					// Runs even when the bullet data was already cached, so every gun type gets
					// its bulletData links on first load.
					gunData[gun].bulletData[i] = bulletData[gunData[gun].bulletDataID[i]];
				}
			}
		}
		
		GameObject tempGun = (GameObject)Instantiate(Resources.Load(gunData[gun].objectPath,typeof(GameObject)));
		tempGun.name = gunData[gun].gunName;
		Wars_LocalGunData tempLocalData = tempGun.AddComponent<Wars_LocalGunData>();
		tempGun.GetComponent<Wars_ApplyData>().ApplyGunData(tempLocalData.transform);
		tempLocalData.gameObject.AddComponent<Wars_NavalGun>();
		
		// One particle and one sound per fire position; an out-of-range particle index leaves that
		// entry at the array's default null.
		tempLocalData.data.gunFire = new ParticleSystem[tempLocalData.data.firePosition.Length];
		tempLocalData.data.fireSound = new AudioSource[tempLocalData.data.firePosition.Length];
		for(int j=0;j < tempLocalData.data.firePosition.Length;j++){
			
			if(gunData[gun].particleUse >= 0 && gunData[gun].particleUse < path.gunFire.Length){
				tempLocalData.data.gunFire[j] = ((GameObject)Instantiate(Resources.Load<GameObject>(path.gunFire[gunData[gun].particleUse]))).GetComponent<ParticleSystem>();
				// Fire particles are parented to this tutorial object at local zero.
				tempLocalData.data.gunFire[j].transform.parent = transform;
				tempLocalData.data.gunFire[j].transform.localPosition = Vector3.zero;
				tempLocalData.data.gunFire[j].transform.localEulerAngles = Vector3.zero;
			}
			
			if(gunData[gun].soundUse >= 0 && gunData[gun].soundUse < path.soundEffect.Length){
				tempLocalData.data.fireSound[j] = ((GameObject)Instantiate(Resources.Load<GameObject>(path.soundEffect[gunData[gun].soundUse]))).GetComponent<AudioSource>();
				Wars_Values.ResetTransformation(tempLocalData.data.fireSound[j].transform,transform);
			}else{
				tempLocalData.data.fireSound[j] = null;
			}
		}
		
		tempLocalData.InitialLocalGun(gunData[gun],transform);
		Wars_ShipLocalValue tempValue = ship.GetComponent<Wars_ShipLocalValue>();
		// Same slot fallback as DeployElements, so both agree on the slot used.
		if(sets >= tempValue.gunMounted.Length){
			sets = 0;
		}
		tempValue.ApplyGunToObject(tempLocalData,sets);
		// Ammo is stored in single rounds: 10 default binds of 2 rounds each give 20.
		tempLocalData.bullets[0] = gunData[gun].defaultBulletCount[0] * gunData[gun].bind;
		tempLocalData.bullets[1] = gunData[gun].defaultBulletCount[1] * gunData[gun].bind;
		tempLocalData.bulletType[0] = gunData[gun].defaultBulletType[0];
		tempLocalData.bulletType[1] = gunData[gun].defaultBulletType[1];
		
		// The gun sits at its mount point facing the slot's defaultAngle about the vertical axis.
		tempLocalData.transform.parent = tempValue.gunPos[sets];
		tempLocalData.transform.localPosition = Vector3.zero;
		tempLocalData.transform.localEulerAngles = new Vector3(0, tempValue.shipData.gunSets[sets].defaultAngle,0);
	}
	
	/// <summary>
	/// Order matters: input, flashes, hint motion and the fade run first, then the fade midpoint
	/// event, bounds reset, camera, movement and aim clamps, the step checks, and finally the
	/// turret thread dispatch.
	/// </summary>
	void Update () {
			MousePositionCheck(0);
			if(Input.GetMouseButtonDown(0)){
				MouseDownCheck(0);
			}else if(Input.GetMouseButtonUp(0)){
				MouseUpAsButtonCheck(0);
			}
		
		// flashTimer is a sawtooth from 0 to 0.5 seconds, used to brighten colors from 0.5 to 1.0.
		flashTimer += Time.deltaTime;
		if(flashTimer > 0.5f){
			flashTimer = 0f;
		}
		// Flashing runs only on an action step; when action changes, the previous texture goes
		// back to grey 0.5 with its alpha kept.
		if(step == actions[action]){
			if(lastAction != action){
				if(flashTexture[lastAction] != null){
					flashTexture[lastAction].color = new Color(0.5f,0.5f,0.5f,flashTexture[lastAction].color.a);
				}
				lastAction = action;
			}
			if(flashTexture[lastAction] != null){
				flashTexture[lastAction].color = new Color(0.5f + flashTimer,0.5f + flashTimer,0.5f + flashTimer,flashTexture[lastAction].color.a);
			}
		}
		
	
		
		
		// The indicator sits at the player's x and z at its own height, turns toward the target,
		// then keeps only its yaw with a 180 roll.
		if(directionIndicator != null){
			directionIndicator.transform.position = new Vector3(playerObject.transform.position.x,directionIndicator.transform.position.y,playerObject.transform.position.z);
			directionIndicator.transform.LookAt(directionIndicatorTarget);
			directionIndicator.transform.eulerAngles = new Vector3(0f,directionIndicator.transform.eulerAngles.y,180f);
		}
		
		// On a step change the hand textures are unloaded and the one for the new step is loaded;
		// some steps use a negative height for the same texture.
		if(finger.gameObject.activeInHierarchy){
			if(lastFingerStep != step){
				fingerTimer = 0f;
				if(finger.texture != null){
					Resources.UnloadAsset(finger.texture);
					finger.texture = null;
					Resources.UnloadUnusedAssets();
				}
				if(finger2.texture != null){
					Resources.UnloadAsset(finger2.texture);
					finger2.texture = null;
					Resources.UnloadUnusedAssets();
				}
				if(step == actions[0] || step == actions[1]){
					finger.texture = Resources.Load<Texture>("Interface/COMMON/Tutorial/GUI_HandTips_Up");
					finger.pixelInset = new Rect(0f, 0f, 150f * GUITextureSizeMultiplier, 250f * GUITextureSizeMultiplier);
				}else if(step >= actions[3] &&  step <= actions[5]){
					finger.texture = Resources.Load<Texture>("Interface/COMMON/Tutorial/GUI_HandTips_Up");
					finger.pixelInset = new Rect(0f, 0f, 150f * GUITextureSizeMultiplier, -250f * GUITextureSizeMultiplier);
				}else if(step == actions[6]){
					finger.texture = Resources.Load<Texture>("interface/COMMON/Tutorial/GUI_HandTips_Right");
					finger.pixelInset = new Rect(0f, 0f, 250f * GUITextureSizeMultiplier, 150f * GUITextureSizeMultiplier);
				}else if(step == actions[7]){
					finger.texture = Resources.Load<Texture>("Interface/COMMON/Tutorial/GUI_HandTips_Up");
					finger2.texture = Resources.Load<Texture>("Interface/COMMON/Tutorial/GUI_HandTips_Up");
					finger.pixelInset = new Rect(0f, 0f, 150f * GUITextureSizeMultiplier, 250f * GUITextureSizeMultiplier);
					finger2.pixelInset = new Rect(0f, 0f, -150f * GUITextureSizeMultiplier, 250f * GUITextureSizeMultiplier);
				}else if(step == actions[8]){
					finger.texture = Resources.Load<Texture>("interface/COMMON/Tutorial/GUI_HandTips_Right");
					finger.pixelInset = new Rect(0f, 0f, 250f * GUITextureSizeMultiplier, 150f * GUITextureSizeMultiplier);
				}else if(step >= actions[10]){
					finger.texture = Resources.Load<Texture>("Interface/COMMON/Tutorial/GUI_HandTips_Up");
					finger.pixelInset = new Rect(0f, 0f, 150f * GUITextureSizeMultiplier, -250f * GUITextureSizeMultiplier);
				}
			}
			// 1.3 second loop: for the first second x = t*1920 - 1035 clamped to -460..310, so t =
			// 0.5 gives -75; for the last 0.3 seconds the hand is parked at -10000, off screen.
			if(step == actions[0]){
				fingerTimer += Time.deltaTime;
				if(fingerTimer >= 1.3f){
					fingerTimer -= 1.3f;
				}
				finger.transform.position = new Vector3(0.5f,0.5f,20f);
				Rect temp = finger.pixelInset;
				if(fingerTimer <= 1f){
					temp.x = Mathf.Clamp(fingerTimer * 1920f - 1035f,-460f,310);
				}else{
					temp.x = -10000f;
				}
				temp.y = 0;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step == actions[1]){
				fingerTimer += Time.deltaTime;
				if(fingerTimer >= 1.3f){
					fingerTimer -= 1.3f;
				}
				finger.transform.position = new Vector3(0.5f,0.5f,20f);
				Rect temp = finger.pixelInset;
				if(fingerTimer <= 1f){
					temp.x = Mathf.Clamp((1f - fingerTimer) * 1920f - 1035f,-460f,310f);
				}else{
					temp.x = -10000f;
				}
				temp.y = 0;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step >= actions[3] && step <= actions[4]){
				finger.transform.position = new Vector3(0f,0f,20f);
				Rect temp = finger.pixelInset;
				temp.x = 190f;
				temp.y = 830f + Mathf.Sin(Time.time * 8f) * 80f;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step == actions[5]){
				finger.transform.position = new Vector3(0.5f,0.5f,20f);
				Rect temp = finger.pixelInset;
				Vector3 targetOnScreen = Camera.main.WorldToScreenPoint(otherObject[1].transform.position);
				temp.x = targetOnScreen.x - Screen.width/2f - 75f * GUITextureSizeMultiplier;
				temp.y = 500f + Mathf.Sin(Time.time * 8f) * 80f;
				temp.y *= GUITextureSizeMultiplier;
				// A negative dot product means the target lies on the camera's side of the player,
				// so the hand is parked off screen.
				if(Vector3.Dot(otherObject[1].transform.position - playerObject.transform.position,playerObject.transform.position - Camera.main.transform.position) < 0){
					temp.x = -10000f;
				}
				finger.pixelInset = temp;
			}else if(step == actions[6]){
				fingerTimer += Time.deltaTime;
				if(fingerTimer >= 2f){
					fingerTimer -= 2f;
				}
				finger.transform.position = new Vector3(1f,0f,20f);
				Rect temp = finger.pixelInset;
				temp.x = -590f;
				if(fingerTimer <= 1f){
					temp.y = (1f - fingerTimer) * 410f;
				}else{
					temp.y = (fingerTimer - 1f) * 410f;
				}
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step == actions[7]){
				fingerTimer += Time.deltaTime;
				if(fingerTimer >= 1.3f){
					fingerTimer -= 1.3f;
				}
				finger.transform.position = new Vector3(0.5f,0.5f,20f);
				finger2.transform.position = new Vector3(0.5f,0.5f,20f);
				Rect temp = finger.pixelInset;
				if(fingerTimer <= 1f){
					temp.x = Mathf.Clamp(fingerTimer * 540f,50f,400f);
				}else{
					temp.x = -10000f;
				}
				temp.y = 0;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
				
				temp = finger2.pixelInset;
				if(fingerTimer <= 1f){
					temp.x = Mathf.Clamp(fingerTimer * -540f,-400f,-50f);
				}else{
					temp.x = -10000f;
				}
				temp.y = 0;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger2.pixelInset = temp;
			}else if(step == actions[8]){
				finger.transform.position = new Vector3(1f,0f,20f);
				Rect temp = finger.pixelInset;
				temp.x = -870 + Mathf.Sin(Time.time * 8f) * 60f;
				temp.y = 30f;
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step == actions[10]){
				finger.transform.position = new Vector3(0.5f,0f,20f);
				Rect temp = finger.pixelInset;
				temp.x = -75f;
				temp.y = 430f + 50f * Mathf.Sin(Time.time * 8f);
				temp.x *= GUITextureSizeMultiplier;
				temp.y *= GUITextureSizeMultiplier;
				finger.pixelInset = temp;
			}else if(step == actions[11]){
				finger.transform.position = new Vector3(0.5f,0.5f,20f);
				Rect temp = finger.pixelInset;
				Vector3 targetOnScreen = Camera.main.WorldToScreenPoint(otherObject[2].transform.position);
				temp.x = targetOnScreen.x - Screen.width/2f - 75f * GUITextureSizeMultiplier;
				temp.y = 500f + Mathf.Sin(Time.time * 8f) * 80f;
				temp.y *= GUITextureSizeMultiplier;
				if(Vector3.Dot(otherObject[2].transform.position - playerObject.transform.position,playerObject.transform.position - Camera.main.transform.position) < 0){
					temp.x = -10000f;
				}
				finger.pixelInset = temp;
			}
			lastFingerStep = step;
		}
		
		// Bobs 2 units with a 3 rad/s sine and spins 20 degrees per second, wrapped past 360.
		if(targetPositionIndicator.activeInHierarchy){
			Vector3 targetPos = targetPositionIndicator.transform.position;
			targetPos.y = 2f * Mathf.Sin(Time.time * 3f);
			targetPositionIndicator.transform.position = targetPos;
			
			targetPos = targetPositionIndicator.transform.eulerAngles;
			targetPos.y += Time.deltaTime * 20f;
			if(targetPos.y > 360f){
				targetPos.y -= 360f;
			}
			targetPositionIndicator.transform.eulerAngles = targetPos;
		}
		
		if(nextText.gameObject.activeSelf){
			// Alpha follows flashTimer from 0.5 upward; flashTimer 0.25 gives 1.0.
			nextText.color = new Color(nextText.color.r,nextText.color.g,nextText.color.b,flashTimer / 0.5f + 0.5f);
		}
		if(arrow.gameObject.activeSelf){
			// Takes its alpha from the current action's flash texture, so that texture must exist
			// while this arrow is shown.
			arrow.color = new Color(0.5f + flashTimer,0.5f + flashTimer,0.5f + flashTimer,flashTexture[action].color.a);
		}
		if(arrow1.gameObject.activeSelf){
			arrow1.color = new Color(0.5f + flashTimer,0.5f + flashTimer,0.5f + flashTimer,flashTimer);
		}
		if(arrow2.gameObject.activeSelf){
			arrow2.color = new Color(0.5f + flashTimer,0.5f + flashTimer,0.5f + flashTimer,flashTimer);
		}
		
		// The black screen is turned on only on the first frame, when the timer still equals the
		// interval it was just set to.
		if(blackScreenTimer > 0f){
			if(blackScreenTimer == blackScreenTimerInterval){
				playerControl.blackScreen.gameObject.SetActive(true);
			}
			blackScreenTimer -= Time.deltaTime;
			// With interval 1, alpha rises as 1 - t from 0 to 0.5 while t falls to 0.5, then falls
			// as t back to 0.
			if(blackScreenTimer > blackScreenTimerInterval/2f){
				playerControl.blackScreen.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,1f - blackScreenTimer/blackScreenTimerInterval);
			}else{
				playerControl.blackScreen.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,blackScreenTimer/blackScreenTimerInterval);
			}
			
			if(blackScreenTimer <= 0f){
				blackScreenTimer = 0;
				playerControl.blackScreen.gameObject.SetActive(false);	
			}
		}
		// True on the one frame before the timer crosses half the interval (interval 1, timer
		// 0.55, frame 0.1 gives 0.45 next), so it fires once per fade while the screen is darkest.
		if(blackScreenTimer - Time.deltaTime < blackScreenTimerInterval/2f && blackScreenTimer > blackScreenTimerInterval/2f){
			// Makes otherObject[1] an enemy and moves the player while the screen is dark; camRot
			// = faceAngle - 210 wrapped upward, so a face angle of 180 gives 330.
			if(step == actions[5]){
				DisplayStepString();
				otherObject[1].playerTeam = 1;
				playerControl.AddEnemy(otherObject[1]);
				finger.gameObject.SetActive(true);
				directionIndicator.SetActive(true);
				directionIndicatorTarget = otherObject[1].transform.position;
				
				float tempAngle = playerObject.faceAngle;
				playerObject.gameObject.SetActive(false);
				playerObject.transform.eulerAngles = new Vector3(0f,210f,0f);
				playerObject.transform.position = new Vector3(58f,0f,-128f);
				playerControl.camRot = tempAngle - 210f;
				if(playerControl.camRot < 0){playerControl.camRot += 360f;}
				playerObject.GetComponent<Wars_ShipManager>().ShipManageToStop();
				playerObject.gameObject.SetActive(true);
			}else if(step == actions[9]){
				step++;
				action++;
				DisplayStepString();
				finger.gameObject.SetActive(false);
				targetPositionIndicator.SetActive(false);
				playerObject.objectSpeed = playerObject.turnAngle = 0f;
				playerControl.ResetJoyStickPosition();
				playerControl.ResetJoyStickSteerPosition();
				playerControl.SetTelegraphPos(0f);
				
				directionIndicator.gameObject.SetActive(true);
				directionIndicatorTarget = otherObject[2].transform.position;
				float tempAngle = playerObject.faceAngle;
				playerObject.gameObject.SetActive(false);
				playerObject.transform.eulerAngles = new Vector3(0f,210f,0f);
				playerControl.camRot = tempAngle - 210f;
				if(playerControl.camRot < 0){playerControl.camRot += 360f;}
				playerObject.GetComponent<Wars_ShipManager>().ShipManageToStop();
				playerObject.gameObject.SetActive(true);
			}
		}
		
		// Leaving the ±450 square on x or z puts the ship back at (34,0,-30) facing 225 and stops
		// it.
		if(Mathf.Abs(playerObject.transform.position.x) > 450 || Mathf.Abs(playerObject.transform.position.z) > 450){
			playerObject.gameObject.SetActive(false);
			playerObject.transform.position = new Vector3(34f,0f,-30f);
			playerObject.transform.eulerAngles = new Vector3(0f,225f,0f);
			playerObject.GetComponent<Wars_ShipManager>().ShipManageToStop();
			playerObject.gameObject.SetActive(true);
		}
		// Camera rules per step: 0 before actions[0], only rising during it, only falling during
		// actions[1], held once it lies between 260 and 290 at actions[5], and fixed later from
		// the value caught when lastCamRot holds 9999.
		if(step < actions[0]){
			playerControl.camRot = 0;
		}else if(step == actions[0]){
			if(lastCamRot > playerControl.camRot){
				playerControl.camRot = lastCamRot;
			}
			lastCamRot = playerControl.camRot;
		}else if(step == actions[1]){
			if(lastCamRot < playerControl.camRot){
				playerControl.camRot = lastCamRot;
			}
			lastCamRot = playerControl.camRot;
		}else if(step == actions[5]){
			if(lastCamRot > 260 && lastCamRot < 290){
				playerControl.camRot = lastCamRot;
			}
			lastCamRot = playerControl.camRot;
		}else if(step >= actions[6] && step <= actions[8]){
			if(lastCamRot == 9999){
				lastCamRot = playerControl.camRot + 360;
			}
			playerControl.camOffset = 0;
			playerControl.camRot = lastCamRot;
		}else if(step >= actions[10] && step <= actions[11]){
			if(lastCamRot == 9999){
				lastCamRot = playerControl.camRot;
			}
			playerControl.camOffset = 0;
			playerControl.camRot = lastCamRot;
		}
		
		
		// && binds tighter than ||, so the ship is held still up to actions[2], after actions[9]
		// and from just after actions[4] through actions[8]; elsewhere buttons 2 and 25 work.
		if(step <= actions[2] || step > actions[9] || step > actions[4] && step <= actions[8]){
			playerControl.ResetJoyStickPosition();
			playerControl.SetTelegraphPos(0f);
			playerObject.objectSpeed = 0;
			playerObject.turnAngle = 0f;
			playerControl.clickButton[2].disabled = true;
			playerControl.clickButton[25].disabled = true;
		}else{
			playerControl.clickButton[2].disabled = false;
			playerControl.clickButton[25].disabled = false;
		}
		
		// Aim is 0 before actions[6], free during actions[6] so the player can set it, and fixed
		// at 0.34 through actions[7] and actions[8].
		if(step < actions[6]){
			playerObject.shootAngle = 0f;
		}else if(step >= actions[7] && step <= actions[8]){
			playerObject.shootAngle = 0.34f;//max up
		}
		// Through lastFocus, focus can only rise during actions[7]; a drop is reset to the highest
		// value reached.
		if(step < actions[7]){
			playerObject.focusAngle = 0;
		}else if(step == actions[7]){
			if(lastFocus < playerObject.focusAngle){
				lastFocus = playerObject.focusAngle;
			}else if(lastFocus > playerObject.focusAngle){
				playerObject.focusAngle = lastFocus;
			}
		}else if(step == actions[8]){
			playerObject.focusAngle = 6f;
		}
		
		
		// The checks below test only the current step and each advances at most once per frame.
		if(step == actions[0]){
			if(playerControl.camRot > 80 && playerControl.camRot < 100){
				step++;
				action++;
				DisplayStepString();
				directionIndicatorTarget = new Vector3(34f,0f,-60f);
			}
		}else if(step == actions[1]){
			// Passes when camRot is below 10 or above 360.
			if(playerControl.camRot > 360 || playerControl.camRot < 10){
				step++;
				action++;
				DisplayStepString();
				finger.gameObject.SetActive(false);
				directionIndicator.gameObject.SetActive(false);
			}
		}else if(step == actions[3]){
			// Within 10 units of the marker the message box with id 66 opens; its buttons are
			// handled in MouseButtonClick.
			if(Vector3.Distance(playerObject.transform.position,targetPositionIndicator.transform.position) < 10f){
				ShowMessageBox(66,3,true);
				step++;
				action++;
				DisplayStepString();
			}
		}else if(step == actions[4]){
			if(Vector3.Distance(playerObject.transform.position,targetPositionIndicator.transform.position) < 10f){
				step++;
				action++;
				DisplayStepString();
				targetPositionIndicator.SetActive(false);
				finger.gameObject.SetActive(false);
				playerObject.objectSpeed = playerObject.turnAngle = 0f;
				playerControl.ResetJoyStickPosition();
				playerControl.ResetJoyStickSteerPosition();
				playerControl.SetTelegraphPos(0f);
				directionIndicator.gameObject.SetActive(false);
			}
		}else if(step == actions[5]){
			// Passes once the player has locked onto otherObject[1], which AddEnemy made a target
			// at the fade midpoint.
			if(playerControl.lockedTarget == otherObject[1]){
				step++;
				action++;
				DisplayStepString();
				gunControls.SetActive(true);
				playerControl.clickButton[4].disabled = false;
				playerControl.clickButton[5].disabled = false;
				playerControl.clickButton[6].gameObject.SetActive(false);
				playerControl.clickButton[16].disabled = false;
				playerControl.clickButton[17].disabled = false;
				playerObject.shootAngle = 0f;
				for(int i=0;i < playerObject.gunMounted.Length;i++){
					if(playerObject.gunMounted[i] != null){
						playerObject.gunMounted[i].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
					}
				}
				// 9999 tells the camera rules to capture the current angle on the next frame.
				lastCamRot = 9999;
			}
		}else if(step == actions[6]){
			// The window 0.325 to 0.355 brackets the 0.34 the next steps hold the aim at.
			if(playerObject.shootAngle >= 0.325f && playerObject.shootAngle <= 0.355f){
				step++;
				action++;
				DisplayStepString();
			}
		}else if(step == actions[7]){
			if(playerObject.focusAngle >= 6f){
				step++;
				action++;
				DisplayStepString();
				playerControl.clickButton[6].disabled = false;
				playerControl.clickButton[6].gameObject.SetActive(true);
				// Six hits of any bullet type on otherObject[1] are needed during actions[8].
				dummyHealth = 6;
			}
		}else if(step == actions[8]){
			if(dummyHealth <= 0){
				step++;
				action++;
				DisplayStepString();
				otherObject[1].sunk = true;
				magazineExplosion.transform.position = otherObject[1].transform.position;
				magazineExplosion.Play();
				shootSetting.SetActive(true);
				finger.gameObject.SetActive(false);
				directionIndicator.gameObject.SetActive(false);
			}
		}else if(step == actions[9]){
			// The zero-timer check stops a running fade from being restarted while the ship stays
			// near the marker.
			if(Vector3.Distance(playerObject.transform.position,targetPositionIndicator.transform.position) < 10f && blackScreenTimer == 0f){
				blackScreenTimer = blackScreenTimerInterval;
			}
		}else if(step == actions[10]){
			// Passes once the player switches to weapon set 1.
			if(playerControl.weaponSet == 1){
				step++;
				action++;
				DisplayStepString();
				gunControls.SetActive(true);
				movements.SetActive(true);
				shootSetting.SetActive(true);
				steer.SetActive(true);
				joyStick.SetActive(true);
				otherObject[2].playerTeam = 1;
				playerControl.AddEnemy(otherObject[2]);
				playerControl.SetFocusValue(0f);
				playerObject.focusAngle = 0f;
				// Only one hit is needed here, but TutorialEnemyHit counts only bullet type 3 at
				// this step.
				dummyHealth = 1;
				lastCamRot = 9999;
			}
		}else if(step == actions[11]){
			if(dummyHealth <= 0){
				step++;
				action++;
				DisplayStepString();
				otherObject[2].sunk = true;
				finger.gameObject.SetActive(false);
				directionIndicator.gameObject.SetActive(false);
			}
		}
		
		
		// The flag is cleared before queueing and set again at the end of ThreadUpdate, so a new
		// job is queued only after the previous one has finished.
		if(canUseThread){
			canUseThread = false;
			ThreadPool.QueueUserWorkItem(delegate { ThreadUpdate(); });
		}
	}
	
	private bool canUseThread = true;
	private Thread warsThread;
	private bool useLp;
	/// <summary>
	/// Rotates every assigned and initialized turret of the ships in playerObj; each slot has its
	/// own try, so one failing gun is logged and the rest still run and the flag is still reset.
	/// </summary>
	private void ThreadUpdate (){
		for(int i=0;i < playerObj.Count;i++){
			for(int j=0;j < playerObj[i].gunMounted.Length;j++){
				try{
				if(playerObj[i].gunAssinged[j] && playerObj[i].gunMounted[j].init){
					playerObj[i].gunMounted[j].gunObject.TurretRotation();
					if(useLp && playerObj[i].gunMounted[j].gunObject.shipValue.isPlayer){
						playerObj[i].gunMounted[j].gunObject.LandPoint();
					}
				}
				}catch(Exception e){Debug.Log(e.ToString());}
			}
		}
		canUseThread = true;
	}
	
	/// <summary>
	/// Counts a hit only when both the target and the step match: any hit on otherObject[1] at
	/// actions[8], or a type 3 hit on otherObject[2] at actions[11].
	/// </summary>
	public void TutorialEnemyHit(Wars_ShipLocalValue target,int bulletType){
		if(target.Equals(otherObject[1]) && step == actions[8]){
			dummyHealth--;
		}
		if(target.Equals(otherObject[2]) && step == actions[11]){
			if(bulletType == 3){
				dummyHealth--;
			}
		}
	}
	
	//================ IGUI ===============//
	
	override public void MouseButtonClick(int mouseID,int type,int button){
		// type -1 is ignored, type 1 handles the message box, type 3 handles tutorial taps, and
		// the per-step setup at the end then runs for the step now current.
		if(type == -1){return;}
		if(type == 1){
			// Button 0 continues to a second marker at (60,0,-120), toggling it off and on around
			// the move; any other button rewinds to step 5 and action 2, restores the start pose
			// and shows the three steering buttons again.
			if(messageBuffer[0].message == 66){
				if(button == 0){
					ClearTopMessage();
					step++;
					DisplayStepString();
					targetPositionIndicator.SetActive(false);
					targetPositionIndicator.transform.position = new Vector3(60,0,-120);
					targetPositionIndicator.SetActive(true);
					directionIndicatorTarget = targetPositionIndicator.transform.position;
				}else{
					ClearTopMessage();
					step = 5;
					action = 2;
					playerObject.GetComponent<Wars_ShipManager>().ShipManageToStop();
					playerObject.transform.position = new Vector3(34f,0f,0f);
					playerObject.transform.eulerAngles = new Vector3(0f,180f,0f);
					clickButton[1].gameObject.SetActive(true);
					clickButton[2].gameObject.SetActive(true);
					clickButton[3].gameObject.SetActive(true);
					DisplayStepString();
				}
			}
		}else if(type == 3){
			// Off an action step, button 0 moves to the next text; text is not shown from
			// actions[5] through actions[6] because those strings are shown by the fade midpoint
			// and the step checks.
			if(step != actions[action]){
				if(button == 0){
					step++;
					if(step < actions[5] || step > actions[6]){DisplayStepString();}
				}
			}else{
				// On an action step buttons 1 to 3 pick steering mode 0, 1 or 2, save it with
				// AutoCenter on, hide the three buttons and stop the ship.
				if(button >= 1 && button <= 3){
					if(button == 1){
						dialogue.steerControl = 0;
						dialogue.autoCenter = true;
						PlayerPrefs.SetInt("SteerControl",0);
					}else if(button == 2){
						dialogue.steerControl = 1;
						dialogue.autoCenter = true;
						PlayerPrefs.SetInt("SteerControl",1);
					}else if(button == 3){
						dialogue.steerControl = 2;
						dialogue.autoCenter = true;
						PlayerPrefs.SetInt("SteerControl",2);
					}
					PlayerPrefs.SetInt("AutoCenter",1);
					step++;
					action++;
					DisplayStepString();
					clickButton[1].gameObject.SetActive(false);
					clickButton[2].gameObject.SetActive(false);
					clickButton[3].gameObject.SetActive(false);
					playerObject.trueSpeed = playerObject.trueTurn = 0f;
					playerObject.GetComponent<Wars_ShipManager>().ShipManageToStop();
				}
			}
		}
		// This block runs on every accepted click while the step matches, not only on the click
		// that reached it.
		if(step == actions[0]){
			finger.gameObject.SetActive(true);
			directionIndicator.SetActive(true);
			directionIndicatorTarget = otherObject[0].transform.position;
		}else if(step == actions[2]){
			clickButton[1].gameObject.SetActive(true);
			clickButton[2].gameObject.SetActive(true);
			clickButton[3].gameObject.SetActive(true);
		}else if(step == actions[3]){
			steer.SetActive(true);
			joyStick.SetActive(true);
			movements.SetActive(true);
			playerControl.clickButton[1].disabled = false;
			playerControl.clickButton[2].disabled = false;
			playerControl.clickButton[10].disabled = false;
			playerControl.clickButton[24].disabled = false;
			playerControl.clickButton[25].disabled = false;
			playerControl.LoadSteerControl();
			targetPositionIndicator.transform.position = new Vector3(57.562836f,0,-61.99097f);
			targetPositionIndicator.SetActive(true);
			finger.gameObject.SetActive(true);
			directionIndicator.SetActive(true);
			directionIndicatorTarget = targetPositionIndicator.transform.position;
		}else if(step == actions[5]){
			// Starts the fade only once: not while one is running, and not after otherObject[1]
			// has been made an enemy.
			if(blackScreenTimer == 0 && otherObject[1].playerTeam != 1){
				blackScreenTimer = blackScreenTimerInterval;
			}
		}else if(step == actions[9]){
			targetPositionIndicator.transform.position = new Vector3(87f,0,-217f);
			targetPositionIndicator.SetActive(true);
			directionIndicator.SetActive(true);
			directionIndicatorTarget = targetPositionIndicator.transform.position;
		}else if(step == actions[10]){
			playerControl.clickButton[7].disabled = false;
			playerControl.clickButton[8].disabled = false;
			gunControls.SetActive(false);
			movements.SetActive(false);
			shootSetting.SetActive(false);
			steer.SetActive(false);
			joyStick.SetActive(false);
			weaponSets.SetActive(true);
			finger.gameObject.SetActive(true);
		}else if(step == 21 && blackScreenTimer == 0f){
			blackScreenTimerInterval = 5f;
			blackScreenTimer = blackScreenTimerInterval;
			playerControl.endGameTimer = 0;
			playerControl.ReturnMenuNow();
			
			if(!PhotonGlobal.PS.ServerConnected){
				playerControl.targetScene = "TitleWars";
				if(dialogue.steerControl == 0 && PlayerPrefs.GetInt("SteerControl") != 0){
					PlayerPrefs.SetInt("SteerControl",0);
				}else if(dialogue.steerControl == 1 && PlayerPrefs.GetInt("SteerControl") != 1){
					PlayerPrefs.SetInt("SteerControl",1);
				}
				if(dialogue.steerControl == 2 && PlayerPrefs.GetInt("SteerControl") != 2){
					PlayerPrefs.SetInt("SteerControl",2);
				}
				if(dialogue.autoCenter && PlayerPrefs.GetInt("AutoCenter") != 1){
					PlayerPrefs.SetInt("AutoCenter",1);
				}else if(!dialogue.autoCenter && PlayerPrefs.GetInt("AutoCenter") != 0){
					PlayerPrefs.SetInt("AutoCenter",0);
				}
			}
			dialogue.needTutorial = false;
		}
	}
	
	/// <summary>
	/// Steps past the end of the string list leave the old text; the literal backslash-n pairs in
	/// the data become line breaks, and the "next" prompt is hidden on action steps.
	/// </summary>
	void DisplayStepString(){
		if(step < turString.shipData.Length){
			turText.text = turString.shipData[step].Replace("\\n","\n");
			if(step == actions[action]){
				nextText.gameObject.SetActive(false);
			}else if(!nextText.gameObject.activeSelf){
				nextText.gameObject.SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// lastFocus and lastCamRot hold the ratchet values for the focus and camera rules in Update;
	/// 9999 in lastCamRot means capture on the next frame.
	/// </summary>
	float lastAngle,lastFocus,lastCamRot;
}
