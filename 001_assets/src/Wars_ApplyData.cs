/*
 * Hands the transforms, particles, material and gun data set on a built part over to the target's
 * Wars_ShipLocalValue or Wars_LocalGunData. Each of the three apply methods ends with
 * Destroy(this), which removes only this component and leaves the GameObject, so one instance
 * serves one apply call.
 */
using UnityEngine;

//This script for load the previous build object data and apply new data 
//Any other silimar functions all are using this script

public class Wars_ApplyData : MonoBehaviour
{
	public	Transform[] gunPos;
	public Material useMat;
	public Wars_LocalGunData.GunData[] gundata;

	//ship data
	public	Transform[] rudders;
	public Transform[] cwPropellers;
	public Transform[] acPropellers;
	public Transform[] hydroplane;//fin
	public Transform periscope;

	public Transform[] shipSteam;
	public ParticleSystem[] surfacePartS; //stream
	public ParticleEmitter[] surfacePartE;//cut through
	public ParticleSystem[] bowWaveS; //full stream

	private void OnValidate()
	{
		// In the editor, gundata is cut down to at most one entry, the first, because ApplyGunData
		// reads only gundata[0].
		if (gundata != null && gundata.Length > 1)
		{
			Wars_LocalGunData.GunData reserved = gundata[0];
			gundata = new Wars_LocalGunData.GunData[1];
			gundata[0] = reserved;
		}
	}

	public void ApplyObjects(Transform target)
	{
		Wars_ShipLocalValue shipValue = target.GetComponent<Wars_ShipLocalValue>(); 
		shipValue.periscope = periscope;
		shipValue.cwPropellers = cwPropellers;
		shipValue.acPropellers = acPropellers;
		shipValue.surfacePartS = surfacePartS;
		shipValue.surfacePartE = surfacePartE;
		shipValue.bowWaveS = bowWaveS;
		shipValue.rudders = rudders;
		shipValue.hydroplane = hydroplane;

		Destroy(this);
	}

	public void ApplyDataToObject(Transform target)
	{
		// Reparents this part onto the target and resets its local transform so it sits exactly at
		// the target's origin.
		transform.parent = target;
		transform.localEulerAngles = Vector3.zero;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;

		// The assigned flags are rebuilt, all false, only when the gun count changes; an array of
		// matching length keeps its flags.
		if (target.GetComponent<Wars_ShipLocalValue>().gunAssinged.Length != gunPos.Length)
		{
			target.GetComponent<Wars_ShipLocalValue>().gunAssinged = new bool[gunPos.Length];
		}

		target.GetComponent<Wars_ShipLocalValue>().gunPos = gunPos;
		target.GetComponent<Wars_ShipLocalValue>().useMat = useMat;

		Destroy(this);
	}

	public void ApplyGunData(Transform target)
	{
		transform.parent = target;
		transform.localEulerAngles = Vector3.zero;
		transform.localPosition = Vector3.zero;
		// Needs at least one gundata entry.
		target.GetComponent<Wars_LocalGunData>().data = gundata[0];
		Destroy(this);
	}
}
