/*
 * On Start, finds the Wars_ResourcePath on the object tagged DataPath and loads MissionData from
 * Resources. For each enabled flag, it fills a new Wars_XMLDataContainer with one section and
 * writes it to its own XML file in the working directory. With testForLoading, each exported file
 * is read back, converted to runtime objects, refilled and saved again under a name ending in 2.
 * The two files can then be compared to check the round trip.
 */
using UnityEngine;

public class Wars_DataExporter : MonoBehaviour
{
	Wars_ResourcePath path;
	Wars_MissionData missionData;
	void Start()
	{
		Debug.Log("Loading Data...");
		path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
		missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");

		// Each container fills only one section, so the other sections stay null and each file
		// holds a single kind of data.
		if(exportDataPath)
		{
			Debug.Log("DataPath : Start Serializing...");
			Wars_XMLDataContainer xmlData;
			xmlData = new Wars_XMLDataContainer ();
			xmlData.FillResourcePath (path);
			xmlData.Save("resourcePath.xml");
			Debug.Log("DataPath : Serialization Complete");
		}
		if(exportObjectData)
		{
			Debug.Log("ObjectData : Start Serializing...");
			Wars_XMLDataContainer xmlData;
			xmlData = new Wars_XMLDataContainer ();
			xmlData.FillObjectData (path);
			xmlData.Save("objectData.xml");
			Debug.Log("ObjectData : Serialization Complete");
		}
		if(exportGunData){
			Debug.Log("GunData: Start Serializing...");
			Wars_XMLDataContainer xmlData;
			xmlData = new Wars_XMLDataContainer ();
			xmlData.FillGunData (path);
			xmlData.Save("gunData.xml");
			Debug.Log("GunData: Serialization Complete");
		}
		if(exportMissionData){
			Debug.Log("MissionData: Start Serializing...");
			Wars_XMLDataContainer xmlData;
			xmlData = new Wars_XMLDataContainer ();
			xmlData.FillMissionData (missionData);
			xmlData.Save("missionData.xml");
			Debug.Log("MissionData: Serialization Complete");
		}
		// Each reload opens its file with FileMode.Open, which throws if the file does not exist.
		// So a test only finds its file if that export block ran earlier in this same Start or a
		// previous run left the file behind.
		if(testForLoading){
			if(exportDataPath){
				Wars_XMLDataContainer loaded;
				loaded = Wars_XMLDataContainer.Load("resourcePath.xml");
				Wars_ResourcePath loadedPath = loaded.GetResourcePath();
				Wars_XMLDataContainer resaved = new Wars_XMLDataContainer();
				resaved.FillResourcePath(loadedPath);
				resaved.Save("resourcePath2.xml");
				Debug.Log("Test for resourcePath Complete");
			}
			if(exportObjectData){
				Wars_XMLDataContainer loaded;
				loaded = Wars_XMLDataContainer.Load("objectData.xml");
				Wars_ObjectData[] loadedObjects = loaded.GetObjectData();
				Wars_XMLDataContainer resaved = new Wars_XMLDataContainer();
				resaved.FillObjectData(loadedObjects);
				resaved.Save("objectData2.xml");
				Debug.Log("Test for objectData Complete");
			}
			if(exportGunData){
				Wars_XMLDataContainer loaded;
				loaded = Wars_XMLDataContainer.Load("gunData.xml");
				Wars_GlobalGunData[] loadedGuns = loaded.GetGunData();
				Wars_XMLDataContainer resaved = new Wars_XMLDataContainer();
				resaved.FillGunData(loadedGuns);
				resaved.Save("gunData2.xml");
				Debug.Log("Test for gunData Complete");
			}
			if(exportMissionData){
				Wars_XMLDataContainer loaded;
				loaded = Wars_XMLDataContainer.Load("missionData.xml");
				Wars_MissionData loadedMission = loaded.GetMissionData();
				Wars_XMLDataContainer resaved = new Wars_XMLDataContainer();
				resaved.FillMissionData(loadedMission);
				resaved.Save("missionData2.xml");
				Debug.Log("Test for missionData Complete");
			}
		}
	}

	/// <summary>
	/// These flags are read once in Start; changing them later has no effect.
	/// </summary>
	public bool exportDataPath = true;
	public bool exportObjectData = true;
	public bool exportGunData = true;
	public bool exportMissionData = true;

	public bool testForLoading = true;
}
