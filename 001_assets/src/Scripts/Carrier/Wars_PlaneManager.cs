using UnityEngine;

// A carrier plane's flight.
public class Wars_PlaneManager : MonoBehaviour
{
	public Wars_ObjectData planeData;
	[HideInInspector]
	public float PitchInput, RollInput;
	[HideInInspector]
	public float aeroStatus, airSpeed, airSpeedKM;
}
