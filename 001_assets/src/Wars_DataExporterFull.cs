using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class Wars_DataExporterFull : MonoBehaviour {
    public bool exportDataPath;
    public bool exportObjectData;
    public bool exportGunData;
    public bool exportMissionData;
    public bool testForLoading;
    public bool loadAtInspector;
    public bool reloadLan;
    public Wars_LanguageData[] lan;
    public Wars_ResourcePath dataPathN;
    public Wars_ObjectData[] shipDataN;
    public Wars_GlobalGunData[] gunDataN;
    public Wars_MissionData missionDataN;
    private Wars_ResourcePath path;
    private Wars_MissionData missionData;
    public string checkString = string.Empty;

    public Wars_DataExporterFull() {
    }

    void Start() {
        this.path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
        this.missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");
        if(this.exportDataPath) {
            Debug.Log("DataPath : Start Serializing...");
            Wars_XMLDataContainerFull wars_XMLDataContainerFull = new Wars_XMLDataContainerFull();
            wars_XMLDataContainerFull.FillResourcePath(this.path);
            wars_XMLDataContainerFull.Save("resourcePathFull.xml");
            Debug.Log("DataPath : Serialization Complete");
        }
        if(this.exportObjectData) {
            Debug.Log("ObjectData : Start Serializing...");
            Wars_XMLDataContainerFull wars_XMLDataContainerFull2 = new Wars_XMLDataContainerFull();
            wars_XMLDataContainerFull2.FillObjectData(this.path);
            wars_XMLDataContainerFull2.Save("objectDataFull.xml");
            Debug.Log("ObjectData : Serialization Complete");
        }
        if(this.exportGunData) {
            Debug.Log("GunData: Start Serializing...");
            Wars_XMLDataContainerFull wars_XMLDataContainerFull3 = new Wars_XMLDataContainerFull();
            wars_XMLDataContainerFull3.FillGunData(this.path);
            wars_XMLDataContainerFull3.Save("gunDataFull.xml");
            Debug.Log("GunData: Serialization Complete");
        }
        if(this.exportMissionData) {
            Debug.Log("MissionData: Start Serializing...");
            Wars_XMLDataContainerFull wars_XMLDataContainerFull4 = new Wars_XMLDataContainerFull();
            wars_XMLDataContainerFull4.FillMissionData(this.missionData);
            wars_XMLDataContainerFull4.Save("missionDataFull.xml");
            Debug.Log("MissionData: Serialization Complete");
        }
        if(this.testForLoading) {
            if(this.exportDataPath) {
                Wars_XMLDataContainerFull wars_XMLDataContainerFull5 = Wars_XMLDataContainerFull.Load("resourcePathFull.xml");
                Wars_ResourcePath resourcePath = wars_XMLDataContainerFull5.GetResourcePath();
                Wars_XMLDataContainerFull wars_XMLDataContainerFull6 = new Wars_XMLDataContainerFull();
                wars_XMLDataContainerFull6.FillResourcePath(resourcePath);
                wars_XMLDataContainerFull6.Save("resourcePathFull2.xml");
                Debug.Log("Test for resourcePath Complete");
            }
            if(this.exportObjectData) {
                Wars_XMLDataContainerFull wars_XMLDataContainerFull7 = Wars_XMLDataContainerFull.Load("objectDataFull.xml");
                Wars_ObjectData[] objectData = wars_XMLDataContainerFull7.GetObjectData();
                Wars_XMLDataContainerFull wars_XMLDataContainerFull8 = new Wars_XMLDataContainerFull();
                wars_XMLDataContainerFull8.FillObjectData(objectData);
                wars_XMLDataContainerFull8.Save("objectDataFull2.xml");
                Debug.Log("Test for objectData Complete");
            }
            if(this.exportGunData) {
                Wars_XMLDataContainerFull wars_XMLDataContainerFull9 = Wars_XMLDataContainerFull.Load("gunDataFull.xml");
                Wars_GlobalGunData[] gunData = wars_XMLDataContainerFull9.GetGunData();
                Wars_XMLDataContainerFull wars_XMLDataContainerFull10 = new Wars_XMLDataContainerFull();
                wars_XMLDataContainerFull10.FillGunData(gunData);
                wars_XMLDataContainerFull10.Save("gunDataFull2.xml");
                Debug.Log("Test for gunData Complete");
            }
            if(this.exportMissionData) {
                Wars_XMLDataContainerFull wars_XMLDataContainerFull11 = Wars_XMLDataContainerFull.Load("missionDataFull.xml");
                Wars_MissionData missionData = wars_XMLDataContainerFull11.GetMissionData();
                Wars_XMLDataContainerFull wars_XMLDataContainerFull12 = new Wars_XMLDataContainerFull();
                wars_XMLDataContainerFull12.FillMissionData(missionData);
                wars_XMLDataContainerFull12.Save("missionDataFull2.xml");
                Debug.Log("Test for missionData Complete");
            }
        }
    }

    void OnValidate() {
        lock(this) {
            if(this.reloadLan) {
                this.checkString = this.checkString.Replace("\\n", "\n");
                Debug.Log(this.checkString);
                if(this.lan != null) {
                    for(int i = 0; i < this.lan.Length; i++) {
                        if(this.lan[i] != null) {
                            for(int j = 0; j < this.lan[i].sentence.Length; j++) {
                                if(this.lan[i].sentence[j].Contains("\\n")) {
                                    Debug.Log(j.ToString());
                                }
                                this.lan[i].sentence[j] = this.lan[i].sentence[j].Replace("\\n", "\n");
                            }
                        }
                    }
                }
            }
            if(this.loadAtInspector) {
                Wars_XMLDataContainerFull wars_XMLDataContainerFull = Wars_XMLDataContainerFull.Load("resourcePathFull.xml");
                wars_XMLDataContainerFull.GetResourcePath(this.dataPathN);
                Debug.Log("ResourcePath Loaded");
                this.shipDataN = new Wars_ObjectData[this.dataPathN.shipData.Length];
                for(int i = 0; i < this.dataPathN.shipData.Length; i++) {
                    if(this.shipDataN[i] == null) {
                        this.shipDataN[i] = Resources.Load<Wars_ObjectData>(this.dataPathN.shipData[i]);
                    }
                    if(this.shipDataN[i] == null) {
                        string text = this.dataPathN.shipData[i].Remove(0, this.dataPathN.shipData[i].LastIndexOf("/") + 1);
                        GameObject gameObject = new GameObject(text);
                        gameObject.AddComponent<Wars_ObjectData>();
                        this.shipDataN[i] = gameObject.GetComponent<Wars_ObjectData>();
                        Debug.Log("Error on loading shipdata : " + i.ToString() + " , Name : " + text);
                    }
                }
                wars_XMLDataContainerFull = Wars_XMLDataContainerFull.Load("objectDataFull.xml");
                wars_XMLDataContainerFull.GetObjectData(this.shipDataN);
                Debug.Log("ObjectData Loaded");
                this.gunDataN = new Wars_GlobalGunData[this.dataPathN.gunData.Length];
                for(int i = 0; i < this.dataPathN.gunData.Length; i++) {
                    if(this.gunDataN[i] == null) {
                        this.gunDataN[i] = Resources.Load<Wars_GlobalGunData>(this.dataPathN.gunData[i]);
                    }
                    if(this.gunDataN[i] == null) {
                        string text = this.dataPathN.gunData[i].Remove(0, this.dataPathN.gunData[i].LastIndexOf("/") + 1);
                        GameObject gameObject = new GameObject(text);
                        gameObject.AddComponent<Wars_GlobalGunData>();
                        this.gunDataN[i] = gameObject.GetComponent<Wars_GlobalGunData>();
                        Debug.Log("Error on loading gundata : " + i.ToString() + " , Name : " + text);
                    }
                }
                wars_XMLDataContainerFull = Wars_XMLDataContainerFull.Load("gunDataFull.xml");
                wars_XMLDataContainerFull.GetGunData(this.gunDataN);
                Debug.Log("GunData Loaded");
                wars_XMLDataContainerFull = Wars_XMLDataContainerFull.Load("missionDataFull.xml");
                wars_XMLDataContainerFull.GetMissionData(this.missionDataN);
                Debug.Log("MissionData Loaded");
                this.loadAtInspector = false;
            }
        }
    }
}

[XmlRoot("DataContainer")]
public class Wars_XMLDataContainerFull {

    public Wars_XMLResourcePathFull resourcePath;

    [XmlArray("ObjectDatas"), XmlArrayItem("ObjectData")]
    public Wars_XMLObjectDataFull[] objectDatas;

    [XmlArray("GunDatas"), XmlArrayItem("GunData")]
    public Wars_XMLGlobalGunDataFull[] gunDatas;

    public Wars_XMLMissionDataFull missionData;

    public Wars_XMLDataContainerFull() {
    }
    public void FillResourcePath(Wars_ResourcePath dataPath) {
        if(dataPath != null) {
            this.resourcePath = new Wars_XMLResourcePathFull(dataPath);
        }
    }

    public void FillObjectData(Wars_ResourcePath dataPath) {
        if(dataPath != null) {
            this.objectDatas = new Wars_XMLObjectDataFull[dataPath.shipData.Length];
            for(int i = 0; i < dataPath.shipData.Length; i++) {
                this.objectDatas[i] = new Wars_XMLObjectDataFull(dataPath.GetShipData(i), i);
            }
        }
    }

    public void FillObjectData(Wars_ObjectData[] data) {
        if(data != null) {
            this.objectDatas = new Wars_XMLObjectDataFull[data.Length];
            for(int i = 0; i < data.Length; i++) {
                this.objectDatas[i] = new Wars_XMLObjectDataFull(data[i], i);
            }
        }
    }

    public void FillGunData(Wars_ResourcePath dataPath) {
        if(dataPath != null) {
            this.gunDatas = new Wars_XMLGlobalGunDataFull[dataPath.gunData.Length];
            for(int i = 0; i < dataPath.gunData.Length; i++) {
                this.gunDatas[i] = new Wars_XMLGlobalGunDataFull(dataPath.GetGunData(i), i);
            }
        }
    }

    public void FillGunData(Wars_GlobalGunData[] data) {
        if(data != null) {
            this.gunDatas = new Wars_XMLGlobalGunDataFull[data.Length];
            for(int i = 0; i < data.Length; i++) {
                this.gunDatas[i] = new Wars_XMLGlobalGunDataFull(data[i], i);
            }
        }
    }

    public void FillMissionData(Wars_MissionData data) {
        if(data != null) {
            this.missionData = new Wars_XMLMissionDataFull(data);
        }
    }

    public Wars_ResourcePath GetResourcePath() {
        if(this.resourcePath != null) {
            return this.resourcePath.UnloadFromXML();
        }
        return null;
    }

    public void GetResourcePath(Wars_ResourcePath n) {
        if(this.resourcePath != null) {
            this.resourcePath.UnloadFromXML(n);
        }
    }

    public Wars_ObjectData[] GetObjectData() {
        if(this.objectDatas != null) {
            Wars_ObjectData[] array = new Wars_ObjectData[this.objectDatas.Length];
            for(int i = 0; i < array.Length; i++) {
                array[i] = this.objectDatas[i].UnloadFromXML();
            }
            return array;
        }
        return null;
    }

    public void GetObjectData(Wars_ObjectData[] n) {
        if(this.objectDatas != null) {
            for(int i = 0; i < n.Length && i < this.objectDatas.Length; i++) {
                this.objectDatas[i].UnloadFromXML(n[i]);
            }
        }
    }

    public Wars_GlobalGunData[] GetGunData() {
        if(this.gunDatas != null) {
            Wars_GlobalGunData[] array = new Wars_GlobalGunData[this.gunDatas.Length];
            for(int i = 0; i < array.Length; i++) {
                array[i] = this.gunDatas[i].UnloadFromXML();
            }
            return array;
        }
        return null;
    }

    public void GetGunData(Wars_GlobalGunData[] n) {
        if(this.gunDatas != null) {
            for(int i = 0; i < n.Length && i < this.gunDatas.Length; i++) {
                this.gunDatas[i].UnloadFromXML(n[i]);
            }
        }
    }

    public Wars_MissionData GetMissionData() {
        if(this.missionData != null) {
            return this.missionData.UnloadFromXML();
        }
        return null;
    }

    public void GetMissionData(Wars_MissionData n) {
        if(this.missionData != null) {
            this.missionData.UnloadFromXML(n);
        }
    }

    public void Save(string path) {
        XmlSerializer serializer = new XmlSerializer(typeof(Wars_XMLDataContainerFull));
        using(FileStream stream = new FileStream(path, FileMode.Create)) {
            serializer.Serialize(stream, this);
        }
    }

    public static Wars_XMLDataContainerFull Load(string path) {
        XmlSerializer serializer = new XmlSerializer(typeof(Wars_XMLDataContainerFull));
        Wars_XMLDataContainerFull result;
        using(FileStream stream = new FileStream(path, FileMode.Open)) {
            result = (serializer.Deserialize(stream) as Wars_XMLDataContainerFull);
        }
        return result;
    }
}

public class Wars_XMLGlobalGunDataFull
{

    [XmlAttribute("name")]
    public string gunName;
    [XmlAttribute("num")]
    public int gunID;
    public int gunType;
    public int nation;
    public string objectPath;
    public string iconPath;
    public float rotateSpeed;
    public float shootForce;
    public float maxShootAngle;
    public float bFlyTime;
    public float recoilForce;
    public int damage;
    public float gunInch;
    public float armorPiercing;
    public int space;
    public int level;
    public int weight;
    public int cost;
    public int sell;
    public int magazine;
    public int barrelCount;
    public float minReload;
    public float maxReload;
    public float spreadX;
    public float spreadY;
    public int[] defaultBulletType = new int[2];
    public int[] defaultBulletCount = new int[2];
    public int bind;
    public int costPerBind;
    public int sellPerBind;
    public int weightPerBind;
    public bool[] bulletUsed = new bool[6];
    public int[] bulletDataID = new int[6];
    public string bulletModel = string.Empty;
    public int particleUse;
    public int soundUse;

    public Wars_XMLGlobalGunDataFull() {
    }

    public Wars_XMLGlobalGunDataFull(Wars_GlobalGunData o, int number)
        : this() {
        this.gunName = o.gunName;
        this.gunID = number;
        this.gunType = o.gunType;
        this.nation = o.nation;
        this.objectPath = o.objectPath;
        this.iconPath = o.iconPath;
        this.rotateSpeed = o.rotateSpeed;
        this.shootForce = o.shootForce;
        this.maxShootAngle = o.maxShootAngle;
        this.bFlyTime = o.bFlyTime;
        this.recoilForce = o.recoilForce;
        this.damage = o.damage;
        this.gunInch = o.gunInch;
        this.armorPiercing = o.armorPiercing;
        this.space = o.space;
        this.level = o.level;
        this.weight = o.weight;
        this.cost = o.cost;
        this.sell = o.sell;
        this.magazine = o.magazine;
        this.barrelCount = o.barrelCount;
        this.minReload = o.minReload;
        this.maxReload = o.maxReload;
        this.spreadX = o.spread.x;
        this.spreadY = o.spread.y;
        this.defaultBulletType = o.defaultBulletType;
        this.defaultBulletCount = o.defaultBulletCount;
        this.bind = o.bind;
        this.costPerBind = o.costPerBind;
        this.sellPerBind = o.sellPerBind;
        this.weightPerBind = o.weightPerBind;
        this.bulletUsed = o.bulletUsed;
        this.bulletDataID = o.bulletDataID;
        this.bulletModel = o.bulletModel;
        this.particleUse = o.particleUse;
        this.soundUse = o.soundUse;
    }

    public Wars_GlobalGunData UnloadFromXML() {
        Wars_GlobalGunData wars_GlobalGunData = new GameObject().AddComponent<Wars_GlobalGunData>();
        wars_GlobalGunData.gunName = this.gunName;
        wars_GlobalGunData.gunID = this.gunID;
        wars_GlobalGunData.gunType = this.gunType;
        wars_GlobalGunData.nation = this.nation;
        wars_GlobalGunData.objectPath = this.objectPath;
        wars_GlobalGunData.iconPath = this.iconPath;
        wars_GlobalGunData.rotateSpeed = this.rotateSpeed;
        wars_GlobalGunData.shootForce = this.shootForce;
        wars_GlobalGunData.maxShootAngle = this.maxShootAngle;
        wars_GlobalGunData.bFlyTime = this.bFlyTime;
        wars_GlobalGunData.recoilForce = this.recoilForce;
        wars_GlobalGunData.damage = this.damage;
        wars_GlobalGunData.gunInch = this.gunInch;
        wars_GlobalGunData.armorPiercing = this.armorPiercing;
        wars_GlobalGunData.space = this.space;
        wars_GlobalGunData.level = this.level;
        wars_GlobalGunData.weight = this.weight;
        wars_GlobalGunData.cost = this.cost;
        wars_GlobalGunData.sell = this.sell;
        wars_GlobalGunData.magazine = this.magazine;
        wars_GlobalGunData.barrelCount = this.barrelCount;
        wars_GlobalGunData.minReload = this.minReload;
        wars_GlobalGunData.maxReload = this.maxReload;
        wars_GlobalGunData.spread = new Vector2(this.spreadX, this.spreadY);
        wars_GlobalGunData.defaultBulletType = this.defaultBulletType;
        wars_GlobalGunData.defaultBulletCount = this.defaultBulletCount;
        wars_GlobalGunData.bind = this.bind;
        wars_GlobalGunData.costPerBind = this.costPerBind;
        wars_GlobalGunData.sellPerBind = this.sellPerBind;
        wars_GlobalGunData.weightPerBind = this.weightPerBind;
        wars_GlobalGunData.bulletUsed = this.bulletUsed;
        wars_GlobalGunData.bulletDataID = this.bulletDataID;
        wars_GlobalGunData.bulletModel = this.bulletModel;
        wars_GlobalGunData.particleUse = this.particleUse;
        wars_GlobalGunData.soundUse = this.soundUse;
        return wars_GlobalGunData;
    }

    public bool UnloadFromXML(Wars_GlobalGunData n) {
        n.gunName = this.gunName;
        n.gunID = this.gunID;
        n.gunType = this.gunType;
        n.nation = this.nation;
        n.objectPath = this.objectPath;
        n.iconPath = this.iconPath;
        n.rotateSpeed = this.rotateSpeed;
        n.shootForce = this.shootForce;
        n.maxShootAngle = this.maxShootAngle;
        n.bFlyTime = this.bFlyTime;
        n.recoilForce = this.recoilForce;
        n.damage = this.damage;
        n.gunInch = this.gunInch;
        n.armorPiercing = this.armorPiercing;
        n.space = this.space;
        n.level = this.level;
        n.weight = this.weight;
        n.cost = this.cost;
        n.sell = this.sell;
        n.magazine = this.magazine;
        n.barrelCount = this.barrelCount;
        n.minReload = this.minReload;
        n.maxReload = this.maxReload;
        n.spread = new Vector2(this.spreadX, this.spreadY);
        n.defaultBulletType = this.defaultBulletType;
        n.defaultBulletCount = this.defaultBulletCount;
        n.bind = this.bind;
        n.costPerBind = this.costPerBind;
        n.sellPerBind = this.sellPerBind;
        n.weightPerBind = this.weightPerBind;
        n.bulletUsed = this.bulletUsed;
        n.bulletDataID = this.bulletDataID;
        n.bulletModel = this.bulletModel;
        n.particleUse = this.particleUse;
        n.soundUse = this.soundUse;
        return true;
    }
}
