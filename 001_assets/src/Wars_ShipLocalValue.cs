#if !UNITY_FLASH
#pragma warning disable 0108
#endif
using UnityEngine;
public class Wars_ShipLocalValue : MonoBehaviour
{
    public float posX
    {
        get;
        set;
    }
    public float posY
    {
        get;
        set;
    }
    public float posZ
    {
        get;
        set;
    }
    public float rotX
    {
        get;
        set;
    }
    public float rotY
    {
        get;
        set;
    }
    public float rotZ
    {
        get;
        set;
    }
    public Wars_ObjectData shipData;
    public string shipName;
    public string squad;
    public int playerTeam;
    public int playerRoom;
    public int roomPos;
    public int level;
    public int displacement;
    public bool isPlayer;
    public Material useMat;
    public float objectSpeed;
    public float s_ObjectSpeed
    {
        get;
        set;
    }
    public float turnAngle;
    public float s_TurnAngle
    {
        get;
        set;
    }
    public float shootAngle;
    public float s_ShootAngle
    {
        get;
        set;
    }
    public float faceAngle;
    public float s_FaceAngle
    {
        get;
        set;
    }
    public float focusAngle;
    public float s_FocusAngle
    {
        get;
        set;
    }
    public bool faceLeft;
    public bool syncPosA
    {
        get;
        set;
    }
    public bool syncPosB
    {
        get;
        set;
    }
    public bool syncCon
    {
        get;
        set;
    }
    public int pCodePosA
    {
        get;
        set;
    }
    public int pCodePosB
    {
        get;
        set;
    }
    public int pCodeCon
    {
        get;
        set;
    }
    public int ammoSetUsing;
    public int lockedTarget;
    public int viewID;
    public bool cmdLocked;
    [HideInInspector]
    public bool ready;
    public int hp;
    public bool sunk;
    public float trueSpeed;
    public float trueTurn;
    public bool shipReady;
    public Transform[] gunPos;
    public int gunInstalled;
    public Collider clickBox;
    public int[] floatPower;
    public Wars_SmokeControl[] smokePool;
    public bool smoking;
    public float smokingCD;
    public Wars_ShipParticles smokePoint;
    public bool startTestingSmoke;
    public float diveTime;
    public float depth;
    public bool diving;
    public string tagName = string.Empty;
    public Transform[] rudders;
    public Transform[] cwPropellers;
    public Transform[] acPropellers;
    public Transform[] hydroplane;
    [HideInInspector]
    public Transform periscope;
    [HideInInspector]
    public Wars_ShipParticles[] shipSteam;
    [HideInInspector]
    public ParticleSystem[] surfacePartS;
    [HideInInspector]
    public ParticleEmitter[] surfacePartE;
    [HideInInspector]
    public ParticleSystem[] bowWaveS;
    public Wars_LocalGunData[] gunMounted;
    [HideInInspector]
    public bool[] gunAssinged;
    [HideInInspector]
    public int audioPlayed;
    public int[] deckArmor = new int[3];
    public int[] beltArmor = new int[3];
    public float[] deck = new float[3];
    public float[] beltLeft = new float[3];
    public float[] beltRight = new float[3];
    [HideInInspector]
    public Transform mother;
    [HideInInspector]
    public Wars_ShipControls controller;
    public void ApplyLocalValue(Wars_ObjectData data, int room, int team, Transform from)
    {
        playerRoom = room;
        playerTeam = team;
        shipData = data;
        mother = from;
        gunPos = new Transform[shipData.gunSets.Length];
        gunMounted = new Wars_LocalGunData[shipData.gunSets.Length];
        deckArmor = new int[3];
        beltArmor = new int[3];
        deck = new float[3];
        beltLeft = new float[3];
        beltRight = new float[3];
        diving = false;
        if (gunAssinged == null || gunAssinged.Length != gunMounted.Length)
            gunAssinged = new bool[gunMounted.Length];
        if (data.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.SS)
            diveTime = data.subData[0].diveDuration * 0.55f;
        if (GameObject.FindWithTag("SceneStatus") != null)
            controller = GameObject.FindWithTag("SceneStatus").GetComponent<Wars_ShipControls>();
        if (shipData.shipData[0].type == Wars_ObjectData.ShipValues.HULLClASSIFICATION.DD)
        {
            smokePoint =
                (Instantiate(Resources.Load<GameObject>("Effects/ShipSteam/Smoke_Skill")) as GameObject).GetComponent<Wars_ShipParticles>();
            smokePoint.motherTrans = from;
            smokePool = new Wars_SmokeControl[10];
            for (int i = 0; i < smokePool.Length; i++)
            {
                smokePool[i] =
                    (Instantiate(Resources.Load("Objects/HitBox/Smoke/SmokeCollider", typeof (GameObject)),
                        transform.position, transform.rotation) as GameObject).GetComponent<Wars_SmokeControl>();
                smokePool[i].transform.parent = mother;
            }
        }
        if (Wars_Values.gameMode == 1)
            floatPower = new int[6];
    }
    void Update()
    {
        if (startTestingSmoke)
        {
            startTestingSmoke = false;
            PlayerShipSmoking();
        }
    }
    public void ApplyGunToObject(Wars_LocalGunData gun, int sets)
    {
        gunMounted[sets] = gun;
        try
        {
            gunAssinged[sets] = true;
        }
        catch
        {
            Debug.Log(gunMounted.Length);
            Debug.Log(gunAssinged.Length);
        }
    }
    public void ResetAllGuns()
    {
        for (int i = 0; i < gunMounted.Length; i++)
        {
            gunAssinged[i] = false;
            gunMounted[i] = null;
        }
    }
    public void PlayerShipSmoking()
    {
        if (sunk)
            return;
        if (smokingCD > 0 && isPlayer)
            return;
        smokingCD = Wars_ShipManager.smokeCD;
        smokePoint.wParticles.emissionRate = smokePoint.maxEmit;
        smokePoint.transform.parent = shipSteam[0].transform;
        smokePoint.transform.localPosition = Vector3.zero;
        smokePoint.transform.localEulerAngles = Vector3.zero;
        smoking = true;
        smokePoint.gameObject.SetActive(true);
    }
    public Wars_SmokeControl RequestSmoke()
    {
        if (sunk)
            return null;
        for (int i = 0; i < smokePool.Length; i++)
        {
            if (!smokePool[i].gameObject.activeSelf)
                return smokePool[i];
        }
        return null;
    }
}
