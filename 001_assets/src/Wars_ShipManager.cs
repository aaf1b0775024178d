/*
 * Drives one ship's motion each physics tick from the throttle and helm values held in its
 * Wars_ShipLocalValue, and runs its smoke screen, damage smoke, submarine depth, sinking and
 * particle effects. InitializeShip must run first to store the rigidbody and data, then
 * SetShipEnable(true) derives the load-adjusted speed, turn and acceleration limits; FixedUpdate
 * does nothing until then. Each tick goes through ShipMovement, then health and sinking handling,
 * then SubmarineDepthUpdate. In mode 0 rotation and position are set on the rigidbody directly,
 * while mode 1 pushes it with propeller and buoyancy forces at the float points.
 */
using UnityEngine;

public class Wars_ShipManager : MonoBehaviour {

	private Wars_ObjectData mainData;
	private Wars_ShipLocalValue mainValue;
	private float turningAngle;
	private float moveSpeed;
	private bool enableShip;
	/// <summary>
	/// Set by ShipSunkDamagePart; chooses the sign of the pitch applied in SunkMotion.
	/// </summary>
	private bool font;
	/// <summary>
	/// Chooses the sign of the roll applied in SunkMotion.
	/// </summary>
	private bool left;

	/// <summary>
	/// Current forward speed limit; starts at the load-adjusted value and, for a submarine, is
	/// lowered while it changes depth.
	/// </summary>
	public float useMaxSpeed;
	/// <summary>
	/// Load-adjusted top speed kept unchanged so the submarine depth formula can scale from it.
	/// </summary>
	private float maxSpeed;
	private float useMinSpeed;
	private float useTurnLag;
	private float useAcce;
	private float useDece;

	private float sunkSpeed = 0.05f;
	/// <summary>
	/// Multiplier on how fast dive time drains; a mission sets it to about one third.
	/// </summary>
	private float dtUse=1;

	/// <summary>
	/// lastHP is refreshed only when this one-second timer runs out, so health drops are compared
	/// across that window.
	/// </summary>
	private float timer;
	private int lastHP;
	private int maxHP;

	public float sunkDelay=0;

	public static float maxSmoke = 35f;
	public static float smokeCD = 110f;

	//sub use
	private bool isSub;
	private float targetDepth;
	private Vector3 currentDepth;
	/// <summary>
	/// Current hydroplane angle in degrees, eased toward the target by HydroplaneControl.
	/// </summary>
	private float hydroValue=0;

	//OBS mode use
	private float smokingTime;
	/// <summary>
	/// Where the last smoke screen was placed; the far-off (1000,1000,1000) value marks that none
	/// has been placed yet.
	/// </summary>
	private Vector3 lastSmokingPosition;
	private int smokeCount;

	/// <summary>
	/// Engine power fraction from 0 to 1 set by CalMaxPower; scales the target speed and propeller
	/// spin.
	/// </summary>
	private float maxPower=1;

	private Vector2 rad;
	
	[HideInInspector]
	public Transform meParticle;
	public ParticleSystem smoke;

	public void InitializeShip(Wars_ShipLocalValue shipValue, Rigidbody rigi)
	{
		this.m_rigi = rigi;
		this.mainValue = shipValue;
		mainData = mainValue.shipData;
		currentDepth = Vector3.zero;
		lastSmokingPosition = new Vector3(1000,1000,1000);
		smokeCount=0;

		// Surface ships get a fixed target depth; a submarine's target comes from its depth input
		// in SubmarineDepthUpdate.
		if (shipValue.shipData.shipData[0].type!=Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
		{
			targetDepth = 0.01f;
			isSub = false;
		}
		else
		{
			isSub = true;
		}
		
		// CG hulls are held in place by freezing all rigidbody constraints.
		if(mainData.shipData[0].type==Wars_ObjectData.ShipValues.HULLClASSIFICATION.CG)
		{
			m_rigi.constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	public void SetShipEnable(bool enable, bool mission)
	{
		//if enabled
		enableShip = enable;
		if (enableShip)
		{
			// Load blend: with t = (displacement - minDisplace) / (maxDisplace - minDisplace) and
			// f = fullLoadSpeed, the limit is maxSpeed × (1 - f + (1 - t) × f). Example: maxSpeed
			// 30, f 0.2, t 0.5 gives 24 + 3 = 27; an empty ship (t 0) gets 30 and a full one (t 1)
			// gets 24.
			useMaxSpeed = mainData.maxSpeed * (1 - mainData.shipData[0].fullLoadSpeed) + 
				(1 - (float)(mainValue.displacement - mainData.shipData[0].minDisplace) / (float)(mainData.shipData[0].maxDisplace - mainData.shipData[0].minDisplace)) * 
				mainData.maxSpeed * mainData.shipData[0].fullLoadSpeed;

			maxSpeed = useMaxSpeed;
			// Same blend on the reverse limit, made negative; turn lag below blends with
			// fullLoadTurn, and both acceleration and deceleration blend with fullLoadAcc.
			useMinSpeed = (Mathf.Abs(mainData.minSpeed) * (1 - mainData.shipData[0].fullLoadSpeed) + (1 - (float)(mainValue.displacement - mainData.shipData[0].minDisplace) / (float)(mainData.shipData[0].maxDisplace - mainData.shipData[0].minDisplace)) *
				Mathf.Abs(mainData.minSpeed) * mainData.shipData[0].fullLoadSpeed) * -1;

			useTurnLag = mainData.shipData[0].turnLag * (1 - mainData.shipData[0].fullLoadTurn) + (1 - (float)(mainValue.displacement - mainData.shipData[0].minDisplace) / (float)(mainData.shipData[0].maxDisplace - mainData.shipData[0].minDisplace)) * mainData.shipData[0].turnLag * mainData.shipData[0].fullLoadTurn;
			useAcce = mainData.shipData[0].acce * (1 - mainData.shipData[0].fullLoadAcc) + (1 - (float)(mainValue.displacement - mainData.shipData[0].minDisplace) / (float)(mainData.shipData[0].maxDisplace - mainData.shipData[0].minDisplace)) * mainData.shipData[0].acce * mainData.shipData[0].fullLoadAcc;
			useAcce*=0.72f; //old data convert to new
			useDece = mainData.shipData[0].dece * (1 - mainData.shipData[0].fullLoadAcc) + (1 - (float)(mainValue.displacement - mainData.shipData[0].minDisplace) / (float)(mainData.shipData[0].maxDisplace - mainData.shipData[0].minDisplace)) * mainData.shipData[0].dece * mainData.shipData[0].fullLoadAcc;
			useDece*=0.72f; //old data convert to new

			// Health at enable time; ShipSunkDamagePart measures lastHP against it.
			maxHP = mainValue.hp;

			for (int i = 0; i < mainValue.shipSteam.Length; i++)
			{
				mainValue.shipSteam[i].wParticles.Play();
			}

			if (mission)
			{
				// Makes dive time drain at a third of the normal rate in missions.
				dtUse = 0.33333f;
			}

			CalMaxPower();

			if (mainData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.CG)
			{
				m_rigi.constraints = RigidbodyConstraints.FreezeAll;
			}

			if (Wars_Values.gameMode == 1)
			{
				SetFloatPoints();
			}
		}
	}

	public void SetFloatPoints()
	{
		// Six points are kept: four taken from the data and two mirrored ones.
		if (floatPoints == null || floatPoints.Length != 6)
		{
			floatPoints = new Vector3[6];
		}

		// All points share the height waterLine - waterDepth; each data point's x and y become
		// local x and z. Points 4 and 5 mirror points 1 and 2 across the centre line by negating
		// x, so the data needs at least four points.
		floatPoints[0] = new Vector3(mainData.shipData[0].floatPoints[0].x, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[0].y);
		floatPoints[1] = new Vector3(mainData.shipData[0].floatPoints[1].x, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[1].y);
		floatPoints[2] = new Vector3(mainData.shipData[0].floatPoints[2].x, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[2].y);
		floatPoints[3] = new Vector3(mainData.shipData[0].floatPoints[3].x, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[3].y);
		floatPoints[4] = new Vector3(mainData.shipData[0].floatPoints[1].x * -1, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[1].y);
		floatPoints[5] = new Vector3(mainData.shipData[0].floatPoints[2].x * -1, mainData.shipData[0].waterLine - mainData.shipData[0].waterDepth, mainData.shipData[0].floatPoints[2].y);
	}

	private Vector3[] floatPoints;
	public void ShipManageToStop()
	{
		// Clears the current speed and turn at once, with no damping.
		moveSpeed = 0;
		turningAngle = 0;
	}

	/// <summary>
	/// Full power down to 35% health, then linear: a health ratio of 0.175 gives 0.175 / 0.35 =
	/// 0.5, and zero health gives zero.
	/// </summary>
	public void CalMaxPower()
	{
		//if ship with full power status
		//use all of the power
		maxPower = Mathf.Clamp((float)mainValue.hp / (float)mainData.maxHp, 0.0f, 0.35f) / 0.35f;
	}

	//Based on Unity Physics Update
	private void FixedUpdate()
	{
		if (!enableShip)
		{
			return;
		}
		//detect if it is DD and smoking
		//if it is ture
		//do iteration

		if(mainData.shipData[0].type==Wars_ObjectData.ShipValues.HULLClASSIFICATION.DD)
		{
			if (mainValue.smoking)
			{
				smokingTime += Time.deltaTime;
				// A new screen is dropped when elapsed time passes smokeCount × the average smoke
				// life, or when the emitter has moved more than 0.35 × the first pooled screen's x
				// scale from the last one. Example: lives 10 and 20 average 15, so after two drops
				// the third comes once more than 30 s have passed, unless distance triggers it
				// sooner.
				if (smokeCount * ((mainValue.smokePoint.minLife + mainValue.smokePoint.maxLife) / 2f) < smokingTime || Vector3.Distance(mainValue.smokePoint.transform.position, lastSmokingPosition) > mainValue.smokePool[0].transform.localScale.x * 0.35)
				{
					// The count rises even when the pool returns no screen, so the time gate still
					// moves on.
					smokeCount++;
					Wars_SmokeControl smokeScreen = mainValue.RequestSmoke();
					if (smokeScreen != null)
					{
						smokeScreen.transform.position = mainValue.smokePoint.transform.position;
						smokeScreen.StartSmoking(mainValue.playerTeam, (mainValue.smokePoint.minLife + mainValue.smokePoint.maxLife) / 2f, smokeScreen.transform.localScale.x);
						lastSmokingPosition = mainValue.smokePoint.transform.position;
					}
				}

				// Smoking stops after maxSmoke seconds or on sinking; the state is reset so the
				// next run starts from zero, and the emitter is handed back with backToList.
				if (smokingTime >= maxSmoke || mainValue.sunk)
				{
					smokingTime = 0;
					mainValue.smoking = false;
					lastSmokingPosition = new Vector3(1000, 1000, 1000);
					smokeCount = 0;
					mainValue.smokePoint.backToList();
				}
			}
			else if (mainValue.isPlayer)
			{
				// Outside smoking, the player's cooldown counts down and, on reaching zero, button
				// 21 is shown again.
				if (mainValue.smokingCD > 0)
				{
					mainValue.smokingCD -= Time.deltaTime;
					if (mainValue.smokingCD <= 0)
					{
						mainValue.smokingCD = 0;

						mainValue.controller.clickButton[21].gameObject.SetActive(true);
					}
				}
			}
		}

		ShipMovement();

		if (!mainValue.sunk)
		{
			//notify the officer when health
			//drops below a certain point
			if (lastHP != mainValue.hp && timer == 0)
			{
				// Opens a one-second window; later health changes wait until it ends and lastHP is
				// refreshed, so this block runs at most once per second.
				timer = 1;

				// The officer line is queued only when health crosses from above 35% to 35% or
				// below, and only for the ship the controller is driving.
				if ((float)lastHP / (float)mainData.maxHp > 0.35f && (float)mainValue.hp / (float)mainData.maxHp <= 0.35f)
				{
					if (mainValue.controller.controlObject == mainValue)
					{
						if (mainValue.controller.officer != null)
						{
							mainValue.controller.officer.QueueOfficerAudio(7);
						}
					}
				}
			}

			if (smoke != null)
			{
				// Damage smoke runs at rate 3 below 35% health while the ship is above y -0.5;
				// otherwise emission is zero.
				if ((float)mainValue.hp / (float)mainData.maxHp < 0.35f)
				{
					//make sure the ship is not in the water
					//then we play the smoke
					if (transform.position.y > -0.5f)
					{
						smoke.emissionRate = 3;
						if (!smoke.isPlaying)
						{
							smoke.Play();
						}
					}
					else
					{
						smoke.emissionRate = 0;
					}
				}
				else
				{
					smoke.emissionRate = 0;
				}
			}

			if (timer != 0)
			{
				timer -= Time.deltaTime;
			}
			// When the window ends, the current health becomes the new baseline.
			if (timer < 0)
			{
				timer = 0;
				lastHP = mainValue.hp;
			}
		}
		else
		{
			if(smoke!=null)
			{
				smoke.emissionRate = 0;
			}
			// A nonzero delay counts down first; when it ends, the attached particle transform is
			// detached and SunkMotion starts from the next tick.
			if (sunkDelay == 0)
			{
				SunkMotion();
			}
			else
			{
				sunkDelay -= Time.deltaTime;
				if (sunkDelay <= 0)
				{
					if (meParticle != null)
					{
						meParticle.parent = null;
					}
					sunkDelay = 0;
				}
			}
		}

		// Does nothing for ships that are not submarines or are sunk.
		SubmarineDepthUpdate();
	}

	private void SubmarineDepthUpdate()
	{
		//if it is sub
		//do depth adjustment
		if (!mainValue.sunk && mainData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
		{
			currentDepth = m_rigi.position;

			// With no dive time left the depth input is forced to zero, which makes the submarine
			// surface.
			if (mainValue.diveTime <= 0)
			{
				mainValue.depth = 0;
			}

			mainValue.depth = Mathf.Clamp01(mainValue.depth);

			if (!mainValue.syncPosB)
			{
				if (mainValue.depth != 0)
				{
					// The 0..1 depth input maps to up to 50 units below initDepth: depth 0.4 with
					// initDepth -2 gives -22. Zero input means the surface, y 0.
					targetDepth = mainValue.depth * 50 * -1 + mainData.subData[0].initDepth;
				}
				else
				{
					targetDepth = 0;
				}

				//if bouyancy not even
				//adjust it
				if (currentDepth.y > targetDepth)
				{
					// The position moves diveSpeed units per second toward the target, clamped so
					// it never overshoots; the hydroplanes tilt +15 going down, -15 going up and 0
					// when level.
					currentDepth.y -= mainData.subData[0].diveSpeed * Time.deltaTime;
					if (currentDepth.y < targetDepth)
					{
						currentDepth.y = targetDepth;
					}

					HydroplaneControl(15);
				}
				else if(currentDepth.y < targetDepth)
				{
					currentDepth.y += mainData.subData[0].diveSpeed * Time.deltaTime;
					if (currentDepth.y > targetDepth)
					{
						currentDepth.y = targetDepth;
					}

					HydroplaneControl(-15);
				}
				else
				{
					HydroplaneControl(0);
				}

				//if it is diving or lifting the speed will be decrease to a certain value
				if (currentDepth.y != m_rigi.position.y)
				{
					// While depth changes, with r = y / maxDepth the limit is (maxSpeed -
					// uwMaxSpeed) × (1 - sin(90° × r)) + uwMaxSpeed, clamped to 0..maxSpeed.
					// Example: maxSpeed 20, uwMaxSpeed 8, r 0.5 gives 12 × 0.293 + 8 ≈ 11.5; r 0
					// gives 20 and r 1 gives 8. When depth is steady the last limit is kept.
					useMaxSpeed = Mathf.Clamp((maxSpeed - mainData.subData[0].uwMaxSpeed) * (1 - Mathf.Cos(((currentDepth.y / mainData.subData[0].maxDepth * 90) + 90) * Mathf.Deg2Rad) * -1) + mainData.subData[0].uwMaxSpeed, 0, maxSpeed);
				}

				m_rigi.position = currentDepth;
			}
			else
			{
				// When syncPosB is set, height comes from posY instead; the limit uses the height
				// from before this sync, the target resets to the new height, and clearing the
				// flag limits this to one tick.
				m_rigi.position = new Vector3(m_rigi.position.x, mainValue.posY, m_rigi.position.z);
				if (currentDepth.y != m_rigi.position.y)
				{
					useMaxSpeed = Mathf.Clamp((maxSpeed - mainData.subData[0].uwMaxSpeed) * (1 - Mathf.Cos(((currentDepth.y / mainData.subData[0].maxDepth * 90) + 90) * Mathf.Deg2Rad) * -1) + mainData.subData[0].uwMaxSpeed, 0, maxSpeed);
				}
				currentDepth = m_rigi.position;
				targetDepth = m_rigi.position.y;
				mainValue.syncPosB = false;
			}
			
			//determing the sub is whether below deive depth or not
			//do the diving time counter
			mainValue.diving = m_rigi.position.y < mainData.subData[0].diveDepth;

			// Below diveDepth, dive time drains at 0.75 × dtUse per second while still above
			// periscopeDepth and at dtUse per second deeper; above diveDepth it refills at one per
			// second up to diveDuration.
			if (mainValue.diving)
			{
				//if the sub is just below diving depth
				//and periscope depth the divetime will increase slower
				if (m_rigi.position.y > mainData.subData[0].periscopeDepth)
				{
					mainValue.diveTime -= 0.75f * dtUse * Time.deltaTime;
				}
				else
				{
					mainValue.diveTime -= dtUse * Time.deltaTime;
				}
			}
			else
			{
				if (mainValue.diveTime < mainData.subData[0].diveDuration)
				{
					mainValue.diveTime += Time.deltaTime;
					if (mainValue.diveTime > mainData.subData[0].diveDuration)
					{
						mainValue.diveTime = mainData.subData[0].diveDuration;
					}
				}
			}
		}
	}

	private void LateUpdate()
	{
		if (mainValue != null)
		{
			// Reset each frame after all updates, so audioPlayed only counts within one frame.
			mainValue.audioPlayed = 0;
		}
	}

	public float syncTimer;

	Rigidbody m_rigi;

	//Physics Iteration
	//this is the part that read data
	//calculate speed and rotation
	//etc
	private void ShipMovement()
	{
		Quaternion q;
		float tempAngle=0;
		float useMaxSpeedAdj;

		// When syncPosA is set, this tick skips steering and instead snaps x, z and yaw to posX,
		// posZ and rotY.
		if (!mainValue.syncPosA)
		{
			useMaxSpeedAdj = 0;

			//load the maximum speed
			//if it is forward use the forward speed
			//or backward
			if (mainValue.objectSpeed >= 0)
			{
				// Reverse uses the magnitude of useMinSpeed, so the target below takes its sign
				// from objectSpeed.
				useMaxSpeedAdj = useMaxSpeed;
			}
			else
			{
				useMaxSpeedAdj = Mathf.Abs(useMinSpeed);
			}

			mainValue.turnAngle = Mathf.Clamp(mainValue.turnAngle, -1, 1);
			if (!mainValue.sunk)
			{
				mainValue.objectSpeed = Mathf.Clamp(mainValue.objectSpeed, -1, 1);
			}
			else
			{
				mainValue.objectSpeed = 0;
			}

			//mod the speed with the player's angle
			moveSpeed = DampSpeed(moveSpeed, mainValue.objectSpeed * maxPower * useMaxSpeedAdj);
			// moveSpeed is rate-limited by DampSpeed toward input × power × limit; turningAngle
			// closes useTurnLag × 0.1 of its gap per second, so useTurnLag 5 with a 0.02 s step
			// closes 1% per tick.
			turningAngle += (mainValue.turnAngle - turningAngle) * useTurnLag * Time.deltaTime * 0.1f;
			
			if (Wars_Values.gameMode == 0)
			{
				//read the data from turningAngle and move speed
				//to combine the movement //so it will not drift
				if (moveSpeed != 0)
				{
					// TurningForce is zero at standstill, so the ship cannot turn in place;
					// dividing moveSpeed by its magnitude flips the turn direction when going
					// astern.
					tempAngle = TurningForce(moveSpeed, useMaxSpeed, 110, 0) * turningAngle * mainData.shipData[0].maxturnAngle / 10 * Time.deltaTime * (moveSpeed / Mathf.Abs(moveSpeed));
				}

				//apply to the moving object
				//and the rotate with the turning
				if (!mainValue.sunk)
				{
					// Afloat, rotation is rebuilt from yaw alone, which removes any pitch or roll;
					// once sunk, the pitch and roll from SunkMotion are kept.
					q = Quaternion.Euler(new Vector3(0, m_rigi.rotation.eulerAngles.y + tempAngle, 0));
				}
				else
				{
					q = Quaternion.Euler(new Vector3(m_rigi.rotation.eulerAngles.x, m_rigi.rotation.eulerAngles.y + tempAngle, m_rigi.rotation.eulerAngles.z));
				}
				m_rigi.rotation = q;

				m_rigi.MovePosition(transform.position + moveSpeed * transform.forward * 0.51444f / 5 * Time.deltaTime);
			}
			else if (Wars_Values.gameMode == 1)//mode with buoyancy
			{
				// Mode 1 aims thrust at an angle off the bow instead of rotating the body; the
				// force is split evenly across the propeller positions, or applied 15 units behind
				// the centre when none are listed.
				tempAngle = TurningForce(moveSpeed, useMaxSpeed, 110, 0) * turningAngle * mainData.shipData[0].maxturnAngle * -1;
				Vector3 evalTurn = new Vector3(Mathf.Sin(tempAngle * Mathf.Deg2Rad), 0, Mathf.Cos(tempAngle * Mathf.Deg2Rad));

				if (evalTurn != Vector3.zero)
				{
					evalTurn = transform.TransformDirection(evalTurn);
				}
				else
				{
					evalTurn = new Vector3(transform.forward.x, 0, transform.forward.z);
				}

				if (mainData.shipData[0].propellersPos != null&& mainData.shipData[0].propellersPos.Length>0)
				{
					for (int i = 0; i < mainData.shipData[0].propellersPos.Length; i++)
					{
						m_rigi.AddForceAtPosition(moveSpeed * 0.75f / 5 * 1.5f * m_rigi.mass * m_rigi.drag / Mathf.Clamp01((50 - m_rigi.drag) / 50f) * evalTurn / mainData.shipData[0].propellersPos.Length, transform.TransformPoint(mainData.shipData[0].propellersPos[i]));
					}
				}
				else
				{
					m_rigi.AddForceAtPosition(moveSpeed * 0.75f / 5f * m_rigi.mass * m_rigi.drag / Mathf.Clamp01((50 - m_rigi.drag) / 50f) * evalTurn, transform.position + transform.forward * -15);
				}

				//calculate floating reaction points
				//and push force
				//mostly only for heel but will reaction with wave
				for (int i=0;i<floatPoints.Length;i++)
				{
					//MT-52 floatting collision
					Vector3 posF;
					// Points on the side opposite the turn, with |x| of at least 0.1, are raised
					// by |turningAngle| × speed ratio × tiltPower, so they sit shallower, get less
					// lift, and the hull heels.
					if (Mathf.Abs(floatPoints[i].x) >= 0.1f && floatPoints[i].x * turningAngle < 0)
					{
						posF = transform.TransformPoint(floatPoints[i] + (Vector3.up * Mathf.Abs(turningAngle) * (moveSpeed / mainData.maxSpeed) * mainData.shipData[0].tiltPower));
					}
					else
					{
						posF = transform.TransformPoint(floatPoints[i]);
					}
					float height = Wars_Values.GetSeaHeight(posF);

					// Lift per submerged point is (floatMass - floatPower[i]) × depth below the
					// sea divided by waterDepth, clamped to 0..2, × gravity, shared over the six
					// points.
					if (posF.y < height)
					{
						m_rigi.AddForceAtPosition(Vector3.up * (float)(mainData.shipData[0].floatMass - mainValue.floatPower[i]) * Mathf.Clamp((height - posF.y ) / mainData.shipData[0].waterDepth, 0, 2) *	Physics.gravity.y * -1 / (float)(floatPoints.Length), posF, ForceMode.Force);
					}
				}
			}
		}
		else
		{
			//Physics Accuracy Correction
			tempAngle = mainValue.rotY - m_rigi.rotation.eulerAngles.y;

			// tempAngle keeps the yaw correction, which the bow wave code below reads.
			m_rigi.position = new Vector3(mainValue.posX, m_rigi.position.y, mainValue.posZ);

			//following the ship's current rotation
			q = Quaternion.Euler(new Vector3(0, mainValue.rotY, 0));
			m_rigi.rotation = q;

			mainValue.syncPosA = false;
		}

		if (!mainValue.sunk)
		{
			// Surface ships are held at y 0, submarines are only kept from rising above 0, and CG
			// hulls are not adjusted.
			if (mainData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.CG && mainData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
			{
				//for calibrate the ship height
				//force the ship on the sea surfacec
				m_rigi.position = new Vector3(m_rigi.position.x, 0, m_rigi.position.z);
			}
			else if (mainData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
			{
				//for all kind of crafts
				//if it immerse in the water
				//refresh the y value
				//this will do the correction after the sound destruction
				if (m_rigi.position.y > 0)
				{
					m_rigi.position = new Vector3(m_rigi.position.x, 0, m_rigi.position.z);
				}
			}

			//if it is player we roate the propeller
			//to show how is it going
			if (mainValue.isPlayer)
			{
				//rotate the propellers
				if (mainValue.acPropellers != null)
				{
					for (int pp = 0; pp < mainValue.acPropellers.Length; pp++)
					{
						// Visual spin for the player's ship only, 700 degrees per second at full
						// throttle and power; the two sets turn in opposite directions.
						mainValue.acPropellers[pp].Rotate(0, 0, (mainValue.objectSpeed * maxPower * 700 * Time.deltaTime));
					}
				}

				if (mainValue.cwPropellers != null)
				{
					for (int pp = 0; pp < mainValue.cwPropellers.Length; pp++)
					{
						mainValue.cwPropellers[pp].Rotate(0, 0, (mainValue.objectSpeed * maxPower * -700 * Time.deltaTime));
					}
				}

				//turn the rudders
				if (mainValue.rudders != null)
				{
					for (int pp = 0; pp < mainValue.rudders.Length; pp++)
					{
						// Rudders reach 35 degrees at full helm.
						mainValue.rudders[pp].localEulerAngles = new Vector3(0, 35 * mainValue.turnAngle * -1, 0);
					}
				}
			}
		}

		mainValue.trueSpeed = moveSpeed;
		mainValue.trueTurn = turningAngle;

		//cut particle
		if (mainValue.surfacePartE != null)
		{
			// Below y -0.2 the cut-through emitters are switched off, checked through the first
			// one; they are not switched back on here.
			if (transform.position.y < -0.2f)
			{
				if (mainValue.surfacePartE.Length > 0)
				{
					if (mainValue.surfacePartE[0] != null)
					{
						if (mainValue.surfacePartE[0].emit)
						{
							for (int i = 0; i < mainValue.surfacePartE.Length; i++)
							{
								mainValue.surfacePartE[i].emit = false;
							}
						}
					}
				}
			}
		}

		//Stream
		if (mainValue.surfacePartS != null)
		{
			for (int i = 0; i < mainValue.surfacePartS.Length; i++)
			{
				if (mainValue.surfacePartS[i] != null)
				{
					// Wake streams emit only while they are within 0.5 of the surface.
					if (mainValue.surfacePartS[i].transform.position.y > -0.5f && mainValue.surfacePartS[i].transform.position.y < 0.5f)
					{
						mainValue.surfacePartS[i].enableEmission = true;
					}
					else
					{
						mainValue.surfacePartS[i].enableEmission = false;
					}
				}
			}
		}

		//BowWave
		if (mainValue.bowWaveS != null)
		{
			// Bow waves need the hull above y -0.2 and a speed over 10; their start rotation
			// follows the ship's heading in radians.
			if (transform.position.y > -0.2f && mainValue.trueSpeed > 10)
			{
				for (int i = 0; i < mainValue.bowWaveS.Length; i++)
				{
					mainValue.bowWaveS[i].enableEmission = true;

					if (turningAngle == 0)
					{
						mainValue.bowWaveS[i].startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
					}
					else
					{
						mainValue.bowWaveS[i].startRotation = transform.eulerAngles.y * Mathf.Deg2Rad - tempAngle * mainData.shipData[0].maxturnAngle * Time.deltaTime;
					}
				}
			}
			else
			{
				for (int i = 0; i < mainValue.bowWaveS.Length; i++)
				{
					mainValue.bowWaveS[i].enableEmission = false;
				}
			}
		}

		//steam
		if (mainValue.shipSteam != null)
		{
			for (int i = 0; i < mainValue.shipSteam.Length; i++)
			{
				if (!mainValue.sunk)
				{
					if (!mainValue.smoking)
					{
						// Funnel steam scales with throttle magnitude: emission, speed, lifetime
						// and alpha each rise from their minimum by their diff at full throttle,
						// with alpha on a 0..255 scale divided down.
						mainValue.shipSteam[i].wParticles.emissionRate = mainValue.shipSteam[i].minEmit + Mathf.Abs(mainValue.objectSpeed) * mainValue.shipSteam[i].emitDiff;
						mainValue.shipSteam[i].wParticles.startSpeed = mainValue.shipSteam[i].minSpeed + Mathf.Abs(mainValue.objectSpeed) * mainValue.shipSteam[i].speedDiff;
						mainValue.shipSteam[i].wParticles.startLifetime = mainValue.shipSteam[i].minLife + Mathf.Abs(mainValue.objectSpeed) * mainValue.shipSteam[i].liftDiff;
						mainValue.shipSteam[i].wParticles.startColor = new Color(mainValue.shipSteam[i].wParticles.startColor.r, mainValue.shipSteam[i].wParticles.startColor.g, mainValue.shipSteam[i].wParticles.startColor.b, (mainValue.shipSteam[i].minTransparent + Mathf.Abs(mainValue.objectSpeed) * mainValue.shipSteam[i].transDiff) / 255f);
						mainValue.shipSteam[i].wParticles.gravityModifier = 0.01f;
					}
					else
					{
						//since it doesn't have smoke point
						//and the smoke point will triiger to reset everywhenever a new obs smoke spawn
						//we let the wake smoke to reset to a very low value
						if (i == 0)
						{
							// Set once per tick, on the first entry, from throttle magnitude,
							// while every funnel emitter is silenced.
							mainValue.smokePoint.wParticles.emissionRate = mainValue.smokePoint.minEmit + Mathf.Abs(mainValue.objectSpeed) * mainValue.smokePoint.emitDiff;
							mainValue.smokePoint.wParticles.startLifetime = mainValue.smokePoint.minLife + Mathf.Abs(mainValue.objectSpeed) * mainValue.smokePoint.liftDiff;
						}

						mainValue.shipSteam[i].wParticles.emissionRate = 0;
					}
				}
				else
				{
					mainValue.shipSteam[i].wParticles.emissionRate = 0;
				}
			}
		}
	}

	private void HydroplaneControl(float targetAngle)
	{
		if (mainValue.hydroplane == null)
		{
			return;
		}

		if (!mainValue.isPlayer)
		{
			return;
		}

		// Eases the angle 20 degrees per second toward the target without overshoot, only for the
		// player's ship with hydroplanes.
		if (hydroValue == targetAngle)
		{
			return;
		}

		if (hydroValue < targetAngle)
		{
			hydroValue += 20 * Time.deltaTime;
			if (hydroValue > targetAngle)
			{
				hydroValue = targetAngle;
			}
		}
		else if (hydroValue > targetAngle)
		{
			hydroValue -= 20 * Time.deltaTime;
			if (hydroValue < targetAngle)
			{
				hydroValue = targetAngle;
			}
		}

		for (int i = 0; i < mainValue.hydroplane.Length; i++)
		{
			mainValue.hydroplane[i].localEulerAngles = new Vector3(hydroValue, 0, 0);
		}
	}

	public bool ShipSunkDamagePart(bool front, bool left)
	{
		this.font = front;
		this.left = left;
		sunkSpeed = 0.05f;

		// lastHP is the health baseline from the last one-second window. Above 38% of the
		// enable-time health the ship waits 5.5 s before sinking and true is returned; otherwise
		// it sinks at once.
		if (lastHP / (maxHP * 1f) > 0.38f)
		{
			sunkDelay = 5.5f;
			return true;
		}
		else
		{
			sunkDelay = 0f;
			return false;
		}
	}

	private void SunkMotion()
	{
		// Sink speed grows by 0.005 per second each second, and above the surface the ship drops
		// eight times faster.
		sunkSpeed += 0.005f * Time.deltaTime;

		float sinkStep=sunkSpeed * (m_rigi.position.y<0f?1:8) * Time.deltaTime;
		m_rigi.position = new Vector3(m_rigi.position.x, 
		                              m_rigi.position.y - sinkStep, 
		                              m_rigi.position.z);

		Quaternion q;
		// Pitch and roll change by 0.5 degrees per second each, signed by font and left.
		float pitchStep = font ? 0.5f * Time.deltaTime : -0.5f * Time.deltaTime;
		float rollStep = left ? 0.5f * Time.deltaTime : -0.5f * Time.deltaTime;
		q = Quaternion.Euler(new Vector3(m_rigi.rotation.eulerAngles.x +pitchStep, m_rigi.rotation.eulerAngles.y, m_rigi.rotation.eulerAngles.z + rollStep));
		m_rigi.rotation = q;
	
		
		//Physics Contribution
		if (m_rigi.position.y <= -20.5f)
		{
			// At y -20.5 or lower the ship is disabled, so FixedUpdate stops all further updates
			// for it.
			enableShip = false;
		}
	}
	
	private float DampSpeed(float speed, float tarSpeed)
	{
		// Moves speed toward the target by useAcce or useDece per second and clamps at the target.
		// Example: 10 toward 12 with useAcce 1.44 and a 0.02 s step gives 10.0288.
		if (tarSpeed > speed)
		{
			speed += useAcce * Time.deltaTime;
			//if it is over the target speed
			//we force reset it to the target speed
			if (speed > tarSpeed)
			{
				speed = tarSpeed;
			}
		}
		else if (tarSpeed < speed)
		{
			speed -= useDece * Time.deltaTime;

			if (speed < tarSpeed)
			{
				speed = tarSpeed;
			}
		}

		return speed;
	}

	private float TurningForce(float moveSpeed, float maxSpeed, float range, float shiftValue)
	{
		// Returns the sine of (speed ratio × range + shift) degrees; with range 110 it peaks at a
		// ratio of 90/110 ≈ 0.82 and is about 0.94 at full speed.
		float speedRatio = Mathf.Abs(moveSpeed / maxSpeed);
		return Mathf.Sin((speedRatio * range + shiftValue) * Mathf.Deg2Rad);
	}
}
