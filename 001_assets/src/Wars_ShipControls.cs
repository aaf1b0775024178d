/*
 * Runs the player's side of a battle. Awake registers the network handlers; once Initialize
 * receives the player's ship, Update fades out the load screen and then, each frame, polls the
 * mouse, applies held buttons and keys and refreshes the HUD, while LateUpdate places the camera
 * and turns the guns to its yaw. Controls act by writing the controlled ship's objectSpeed,
 * turnAngle, shootAngle, focusAngle and faceAngle and by calling its guns' ShootGuns.
 * ControlAddShip fills the ships and enemies lists used for locking, observing and display. Any
 * end of battle sets changeScene, after which Update only fades in a load screen and loads
 * targetScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The battle scene's HUD and the player's controls, on the object tagged SceneStatus beside the scene's spawner
// (Wars_SceneManage, Wars_Tutorial or Wars_TestShipsGuns): steering, camera, aiming and firing, target lock, smoke,
// the end of the battle, and the operations the battle sends.
//   clickButton : 1 telegraph ahead, 2 joystick, 4/5 elevation up/down, 6 fire, 7/8/9 weapon sets, 10 telegraph astern,
//                 15 the sea (drag: camera, click: lock the ship clicked), 16/17 focus in/out, 21 smoke, 24 all stop,
//                 25 steering wheel, 0 leave a test drive
//   textUse     : 0 battle time, 1 hit points, 2 speed, 3 telegraph and rudder, 4 locked target, 5 capture,
//                 6 weapon set, 7 hits, 8 the commander's target
public class Wars_ShipControls : Wars_SceneElements
{
	/// <summary>
	/// In multiplayer, hits and firing go the server's way; a test drive sends no hits, and button
	/// 0 ends it without telling the server.
	/// </summary>
	public bool								multiPlay, testDrive;
	public float							camRot;			//鏡頭繞觀察船的角度(自艦首起)
	/// <summary>
	/// A 0..1 fraction, shown only in multiplayer and only when nonzero.
	/// </summary>
	public float							capturePercentage;
	public float							endGameTimer;	//返回大廳前的等待秒數
	/// <summary>
	/// LateUpdate applies it once and then zeroes it.
	/// </summary>
	public int								camOffset;		//本幀鏡頭拖曳的像素
	public int								weaponSet;		//0 火砲 1 魚雷 2 深水炸彈
	/// <summary>
	/// Loaded at the end of the closing fade; PlayerStageClearNext switches it to the next stage's
	/// map.
	/// </summary>
	public string							targetScene = "Menu";
	public Wars_ShipLocalValue				controlObject, observeObject, lockedTarget;
	public Wars_AIObject					escortObjectAI;
	public Wars_OfficerAudio				officer;

	/// <summary>
	/// Sends hits to Wars_Tutorial and keeps ReturnMenuNow from messaging the server.
	/// </summary>
	private bool							tutorial;
	/// <summary>
	/// Once true, Update runs only the closing fade, LateUpdate stops, and ReturnMenuNow ignores
	/// further calls.
	/// </summary>
	private bool							changeScene;
	/// <summary>
	/// False while the load screen fades out; input, the timer and the HUD wait for it.
	/// </summary>
	private bool							battleStart;
	private float							battleTime;
	private float							telegraph;		//車鐘 -1 ~ 1
	private float							rudder;			//舵 -1 ~ 1
	private Vector2							joyStick;
	/// <summary>
	/// Kept from the last frame so that releasing the joystick or the wheel can recentre it.
	/// </summary>
	private Wars_MenuButtons				heldButton;
	private float							lastMouseX;
	/// <summary>
	/// Set when a press on the sea moved the camera, so that its release does not lock a ship.
	/// </summary>
	private bool							dragged;
	private int								hits;
	/// <summary>
	/// Filled entry by entry through ReceiveRandomTable and read three entries per barrel shot;
	/// entries not yet received read 0.
	/// </summary>
	private float[]							randomTable = new float[300];
	private int								randomIndex;
	/// <summary>
	/// Every ship added, of both teams, in the order added.
	/// </summary>
	private List<Wars_ShipLocalValue>		ships = new List<Wars_ShipLocalValue>(0);
	private List<Wars_ShipLocalValue>		enemies = new List<Wars_ShipLocalValue>(0);
	private Transform						sea;

	private const float						maxFocus = 10f;

	//==============================================================================================================

	void Awake () {
		InitializationElements(true);
		// Handlers are removed both before the scene load and in OnDestroy; removing a handler
		// twice is a no-op for delegates.
		AddNetworkEvent();
	}

	void OnDestroy () {
		RemoveNetworkEvent();
	}

	///玩家船艦就緒：開始操作
	public void Initialize (Wars_ObjectData shipData, Wars_ShipLocalValue player, Wars_MissionData mission, Transform sea, int battleTime, bool tutorial) {
		this.controlObject		= player;
		this.observeObject		= player;
		this.sea				= sea;
		this.battleTime			= battleTime;
		this.tutorial			= tutorial;
		camRot					= 0f;
		telegraph				= rudder = 0f;

		// Ships added before this call are sorted here, since ControlAddShip only compares teams
		// once controlObject is set.
		for (int i = 0; i < ships.Count; i++){
			if (ships[i].playerTeam != player.playerTeam){
				AddEnemy(ships[i]);
			}
		}
		// The smoke button shows only for a DD hull.
		clickButton[21].gameObject.SetActive(shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.DD);
		LoadSteerControl();

		if (officer != null){
			officer.LoadOfficerData(0, this);
			officer.QueueOfficerAudio((int)Wars_OfficerAudio.AudioEventNumber.Start);
		}
		ApplyPlayerArmorDamage();
	}

	public void ControlAddShip (Wars_ShipLocalValue ship) {
		if (!ships.Contains(ship)){
			ships.Add(ship);
		}
		// -1 means no lock, so CheckForCommanderLock counts this ship for no target until it locks
		// one.
		ship.lockedTarget = -1;
		if (controlObject != null && ship.playerTeam != controlObject.playerTeam){
			AddEnemy(ship);
		}
	}

	public void AddEnemy (Wars_ShipLocalValue ship) {
		if (!enemies.Contains(ship)){
			enemies.Add(ship);
		}
	}

	///旗艦鎖定：同隊仍在戰場的船鎖定此目標即標示
	public void CheckForCommanderLock (Wars_ShipLocalValue target) {
		if (controlObject == null){
			return;
		}
		// Recomputed from scratch: true if any afloat ship of the player's team has locked this
		// viewID.
		target.cmdLocked = false;
		for (int i = 0; i < ships.Count; i++){
			if (ships[i].playerTeam == controlObject.playerTeam && !ships[i].sunk && ships[i].lockedTarget == target.viewID){
				target.cmdLocked = true;
			}
		}
	}

	public void ReceiveRandomTable (int index, float value) {
		// index must lie in 0..299, or the array access throws.
		randomTable[index] = value;
	}

	///觀察中船艦狀態更新
	public void ApplyPlayerArmorDamage () {
		if (observeObject == null){
			return;
		}
		// Shows the observed ship, which after ObserveNext is a teammate rather than the
		// controlled one.
		textUse[1].text = observeObject.hp.ToString() + " / " + observeObject.shipData.maxHp.ToString();
	}

	///玩家船艦沉沒：停止操作，可觀察同隊船艦
	public void PlayerShipSunk () {
		SetTelegraphPos(0f);
		ResetJoyStickPosition();
		ResetJoyStickSteerPosition();
		lockedTarget = null;
		// Buttons 0 and 15 stay, so the sea can still be dragged to turn the camera.
		int[] controls = {1, 2, 4, 5, 6, 7, 8, 9, 10, 16, 17, 21, 24, 25};
		for (int i = 0; i < controls.Length; i++){
			clickButton[controls[i]].gameObject.SetActive(false);
		}
		ApplyPlayerArmorDamage();
	}

	///操舵方式：0 搖桿，1 車鐘與舵輪，2 兩者
	public void LoadSteerControl () {
		// Any steerControl other than 0 or 1 shows both sets of controls.
		clickButton[2].gameObject.SetActive(dialogue.steerControl != 1);
		clickButton[1].gameObject.SetActive(dialogue.steerControl != 0);
		clickButton[10].gameObject.SetActive(dialogue.steerControl != 0);
		clickButton[25].gameObject.SetActive(dialogue.steerControl != 0);
	}

	public void ResetJoyStickPosition () {
		joyStick = Vector2.zero;
	}

	public void ResetJoyStickSteerPosition () {
		rudder = 0f;
		if (controlObject != null){
			controlObject.turnAngle = 0f;
		}
	}

	public void SetTelegraphPos (float value) {
		// objectSpeed takes the same -1..1 value, so the telegraph is the ship's speed order.
		telegraph = Mathf.Clamp(value, -1f, 1f);
		if (controlObject != null){
			controlObject.objectSpeed = telegraph;
		}
	}

	public void SetFocusValue (float value) {
		if (controlObject != null){
			controlObject.focusAngle = Mathf.Clamp(value, 0f, maxFocus);
		}
	}

	private void SetRudder (float value) {
		rudder = Mathf.Clamp(value, -1f, 1f);
		// Unlike the public setters, it needs controlObject set; its callers run after Update's
		// null check.
		controlObject.turnAngle = rudder;
	}

	///戰鬥結束，返回大廳(或targetScene)
	public void ReturnMenuNow () {
		if (changeScene){
			return;
		}
		changeScene = true;
		// Tutorials and test drives end locally without messaging the server.
		if (!tutorial && !testDrive){
			ReturnMenuReceived(dialogue.room, dialogue.number);
		}
	}

	///砲彈命中：任務戰回報所有命中，多人戰只回報自己經伺服器編號的砲彈，傷害由伺服器決定
	public void BulletHitShip (int deckID, int hitID, bool damageToUp, bool hitLeft, Wars_ShipLocalValue shooter, Wars_ShipLocalValue target, int gunNum, int bulletType, float bounceOff) {
		if (tutorial){
			GetComponent<Wars_Tutorial>().TutorialEnemyHit(target, bulletType);
			return;
		}
		if (testDrive){
			return;
		}
		// Multiplayer reports only the player's own shells with a hitID other than -1.
		if (multiPlay && (shooter != controlObject || hitID == -1)){
			return;
		}
		if (shooter == controlObject){
			// Only the player's hits count for the HUD; in mission play, hits by other ships are
			// still reported.
			hits++;
		}
		HitTarget(multiPlay ? PhotonService.ClientEventCode.MultiPlayHitTarget : PhotonService.ClientEventCode.MissionHitTarget,
			deckID, hitID, damageToUp, hitLeft, shooter.viewID, target.viewID, gunNum, bulletType, bounceOff);
	}

	//==============================================================================================================
	//Update階段處理事項

	void Update () {
		if (changeScene){
			if (endGameTimer > 0f){
				endGameTimer -= Time.deltaTime;
				return;
			}
			// The load image is picked at random on the first closing frame; the opening fade
			// cleared the texture, and a null texture marks it as not yet loaded.
			if (dialogue.guiTexture.texture == null){
				dialogue.guiTexture.enabled = true;
				dialogue.guiTexture.texture = Resources.Load<Texture>(dialogue.loadScreen[UnityEngine.Random.Range(0, dialogue.loadScreen.Length)]);
				dialogue.loadingText[0].gameObject.SetActive(true);
			}
			// Alpha rises 0.2 a second: from 0 it reaches 0.5 and loads the scene after 2.5
			// seconds.
			dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, dialogue.guiTexture.color.a + Time.deltaTime * 0.2f);
			dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r, dialogue.loadingText[0].color.g, dialogue.loadingText[0].color.b, dialogue.guiTexture.color.a);
			if (dialogue.guiTexture.color.a >= 0.5f){
				dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 2f);
				dialogue.task = 2;
				// Handlers are removed before the load so that network events stop calling into
				// this scene.
				RemoveNetworkEvent();
				Application.LoadLevel(targetScene);
			}
			return;
		}
		if (controlObject == null){
			return;
		}
		///載入畫面淡出
		if (!battleStart){
			// Alpha falls 1 a second; the loading text is capped at 0.5 alpha and follows the
			// image below that.
			dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, dialogue.guiTexture.color.a - Time.deltaTime);
			dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r, dialogue.loadingText[0].color.g, dialogue.loadingText[0].color.b, dialogue.guiTexture.color.a >= 0.5f ? 0.5f : dialogue.guiTexture.color.a);
			if (dialogue.guiTexture.color.a <= 0f){
				dialogue.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
				dialogue.guiTexture.enabled = false;
				dialogue.loadingText[0].gameObject.SetActive(false);
				dialogue.guiTexture.texture = null;
				// Frees the load image that was released by clearing the texture above.
				Resources.UnloadUnusedAssets();
				battleStart = true;
			}
			return;
		}

		MousePositionCheck(0, Input.mousePosition);
		if (Input.GetMouseButtonDown(0)){
			MouseDownCheck(0);
		}
		else if (Input.GetMouseButtonUp(0)){
			MouseUpAsButtonCheck(0);
		}

		// The timer only counts down to 0 for display.
		if (battleTime > 0f){
			battleTime -= Time.deltaTime;
			if (battleTime < 0f){
				battleTime = 0f;
			}
		}
		HeldButton();
		KeyboardControl();
		DisplayStatus();
	}

	///鏡頭與火砲方位
	void LateUpdate () {
		if (observeObject == null || changeScene){
			return;
		}
		if (camOffset != 0){
			// camSen turns pixels into degrees, so 20 pixels at camSen 1 turn the camera 2
			// degrees; a single wrap keeps camRot in 0..360.
			camRot += camOffset * dialogue.camSen * 0.1f;
			if (camRot < 0f){
				camRot += 360f;
			}
			else if (camRot >= 360f){
				camRot -= 360f;
			}
			camOffset = 0;
		}
		float yaw = observeObject.transform.eulerAngles.y + camRot;
		// Only the guns of the controlled, afloat ship follow the camera; % 360 brings the 0..720
		// sum back into range.
		if (observeObject == controlObject && !controlObject.sunk){
			controlObject.faceAngle = yaw % 360f;
		}

		Wars_ObjectData.ShipValues values = observeObject.shipData.shipData[0];
		// The camera sits camHeight up and midway between camMinDis and camMaxDis behind the ship
		// along yaw: values of 20 and 40 put it 30 back.
		Camera.main.transform.position = observeObject.transform.position + Quaternion.Euler(0f, yaw, 0f) * new Vector3(0f, values.camHeight, -(values.camMinDis + values.camMaxDis) / 2f);
		Camera.main.transform.LookAt(observeObject.transform.position + Vector3.up * values.centerHeight);
		if (sea != null){
			// The sea follows the observed ship horizontally and keeps its own height.
			sea.position = new Vector3(observeObject.transform.position.x, sea.position.y, observeObject.transform.position.z);
		}
	}

	///按住的按鈕：搖桿、舵輪、仰角、焦距、開火、鏡頭拖曳；放開時歸位
	private void HeldButton () {
		// On release, the telegraph set by the joystick stays; only the stick and, with
		// autoCenter, the rudder recentre.
		if (!mouseHold[0] || lastClick[0] == null){
			if (heldButton == clickButton[2]){
				ResetJoyStickPosition();
			}
			if ((heldButton == clickButton[2] || heldButton == clickButton[25]) && dialogue.autoCenter){
				ResetJoyStickSteerPosition();
			}
			heldButton = null;
			return;
		}
		heldButton = lastClick[0];
		Rect r = heldButton.guiTexture.GetScreenRect();
		// Pointer offset from the button's centre, ±1 at the edges: 25 pixels right of centre on a
		// 100-pixel button gives x 0.5.
		Vector2 offset = new Vector2(Mathf.Clamp((Input.mousePosition.x - r.x - r.width / 2f) / (r.width / 2f), -1f, 1f), Mathf.Clamp((Input.mousePosition.y - r.y - r.height / 2f) / (r.height / 2f), -1f, 1f));

		if (heldButton == clickButton[2]){
			joyStick = offset;
			SetTelegraphPos(joyStick.y);
			SetRudder(joyStick.x);
		}
		else if (heldButton == clickButton[25]){
			SetRudder(offset.x);
		}
		else if (heldButton == clickButton[4] || heldButton == clickButton[5]){
			// gunSen 1 moves the elevation a tenth of its range a second.
			controlObject.shootAngle = Mathf.Clamp01(controlObject.shootAngle + (heldButton == clickButton[4] ? 1f : -1f) * dialogue.gunSen * 0.1f * Time.deltaTime);
		}
		else if (heldButton == clickButton[16] || heldButton == clickButton[17]){
			SetFocusValue(controlObject.focusAngle + (heldButton == clickButton[16] ? 2f : -2f) * Time.deltaTime);
		}
		else if (heldButton == clickButton[6]){
			// Fires on every held frame; barrels that ShootGuns refuses do not advance the random
			// index.
			FireWeapons();
		}
		else if (heldButton == clickButton[15]){
			// Pixels moved since the last frame; any movement marks the press as a drag.
			camOffset = (int)(Input.mousePosition.x - lastMouseX);
			lastMouseX = Input.mousePosition.x;
			if (camOffset != 0){
				dragged = true;
			}
		}
	}

	///鍵盤操作(dialogue.keyboardControl)，按鈕停用時其按鍵亦停用
	private void KeyboardControl () {
		Wars_LanguageData.KeyboardControl keys = dialogue.keyboardControl;
		// After sinking, only the observe keys work.
		if (controlObject.sunk){
			if (Input.GetKeyDown(keys.observeNext)){
				ObserveNext(1);
			}
			else if (Input.GetKeyDown(keys.observePrev)){
				ObserveNext(-1);
			}
			return;
		}

		if (Input.GetKey(keys.forward) && !clickButton[2].disabled){
			// The telegraph moves 0.5 a second, so stop to full ahead takes 2 seconds; the rudder
			// keys move 1 a second.
			SetTelegraphPos(telegraph + Time.deltaTime * 0.5f);
		}
		else if (Input.GetKey(keys.backward) && !clickButton[2].disabled){
			SetTelegraphPos(telegraph - Time.deltaTime * 0.5f);
		}
		// The turn keys follow the wheel button's state, not the joystick's.
		if (Input.GetKey(keys.leftTurn) && !clickButton[25].disabled){
			SetRudder(rudder - Time.deltaTime);
		}
		else if (Input.GetKey(keys.rightTurn) && !clickButton[25].disabled){
			SetRudder(rudder + Time.deltaTime);
		}
		else if ((Input.GetKeyUp(keys.leftTurn) || Input.GetKeyUp(keys.rightTurn)) && dialogue.autoCenter){
			ResetJoyStickSteerPosition();
		}

		if (Input.GetKey(keys.focusIn) && !clickButton[16].disabled){
			SetFocusValue(controlObject.focusAngle + Time.deltaTime * 2f);
		}
		else if (Input.GetKey(keys.focusOut) && !clickButton[17].disabled){
			SetFocusValue(controlObject.focusAngle - Time.deltaTime * 2f);
		}
		// Only submarines change depth, at 0.25 a second, with no bound applied here.
		if (controlObject.shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS){
			if (Input.GetKey(keys.dive)){
				controlObject.depth += Time.deltaTime * 0.25f;
			}
			else if (Input.GetKey(keys.rise)){
				controlObject.depth -= Time.deltaTime * 0.25f;
			}
		}

		if (Input.GetKeyDown(keys.mainWeapon) && !clickButton[7].disabled){
			weaponSet = 0;
		}
		else if (Input.GetKeyDown(keys.subWeapon) && !clickButton[8].disabled){
			weaponSet = 1;
		}
		else if (Input.GetKeyDown(keys.dcWeapon) && !clickButton[9].disabled){
			weaponSet = 2;
		}
		if (Input.GetKeyDown(keys.toggleShell)){
			ChangeAmmoSet();
		}
		///左鍵是介面的按鍵：綁定左鍵時由點選船艦鎖定(按鈕15)
		if (Input.GetKeyDown(keys.lockTarget) && keys.lockTarget != KeyCode.Mouse0 && !clickButton[15].disabled){
			LockNearestEnemy();
		}
		if (Input.GetKey(keys.fire) && !clickButton[6].disabled){
			FireWeapons();
		}
	}

	public override void MouseButtonClick (int mouseID, int type, int button) {
		// A press on the sea sets the drag baseline and clears the drag flag.
		if (type == 3 && button == 15){
			lastMouseX = Input.mousePosition.x;
			dragged = false;
		}
	}

	public override void MouseButtonUpAsButton (int mouseID, int type, int button) {
		// Releases act only on the scene's click buttons and only while the controlled ship is
		// afloat.
		if (type != 3 || controlObject == null || controlObject.sunk){
			return;
		}
		if (button == 1){
			// A quarter per click, clamped: four clicks from stop reach full ahead.
			SetTelegraphPos(telegraph + 0.25f);
		}
		else if (button == 10){
			SetTelegraphPos(telegraph - 0.25f);
		}
		else if (button == 24){
			SetTelegraphPos(0f);
			ResetJoyStickSteerPosition();
		}
		else if (button == 0 && testDrive){
			///結束試航
			ReturnMenuNow();
		}
		else if (button >= 7 && button <= 9){
			// Buttons 7, 8 and 9 select sets 0, 1 and 2.
			weaponSet = button - 7;
		}
		else if (button == 15 && !dragged){
			///點選船艦鎖定：點中的敵艦點擊框(clickBox)中最近的一艘
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Wars_ShipLocalValue ship = null;
			// 5000 is the farthest hit accepted; each hit lowers it, so the nearest clicked enemy
			// wins.
			float distance = 5000f;
			for (int i = 0; i < enemies.Count; i++){
				if (!enemies[i].sunk && enemies[i].clickBox != null && enemies[i].clickBox.Raycast(ray, out hit, distance)){
					ship = enemies[i];
					distance = hit.distance;
				}
			}
			if (ship != null){
				LockTarget(ship);
			}
		}
		else if (button == 21 && controlObject.smokingCD <= 0f){
			///煙幕
			controlObject.PlayerShipSmoking();
			// The button is hidden after use, and in multiplayer the server is told.
			clickButton[21].gameObject.SetActive(false);
			if (multiPlay){
				PlayerUseSmoke(dialogue.room, controlObject.viewID, dialogue.number);
			}
		}
	}

	///目前武器組的砲塔開火，散布由亂數表取值，多人戰送出亂數表位置
	private void FireWeapons () {
		for (int i = 0; i < controlObject.gunMounted.Length; i++){
			Wars_LocalGunData gun = controlObject.gunMounted[i];
			if (gun == null || !controlObject.gunAssinged[i] || !InWeaponSet(gun.gunData.gunType)){
				continue;
			}
			for (int b = 0; b < gun.data.firePosition.Length; b++){
				// Each barrel takes three consecutive entries with wrap, so from 298 they are 298,
				// 299 and 0; the index advances only when ShootGuns returns true.
				int numX = randomIndex % randomTable.Length;
				int numY = (randomIndex + 1) % randomTable.Length;
				int numB = (randomIndex + 2) % randomTable.Length;
				if (gun.gunObject.ShootGuns(dialogue.room, dialogue.number, b, controlObject.ammoSetUsing, multiPlay, randomTable[numX], randomTable[numY], randomTable[numB], numX, numY, numB)){
					randomIndex = (randomIndex + 3) % randomTable.Length;
					if (officer != null){
						officer.QueueOfficerAudio((int)Wars_OfficerAudio.AudioEventNumber.Fire);
					}
				}
			}
		}
	}

	private bool InWeaponSet (int gunType) {
		// Type 5 matches no set.
		if (weaponSet == 0){
			return gunType == 0;
		}
		if (weaponSet == 1){
			return gunType == 1 || gunType == 4;
		}
		return gunType == 2 || gunType == 3;
	}

	///切換彈種(火砲)
	private void ChangeAmmoSet () {
		// Toggles between sets 0 and 1, and every mounted gun reloads, assigned or not.
		controlObject.ammoSetUsing = controlObject.ammoSetUsing == 0 ? 1 : 0;
		for (int i = 0; i < controlObject.gunMounted.Length; i++){
			if (controlObject.gunMounted[i] != null){
				controlObject.gunMounted[i].gunObject.ChangeAmmoSetReload();
			}
		}
		if (multiPlay){
			PlayerChangeAmmoSet(dialogue.room, controlObject.ammoSetUsing, dialogue.number);
		}
	}

	///鎖定最近的敵艦，再按一次解除
	private void LockNearestEnemy () {
		Wars_ShipLocalValue nearest = null;
		for (int i = 0; i < enemies.Count; i++){
			// Distance here is measured in 3D, unlike the AI's horizontal distance.
			if (!enemies[i].sunk && enemies[i].gameObject.activeInHierarchy && (nearest == null ||
				Vector3.Distance(enemies[i].transform.position, controlObject.transform.position) < Vector3.Distance(nearest.transform.position, controlObject.transform.position))){
				nearest = enemies[i];
			}
		}
		// If the nearest enemy is already locked, the lock clears; with no enemy afloat, nearest
		// is null and the lock clears too.
		LockTarget(nearest == lockedTarget ? null : nearest);
	}

	private void LockTarget (Wars_ShipLocalValue target) {
		lockedTarget = target;
		if (multiPlay){
			// -1 is sent for no target.
			PlayerCommanderLock(dialogue.room, target == null ? -1 : target.viewID, dialogue.number);
		}
	}

	private void ObserveNext (int step) {
		int index = ships.IndexOf(observeObject);
		for (int i = 0; i < ships.Count; i++){
			// Steps with wrap from the observed ship to the first afloat teammate: of 4 ships,
			// from index 0 with step -1 it tries 3, 2, 1 and 0; after a full lap with none found,
			// observation stays where it was.
			index = (index + step + ships.Count) % ships.Count;
			if (!ships[index].sunk && ships[index].playerTeam == controlObject.playerTeam){
				observeObject = ships[index];
				ApplyPlayerArmorDamage();
				return;
			}
		}
	}

	private void DisplayStatus () {
		if (lockedTarget != null && lockedTarget.sunk){
			lockedTarget = null;
		}
		// 125.7 seconds truncates to 125 and reads 2:05.
		textUse[0].text = dialogue.sentence[519] + "  " + ((int)battleTime / 60).ToString() + ":" + ((int)battleTime % 60).ToString("00");
		textUse[2].text = Mathf.Abs(observeObject.trueSpeed).ToString("F1") + " kn";
		// The telegraph shows as a percentage, and the rudder is scaled to ±35.
		textUse[3].text = Mathf.RoundToInt(telegraph * 100f).ToString() + "%  " + Mathf.RoundToInt(rudder * 35f).ToString();
		textUse[4].text = lockedTarget == null ? string.Empty : lockedTarget.shipName + "  " + Vector3.Distance(lockedTarget.transform.position, controlObject.transform.position).ToString("F0") + " m";
		textUse[5].text = multiPlay && capturePercentage != 0f ? (capturePercentage * 100f).ToString("F0") + "%" : string.Empty;
		textUse[6].text = string.Empty;
		for (int i = 0; i < controlObject.gunMounted.Length; i++){
			if (controlObject.gunMounted[i] != null && InWeaponSet(controlObject.gunMounted[i].gunData.gunType)){
				// The first mounted gun of the set is shown; main guns show the current ammo set's
				// count, and other guns show slot 0.
				int ammo = controlObject.gunMounted[i].gunData.gunType == 0 ? controlObject.ammoSetUsing : 0;
				textUse[6].text = controlObject.gunMounted[i].gunData.gunName + "  " + controlObject.gunMounted[i].bullets[ammo].ToString();
				break;
			}
		}
		textUse[7].text = dialogue.sentence[241] + "  " + hits.ToString();
		textUse[8].text = string.Empty;
		// With several commander locks, the last one in the list is shown.
		for (int i = 0; i < enemies.Count; i++){
			if (enemies[i].cmdLocked && !enemies[i].sunk){
				textUse[8].text = "> " + enemies[i].shipName;
			}
		}
	}

	//==============================================================================================================
	//戰鬥結束事件

	private void PlayerReturnMenuWithResult (int win) {
		if (officer != null){
			// A win above 0 queues the win line, otherwise the lose line; the fade then waits 5
			// seconds, or 3 for PlayerReturnMenu.
			officer.QueueOfficerAudio((int)(win > 0 ? Wars_OfficerAudio.AudioEventNumber.Win : Wars_OfficerAudio.AudioEventNumber.Lose));
		}
		endGameTimer = 5f;
		ReturnMenuNow();
	}

	private void PlayerReturnMenu () {
		endGameTimer = 3f;
		ReturnMenuNow();
	}

	///任務過關：經戰場的淡出載入下一階段
	private void PlayerStageClearNext () {
		Wars_MissionData mission = Resources.Load<Wars_MissionData>("Logics/MissionData");
		// The next stage is the first nextStage of the current stage, found by dialogue's nation,
		// mission and match; changeScene is set directly, so ReturnMenuReceived is not sent.
		dialogue.match = mission.nationMission[dialogue.nation].missions[dialogue.mission].stages[dialogue.match].nextStage[0];
		targetScene = "BattleMap01";
		changeScene = true;
	}

	private void AddNetworkEvent ()
	{
		PhotonGlobal.PS.handleReceiveRandomTable			+= ReceiveRandomTable;
		PhotonGlobal.PS.handlePlayerReturnMenuWithResult	+= PlayerReturnMenuWithResult;
		PhotonGlobal.PS.handlePlayerReturnMenu				+= PlayerReturnMenu;
		PhotonGlobal.PS.handleReturnMenuNow					+= ReturnMenuNow;
		PhotonGlobal.PS.handlePlayerStageClearNext			+= PlayerStageClearNext;
	}

	private void RemoveNetworkEvent ()
	{
		PhotonGlobal.PS.handleReceiveRandomTable			-= ReceiveRandomTable;
		PhotonGlobal.PS.handlePlayerReturnMenuWithResult	-= PlayerReturnMenuWithResult;
		PhotonGlobal.PS.handlePlayerReturnMenu				-= PlayerReturnMenu;
		PhotonGlobal.PS.handleReturnMenuNow					-= ReturnMenuNow;
		PhotonGlobal.PS.handlePlayerStageClearNext			-= PlayerStageClearNext;
	}

	//==============================================================================================================
	//傳送

	private static void Send (PhotonService.ClientEventCode code, bool reliable, params object[] values)
	{
		try{
			var props = new Dictionary<byte, object>();
			for (int i = 0; i < values.Length; i++){
				// Parameters are keyed 1, 2, 3 in argument order, so receivers read them by
				// position.
				props.Add((byte)(i + 1), values[i]);
			}
			PhotonGlobal.PS.Peer.OpCustom ((byte)code, props, reliable);
		}catch(Exception e){
			throw e;
		}
	}

	///發砲(伺服器以事件57轉送，附上砲彈編號與亂數表取值)
	public static void PlayerGunFire (int room, int number, int roomPos, int barrelUse, int gunNum, Vector3 firePos, Vector3 fireDir, int numX, int numY, int numB)
	{
		Send(PhotonService.ClientEventCode.PlayerFireGun, true, room, number, roomPos, barrelUse, gunNum, firePos.x, firePos.y, firePos.z, fireDir.x, fireDir.y, fireDir.z, numX, numY, numB);
	}

	///位置同步(伺服器加上船號以事件75/76/77轉送)，封包代碼讓接收端丟棄過期封包
	public static void PlayerSyncPosA (float px, float pz, float ry, int pCode)
	{
		// These three sync operations go unreliable, unlike every other operation here.
		Send(PhotonService.ClientEventCode.PlayerSyncPosA, false, px, pz, ry, pCode);
	}

	public static void PlayerSyncPosB (float py, float rx, float rz, int pCode)
	{
		Send(PhotonService.ClientEventCode.PlayerSyncPosB, false, py, rx, rz, pCode);
	}

	public static void PlayerSyncCon (float sp, float ta, float sa, float fa, float fc, int pCode)
	{
		Send(PhotonService.ClientEventCode.playerSyncCon, false, sp, ta, sa, fa, fc, pCode);
	}

	private void HitTarget (PhotonService.ClientEventCode code, int deckID, int hitID, bool damageToUp, bool hitLeft, int shooter, int target, int gunNum, int bulletType, float bounceOff)
	{
		// Room and player number bracket every hit report, and the code picks mission or
		// multiplayer handling.
		Send(code, true, dialogue.room, deckID, hitID, damageToUp, hitLeft, shooter, target, gunNum, bulletType, bounceOff, dialogue.number);
	}

	private void PlayerChangeAmmoSet (int room, int ammoSet, int number)
	{
		Send(PhotonService.ClientEventCode.PlayerChangeAmmoSet, true, room, ammoSet, number);
	}

	private void PlayerUseSmoke (int room, int viewID, int number)
	{
		Send(PhotonService.ClientEventCode.PlayerUseSmoke, true, room, viewID, number);
	}

	private void PlayerCommanderLock (int room, int target, int number)
	{
		Send(PhotonService.ClientEventCode.PlayerCommanderLock, true, room, target, number);
	}

	private void ReturnMenuReceived (int room, int number)
	{
		Send(PhotonService.ClientEventCode.ReturnMenuReceived, true, room, number);
	}
}
