using UnityEngine;

// The battle scene's HUD and the player's controls.
public class Wars_ShipControls : Wars_SceneElements
{
	public bool multiPlay, testDrive;
	public float camRot, capturePercentage, endGameTimer;
	public int camOffset, weaponSet;
	public string targetScene;
	public Wars_ShipLocalValue controlObject, observeObject, lockedTarget;
	public Wars_AIObject escortObjectAI;
	public Wars_OfficerAudio officer;

	public void Initialize(Wars_ObjectData shipData, Wars_ShipLocalValue player, Wars_MissionData mission, Transform sea, int time, bool tutorial) { }
	public void ControlAddShip(Wars_ShipLocalValue ship) { }
	public void AddEnemy(Wars_ShipLocalValue ship) { }
	public void CheckForCommanderLock(Wars_ShipLocalValue target) { }
	public void ReceiveRandomTable(int num, float ran) { }
	public void ApplyPlayerArmorDamage() { }
	public void PlayerShipSunk() { }
	public void LoadSteerControl() { }
	public void ResetJoyStickPosition() { }
	public void ResetJoyStickSteerPosition() { }
	public void ReturnMenuNow() { }
	public void SetFocusValue(float value) { }
	public void SetTelegraphPos(float value) { }
	public void BulletHitShip(int deckID, int hitID, bool damageToUp, bool hitLeft, Wars_ShipLocalValue shooter, Wars_ShipLocalValue target, int gunNum, int bulletType, float bounceOff) { }
	public static void PlayerGunFire(int room, int number, int roomPos, int barrelUse, int gunNum, Vector3 firePos, Vector3 fireDir, int numX, int numY, int numB) { }
	public static void PlayerSyncPosA(float px, float pz, float ry, int pCode) { }
	public static void PlayerSyncPosB(float py, float rx, float rz, int pCode) { }
	public static void PlayerSyncCon(float sp, float ta, float sa, float fa, float fc, int pCode) { }
}
