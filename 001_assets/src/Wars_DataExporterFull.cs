/*
 * Exports game data components to XML files and reads them back. Wars_DataExporterFull drives the
 * work from Unity callbacks. Start writes one file for each enabled export flag, using the object
 * tagged DataPath and the MissionData resource. It can also reload each written file and save it
 * again under a name ending in 2. OnValidate can turn escaped newlines in language sentences into
 * real ones, and can pull all four files back into components shown in the inspector.
 * Wars_XMLDataContainerFull is the XmlSerializer root, and Wars_XMLGlobalGunDataFull is the
 * field-by-field copy of one gun.
 */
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
    /// <summary>
    /// Only acts on sections whose export flag is also set, because each test reads the file that
    /// Start has just written.
    /// </summary>
    public bool testForLoading;
    /// <summary>
    /// Works as a one-shot inspector button: OnValidate loads the XML files and then sets it back
    /// to false.
    /// </summary>
    public bool loadAtInspector;
    /// <summary>
    /// Unlike loadAtInspector this is never reset, so the newline conversion runs on every
    /// OnValidate while it stays checked; after the first pass no escaped sequences remain to
    /// replace.
    /// </summary>
    public bool reloadLan;
    public Wars_LanguageData[] lan;
    /// <summary>
    /// Filled in place from resourcePathFull.xml by OnValidate, which reads its shipData and
    /// gunData right afterwards, so it has to be assigned before loading.
    /// </summary>
    public Wars_ResourcePath dataPathN;
    /// <summary>
    /// Rebuilt by OnValidate with one entry per ship path in dataPathN, each either a loaded
    /// resource or a placeholder.
    /// </summary>
    public Wars_ObjectData[] shipDataN;
    public Wars_GlobalGunData[] gunDataN;
    public Wars_MissionData missionDataN;
    private Wars_ResourcePath path;
    private Wars_MissionData missionData;
    /// <summary>
    /// Inspector text for checking the newline conversion; OnValidate replaces its escaped
    /// sequences and logs the result.
    /// </summary>
    public string checkString = string.Empty;

    public Wars_DataExporterFull() {
    }

    void Start() {
        // If no active object carries the DataPath tag, FindWithTag returns null and the
        // GetComponent call throws, so Start stops before any export.
        this.path = GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>();
        // Resources.Load returns null when no asset is at this path; FillMissionData then leaves
        // the mission section empty.
        this.missionData = Resources.Load<Wars_MissionData>("Logics/MissionData");
        if(this.exportDataPath) {
            Debug.Log("DataPath : Start Serializing...");
            // Each export uses a fresh container, so the saved file holds only its own section;
            // unset sections stay null and XmlSerializer omits them.
            Wars_XMLDataContainerFull xmlData = new Wars_XMLDataContainerFull();
            xmlData.FillResourcePath(this.path);
            // A relative file name resolves against the process working directory.
            xmlData.Save("resourcePathFull.xml");
            Debug.Log("DataPath : Serialization Complete");
        }
        if(this.exportObjectData) {
            Debug.Log("ObjectData : Start Serializing...");
            Wars_XMLDataContainerFull xmlData = new Wars_XMLDataContainerFull();
            // Builds one entry per ship path, numbered by its position in the path list.
            xmlData.FillObjectData(this.path);
            xmlData.Save("objectDataFull.xml");
            Debug.Log("ObjectData : Serialization Complete");
        }
        if(this.exportGunData) {
            Debug.Log("GunData: Start Serializing...");
            Wars_XMLDataContainerFull xmlData = new Wars_XMLDataContainerFull();
            xmlData.FillGunData(this.path);
            xmlData.Save("gunDataFull.xml");
            Debug.Log("GunData: Serialization Complete");
        }
        if(this.exportMissionData) {
            Debug.Log("MissionData: Start Serializing...");
            Wars_XMLDataContainerFull xmlData = new Wars_XMLDataContainerFull();
            xmlData.FillMissionData(this.missionData);
            xmlData.Save("missionDataFull.xml");
            Debug.Log("MissionData: Serialization Complete");
        }
        // Round-trip check: each file written above is read back, turned into components, and
        // serialized again to a name ending in 2, giving a second file to compare for values lost
        // in conversion.
        if(this.testForLoading) {
            if(this.exportDataPath) {
                Wars_XMLDataContainerFull loaded = Wars_XMLDataContainerFull.Load("resourcePathFull.xml");
                // GetResourcePath returns null if the file had no resourcePath element; the Fill
                // call below then leaves the section empty.
                Wars_ResourcePath resourcePath = loaded.GetResourcePath();
                Wars_XMLDataContainerFull resaved = new Wars_XMLDataContainerFull();
                resaved.FillResourcePath(resourcePath);
                resaved.Save("resourcePathFull2.xml");
                Debug.Log("Test for resourcePath Complete");
            }
            if(this.exportObjectData) {
                Wars_XMLDataContainerFull loaded = Wars_XMLDataContainerFull.Load("objectDataFull.xml");
                Wars_ObjectData[] objectData = loaded.GetObjectData();
                Wars_XMLDataContainerFull resaved = new Wars_XMLDataContainerFull();
                // Uses the array overload, so each entry's number comes from its position in the
                // loaded array.
                resaved.FillObjectData(objectData);
                resaved.Save("objectDataFull2.xml");
                Debug.Log("Test for objectData Complete");
            }
            if(this.exportGunData) {
                Wars_XMLDataContainerFull loaded = Wars_XMLDataContainerFull.Load("gunDataFull.xml");
                // UnloadFromXML adds one new GameObject per gun to the scene, so this test leaves
                // those objects behind.
                Wars_GlobalGunData[] gunData = loaded.GetGunData();
                Wars_XMLDataContainerFull resaved = new Wars_XMLDataContainerFull();
                resaved.FillGunData(gunData);
                resaved.Save("gunDataFull2.xml");
                Debug.Log("Test for gunData Complete");
            }
            if(this.exportMissionData) {
                Wars_XMLDataContainerFull loaded = Wars_XMLDataContainerFull.Load("missionDataFull.xml");
                // This local shadows the missionData field; only the loaded copy is saved again.
                Wars_MissionData missionData = loaded.GetMissionData();
                Wars_XMLDataContainerFull resaved = new Wars_XMLDataContainerFull();
                resaved.FillMissionData(missionData);
                resaved.Save("missionDataFull2.xml");
                Debug.Log("Test for missionData Complete");
            }
        }
    }

    void OnValidate() {
        lock(this) {
            if(this.reloadLan) {
                // Turns each two-character backslash-n sequence typed in the inspector into a real
                // newline character.
                this.checkString = this.checkString.Replace("\\n", "\n");
                Debug.Log(this.checkString);
                if(this.lan != null) {
                    for(int i = 0; i < this.lan.Length; i++) {
                        if(this.lan[i] != null) {
                            for(int j = 0; j < this.lan[i].sentence.Length; j++) {
                                // Logs the index of each sentence that still held an escaped
                                // newline before its conversion on the next line.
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
                // Load throws if resourcePathFull.xml is missing, which ends this block early and
                // leaves loadAtInspector set.
                Wars_XMLDataContainerFull xmlData = Wars_XMLDataContainerFull.Load("resourcePathFull.xml");
                // Writes the paths into the existing dataPathN component instead of creating a new
                // one.
                xmlData.GetResourcePath(this.dataPathN);
                Debug.Log("ResourcePath Loaded");
                // A new array starts with every entry null, so each slot is first tried as a
                // Resources path.
                this.shipDataN = new Wars_ObjectData[this.dataPathN.shipData.Length];
                for(int i = 0; i < this.dataPathN.shipData.Length; i++) {
                    if(this.shipDataN[i] == null) {
                        this.shipDataN[i] = Resources.Load<Wars_ObjectData>(this.dataPathN.shipData[i]);
                    }
                    if(this.shipDataN[i] == null) {
                        // Keeps only the text after the last slash: "Ships/Cruiser" gives
                        // LastIndexOf 5, and Remove(0, 6) leaves "Cruiser"; a path with no slash
                        // gives -1, and Remove(0, 0) keeps it whole.
                        string assetName = this.dataPathN.shipData[i].Remove(0, this.dataPathN.shipData[i].LastIndexOf("/") + 1);
                        // The placeholder keeps the slot non-null, so XML values can still be
                        // written into it and indexes stay aligned with the path list.
                        GameObject placeholder = new GameObject(assetName);
                        placeholder.AddComponent<Wars_ObjectData>();
                        this.shipDataN[i] = placeholder.GetComponent<Wars_ObjectData>();
                        Debug.Log("Error on loading shipdata : " + i.ToString() + " , Name : " + assetName);
                    }
                }
                xmlData = Wars_XMLDataContainerFull.Load("objectDataFull.xml");
                // Copies XML entries into the components by index, stopping at the shorter of the
                // two arrays.
                xmlData.GetObjectData(this.shipDataN);
                Debug.Log("ObjectData Loaded");
                // Same load-or-placeholder pass as for ships, driven by the gun path list.
                this.gunDataN = new Wars_GlobalGunData[this.dataPathN.gunData.Length];
                for(int i = 0; i < this.dataPathN.gunData.Length; i++) {
                    if(this.gunDataN[i] == null) {
                        this.gunDataN[i] = Resources.Load<Wars_GlobalGunData>(this.dataPathN.gunData[i]);
                    }
                    if(this.gunDataN[i] == null) {
                        string assetName = this.dataPathN.gunData[i].Remove(0, this.dataPathN.gunData[i].LastIndexOf("/") + 1);
                        GameObject placeholder = new GameObject(assetName);
                        placeholder.AddComponent<Wars_GlobalGunData>();
                        this.gunDataN[i] = placeholder.GetComponent<Wars_GlobalGunData>();
                        Debug.Log("Error on loading gundata : " + i.ToString() + " , Name : " + assetName);
                    }
                }
                xmlData = Wars_XMLDataContainerFull.Load("gunDataFull.xml");
                xmlData.GetGunData(this.gunDataN);
                Debug.Log("GunData Loaded");
                xmlData = Wars_XMLDataContainerFull.Load("missionDataFull.xml");
                // missionDataN is written into in place; nothing here creates it.
                xmlData.GetMissionData(this.missionDataN);
                Debug.Log("MissionData Loaded");
                // Cleared after a full load so the next inspector change does not reload every
                // file.
                this.loadAtInspector = false;
            }
        }
    }
}

/// <summary>
/// XmlRoot names the root element DataContainer in every file that Save writes and Load reads.
/// </summary>
[XmlRoot("DataContainer")]
public class Wars_XMLDataContainerFull {

    /// <summary>
    /// Each section stays null unless its Fill method ran with non-null input, so one container can
    /// carry any subset of sections.
    /// </summary>
    public Wars_XMLResourcePathFull resourcePath;

    /// <summary>
    /// Serialized as an ObjectDatas element with one ObjectData child per entry.
    /// </summary>
    [XmlArray("ObjectDatas"), XmlArrayItem("ObjectData")]
    public Wars_XMLObjectDataFull[] objectDatas;

    [XmlArray("GunDatas"), XmlArrayItem("GunData")]
    public Wars_XMLGlobalGunDataFull[] gunDatas;

    public Wars_XMLMissionDataFull missionData;

    public Wars_XMLDataContainerFull() {
    }
    /// <summary>
    /// Null input leaves the section untouched rather than throwing.
    /// </summary>
    public void FillResourcePath(Wars_ResourcePath dataPath) {
        if(dataPath != null) {
            this.resourcePath = new Wars_XMLResourcePathFull(dataPath);
        }
    }

    /// <summary>
    /// Array length follows dataPath.shipData; entry i is built from GetShipData(i), with i as its
    /// number.
    /// </summary>
    public void FillObjectData(Wars_ResourcePath dataPath) {
        if(dataPath != null) {
            this.objectDatas = new Wars_XMLObjectDataFull[dataPath.shipData.Length];
            for(int i = 0; i < dataPath.shipData.Length; i++) {
                this.objectDatas[i] = new Wars_XMLObjectDataFull(dataPath.GetShipData(i), i);
            }
        }
    }

    /// <summary>
    /// Overload for components already in memory, used by the round-trip test in Start.
    /// </summary>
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

    /// <summary>
    /// Returns a newly built component, or null when the section was absent from the file.
    /// </summary>
    public Wars_ResourcePath GetResourcePath() {
        if(this.resourcePath != null) {
            return this.resourcePath.UnloadFromXML();
        }
        return null;
    }

    /// <summary>
    /// Fills an existing component, and does nothing when the section is absent.
    /// </summary>
    public void GetResourcePath(Wars_ResourcePath target) {
        if(this.resourcePath != null) {
            this.resourcePath.UnloadFromXML(target);
        }
    }

    public Wars_ObjectData[] GetObjectData() {
        if(this.objectDatas != null) {
            // The result holds one component per XML entry, in the same order.
            Wars_ObjectData[] result = new Wars_ObjectData[this.objectDatas.Length];
            for(int i = 0; i < result.Length; i++) {
                result[i] = this.objectDatas[i].UnloadFromXML();
            }
            return result;
        }
        return null;
    }

    public void GetObjectData(Wars_ObjectData[] target) {
        if(this.objectDatas != null) {
            // Stops at the shorter array: with 5 targets and 3 entries only targets 0 to 2 change,
            // and with 3 targets and 5 entries the last 2 entries are ignored.
            for(int i = 0; i < target.Length && i < this.objectDatas.Length; i++) {
                this.objectDatas[i].UnloadFromXML(target[i]);
            }
        }
    }

    public Wars_GlobalGunData[] GetGunData() {
        if(this.gunDatas != null) {
            Wars_GlobalGunData[] result = new Wars_GlobalGunData[this.gunDatas.Length];
            for(int i = 0; i < result.Length; i++) {
                result[i] = this.gunDatas[i].UnloadFromXML();
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Uses the same shorter-array rule as GetObjectData.
    /// </summary>
    public void GetGunData(Wars_GlobalGunData[] target) {
        if(this.gunDatas != null) {
            for(int i = 0; i < target.Length && i < this.gunDatas.Length; i++) {
                this.gunDatas[i].UnloadFromXML(target[i]);
            }
        }
    }

    public Wars_MissionData GetMissionData() {
        if(this.missionData != null) {
            return this.missionData.UnloadFromXML();
        }
        return null;
    }

    public void GetMissionData(Wars_MissionData target) {
        if(this.missionData != null) {
            this.missionData.UnloadFromXML(target);
        }
    }

    /// <summary>
    /// FileMode.Create replaces any existing file, and the using block closes the stream even if
    /// serialization throws.
    /// </summary>
    public void Save(string path) {
        XmlSerializer serializer = new XmlSerializer(typeof(Wars_XMLDataContainerFull));
        using(FileStream stream = new FileStream(path, FileMode.Create)) {
            serializer.Serialize(stream, this);
        }
    }

    public static Wars_XMLDataContainerFull Load(string path) {
        XmlSerializer serializer = new XmlSerializer(typeof(Wars_XMLDataContainerFull));
        Wars_XMLDataContainerFull result;
        // FileMode.Open throws if the file does not exist, so callers get an exception rather than
        // a null container.
        using(FileStream stream = new FileStream(path, FileMode.Open)) {
            result = (serializer.Deserialize(stream) as Wars_XMLDataContainerFull);
        }
        return result;
    }
}

/// <summary>
/// Its constructor and both UnloadFromXML methods copy the same field list, so a field added to one
/// of these three has to be added to the others.
/// </summary>
public class Wars_XMLGlobalGunDataFull
{

    /// <summary>
    /// gunName and gunID are written as attributes on the GunData element, not as child elements.
    /// </summary>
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
    /// <summary>
    /// spread is stored as two floats and rebuilt into a Vector2 on unload.
    /// </summary>
    public float spreadX;
    public float spreadY;
    /// <summary>
    /// These initial arrays last only until a copy from a component, or from XML containing the
    /// element, assigns another array.
    /// </summary>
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

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances when loading.
    /// </summary>
    public Wars_XMLGlobalGunDataFull() {
    }

    public Wars_XMLGlobalGunDataFull(Wars_GlobalGunData o, int number)
        : this() {
        this.gunName = o.gunName;
        // Uses the position passed by the caller, not o.gunID, so exported IDs follow array order.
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
        // Arrays are assigned by reference, so this object and the component share the same array
        // instances.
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
        // Each call creates a new unnamed GameObject in the scene to hold the component.
        Wars_GlobalGunData newData = new GameObject().AddComponent<Wars_GlobalGunData>();
        newData.gunName = this.gunName;
        newData.gunID = this.gunID;
        newData.gunType = this.gunType;
        newData.nation = this.nation;
        newData.objectPath = this.objectPath;
        newData.iconPath = this.iconPath;
        newData.rotateSpeed = this.rotateSpeed;
        newData.shootForce = this.shootForce;
        newData.maxShootAngle = this.maxShootAngle;
        newData.bFlyTime = this.bFlyTime;
        newData.recoilForce = this.recoilForce;
        newData.damage = this.damage;
        newData.gunInch = this.gunInch;
        newData.armorPiercing = this.armorPiercing;
        newData.space = this.space;
        newData.level = this.level;
        newData.weight = this.weight;
        newData.cost = this.cost;
        newData.sell = this.sell;
        newData.magazine = this.magazine;
        newData.barrelCount = this.barrelCount;
        newData.minReload = this.minReload;
        newData.maxReload = this.maxReload;
        newData.spread = new Vector2(this.spreadX, this.spreadY);
        newData.defaultBulletType = this.defaultBulletType;
        newData.defaultBulletCount = this.defaultBulletCount;
        newData.bind = this.bind;
        newData.costPerBind = this.costPerBind;
        newData.sellPerBind = this.sellPerBind;
        newData.weightPerBind = this.weightPerBind;
        newData.bulletUsed = this.bulletUsed;
        newData.bulletDataID = this.bulletDataID;
        newData.bulletModel = this.bulletModel;
        newData.particleUse = this.particleUse;
        newData.soundUse = this.soundUse;
        return newData;
    }

    /// <summary>
    /// Writes into an existing component instead of creating one, and always returns true.
    /// </summary>
    public bool UnloadFromXML(Wars_GlobalGunData target) {
        target.gunName = this.gunName;
        target.gunID = this.gunID;
        target.gunType = this.gunType;
        target.nation = this.nation;
        target.objectPath = this.objectPath;
        target.iconPath = this.iconPath;
        target.rotateSpeed = this.rotateSpeed;
        target.shootForce = this.shootForce;
        target.maxShootAngle = this.maxShootAngle;
        target.bFlyTime = this.bFlyTime;
        target.recoilForce = this.recoilForce;
        target.damage = this.damage;
        target.gunInch = this.gunInch;
        target.armorPiercing = this.armorPiercing;
        target.space = this.space;
        target.level = this.level;
        target.weight = this.weight;
        target.cost = this.cost;
        target.sell = this.sell;
        target.magazine = this.magazine;
        target.barrelCount = this.barrelCount;
        target.minReload = this.minReload;
        target.maxReload = this.maxReload;
        target.spread = new Vector2(this.spreadX, this.spreadY);
        target.defaultBulletType = this.defaultBulletType;
        target.defaultBulletCount = this.defaultBulletCount;
        target.bind = this.bind;
        target.costPerBind = this.costPerBind;
        target.sellPerBind = this.sellPerBind;
        target.weightPerBind = this.weightPerBind;
        target.bulletUsed = this.bulletUsed;
        target.bulletDataID = this.bulletDataID;
        target.bulletModel = this.bulletModel;
        target.particleUse = this.particleUse;
        target.soundUse = this.soundUse;
        return true;
    }
}
