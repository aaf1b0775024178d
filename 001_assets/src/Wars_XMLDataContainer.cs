/*
 * XML form of the game data, with one section each for resource paths, object data, gun data and
 * mission data. Fill methods wrap runtime objects in Wars_XML* types, and a null argument leaves
 * that section as it was. Get methods convert back through UnloadFromXML and return null for a
 * section that is null. Save and Load run the whole container through XmlSerializer under the root
 * element DataContainer.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

[XmlRoot("DataContainer")]
public class Wars_XMLDataContainer
{
	public Wars_XMLResourcePath resourcePath;
	/// <summary>
	/// Array sections serialize as an ObjectDatas or GunDatas element with one child element per
	/// item.
	/// </summary>
	[XmlArray("ObjectDatas"),XmlArrayItem("ObjectData")]
	public Wars_XMLObjectData[] objectDatas;
	[XmlArray("GunDatas"),XmlArrayItem("GunData")]
	public Wars_XMLGlobalGunData[] gunDatas;
	
	public Wars_XMLMissionData missionData;

	public void FillResourcePath(Wars_ResourcePath dataPath)
	{
		if (dataPath != null) {
			resourcePath = new Wars_XMLResourcePath(dataPath);
		}
	}
	public void FillObjectData(Wars_ResourcePath dataPath)
	{
		if (dataPath != null) {
			objectDatas = new Wars_XMLObjectData[dataPath.shipData.Length];
			for (int i = 0; i < dataPath.shipData.Length; i++) {
				// Each item is given its array index along with its data.
				objectDatas[i] = new Wars_XMLObjectData(dataPath.GetShipData(i),i);
			}
		}
	}
	public void FillObjectData(Wars_ObjectData[] data)
	{
		if(data != null){
			objectDatas = new Wars_XMLObjectData[data.Length];
			for (int i = 0; i < data.Length; i++) {
				objectDatas[i] = new Wars_XMLObjectData(data[i],i);
			}
		}
	}
	public void FillGunData(Wars_ResourcePath dataPath)
	{
		if (dataPath != null) {
			gunDatas = new Wars_XMLGlobalGunData[dataPath.gunData.Length];
			for (int i = 0; i < dataPath.gunData.Length; i++) {
				gunDatas[i] = new Wars_XMLGlobalGunData(dataPath.GetGunData(i),i);
			}
		}
	}
	public void FillGunData(Wars_GlobalGunData[] data)
	{
		if(data != null){
			gunDatas = new Wars_XMLGlobalGunData[data.Length];
			for(int i=0;i<data.Length;i++){
				gunDatas[i] = new Wars_XMLGlobalGunData(data[i],i);
			}
		}
	}
	public void FillMissionData(Wars_MissionData data)
	{
		if(data != null){
			missionData = new Wars_XMLMissionData(data);
		}
	}


	public Wars_ResourcePath GetResourcePath()
	{
		if (resourcePath != null) {
			return resourcePath.UnloadFromXML();
		}
		return null;
	}
	public Wars_ObjectData[] GetObjectData()
	{
		if (objectDatas != null) {
			Wars_ObjectData[] result = new Wars_ObjectData[objectDatas.Length];
			for(int i=0;i<result.Length;i++){
				result[i] = objectDatas[i].UnloadFromXML();
			}
			return result;
		}
		return null;
	}
	public Wars_GlobalGunData[] GetGunData()
	{
		if(gunDatas != null){
			Wars_GlobalGunData[] result = new Wars_GlobalGunData[gunDatas.Length];
			for(int i=0;i<result.Length;i++){
				result[i] = gunDatas[i].UnloadFromXML();
			}
			return result;
		}
		return null;
	}
	public Wars_MissionData GetMissionData()
	{
		if(missionData != null){
			return missionData.UnloadFromXML();
		}
		return null;
	}



	//Serialize

	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(Wars_XMLDataContainer));
		// FileMode.Create overwrites an existing file at the path.
		using(var stream = new FileStream(path , FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}

	public static Wars_XMLDataContainer Load(string path)
	{
		var serializer = new XmlSerializer(typeof(Wars_XMLDataContainer));
		// FileMode.Open throws if the file is missing.
		using(var stream = new FileStream(path , FileMode.Open))
		{
			return serializer.Deserialize(stream) as Wars_XMLDataContainer;
		}
	}
}
