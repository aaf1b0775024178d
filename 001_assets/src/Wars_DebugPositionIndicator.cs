/*
 * Draws editor gizmos at this object: a 35-unit line along its forward axis and a 15-unit wire
 * sphere.
 */
using UnityEngine;

public class Wars_DebugPositionIndicator : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void OnDrawGizmos ()
	{
		Gizmos.DrawLine(gameObject.transform.position, gameObject.transform.position + gameObject.transform.forward * 35f);
		Gizmos.DrawWireSphere(gameObject.transform.position, 15f);
	}
}
