/*
 * Drives one turret mount. Each frame it turns the turret toward an aim heading supplied by the
 * ship and raises the barrels to the ship's elevation. It also runs a reload timer and a recoil
 * animation for each barrel. It fires pooled bullets, either from local input or by replaying
 * shots received over the network. It can also predict where a shell lands. Call InitializeGun,
 * then ApplyDataToGun, then SetGunEnabled, since each relies on fields the previous one fills.
 * TurretRotation reads the angles that Update caches and writes targetAngle and deadAnlge;
 * TurretRotate then steers toward targetAngle, and ShootGuns refuses to fire while deadAnlge is
 * set.
 */
using UnityEngine;

public class Wars_NavalGun : MonoBehaviour
{
	[HideInInspector]
	public Wars_ObjectData shipData;
	[HideInInspector]
	public Wars_ShipLocalValue shipValue;
	[HideInInspector]
	public Wars_LocalGunData gunL;
	[HideInInspector]
	public Wars_GlobalGunData gunG;

	[HideInInspector]
	public int gunNum;

	private bool enableGun;

	private int barrels;

	/// <summary>
	/// Seconds each barrel has spent reloading; a barrel may fire only once its entry has reached
	/// gunL.reloadTime.
	/// </summary>
	public float[] reloadTimer;

	/// <summary>
	/// Number of barrels currently loaded; Update runs Reloading only while this is below barrels.
	/// </summary>
	public int reloaded;

	/// <summary>
	/// Rest local positions of the recoiler transforms, captured in InitializeGun and restored when
	/// recoil finishes.
	/// </summary>
	private Vector3[] recoilPos;

	/// <summary>
	/// Recoil progress for each barrel: 0 right after firing, rising to 1 at rest.
	/// </summary>
	private float[] recoilValue;

	public bool deadAnlge;

	/// <summary>
	/// True when the mount's parent sits behind the ship origin (local z &lt; 0), which mirrors the
	/// sign of the ship's focus angle in TurretRotation.
	/// </summary>
	private bool rear;

	/// <summary>
	/// Accumulates time so that non-player ships turn barrels and turret only once every 0.15 s.
	/// </summary>
	private float timeCount;

	/// <summary>
	/// Allows at most one fire sound per gun per frame; cleared in LateUpdate.
	/// </summary>
	private bool audioPlayed;

	private object taLock = new object();

	/// <summary>
	/// LandPoint does nothing while this is zero.
	/// </summary>
	public static float fixedTime;

	public float targetAngle;

	[HideInInspector]
	public int landPosIndex = -1;

	public Vector3 lp = Vector3.zero;

	private float faceDir;

	private float currentShipAngle;

	private float localFaceAngle;

	private float posAngle;

	[HideInInspector]
	public bool isUsingMT;

	public float firePosY;

	public float barrelAngle;

	private Vector3 gunPos = Vector3.zero;

	private Vector3 gunFor = Vector3.zero;

	/// <summary>
	/// Vertical acceleration of the current shell, gravity.y times its droppingForce, set in
	/// SetGunEnabled and used by LandPoint.
	/// </summary>
	public float a;

	private bool addSpread;

	private bool firstCheckRotation;

	private bool canRotate = true;

	public void InitializeGun()
	{
		gunL = GetComponent<Wars_LocalGunData>();
		gunG = gunL.gunData;
		// The barrel count comes from the fire positions, and every barrel starts fully loaded.
		// Recoilers are indexed by barrel, so gunRecoiler needs at least as many entries as
		// firePosition.
		barrels = gunL.data.firePosition.Length;
		reloadTimer = new float[barrels];
		if (gunL.data.gunRecoiler != null)
			{
				recoilPos = new Vector3[gunL.data.gunRecoiler.Length];
				recoilValue = new float[gunL.data.gunRecoiler.Length];
			}
		deadAnlge = false;
		for (int i = 0; i < gunL.data.firePosition.Length; i++)
		{
			reloadTimer[i] = gunG.maxReload;
			if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
			{
				recoilPos[i] = gunL.data.gunRecoiler[i].localPosition;
				recoilValue[i] = 1f;
			}
			reloaded ++;
		}
	}

	public void ApplyDataToGun(Wars_ShipLocalValue inputValue, int sets)
	{
		shipValue = inputValue;
		shipData = shipValue.shipData;
		gunNum = sets;
		rear = (transform.parent.localPosition.z < 0) ? true : false;

		// A maxRotY of zero marks a fixed mount, so TurretRotate never turns it.
		if (shipData.gunSets[sets].maxRotY == 0)
		{
			canRotate = false;
		}
		else
		{
			canRotate = true;
		}
	}

	public void SetGunEnabled(bool enable)
	{
		enableGun = enable;
		// For this one ship and gun ID pair, spread grows by 1.3 on x and 1.7 on y in both
		// shooting methods.
		if (shipValue != null && shipValue.shipData.objectNum == 107 && gunG.gunID == 91)
		{
			addSpread = true;
		}
		// This uses the bullet type of the ammo set in use when the method is called. Example:
		// gravity -9.81 with droppingForce 2 gives a = -19.62.
		a = Physics.gravity.y * gunG.bulletData[gunL.bulletType[shipValue.ammoSetUsing]].droppingForce;
	}

	void Update()
	{
		if (!enableGun)
			return;
		
		if (shipValue.sunk)
			return;

		if (shipValue.diving && gunG.gunType != 4)
			return;

		// These cached angles are what TurretRotation and TurretRotate work from.
		currentShipAngle = transform.root.eulerAngles.y;
		localFaceAngle = transform.localEulerAngles.y;
		posAngle = shipValue.gunPos[gunNum].eulerAngles.y;

		// Muzzle-flash particle systems that have finished playing are deactivated and reparented
		// back to gunL.mother for reuse.
		for (int i = 0; i < gunL.data.gunFire.Length; i ++)
		{
			if (gunL.data.gunFire[i] != null && gunL.data.gunFire[i].gameObject.activeSelf && !gunL.data.gunFire[i].isPlaying)
				{
					gunL.data.gunFire[i].gameObject.SetActive(false);
					gunL.data.gunFire[i].transform.parent = gunL.mother;
				}
		}

		if (!shipValue.isPlayer)
			{
				timeCount += Time.deltaTime;
				if (timeCount >= 0.15f)
				{
					timeCount = 0f;
					BarrelRotation();
					if (canRotate)
					{
						// The AI turret step is multiplied by 10 in TurretRotate. At 60 fps that
						// is about 0.167 × rotateSpeed per 0.15 s tick, close to the player's
						// continuous rate.
						TurretRotate();
					}
				}
			}
		else
			{
				// The y component of the barrel's backward vector serves as the sine of elevation;
				// LandPoint uses it along with the position, heading and muzzle height cached
				// here.
				barrelAngle = (gunL.data.gunBarrel[0].forward * -1f).y;
				gunPos = transform.position;
				gunFor = transform.forward;
				firePosY = gunL.data.firePosition[0].position.y;
				BarrelRotation();
				if (canRotate)
				{
					TurretRotate();
				}
			}

		if (reloaded < barrels)
		{
			Reloading();
		}
	}

	void LateUpdate()
	{
		audioPlayed = false;
	}

	private void Reloading()
	{
		for (int i = 0; i < gunL.data.firePosition.Length; i++)
		{			
			if (reloadTimer[i] < gunL.reloadTime)
			{
				if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
					{
						Recoiling(i);
					}

				// When the timer crosses reloadTime it is clamped there, the barrel counts as
				// loaded again, and its visible shell object reappears if the active ammo set
				// still has rounds.
				reloadTimer[i] += Time.deltaTime;
				if (reloadTimer[i] >= gunL.reloadTime)
				{
					reloadTimer[i] = gunL.reloadTime;
					reloaded ++;
					if (gunL.data.bulletObject != null && i < gunL.data.bulletObject.Length)
					{
						if (gunL.bullets[shipValue.ammoSetUsing] > 0)
						{
							gunL.data.bulletObject[i].enabled = true;
						}
					}
				}
			}
		}
	}

	public bool ShootGuns(int room, int number, int barrelUse, int ammoSet, bool useRPC, float spreadX, float spreadY, float bounceOff, int numX, int numY, int numB)
	{
		// Checks run in a fixed order: firing arc, this barrel's reload, ammo, sunk, diving, and
		// submarine depth. Any failure returns false without changing state.
		if (deadAnlge)
			return false;
		
		if (reloadTimer[barrelUse] < gunL.reloadTime)
			return false;

		if (gunG.gunType != 0)
			ammoSet = 0;

		if (gunL.bullets[ammoSet] == 0)
			return false;

		if (shipValue.sunk)
			return false;

		if (shipValue.diving && gunG.gunType != 4)
			return false;

		if (gunG.gunType == 4 && shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
			{
				if (gunL.transform.position.y < shipData.subData[0].torpDepth)
					return false;
			}

		if (gunL.data.gunFire != null && gunL.data.gunFire.Length > 0 && gunL.data.gunFire[barrelUse] != null)
			{
				gunL.data.gunFire[barrelUse].transform.parent = gunL.data.firePosition[barrelUse];
				gunL.data.gunFire[barrelUse].transform.position = gunL.data.firePosition[barrelUse].position;
				gunL.data.gunFire[barrelUse].transform.eulerAngles = gunL.data.firePosition[barrelUse].eulerAngles;
				gunL.data.gunFire[barrelUse].gameObject.SetActive(true);
				gunL.data.gunFire[barrelUse].Play(true);

				// The ship-wide counter caps fire sounds at two for the ship, and the per-gun flag
				// caps them at one per frame.
				if (!audioPlayed && shipValue.audioPlayed < 2)
					{
						if (gunL.data.fireSound[barrelUse] != null)
							{
								gunL.data.fireSound[barrelUse].transform.position = gunL.data.firePosition[barrelUse].position;
								gunL.data.fireSound[barrelUse].transform.forward = gunL.data.firePosition[barrelUse].forward;
								gunL.data.fireSound[barrelUse].Play();
								audioPlayed = true;
								shipValue.audioPlayed ++;
							}
					}
			}

		Vector3 fireAngles = gunL.data.firePosition[barrelUse].localEulerAngles;
		// Spread inputs in [0,1] are mapped to [-1,1] and scaled by gunG.spread. Example: spreadX
		// 0.75 with spread.x 2 gives (0.25)·2·2 = +1° pitch, or 1.3° when addSpread is set. The
		// fire point is rotated only while the bullet launches and is restored right after.
		gunL.data.firePosition[barrelUse].localEulerAngles = new Vector3(fireAngles.x + (spreadX - 0.5f) * 2f * (gunG.spread.x * (!addSpread ? 1f : 1.3f)), fireAngles.y + (spreadY - 0.5f) * 2f * (gunG.spread.y * (!addSpread ? 1f : 1.7f)), fireAngles.z);

		Wars_BulletsControl bullet = gunL.RequestBullet();
		if (bullet != null)
			{
				bullet.StartShooting(gunG.bulletData[gunL.bulletType[ammoSet]], gunG.shootForce, 
				                     gunL.data.firePosition[barrelUse].position, 
				                     gunL.data.firePosition[barrelUse].forward,
				                     gunG.bFlyTime, this, gunL.bulletType[ammoSet], -1, bounceOff, false);
			}
		
		gunL.data.firePosition[barrelUse].localEulerAngles = fireAngles;
		// Firing empties this barrel's reload, starts its recoil and uses up one round of the
		// chosen set.
		reloadTimer[barrelUse] = 0f;
		if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
			{
				recoilValue[barrelUse] = 0f;
			}
		reloaded --;
		gunL.bullets[ammoSet] --;
		
		if (shipValue.isPlayer)
			{
				if (gunL.data.bulletObject != null && barrelUse < gunL.data.bulletObject.Length)
					{
						gunL.data.bulletObject[barrelUse].enabled = false;
					}
			}

		if (useRPC)
			{
				// The shot is sent on with the fire point's restored position and forward plus the
				// spread values, so other clients can rebuild it through ShootGunsNet.
				Wars_ShipControls.PlayerGunFire(room, number, shipValue.roomPos, barrelUse, gunNum, gunL.data.firePosition[barrelUse].position, gunL.data.firePosition[barrelUse].forward, numX, numY, numB);
			}

		return true;
	}

	/// <summary>
	/// Replays a shot received from the network. It does not check reload, arc or ammo. Invisible
	/// shots launch the bullet but skip effects, reload and ammo use.
	/// </summary>
	public void ShootGunsNet(int barrelUse, int ammoSet, Vector3 firePos, Vector3 fireDir, int hitID, float spreadX, float spreadY, float bounceOff, float delayed, bool invisible)
	{
		if (!invisible)
		{
			if (gunL.data.gunFire != null && gunL.data.gunFire.Length > 0 && gunL.data.gunFire[barrelUse] != null)
				{
					gunL.data.gunFire[barrelUse].transform.parent = gunL.data.firePosition[barrelUse];
					gunL.data.gunFire[barrelUse].transform.localEulerAngles = new Vector3(0f,0f,0f);
					gunL.data.gunFire[barrelUse].transform.localPosition = new Vector3(0f,0f,0f);
					gunL.data.gunFire[barrelUse].gameObject.SetActive(true);
					gunL.data.gunFire[barrelUse].Play(true);

					if (!audioPlayed && shipValue.audioPlayed < 2)
					{
						if (gunL.data.fireSound[barrelUse] != null)
							{
								gunL.data.fireSound[barrelUse].transform.position = gunL.data.firePosition[barrelUse].position;
								gunL.data.fireSound[barrelUse].transform.forward = gunL.data.firePosition[barrelUse].forward;
								gunL.data.fireSound[barrelUse].Play();
								audioPlayed = true;
								shipValue.audioPlayed ++;
							}
					}
				}
		}

		if (gunG.gunType != 0)
			ammoSet = 0;
		
		// The fire point is moved to the remote position and direction for the launch, and the
		// locals are swapped so they hold the originals.
		Vector3 saved = gunL.data.firePosition[barrelUse].position;
		gunL.data.firePosition[barrelUse].position = firePos;
		firePos = saved;
		
		saved = gunL.data.firePosition[barrelUse].forward;
		gunL.data.firePosition[barrelUse].forward = fireDir;
		fireDir = saved;

		saved = gunL.data.firePosition[barrelUse].localEulerAngles;
		gunL.data.firePosition[barrelUse].localEulerAngles = new Vector3(saved.x + (spreadX - 0.5f) * 2f * (gunG.spread.x * (!addSpread ? 1f : 1.3f)), saved.y + (spreadY - 0.5f) * 2f * (gunG.spread.y * (!addSpread ? 1f : 1.7f)), saved.z);
		
		Wars_BulletsControl bullet = gunL.RequestBullet();
		if (bullet != null)
			{
				bullet.StartShooting(gunG.bulletData[gunL.bulletType[ammoSet]], gunG.shootForce, 
				                     gunL.data.firePosition[barrelUse].position, 
				                     gunL.data.firePosition[barrelUse].forward,
				                     gunG.bFlyTime, this, gunL.bulletType[ammoSet], hitID, bounceOff , invisible);
			}
		// Restoring in reverse order matters: saved holds the angles from after the remote
		// direction was set, so angles are reset first and the original position and forward are
		// reapplied last.
		gunL.data.firePosition[barrelUse].localEulerAngles = saved;
		gunL.data.firePosition[barrelUse].position = firePos;
		gunL.data.firePosition[barrelUse].forward = fireDir;

		if (!invisible)
		{
			reloadTimer[barrelUse] = 0f;
			if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
				{
					recoilValue[barrelUse] = 0f;
				}
			reloaded --;
			gunL.bullets[ammoSet] --;
		}
	}

	/// <summary>
	/// Switching ammo on a type 0 gun unloads every barrel, so each one reloads from zero before it
	/// can fire again.
	/// </summary>
	public void ChangeAmmoSetReload()
	{
		if (gunG == null)
			return;

		if (gunG.gunType != 0)
			return;

		for (int i = 0; i < reloadTimer.Length; i ++)
			{
				reloadTimer[i] = 0f;
			}
		reloaded = 0;
	}

	public void TurretRotation ()
	{
		try
		{		
			if (shipValue.sunk)
				return;

			if (shipValue.diving && gunG.gunType != 4)
				return;

			if (!enableGun)
				return;

			// The difference between the aim heading and the ship's heading decides which side the
			// focus offset goes to. Rear mounts flip that side.
			faceDir = shipValue.faceAngle - currentShipAngle;
			
			float currentAngle = localFaceAngle;
			if (currentAngle > 180f)
				currentAngle -= 360f;
			else if (currentAngle < -180f)
				currentAngle += 360f;

			lock (taLock)
			{
				// The target is taken relative to the mount's base yaw and wrapped to ±180.
				// Example: faceAngle 90, focusAngle 5 on a front mount with faceDir 60, and
				// posAngle 30, gives 90 + 5 − 30 = 65.
				targetAngle = shipValue.faceAngle + shipValue.focusAngle * ((!rear) ? 1f : -1f) * 
					(((faceDir >= -360f && faceDir <= -180f) ||(faceDir >= 0 && faceDir <= 180f)) ? 1f : -1f) - 
					posAngle;

				if (targetAngle > 180f)
					targetAngle -= 360f;
				else if (targetAngle < -180f)
					targetAngle += 360f;
			
				// Once the first check has passed, a turret already on target returns here and
				// keeps the deadAnlge it had.
				if (currentAngle == targetAngle && firstCheckRotation)
					return;

				if (!firstCheckRotation)
					{
						firstCheckRotation = true;
					}

				// Most types are out of arc beyond ±maxRotY. Type 2 skips that test, and type 4
				// gets 45° of extra tolerance.
				if (Mathf.Abs(targetAngle) > shipData.gunSets[gunNum].maxRotY &&
				    gunG.gunType != 4 &&
				    gunG.gunType != 2)
					{
						deadAnlge = true;
					}
				else if (gunG.gunType == 4 && Mathf.Abs(targetAngle) > shipData.gunSets[gunNum].maxRotY + 45) 
					{
						deadAnlge = true;
					}
				else if (gunG.gunType == 5 && Mathf.Abs(targetAngle) > shipData.gunSets[gunNum].maxRotY + 60) 
					{
						deadAnlge = true;
					}
				else if (gunG.rotateSpeed == 0)
					{
						deadAnlge = false;
					}
				else
					{
						deadAnlge = false;
						// Inside igRot of the mount's centre line the gun is blocked, unless
						// barrel elevation (shootAngle × maxShootAngle) reaches igAngle.
						if (shipData.gunSets[gunNum].igRot != 0)
							{
								if (Mathf.Abs(currentAngle) < shipData.gunSets[gunNum].igRot)
									{
										deadAnlge = true;
										if (shipData.gunSets[gunNum].igAngle != 0)
											{
												if (shipValue.shootAngle * gunG.maxShootAngle >= shipData.gunSets[gunNum].igAngle)
													{
														deadAnlge = false;
													}
											}
									}
								else
									{
										deadAnlge = false;
									}
							}
					}

				// The target is clamped into ±maxRotY, so the turret stops at its arc limit even
				// when it has been flagged out of arc.
				if (targetAngle <= shipData.gunSets[gunNum].maxRotY * -1f)
					{
						targetAngle = shipData.gunSets[gunNum].maxRotY * -1f;
					}
				else if (targetAngle >= shipData.gunSets[gunNum].maxRotY)
					{
						targetAngle = shipData.gunSets[gunNum].maxRotY;
					}
			}

			// A turning gun of any type other than 4 or 5 cannot fire while more than 15° away
			// from its target.
			if (gunG.gunType != 4 && gunG.gunType != 5 && gunG.rotateSpeed != 0f && Mathf.Abs(currentAngle - targetAngle) > 15f)
				{
					deadAnlge = true;
				}
		}
		catch (System.Exception e)
		{
			// Exceptions are only logged, so a failed update leaves targetAngle and deadAnlge as
			// they were.
			Debug.Log(e);
		}
	}

	private void TurretRotate()
	{
		if (canRotate)
		{
			// Only yaw is set; local pitch and roll of the mount are forced to zero.
			transform.localEulerAngles = new Vector3(0f, 
			                                         GunsMoveToAngle(localFaceAngle, targetAngle, gunG.rotateSpeed * Time.deltaTime * (!shipValue.isPlayer ? 10f : 1f)), 
			                                         0f);
		}
	}

	/// <summary>
	/// Predicts where a shell from a type 0 or 3 gun lands on the plane y = 0, using values cached
	/// in the player branch of Update.
	/// </summary>
	public void LandPoint()
	{
		try
		{
			if (!isUsingMT)
				return;

			if (shipValue.sunk)
				return;

			if (!enableGun)
				return;

			if (shipValue.diving)
				return;
			
			if (gunG.gunType != 0 && gunG.gunType != 3)
				return;

			if (gunFor == Vector3.zero)
				return;

			if (fixedTime == 0f)
				return;

				// v0 is the vertical launch speed and h is the drop to y = 0. Time of flight
				// solves firePosY + v0·t + ½·a·t² = 0 using the positive root −(√(2ah + v0²) +
				// v0)/a.
				float v0 = barrelAngle * gunG.shootForce;
				float h = 0f - firePosY;

				// Example: barrelAngle 0.5, shootForce 100, firePosY 10 and a −10 give v0 50 and t
				// ≈ 10.2 s. Horizontal speed is 100·cos 30° ≈ 86.6, so the landing point is about
				// 883 units along the turret's forward.
				lp = gunPos + gunFor * (-(Mathf.Sqrt((2 * a * h) + (v0 * v0)) + v0) / a) * gunG.shootForce * Mathf.Cos(Mathf.Asin(barrelAngle));
				lp.y = 0f;
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
	}

	private void BarrelRotation()
	{
		for (int i = 0; i < gunL.data.gunBarrel.Length; i ++)
			{
				Vector3 barrelAngles = gunL.data.gunBarrel[i].localEulerAngles;
				// Barrels move toward shootAngle × maxShootAngle at 45° per second, and only while
				// shootAngle lies in [0,1].
				if (barrelAngles.x != shipValue.shootAngle * gunG.maxShootAngle && shipValue.shootAngle >= 0f && shipValue.shootAngle <= 1f)
				{
					gunL.data.gunBarrel[i].localEulerAngles = new Vector3(
						GunsMoveToAngle(gunL.data.gunBarrel[i].localEulerAngles.x, shipValue.shootAngle * gunG.maxShootAngle, 45f * Time.deltaTime),
						gunL.data.gunBarrel[i].localEulerAngles.y, gunL.data.gunBarrel[i].localEulerAngles.z);
				}
			}
	}

	/// <summary>
	/// Steps current toward target by speed without overshooting, first folding a current above 180
	/// into negative degrees. Example: current 350 becomes −10; with target 20 and speed 5 it
	/// returns −5. The target is not folded.
	/// </summary>
	private float GunsMoveToAngle(float current, float target, float speed)
	{
		if (current > 180)
			current = current - 360;

		if (current == target)
			return target;
		else
		{
			float startAngle = current;
			current += (target - current) / Mathf.Abs(target - current) * speed;
			if (target - startAngle > 0 && current > target)
				return target;
			else if (target - startAngle < 0 && current < target)
				return target;
			else
				return current;
		}
	}

	private void Recoiling(int recoilUse)
	{
		if (recoilValue[recoilUse] != 1)
		{
			// Recoil runs over half the reload time. For the first 0.15 s the recoiler is pushed
			// back along local +z, up to recoilForce/10. It then returns linearly to rest.
			// Example: reloadTime 4 advances recoilValue by 0.5 per second, and the push ends at a
			// value of 0.075.
			recoilValue[recoilUse] += (1f / (gunL.reloadTime / 2f)) * Time.deltaTime;

			if (recoilValue[recoilUse] * (gunL.reloadTime / 2f) <= 0.15f)
				gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse] + 
					recoilValue[recoilUse] * (gunL.reloadTime / 2f) / 0.15f *
						(gunG.recoilForce / 10f) * Vector3.forward;
			else
				gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse] + (1 - (recoilValue[recoilUse] - 0.15f / (gunL.reloadTime / 2f)) / (1 - 0.15f / (gunL.reloadTime / 2f))) * (gunG.recoilForce / 10f) * Vector3.forward;

			if (recoilValue[recoilUse] >= 1)
			{
				recoilValue[recoilUse] = 1f;
				gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse];
			}
		}
	}
}
