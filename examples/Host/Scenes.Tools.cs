// The tool scenes: the .NET features test script against the sign-in stand-in, a carrier plane flown by its AI
// toward a target, the XML data exporters, and a language object whose text export / import the host starts.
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
		plane.AddComponent<Rigidbody>();
		plane.AddComponent<Wars_PlaneManager>().planeData = Resources.Load<Wars_ObjectData>("Data/Planes/Plane_Test");
		plane.AddComponent<Wars_PlaneAI>().SetTarget(target.transform);
	}

	// The resource paths and the exporter, whose boxes stand ticked as it declares them.
	static void DataExporter()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		new GameObject("DataExporter").AddComponent<Wars_DataExporter>();
	}

	// The same with the Full exporter, its boxes ticked, and the objects its load-back fills.
	static void DataExporterFull()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		Wars_DataExporterFull exporter = new GameObject("DataExporterFull").AddComponent<Wars_DataExporterFull>();
		exporter.exportDataPath = exporter.exportObjectData = exporter.exportGunData = exporter.exportMissionData = true;
		exporter.testForLoading = true;
		exporter.dataPathN = new GameObject("DataPathN").AddComponent<Wars_ResourcePath>();
		exporter.missionDataN = new GameObject("MissionDataN").AddComponent<Wars_MissionData>();
	}

	// The English language object, named as the logo names it; the host ticks its exportText / importText boxes.
	static void LanguageText()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/Dialogue_EN")).name = "Dialogue_EN";
	}
}
