using UnityEngine;

// A carrier plane's flight, on its Rigidbody. Each step the inputs turn the plane (pitch about its wings, roll
// about its nose), the bank turns its heading as the lift's sideways part turns the flight path, and the nose and
// the flight path turn toward each other (dirDrag); the engine runs up toward full power; thrust, lift (full from
// the take-off speed on) and drag (from minDrag, flying straight, to maxDrag, flying across the airflow) move it.
public class Wars_PlaneManager : MonoBehaviour
{
	public Wars_ObjectData planeData;
	// degrees a second at full input
	public float pitchSpeed = 40f, rollSpeed = 60f;
	[HideInInspector]
	public float PitchInput, RollInput;
	[HideInInspector]
	public float aeroStatus, airSpeed, airSpeedKM;

	private Rigidbody body;
	private float rpm;

	private void Awake()
	{
		body = GetComponent<Rigidbody>();
	}

	private void FixedUpdate()
	{
		// Only the first entry of planeData is flown.
		Wars_ObjectData.PlaneValues values = planeData.planeData[0];
		float dt = Time.fixedDeltaTime;

		airSpeed = Vector3.Dot(body.velocity, transform.forward);
		airSpeedKM = airSpeed * 3.6f;
		// the angle of attack (its sine): how far the airflow comes from below the nose; past about 0.35 the wings stall
		aeroStatus = -Vector3.Dot(body.velocity.normalized, transform.up);

		// The lift share rises with speed: 120 km/h at a take-off speed of 240 gives 0.5.
		float lift = Mathf.Clamp01(airSpeedKM / values.takeOffSpeed);
		float liftForce = values.liftPower * lift * -Physics.gravity.y;
		transform.Rotate((PitchInput * pitchSpeed + aeroStatus * Mathf.Rad2Deg * values.dirDrag) * dt, 0f, -RollInput * rollSpeed * dt);
		// Sideways lift over speed is the turn rate. The speed is floored at the take-off speed in
		// m/s, so 180 km/h keeps it from under 50 and a slow plane cannot spin.
		float turn = liftForce * -transform.right.y / Mathf.Max(airSpeed, values.takeOffSpeed / 3.6f);
		transform.rotation = Quaternion.Euler(0f, turn * Mathf.Rad2Deg * dt, 0f) * transform.rotation;

		// the engine starts up to its idle in engineStatTime, then runs toward full power
		rpm = Mathf.Clamp(rpm + (rpm < values.minRPM ? values.minRPM / values.engineStatTime : values.enginePowerChange) * dt, 0f, values.maxRPM);
		// at full power the thrust holds maxSpeed against minDrag
		float thrust = rpm / values.maxRPM * planeData.maxSpeed / 3.6f * values.minDrag;

		// With minDrag 0.1 and maxDrag 1, an aeroStatus of 0.5 gives 0.55.
		body.drag = values.minDrag + (values.maxDrag - values.minDrag) * Mathf.Abs(aeroStatus);
		body.AddForce(transform.forward * thrust + transform.up * liftForce, ForceMode.Acceleration);
		// Turns the velocity toward the nose at unchanged speed. The clamp keeps one step from
		// swinging it past the nose.
		body.velocity += (transform.forward * body.velocity.magnitude - body.velocity) * Mathf.Clamp01(values.dirDrag * lift * dt);
	}
}
