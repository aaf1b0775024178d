/*
 * Converts mission data in both directions between the Wars_MissionData component and a plain
 * object tree that XmlSerializer can write and read. The copying constructor walks the component's
 * nation missions, missions, stages and ships, its multiplayer matches and its harbour points, and
 * copies every value into new instances of the nested types declared below. Each spawn or sub
 * position Transform is flattened into six parallel float arrays: position x, y, z and Euler x, y,
 * z. UnloadFromXML reverses the walk into a new Wars_MissionData on a new GameObject, creating one
 * empty GameObject per stored position. A null nation, mission, stage, ship, match, capture point
 * or harbour point array becomes a zero-length array in either direction.
 */
using UnityEngine;
using System.Xml.Serialization;

//Mission
public class Wars_XMLMissionData
{
    /// <summary>
    /// Written as a NationMissions element that holds one NationMission element per entry; a file
    /// that uses other names leaves this field null after reading.
    /// </summary>
    [XmlArray("NationMissions"), XmlArrayItem("NationMission")]
    public NATIONMISSION[] nationMission;
    /// <summary>
    /// This field has no attribute, so its element is named after the field. Both conversion
    /// methods assign this array as it is instead of copying its strings one by one.
    /// </summary>
    public string[] mapObjects;
    
    /// <summary>
    /// Each item element is named Maches, exactly as this attribute states. A file whose items are
    /// named anything else leaves the matches unread.
    /// </summary>
    [XmlArray("multiPlayMatches"), XmlArrayItem("Maches")]
    public MATCHDATA[] multiPlayMatch;

    /// <summary>
    /// Harbour points are written under HarbourPoints, with one HarbourPoint element per entry.
    /// </summary>
    [XmlArray("HarbourPoints"), XmlArrayItem("HarbourPoint")]
    public HarbourPoint[] harbourPoints;

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create the object while reading.
    /// This one leaves every field null, and the copying constructor chains to it before filling
    /// the fields.
    /// </summary>
    public Wars_XMLMissionData()
    {
    }

    /// <summary>
    /// Builds the serializable copy of o level by level. o must not be null, and every element
    /// inside its arrays is read without a check. Only the arrays themselves are tested for null.
    /// </summary>
    public Wars_XMLMissionData(Wars_MissionData o) : this()
    {
        // A null source array becomes a zero-length array, so the loop below runs zero times
        // instead of failing on Length.
        if (o.nationMission != null)
        {
            nationMission = new NATIONMISSION[o.nationMission.Length];
        }
        else
        {
            nationMission = new NATIONMISSION[0];
        }

        // The bound comes from the destination array, which was just sized to the source's length
        // or to zero. That keeps o.nationMission[i] in range.
        for (int i = 0; i < nationMission.Length; i++)
        {
            // The source entries are Wars_MissionData's own nested types and cannot be stored in
            // these arrays. Each level is therefore recreated and filled field by field.
            nationMission[i] = new NATIONMISSION();

            nationMission[i].name = o.nationMission[i].name;

            if (o.nationMission[i].missions != null)
            {
                nationMission[i].missions = new MISSIONDATA[o.nationMission[i].missions.Length];
            }
            else
            {
                nationMission[i].missions = new MISSIONDATA[0];
            }

            for (int j = 0; j < nationMission[i].missions.Length; j++)
            {
                nationMission[i].missions[j] = new MISSIONDATA();
                nationMission[i].missions[j].name = o.nationMission[i].missions[j].name;

                // nationAllow is an int array and is assigned as it is, not element by element.
                // After this step the source and the copy refer to the same array.
                nationMission[i].missions[j].nationAllow = o.nationMission[i].missions[j].nationAllow;

                // missionName and discription are int fields and are carried over as plain
                // numbers; this class does not look them up.
                nationMission[i].missions[j].missionName = o.nationMission[i].missions[j].missionName;
                nationMission[i].missions[j].discription = o.nationMission[i].missions[j].discription;
                nationMission[i].missions[j].maxTonAllow = o.nationMission[i].missions[j].maxTonAllow;
                nationMission[i].missions[j].missionTime = o.nationMission[i].missions[j].missionTime;
                nationMission[i].missions[j].mapTexturePath = o.nationMission[i].missions[j].mapTexturePath;

                // Same null rule one level down: a mission without stages gets an empty stage
                // array, and the stage loop is skipped.
                if (o.nationMission[i].missions[j].stages != null)
                {
                    nationMission[i].missions[j].stages = new MISSIONSTAGE[o.nationMission[i].missions[j].stages.Length];
                }
                else
                {
                    nationMission[i].missions[j].stages = new MISSIONSTAGE[0];
                }

                for (int s = 0; s < nationMission[i].missions[j].stages.Length; s++)
                {
                    // Each stage copy starts from a fresh MISSIONSTAGE, so any field not assigned
                    // below keeps its type default: null for arrays and references, 0 or false for
                    // values.
                    nationMission[i].missions[j].stages[s] = new MISSIONSTAGE();

                    // In a stage, mapUse, bgmUse and attBGM are single ints. In a multiplayer
                    // match, bgmUse and attBGM are int arrays instead.
                    nationMission[i].missions[j].stages[s].mapUse = o.nationMission[i].missions[j].stages[s].mapUse;
                    nationMission[i].missions[j].stages[s].bgmUse = o.nationMission[i].missions[j].stages[s].bgmUse;
                    nationMission[i].missions[j].stages[s].attBGM = o.nationMission[i].missions[j].stages[s].attBGM;

                    // battleArea, origin, condition and nextStage are int arrays and are shared
                    // with the source in the same way as nationAllow.
                    nationMission[i].missions[j].stages[s].battleArea = o.nationMission[i].missions[j].stages[s].battleArea;

                    nationMission[i].missions[j].stages[s].origin = o.nationMission[i].missions[j].stages[s].origin;
                    nationMission[i].missions[j].stages[s].condition = o.nationMission[i].missions[j].stages[s].condition;
                    nationMission[i].missions[j].stages[s].nextStage = o.nationMission[i].missions[j].stages[s].nextStage;

                    // Friendly ships follow the same null-to-empty rule, so a stage with no
                    // friendly list gets a zero-length array.
                    if (o.nationMission[i].missions[j].stages[s].friendly != null)
                    {
                        nationMission[i].missions[j].stages[s].friendly = new MISSIONSHIP[o.nationMission[i].missions[j].stages[s].friendly.Length];
                    }
                    else
                    {
                        nationMission[i].missions[j].stages[s].friendly = new MISSIONSHIP[0];
                    }
                    // Friendly ships, enemy ships and the helper are copied by three separate
                    // blocks with the same field list. A field added to MISSIONSHIP has to be
                    // added to all three here, and to the matching three in UnloadFromXML, or it
                    // is dropped.
                    for (int F = 0; F < nationMission[i].missions[j].stages[s].friendly.Length; F++)
                    {
                        nationMission[i].missions[j].stages[s].friendly[F] = new MISSIONSHIP();

                        nationMission[i].missions[j].stages[s].friendly[F].shipClass = o.nationMission[i].missions[j].stages[s].friendly[F].shipClass;
                        nationMission[i].missions[j].stages[s].friendly[F].useDefault = o.nationMission[i].missions[j].stages[s].friendly[F].useDefault;
                        nationMission[i].missions[j].stages[s].friendly[F].guns = o.nationMission[i].missions[j].stages[s].friendly[F].guns;
                        nationMission[i].missions[j].stages[s].friendly[F].rate = o.nationMission[i].missions[j].stages[s].friendly[F].rate;

                        // spwanPosUse is an int array and is assigned as it is, like the other int
                        // arrays.
                        nationMission[i].missions[j].stages[s].friendly[F].spwanPosUse = o.nationMission[i].missions[j].stages[s].friendly[F].spwanPosUse;

                        nationMission[i].missions[j].stages[s].friendly[F].aiLevel = o.nationMission[i].missions[j].stages[s].friendly[F].aiLevel;
                        nationMission[i].missions[j].stages[s].friendly[F].aiName = o.nationMission[i].missions[j].stages[s].friendly[F].aiName;
                        nationMission[i].missions[j].stages[s].friendly[F].aiShipName = o.nationMission[i].missions[j].stages[s].friendly[F].aiShipName;

                    }

                    // Enemy ships use the same null-to-empty rule and the same field list as the
                    // friendly ships above.
                    if (o.nationMission[i].missions[j].stages[s].enemy != null)
                    {
                        nationMission[i].missions[j].stages[s].enemy = new MISSIONSHIP[o.nationMission[i].missions[j].stages[s].enemy.Length];
                    }
                    else
                    {
                        nationMission[i].missions[j].stages[s].enemy = new MISSIONSHIP[0];
                    }
                    for (int E = 0; E < nationMission[i].missions[j].stages[s].enemy.Length; E++)
                    {
                        nationMission[i].missions[j].stages[s].enemy[E] = new MISSIONSHIP();

                        nationMission[i].missions[j].stages[s].enemy[E].shipClass = o.nationMission[i].missions[j].stages[s].enemy[E].shipClass;
                        nationMission[i].missions[j].stages[s].enemy[E].useDefault = o.nationMission[i].missions[j].stages[s].enemy[E].useDefault;
                        nationMission[i].missions[j].stages[s].enemy[E].guns = o.nationMission[i].missions[j].stages[s].enemy[E].guns;
                        nationMission[i].missions[j].stages[s].enemy[E].rate = o.nationMission[i].missions[j].stages[s].enemy[E].rate;

                        nationMission[i].missions[j].stages[s].enemy[E].spwanPosUse = o.nationMission[i].missions[j].stages[s].enemy[E].spwanPosUse;

                        nationMission[i].missions[j].stages[s].enemy[E].aiLevel = o.nationMission[i].missions[j].stages[s].enemy[E].aiLevel;
                        nationMission[i].missions[j].stages[s].enemy[E].aiName = o.nationMission[i].missions[j].stages[s].enemy[E].aiName;
                        nationMission[i].missions[j].stages[s].enemy[E].aiShipName = o.nationMission[i].missions[j].stages[s].enemy[E].aiShipName;

                    }

                    // helper is one ship, not an array. When the source has none, the field here
                    // stays null instead of receiving an empty instance, so code reading the XML
                    // side still has to check it.
                    if (o.nationMission[i].missions[j].stages[s].helper != null)
                    {
                        nationMission[i].missions[j].stages[s].helper = new MISSIONSHIP();

                        nationMission[i].missions[j].stages[s].helper.shipClass = o.nationMission[i].missions[j].stages[s].helper.shipClass;
                        nationMission[i].missions[j].stages[s].helper.useDefault = o.nationMission[i].missions[j].stages[s].helper.useDefault;
                        nationMission[i].missions[j].stages[s].helper.guns = o.nationMission[i].missions[j].stages[s].helper.guns;
                        nationMission[i].missions[j].stages[s].helper.rate = o.nationMission[i].missions[j].stages[s].helper.rate;

                        nationMission[i].missions[j].stages[s].helper.spwanPosUse = o.nationMission[i].missions[j].stages[s].helper.spwanPosUse;

                        nationMission[i].missions[j].stages[s].helper.aiLevel = o.nationMission[i].missions[j].stages[s].helper.aiLevel;
                        nationMission[i].missions[j].stages[s].helper.aiName = o.nationMission[i].missions[j].stages[s].helper.aiName;
                        nationMission[i].missions[j].stages[s].helper.aiShipName = o.nationMission[i].missions[j].stages[s].helper.aiShipName;
                    }
                    // The six spawn arrays are all sized from spwanPos. Unlike the ship and stage
                    // arrays, spwanPos is read without a null check, so every stage in o must
                    // carry a spwanPos array, even an empty one.
                    nationMission[i].missions[j].stages[s].spawnPosX = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];
                    nationMission[i].missions[j].stages[s].spawnPosY = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];
                    nationMission[i].missions[j].stages[s].spawnPosZ = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];

                    // Rotation is stored as the Euler angles Unity reports for the Transform.
                    // Unity returns them in its own normalized degrees, so an authored -90 may be
                    // stored as 270. Both values describe the same rotation.
                    nationMission[i].missions[j].stages[s].spawnPosEulerX = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];
                    nationMission[i].missions[j].stages[s].spawnPosEulerY = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];
                    nationMission[i].missions[j].stages[s].spawnPosEulerZ = new float[o.nationMission[i].missions[j].stages[s].spwanPos.Length];


                    // Example: a Transform at index 1, positioned at (10, 0, -5) with Euler angles
                    // (0, 90, 0), is stored as spawnPosX[1] = 10, spawnPosY[1] = 0, spawnPosZ[1] =
                    // -5 and spawnPosEulerY[1] = 90. spawnPosEulerX[1] and spawnPosEulerZ[1] are
                    // 0.
                    for (int k = 0; k < o.nationMission[i].missions[j].stages[s].spwanPos.Length; k++)
                    {
                        // If reading one spawn Transform throws, the catch logs the four loop
                        // indices and the loop goes on with the next slot. For example, "0 , 2 , 1
                        // , 3" means nation 0, mission 2, stage 1, slot 3. Slots not written keep
                        // the float default 0, so that point later comes back at the origin with
                        // no rotation.
                        try
                        {
                            nationMission[i].missions[j].stages[s].spawnPosX[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].position.x;
                            nationMission[i].missions[j].stages[s].spawnPosY[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].position.y;
                            nationMission[i].missions[j].stages[s].spawnPosZ[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].position.z;
                            nationMission[i].missions[j].stages[s].spawnPosEulerX[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].eulerAngles.x;
                            nationMission[i].missions[j].stages[s].spawnPosEulerY[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].eulerAngles.y;
                            nationMission[i].missions[j].stages[s].spawnPosEulerZ[k] = o.nationMission[i].missions[j].stages[s].spwanPos[k].eulerAngles.z;
                        }
                        catch
                        {
                            Debug.Log(i.ToString() + " , " + j.ToString() + " , " + s.ToString() + " , " + k.ToString());
                        }
                    }

                    // enemyPos is a single int, copied as it is.
                    nationMission[i].missions[j].stages[s].enemyPos = o.nationMission[i].missions[j].stages[s].enemyPos;

                    // These five fields are value types, so each stage copy holds its own values
                    // and is independent of the source for them.
                    nationMission[i].missions[j].stages[s].sunkAll = o.nationMission[i].missions[j].stages[s].sunkAll;
                    nationMission[i].missions[j].stages[s].requireSunk = o.nationMission[i].missions[j].stages[s].requireSunk;
                    nationMission[i].missions[j].stages[s].requireTime = o.nationMission[i].missions[j].stages[s].requireTime;
                    nationMission[i].missions[j].stages[s].requireHP = o.nationMission[i].missions[j].stages[s].requireHP;
                    nationMission[i].missions[j].stages[s].rate = o.nationMission[i].missions[j].stages[s].rate;

                }

            }

        }
        // Assigned as it is, the same as in UnloadFromXML.
        mapObjects = o.mapObjects;

        // Multiplayer matches use the same rule: null in the source gives an empty array here.
        if (o.multiPlayMatch != null)
        {
            multiPlayMatch = new MATCHDATA[o.multiPlayMatch.Length];
        }
        else
        {
            multiPlayMatch = new MATCHDATA[0];
        }
        for (int i = 0; i < multiPlayMatch.Length; i++)
        {
            // Each match copy starts from a fresh MATCHDATA, so its position arrays stay null
            // until the blocks below create them.
            multiPlayMatch[i] = new MATCHDATA();
            multiPlayMatch[i].name = o.multiPlayMatch[i].name;
            multiPlayMatch[i].bgmUse = o.multiPlayMatch[i].bgmUse;
            multiPlayMatch[i].attBGM = o.multiPlayMatch[i].attBGM;
            multiPlayMatch[i].condition = o.multiPlayMatch[i].condition;
            multiPlayMatch[i].battleArea = o.multiPlayMatch[i].battleArea;
            // bgmUse, attBGM, condition, battleArea and origin are int arrays in a match and are
            // assigned as they are.
            multiPlayMatch[i].origin = o.multiPlayMatch[i].origin;

            // A match keeps four separate Transform groups: spwanPosA, spwanPosB, subPosA and
            // subPosB. Each is flattened into its own six float arrays with the same pattern used
            // for a stage's spawn points. None of the four is null-checked or wrapped in a try
            // block, so a null group or a failing element read ends the constructor with an
            // exception.
            multiPlayMatch[i].spawnPosAX = new float[o.multiPlayMatch[i].spwanPosA.Length];
            multiPlayMatch[i].spawnPosAY = new float[o.multiPlayMatch[i].spwanPosA.Length];
            multiPlayMatch[i].spawnPosAZ = new float[o.multiPlayMatch[i].spwanPosA.Length];
            multiPlayMatch[i].spawnPosAEulerX = new float[o.multiPlayMatch[i].spwanPosA.Length];
            multiPlayMatch[i].spawnPosAEulerY = new float[o.multiPlayMatch[i].spwanPosA.Length];
            multiPlayMatch[i].spawnPosAEulerZ = new float[o.multiPlayMatch[i].spwanPosA.Length];
            for (int k = 0; k < o.multiPlayMatch[i].spwanPosA.Length; k++)
            {
                multiPlayMatch[i].spawnPosAX[k] = o.multiPlayMatch[i].spwanPosA[k].position.x;
                multiPlayMatch[i].spawnPosAY[k] = o.multiPlayMatch[i].spwanPosA[k].position.y;
                multiPlayMatch[i].spawnPosAZ[k] = o.multiPlayMatch[i].spwanPosA[k].position.z;
                multiPlayMatch[i].spawnPosAEulerX[k] = o.multiPlayMatch[i].spwanPosA[k].eulerAngles.x;
                multiPlayMatch[i].spawnPosAEulerY[k] = o.multiPlayMatch[i].spwanPosA[k].eulerAngles.y;
                multiPlayMatch[i].spawnPosAEulerZ[k] = o.multiPlayMatch[i].spwanPosA[k].eulerAngles.z;
            }

            // The B spawn group is sized from its own source array, so A and B may hold different
            // counts. The six arrays inside one group always share one length.
            multiPlayMatch[i].spawnPosBX = new float[o.multiPlayMatch[i].spwanPosB.Length];
            multiPlayMatch[i].spawnPosBY = new float[o.multiPlayMatch[i].spwanPosB.Length];
            multiPlayMatch[i].spawnPosBZ = new float[o.multiPlayMatch[i].spwanPosB.Length];
            multiPlayMatch[i].spawnPosBEulerX = new float[o.multiPlayMatch[i].spwanPosB.Length];
            multiPlayMatch[i].spawnPosBEulerY = new float[o.multiPlayMatch[i].spwanPosB.Length];
            multiPlayMatch[i].spawnPosBEulerZ = new float[o.multiPlayMatch[i].spwanPosB.Length];
            for (int k = 0; k < o.multiPlayMatch[i].spwanPosB.Length; k++)
            {
                multiPlayMatch[i].spawnPosBX[k] = o.multiPlayMatch[i].spwanPosB[k].position.x;
                multiPlayMatch[i].spawnPosBY[k] = o.multiPlayMatch[i].spwanPosB[k].position.y;
                multiPlayMatch[i].spawnPosBZ[k] = o.multiPlayMatch[i].spwanPosB[k].position.z;
                multiPlayMatch[i].spawnPosBEulerX[k] = o.multiPlayMatch[i].spwanPosB[k].eulerAngles.x;
                multiPlayMatch[i].spawnPosBEulerY[k] = o.multiPlayMatch[i].spwanPosB[k].eulerAngles.y;
                multiPlayMatch[i].spawnPosBEulerZ[k] = o.multiPlayMatch[i].spwanPosB[k].eulerAngles.z;
            }

            // Sub positions are kept under their own field names, so they never mix with the spawn
            // groups when read back.
            multiPlayMatch[i].subPosAX = new float[o.multiPlayMatch[i].subPosA.Length];
            multiPlayMatch[i].subPosAY = new float[o.multiPlayMatch[i].subPosA.Length];
            multiPlayMatch[i].subPosAZ = new float[o.multiPlayMatch[i].subPosA.Length];
            multiPlayMatch[i].subPosAEulerX = new float[o.multiPlayMatch[i].subPosA.Length];
            multiPlayMatch[i].subPosAEulerY = new float[o.multiPlayMatch[i].subPosA.Length];
            multiPlayMatch[i].subPosAEulerZ = new float[o.multiPlayMatch[i].subPosA.Length];
            for (int k = 0; k < o.multiPlayMatch[i].subPosA.Length; k++)
            {
                multiPlayMatch[i].subPosAX[k] = o.multiPlayMatch[i].subPosA[k].position.x;
                multiPlayMatch[i].subPosAY[k] = o.multiPlayMatch[i].subPosA[k].position.y;
                multiPlayMatch[i].subPosAZ[k] = o.multiPlayMatch[i].subPosA[k].position.z;
                multiPlayMatch[i].subPosAEulerX[k] = o.multiPlayMatch[i].subPosA[k].eulerAngles.x;
                multiPlayMatch[i].subPosAEulerY[k] = o.multiPlayMatch[i].subPosA[k].eulerAngles.y;
                multiPlayMatch[i].subPosAEulerZ[k] = o.multiPlayMatch[i].subPosA[k].eulerAngles.z;
            }

            multiPlayMatch[i].subPosBX = new float[o.multiPlayMatch[i].subPosB.Length];
            multiPlayMatch[i].subPosBY = new float[o.multiPlayMatch[i].subPosB.Length];
            multiPlayMatch[i].subPosBZ = new float[o.multiPlayMatch[i].subPosB.Length];
            multiPlayMatch[i].subPosBEulerX = new float[o.multiPlayMatch[i].subPosB.Length];
            multiPlayMatch[i].subPosBEulerY = new float[o.multiPlayMatch[i].subPosB.Length];
            multiPlayMatch[i].subPosBEulerZ = new float[o.multiPlayMatch[i].subPosB.Length];
            for (int k = 0; k < o.multiPlayMatch[i].subPosB.Length; k++)
            {
                multiPlayMatch[i].subPosBX[k] = o.multiPlayMatch[i].subPosB[k].position.x;
                multiPlayMatch[i].subPosBY[k] = o.multiPlayMatch[i].subPosB[k].position.y;
                multiPlayMatch[i].subPosBZ[k] = o.multiPlayMatch[i].subPosB[k].position.z;
                multiPlayMatch[i].subPosBEulerX[k] = o.multiPlayMatch[i].subPosB[k].eulerAngles.x;
                multiPlayMatch[i].subPosBEulerY[k] = o.multiPlayMatch[i].subPosB[k].eulerAngles.y;
                multiPlayMatch[i].subPosBEulerZ[k] = o.multiPlayMatch[i].subPosB[k].eulerAngles.z;
            }


            // A match keeps a single mapUse int; a mission keeps one mapUse per stage.
            multiPlayMatch[i].mapUse = o.multiPlayMatch[i].mapUse;

            // Capture points use the same null-to-empty rule as the other arrays.
            if(o.multiPlayMatch[i].capturePoint != null)
            {
                multiPlayMatch[i].capturePoint = new CAPTUREPOINTDATA[o.multiPlayMatch[i].capturePoint.Length];
            }
            else
            {
                multiPlayMatch[i].capturePoint = new CAPTUREPOINTDATA[0];
            }

            for (int k = 0; k < multiPlayMatch[i].capturePoint.Length; k++)
            {
                multiPlayMatch[i].capturePoint[k] = new CAPTUREPOINTDATA();

                multiPlayMatch[i].capturePoint[k].name = o.multiPlayMatch[i].capturePoint[k].name;
                multiPlayMatch[i].capturePoint[k].hasHQ = o.multiPlayMatch[i].capturePoint[k].hasHQ;
                multiPlayMatch[i].capturePoint[k].hp = o.multiPlayMatch[i].capturePoint[k].hp;
                multiPlayMatch[i].capturePoint[k].radius = o.multiPlayMatch[i].capturePoint[k].radius;
                multiPlayMatch[i].capturePoint[k].captureTime = o.multiPlayMatch[i].capturePoint[k].captureTime;
                // Only x and y of a capture point position are kept, as positionX and positionY. A
                // point at (3, 7) is written as positionX 3 and positionY 7, and UnloadFromXML
                // rebuilds it as a Vector2.
                multiPlayMatch[i].capturePoint[k].positionX = o.multiPlayMatch[i].capturePoint[k].position.x;
                multiPlayMatch[i].capturePoint[k].positionY = o.multiPlayMatch[i].capturePoint[k].position.y;

            }

        }

		// Harbour points use the same null-to-empty rule as the other arrays.
		if (o.harbourPoints != null)
		{
			harbourPoints = new HarbourPoint[o.harbourPoints.Length];
		}
		else
		{
			harbourPoints = new HarbourPoint[0];
		}


		for(int i=0; i < harbourPoints.Length; i++)
		{

			harbourPoints[i] = new HarbourPoint();
			harbourPoints[i].name = o.harbourPoints[i].name;
			harbourPoints[i].ID = o.harbourPoints[i].ID;
			// neighbouring, startTime and endTime are int arrays assigned as they are. ID and br
			// are plain ints.
			harbourPoints[i].neighbouring = o.harbourPoints[i].neighbouring;
			harbourPoints[i].startTime = o.harbourPoints[i].startTime;
			harbourPoints[i].endTime = o.harbourPoints[i].endTime;
			harbourPoints[i].br = o.harbourPoints[i].br;
		}
    }

    /// <summary>
    /// Rebuilds a runtime Wars_MissionData from this object's fields, whether XmlSerializer or the
    /// copying constructor filled them. Each call creates a new GameObject to carry the component,
    /// plus one empty GameObject per stored spawn and sub position. None of these objects is
    /// parented or destroyed here, so repeated calls add more objects to the scene.
    /// </summary>
    public Wars_MissionData UnloadFromXML()
    {
        // Wars_MissionData is a component, so it is attached to a new GameObject instead of being
        // constructed directly. That host object stays in the scene until something destroys it.
        Wars_MissionData missionData = new GameObject().AddComponent<Wars_MissionData>();
        // A field left null, for example when the file has no NationMissions element, becomes an
        // empty array. This is the same rule the constructor applies in the other direction.
        if (nationMission != null)
        {
            missionData.nationMission = new Wars_MissionData.NATIONMISSION[nationMission.Length];
        }
        else
        {
            missionData.nationMission = new Wars_MissionData.NATIONMISSION[0];
        }
        for (int i = 0; i < missionData.nationMission.Length; i++)
        {
            // Each entry is recreated as Wars_MissionData's nested type, mirroring the
            // constructor's mapping field for field. Whenever a field is added, both methods have
            // to change together.
            missionData.nationMission[i] = new Wars_MissionData.NATIONMISSION();

            missionData.nationMission[i].name = nationMission[i].name;

            if (nationMission[i].missions != null)
            {
                missionData.nationMission[i].missions = new Wars_MissionData.MISSIONDATA[nationMission[i].missions.Length];
            }
            else
            {
                missionData.nationMission[i].missions = new Wars_MissionData.MISSIONDATA[0];
            }
            for (int j = 0; j < missionData.nationMission[i].missions.Length; j++)
            {
                missionData.nationMission[i].missions[j] = new Wars_MissionData.MISSIONDATA();
                missionData.nationMission[i].missions[j].name = nationMission[i].missions[j].name;

                // The int arrays are again assigned as they are, so the rebuilt component refers
                // to the same arrays this object holds.
                missionData.nationMission[i].missions[j].nationAllow = nationMission[i].missions[j].nationAllow;

                missionData.nationMission[i].missions[j].missionName = nationMission[i].missions[j].missionName;
                missionData.nationMission[i].missions[j].discription = nationMission[i].missions[j].discription;
                missionData.nationMission[i].missions[j].maxTonAllow = nationMission[i].missions[j].maxTonAllow;
                missionData.nationMission[i].missions[j].missionTime = nationMission[i].missions[j].missionTime;
                missionData.nationMission[i].missions[j].mapTexturePath = nationMission[i].missions[j].mapTexturePath;

                // A mission whose XML had no MissionStages element arrives with a null stages
                // field and gets an empty stage array here.
                if (nationMission[i].missions[j].stages != null)
                {
                    missionData.nationMission[i].missions[j].stages = new Wars_MissionData.MISSIONSTAGE[nationMission[i].missions[j].stages.Length];
                }
                else
                {
                    missionData.nationMission[i].missions[j].stages = new Wars_MissionData.MISSIONSTAGE[0];
                }

                for (int s = 0; s < missionData.nationMission[i].missions[j].stages.Length; s++)
                {
                    missionData.nationMission[i].missions[j].stages[s] = new Wars_MissionData.MISSIONSTAGE();

                    missionData.nationMission[i].missions[j].stages[s].mapUse = nationMission[i].missions[j].stages[s].mapUse;
                    missionData.nationMission[i].missions[j].stages[s].bgmUse = nationMission[i].missions[j].stages[s].bgmUse;
                    missionData.nationMission[i].missions[j].stages[s].attBGM = nationMission[i].missions[j].stages[s].attBGM;

                    missionData.nationMission[i].missions[j].stages[s].battleArea = nationMission[i].missions[j].stages[s].battleArea;

                    missionData.nationMission[i].missions[j].stages[s].origin = nationMission[i].missions[j].stages[s].origin;
                    missionData.nationMission[i].missions[j].stages[s].condition = nationMission[i].missions[j].stages[s].condition;
                    missionData.nationMission[i].missions[j].stages[s].nextStage = nationMission[i].missions[j].stages[s].nextStage;

                    // Friendly and enemy ship lists follow the same null-to-empty rule. Their
                    // element names in the file are FriendlyShips and EnemyShips, set by the
                    // attributes on MISSIONSTAGE.
                    if (nationMission[i].missions[j].stages[s].friendly != null)
                    {
                        missionData.nationMission[i].missions[j].stages[s].friendly = new Wars_MissionData.MISSIONSHIP[nationMission[i].missions[j].stages[s].friendly.Length];
                    }
                    else
                    {
                        missionData.nationMission[i].missions[j].stages[s].friendly = new Wars_MissionData.MISSIONSHIP[0];
                    }
                    for (int F = 0; F < missionData.nationMission[i].missions[j].stages[s].friendly.Length; F++)
                    {
                        missionData.nationMission[i].missions[j].stages[s].friendly[F] = new Wars_MissionData.MISSIONSHIP();

                        missionData.nationMission[i].missions[j].stages[s].friendly[F].shipClass = nationMission[i].missions[j].stages[s].friendly[F].shipClass;
                        missionData.nationMission[i].missions[j].stages[s].friendly[F].useDefault = nationMission[i].missions[j].stages[s].friendly[F].useDefault;
                        missionData.nationMission[i].missions[j].stages[s].friendly[F].guns = nationMission[i].missions[j].stages[s].friendly[F].guns;
                        missionData.nationMission[i].missions[j].stages[s].friendly[F].rate = nationMission[i].missions[j].stages[s].friendly[F].rate;

                        missionData.nationMission[i].missions[j].stages[s].friendly[F].spwanPosUse = nationMission[i].missions[j].stages[s].friendly[F].spwanPosUse;

                        missionData.nationMission[i].missions[j].stages[s].friendly[F].aiLevel = nationMission[i].missions[j].stages[s].friendly[F].aiLevel;
                        missionData.nationMission[i].missions[j].stages[s].friendly[F].aiName = nationMission[i].missions[j].stages[s].friendly[F].aiName;
                        missionData.nationMission[i].missions[j].stages[s].friendly[F].aiShipName = nationMission[i].missions[j].stages[s].friendly[F].aiShipName;
                    }

                    if (nationMission[i].missions[j].stages[s].enemy != null)
                    {
                        missionData.nationMission[i].missions[j].stages[s].enemy = new Wars_MissionData.MISSIONSHIP[nationMission[i].missions[j].stages[s].enemy.Length];
                    }
                    else
                    {
                        missionData.nationMission[i].missions[j].stages[s].enemy = new Wars_MissionData.MISSIONSHIP[0];
                    }
                    for (int E = 0; E < missionData.nationMission[i].missions[j].stages[s].enemy.Length; E++)
                    {
                        missionData.nationMission[i].missions[j].stages[s].enemy[E] = new Wars_MissionData.MISSIONSHIP();

                        missionData.nationMission[i].missions[j].stages[s].enemy[E].shipClass = nationMission[i].missions[j].stages[s].enemy[E].shipClass;
                        missionData.nationMission[i].missions[j].stages[s].enemy[E].useDefault = nationMission[i].missions[j].stages[s].enemy[E].useDefault;
                        missionData.nationMission[i].missions[j].stages[s].enemy[E].guns = nationMission[i].missions[j].stages[s].enemy[E].guns;
                        missionData.nationMission[i].missions[j].stages[s].enemy[E].rate = nationMission[i].missions[j].stages[s].enemy[E].rate;

                        missionData.nationMission[i].missions[j].stages[s].enemy[E].spwanPosUse = nationMission[i].missions[j].stages[s].enemy[E].spwanPosUse;

                        missionData.nationMission[i].missions[j].stages[s].enemy[E].aiLevel = nationMission[i].missions[j].stages[s].enemy[E].aiLevel;
                        missionData.nationMission[i].missions[j].stages[s].enemy[E].aiName = nationMission[i].missions[j].stages[s].enemy[E].aiName;
                        missionData.nationMission[i].missions[j].stages[s].enemy[E].aiShipName = nationMission[i].missions[j].stages[s].enemy[E].aiShipName;
                    }

                    // A missing helper stays null on the runtime side as well, so code using the
                    // component must allow a stage without one.
                    if (nationMission[i].missions[j].stages[s].helper != null)
                    {
                        missionData.nationMission[i].missions[j].stages[s].helper = new Wars_MissionData.MISSIONSHIP();

                        missionData.nationMission[i].missions[j].stages[s].helper.shipClass = nationMission[i].missions[j].stages[s].helper.shipClass;
                        missionData.nationMission[i].missions[j].stages[s].helper.useDefault = nationMission[i].missions[j].stages[s].helper.useDefault;
                        missionData.nationMission[i].missions[j].stages[s].helper.guns = nationMission[i].missions[j].stages[s].helper.guns;
                        missionData.nationMission[i].missions[j].stages[s].helper.rate = nationMission[i].missions[j].stages[s].helper.rate;

                        missionData.nationMission[i].missions[j].stages[s].helper.spwanPosUse = nationMission[i].missions[j].stages[s].helper.spwanPosUse;

                        missionData.nationMission[i].missions[j].stages[s].helper.aiLevel = nationMission[i].missions[j].stages[s].helper.aiLevel;
                        missionData.nationMission[i].missions[j].stages[s].helper.aiName = nationMission[i].missions[j].stages[s].helper.aiName;
                        missionData.nationMission[i].missions[j].stages[s].helper.aiShipName = nationMission[i].missions[j].stages[s].helper.aiShipName;
                    }
                    // The spawn count comes from spawnPosX alone, and the other five arrays are
                    // read at the same index k. Every stage must therefore have spawnPosX, and the
                    // other five must be at least as long. A stage whose XML lacks spawnPosX
                    // leaves it null, and this step throws.
                    missionData.nationMission[i].missions[j].stages[s].spwanPos = new Transform[nationMission[i].missions[j].stages[s].spawnPosX.Length];
                    for (int k = 0; k < missionData.nationMission[i].missions[j].stages[s].spwanPos.Length; k++)
                    {
                        // Position and rotation are first assembled in local Vector3 values
                        // because Transform.position and Transform.eulerAngles return copies.
                        // Setting their x, y or z directly on the Transform does not compile.
                        Vector3 position = Vector3.zero;
                        Vector3 eulerAngles = Vector3.zero;

                        position.x = nationMission[i].missions[j].stages[s].spawnPosX[k];
                        position.y = nationMission[i].missions[j].stages[s].spawnPosY[k];
                        position.z = nationMission[i].missions[j].stages[s].spawnPosZ[k];

                        eulerAngles.x = nationMission[i].missions[j].stages[s].spawnPosEulerX[k];
                        eulerAngles.y = nationMission[i].missions[j].stages[s].spawnPosEulerY[k];
                        eulerAngles.z = nationMission[i].missions[j].stages[s].spawnPosEulerZ[k];

                        // Each point gets its own new root GameObject, so the world-space position
                        // and eulerAngles set here equal its local values. For example,
                        // spawnPosX[0] = 10, spawnPosY[0] = 0, spawnPosZ[0] = -5 and
                        // spawnPosEulerY[0] = 90 give an object at (10, 0, -5) turned 90 degrees
                        // about Y.
                        missionData.nationMission[i].missions[j].stages[s].spwanPos[k] = new GameObject().transform;
                        missionData.nationMission[i].missions[j].stages[s].spwanPos[k].position = position;
                        missionData.nationMission[i].missions[j].stages[s].spwanPos[k].eulerAngles = eulerAngles;
                    }

                    // enemyPos and the value fields below are copied directly and need no
                    // rebuilding.
                    missionData.nationMission[i].missions[j].stages[s].enemyPos = nationMission[i].missions[j].stages[s].enemyPos;

                    missionData.nationMission[i].missions[j].stages[s].sunkAll = nationMission[i].missions[j].stages[s].sunkAll;
                    missionData.nationMission[i].missions[j].stages[s].requireSunk = nationMission[i].missions[j].stages[s].requireSunk;
                    missionData.nationMission[i].missions[j].stages[s].requireTime = nationMission[i].missions[j].stages[s].requireTime;
                    missionData.nationMission[i].missions[j].stages[s].requireHP = nationMission[i].missions[j].stages[s].requireHP;
                    missionData.nationMission[i].missions[j].stages[s].rate = nationMission[i].missions[j].stages[s].rate;

                }

            }

        }
        // Assigned as it is, the same as in the constructor.
        missionData.mapObjects = mapObjects;




        // A null multiPlayMatch, for example from a file without a multiPlayMatches element,
        // becomes an empty array.
        if (multiPlayMatch != null)
        {
            missionData.multiPlayMatch = new Wars_MissionData.MATCHDATA[multiPlayMatch.Length];
        }
        else
        {
            missionData.multiPlayMatch = new Wars_MissionData.MATCHDATA[0];
        }
        for (int i = 0; i < missionData.multiPlayMatch.Length; i++)
        {
            missionData.multiPlayMatch[i] = new Wars_MissionData.MATCHDATA();
            missionData.multiPlayMatch[i].name = multiPlayMatch[i].name;
            missionData.multiPlayMatch[i].bgmUse = multiPlayMatch[i].bgmUse;
            missionData.multiPlayMatch[i].attBGM = multiPlayMatch[i].attBGM;
            missionData.multiPlayMatch[i].condition = multiPlayMatch[i].condition;
            missionData.multiPlayMatch[i].battleArea = multiPlayMatch[i].battleArea;
            missionData.multiPlayMatch[i].origin = multiPlayMatch[i].origin;

            // The same rebuild as a stage's spawn points, done four times: for spwanPosA,
            // spwanPosB, subPosA and subPosB. Each group is sized by its X array, so each X array
            // must be present and its five partners at least as long.
            missionData.multiPlayMatch[i].spwanPosA = new Transform[multiPlayMatch[i].spawnPosAX.Length];
            for (int k = 0; k < missionData.multiPlayMatch[i].spwanPosA.Length; k++)
            {
                Vector3 position = Vector3.zero;
                Vector3 eulerAngles = Vector3.zero;

                position.x = multiPlayMatch[i].spawnPosAX[k];
                position.y = multiPlayMatch[i].spawnPosAY[k];
                position.z = multiPlayMatch[i].spawnPosAZ[k];

                eulerAngles.x = multiPlayMatch[i].spawnPosAEulerX[k];
                eulerAngles.y = multiPlayMatch[i].spawnPosAEulerY[k];
                eulerAngles.z = multiPlayMatch[i].spawnPosAEulerZ[k];

                missionData.multiPlayMatch[i].spwanPosA[k] = new GameObject().transform;
                missionData.multiPlayMatch[i].spwanPosA[k].position = position;
                missionData.multiPlayMatch[i].spwanPosA[k].eulerAngles = eulerAngles;
            }

            // The B group creates its own set of root GameObjects, independent of the A group
            // above.
            missionData.multiPlayMatch[i].spwanPosB = new Transform[multiPlayMatch[i].spawnPosBX.Length];
            for (int k = 0; k < missionData.multiPlayMatch[i].spwanPosB.Length; k++)
            {
                Vector3 position = Vector3.zero;
                Vector3 eulerAngles = Vector3.zero;

                position.x = multiPlayMatch[i].spawnPosBX[k];
                position.y = multiPlayMatch[i].spawnPosBY[k];
                position.z = multiPlayMatch[i].spawnPosBZ[k];

                eulerAngles.x = multiPlayMatch[i].spawnPosBEulerX[k];
                eulerAngles.y = multiPlayMatch[i].spawnPosBEulerY[k];
                eulerAngles.z = multiPlayMatch[i].spawnPosBEulerZ[k];

                missionData.multiPlayMatch[i].spwanPosB[k] = new GameObject().transform;
                missionData.multiPlayMatch[i].spwanPosB[k].position = position;
                missionData.multiPlayMatch[i].spwanPosB[k].eulerAngles = eulerAngles;
            }

            // Sub positions are rebuilt into their own Transforms, separate from the spawn groups,
            // with one new GameObject per entry.
            missionData.multiPlayMatch[i].subPosA = new Transform[multiPlayMatch[i].subPosAX.Length];
            for (int k = 0; k < missionData.multiPlayMatch[i].subPosA.Length; k++)
            {
                Vector3 position = Vector3.zero;
                Vector3 eulerAngles = Vector3.zero;

                position.x = multiPlayMatch[i].subPosAX[k];
                position.y = multiPlayMatch[i].subPosAY[k];
                position.z = multiPlayMatch[i].subPosAZ[k];

                eulerAngles.x = multiPlayMatch[i].subPosAEulerX[k];
                eulerAngles.y = multiPlayMatch[i].subPosAEulerY[k];
                eulerAngles.z = multiPlayMatch[i].subPosAEulerZ[k];

                missionData.multiPlayMatch[i].subPosA[k] = new GameObject().transform;
                missionData.multiPlayMatch[i].subPosA[k].position = position;
                missionData.multiPlayMatch[i].subPosA[k].eulerAngles = eulerAngles;
            }

            missionData.multiPlayMatch[i].subPosB = new Transform[multiPlayMatch[i].subPosBX.Length];
            for (int k = 0; k < missionData.multiPlayMatch[i].subPosB.Length; k++)
            {
                Vector3 position = Vector3.zero;
                Vector3 eulerAngles = Vector3.zero;

                position.x = multiPlayMatch[i].subPosBX[k];
                position.y = multiPlayMatch[i].subPosBY[k];
                position.z = multiPlayMatch[i].subPosBZ[k];

                eulerAngles.x = multiPlayMatch[i].subPosBEulerX[k];
                eulerAngles.y = multiPlayMatch[i].subPosBEulerY[k];
                eulerAngles.z = multiPlayMatch[i].subPosBEulerZ[k];

                missionData.multiPlayMatch[i].subPosB[k] = new GameObject().transform;
                missionData.multiPlayMatch[i].subPosB[k].position = position;
                missionData.multiPlayMatch[i].subPosB[k].eulerAngles = eulerAngles;
            }

            missionData.multiPlayMatch[i].mapUse = multiPlayMatch[i].mapUse;

            // Capture points follow the null-to-empty rule, so a match without capture points gets
            // a zero-length array.
            if(multiPlayMatch[i].capturePoint != null)
            {
                missionData.multiPlayMatch[i].capturePoint = new Wars_MissionData.CAPTUREPOINTDATA[multiPlayMatch[i].capturePoint.Length];
            }
            else
            {
                missionData.multiPlayMatch[i].capturePoint = new Wars_MissionData.CAPTUREPOINTDATA[0];
            }

            for(int k = 0; k < missionData.multiPlayMatch[i].capturePoint.Length; k++)
            {
                missionData.multiPlayMatch[i].capturePoint[k] = new Wars_MissionData.CAPTUREPOINTDATA();

                missionData.multiPlayMatch[i].capturePoint[k].name = multiPlayMatch[i].capturePoint[k].name;
                missionData.multiPlayMatch[i].capturePoint[k].hasHQ = multiPlayMatch[i].capturePoint[k].hasHQ;
                missionData.multiPlayMatch[i].capturePoint[k].hp = multiPlayMatch[i].capturePoint[k].hp;
                missionData.multiPlayMatch[i].capturePoint[k].radius = multiPlayMatch[i].capturePoint[k].radius;
                missionData.multiPlayMatch[i].capturePoint[k].captureTime = multiPlayMatch[i].capturePoint[k].captureTime;

                // Setting position.x directly works here because position is reached as a field
                // through an array element, not as a property as with Transform above. positionX 3
                // and positionY 7 give position (3, 7).
                missionData.multiPlayMatch[i].capturePoint[k].position = new Vector2();
                missionData.multiPlayMatch[i].capturePoint[k].position.x = multiPlayMatch[i].capturePoint[k].positionX;
                missionData.multiPlayMatch[i].capturePoint[k].position.y = multiPlayMatch[i].capturePoint[k].positionY;
            }

        }
		// Harbour points follow the same null-to-empty rule as the other arrays.
		if (harbourPoints != null)
		{
			missionData.harbourPoints = new Wars_MissionData.HarbourPoint[harbourPoints.Length];
		}
		else
		{
			missionData.harbourPoints = new Wars_MissionData.HarbourPoint[0];
		}


		for(int i=0; i < missionData.harbourPoints.Length; i++)
		{
			
			missionData.harbourPoints[i] = new Wars_MissionData.HarbourPoint();
			missionData.harbourPoints[i].name = harbourPoints[i].name;
			missionData.harbourPoints[i].ID = harbourPoints[i].ID;
			missionData.harbourPoints[i].neighbouring = harbourPoints[i].neighbouring;
			missionData.harbourPoints[i].startTime = harbourPoints[i].startTime;
			missionData.harbourPoints[i].endTime = harbourPoints[i].endTime;
			missionData.harbourPoints[i].br = harbourPoints[i].br;
		}
        // The returned component and all the GameObjects created for it are already in the scene.
        // Its arrays are filled, with empty arrays where this object had nulls, but a stage's
        // helper stays null when absent.
        return missionData;

    }

    /// <summary>
    /// One nation's group of missions. name is written as a child element, and the missions sit
    /// under Missions with one Mission element each.
    /// </summary>
    [System.Serializable]
    public class NATIONMISSION
    {
        public string name;

        [XmlArray("Missions"), XmlArrayItem("Mission")]
        public MISSIONDATA[] missions;
    }

    /// <summary>
    /// A single mission. Apart from stages, every field is a value, a string or an int array copied
    /// across unchanged in both directions.
    /// </summary>
    [System.Serializable]
    public class MISSIONDATA
    {
        public string name;
        public int[] nationAllow;

        public int missionName;
        public int discription;
        public int maxTonAllow;
        public int missionTime;
        public string mapTexturePath;
        [XmlArray("MissionStages"), XmlArrayItem("MissionStage")]
        public MISSIONSTAGE[] stages;
    }

    /// <summary>
    /// The flattened form of a multiplayer match. For any index k, the six arrays of one group
    /// together describe one Transform, so the six arrays of a group must always have the same
    /// length.
    /// </summary>
    [System.Serializable]
    public class MATCHDATA
    {
        public string name;
        public int[] bgmUse;
        public int[] attBGM;

        public int[] condition;

        public int[] battleArea;

        public int[] origin;

        /// <summary>
        /// Position and Euler angles of the A spawn group; entry k of all six forms the k-th spawn
        /// point.
        /// </summary>
        public float[] spawnPosAX;
        public float[] spawnPosAY;
        public float[] spawnPosAZ;
        public float[] spawnPosAEulerX;
        public float[] spawnPosAEulerY;
        public float[] spawnPosAEulerZ;

        public float[] spawnPosBX;
        public float[] spawnPosBY;
        public float[] spawnPosBZ;
        public float[] spawnPosBEulerX;
        public float[] spawnPosBEulerY;
        public float[] spawnPosBEulerZ;

        /// <summary>
        /// The sub position groups use the same six-array layout as the spawn groups above.
        /// </summary>
        public float[] subPosAX;
        public float[] subPosAY;
        public float[] subPosAZ;
        public float[] subPosAEulerX;
        public float[] subPosAEulerY;
        public float[] subPosAEulerZ;

        public float[] subPosBX;
        public float[] subPosBY;
        public float[] subPosBZ;
        public float[] subPosBEulerX;
        public float[] subPosBEulerY;
        public float[] subPosBEulerZ;

        public int mapUse;

        [XmlArray("CapturePoints"), XmlArrayItem("CapturePoint")]
        public CAPTUREPOINTDATA[] capturePoint;
    }

    /// <summary>
    /// The flattened form of one mission stage. Its Transforms are stored as the six spawnPos
    /// arrays, and its ship lists keep their own wrapper element names.
    /// </summary>
    [System.Serializable]
    public class MISSIONSTAGE
    {
        public int mapUse;
        public int bgmUse;
        public int attBGM;

        public int[] battleArea;

        public int[] origin;
        public int[] condition;
        public int[] nextStage;

        /// <summary>
        /// Friendly items are named FriendShip, not FriendlyShip, and enemy items are named
        /// EnemyShip. Files have to use exactly these names.
        /// </summary>
        [XmlArray("FriendlyShips"), XmlArrayItem("FriendShip")]
        public MISSIONSHIP[] friendly;
        [XmlArray("EnemyShips"), XmlArrayItem("EnemyShip")]
        public MISSIONSHIP[] enemy;
        /// <summary>
        /// helper has no attribute, so it is written as a single helper element holding one ship's
        /// fields.
        /// </summary>
        public MISSIONSHIP helper;
        /// <summary>
        /// These six arrays hold the stage's spawn Transforms; entry k of each belongs to the same
        /// point.
        /// </summary>
        public float[] spawnPosX;
        public float[] spawnPosY;
        public float[] spawnPosZ;
        public float[] spawnPosEulerX;
        public float[] spawnPosEulerY;
        public float[] spawnPosEulerZ;
        public int enemyPos;
        public bool sunkAll;
        public int requireSunk;
        public int requireHP;
        public int requireTime;
        public int rate;
    }

    /// <summary>
    /// Used for friendly ships, enemy ships and the helper alike. Here rate is a float, while a
    /// stage's rate is an int.
    /// </summary>
    [System.Serializable]
    public class MISSIONSHIP
    {
        public int[] shipClass;
        public bool useDefault;
        public int[] guns;
        public float rate;
        public int[] spwanPosUse;

        public int aiLevel;
        public int aiName;
        public int aiShipName;
    }

    /// <summary>
    /// The runtime capture point holds a Vector2 position; this type keeps its two components as
    /// the separate floats positionX and positionY.
    /// </summary>
    [System.Serializable]
    public class CAPTUREPOINTDATA
    {
        public string name;
        public bool hasHQ;
        public int hp;
        public int radius;
        public int captureTime;
        public float positionX;
        public float positionY;
    }

	/// <summary>
	/// Copied unchanged in both directions. ID and br are plain ints, and neighbouring, startTime
	/// and endTime are int arrays passed across as they are.
	/// </summary>
	[System.Serializable]
	public class HarbourPoint
	{
		public string name;
		public int ID;
		public int[] neighbouring;
		public int[] startTime;
		public int[] endTime;
		public int br;
	}
}
