// The tool scenes: the .NET features test script against the sign-in stand-in, and a carrier plane flown by its AI
// toward a target.
using SignInStandIn;
using UnityEngine;

public static partial class Scenes
{
	static void TestScript()
	{
		TokenEndpoint.Register();
		new GameObject("TestScript").AddComponent<Wars_TestScript>();
	}

	static void CarrierPlane()
	{
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(1500, 200, 0);
		GameObject plane = new GameObject("Plane");
		plane.transform.position = new Vector3(0, 200, 0);
		Rigidbody body = plane.AddComponent<Rigidbody>();
		Wars_PlaneManager manager = plane.AddComponent<Wars_PlaneManager>();
		manager.planeData = Resources.Load<Wars_ObjectData>("Data/Planes/Plane_Test");
		// launched at half its top speed
		body.velocity = plane.transform.forward * manager.planeData.maxSpeed / 3.6f * 0.5f;
		plane.AddComponent<Wars_PlaneAI>().SetTarget(target.transform);
	}
}
