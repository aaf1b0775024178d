/*
 * Drives a computer-run ship: every think interval Update rerolls an aim offset and picks the
 * nearest live enemy, then each frame Steer writes turnAngle and objectSpeed, and with a target
 * AimAndFire writes faceAngle and shootAngle and fires the main guns that have trained. Until
 * Initialize sets the ship, Update does nothing. Range and elevation both come from v²·sin(2θ)/g,
 * using the first main gun's shootForce and its bullet's droppingForce.
 */
using UnityEngine;
using System.Collections.Generic;

// A ship steered and fought by the computer (the mission's ships, the test drive's): on a child of its ship, it
// sails at the nearest enemy of its list (or, as an escort, in its master's wake), keeps inside its area, and
// aims and fires the ship's guns through the ship's own values, as the player's controls do. Its level makes
// it aim truer and react sooner.
public class Wars_AIObject : MonoBehaviour
{
	/// <summary>
	/// Level 0 thinks every 2 s with up to ±4 degrees of aim error; level 3 thinks every 1.02 s
	/// with up to ±1.37 degrees.
	/// </summary>
	public int aiLevel;
	public int aiBehaviour;		//0 跟隨master
	public Wars_ShipLocalValue master;

	private Wars_ShipLocalValue				ship;
	private List<Wars_ShipLocalValue>		enemies;
	private Wars_LanguageData				dialogue;
	private Vector2							area;			//活動範圍(自原點起)
	private Wars_ShipLocalValue				target;
	private float							thinkTimer;
	private float							aimError;		//瞄準誤差(度)

	private const float						followDistance = 30f;

	public void Initialize(Wars_ShipLocalValue self, List<Wars_ShipLocalValue> enemies, float areaX, float areaZ, Wars_LanguageData dialogue)
	{
		this.ship		= self;
		this.enemies	= enemies;
		this.area		= new Vector2(areaX, areaZ);
		this.dialogue	= dialogue;
	}

	void Update () {
		if (ship == null || ship.sunk){
			return;
		}
		///依等級：反應時間與瞄準誤差
		thinkTimer -= Time.deltaTime;
		if (thinkTimer <= 0f){
			thinkTimer	= 2f * Mathf.Pow(0.8f, aiLevel);
			aimError	= Random.Range(-1f, 1f) * 4f * Mathf.Pow(0.7f, aiLevel);
			target		= NearestEnemy();
		}
		// A target that sinks or goes inactive is dropped at once, not at the next think.
		if (target != null && (target.sunk || !target.gameObject.activeInHierarchy)){
			target = null;
		}
		Steer();
		if (target != null){
			AimAndFire();
		}
	}

	private Wars_ShipLocalValue NearestEnemy () {
		Wars_ShipLocalValue nearest = null;
		for (int i = 0; i < enemies.Count; i++){
			// Skips null, sunk and inactive ships; an empty or all-dead list gives null.
			if (enemies[i] != null && !enemies[i].sunk && enemies[i].gameObject.activeInHierarchy && (nearest == null ||
				Distance(enemies[i].transform.position) < Distance(nearest.transform.position))){
				nearest = enemies[i];
			}
		}
		return nearest;
	}

	private float Distance (Vector3 to) {
		return Vector2.Distance(new Vector2(ship.transform.position.x, ship.transform.position.z), new Vector2(to.x, to.z));
	}

	private float Bearing (Vector3 to) {
		// The bearing is measured like yaw: 0 along +z, 90 along +x, in the range -180..180.
		return Mathf.Atan2(to.x - ship.transform.position.x, to.z - ship.transform.position.z) * Mathf.Rad2Deg;
	}

	///航行：出界則返回範圍，護衛跟隨主艦艦尾，否則接近目標至射程內再以舷側對敵
	private void Steer () {
		Vector3 pos		= ship.transform.position;
		float heading	= ship.transform.eulerAngles.y;
		float course	= heading;
		float speed		= 0f;
		// Leaving the area outranks following and fighting, and sends the ship back toward the
		// origin at full speed.
		if (Mathf.Abs(pos.x) > area.x || Mathf.Abs(pos.z) > area.y){
			course	= Bearing(Vector3.zero);
			speed	= 1f;
		}
		else if (aiBehaviour == 0 && master != null && !master.sunk){
			Vector3 wake	= master.transform.position - master.transform.forward * followDistance;
			course			= Bearing(wake);
			// The escort slows as it closes in: 15 units from the wake point gives speed 0.5, and
			// 30 or more gives 1.
			speed			= Mathf.Clamp01(Distance(wake) / followDistance);
		}
		else if (target != null){
			course	= Bearing(target.transform.position);
			speed	= 1f;
			// Inside half the main-gun range the ship turns 90 degrees off the bearing to lay a
			// broadside: heading 0 and bearing 40 give course -50 at speed 0.6. With no main guns
			// the range is 0, so this never happens.
			if (Distance(target.transform.position) < MaxRange() * 0.5f){
				float side	= Mathf.DeltaAngle(heading, course) > 0f ? -90f : 90f;
				course		+= side;
				speed		= 0.6f;
			}
		}
		// The rudder is full at 30 degrees of error, so an error of 15 degrees gives 0.5.
		ship.turnAngle		= Mathf.Clamp(Mathf.DeltaAngle(heading, course) / 30f, -1f, 1f);
		ship.objectSpeed	= speed;
	}

	///主砲射程：最大仰角下的拋物線距離
	private float MaxRange () {
		float range = 0f;
		for (int i = 0; i < ship.gunMounted.Length; i++){
			Wars_LocalGunData gun = ship.gunMounted[i];
			if (gun != null && ship.gunAssinged[i] && gun.gunData.gunType == 0){
				// θ is capped at 45, the angle of greatest range: shootForce 100, maxShootAngle 30
				// and gravity 9.81 give 10000·sin60/9.81 ≈ 883.
				float angle	= Mathf.Clamp(gun.gunData.maxShootAngle, 0f, 45f) * 2f * Mathf.Deg2Rad;
				range		= Mathf.Max(range, gun.gunData.shootForce * gun.gunData.shootForce * Mathf.Sin(angle) / Gravity(gun));
			}
		}
		return range;
	}

	private float Gravity (Wars_LocalGunData gun) {
		return -Physics.gravity.y * gun.gunData.bulletData[gun.bulletType[ship.ammoSetUsing]].droppingForce;
	}

	///以第一座主砲的彈道瞄準目標(含提前量)，各主砲就位即開火
	private void AimAndFire () {
		Wars_LocalGunData director = null;
		for (int i = 0; i < ship.gunMounted.Length && director == null; i++){
			if (ship.gunMounted[i] != null && ship.gunAssinged[i] && ship.gunMounted[i].gunData.gunType == 0){
				director = ship.gunMounted[i];
			}
		}
		if (director == null){
			return;
		}
		// Flight time is approximated as distance over muzzle speed; the lead uses trueSpeed in
		// knots times 0.51444 (m/s), divided by 5.
		float flight	= Distance(target.transform.position) / director.gunData.shootForce;
		Vector3 aimAt	= target.transform.position + target.transform.forward * target.trueSpeed * 0.51444f / 5f * flight;
		float sin2		= Distance(aimAt) * Gravity(director) / (director.gunData.shootForce * director.gunData.shootForce);
		// Above 1 the lead point is out of reach, and the ship holds fire this frame.
		if (sin2 > 1f){
			return;
		}
		ship.faceAngle	= (Bearing(aimAt) + aimError + 360f) % 360f;
		ship.focusAngle	= 0f;
		// Takes the low solution asin(sin2)/2 as a fraction of maxShootAngle: 15 of 30 degrees
		// gives 0.5.
		ship.shootAngle	= Mathf.Clamp01(Mathf.Asin(sin2) * 0.5f * Mathf.Rad2Deg / director.gunData.maxShootAngle);
		for (int i = 0; i < ship.gunMounted.Length; i++){
			Wars_LocalGunData gun = ship.gunMounted[i];
			// Guns still slewing are skipped here and fire on a later frame once Trained.
			if (gun == null || !ship.gunAssinged[i] || gun.gunData.gunType != 0 || !Trained(gun)){
				continue;
			}
			for (int b = 0; b < gun.data.firePosition.Length; b++){
				gun.gunObject.ShootGuns(dialogue.room, dialogue.number, b, ship.ammoSetUsing, false, Random.value, Random.value, Random.value, 0, 0, 0);
			}
		}
	}

	///砲塔方位與仰角皆已就位
	private bool Trained (Wars_LocalGunData gun) {
		return Mathf.Abs(Mathf.DeltaAngle(gun.transform.localEulerAngles.y, gun.gunObject.targetAngle)) < 2f &&
			Mathf.Abs(Mathf.DeltaAngle(gun.data.gunBarrel[0].localEulerAngles.x, ship.shootAngle * gun.gunData.maxShootAngle)) < 1f;
	}
}
