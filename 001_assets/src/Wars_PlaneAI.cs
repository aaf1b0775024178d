/*
 * Steers a plane toward a target transform by writing roll and pitch inputs to its
 * Wars_PlaneManager every frame. If the target is itself a plane, it aims ahead of it. When
 * climbing too slowly, it aims at a near-level point instead, and near the ground it rolls the
 * wings level.
 */
using UnityEngine;

public class Wars_PlaneAI : MonoBehaviour
{
	private Wars_PlaneManager plane;
	public bool autolevel;
	public string debugString;
	public Vector3 sss;

	[SerializeField] private Transform m_Target;

	private void Awake()
	{
		plane = GetComponent<Wars_PlaneManager>();
		Debug.Log(plane.name);
	}

	private void Update()
	{
		if(m_Target != null)
		{
			float dot = Vector3.Dot(plane.transform.forward, Vector3.up);
			
			Vector3 target = m_Target.position;
			if (m_Target.GetComponent<Wars_PlaneManager>() != null)
			{
				// The lead distance is the current separation, clamped between the target's air
				// speed and 360 units.
				target =  m_Target.position + m_Target.transform.forward * Mathf.Clamp(Vector3.Distance(m_Target.position, transform.position), m_Target.GetComponent<Wars_PlaneManager>().airSpeed, 360f);
			}

			// The threshold grows with how steeply the nose points up, so it only applies while
			// climbing. The recovery point is 35 units ahead on the flattened heading, 3 units
			// toward the target's height and 10 units to the side away from it.
			if (plane.airSpeedKM < dot * plane.planeData.maxSpeed * 0.5f && 
			    Mathf.Abs(plane.aeroStatus) > 0.35f)
				{
					target = plane.transform.position + new Vector3(plane.transform.forward.x, 0f, plane.transform.forward.z) * 35;
					target.y += m_Target.position.y > plane.transform.position.y ? 3 : -3;
					
					sss = plane.transform.InverseTransformPoint(m_Target.position);
					target += plane.transform.right * (sss.x > 0 ? -10 : 10);
				}

			Vector3 localTarget = target - plane.transform.position;
			localTarget.Normalize();

			Debug.DrawLine(plane.transform.position, target);

			
			dot = Vector3.Dot(plane.transform.up, Vector3.up);

			var roll = Vector3.Dot(plane.transform.right, localTarget);
			var pitch = Vector3.Dot(plane.transform.up, localTarget) * -1f;

			// Below height 20 with the wings on edge or upside down, the plane rolls level and
			// ignores the target.
			if(plane.transform.position.y <= 20 && dot <= 0.1f)
				{
					autolevel = true;
				}
			else
				{
					autolevel = false;
				}

			if (Mathf.Abs(roll) < 0.1f || autolevel)
			{
				roll = Vector3.Dot(plane.transform.right, Vector3.up);
			}
			
			// Roll input is doubled; pitch is negated because the target lying along the plane's
			// up direction gives a positive dot product.
			plane.RollInput = roll * 2;
			plane.PitchInput = pitch ;
		}
	}

	public void SetTarget(Transform target)
	{
		m_Target = target;
	}
}
