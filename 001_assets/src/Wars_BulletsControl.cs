/*
 * Flies a pooled projectile from StartShooting until its lifetime runs out, it settles in water or
 * it hits something. StartShooting resets state, detaches the object, applies a launch impulse and
 * turns collisions off for a short ignore window. FixedUpdate turns collisions back on when that
 * window ends and shapes the motion by pathType. Update counts down flyTimer and detects the water
 * surface. LateUpdate raycasts over the last two frames of travel to catch hits. Hits go through
 * CollisionToTarget or OnTriggerStay, which report damage through the shooting ship's controller.
 * Each path that ends the flight deactivates the object and reparents it under
 * shooter.gunL.mother.
 */
using UnityEngine;

public class Wars_BulletsControl : MonoBehaviour {
	public Transform bulletObject;
	public Transform subPart;
	/// <summary>
	/// Gates Update, FixedUpdate and LateUpdate, so nothing moves or checks hits until
	/// StartShooting sets it.
	/// </summary>
	bool shooting = false;
	Wars_BulletData useData;
	/// <summary>
	/// Launch force; for torpedoes it later caps how far energyLost ramps up.
	/// </summary>
	float shootingForce = 0;
	Vector3 shootDirection;
	/// <summary>
	/// Both components ramp together up to shootingForce and scale the underwater horizontal thrust
	/// of torpedoes.
	/// </summary>
	public Vector2 energyLost = new Vector2();
	Wars_NavalGun shooter;
	public bool hitWater = false;
	/// <summary>
	/// After a pathType 0 bullet reaches water, the splash and deactivation wait 0.15 s.
	/// </summary>
	float delayCounter = 0;
	/// <summary>
	/// Seconds left with Rigidbody collisions disabled.
	/// </summary>
	float ignoreTime = 0;
	int bulletType = 0;
	Vector3 waterPos;
	/// <summary>
	/// Remaining lifetime in seconds.
	/// </summary>
	public float flyTimer = 0;
	/// <summary>
	/// Set to -1 at launch; a pathType 2 bullet records flyTimer here when it goes under water.
	/// OnTriggerStay requires dcTimer - flyTimer &gt;= 1.3, that is 1.3 s since that moment. While
	/// it is -1 and flyTimer is positive, the difference is negative, so no trigger hit counts.
	/// </summary>
	public float dcTimer = 0;
	int hitID = 0;
	public bool d = false;
	/// <summary>
	/// True when launched below y 0; suppresses the water-entry splash.
	/// </summary>
	bool underWater = false;
	/// <summary>
	/// Set when an AP round bounces; while true, CollisionToTarget reports no further damage.
	/// </summary>
	bool hitted = false;
	bool bounce = false;
	float bounceOff = 0;
	Vector3 lastPos = new Vector3();
	Ray ray = new Ray();
	RaycastHit hitInfo = new RaycastHit();
	bool invisible = false;
	Rigidbody m_rigi;

	/// <summary>
	/// Sea height last sampled in expert mode; the torpedo depth control in FixedUpdate reads it.
	/// </summary>
	public float depth;

	/// <summary>
	/// Caches the Rigidbody that StartShooting and every physics step rely on.
	/// </summary>
	void Awake(){
		ray = new Ray();
		m_rigi = GetComponent<Rigidbody>();
	}

	public void StartShooting(Wars_BulletData input, float force, Vector3 pos,Vector3 direction,float bflyTime,Wars_NavalGun gun,int bulletType,int hitID,float bounceOff, bool invisible)
	{
		this.bulletType = bulletType;
		useData = input;
		shooter = gun;
		// Detaching from the pool parent lets the bullet move in world space.
		transform.parent = null;
		transform.position = pos;
		transform.forward = direction;
		this.hitID = hitID;
		this.invisible = invisible;

		shootingForce = force;
		energyLost.x = energyLost.y = 0;

		shootDirection = direction;
		hitWater = false;
		underWater = false;
		shooting = true;
		hitted = false;
		bounce = false;
		this.bounceOff = bounceOff;

		// An invisible bullet hides its mesh, renderer and trail, but its physics and damage still
		// run.
		if(invisible){
			if(bulletObject != null)
				bulletObject.gameObject.SetActive(false);
			if(GetComponent<MeshRenderer>() != null)
				GetComponent<MeshRenderer>().enabled = false;
			if(GetComponent<TrailRenderer>() != null)
				GetComponent<TrailRenderer>().enabled = false;
		}else{
			if(bulletObject != null && !bulletObject.gameObject.activeSelf)
				bulletObject.gameObject.SetActive(true);
			if(GetComponent<MeshRenderer>() != null)
				GetComponent<MeshRenderer>().enabled = true;
			if(GetComponent<TrailRenderer>() != null)
				GetComponent<TrailRenderer>().enabled = true;
		}
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		flyTimer = bflyTime;

		// A launch below y 0 marks the bullet as already under water, so crossing the surface
		// emits no entry splash.
		if(pos.y < 0)
		{
			underWater = true;
		}
		// Leftover motion from the previous use is cleared first. An impulse of force × mass
		// changes velocity by force × direction. For example, force 300 with a unit direction
		// gives a speed of 300.
		m_rigi.velocity = m_rigi.angularVelocity = Vector3.zero;
		m_rigi.AddForce(force * m_rigi.mass * direction , ForceMode.Impulse);
		// Torpedoes (pathType 1) fly 0.6 s without collisions and other types 0.2 s. FixedUpdate
		// counts this down.
		if(useData.pathType == 1) ignoreTime = 0.6f;
		else ignoreTime = 0.2f;
		m_rigi.detectCollisions = false;
		
		// Seeds the LateUpdate sweep so the first ray starts at the launch point.
		lastPos = m_rigi.position;

		dcTimer = -1;
	}

	void Update()
	{
		if(!shooting) return;
		// When lifetime ends, a visible pathType 1 bullet splashes at the surface point below it,
		// and a pathType 2 bullet bursts where it is. The bullet then returns to the pool.
		flyTimer -= Time.deltaTime;
		if(flyTimer <= 0)
		{
			if(!invisible){
				if(useData.pathType == 1)
				{
					waterPos = new Vector3(transform.position.x , 0 , transform.position.z);
					useData.hitParticles[0].EmitParticlesWithPos(waterPos);
				}else if(useData.pathType == 2){
					useData.hitParticles[1].EmitParticlesWithPos(transform.position);
				}
			}
			gameObject.SetActive(false);
			transform.parent = shooter.gunL.mother;
			shooting = false;
			if(subPart != null)
				subPart.gameObject.SetActive(false);
		}

		// Mode 0 treats the sea as flat at y 0. Otherwise the wave height is sampled only below
		// waveHeight + waveAmplitude. That bound lies above the highest crest GetSeaHeight can
		// return (waveHeight + amplitude/2), so no surface crossing is missed.
		if(Wars_Values.gameMode == 0)
		{
			// hitWater latches on the first crossing, so the entry splash plays once.
			if(transform.position.y <= 0 && !hitWater)
			{
				hitWater = true;
				delayCounter = 0.15f;
				waterPos = new Vector3(transform.position.x , 0 , transform.position.z);
				//EmitParticle
				if(useData.pathType == 1 || useData.pathType == 2)
				{
					if(!underWater && !invisible)
						useData.hitParticles[0].EmitParticlesWithPos(waterPos);
				}
				
			}
		}else{
			if(transform.position.y <= Wars_Values.waveHeight + Wars_Values.waveAmplitude){
				depth = Wars_Values.GetSeaHeight(transform.position);
				if(transform.position.y <= depth && !hitWater)
				{
					hitWater = true;
					delayCounter = 0.15f;
					waterPos = new Vector3(transform.position.x , 0 , transform.position.z);
					//EmitParticle
					if(useData.pathType == 1 || useData.pathType == 2)
					{
						if(!underWater && !invisible)
							useData.hitParticles[0].EmitParticlesWithPos(waterPos);
					}
				}
			}
		}

		// Only pathType 0 bullets end on water: 0.15 s after touching it, they splash at the
		// stored surface point and return to the pool.
		if(hitWater && useData.pathType == 0)
		{
			delayCounter -= Time.deltaTime;
			if(delayCounter <= 0)
			{
				delayCounter = 0;
				if(!invisible)
					useData.hitParticles[0].EmitParticlesWithPos(waterPos);
				gameObject.SetActive(false);
				transform.parent = shooter.gunL.mother;
				shooting = false;
			}
		}

	}

	void FixedUpdate()
	{
		if(!shooting) return;

		// When the countdown drops below zero, collisions come back on.
		if(ignoreTime > 0)
		{
			ignoreTime -= Time.fixedDeltaTime;
			if(ignoreTime < 0)
			{
				ignoreTime = 0;
				m_rigi.detectCollisions = true;
			}
		}
		if(useData.pathType == 0) //Normal
		{
			ProjectileMovement();
			// The extra acceleration is g × (droppingForce - 1). Combined with built-in gravity,
			// when the Rigidbody uses it, the net is g × droppingForce. A value of 1 adds nothing
			// and 0.5 halves the fall.
			m_rigi.AddForce(Vector3.up * Physics.gravity.y * (useData.droppingForce - 1) , ForceMode.Acceleration);
		}else if(useData.pathType == 1) //Torpedo
		{
			ProjectileMovement();
			if(Wars_Values.gameMode == 0){
				// The first time a torpedo is below y 0, drag becomes 1, the wake subPart is
				// cleared and shown, and shootingForce is divided by (100 - 2)/100 = 0.98. So 100
				// becomes about 102.04.
				if(m_rigi.position.y < 0) //Nearby water
				{
					if(!subPart.gameObject.activeSelf)
					{
						m_rigi.drag = 1f;
						subPart.GetComponent<ParticleSystem>().Clear();
						subPart.gameObject.SetActive(true);
						shootingForce /= (100-(m_rigi.drag * 2)) / 100;
					}

					// Below -0.25 the push upward grows by 0.5 per unit of depth past -0.25, plus
					// -gravity.y. At y = -1.25 that is 0.5 + 9.81 = 10.31. As ForceMode.Force, its
					// effect scales with 1/mass.
					if(m_rigi.position.y < -0.25f)
					{
						m_rigi.AddForce(Vector3.up * ( ((-0.25f) - m_rigi.position.y) * 0.5f + Physics.gravity.y * -1) , ForceMode.Force);
					}else{
						m_rigi.AddForce(Vector3.up * Physics.gravity.y * (useData.droppingForce - 1) , ForceMode.Acceleration);
					}
					// Thrust along the flat forward axis is energyLost × drag × 0.6. energyLost
					// rises 5 per second until it equals shootingForce. For example, reaching 20
					// from 0 takes 4 s.
					m_rigi.AddForce(new Vector3(transform.forward.x * energyLost.x * m_rigi.drag * 0.6f,	0,	transform.forward.z * energyLost.y * m_rigi.drag * 0.6f),ForceMode.Force);
					if(energyLost.x < shootingForce)
					{
						energyLost.x += 5 * Time.fixedDeltaTime;
						energyLost.y = energyLost.x;
						if(energyLost.x > shootingForce)
						{
							energyLost.y = energyLost.x = shootingForce;
						}
					}
				}else{
					m_rigi.AddForce(Vector3.up * Physics.gravity.y * (useData.droppingForce - 1) , ForceMode.Acceleration);
				}
			}else{
				// Expert mode uses hitWater, set in Update from the wave surface, instead of y <
				// 0. It holds the torpedo near depth - 0.25 with a stronger 1.5 factor. Above that
				// line, it adds half of gravity as a downward acceleration.
				if(hitWater){
					if(!subPart.gameObject.activeSelf)
					{
						m_rigi.drag = 1f;
						subPart.GetComponent<ParticleSystem>().Clear();
						subPart.gameObject.SetActive(true);
						shootingForce /= (100-(m_rigi.drag * 2)) / 100;
					}
					if(m_rigi.position.y < depth - 0.25f){
						m_rigi.AddForce(Vector3.up * ( ((depth - 0.25f) - m_rigi.position.y) * 1.5f + Physics.gravity.y * -1) , ForceMode.Force);
					}else{
						m_rigi.AddForce(Vector3.up * Physics.gravity.y * 0.5f , ForceMode.Acceleration);
					}
					m_rigi.AddForce(new Vector3(transform.forward.x * energyLost.x * m_rigi.drag * 0.6f,	0,	transform.forward.z * energyLost.y * m_rigi.drag * 0.6f),ForceMode.Force);
					if(energyLost.x < shootingForce)
					{
						energyLost.x += 5 * Time.fixedDeltaTime;
						energyLost.y = energyLost.x;
						if(energyLost.x > shootingForce)
						{
							energyLost.y = energyLost.x = shootingForce;
						}
					}
				}else{
					m_rigi.AddForce(Vector3.up * Physics.gravity.y * (useData.droppingForce - 1) , ForceMode.Acceleration);
				}
			}

		}else if(useData.pathType == 2){
			// Above water, a pathType 2 bullet flies nose-first. The first time it is below water
			// and visible, it stops, shows subPart and records dcTimer. It then gets 0.991 × -g
			// upward, leaving it sinking at 0.9% of gravity when the Rigidbody uses gravity.
			if(m_rigi.position.y >= 0)
			{
				ProjectileMovement();
			}else{
				if(!subPart.gameObject.activeSelf && !invisible){
					m_rigi.velocity = Vector3.zero;
					subPart.GetComponent<ParticleSystem>().Clear();
					subPart.gameObject.SetActive(true);
					dcTimer = flyTimer;
				}
				m_rigi.AddForce(Vector3.up * -1 * Physics.gravity.y * 0.991f , ForceMode.Acceleration);
			}
		}
	}

	void LateUpdate()
	{
		if(!shooting) return;

		// Odd frames are skipped, so each ray spans the travel of two frames.
		if(Time.frameCount % 2 != 0) return;
		//Continuous collision detection
		if(lastPos != m_rigi.position && useData.pathType != 1)
		{
			ray.origin = lastPos;
			// lastPos is reused as the displacement old - new, so the ray direction is its
			// negation and the ray length is the distance. From (0,10,0) to (0,8,5), this gives
			// (0,2,-5), a ray toward (0,-2,5) and a length of about 5.39.
			lastPos = lastPos - m_rigi.position;
			ray.direction = -lastPos.normalized;
			// The mask -1 - (1 << 8) sets every bit except bit 8, so layer 8 is never hit by this
			// ray.
			if(Physics.Raycast(ray , out hitInfo , lastPos.magnitude , -1 - (1 << 8)))
			{
				CollisionToTarget(hitInfo.collider.transform , hitInfo.point , lastPos);
			}
		}
		lastPos = m_rigi.position;
	}


	/// <summary>
	/// LookRotation needs a non-zero vector, so a bullet at rest keeps its rotation.
	/// </summary>
	void ProjectileMovement()
	{
		if(m_rigi.velocity != Vector3.zero)
		m_rigi.rotation = Quaternion.LookRotation(new Vector3(m_rigi.velocity.x,m_rigi.velocity.y,m_rigi.velocity.z));
	}

	void OnCollisionEnter(Collision target)
	{
		// Only the first contact is used. The backward displacement lastPos - position stands in
		// as the direction passed on for impact particles.
		CollisionToTarget(target.contacts[0].otherCollider.transform, target.contacts[0].point , lastPos - m_rigi.position);
	}

	/// <summary>
	/// Only bulletType 4 hits through triggers. The target ship's root must be below -0.5, the
	/// bullet below -2, and the ship not the shooter's own. At least 1.3 s must have passed since
	/// dcTimer was recorded, and the ship's first hull entry must be SS.
	/// </summary>
	void OnTriggerStay(Collider target){
		if(bulletType != 4) return;
		if(target.transform.root.position.y > -0.5f) return;
		if(transform.position.y > -2) return;
		if(target.transform.root == shooter.transform.root) return;
		if(dcTimer - flyTimer < 1.3f) return;
		Wars_ShipLocalValue targetObject = target.transform.root.GetComponent<Wars_ShipLocalValue>();
		if(targetObject == null) return;
		if(targetObject.shipData.shipData[0].type != Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS) return;
		
		//Particle & Destroy
		if(!invisible){
			useData.hitParticles[1].EmitParticlesWithPos(transform.position);
		}
		// The surface burst is emitted whenever the bullet is shallower than -3.5, even for
		// invisible bullets.
		if(transform.position.y > -3.5f){
			useData.hitParticles[2].EmitParticlesWithPos(new Vector3(transform.position.x,0,transform.position.z));
		}

		// The hitbox name picks the section: MidHitBox gives 1, RearHitBox gives 2, and anything
		// else gives 0.
		int deckID = 0;
		if(target.name == "MidHitBox"){
			deckID = 1;
		}else if(target.name == "RearHitBox"){
			deckID = 2;
		}
		// Here the hit counts as upward when the bullet is above the target's root, and as left
		// when it lies at negative local x of the target.
		bool damageToUp = transform.position.y > target.transform.root.position.y?true:false;
		bool hitLeft = targetObject.transform.InverseTransformPoint(transform.position).x < 0;
		shooter.transform.root.GetComponent<Wars_ShipLocalValue>().controller.BulletHitShip(deckID, hitID , damageToUp , hitLeft , shooter.transform.root.GetComponent<Wars_ShipLocalValue>() , targetObject, shooter.gunNum, bulletType, bounceOff);


		gameObject.SetActive(false);
		transform.parent = shooter.gunL.mother;
		shooting = false;
		if(subPart != null)
			subPart.gameObject.SetActive(false);
	}

	void CollisionToTarget(Transform target , Vector3 contactPos , Vector3 contactN)
	{
		// Trigger colliders are ignored here; they are handled by OnTriggerStay.
		if(target.GetComponent<Collider>().isTrigger) return;
		// Once the bullet is inactive, later calls in the same frame are dropped, so a physics
		// contact and a raycast hit cannot both count.
		if(!gameObject.activeSelf) return;
		// Contacts below y 0 count only for torpedoes; other bullets are handled as water hits.
		if(contactPos.y < 0 && useData.pathType != 1) return;
		if(target.root == shooter.transform.root) return;
		// bulletType 4 ends on any solid contact with a surface splash and no damage.
		if(bulletType == 4){
			useData.hitParticles[0].EmitParticlesWithPos(new Vector3(contactPos.x,0,contactPos.z));
			if(subPart != null){
				subPart.gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
			transform.parent = shooter.gunL.mother;
			hitted = bounce = shooting = false;
			return;
		}else if(bulletType == 3){
			// bulletType 3 ends without damage when less than 2.5 s have passed, measured as
			// shooter.gunG.bFlyTime - flyTimer.
			if(shooter.gunG.bFlyTime - flyTimer < 2.5f){
				useData.hitParticles[0].EmitParticlesWithPos(new Vector3(contactPos.x,0,contactPos.z));
				if(subPart != null){
					subPart.gameObject.SetActive(false);
				}
				gameObject.SetActive(false);
				transform.parent = shooter.gunL.mother;
				hitted = bounce = shooting = false;
				return;
			}
		}
		Wars_ShipLocalValue targetObject = target.root.GetComponent<Wars_ShipLocalValue>();
		// Objects without Wars_ShipLocalValue only get impact particles, then the bullet returns
		// to the pool.
		if(targetObject == null)
		{
			if(useData.pathType == 0){
				Vector3 cP = contactPos;
				if(cP.y < 0) cP.y = 0;
				if(!invisible)
					useData.hitParticles[1].EmitParticlesWithPos(cP, contactN);
			}else if(useData.pathType == 1){
				//Torpedo
				useData.hitParticles[1].EmitParticlesWithPos(new Vector3(contactPos.x,0,contactPos.z));
			}
			if(subPart != null){
				subPart.gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
			transform.parent = shooter.gunL.mother;
			hitted = bounce = shooting = false;
			return;
		}
		if(target.root != shooter.transform.root && !hitted)
		{
				//Predict Damage
				int deckID = 0;
				if(target.name == "MidHitBox"){
					deckID = 1;
				}else if(target.name == "RearHitBox"){
					deckID = 2;
				}
				// Launch pitch in degrees is divided by 45, random 0–0.675 is added, and the sum
				// must exceed 1. With a unit shootDirection and y = 0.5, pitch is 30°, giving
				// 0.667, so the random part must exceed 0.333 (about a 51% chance). At pitches
				// below about 14.6° the sum never exceeds 1.
				bool damageToUp = Mathf.Asin(shootDirection.y) * Mathf.Rad2Deg / (135/3) + Random.value * 0.675f > 1?true:false;
				bool hitLeft = targetObject.transform.InverseTransformPoint(contactPos).x < 0;
				if(bulletType == 1) //AP
				{
					if(damageToUp){
						if(targetObject.deck[deckID] > 0)
						{
							// The bounce threshold is 1 - ((armor/8 - gunInch) × 1.5 + 10 × (1 -
							// armorPiercing)) / 100. With armor 96, gunInch 8 and armorPiercing 1,
							// it is 1 - 6/100 = 0.94, so bounceOff above 0.94 bounces. It applies
							// only where the deck or belt value on that side is positive.
							if(bounceOff > 1 - (((targetObject.deckArmor[deckID] / 8f) - shooter.gunG.gunInch) * 1.5f + (10) * (1- shooter.gunG.armorPiercing)) / 100){
								bounce = true;
								hitted = true;
							}
						}
					}else{
						if(hitLeft){
							if(targetObject.beltLeft[deckID] > 0)
							{
								if(bounceOff > 1 - (((targetObject.beltArmor[deckID] / 8f) - shooter.gunG.gunInch) * 1.5f + (10) * (1- shooter.gunG.armorPiercing)) / 100){
									bounce = true;
									hitted = true;
								}
							}
						}else{
							if(targetObject.beltRight[deckID] > 0)
							{
								if(bounceOff > 1 - (((targetObject.beltArmor[deckID] / 8f) - shooter.gunG.gunInch) * 1.5f + (10) * (1- shooter.gunG.armorPiercing)) / 100){
									bounce = true;
									hitted = true;
								}
							}
						}
					}
				}
				// Sunk ships get no damage report, but the bullet still stops below.
				if(targetObject != null && !targetObject.sunk)
					shooter.transform.root.GetComponent<Wars_ShipLocalValue>().controller.BulletHitShip(deckID , hitID , damageToUp , hitLeft , shooter.transform.root.GetComponent<Wars_ShipLocalValue>() , targetObject, shooter.gunNum, bulletType, bounceOff);
		}
		// The flight ends unless the shell bounced. After a bounce, hitted stays true, so a hit
		// while the 0.5 s ignore window runs changes nothing. Once the window expires, the next
		// hit ends the flight without damage.
		if(!bounce && (ignoreTime == 0 || !hitted))
		{
			if(useData.pathType == 0){
				Vector3 cP = contactPos;
				if(cP.y < 0) cP.y = 0;
				if(!invisible)
					useData.hitParticles[1].EmitParticlesWithPos(cP, contactN);
			}else if(useData.pathType == 1){
				//Torpedo
				useData.hitParticles[1].EmitParticlesWithPos(new Vector3(contactPos.x,0,contactPos.z));
			}
			if(subPart != null){
				subPart.gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
			transform.parent = shooter.gunL.mother;
			hitted = bounce = shooting = false;
		}else if(bounce){
			bounce = false;
			m_rigi.detectCollisions = false;
			ignoreTime = 0.5f;
			hitWater = false;
			m_rigi.AddForce(Vector3.up * 30 , ForceMode.Impulse);
		}

	}

}
