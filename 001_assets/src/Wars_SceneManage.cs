/*
 * Builds and runs a naval battle scene. On load it reads the mission or match settings, sets up
 * the sea, fog, skybox, map and music, and tells the server the scene is loaded. Network handlers
 * registered in Awake deliver ship creation, placement, armor, gun and damage messages. The
 * placement, armor, gun and status parts are queued and drained one entry per frame in Update
 * until their target ship exists in playerObj, the viewID-keyed dictionary every handler shares.
 * Each applied part calls CalculateDisplacement, which activates a ship only once its hull, gun
 * and armor weights match its displacement. A thread-pool work item rotates turrets, while
 * FixedUpdate sends the local ship's changed values at about 15 Hz and runs capture-point checks
 * in multiplayer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class Wars_SceneManage : MonoBehaviour
{
	/// <summary>
	/// Pending gun-slot message. gun indexes gunData, sets is the slot on the ship, and the two
	/// type/count pairs become the mounted gun's bulletType and bullets entries. It waits in
	/// gunBuffer until AssignGunToObject can place it.
	/// </summary>
	[Serializable]
	public class GunsBuffer{
		public int 		gun;
		public int		sets;
		public int		viewID;
		public int		typeA;
		public int		typeB;
		public int		bulletA;
		public int		bulletB;

		/// <summary>
		/// Arguments come in type/count pairs (typeA, bulletA, typeB, bulletB), not in field
		/// declaration order, so callers must pass them in this order.
		/// </summary>
		public GunsBuffer(int gun, int sets, int viewID, int typeA, int bulletA, int typeB, int bulletB){
			this.gun		= gun;
			this.sets		= sets;
			this.viewID		= viewID;
			this.typeA		= typeA;
			this.bulletA	= bulletA;
			this.typeB		= typeB;
			this.bulletB	= bulletB;
		}
	}

	/// <summary>
	/// Pending armor message. The F, M and R values fill index 0, 1 and 2 of deckArmor and
	/// beltArmor in AssignArmorToShip, and CalculateDisplacement weighs them by per-level armor
	/// weights.
	/// </summary>
	[Serializable]
	public class ArmorBuffer{
		public int viewID;
		public int	deckF;
		public int	deckM;
		public int	deckR;
		public int	beltF;
		public int	beltM;
		public int	beltR;

		public ArmorBuffer(int viewID, int deckF, int deckM, int deckR, int beltF, int beltM, int beltR){
			this.viewID		= viewID;
			this.deckF		= deckF;
			this.deckM		= deckM;
			this.deckR		= deckR;
			this.beltF		= beltF;
			this.beltM		= beltM;
			this.beltR		= beltR;
		}
	}

	/// <summary>
	/// Pending placement message. AssignDataToShip copies name, squad and level onto the ship and
	/// places it at pos with a yaw of rot degrees.
	/// </summary>
	[Serializable]
	public class ShipBuffer{
		public int		viewID;
		public string	shipName;
		public string 	squad;
		public int		level;
		public Vector3	pos;
		public float	rot;

		public ShipBuffer(int viewID, string shipName, string squad, int level, Vector3 pos, float rot){
			this.viewID		= viewID;
			this.shipName	= shipName;
			this.squad		= squad;
			this.level		= level;
			this.pos		= pos;
			this.rot		= rot;
		}
	}

	/// <summary>
	/// Pending damage message. The nine armor values overwrite deck, beltLeft and beltRight of the
	/// ship keyed by p, hp replaces that ship's hit points, and the ship keyed by s is only used to
	/// pick officer audio in ApplyStatusToShip.
	/// </summary>
	[Serializable]
	public class BattleStatus{
		public int 		deckf;
		public int		deckm;
		public int		deckr;
		public int		blf;
		public int		blm;
		public int		blr;
		public int		brf;
		public int		brm;
		public int		brr;
		public int		hp;
		public int		s;
		public int		p;

		public BattleStatus(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp, int s, int p){
			this.deckf	= deckf;
			this.deckm	= deckm;
			this.deckr	= deckr;
			this.blf	= blf;
			this.blm	= blm;
			this.blr	= blr;
			this.brf	= brf;
			this.brm	= brm;
			this.brr	= brr;
			this.hp		= hp;
			this.s		= s;
			this.p		= p;
		}
	}

	/// <summary>
	/// Guards the turret work item. Update queues ThreadUpdate only while this is true and clears
	/// it before queuing; ThreadUpdate sets it back at its end, so at most one run is in flight.
	/// </summary>
	private bool 							canUseThread	= true;

	/// <summary>
	/// Awake assigns clips to bgms[0] and bgms[1], so the array needs at least two sources.
	/// </summary>
	public AudioSource[]					bgms;

	/// <summary>
	/// These caches have one slot per entry of the matching path array and share its ids. A slot
	/// stays null until a lazy loader fills it from Resources; every ship or gun with that id then
	/// shares the loaded object.
	/// </summary>
	public Wars_ObjectData[]				shipData;
	/// <summary>
	/// Local player's ship, set in CreatePlayerWarship when the ship's name equals
	/// dialogue.playerName. The gun queue is not drained while this is null.
	/// </summary>
	public Wars_ShipLocalValue				player;
	/// <summary>
	/// Every created ship keyed by viewID. CreatePlayerWarship adds to it, and ThreadUpdate
	/// iterates it, under a lock on this dictionary.
	/// </summary>
	public Dictionary<int,Wars_ShipLocalValue> 
											playerObj;
	public Wars_GlobalGunData[]				gunData;
	public Wars_BulletData[]				bulletData;
	/// <summary>
	/// Hit effect instances shared by every bullet type that points at the same id. Index 0, 1 and
	/// 2 of a bullet's hitParticlesID select from bulletSpray, bulletMetals and bulletGround in
	/// that order.
	/// </summary>
	public Wars_HitParticles[] 				bulletSpray;
	public Wars_HitParticles[]				bulletMetals;
	public Wars_HitParticles[]				bulletGround;

	public List<string>						loadedResource;
	public List<Material>					matUse;
	private Wars_LanguageData				dialogue;

	public List<int>						toObjNum;
	/// <summary>
	/// ReceivedGunData reads toGunNum, where -1 marks an entry that has not arrived.
	/// </summary>
	public List<int>						toGunNum;
	public List<int>						toBullet;

	/// <summary>
	/// Incoming messages wait in these lists until the ship they target exists. Update tries one
	/// entry of each list per frame.
	/// </summary>
	public List<ArmorBuffer>				armBuffer;
	public List<GunsBuffer>					gunBuffer; 		
	public List<ShipBuffer>					shipBuffer;
	public List<BattleStatus>				shipStatus;
	/// <summary>
	/// Round-robin cursors into the four queues; each wraps back to 0 once it reaches its queue's
	/// count.
	/// </summary>
	private int 							gunBufferCount;
	private int								armBufferCount;
	private	int								shipBufferCount;
	private int								shiStatusCount;

	private Wars_ResourcePath				path;			//路徑
	private Wars_MissionData				missionData;	//任務/編成資料

	public Material 						sprayColor;		//水花個體

	public List<Wars_ShipLocalValue>		teamA;			//玩家隊伍A
	public List<Wars_ShipLocalValue>		teamB;			//玩家隊伍B

	public ParticleSystem					magazineExplosion; //彈藥爆炸效果
	public ParticleSystem					smoke;			//作煙幕用
	public List<ParticleSystem>				meParts;		//彈藥爆炸效果群

	private Transform						sea;			//海面
	private Thread							warsThread;		//經過效能改進而添加的執行序
	private float							timeCounter;	//戰鬥後狀態回傳時間記錄
	/// <summary>
	/// Set together with timeCounter by GivePlayerStatus, and cleared once PlayerStatus has been
	/// sent.
	/// </summary>
	private bool							sent = false;
	/// <summary>
	/// Read from the HitPointAssist preference. When true, ThreadUpdate also calls LandPoint on the
	/// local player's guns.
	/// </summary>
	private bool							useLp = false;

	/// <summary>
	/// Created only in multiplayer; FixedUpdate skips the send pass while this is null.
	/// </summary>
	private List<Wars_ShipLocalValue>		syncShips;		//需要傳送位置訊息的船
	private float							syncTimer;		//同步位置訊息時間計數

	private float							captureTimer;	//佔據點刷新時間
	private float							captureDelayTimer = 180f;	//任務開始前戰鬥時間限制
	/// <summary>
	/// Send sequence numbers. Each is incremented after every send of its kind, so receivers can
	/// drop packets whose code is not above the last one they applied.
	/// </summary>
	private int								s_pCodePosA;	//船物A類訊息代碼
	private int								s_pCodePosB;	//船物B類訊息代碼
	private int								s_pCodeCon;		//船物C類訊息代碼

	public GUIText							tester;
	public GUIText							accountText;

	/// <summary>
	/// frame counts Update calls and frameThread counts ThreadUpdate runs; once a second they are
	/// copied into fps and fpsThread and reset.
	/// </summary>
	private float							fpsTimer;
	private int								fps;
	private int								frame;
	private int								fpsThread;
	private int								frameThread;
	/// <summary>
	/// One marker object per capture point of the match. Awake creates them hidden, and FixedUpdate
	/// shows them only after captureDelayTimer has run out.
	/// </summary>
	private GameObject[]					cp;
	private float							captureDistance;
	/// <summary>
	/// Set to 10 seconds when the local ship takes a status update as ship p. While it is above 0,
	/// no capture request is sent.
	/// </summary>
	private float							captureHitTimer;

	//==============================================================================================================

	//載入畫面調整
	private void Awake () {
		// Registers every network handler before setup; OnDestroy removes exactly the same set.
		AddNetworkEvent ();
		//=============================================================================
		this.s_pCodePosA		= 0;
		this.s_pCodePosB		= 0;
		this.s_pCodeCon			= 0;
		// Creates the shared containers that the handlers and Update rely on.
		this.matUse				= new List<Material>(0);
		this.loadedResource		= new List<string>(0);
		this.playerObj			= new Dictionary<int, Wars_ShipLocalValue>();
		this.gunBuffer			= new List<GunsBuffer>(0);
		this.shipStatus			= new List<BattleStatus>(0);
		this.toObjNum			= new List<int>(0);
		this.armBuffer			= new List<ArmorBuffer>(0);
		//==============================================================================
		if (PlayerPrefs.GetInt("HitPointAssist") == 1){
			useLp = true;
		}
		else{
			useLp = false;
		}

		// Both lookups need tagged objects already in the scene. missionData holds the weather,
		// map, match and mission tables that the rest of Awake indexes.
		path			= GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		dialogue		= GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		missionData		= Resources.Load<Wars_MissionData>("Logics/MissionData");

		// Each cache gets one slot per path entry, so an id from the network indexes the path
		// array and the cache the same way.
		shipData		= new Wars_ObjectData[path.shipData.Length];
		gunData			= new Wars_GlobalGunData[path.gunData.Length];
		bulletData		= new Wars_BulletData[path.bulletData.Length];
		bulletSpray		= new Wars_HitParticles[path.sprayData.Length];
		bulletMetals	= new Wars_HitParticles[path.hitMetalData.Length];
		bulletGround	= new Wars_HitParticles[path.hitGroundData.Length];

		// Multiplayer branch. The match entry picked by dialogue.match supplies the map, sea
		// origin, music and capture points, and the server is told the scene is loaded.
		if (dialogue.multi){
			GetComponent<Wars_ShipControls>().multiPlay = true;

			// origin[0] and origin[1] become the sea's world x and z.
			SetStageCondition(dialogue.condition, missionData.multiPlayMatch[dialogue.match].mapUse, missionData.multiPlayMatch[dialogue.match].origin[0], missionData.multiPlayMatch[dialogue.match].origin[1]);
			PlayerBattleSceneLoaded(dialogue.room, dialogue.number);

			// Picks one clip at random from each list. Random.Range with int bounds excludes the
			// upper bound, so any index from 0 to Length-1 can be chosen.
			bgms[0].clip = Resources.Load<AudioClip>(path.bgmPath[missionData.multiPlayMatch[dialogue.match].bgmUse[UnityEngine.Random.Range(0, missionData.multiPlayMatch[dialogue.match].bgmUse.Length)]]);
			bgms[1].clip = Resources.Load<AudioClip>(path.bgmPath[missionData.multiPlayMatch[dialogue.match].attBGM[UnityEngine.Random.Range(0, missionData.multiPlayMatch[dialogue.match].attBGM.Length)]]);

			// The first marker is loaded from Resources and later ones are cloned from it. Each is
			// placed at the point's 2D position (its y becomes world z) and scaled to twice the
			// radius, so a point with radius 40 gets an 80 by 80 marker.
			cp = new GameObject[missionData.multiPlayMatch[dialogue.match].capturePoint.Length];
			for (int i = 0; i < cp.Length; i++){
				if (cp[0] == null){
					cp[0] = Instantiate(Resources.Load("Objects/Markers/CaptureDisplay") as GameObject) as GameObject;
					cp[0].transform.position = new Vector3(missionData.multiPlayMatch[dialogue.match].capturePoint[0].position.x, 0f, missionData.multiPlayMatch[dialogue.match].capturePoint[0].position.y);
					cp[0].transform.localScale = new Vector3(missionData.multiPlayMatch[dialogue.match].capturePoint[0].radius * 2f, 0.5f, missionData.multiPlayMatch[dialogue.match].capturePoint[0].radius * 2f);
				}
				if (cp[i] == null){
					cp[i] = Instantiate(cp[0]) as GameObject;
					cp[i].transform.position = new Vector3(missionData.multiPlayMatch[dialogue.match].capturePoint[i].position.x, 0f, missionData.multiPlayMatch[dialogue.match].capturePoint[i].position.y);
					cp[i].transform.localScale = new Vector3(missionData.multiPlayMatch[dialogue.match].capturePoint[i].radius * 2f, 0.5f, missionData.multiPlayMatch[dialogue.match].capturePoint[i].radius * 2f);
				}
				// Every marker starts hidden; FixedUpdate shows them once captureDelayTimer
				// reaches zero.
				cp[i].gameObject.SetActive(false);
			}
		}

		else{
			// Single-player branch. The team lists exist only here, the stage comes from
			// dialogue.nation, mission and match, and each music source uses one fixed clip.
			teamA			= new List<Wars_ShipLocalValue>(0);
			teamB			= new List<Wars_ShipLocalValue>(0);

			GetComponent<Wars_ShipControls>().multiPlay = false;

			SetStageCondition(dialogue.condition, missionData.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].mapUse, 0, 0);

			bgms[0].clip = Resources.Load<AudioClip>(path.bgmPath[missionData.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].bgmUse]);
			bgms[1].clip = Resources.Load<AudioClip>(path.bgmPath[missionData.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].attBGM]);

			// Tells the server the mission scene is loaded.
			PlayerMissionLoaded(dialogue.room, dialogue.number);

			// Feeds 300 random values between 0 and 1 to the ship controls, at indices 0 to 299.
			for (int i = 0; i < 300; i++){
				GetComponent<Wars_ShipControls>().ReceiveRandomTable(i, UnityEngine.Random.value);
			}
		}

		if (dialogue.multi){
			syncShips		= new List <Wars_ShipLocalValue>(0);
		}

		// Pool of magazine explosions, starting with the scene's own instance.
		// PlayerShipBattleSunk reuses idle entries and clones a new one when all of them are
		// playing.
		meParts				= new List<ParticleSystem>(0);
		meParts.Add(magazineExplosion);

		warsThread			= new Thread(new ParameterizedThreadStart(ThreadUpdate));

		// Restarts the 180-second wait that FixedUpdate counts down before any capture point
		// appears.
		this.captureDelayTimer = 180f;

		// Shows the player name and the whole seconds elapsed in UTC since dialogue.epochStart.
		// The int cast truncates, so 90.7 seconds shows as 90.
		accountText.text	= dialogue.playerName + "," + ((int)(DateTime.UtcNow - dialogue.epochStart).TotalSeconds).ToString();
	}

	/// <summary>
	/// Unsubscribes so the shared service stops calling into a destroyed component.
	/// </summary>
	void OnDestroy(){	
		RemoveNetworkEvent ();
	}

	/// <summary>
	/// Applies weather set conNum and map mObject. The sea prefab is moved to the x/z origin and
	/// then unparents its children, which stay where they are but no longer follow sea. Fog,
	/// ambient light, spray tint and skybox are then set before the map is instantiated.
	/// </summary>
	private void SetStageCondition(int conNum, int mObject, float originX, float originZ){
		sea					= (Instantiate(Resources.Load<GameObject>(missionData.conditions[conNum].seaLight), Vector3.zero, Quaternion.identity) as GameObject).transform;
		sea.position		= new Vector3(originX, 0, originZ);
		sea.DetachChildren();
		RenderSettings.fogColor				= missionData.conditions[conNum].fogColor;
		RenderSettings.fogStartDistance		= missionData.conditions[conNum].nearFog;
		RenderSettings.fogEndDistance		= missionData.conditions[conNum].farFog;
		RenderSettings.ambientLight			= missionData.conditions[conNum].areaColor;
		// The tint is written into the shared spray material, so every object using it changes
		// color.
		sprayColor.SetColor("_TintColor", missionData.conditions[conNum].sprayColor);
		RenderSettings.skybox				= Resources.Load<Material>(missionData.conditions[conNum].skyBoxUse);
		Instantiate(Resources.Load<GameObject>(missionData.mapObjects[mObject]));
	}

	//==============================================================================================================
	//Update階段處理事項

	void Update () {
		///以佇列模式套用訊息
		////////////////////////////////////////////
		if (armBuffer.Count > 0){
			// Tries one armor entry per frame. On success the entry is removed and the cursor
			// stays, so the next entry slides into that index; on failure the cursor moves on.
			// Example: with three entries and the cursor at 2, a success leaves two entries, the
			// cursor equals the count and wraps to 0.
			if (AssignArmorToShip(armBuffer[armBufferCount])){
				armBuffer.Remove(armBuffer[armBufferCount]);
			}
			else{
				armBufferCount++;
			}
			if (armBufferCount >= armBuffer.Count){
				armBufferCount = 0;
			}
		}

		// Gun entries also wait until the local player's ship exists, not just the target ship.
		if (gunBuffer.Count > 0 && player != null){
			if (AssignGunToObject(gunBuffer[gunBufferCount])){
				gunBuffer.Remove(gunBuffer[gunBufferCount]);
			}
			else{
				gunBufferCount++;
			}
			if (gunBufferCount >= gunBuffer.Count){
				gunBufferCount = 0;
			}
		}

		// Placement entries use the same one-per-frame round robin through AssignDataToShip.
		if (shipBuffer.Count > 0){
			if (AssignDataToShip(shipBuffer[shipBufferCount])){
				shipBuffer.Remove(shipBuffer[shipBufferCount]);
			}
			else{
				shipBufferCount++;
			}
			if (shipBufferCount >= shipBuffer.Count){
				shipBufferCount = 0;
			}
		}

		// Status entries only arrive here after an immediate ApplyStatusToShip failed in
		// PlayerBattleStatusUpdate.
		if (shipStatus.Count > 0){
			if (ApplyStatusToShip(shipStatus[shiStatusCount])){
				shipStatus.Remove(shipStatus[shiStatusCount]);
			}
			else{
				shiStatusCount++;
			}
			if (shiStatusCount >= shipStatus.Count){
				shiStatusCount = 0;
			}
		}
		////////////////////////////////////////////
		//顯示
		fpsTimer += Time.deltaTime;
		frame++;
		// After at least one second, the frame counters become the per-second values shown in
		// tester. The timer resets to zero, so any overshoot past the second is dropped.
		if (fpsTimer >= 1f){
			fps				= frame;
			frame			= 0;

			fpsThread		= frameThread;
			frameThread		= 0;

			// RoundTripTime is read only while the server reports a connection.
			tester.text = "FPS : " + fps.ToString() + " , Thread FPS : " + fpsThread.ToString() + "  ,  Ping : " + (PhotonGlobal.PS.ServerConnected ? PhotonGlobal.PS.Peer.RoundTripTime.ToString() : "No connection");

			fpsTimer		= 0f;
		}

		// Debug key that logs how many status updates are still queued.
		if(Input.GetKeyDown(KeyCode.J)){
			Debug.Log(shipStatus.Count);
		}
		//////////////////////////////////////////e
		///執行序：經過改進後，所有船隻關於炮塔之邏輯均使用此執行情況下進行
		if (canUseThread) {
			canUseThread = false;
			ThreadPool.QueueUserWorkItem (new WaitCallback (ThreadUpdate));
		}
		//////////////////////////////////////////
		//戰鬥後回傳狀態
		if (timeCounter > 0 && sent == true){
			timeCounter -= Time.deltaTime;
			if (timeCounter < 0){
				timeCounter = 0;
			}
		}
		if (timeCounter == 0 && sent == true){
			sent = false;
			PlayerStatus(dialogue.room);
		}


	}

	///執行序：經過改進後，所有船隻關於炮塔之邏輯均使用此執行情況下進行
	public void ThreadUpdate(System.Object state){
		frameThread++;
		lock (playerObj)
		foreach(Wars_ShipLocalValue targetShip in playerObj.Values){
			if (targetShip.ready){
				for (int thisGun = 0; thisGun < targetShip.gunMounted.Length; thisGun++){
					// The try sits inside the gun loop, so an exception from one gun is logged and
					// the remaining guns and ships still run.
					try{
						if (targetShip.gunAssinged[thisGun] && targetShip.gunMounted[thisGun].init){
							targetShip.gunMounted[thisGun].gunObject.TurretRotation();
							if (useLp && targetShip.gunMounted[thisGun].gunObject.shipValue.isPlayer){
								targetShip.gunMounted[thisGun].gunObject.LandPoint();
							}
						}
					}
					catch(Exception e){
						UnityEngine.Debug.Log(e.ToString());
					}
				}
			}
		}
		// Restoring the flag last lets Update queue the next run.
		canUseThread = true;
	}

	//船物訊息讀取與顯示
	void FixedUpdate () {
		///位置轉訊息：將自己船隻感應點位置資料放入佇列等候
		syncTimer			+= Time.deltaTime;

		//////////////////////////////////////////////////////////
		//佔領區域計算
		if (dialogue.multi && player != null && player.ready && !player.sunk && player.shipData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS && missionData.multiPlayMatch[dialogue.match].capturePoint != null && missionData.multiPlayMatch[dialogue.match].capturePoint.Length > 0){
			// captureDelayTimer and captureHitTimer count down and are clamped: a value that steps
			// below zero is set to 0 on the next tick.
			captureTimer+= Time.deltaTime;
			if (captureDelayTimer > 0f){
				captureDelayTimer -= Time.deltaTime;
			}
			else if (captureDelayTimer < 0f){
				captureDelayTimer = 0f;
			}
			if (captureHitTimer > 0f){
				captureHitTimer -= Time.deltaTime;
			}
			else if (captureHitTimer < 0f){
				captureHitTimer = 0f;
			}
			// Points are checked every half second. Distance is measured in the x/z plane against
			// each point's 2D position. Once the opening delay is over, markers are shown, and the
			// first point whose radius contains the ship sends one capture request and ends the
			// loop. Example: a ship at (100, 50) and a point at (100, 80) with radius 40 are 30
			// apart, so the ship is inside.
			if (captureTimer >= 0.5f){
				///判斷是否進入區域
				for (int i = 0; i < missionData.multiPlayMatch[dialogue.match].capturePoint.Length; i++){
					captureDistance		= Vector2.Distance(new Vector2(player.transform.position.x, player.transform.position.z), missionData.multiPlayMatch[dialogue.match].capturePoint[i].position);

					//區域顯現
					if (captureDelayTimer <= 0f){
						if (cp[i] != null && !cp[i].activeSelf){
							cp[i].SetActive(true);
						}
						//區域內則開始佔領
						if (captureDistance <= missionData.multiPlayMatch[dialogue.match].capturePoint[i].radius && captureHitTimer <= 0f){
							SendPlayerCapturing(i);
							break;
						}
					}
					else{
						// During the opening delay, any visible marker is hidden again.
						if (cp[i] != null && cp[i].activeSelf){
							cp[i].SetActive(false);
						}
					}
				}
				// Resets to 0 instead of subtracting 0.5, so leftover time is dropped.
				captureTimer = 0f;
			}
		}
		//////////////////////////////////////////////////////////
		///結束佔領計算


		if (syncTimer < 1f / 15f) {
			return ;
		}

		if (syncShips != null) {
			for (int i = 0; i < syncShips.Count; i++) {
				// Null, unready or sunk entries are skipped.
				if (syncShips[i] != null && syncShips[i].ready && !syncShips[i].sunk) {
					// Sends PosA only when x, z or yaw differ from the values last sent, then
					// stores the new ones, so a ship that has not moved sends nothing.
					if (syncShips[i].transform.position.x != syncShips[i].posX || syncShips[i].transform.root.position.z != syncShips[i].posZ || syncShips[i].transform.root.eulerAngles.y != syncShips[i].rotY) {
						syncShips[i].posX					= syncShips[i].transform.root.position.x;
						syncShips[i].posZ					= syncShips[i].transform.root.position.z;
						syncShips[i].rotY					= syncShips[i].transform.root.eulerAngles.y;

						Wars_ShipControls.PlayerSyncPosA(syncShips[i].posX, syncShips[i].posZ, syncShips[i].rotY, s_pCodePosA);
						s_pCodePosA++;
					}

					// Submarines also send height, pitch and roll as PosB, again only when one of
					// them changed.
					if (syncShips[i].shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS) {
						if (syncShips[i].transform.root.position.y != syncShips[i].posY || syncShips[i].transform.root.eulerAngles.x != syncShips[i].rotX || syncShips[i].transform.root.eulerAngles.z != syncShips[i].rotZ) {
							syncShips[i].posY				= syncShips[i].transform.root.position.y;
							syncShips[i].rotZ				= syncShips[i].transform.root.eulerAngles.z;
							syncShips[i].rotX				= syncShips[i].transform.root.eulerAngles.x;

							Wars_ShipControls.PlayerSyncPosB(syncShips[i].posY, syncShips[i].rotX, syncShips[i].rotZ, s_pCodePosB);
							s_pCodePosB++;
						}
						//潛艇使用連續模擬數值
					}

					/////////////////////
					///需要進行封包部分為物體速度、視角方位、艦艇船舵方位、砲術精準方位、聚焦方位
					if (syncShips[i].objectSpeed != syncShips[i].s_ObjectSpeed || syncShips[i].shootAngle != syncShips[i].s_ShootAngle || syncShips[i].turnAngle != syncShips[i].s_TurnAngle || syncShips[i].faceAngle != syncShips[i].s_FaceAngle || syncShips[i].focusAngle != syncShips[i].s_FocusAngle) {
						syncShips[i].s_ObjectSpeed	= syncShips[i].objectSpeed;
						syncShips[i].s_ShootAngle	= syncShips[i].shootAngle;
						syncShips[i].s_TurnAngle	= syncShips[i].turnAngle;
						syncShips[i].s_FaceAngle	= syncShips[i].faceAngle;
						syncShips[i].s_FocusAngle	= syncShips[i].focusAngle;

						Wars_ShipControls.PlayerSyncCon(syncShips[i].s_ObjectSpeed, syncShips[i].s_TurnAngle, syncShips[i].s_ShootAngle, syncShips[i].s_FaceAngle, syncShips[i].s_FocusAngle, s_pCodeCon);
						s_pCodeCon++;
					}
				}
			}
		}
		syncTimer			= 0f;
	}

	//===============================================================================
	//封包觸發型函式，由PhotonService再分派至有需要的函式進行處理
	///建立玩家船物
	private void CreatePlayerWarship(int ship, int displacement, int team, string playerName, int playerNum, int camouflage, int viewID, string tagName){
		if (playerObj.ContainsKey(viewID)) {
			return;
		}

		// Names other than the local player's are passed through StringToLanguage.
		if (playerName != dialogue.playerName){
			playerName = dialogue.StringToLanguage(playerName);
		}

		// Ship data is loaded once per id from a path prefixed by the game mode and shared by
		// every ship of that id.
		if (shipData[ship] == null){
			shipData[ship] = Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + path.shipData[ship]);
			shipData[ship].objectName = dialogue.shipName[ship];
			shipData[ship].objectNum = ship;
		}

		GameObject createShip		= new GameObject(playerName);
		Rigidbody	shipBody		= createShip.AddComponent<Rigidbody>();
		Wars_ShipLocalValue shipValue		= createShip.AddComponent<Wars_ShipLocalValue>();
		Wars_ShipManager	shipManager		= createShip.AddComponent<Wars_ShipManager>();

		///基本剛體設定
		shipBody.drag 							= 3;
		shipBody.angularDrag						= 3;
		shipBody.constraints 					= RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

		///設定ShipLocalValue裡面基本數值
		///(基本數值=預設速度、預設加速度、預設減速度、船重)以及移動、旋轉等訊息
		shipValue.ApplyLocalValue(shipData[ship], dialogue.room, team, transform);

		//外觀實裝，主要為船體鏡頭、砲塔、艦首尾等數值
		GameObject addInst	= Instantiate(Resources.Load("Objects/Transform/" + shipData[ship].transPath, typeof(GameObject))) as GameObject;
		addInst.GetComponent<Wars_ApplyData>().ApplyDataToObject(shipValue.transform);

		//2D判定處理
		shipManager.InitializeShip(shipValue, shipBody);

		//3D判定處理
		addInst				= Instantiate(Resources.Load("Objects/HitBox/" + shipData[ship].hitboxPath, typeof(GameObject))) as GameObject;
		addInst.layer		= Wars_Values.tabLayer;
		// The local player's own hitbox collider is disabled. In single player, a ship with the
		// player's name and a playerNum other than 0 gets dialogue.sentence[123] appended. That
		// suffix keeps it from being taken as the player below and lets CalculateDisplacement
		// attach it as the escort AI.
		if (shipValue.gameObject.name == dialogue.playerName){
			addInst.GetComponent<Collider>().enabled		= false;
			if (!dialogue.multi && playerNum != 0){
				shipValue.gameObject.name					+= dialogue.sentence[123];
			}
		}
		shipValue.clickBox								= addInst.GetComponent<Collider>();
		addInst.transform.parent							= shipValue.transform;
		addInst.transform.localPosition						= addInst.transform.localEulerAngles = Vector3.zero;
		addInst.transform.localScale						= Vector3.one;

		//木質塗裝處理
		if (camouflage == 0){
			addInst												= Instantiate(Resources.Load("Objects/Model/" + shipData[ship].objectPath, typeof(GameObject))) as GameObject;
		}
		else{
			addInst												= Instantiate(Resources.Load("Objects/Model/" + shipData[ship].camoPath[camouflage - 1], typeof(GameObject))) as GameObject;
		}
		addInst.transform.parent							= shipValue.transform;
		addInst.transform.localPosition						= addInst.transform.localEulerAngles = Vector3.zero;
		addInst.transform.localScale						= Vector3.one;

		//水花套用
		if (addInst.GetComponent<Wars_ApplyData>() != null){
			addInst.GetComponent<Wars_ApplyData>().ApplyObjects(shipValue.transform);
		}
		// Placeholder steam transforms on the model mark where effects go. Each one is replaced by
		// an instance of the prefab named by steamUse, which copies its parent, position and
		// angles, and the placeholder is then destroyed.
		shipValue.shipSteam								= new Wars_ShipParticles[addInst.GetComponent<Wars_ApplyData>().shipSteam.Length];
		
		for (int i = 0; i < shipValue.shipSteam.Length; i++){
			shipValue.shipSteam[i]						= (Instantiate(Resources.Load<GameObject>(path.shipSteam[shipData[ship].shipData[0].steamUse[i]])) as GameObject).GetComponent<Wars_ShipParticles>();
			shipValue.shipSteam[i].transform.parent		= addInst.GetComponent<Wars_ApplyData>().shipSteam[i].parent;
			shipValue.shipSteam[i].transform.localPosition= addInst.GetComponent<Wars_ApplyData>().shipSteam[i].localPosition;
			shipValue.shipSteam[i].transform.localEulerAngles	= addInst.GetComponent<Wars_ApplyData>().shipSteam[i].localEulerAngles;
			Destroy(addInst.GetComponent<Wars_ApplyData>().shipSteam[i].gameObject);
		}

		//作煙處理
		shipManager.smoke									= (Instantiate(smoke.gameObject) as GameObject).GetComponent<ParticleSystem>();
		shipManager.smoke.transform.parent					= shipManager.transform;
		shipManager.smoke.transform.localPosition			= Vector3.zero;

		shipValue.playerTeam								= team;
		// Stored one below the sent value, and AssignDataToShip adds 1 back. A displacement of
		// 5000 is held as 4999 until placement arrives, so the weight match in
		// CalculateDisplacement cannot succeed before then.
		shipValue.displacement							= displacement - 1;
		shipValue.roomPos									= playerNum;
		shipValue.tagName									= tagName;
		shipValue.viewID									= viewID;

		// Added under the same lock ThreadUpdate holds while it iterates.
		lock (playerObj) playerObj.Add(viewID, shipValue);

		// This compares against the name after any escort suffix, so only the player's own ship
		// matches.
		if (shipValue.gameObject.name == dialogue.playerName){
			player			= shipValue;
			shipValue.isPlayer				= true;
		}

		// Only the local ship is put on the position-send list.
		if (dialogue.multi && shipValue.isPlayer){
			syncShips.Add(player);
		}

		// Kept hidden until CalculateDisplacement activates it.
		shipValue.gameObject.SetActive(false);
	}

	///接收玩家位置資訊(暫定編號、名稱、隊名、位置)
	private void ReceivePlayerPosition(int viewID, string name, string squad, int level, float posx, float posy, float posz, float rotY){
		// Only queues the placement; Update applies it through AssignDataToShip once the ship
		// exists.
		name		= dialogue.StringToLanguage(name);
		ShipBuffer buffer	= new ShipBuffer(viewID, name, squad, level, new Vector3(posx, posy, posz), rotY);
		shipBuffer.Add(buffer);
	}

	///接收玩家船體數值(暫定編號、甲板前後、甲板中段、左舷前後、左舷中段、右舷前後、右舷中段)
	private void ReceiveShipArmor(int viewID, int deckF, int deckM, int deckR, int beltF, int beltM, int beltR){
		// Only queues the armor values; AssignArmorToShip applies them later.
		ArmorBuffer buffer	= new ArmorBuffer(viewID, deckF, deckM, deckR, beltF, beltM, beltR); 
		armBuffer.Add (buffer);
	}

	///接收砲台資訊(演算位置、砲台編號、船號、砲彈A類型、砲彈A位置、砲彈B類型、砲彈B位置)
	private void ReceiveGunsSet(int gun, int sets, int viewID, int typeA, int bulletA, int typeB, int bulletB){
		// Loads gun data for this id once. For each bullet slot flagged in bulletUsed, it makes
		// sure the bullet prefab and its spray, metal-hit and ground-hit effects exist, creating
		// each only when its cache slot is empty, before queuing the mount request.
		if (gunData[gun] == null){
			gunData[gun]					= Resources.Load<Wars_GlobalGunData>(path.gunData[gun]);
			gunData[gun].gunID				= gun;
			for (int i = 0; i < gunData[gun].bulletDataID.Length; i++){
				if (gunData[gun].bulletUsed[i]){
					if (bulletData[gunData[gun].bulletDataID[i]] == null){
						// Bullet and effect instances are parented under this object and shared by
						// every gun that uses the same ids.
						GameObject getObj				= Instantiate(Resources.Load(path.bulletData[gunData[gun].bulletDataID[i]], typeof(GameObject))) as GameObject;
						getObj.transform.parent			= transform;
						bulletData[gunData[gun].bulletDataID[i]]		= getObj.GetComponent<Wars_BulletData>();
						if (bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] == null){
							getObj							= Instantiate(Resources.Load(path.sprayData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[0]					= bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]];
						if (bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] == null){
							getObj							= Instantiate(Resources.Load(path.hitMetalData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[1]					= bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]];
						if (bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] == null){
							getObj							= Instantiate(Resources.Load(path.hitGroundData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[2]					= bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]];
					}
					// Gun data points at the shared bullet instance, not at a copy.
					gunData[gun].bulletData[i]		= bulletData[gunData[gun].bulletDataID[i]];
				}
			}
		}

		GunsBuffer buffer	= new GunsBuffer(gun, sets, viewID, typeA, bulletA, typeB, bulletB);
		gunBuffer.Add(buffer);
	}
		
	//======================================	
	//戰鬥後傳送船體狀態
	private bool ApplyStatusToShip(BattleStatus buffer){
		// Returns false, which keeps the entry queued, until both ships are registered and ship p
		// is ready.
		if (!playerObj.ContainsKey(buffer.p)){
			return false;
		}
		if (!playerObj.ContainsKey(buffer.s)){
			return false;
		}
		if (!playerObj[buffer.p].ready){
			return false;
		}

		//聲音觸發
		Wars_ShipLocalValue sendPlayer					= playerObj[buffer.p];
		Wars_ShipLocalValue receivePlayer				= playerObj[buffer.s];
		if (sendPlayer == player){
			if (GetComponent<Wars_ShipControls>().officer != null){
				if ((float)(sendPlayer.hp - buffer.hp) / (float)sendPlayer.shipData.maxHp < 0.01f){
					GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio(11);
				}
				else if ((float)(sendPlayer.hp - buffer.hp) / (float)sendPlayer.shipData.maxHp > 0.05f){
					GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio(8);
				}
			}

			if (captureHitTimer <= 10f){
				captureHitTimer = 10f;
			}
		}
		if (receivePlayer == player){
			if (GetComponent<Wars_ShipControls>().officer != null){
				if (buffer.hp <= 0){
					GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio((int)Wars_OfficerAudio.AudioEventNumber.kill);
				}
				else if ((float)(sendPlayer.hp - buffer.hp) / (float)sendPlayer.shipData.maxHp < 0.01f){
					GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio(6);
				}
				else{
					GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio((int)Wars_OfficerAudio.AudioEventNumber.Hit);
				}
			}
		}
		/////////////
		sendPlayer.hp									= buffer.hp;
		sendPlayer.deck[0]								= buffer.deckf;
		sendPlayer.deck[1]								= buffer.deckm;
		sendPlayer.deck[2]								= buffer.deckr;
		sendPlayer.beltLeft[0]							= buffer.blf;
		sendPlayer.beltLeft[1]							= buffer.blm;
		sendPlayer.beltLeft[2]							= buffer.blr;
		sendPlayer.beltRight[0]							= buffer.brf;
		sendPlayer.beltRight[1]							= buffer.brm;
		sendPlayer.beltRight[2]							= buffer.brr;

		// Refreshes the armor display when the damaged ship is the one being observed.
		if (sendPlayer == GetComponent<Wars_ShipControls>().observeObject){
			GetComponent<Wars_ShipControls>().ApplyPlayerArmorDamage();
		}

		//射程動態更改
		if (dialogue.multi){
			sendPlayer.GetComponent<Wars_ShipManager>().CalMaxPower();
		}
		return true;
	}

	///以最短距離方式設定船體數值
	private bool AssignDataToShip(ShipBuffer buffer){
		// Returns false until the ship exists. An already placed ship returns true, so duplicate
		// placements are dropped from the queue.
		if (!playerObj.ContainsKey(buffer.viewID)){
			return false;
		}
		Wars_ShipLocalValue		bufferShip = playerObj[buffer.viewID];
		if (bufferShip.shipReady){
			return true;
		}

		bufferShip.shipReady		= true;
		// Restores the displacement that CreatePlayerWarship stored one lower, which allows the
		// weight match to succeed.
		bufferShip.displacement++;
		bufferShip.level			= buffer.level;
		bufferShip.shipName			= buffer.shipName;
		bufferShip.squad			= buffer.squad;
		bufferShip.transform.position					= buffer.pos;
		bufferShip.transform.eulerAngles				= new Vector3(0, buffer.rot, 0);

		CalculateDisplacement(buffer.viewID);

		return true;
	}

	///以最短距離方式設定砲塔
	private bool AssignGunToObject(GunsBuffer buffer){
		// Returns false until the ship exists in playerObj.
		if (!playerObj.ContainsKey(buffer.viewID)){
			return false;
		}
		Wars_ShipLocalValue		bufferShip = playerObj[buffer.viewID];

		try{

			// Builds a gun only in an empty slot. It instantiates the prefab, adds local gun data
			// and a naval gun component, and creates one fire effect and one sound per fire
			// position. It then mounts the gun, sets ammo counts and types, and parents it at the
			// slot with the slot's default yaw.
			if (bufferShip.gunMounted[buffer.sets] == null){
				GameObject		systemInstance 				= Instantiate(Resources.Load(gunData[buffer.gun].objectPath, typeof(GameObject))) as GameObject;
				systemInstance.name			= gunData[buffer.gun].gunName;

				Wars_LocalGunData	localGun			= systemInstance.AddComponent<Wars_LocalGunData>();
				systemInstance.GetComponent<Wars_ApplyData>().ApplyGunData(localGun.transform);

				//////////
				localGun.gameObject.AddComponent<Wars_NavalGun>();

				localGun.data.gunFire				= new ParticleSystem[localGun.data.firePosition.Length];
				localGun.data.fireSound				= new AudioSource[localGun.data.firePosition.Length];
				for (int i = 0; i < localGun.data.firePosition.Length; i++){
					// An effect or sound id outside its path array leaves that barrel's entry
					// null.
					if (gunData[buffer.gun].particleUse >= 0 && gunData[buffer.gun].particleUse < path.gunFire.Length){
						localGun.data.gunFire[i]			= (Instantiate(Resources.Load<GameObject>(path.gunFire[gunData[buffer.gun].particleUse])) as GameObject).GetComponent<ParticleSystem>();
						localGun.data.gunFire[i].transform.parent		= transform;
						localGun.data.gunFire[i].transform.localPosition		= Vector3.zero;
						localGun.data.gunFire[i].transform.localEulerAngles	= Vector3.zero;
					}
					if (gunData[buffer.gun].soundUse >= 0 && gunData[buffer.gun].soundUse < path.soundEffect.Length){
						localGun.data.fireSound[i]		= (Instantiate(Resources.Load<GameObject>(path.soundEffect[gunData[buffer.gun].soundUse])) as GameObject).GetComponent<AudioSource>();
						Wars_Values.ResetTransformation(localGun.data.fireSound[i].transform, transform);
					}
					else{
						localGun.data.fireSound[i]		= null;
					}
				}

				// Initialized and mounted before the ammo counts are set, so those counts
				// overwrite whatever the initialization set.
				localGun.InitialLocalGun(gunData[buffer.gun],transform);
				bufferShip.ApplyGunToObject(localGun, buffer.sets);

				localGun.bullets[0]					= buffer.bulletA;
				localGun.bullets[1]					= buffer.bulletB;
				localGun.bulletType[0]				= buffer.typeA;
				localGun.bulletType[1]				= buffer.typeB;

				localGun.transform.parent					= bufferShip.gunPos[buffer.sets];
				localGun.transform.localPosition				= Vector3.zero;
				localGun.transform.localEulerAngles			= new Vector3(0, bufferShip.shipData.gunSets[buffer.sets].defaultAngle, 0);
				if (!localGun.gameObject.activeSelf){
					localGun.gameObject.SetActive(false);
				}

				// The ear part is removed when the ship's slot is marked as having none.
				if (localGun.data.gunEar != null && !bufferShip.shipData.gunSets[buffer.sets].hasEar){
					Destroy(localGun.data.gunEar.gameObject);
				}

				CalculateDisplacement(buffer.viewID);
				return true;
			}
		}
		catch{
			Debug.Log(bufferShip.shipData.objectNum.ToString());
			Debug.Log(playerObj.Count.ToString() + "   " + bufferShip.roomPos.ToString() + "   " + bufferShip.gunMounted.Length.ToString() + "   " + buffer.sets.ToString() + "   " + buffer.gun.ToString());
			return true;
		}
		return false;
	}

	///設定船體裝甲
	private bool AssignArmorToShip(ArmorBuffer buffer){
		// Armor needs only the ship to exist; the values are then weighed by
		// CalculateDisplacement.
		if (!playerObj.ContainsKey(buffer.viewID)){
			return false;
		}
		Wars_ShipLocalValue		bufferShip = playerObj[buffer.viewID];

		bufferShip.deckArmor[0]		= buffer.deckF;
		bufferShip.deckArmor[1]		= buffer.deckM;
		bufferShip.deckArmor[2]		= buffer.deckR;
		bufferShip.beltArmor[0]		= buffer.beltF;
		bufferShip.beltArmor[1]		= buffer.beltM;
		bufferShip.beltArmor[2]		= buffer.beltR;

		CalculateDisplacement(buffer.viewID);
		return true;
	}

	///以重量部分判斷是否該物體載入完成
	private void CalculateDisplacement(int viewID){
		// Decides readiness by weight: the hull's minDisplace plus gun and ammo weight plus armor
		// weight must equal the ship's displacement exactly. It is called after each part is
		// applied, so the last part to arrive completes the ship.
		if (!playerObj.ContainsKey(viewID)){return;}
		Wars_ShipLocalValue		bufferShip = playerObj[viewID];

		int					gunWeight = 0;
		for (int i = 0; i < bufferShip.shipData.gunSets.Length; i ++){
			if (bufferShip.gunMounted[i] != null){
				gunWeight += bufferShip.gunMounted[i].gunData.weight;
				// Ammo weight uses integer division. With 95 rounds, bind 10 and weightPerBind 3,
				// this adds 9 × 3 = 27, and the 5 leftover rounds add nothing.
				gunWeight += bufferShip.gunMounted[i].bullets[0] / bufferShip.gunMounted[i].gunData.bind * bufferShip.gunMounted[i].gunData.weightPerBind;
				gunWeight += bufferShip.gunMounted[i].bullets[1] / bufferShip.gunMounted[i].gunData.bind * bufferShip.gunMounted[i].gunData.weightPerBind;
			}
		}
		int	armorWeight	= 0;
		// Each of the three sections adds its deck level times the deck weight per level and its
		// belt level times the belt weight per level.
		for (int i = 0; i < 3; i ++){
			armorWeight += bufferShip.deckArmor[i] * bufferShip.shipData.shipData[0].armorWeightDeck;
			armorWeight += bufferShip.beltArmor[i] * bufferShip.shipData.shipData[0].armorWeightBelt;
		}
		if (bufferShip.shipData.shipData[0].minDisplace + gunWeight + armorWeight == bufferShip.displacement){
			// On a match, every mounted gun gets its ship and slot and is enabled.
			for (int i = 0; i < bufferShip.gunMounted.Length; i++){
				if (bufferShip.gunMounted[i] != null){
					bufferShip.gunMounted[i].GetComponent<Wars_NavalGun>().ApplyDataToGun(bufferShip,i);
					bufferShip.gunMounted[i].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
				}
			}

			//裝甲厚度換算
			bufferShip.deck[0]							= bufferShip.deckArmor[0] * 60;
			bufferShip.deck[1]							= bufferShip.deckArmor[1] * 60;
			bufferShip.deck[2]							= bufferShip.deckArmor[2] * 60;
			bufferShip.beltLeft[0]						= bufferShip.beltArmor[0] * 60;
			bufferShip.beltLeft[1]						= bufferShip.beltArmor[1] * 60;
			bufferShip.beltLeft[2]						= bufferShip.beltArmor[2] * 60;
			bufferShip.beltRight[0]						= bufferShip.beltArmor[0] * 60;
			bufferShip.beltRight[1]						= bufferShip.beltArmor[1] * 60;
			bufferShip.beltRight[2]						= bufferShip.beltArmor[2] * 60;

			// Rigidbody mass is the displacement, and hp starts at maxHp.
			bufferShip.GetComponent<Rigidbody>().mass	= bufferShip.displacement;

			bufferShip.hp								= bufferShip.shipData.maxHp;

			//設定touch氣泡數量
			bufferShip.GetComponent<Wars_ShipManager>().SetShipEnable(true, !dialogue.multi);

			//玩家設定與AI生成
			////////////////////////
			if (bufferShip.gameObject.name == dialogue.playerName){
				if (dialogue.multi){
					GetComponent<Wars_ShipControls>().Initialize(bufferShip.shipData,bufferShip,missionData,sea,300,false);
				}
				else{
					if (bufferShip.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS){
						//潛艇船艏魚雷特裝
						for (int i = 0; i < bufferShip.gunMounted.Length; i++){
							if (bufferShip.gunMounted[i] != null && bufferShip.gunMounted[i].gunData.gunType == 4){
								bufferShip.gunMounted[i].bullets[0] *= 3;
								bufferShip.gunMounted[i].bullets[1] *= 3;
							}
						}
					}

					GetComponent<Wars_ShipControls>().Initialize(bufferShip.shipData,bufferShip,missionData,sea,missionData.nationMission[dialogue.nation].missions[dialogue.mission].missionTime, false);
				}
			}
			else if (!dialogue.multi){
				for (int i = 0; i < bufferShip.gunMounted.Length; i++){
					if (bufferShip.gunMounted[i] != null){
						bufferShip.gunMounted[i].bullets[0]		*= 100;
						bufferShip.gunMounted[i].bullets[1]		*= 100;
					}
				}
			}
			//////////////////////////
			UnityEngine.Debug.Log(bufferShip.gameObject.name + "  is Good");
			// From here ThreadUpdate starts rotating this ship's turrets, and the ship is handed
			// to the controls and shown.
			bufferShip.ready = true;
			GetComponent<Wars_ShipControls>().ControlAddShip(bufferShip);
			bufferShip.gameObject.SetActive(true);

			if (dialogue.multi){
				// In multiplayer, the server is told this ship is ready, with its room position.
				PlayerBattleSceneReady(dialogue.room, bufferShip.roomPos, dialogue.number);
			}
			else{
				if (bufferShip.gameObject.name != dialogue.playerName){
					// In single player, every ship except the local player's gets an AI child that
					// uses the ship's level.
					GameObject 			addAI			= new GameObject("AIObject");
					addAI.transform.parent				= bufferShip.transform;
					addAI.transform.localPosition		= Vector3.zero;
					Wars_AIObject 		aiData			= addAI.AddComponent<Wars_AIObject>();
					aiData.aiLevel						= bufferShip.level;
					aiData.master						= null;
					// The ship whose name carries the player's escort suffix follows the player
					// and is linked to the player's controller.
					if (bufferShip.gameObject.name.Equals(dialogue.playerName + dialogue.sentence[123])){
						aiData.master					= player;
						aiData.aiBehaviour				= 0; //跟隨
						player.controller.escortObjectAI= aiData;
					}
					// An AI on team 0 is given teamB, and an AI on any other team is given teamA.
					aiData.Initialize(bufferShip, (bufferShip.playerTeam != 0 ? teamA : teamB), 
						missionData.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].battleArea[0], 
						missionData.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].battleArea[1], dialogue);
				}
				// Team 0 ships join teamA; all others join teamB.
				if (bufferShip.playerTeam == 0){
					teamA.Add(bufferShip);
				}
				else{
					teamB.Add(bufferShip);
				}
			}
		}
	}

	//申請逃離戰鬥時，清除相關船體
	private void PlayerQuitBattle(int viewID){
		// Marks the ship sunk and clears its display name, keeping it in playerObj.
		if (!playerObj.ContainsKey(viewID)){return;}

		Wars_ShipLocalValue sunkShip					= playerObj[viewID];
		sunkShip.sunk									= true;
		sunkShip.shipName								= string.Empty;
		sunkShip.gameObject.name						= "PlayerQuited";
	}

	///設定船舶下沉
	private void PlayerShipBattleSunk(int viewID){
		if (!playerObj.ContainsKey(viewID)){return;}

		Wars_ShipLocalValue	sunkShip					= playerObj[viewID];
		// A ship already marked sunk is ignored, so repeated messages do nothing.
		if (sunkShip.sunk){
			return;
		}
		sunkShip.sunk									= true;

		///判斷傷害在於中段或是為前後
		bool	forBack									= sunkShip.deck[0] + sunkShip.beltLeft[0] + sunkShip.beltRight[0] < sunkShip.deck[2] + sunkShip.beltLeft[2] + sunkShip.beltRight[2];
		bool	leftAndRight							= sunkShip.beltLeft[0] + sunkShip.beltLeft[1] + sunkShip.beltLeft[2] < sunkShip.beltRight[0] + sunkShip.beltRight[1] + sunkShip.beltRight[2];
		bool	killed						= sunkShip.GetComponent<Wars_ShipManager>().ShipSunkDamagePart(forBack, leftAndRight);

		///如果為此玩家則關閉同步，恢復攝影機模式
		if (sunkShip == player){
			GetComponent<Wars_ShipControls>().PlayerShipSunk();
			if (sunkShip.GetComponent<NetworkView>() != null){
				sunkShip.GetComponent<NetworkView>().SetScope(Network.connections[0],false);
			}
			if (GetComponent<Wars_ShipControls>().officer != null){
				GetComponent<Wars_ShipControls>().officer.QueueOfficerAudio(10);
			}
		}
		else{
			///作廢ClickBox
			sunkShip.clickBox.enabled						= false;
		}

		//作廢目標鎖定
		if (playerObj.ContainsKey(sunkShip.lockedTarget)){
			Wars_ShipLocalValue targetShip					= playerObj[sunkShip.lockedTarget];
			sunkShip.lockedTarget							= -1;
			GetComponent<Wars_ShipControls>().CheckForCommanderLock(targetShip);
		}

		// The explosion only plays when ShipSunkDamagePart reports a kill and the ship is still
		// above -0.5 in height.
		if (killed){
			//設定爆炸/飄浮特效
			if (sunkShip.transform.position.y > -0.5f){
				///尋找是否存在可用之式子
				for (int i = 0; i < meParts.Count; i++){
					// Reuses the first idle pooled effect and returns, so only one explosion is
					// attached per sink.
					if (!meParts[i].isPlaying){
						meParts[i].transform.parent						= sunkShip.transform;
						meParts[i].transform.localPosition				= Vector3.zero;
						meParts[i].transform.localEulerAngles				= new Vector3(270, 0, 0);
						sunkShip.GetComponent<Wars_ShipManager>().meParticle		= meParts[i].transform;
						meParts[i].Play();
						return;
					}
				}
				///以上不存在則新增
				meParts.Add(Instantiate(magazineExplosion) as ParticleSystem);
				meParts[meParts.Count - 1].transform.parent					= sunkShip.transform;
				meParts[meParts.Count - 1].transform.localPosition			= Vector3.zero;
				meParts[meParts.Count - 1].transform.localEulerAngles		= new Vector3(270, 0, 0);
				sunkShip.GetComponent<Wars_ShipManager>().meParticle						= meParts[meParts.Count - 1].transform;
				meParts[meParts.Count - 1].Play();
			}
		}
	}

	///一般攻擊/水雷/炸彈/魚雷
	private void PlayerBattleStatusUpdate(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp, int s, int p, int t){
		// Applies the update at once when possible; otherwise it waits in shipStatus for Update to
		// retry.
		BattleStatus buffer = new BattleStatus(deckf, deckm, deckr, blf, blm, blr, brf, brm, brr, hp, s, p);
		if (!ApplyStatusToShip(buffer)){
			shipStatus.Add(buffer);
		}
	}

	///船隻冒煙
	public void PlayerShipSmoking(int viewID){
		// Unknown or sunk ships are ignored.
		if (!playerObj.ContainsKey(viewID)){return;}
		if (playerObj[viewID].sunk){return;}

		//比較=>目標船體為敵船
		playerObj[viewID].PlayerShipSmoking();
	}

	///獲得艦艇建置數值
	public void PlayerDataStatus(int dataID, bool isShip){
		// Loads ship or gun data for dataID if needed and sends five of its values plus
		// dialogue.number back to the server. For a ship these are max speed, acceleration,
		// deceleration, max turn angle and turn lag; for a gun, shoot force, reload, spread x and
		// y, and rotate speed.
		int 	shipTemp = dataID;
		int 	gunTemp	 = dataID;

		/////////////////
		if (isShip && shipData[shipTemp] == null){
			shipData[shipTemp] = Resources.Load<Wars_ObjectData>(path.shipData[shipTemp]);
			shipData[shipTemp].objectName = dialogue.shipName[shipTemp];
			shipData[shipTemp].objectNum = shipTemp;
		}

		if (!isShip && gunData[gunTemp] == null){
			gunData[gunTemp] = Resources.Load<Wars_GlobalGunData>(path.gunData[gunTemp]);
			gunData[gunTemp].gunID = gunTemp;
			for (int i = 0; i < gunData[gunTemp].bulletDataID.Length; i++){
				if (gunData[gunTemp].bulletUsed[i]){
					if (bulletData[gunData[gunTemp].bulletDataID[i]] == null){
						GameObject getObj				= Instantiate(Resources.Load(path.bulletData[gunData[gunTemp].bulletDataID[i]], typeof(GameObject))) as GameObject;
						getObj.transform.parent			= transform;
						bulletData[gunData[gunTemp].bulletDataID[i]]		= getObj.GetComponent<Wars_BulletData>();
						if (bulletSpray[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[0]] == null){
							getObj							= Instantiate(Resources.Load(path.sprayData[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[0]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletSpray[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[0]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gunTemp].bulletDataID[i]].hitParticles[0]					= bulletSpray[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[0]];
						if (bulletMetals[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[1]] == null){
							getObj							= Instantiate(Resources.Load(path.hitMetalData[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[1]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletMetals[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[1]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gunTemp].bulletDataID[i]].hitParticles[1]					= bulletMetals[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[1]];
						if (bulletGround[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[2]] == null){
							getObj							= Instantiate(Resources.Load(path.hitGroundData[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[2]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletGround[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[2]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gunTemp].bulletDataID[i]].hitParticles[2]					= bulletGround[bulletData[gunData[gunTemp].bulletDataID[i]].hitParticlesID[2]];
					}
					gunData[gunTemp].bulletData[i]		= bulletData[gunData[gunTemp].bulletDataID[i]];
				}
			}
		}
		/////////////////

		///更新各艦艇編號數值到權限端
		if (isShip){
			PlayerDataStatusBack(shipData[shipTemp].maxSpeed,
				shipData[shipTemp].shipData[0].acce,
				shipData[shipTemp].shipData[0].dece,
				shipData[shipTemp].shipData[0].maxturnAngle,
				shipData[shipTemp].shipData[0].turnLag, 
				dialogue.number);
		}
		/////////////////
		///更新各炮台編號到權限端
		else{
			PlayerDataStatusBack(gunData[gunTemp].shootForce, 
				gunData[gunTemp].maxReload, 
				gunData[gunTemp].spread.x, 
				gunData[gunTemp].spread.y, 
				gunData[gunTemp].rotateSpeed,
				dialogue.number);
		}
	}

	///設定驅逐艦煙數量
	void SetDestroyerSkill(float timeUsing, float cdTime){
		// Static fields, so the values apply to every ship manager at once.
		Wars_ShipManager.smokeCD	= cdTime;
		Wars_ShipManager.maxSmoke	= timeUsing;
	}

	///主砲數值調整
	private void SetGunStatus(int gun, float shootForce, float reload, float sx, float sy, float rot){
		// Overwrites values on the loaded gun data, which every gun with this id shares. Unloaded
		// data and its bullets are loaded first, the same way ReceiveGunsSet does.
		if (gunData[gun] == null){
			gunData[gun]					= Resources.Load<Wars_GlobalGunData>(path.gunData[gun]);
			gunData[gun].gunID				= gun;
			for (int i = 0; i < gunData[gun].bulletDataID.Length; i++){
				if (gunData[gun].bulletUsed[i]){
					if (bulletData[gunData[gun].bulletDataID[i]] == null){
						GameObject getObj				= Instantiate(Resources.Load(path.bulletData[gunData[gun].bulletDataID[i]], typeof(GameObject))) as GameObject;
						getObj.transform.parent			= transform;
						bulletData[gunData[gun].bulletDataID[i]]		= getObj.GetComponent<Wars_BulletData>();
						if (bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] == null){
							getObj							= Instantiate(Resources.Load(path.sprayData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[0]					= bulletSpray[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[0]];
						if (bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] == null){
							getObj							= Instantiate(Resources.Load(path.hitMetalData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[1]					= bulletMetals[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[1]];
						if (bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] == null){
							getObj							= Instantiate(Resources.Load(path.hitGroundData[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]], typeof(GameObject))) as GameObject;
							getObj.transform.parent			= transform;
							bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]] = getObj.GetComponent<Wars_HitParticles>();
						}
						bulletData[gunData[gun].bulletDataID[i]].hitParticles[2]					= bulletGround[bulletData[gunData[gun].bulletDataID[i]].hitParticlesID[2]];
					}
					gunData[gun].bulletData[i]		= bulletData[gunData[gun].bulletDataID[i]];
				}
			}
		}
		gunData[gun].shootForce				= shootForce;
		gunData[gun].maxReload				= reload;
		gunData[gun].spread.x				= sx;
		gunData[gun].spread.y				= sy;
		gunData[gun].rotateSpeed			= rot;
	}

	///艦艇裝備性能
	private void SetShipStatus(int ship, float maxS, float acc, float dec, float mta, float tlag, float fls, float flt, float fla){
		// The last three arguments map by name, not by order: fls sets fullLoadSpeed, flt sets
		// fullLoadTurn and fla sets fullLoadAcc.
		if (shipData[ship] == null){
			shipData[ship]	= Resources.Load<Wars_ObjectData>(path.shipData[ship]);
			shipData[ship].objectName = dialogue.shipName[ship];
			shipData[ship].objectNum = ship;
		}
		shipData[ship].maxSpeed					= maxS;
		shipData[ship].shipData[0].acce			= acc;
		shipData[ship].shipData[0].dece			= dec;
		shipData[ship].shipData[0].maxturnAngle	= mta;
		shipData[ship].shipData[0].turnLag		= tlag;
		shipData[ship].shipData[0].fullLoadAcc	= fla;
		shipData[ship].shipData[0].fullLoadSpeed= fls;
		shipData[ship].shipData[0].fullLoadTurn	= flt;
	}
		
	///給予狀態緩衝時間
	private void GivePlayerStatus(float delay){
		// Starts the countdown that Update uses to send PlayerStatus once timeCounter reaches 0.
		timeCounter									= delay;
		sent 										= true;
	}

	///確認訊號已接收
	private bool ReceivedGunData(int dataNum){
		// True only for an index inside toGunNum whose value is not -1. With three entries, index
		// 3 returns false without reading the list.
		if (dataNum < toGunNum.Count && toGunNum[dataNum] != -1){
			return true;
		}
		return false;
	}

	///射擊主砲
	private void PlayerFireWeapon(int ammoSet, int barrelUse, int sets, float firePosX, float firePosY, float firePosZ, float fireDirX, float fireDirY, float fireDirZ, int hitID, float spreadX, float spreadY, float bounceOff, int viewID){
		// Unknown or sunk ships do not fire. The final argument to ShootGunsNet is true only for
		// the local ship.
		if (!playerObj.ContainsKey(viewID)){return;}
		Wars_ShipLocalValue	firing				= playerObj[viewID];
		if (firing.sunk){return;}

		if (firing == player){
			firing.gunMounted[sets].GetComponent<Wars_NavalGun>().ShootGunsNet(barrelUse, ammoSet, new Vector3(firePosX, firePosY, firePosZ), new Vector3(fireDirX, fireDirY, fireDirZ), hitID, spreadX, spreadY, bounceOff, 0f, true);
		}
		else{
			firing.gunMounted[sets].GetComponent<Wars_NavalGun>().ShootGunsNet(barrelUse, ammoSet, new Vector3(firePosX, firePosY, firePosZ), new Vector3(fireDirX, fireDirY, fireDirZ), hitID, spreadX, spreadY, bounceOff, 0f, false);
		}
	}

	///事件狀態通知
	private void EventStatus(int eventTimes){
		// Stores the count. At 300 or more, the upgrade lists of ship ids 82 and 72 are replaced
		// on their loaded data, which is loaded first if needed.
		dialogue.eventTimes = eventTimes;
		if (eventTimes >= 300){
			if (shipData[82] == null){
				shipData[82]	= Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + path.shipData[82]);
				shipData[82].objectName = dialogue.shipName[82];
				shipData[82].objectNum = 82;
			}
			if (shipData[72] == null){
				shipData[72]	= Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + path.shipData[72]);
				shipData[72].objectName = dialogue.shipName[72];
				shipData[72].objectNum = 72;
			}

			shipData[82].shipData[0].upgradeShip	= new int[2];
			shipData[82].shipData[0].upgradeShip[0]	= 107;
			shipData[82].shipData[0].upgradeShip[1]	= 148;
			shipData[72].shipData[0].upgradeShip	= new int[3];
			shipData[72].shipData[0].upgradeShip[0]	= 81;
			shipData[72].shipData[0].upgradeShip[1]	= 82;
			shipData[72].shipData[0].upgradeShip[2]	= 149;
		}
	}
	///============================
	private void AddNetworkEvent ()
	{
		// Each handler added here has a matching removal in RemoveNetworkEvent, so the two lists
		// must change together.
		PhotonGlobal.PS.handleCreatePlayerWarship			+= CreatePlayerWarship;
		PhotonGlobal.PS.handleReceivePlayerPosition			+= ReceivePlayerPosition;
		PhotonGlobal.PS.handleReceiveShipArmor				+= ReceiveShipArmor;
		PhotonGlobal.PS.handleReceiveGunsSet				+= ReceiveGunsSet;
		PhotonGlobal.PS.handlePlayerShipBattleSunk			+= PlayerShipBattleSunk;
		PhotonGlobal.PS.handlePlayerBattleStatusUpdate		+= PlayerBattleStatusUpdate;
		PhotonGlobal.PS.handlePlayerShipSmoking				+= PlayerShipSmoking;
		PhotonGlobal.PS.handleSetGunStatus					+= SetGunStatus;
		PhotonGlobal.PS.handleOnSynchronizationPosA			+= OnSynchronizationPosA;
		PhotonGlobal.PS.handleOnSynchronizationPosB			+= OnSynchronizationPosB;
		PhotonGlobal.PS.handleOnSynchronizationCon			+= OnSynchronizationCon;
		PhotonGlobal.PS.handlePlayerFireWeapon				+= PlayerFireWeapon;
		PhotonGlobal.PS.handleSendCapturePointData			+= SendCapturePointData;
		PhotonGlobal.PS.handleGivePlayerStatus				+= GivePlayerStatus;
		PhotonGlobal.PS.handleEventStatus					+= EventStatus;
		PhotonGlobal.PS.handleCommanderLockTarget			+= CommanderLockTarget;
	}

	private void RemoveNetworkEvent ()
	{
		PhotonGlobal.PS.handleCreatePlayerWarship			-= CreatePlayerWarship;
		PhotonGlobal.PS.handleReceivePlayerPosition			-= ReceivePlayerPosition;
		PhotonGlobal.PS.handleReceiveShipArmor				-= ReceiveShipArmor;
		PhotonGlobal.PS.handleReceiveGunsSet				-= ReceiveGunsSet;
		PhotonGlobal.PS.handlePlayerShipBattleSunk			-= PlayerShipBattleSunk;
		PhotonGlobal.PS.handlePlayerBattleStatusUpdate		-= PlayerBattleStatusUpdate;
		PhotonGlobal.PS.handlePlayerShipSmoking				-= PlayerShipSmoking;
		PhotonGlobal.PS.handleSetGunStatus					-= SetGunStatus;
		PhotonGlobal.PS.handleOnSynchronizationPosA			-= OnSynchronizationPosA;
		PhotonGlobal.PS.handleOnSynchronizationPosB			-= OnSynchronizationPosB;
		PhotonGlobal.PS.handleOnSynchronizationCon			-= OnSynchronizationCon;
		PhotonGlobal.PS.handlePlayerFireWeapon				-= PlayerFireWeapon;
		PhotonGlobal.PS.handleSendCapturePointData			-= SendCapturePointData;
		PhotonGlobal.PS.handleGivePlayerStatus				-= GivePlayerStatus;
		PhotonGlobal.PS.handleEventStatus					-= EventStatus;
		PhotonGlobal.PS.handleCommanderLockTarget			-= CommanderLockTarget;
	}

	private void PlayerBattleSceneLoaded (int room, int number)
	{
		try{
			// Parameters go into a byte-keyed dictionary starting at key 1, and the final true
			// requests reliable delivery. The catch rethrows, so failures reach the caller.
			var props = new Dictionary<byte, object>();
			props.Add((byte)(1), room);
			props.Add((byte)(2), number);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerBattleSceneLoaded, props, true);
		}catch(Exception e){
			throw e;
		}
	}

	private void PlayerBattleSceneReady (int room, int roomPos, int number)
	{
		try{
			// Same as the loaded message, with the ship's room position between room and number.
			var props = new Dictionary<byte, object>();
			props.Add((byte)(1), room);
			props.Add((byte)(2), roomPos);
			props.Add((byte)(3), number);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerBattleSceneReady, props, true);
		}catch(Exception e){
			throw e;
		}
	}

	private void PlayerMissionLoaded (int room, int playerNum)
	{
		try{
			// Single-player counterpart of PlayerBattleSceneLoaded, with its own operation code.
			var props = new Dictionary<byte, object>();
			props.Add((byte)(1), room);
			props.Add((byte)(2), playerNum);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerMissionLoaded, props, true);
		}catch(Exception e){
			throw e;
		}
	}

	private void PlayerStatus(int room){
		try{
			// Sent once from Update after the GivePlayerStatus delay runs out.
			var props = new Dictionary<byte, object>();
			props.Add ((byte)(1), room);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerStatus, props, true);
		}catch(Exception e){
			throw e;
		}
	}

	private void PlayerDataStatusBack(float value1, float value2, float value3, float value4, float value5, int number){
		try	{
			// The five values are sent in the order PlayerDataStatus passes them, followed by
			// number at key 6.
			var props = new Dictionary<byte, object>();
			props.Add ((byte)(1), value1);
			props.Add ((byte)(2), value2);    
			props.Add ((byte)(3), value3);
			props.Add ((byte)(4), value4);
			props.Add ((byte)(5), value5);
			props.Add ((byte)(6), number);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerDataStatus, props, true);
		}	
		catch (Exception ex){
			throw ex;
		}
	}

	///測試用發炮訊號
	private void PlayerFireGun (int barrelUse, int gunNum, Vector3 firePos, Vector3 fireDir, int numX, int numY, int numB)
	{
		try{
			// Vector3 values are placed in the dictionary as they are, next to the int fields.
			var props = new Dictionary<byte, object>();
			props.Add((byte)(1), barrelUse);
			props.Add((byte)(2), gunNum);
			props.Add((byte)(3), firePos);
			props.Add((byte)(4), fireDir);
			props.Add((byte)(5), numX);
			props.Add((byte)(6), numY);
			props.Add((byte)(7), numB);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.PlayerFireGun, props, true);
		}catch(Exception e){
			throw e;
		}
	}

	///佔領點更新
	private void SendCapturePointData(int point, int team, int progress){
		if (dialogue.multi){
			// Turns the server's progress into a signed fraction of the point's capture time:
			// positive when the capturing team is the controlled ship's team, negative otherwise.
			// Progress 30 on a point with capture time 60 gives 0.5 or -0.5.
			GetComponent<Wars_ShipControls>().capturePercentage = (GetComponent<Wars_ShipControls>().controlObject.playerTeam == team ? 1f : -1f) * progress / missionData.multiPlayMatch[dialogue.match].capturePoint[point].captureTime;
		}
	}

	///告知請求佔領
	private void SendPlayerCapturing(int point){
		try{
			// Sent unreliably (false); FixedUpdate repeats the request every half second while the
			// ship stays inside a point.
			var props = new Dictionary<byte, object>();
			props.Add((byte)(1), point);
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonCodes.SendPlayerCapturing, props, false);
		}catch(Exception e){
			throw e;
		}
	}

	///============================
	///鎖定
	private void CommanderLockTarget(int from, int target){
		// The locking ship must be registered. A target of -1 clears the lock, and any other
		// target must be registered too. Both the new target and the previous one are passed to
		// CheckForCommanderLock so each can update its lock state.
		Wars_ShipLocalValue lockingShip = null;
		if (!playerObj.TryGetValue(from, out lockingShip)){return;}
		Wars_ShipLocalValue targetShip = null;
		if (target != -1 && !playerObj.TryGetValue(target, out targetShip)){return;}

		int lastTarget				= lockingShip.lockedTarget;
		lockingShip.lockedTarget	= target;
		if (target != -1){
			GetComponent<Wars_ShipControls>().CheckForCommanderLock(targetShip);
		}
		if (lastTarget != -1 && playerObj.TryGetValue(lastTarget, out targetShip)){
			GetComponent<Wars_ShipControls>().CheckForCommanderLock(targetShip);
		}
	}

	private void OnSynchronizationPosA(int viewID, float px, float pz, float ry, int pCode){
		Wars_ShipLocalValue ship = null;
		// A packet whose code is not above the last applied one is dropped, so codes arriving as
		// 5, 7, 6 apply 5 and 7 and discard 6.
		if (!playerObj.TryGetValue(viewID, out ship)){return;}
		////////////////////////
		///處理封包亂序問題，當玩家編碼大於接收編碼則執行，跑掉的封包丟棄
		if (pCode <= ship.pCodePosA){
			return;
		}

		//>< 更新物體同步數值
		ship.syncPosA = true;
		ship.posX			= px;
		ship.posZ 			= pz;
		ship.rotY 			= ry;

		ship.pCodePosA		= pCode;
	}

	///權限端
	private void OnSynchronizationPosB(int viewID, float py, float rx, float rz, int pCode){
		Wars_ShipLocalValue ship = null;
		// Same ordering rule as PosA, for the height, pitch and roll values that only submarines
		// send.
		if (!playerObj.TryGetValue(viewID, out ship)){return;}
		////////////////////////
		///處理封包亂序問題，當玩家編碼大於接收編碼則執行，跑掉的封包丟棄
		if (pCode <= ship.pCodePosB){
			return;
		}

		//>< 更新物體同步數值
		ship.syncPosB = true;
		ship.posY			= py;
		ship.rotX 			= rx;
		ship.rotZ 			= rz;

		ship.pCodePosB		= pCode;
	}

	///權限端
	private void OnSynchronizationCon(int viewID, float sp, float ta, float sa, float fa, float fc, int pCode){
		Wars_ShipLocalValue ship = null;
		// Same ordering rule, for the five control values sent by PlayerSyncCon.
		if (!playerObj.TryGetValue(viewID, out ship)){return;}
		////////////////////////
		///處理封包亂序問題，當玩家編碼大於接收編碼則執行，跑掉的封包丟棄
		if (pCode <= ship.pCodeCon){
			return;
		}

		//>< 更新物體同步數值
		ship.syncCon = true;
		ship.objectSpeed	= sp;
		ship.turnAngle		= ta;
		ship.shootAngle	= sa;
		ship.faceAngle		= fa;
		ship.focusAngle	= fc;

		ship.pCodeCon		= pCode;
	}
}
