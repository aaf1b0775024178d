/*
 * Converts mission data in both directions between the Wars_MissionData component, which holds
 * Unity Transforms and Colors, and a tree of plain public classes that XmlSerializer can write and
 * read. The converting constructor walks the component's nation, mission, stage and ship
 * hierarchy, the stage conditions and the match list, copying each value and flattening every
 * spawn Transform into six parallel float arrays and every Color into four floats. The two
 * UnloadFromXML overloads walk the same hierarchy in reverse and rebuild the Colors; the
 * parameterless overload also rebuilds spawn Transforms on new GameObjects. At the nation,
 * mission, stage, ship-list, conditions and match levels, a null array becomes a zero-length
 * array, so later loops can read Length without checking. The spawn arrays are read without such
 * checks and must be non-null.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


/// <summary>
/// Root object handed to XmlSerializer. To save, build it from a component with the converting
/// constructor and serialize it. To load, deserialize it and call UnloadFromXML. Field names and
/// the XmlArray and XmlArrayItem strings set the element names in the file, so renaming any of them
/// changes the format, and files using the old names leave the matching fields unset when read.
/// </summary>
public class Wars_XMLMissionDataFull
{
	/// <summary>
	/// Written as a NationMissions wrapper element with one NationMission child per entry. Entry
	/// order is kept in both directions, so index n here always maps to index n in the component's
	/// nationMission array.
	/// </summary>
	[XmlArray("NationMissions")] [XmlArrayItem("NationMission")] public NATIONMISSION[] nationMission;
	/// <summary>
	/// Stored separately from the stages. Each entry keeps its Color values as four separate
	/// floats, because the plain classes in this file hold no Unity types.
	/// </summary>
	[XmlArray("conditions")] [XmlArrayItem("condition")] public STAGECONDITIONS[] conditions;
	
	/// <summary>
	/// Carries no attributes, so XmlSerializer uses its default names: a mapObjects element with
	/// one string child per entry. Both conversion directions assign this array by reference, so
	/// this object and the component share the same array instance.
	/// </summary>
	public string[] mapObjects;

	/// <summary>
	/// Each entry is written as a Maches element inside a multiPlayMatches wrapper. Renaming either
	/// string changes the file format.
	/// </summary>
	[XmlArray("multiPlayMatches")] [XmlArrayItem("Maches")] public MATCHDATA[] multiPlayMatch;


	/// <summary>
	/// Public parameterless constructor that XmlSerializer calls when it creates the root during
	/// deserialization. It leaves every field null, and any wrapper element missing from the file
	/// leaves its field null too. This is why both UnloadFromXML overloads check each top-level
	/// array before sizing their output.
	/// </summary>
	public Wars_XMLMissionDataFull(){}
	
	/// <summary>
	/// Takes a snapshot of o for saving. Object arrays are rebuilt element by element with new
	/// instances. The int arrays (nationAllow, battleArea, origin, condition, nextStage, shipClass,
	/// guns, spwanPosUse, bgmUse, attBGM) and mapObjects are assigned by reference, so they stay
	/// shared with o. Throws NullReferenceException if o is null, or if any stage's spwanPos or any
	/// match's spwanPosA or spwanPosB is null, because those three are read without checks.
	/// </summary>
	public Wars_XMLMissionDataFull(Wars_MissionData o):this(){
		// A null source array yields a zero-length array rather than null. The loop below then
		// runs zero times, and the serializer writes an empty NationMissions element instead of
		// leaving it out.
		if (o.nationMission!=null) {
			nationMission = new NATIONMISSION[o.nationMission.Length];
		} else {
			nationMission = new NATIONMISSION[0];
		}
		// The bound is the length of the new array, which equals the source length whenever the
		// source was non-null. So indexing o.nationMission inside this loop never runs past its
		// end.
		for (int nationmis=0; nationmis<nationMission.Length; nationmis++) {
			nationMission[nationmis] = new NATIONMISSION();
			nationMission[nationmis].name = o.nationMission[nationmis].name;
			
			// Same null-to-empty rule one level down. A nation with a null missions array gets
			// zero missions, not a null field.
			if (o.nationMission[nationmis].missions!=null) {
				nationMission[nationmis].missions = new MISSIONDATA[o.nationMission[nationmis].missions.Length];
			} else {
				nationMission[nationmis].missions = new MISSIONDATA[0];
			}
			for (int mission=0; mission<nationMission[nationmis].missions.Length; mission++) {
				nationMission[nationmis].missions[mission] = new MISSIONDATA();
				// Strings and ints copy directly. nationAllow on the next line is an int array and
				// is shared with the source mission, not cloned.
				nationMission[nationmis].missions[mission].name = o.nationMission[nationmis].missions[mission].name;
				nationMission[nationmis].missions[mission].nationAllow = o.nationMission[nationmis].missions[mission].nationAllow;
				nationMission[nationmis].missions[mission].missionName = o.nationMission[nationmis].missions[mission].missionName;
				nationMission[nationmis].missions[mission].discription = o.nationMission[nationmis].missions[mission].discription;
				nationMission[nationmis].missions[mission].maxTonAllow = o.nationMission[nationmis].missions[mission].maxTonAllow;
				nationMission[nationmis].missions[mission].missionTime = o.nationMission[nationmis].missions[mission].missionTime;
				nationMission[nationmis].missions[mission].mapTexturePath = o.nationMission[nationmis].missions[mission].mapTexturePath;
		
				// Stages follow the same pattern. With two missions holding three and zero stages,
				// the first gets a three-element array and the second an empty one, even if its
				// source stages were null.
				if (o.nationMission[nationmis].missions[mission].stages!=null) {
					nationMission[nationmis].missions[mission].stages = new MISSIONSTAGE[o.nationMission[nationmis].missions[mission].stages.Length];
				} else {
					nationMission[nationmis].missions[mission].stages = new MISSIONSTAGE[0];
				}

				// Each stage is copied in a fixed sequence: scalar settings, friendly ships, enemy
				// ships, the optional helper, the spawn points, then the remaining scalars from
				// enemyPos to rate.
				for (int stage=0; stage<nationMission[nationmis].missions[mission].stages.Length; stage++) {
					nationMission[nationmis].missions[mission].stages[stage] = new MISSIONSTAGE();
					nationMission[nationmis].missions[mission].stages[stage].name = o.nationMission[nationmis].missions[mission].stages[stage].name;
					nationMission[nationmis].missions[mission].stages[stage].mapUse = o.nationMission[nationmis].missions[mission].stages[stage].mapUse;
					nationMission[nationmis].missions[mission].stages[stage].bgmUse = o.nationMission[nationmis].missions[mission].stages[stage].bgmUse;
					nationMission[nationmis].missions[mission].stages[stage].attBGM = o.nationMission[nationmis].missions[mission].stages[stage].attBGM;
					// battleArea, origin, condition and nextStage are int arrays. They are
					// assigned by reference, so later edits to these arrays on the component also
					// show up in this snapshot.
					nationMission[nationmis].missions[mission].stages[stage].battleArea = o.nationMission[nationmis].missions[mission].stages[stage].battleArea;
					nationMission[nationmis].missions[mission].stages[stage].origin = o.nationMission[nationmis].missions[mission].stages[stage].origin;
					nationMission[nationmis].missions[mission].stages[stage].condition = o.nationMission[nationmis].missions[mission].stages[stage].condition;
					nationMission[nationmis].missions[mission].stages[stage].nextStage = o.nationMission[nationmis].missions[mission].stages[stage].nextStage;
		
		
		
					// A null friendly list becomes empty, so the file always gets a FriendlyShips
					// element for every stage, even one with no ships.
					if (o.nationMission[nationmis].missions[mission].stages[stage].friendly!=null) {
						nationMission[nationmis].missions[mission].stages[stage].friendly = new MISSIONSHIP[o.nationMission[nationmis].missions[mission].stages[stage].friendly.Length];
					} else {
						nationMission[nationmis].missions[mission].stages[stage].friendly = new MISSIONSHIP[0];
					}
		
					// Each ship is a new MISSIONSHIP. Its shipClass, guns and spwanPosUse int
					// arrays are shared with the source ship; useDefault, rate and the three ai
					// fields are value copies.
					for (int ship=0; ship<nationMission[nationmis].missions[mission].stages[stage].friendly.Length; ship++) {
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship] = new MISSIONSHIP();
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName;
						nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName = o.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName;
					}
		
					// Same rules as the friendly list. Only the element names differ in the file:
					// EnemyShips and EnemyShip here, FriendlyShips and FriendShip there.
					if (o.nationMission[nationmis].missions[mission].stages[stage].enemy!=null) {
						nationMission[nationmis].missions[mission].stages[stage].enemy = new MISSIONSHIP[o.nationMission[nationmis].missions[mission].stages[stage].enemy.Length];
					} else {
						nationMission[nationmis].missions[mission].stages[stage].enemy = new MISSIONSHIP[0];
					}
		
					for (int ship=0; ship<nationMission[nationmis].missions[mission].stages[stage].enemy.Length; ship++) {
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship] = new MISSIONSHIP();
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName;
						nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName = o.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName;
					}
		
					// helper is a single optional ship, not an array, so there is no empty
					// fallback. When the source has none, the field keeps its default null,
					// XmlSerializer leaves the helper element out, and a later load also leaves
					// the component's helper null.
					if (o.nationMission[nationmis].missions[mission].stages[stage].helper!=null) {
						nationMission[nationmis].missions[mission].stages[stage].helper = new MISSIONSHIP();
						nationMission[nationmis].missions[mission].stages[stage].helper.shipClass = o.nationMission[nationmis].missions[mission].stages[stage].helper.shipClass;
						nationMission[nationmis].missions[mission].stages[stage].helper.useDefault = o.nationMission[nationmis].missions[mission].stages[stage].helper.useDefault;
						nationMission[nationmis].missions[mission].stages[stage].helper.guns = o.nationMission[nationmis].missions[mission].stages[stage].helper.guns;
						nationMission[nationmis].missions[mission].stages[stage].helper.rate = o.nationMission[nationmis].missions[mission].stages[stage].helper.rate;
						nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse = o.nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse;
						nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel = o.nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel;
						nationMission[nationmis].missions[mission].stages[stage].helper.aiName = o.nationMission[nationmis].missions[mission].stages[stage].helper.aiName;
						nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName = o.nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName;
					}

					// Flattens the spawn Transforms into six parallel arrays, all sized to
					// spwanPos.Length, so index i in each array describes the same spawn point.
					// spwanPos is read without the null check given to the object arrays above.
					nationMission[nationmis].missions[mission].stages[stage].spawnPosX = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
					nationMission[nationmis].missions[mission].stages[stage].spawnPosY = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
					nationMission[nationmis].missions[mission].stages[stage].spawnPosZ = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
					nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerX = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
					nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerY = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
					nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerZ = new float[o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length];
						
					// Reads world-space position and eulerAngles. Unity reports eulerAngles in the
					// 0 to 360 range, so a point rotated by -90 degrees about Y is stored as 270;
					// rebuilding from 270 gives the same orientation. A null element in spwanPos
					// throws NullReferenceException here.
					for (int spawn=0; spawn<o.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length; spawn++) {
						nationMission[nationmis].missions[mission].stages[stage].spawnPosX[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].position.x;
						nationMission[nationmis].missions[mission].stages[stage].spawnPosY[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].position.y;
						nationMission[nationmis].missions[mission].stages[stage].spawnPosZ[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].position.z;
						nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerX[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].eulerAngles.x;
						nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerY[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].eulerAngles.y;
						nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerZ[spawn] = o.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].eulerAngles.z;
							
					}

					// The remaining stage fields are value types: an int, a bool and four ints.
					// They are copied as they are.
					nationMission[nationmis].missions[mission].stages[stage].enemyPos = o.nationMission[nationmis].missions[mission].stages[stage].enemyPos;
					nationMission[nationmis].missions[mission].stages[stage].sunkAll = o.nationMission[nationmis].missions[mission].stages[stage].sunkAll;
					nationMission[nationmis].missions[mission].stages[stage].requireSunk = o.nationMission[nationmis].missions[mission].stages[stage].requireSunk;
					nationMission[nationmis].missions[mission].stages[stage].requireTime = o.nationMission[nationmis].missions[mission].stages[stage].requireTime;
					nationMission[nationmis].missions[mission].stages[stage].requireHP = o.nationMission[nationmis].missions[mission].stages[stage].requireHP;
					nationMission[nationmis].missions[mission].stages[stage].rate = o.nationMission[nationmis].missions[mission].stages[stage].rate;
				}
		
			}
		}
		

		// Conditions get the same null-to-empty rule, so a component without conditions writes an
		// empty conditions element.
		if (o.conditions!=null) {
			conditions = new STAGECONDITIONS[o.conditions.Length];
		} else {
			conditions = new STAGECONDITIONS[0];
		}
		
		for (int i=0; i<conditions.Length; i++) {
			conditions[i] = new STAGECONDITIONS();
			// Each Color is split into its r, b, g and a floats. The assignments follow the field
			// declaration order R, B, G, A, and each channel goes into the field of the same
			// letter, so no channel is swapped.
			conditions[i].nearFog = o.conditions[i].nearFog;
			conditions[i].farFog = o.conditions[i].farFog;
			conditions[i].fogColorR = o.conditions[i].fogColor.r;
			conditions[i].fogColorB = o.conditions[i].fogColor.b;
			conditions[i].fogColorG = o.conditions[i].fogColor.g;
			conditions[i].fogColorA = o.conditions[i].fogColor.a;
			conditions[i].areaColorR = o.conditions[i].areaColor.r;
			conditions[i].areaColorB = o.conditions[i].areaColor.b;
			conditions[i].areaColorG = o.conditions[i].areaColor.g;
			conditions[i].areaColorA = o.conditions[i].areaColor.a;
			conditions[i].sprayColorR = o.conditions[i].sprayColor.r;
			conditions[i].sprayColorB = o.conditions[i].sprayColor.b;
			conditions[i].sprayColorG = o.conditions[i].sprayColor.g;
			conditions[i].sprayColorA = o.conditions[i].sprayColor.a;
			conditions[i].seaLight = o.conditions[i].seaLight;
			conditions[i].skyBoxUse = o.conditions[i].skyBoxUse;
			conditions[i].ambientIntensity = o.conditions[i].ambientIntensity;
			conditions[i].uwFlogR = o.conditions[i].uwFlog.r;
			conditions[i].uwFlogB = o.conditions[i].uwFlog.b;
			conditions[i].uwFlogG = o.conditions[i].uwFlog.g;
			conditions[i].uwFlogA = o.conditions[i].uwFlog.a;
			conditions[i].uwColorR = o.conditions[i].uwColor.r;
			conditions[i].uwColorB = o.conditions[i].uwColor.b;
			conditions[i].uwColorG = o.conditions[i].uwColor.g;
			conditions[i].uwColorA = o.conditions[i].uwColor.a;
			conditions[i].uwNearFog = o.conditions[i].uwNearFog;
			conditions[i].uwFarFog = o.conditions[i].uwFarFog;
			conditions[i].uwAmbientIntensity = o.conditions[i].uwAmbientIntensity;
		}
		
		// This is a shared reference, not a copy. Changes made to o.mapObjects after this line
		// also appear in the data that gets written.
		mapObjects = o.mapObjects;
		
		
		// Matches get the same null-to-empty rule as the other object arrays.
		if (o.multiPlayMatch!=null) {
			multiPlayMatch = new MATCHDATA[o.multiPlayMatch.Length];
		} else {
			multiPlayMatch = new MATCHDATA[0];
		}
		for (int i=0; i<multiPlayMatch.Length; i++) {
			multiPlayMatch[i] = new MATCHDATA();
			// name and mapUse copy by value. bgmUse, attBGM, condition, battleArea and origin are
			// int arrays shared with the source match.
			multiPlayMatch[i].name = o.multiPlayMatch[i].name;
			multiPlayMatch[i].bgmUse = o.multiPlayMatch[i].bgmUse;
			multiPlayMatch[i].attBGM = o.multiPlayMatch[i].attBGM;
			multiPlayMatch[i].condition = o.multiPlayMatch[i].condition;
			multiPlayMatch[i].battleArea = o.multiPlayMatch[i].battleArea;
			multiPlayMatch[i].origin = o.multiPlayMatch[i].origin;

			// Team A and team B spawn points are flattened separately, each into six arrays of its
			// own length, so the two groups can hold different counts. For example, three A points
			// and two B points give spawnPosAX a length of 3 and spawnPosBX a length of 2.
			// spwanPosA is read without a null check.
			multiPlayMatch[i].spawnPosAX = new float[o.multiPlayMatch[i].spwanPosA.Length];
			multiPlayMatch[i].spawnPosAY = new float[o.multiPlayMatch[i].spwanPosA.Length];
			multiPlayMatch[i].spawnPosAZ = new float[o.multiPlayMatch[i].spwanPosA.Length];
			multiPlayMatch[i].spawnPosAEulerX = new float[o.multiPlayMatch[i].spwanPosA.Length];
			multiPlayMatch[i].spawnPosAEulerY = new float[o.multiPlayMatch[i].spwanPosA.Length];
			multiPlayMatch[i].spawnPosAEulerZ = new float[o.multiPlayMatch[i].spwanPosA.Length];
			for (int j=0; j<o.multiPlayMatch[i].spwanPosA.Length; j++) {
				multiPlayMatch[i].spawnPosAX[j] = o.multiPlayMatch[i].spwanPosA[j].position.x;
				multiPlayMatch[i].spawnPosAY[j] = o.multiPlayMatch[i].spwanPosA[j].position.y;
				multiPlayMatch[i].spawnPosAZ[j] = o.multiPlayMatch[i].spwanPosA[j].position.z;
				multiPlayMatch[i].spawnPosAEulerX[j] = o.multiPlayMatch[i].spwanPosA[j].eulerAngles.x;
				multiPlayMatch[i].spawnPosAEulerY[j] = o.multiPlayMatch[i].spwanPosA[j].eulerAngles.y;
				multiPlayMatch[i].spawnPosAEulerZ[j] = o.multiPlayMatch[i].spwanPosA[j].eulerAngles.z;
			}

			// Same flattening for group B, sized from spwanPosB.Length. Its arrays are independent
			// of group A, and a null spwanPosB throws.
			multiPlayMatch[i].spawnPosBX = new float[o.multiPlayMatch[i].spwanPosB.Length];
			multiPlayMatch[i].spawnPosBY = new float[o.multiPlayMatch[i].spwanPosB.Length];
			multiPlayMatch[i].spawnPosBZ = new float[o.multiPlayMatch[i].spwanPosB.Length];
			multiPlayMatch[i].spawnPosBEulerX = new float[o.multiPlayMatch[i].spwanPosB.Length];
			multiPlayMatch[i].spawnPosBEulerY = new float[o.multiPlayMatch[i].spwanPosB.Length];
			multiPlayMatch[i].spawnPosBEulerZ = new float[o.multiPlayMatch[i].spwanPosB.Length];
			for (int j=0; j<o.multiPlayMatch[i].spwanPosB.Length; j++) {
				multiPlayMatch[i].spawnPosBX[j] = o.multiPlayMatch[i].spwanPosB[j].position.x;
				multiPlayMatch[i].spawnPosBY[j] = o.multiPlayMatch[i].spwanPosB[j].position.y;
				multiPlayMatch[i].spawnPosBZ[j] = o.multiPlayMatch[i].spwanPosB[j].position.z;
				multiPlayMatch[i].spawnPosBEulerX[j] = o.multiPlayMatch[i].spwanPosB[j].eulerAngles.x;
				multiPlayMatch[i].spawnPosBEulerY[j] = o.multiPlayMatch[i].spwanPosB[j].eulerAngles.y;
				multiPlayMatch[i].spawnPosBEulerZ[j] = o.multiPlayMatch[i].spwanPosB[j].eulerAngles.z;
			}
			// mapUse is set last. Only this constructor reads it in this position, so the order
			// carries no dependency.
			multiPlayMatch[i].mapUse = o.multiPlayMatch[i].mapUse;
		}
	}
	
	/// <summary>
	/// Builds a new Wars_MissionData from the deserialized fields. Each call creates one GameObject
	/// to carry the component, plus one more GameObject for every spawn point in every stage and in
	/// both groups of every match. All of them sit at the scene root, and nothing here destroys
	/// them. Creating GameObjects needs Unity's main thread, so this overload must run there.
	/// </summary>
	public Wars_MissionData UnloadFromXML(){
		// AddComponent needs a GameObject to attach to, so an empty one is created to host the
		// component. The returned component can reach that object through its gameObject property.
		Wars_MissionData missionData = new GameObject().AddComponent<Wars_MissionData>();
		// A field is null when its wrapper element was missing from the file. Substituting an
		// empty array keeps the component's arrays non-null for code that reads Length.
		if (nationMission!=null) {
			missionData.nationMission = new Wars_MissionData.NATIONMISSION[nationMission.Length];
		} else {
			missionData.nationMission = new Wars_MissionData.NATIONMISSION[0];
		}
		
		// Mirrors the constructor's nested copy, now creating the Wars_MissionData nested types.
		// The same int arrays and mapObjects are assigned by reference again, so the returned
		// component shares them with this object.
		for (int nationmis=0; nationmis<missionData.nationMission.Length; nationmis++) {
			missionData.nationMission[nationmis] = new Wars_MissionData.NATIONMISSION();
			missionData.nationMission[nationmis].name = nationMission[nationmis].name;
	
			// A nation element without a Missions wrapper deserializes with missions null. It is
			// given an empty array here.
			if (nationMission[nationmis].missions!=null) {
				missionData.nationMission[nationmis].missions = new Wars_MissionData.MISSIONDATA[nationMission[nationmis].missions.Length];
			} else {
				missionData.nationMission[nationmis].missions = new Wars_MissionData.MISSIONDATA[0];
			}
			
			for (int mission=0; mission<missionData.nationMission[nationmis].missions.Length; mission++) {
				missionData.nationMission[nationmis].missions[mission] = new Wars_MissionData.MISSIONDATA();
				missionData.nationMission[nationmis].missions[mission].name = nationMission[nationmis].missions[mission].name;
				missionData.nationMission[nationmis].missions[mission].nationAllow = nationMission[nationmis].missions[mission].nationAllow;
				missionData.nationMission[nationmis].missions[mission].missionName = nationMission[nationmis].missions[mission].missionName;
				missionData.nationMission[nationmis].missions[mission].discription = nationMission[nationmis].missions[mission].discription;
				missionData.nationMission[nationmis].missions[mission].maxTonAllow = nationMission[nationmis].missions[mission].maxTonAllow;
				missionData.nationMission[nationmis].missions[mission].missionTime = nationMission[nationmis].missions[mission].missionTime;
				missionData.nationMission[nationmis].missions[mission].mapTexturePath = nationMission[nationmis].missions[mission].mapTexturePath;
				
				if (nationMission[nationmis].missions[mission].stages!=null) {
					missionData.nationMission[nationmis].missions[mission].stages = new Wars_MissionData.MISSIONSTAGE[nationMission[nationmis].missions[mission].stages.Length];
				} else {
					missionData.nationMission[nationmis].missions[mission].stages = new Wars_MissionData.MISSIONSTAGE[0];
				}
				
				// Every stage is rebuilt in the same sequence as the constructor. The only
				// difference is that spawn points become live Transforms instead of floats.
				for (int stage=0; stage<missionData.nationMission[nationmis].missions[mission].stages.Length; stage++) {
					missionData.nationMission[nationmis].missions[mission].stages[stage] = new Wars_MissionData.MISSIONSTAGE();
					missionData.nationMission[nationmis].missions[mission].stages[stage].name = nationMission[nationmis].missions[mission].stages[stage].name;
					missionData.nationMission[nationmis].missions[mission].stages[stage].mapUse = nationMission[nationmis].missions[mission].stages[stage].mapUse;
					missionData.nationMission[nationmis].missions[mission].stages[stage].bgmUse = nationMission[nationmis].missions[mission].stages[stage].bgmUse;
					missionData.nationMission[nationmis].missions[mission].stages[stage].attBGM = nationMission[nationmis].missions[mission].stages[stage].attBGM;
					missionData.nationMission[nationmis].missions[mission].stages[stage].battleArea = nationMission[nationmis].missions[mission].stages[stage].battleArea;
					missionData.nationMission[nationmis].missions[mission].stages[stage].origin = nationMission[nationmis].missions[mission].stages[stage].origin;
					missionData.nationMission[nationmis].missions[mission].stages[stage].condition = nationMission[nationmis].missions[mission].stages[stage].condition;
					missionData.nationMission[nationmis].missions[mission].stages[stage].nextStage = nationMission[nationmis].missions[mission].stages[stage].nextStage;
						
					
					// A stage whose FriendlyShips element was missing gets an empty friendly
					// array, not null.
					if (nationMission[nationmis].missions[mission].stages[stage].friendly!=null) {
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly = new Wars_MissionData.MISSIONSHIP[nationMission[nationmis].missions[mission].stages[stage].friendly.Length];
					} else {
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly = new Wars_MissionData.MISSIONSHIP[0];
					}
					
					for (int ship=0; ship<missionData.nationMission[nationmis].missions[mission].stages[stage].friendly.Length; ship++) {	
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship] = new Wars_MissionData.MISSIONSHIP();	
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName;
						missionData.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName;
					}
		
		
					// The enemy list follows the same rule as the friendly list.
					if (nationMission[nationmis].missions[mission].stages[stage].enemy!=null) {
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy = new Wars_MissionData.MISSIONSHIP[nationMission[nationmis].missions[mission].stages[stage].enemy.Length];
					} else {
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy = new Wars_MissionData.MISSIONSHIP[0];
					}
		
					for (int ship=0; ship<missionData.nationMission[nationmis].missions[mission].stages[stage].enemy.Length; ship++) {
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship] = new Wars_MissionData.MISSIONSHIP();
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName;
						missionData.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName;
					}
	
					// Left null on the component when the file had no helper element for this
					// stage.
					if (nationMission[nationmis].missions[mission].stages[stage].helper!=null) {
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper = new Wars_MissionData.MISSIONSHIP();
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.shipClass = nationMission[nationmis].missions[mission].stages[stage].helper.shipClass;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.useDefault = nationMission[nationmis].missions[mission].stages[stage].helper.useDefault;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.guns = nationMission[nationmis].missions[mission].stages[stage].helper.guns;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.rate = nationMission[nationmis].missions[mission].stages[stage].helper.rate;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel = nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.aiName = nationMission[nationmis].missions[mission].stages[stage].helper.aiName;
						missionData.nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName = nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName;
					}
	
	
	
					// The spawn count comes from spawnPosX alone. spawnPosY, spawnPosZ and the
					// three Euler arrays must each hold at least that many entries, or the loop
					// throws IndexOutOfRangeException. For example, spawnPosX of length 2 with
					// spawnPosEulerZ of length 1 fails on the second point. A null spawnPosX
					// throws NullReferenceException.
					missionData.nationMission[nationmis].missions[mission].stages[stage].spwanPos = new Transform[nationMission[nationmis].missions[mission].stages[stage].spawnPosX.Length];
						
					// Each spawn point becomes the Transform of a new, empty, unparented
					// GameObject. Because it has no parent, setting the world-space position and
					// eulerAngles also sets its local values.
					for (int spawn=0; spawn<missionData.nationMission[nationmis].missions[mission].stages[stage].spwanPos.Length; spawn++) {
						Vector3 setPos = Vector3.zero;
						Vector3 setEuler = Vector3.zero;
						setPos.x = nationMission[nationmis].missions[mission].stages[stage].spawnPosX[spawn];
						setPos.y = nationMission[nationmis].missions[mission].stages[stage].spawnPosY[spawn];
						setPos.z = nationMission[nationmis].missions[mission].stages[stage].spawnPosZ[spawn];
						setEuler.x = nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerX[spawn];
						setEuler.y = nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerY[spawn];
						setEuler.z = nationMission[nationmis].missions[mission].stages[stage].spawnPosEulerZ[spawn];
						missionData.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn] = new GameObject().transform;
						missionData.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].position = setPos;
						missionData.nationMission[nationmis].missions[mission].stages[stage].spwanPos[spawn].eulerAngles = setEuler;
							
					}
					
					// The remaining stage scalars are copied back unchanged, matching what the
					// constructor wrote.
					missionData.nationMission[nationmis].missions[mission].stages[stage].enemyPos = nationMission[nationmis].missions[mission].stages[stage].enemyPos;
					missionData.nationMission[nationmis].missions[mission].stages[stage].sunkAll = nationMission[nationmis].missions[mission].stages[stage].sunkAll;
					missionData.nationMission[nationmis].missions[mission].stages[stage].requireSunk = nationMission[nationmis].missions[mission].stages[stage].requireSunk;
					missionData.nationMission[nationmis].missions[mission].stages[stage].requireTime = nationMission[nationmis].missions[mission].stages[stage].requireTime;
					missionData.nationMission[nationmis].missions[mission].stages[stage].requireHP = nationMission[nationmis].missions[mission].stages[stage].requireHP;
					missionData.nationMission[nationmis].missions[mission].stages[stage].rate = nationMission[nationmis].missions[mission].stages[stage].rate;
				}
		
		
			}
		}

		// Conditions follow the same null-to-empty rule, so a file without a conditions element
		// gives a zero-length array.
		if (conditions!=null) {
			missionData.conditions = new Wars_MissionData.STAGECONDITIONS[conditions.Length];
		} else {
			missionData.conditions = new Wars_MissionData.STAGECONDITIONS[0];
		}
		for (int count=0; count<missionData.conditions.Length; count++) {
			missionData.conditions[count] = new Wars_MissionData.STAGECONDITIONS();
			missionData.conditions[count].nearFog = conditions[count].nearFog;
			missionData.conditions[count].farFog = conditions[count].farFog;
			// Color's constructor takes r, g, b, a in that order, so the G field is passed before
			// B even though the fields are declared R, B, G, A. The same holds for the four other
			// colors below.
			missionData.conditions[count].fogColor = new Color(conditions[count].fogColorR, conditions[count].fogColorG, conditions[count].fogColorB, conditions[count].fogColorA);
			missionData.conditions[count].areaColor = new Color(conditions[count].areaColorR, conditions[count].areaColorG, conditions[count].areaColorB, conditions[count].areaColorA);
			missionData.conditions[count].sprayColor = new Color(conditions[count].sprayColorR, conditions[count].sprayColorG, conditions[count].sprayColorB, conditions[count].sprayColorA);
			missionData.conditions[count].seaLight = conditions[count].seaLight;
			missionData.conditions[count].skyBoxUse = conditions[count].skyBoxUse;
			missionData.conditions[count].ambientIntensity = conditions[count].ambientIntensity;
			missionData.conditions[count].uwFlog = new Color(conditions[count].uwFlogR, conditions[count].uwFlogG, conditions[count].uwFlogB, conditions[count].uwFlogA);
			missionData.conditions[count].uwColor = new Color(conditions[count].uwColorR, conditions[count].uwColorG, conditions[count].uwColorB, conditions[count].uwColorA);
			missionData.conditions[count].uwNearFog = conditions[count].uwNearFog;
			missionData.conditions[count].uwFarFog = conditions[count].uwFarFog;
			missionData.conditions[count].uwAmbientIntensity = conditions[count].uwAmbientIntensity;
		}
		
		// Shared reference again: the component and this object hold the same string array.
		missionData.mapObjects = mapObjects;
		
		
		// Matches are rebuilt with the same null-to-empty rule.
		if (multiPlayMatch!=null) {
			missionData.multiPlayMatch = new Wars_MissionData.MATCHDATA[multiPlayMatch.Length];
		} else {
			missionData.multiPlayMatch = new Wars_MissionData.MATCHDATA[0];
		}
		for (int count=0; count<missionData.multiPlayMatch.Length; count++) {
			missionData.multiPlayMatch[count] = new Wars_MissionData.MATCHDATA();
			missionData.multiPlayMatch[count].name = multiPlayMatch[count].name;
			missionData.multiPlayMatch[count].bgmUse = multiPlayMatch[count].bgmUse;
			missionData.multiPlayMatch[count].attBGM = multiPlayMatch[count].attBGM;
			missionData.multiPlayMatch[count].condition = multiPlayMatch[count].condition;
			missionData.multiPlayMatch[count].battleArea = multiPlayMatch[count].battleArea;
			missionData.multiPlayMatch[count].origin = multiPlayMatch[count].origin;

			
			// Same rule as the stage spawn points. The A count comes from spawnPosAX, and the
			// other five A arrays must be at least as long. Each point gets its own new
			// GameObject.
			missionData.multiPlayMatch[count].spwanPosA = new Transform[multiPlayMatch[count].spawnPosAX.Length];
			for (int i=0; i<missionData.multiPlayMatch[count].spwanPosA.Length; i++) {
				Vector3 setPos = Vector3.zero;
				Vector3 setEuler = Vector3.zero;
				setPos.x = multiPlayMatch[count].spawnPosAX[i];
				setPos.y = multiPlayMatch[count].spawnPosAY[i];
				setPos.z = multiPlayMatch[count].spawnPosAZ[i];
				setEuler.x = multiPlayMatch[count].spawnPosAEulerX[i];
				setEuler.y = multiPlayMatch[count].spawnPosAEulerY[i];
				setEuler.z = multiPlayMatch[count].spawnPosAEulerZ[i];
				missionData.multiPlayMatch[count].spwanPosA[i]=new GameObject().transform;
				missionData.multiPlayMatch[count].spwanPosA[i].position = setPos;
				missionData.multiPlayMatch[count].spwanPosA[i].eulerAngles = setEuler;
			}

			// The B group is sized from spawnPosBX, independently of group A. For example, lengths
			// of 2 for A and 4 for B give two and four new GameObjects for this match.
			missionData.multiPlayMatch[count].spwanPosB = new Transform[multiPlayMatch[count].spawnPosBX.Length];
			for (int i=0; i<missionData.multiPlayMatch[count].spwanPosB.Length; i++) {
				Vector3 setPos = Vector3.zero;
				Vector3 setEuler = Vector3.zero;
				setPos.x = multiPlayMatch[count].spawnPosBX[i];
				setPos.y = multiPlayMatch[count].spawnPosBY[i];
				setPos.z = multiPlayMatch[count].spawnPosBZ[i];
				setEuler.x = multiPlayMatch[count].spawnPosBEulerX[i];
				setEuler.y = multiPlayMatch[count].spawnPosBEulerY[i];
				setEuler.z = multiPlayMatch[count].spawnPosBEulerZ[i];
				missionData.multiPlayMatch[count].spwanPosB[i]=new GameObject().transform;
				missionData.multiPlayMatch[count].spwanPosB[i].position = setPos;
				missionData.multiPlayMatch[count].spwanPosB[i].eulerAngles = setEuler;
			}
			missionData.multiPlayMatch[count].mapUse = multiPlayMatch[count].mapUse;
		}
		// The caller receives the component. Its GameObject and every spawn GameObject created
		// above stay in the scene until destroyed.
		return missionData;



	}
	
	/// <summary>
	/// Fills an existing Wars_MissionData instead of creating one, replacing every array field on
	/// scriptObj with newly built arrays. It creates no GameObjects: the spawn Transform arrays are
	/// only sized from the stored counts, each slot stays null, and the stored coordinates are not
	/// read. Throws NullReferenceException if scriptObj is null. Every path that returns gives
	/// true.
	/// </summary>
	public bool UnloadFromXML(Wars_MissionData scriptObj){
		// Whatever arrays scriptObj held before are replaced, not merged. Entries that exist only
		// on the component are dropped.
		if (nationMission!=null) {
			scriptObj.nationMission = new Wars_MissionData.NATIONMISSION[nationMission.Length];
		} else {
			scriptObj.nationMission = new Wars_MissionData.NATIONMISSION[0];
		}
		
		// The nested copy is the same as in the other overload, including the by-reference int
		// arrays. Only the spawn handling below differs.
		for (int nationmis=0; nationmis<scriptObj.nationMission.Length; nationmis++) {
			scriptObj.nationMission[nationmis] = new Wars_MissionData.NATIONMISSION();
			scriptObj.nationMission[nationmis].name = nationMission[nationmis].name;
	
			if (nationMission[nationmis].missions!=null) {
				scriptObj.nationMission[nationmis].missions = new Wars_MissionData.MISSIONDATA[nationMission[nationmis].missions.Length];
			} else {
				scriptObj.nationMission[nationmis].missions = new Wars_MissionData.MISSIONDATA[0];
			}
			
			for (int mission=0; mission<scriptObj.nationMission[nationmis].missions.Length; mission++) {
				scriptObj.nationMission[nationmis].missions[mission] = new Wars_MissionData.MISSIONDATA();
				scriptObj.nationMission[nationmis].missions[mission].name = nationMission[nationmis].missions[mission].name;
				scriptObj.nationMission[nationmis].missions[mission].nationAllow = nationMission[nationmis].missions[mission].nationAllow;
				scriptObj.nationMission[nationmis].missions[mission].missionName = nationMission[nationmis].missions[mission].missionName;
				scriptObj.nationMission[nationmis].missions[mission].discription = nationMission[nationmis].missions[mission].discription;
				scriptObj.nationMission[nationmis].missions[mission].maxTonAllow = nationMission[nationmis].missions[mission].maxTonAllow;
				scriptObj.nationMission[nationmis].missions[mission].missionTime = nationMission[nationmis].missions[mission].missionTime;
				scriptObj.nationMission[nationmis].missions[mission].mapTexturePath = nationMission[nationmis].missions[mission].mapTexturePath;
				
				if (nationMission[nationmis].missions[mission].stages!=null) {
					scriptObj.nationMission[nationmis].missions[mission].stages = new Wars_MissionData.MISSIONSTAGE[nationMission[nationmis].missions[mission].stages.Length];
				} else {
					scriptObj.nationMission[nationmis].missions[mission].stages = new Wars_MissionData.MISSIONSTAGE[0];
				}
				
				for (int stage=0; stage<scriptObj.nationMission[nationmis].missions[mission].stages.Length; stage++) {
					scriptObj.nationMission[nationmis].missions[mission].stages[stage] = new Wars_MissionData.MISSIONSTAGE();
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].name = nationMission[nationmis].missions[mission].stages[stage].name;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].mapUse = nationMission[nationmis].missions[mission].stages[stage].mapUse;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].bgmUse = nationMission[nationmis].missions[mission].stages[stage].bgmUse;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].attBGM = nationMission[nationmis].missions[mission].stages[stage].attBGM;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].battleArea = nationMission[nationmis].missions[mission].stages[stage].battleArea;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].origin = nationMission[nationmis].missions[mission].stages[stage].origin;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].condition = nationMission[nationmis].missions[mission].stages[stage].condition;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].nextStage = nationMission[nationmis].missions[mission].stages[stage].nextStage;
						
					
					if (nationMission[nationmis].missions[mission].stages[stage].friendly!=null) {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly = new Wars_MissionData.MISSIONSHIP[nationMission[nationmis].missions[mission].stages[stage].friendly.Length];
					} else {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly = new Wars_MissionData.MISSIONSHIP[0];
					}
					
					for (int ship=0; ship<scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly.Length; ship++) {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship] = new Wars_MissionData.MISSIONSHIP();
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].shipClass;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].useDefault;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].guns;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].rate;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].spwanPosUse;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiLevel;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiName;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName = nationMission[nationmis].missions[mission].stages[stage].friendly[ship].aiShipName;
					}
		
		
					if (nationMission[nationmis].missions[mission].stages[stage].enemy!=null) {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy = new Wars_MissionData.MISSIONSHIP[nationMission[nationmis].missions[mission].stages[stage].enemy.Length];
					} else {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy = new Wars_MissionData.MISSIONSHIP[0];
					}
		
					for (int ship=0; ship<scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy.Length; ship++) {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship] = new Wars_MissionData.MISSIONSHIP();
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].shipClass;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].useDefault;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].guns;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].rate;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].spwanPosUse;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiLevel;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiName;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName = nationMission[nationmis].missions[mission].stages[stage].enemy[ship].aiShipName;
					}
	
					// helper stays at whatever value it already had on scriptObj when the file has
					// no helper element, because nothing here clears it.
					if (nationMission[nationmis].missions[mission].stages[stage].helper!=null) {
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper = new Wars_MissionData.MISSIONSHIP();
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.shipClass = nationMission[nationmis].missions[mission].stages[stage].helper.shipClass;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.useDefault = nationMission[nationmis].missions[mission].stages[stage].helper.useDefault;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.guns = nationMission[nationmis].missions[mission].stages[stage].helper.guns;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.rate = nationMission[nationmis].missions[mission].stages[stage].helper.rate;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse = nationMission[nationmis].missions[mission].stages[stage].helper.spwanPosUse;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel = nationMission[nationmis].missions[mission].stages[stage].helper.aiLevel;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.aiName = nationMission[nationmis].missions[mission].stages[stage].helper.aiName;
						scriptObj.nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName = nationMission[nationmis].missions[mission].stages[stage].helper.aiShipName;
					}
	
	
	
					// Only spawnPosX.Length is used. The slots are null after this call, so code
					// that reads spwanPos elements must assign Transforms first. A null spawnPosX
					// throws.
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].spwanPos = new Transform[nationMission[nationmis].missions[mission].stages[stage].spawnPosX.Length];
					
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].enemyPos = nationMission[nationmis].missions[mission].stages[stage].enemyPos;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].sunkAll = nationMission[nationmis].missions[mission].stages[stage].sunkAll;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].requireSunk = nationMission[nationmis].missions[mission].stages[stage].requireSunk;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].requireTime = nationMission[nationmis].missions[mission].stages[stage].requireTime;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].requireHP = nationMission[nationmis].missions[mission].stages[stage].requireHP;
					scriptObj.nationMission[nationmis].missions[mission].stages[stage].rate = nationMission[nationmis].missions[mission].stages[stage].rate;
				}
		
			}
		}

		// Same null-to-empty rule for conditions as in the other overload.
		if (conditions!=null) {
			scriptObj.conditions = new Wars_MissionData.STAGECONDITIONS[conditions.Length];
		} else {
			scriptObj.conditions = new Wars_MissionData.STAGECONDITIONS[0];
		}
		for (int count=0; count<scriptObj.conditions.Length; count++) {
			scriptObj.conditions[count] = new Wars_MissionData.STAGECONDITIONS();
			scriptObj.conditions[count].nearFog = conditions[count].nearFog;
			scriptObj.conditions[count].farFog = conditions[count].farFog;
			// The G and B fields go to Color in r, g, b, a order here too, so every channel lands
			// in its own slot.
			scriptObj.conditions[count].fogColor = new Color(conditions[count].fogColorR, conditions[count].fogColorG, conditions[count].fogColorB, conditions[count].fogColorA);
			scriptObj.conditions[count].areaColor = new Color(conditions[count].areaColorR, conditions[count].areaColorG, conditions[count].areaColorB, conditions[count].areaColorA);
			scriptObj.conditions[count].sprayColor = new Color(conditions[count].sprayColorR, conditions[count].sprayColorG, conditions[count].sprayColorB, conditions[count].sprayColorA);
			scriptObj.conditions[count].seaLight = conditions[count].seaLight;
			scriptObj.conditions[count].skyBoxUse = conditions[count].skyBoxUse;
			scriptObj.conditions[count].ambientIntensity = conditions[count].ambientIntensity;
			scriptObj.conditions[count].uwFlog = new Color(conditions[count].uwFlogR, conditions[count].uwFlogG, conditions[count].uwFlogB, conditions[count].uwFlogA);
			scriptObj.conditions[count].uwColor = new Color(conditions[count].uwColorR, conditions[count].uwColorG, conditions[count].uwColorB, conditions[count].uwColorA);
			scriptObj.conditions[count].uwNearFog = conditions[count].uwNearFog;
			scriptObj.conditions[count].uwFarFog = conditions[count].uwFarFog;
			scriptObj.conditions[count].uwAmbientIntensity = conditions[count].uwAmbientIntensity;
		}
		
		// scriptObj and this object now share the mapObjects array.
		scriptObj.mapObjects = mapObjects;
		
		
		// Matches are rebuilt fresh, with the same null-to-empty rule.
		if (multiPlayMatch!=null) {
			scriptObj.multiPlayMatch = new Wars_MissionData.MATCHDATA[multiPlayMatch.Length];
		} else {
			scriptObj.multiPlayMatch = new Wars_MissionData.MATCHDATA[0];
		}
		for (int count=0; count<scriptObj.multiPlayMatch.Length; count++) {
			scriptObj.multiPlayMatch[count] = new Wars_MissionData.MATCHDATA();
			scriptObj.multiPlayMatch[count].name = multiPlayMatch[count].name;
			scriptObj.multiPlayMatch[count].bgmUse = multiPlayMatch[count].bgmUse;
			scriptObj.multiPlayMatch[count].attBGM = multiPlayMatch[count].attBGM;
			scriptObj.multiPlayMatch[count].condition = multiPlayMatch[count].condition;
			scriptObj.multiPlayMatch[count].battleArea = multiPlayMatch[count].battleArea;
			scriptObj.multiPlayMatch[count].origin = multiPlayMatch[count].origin;
			
			// Both spawn groups are only sized, from spawnPosAX and spawnPosBX. Every element
			// stays null, and a null length source throws NullReferenceException.
			scriptObj.multiPlayMatch[count].spwanPosA = new Transform[multiPlayMatch[count].spawnPosAX.Length];
			scriptObj.multiPlayMatch[count].spwanPosB = new Transform[multiPlayMatch[count].spawnPosBX.Length];
			scriptObj.multiPlayMatch[count].mapUse = multiPlayMatch[count].mapUse;
		}
		// Always true. No path returns false, so a caller cannot detect failure from this value;
		// errors surface as exceptions instead.
		return true;
	}
	
	
	
	
	
	
	/// <summary>
	/// A named group of missions. The Serializable attribute lets Unity serialize it; XmlSerializer
	/// only needs the class public with a parameterless constructor, which the implicit one
	/// provides.
	/// </summary>
	[System.Serializable]
	public class NATIONMISSION {
		public string name;
		
		/// <summary>
		/// Written as a Missions wrapper with one Mission element per entry.
		/// </summary>
		[XmlArray("Missions")] [XmlArrayItem("Mission")]
		public MISSIONDATA[] missions;
	}
	
	/// <summary>
	/// One mission. nationAllow is written as an element holding one int child per value. The four
	/// int fields and the two strings each become an element of the same name.
	/// </summary>
	[System.Serializable]
	public class MISSIONDATA {
		public string name;
		public int[] nationAllow;
		public int missionName, discription, maxTonAllow, missionTime;
		public string mapTexturePath;
		
		/// <summary>
		/// Stages are written as MissionStages with MissionStage children. Stage order is kept, so
		/// any int indexes that refer to stages keep pointing at the same entries after a round
		/// trip.
		/// </summary>
		[XmlArray("MissionStages")] [XmlArrayItem("MissionStage")]
		public MISSIONSTAGE[] stages;
	}


	/// <summary>
	/// A match entry with two spawn groups, A and B, each stored as six parallel float arrays.
	/// Within a group, the Y, Z and Euler arrays must be at least as long as the X array for
	/// UnloadFromXML to rebuild the points.
	/// </summary>
	[System.Serializable]
	public class MATCHDATA {
		public string name;
		public int[] bgmUse, attBGM, condition, battleArea, origin;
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
		/// A single int here, while the five fields above are int arrays. Both directions copy it
		/// directly.
		/// </summary>
		public int mapUse;
	}

	
	/// <summary>
	/// Flattened stage. Adding a field here also needs a matching line in the constructor and in
	/// both UnloadFromXML overloads, or the field is silently dropped on save or load.
	/// </summary>
	[System.Serializable]
	public class MISSIONSTAGE {
		public string name;
		public int mapUse, bgmUse, attBGM;
		public int[] battleArea, origin, condition, nextStage;
		
		/// <summary>
		/// Friendly and enemy ships share the MISSIONSHIP type but use different element names in
		/// the file.
		/// </summary>
		[XmlArray("FriendlyShips")] [XmlArrayItem("FriendShip")]
		public MISSIONSHIP[] friendly;

		[XmlArray("EnemyShips")] [XmlArrayItem("EnemyShip")] 
		public MISSIONSHIP[] enemy;
		
		/// <summary>
		/// Optional. Null means the file has no helper element for the stage.
		/// </summary>
		public MISSIONSHIP helper;
		
		/// <summary>
		/// Parallel arrays: index i across all six gives one spawn point's world position and Euler
		/// rotation in degrees. The constructor always writes them at equal lengths.
		/// </summary>
		public float[] spawnPosX;
		public float[] spawnPosY;
		public float[] spawnPosZ;
		public float[] spawnPosEulerX;
		public float[] spawnPosEulerY;
		public float[] spawnPosEulerZ;
		
		/// <summary>
		/// A single int, unlike the spawn arrays, and copied unchanged in both directions.
		/// </summary>
		public int enemyPos;
		
		public bool sunkAll;
		/// <summary>
		/// Declared on one line, but each still becomes its own XML element named after the field.
		/// </summary>
		public int requireSunk, requireHP, requireTime, rate;
	}
	
	
	/// <summary>
	/// One ship description, used for friendly, enemy and helper slots. A field added here must be
	/// copied in all three places within each of the three conversion methods, nine copy blocks in
	/// total.
	/// </summary>
	[System.Serializable]
	public class MISSIONSHIP {
		/// <summary>
		/// These int arrays are shared by reference with the component's ship during conversion,
		/// not cloned.
		/// </summary>
		public int[] shipClass, guns, spwanPosUse;
		public bool useDefault;
		public float rate;
		public int aiLevel, aiName, aiShipName;
	}
	
	/// <summary>
	/// Flattened form of the component's stage conditions. The five Colors (fogColor, areaColor,
	/// sprayColor, uwFlog and uwColor) each become four floats, and the other fields copy directly.
	/// A new field needs a line in the constructor and in both UnloadFromXML overloads.
	/// </summary>
	[System.Serializable]
	public class STAGECONDITIONS {
	public int nearFog;
	public int farFog;
	/// <summary>
	/// Declared in R, B, G, A order, so the file lists blue before green. The conversion code
	/// matches each channel by name, so this order does not swap any channel.
	/// </summary>
	public float fogColorR;
	public float fogColorB;
	public float fogColorG;
	public float fogColorA;
	public float areaColorR;
	public float areaColorB;
	public float areaColorG;
	public float areaColorA;
	public float sprayColorR;
	public float sprayColorB;
	public float sprayColorG;
	public float sprayColorA;
	/// <summary>
	/// Strings copied as they are. XmlSerializer leaves a null string out of the file, and it stays
	/// null after loading.
	/// </summary>
	public string seaLight;
	public string skyBoxUse;
	public float ambientIntensity;
	public float uwFlogR;
	public float uwFlogB;
	public float uwFlogG;
	public float uwFlogA;
	public float uwColorR;
	public float uwColorB;
	public float uwColorG;
	public float uwColorA;
	/// <summary>
	/// Int distances for the uw fog. Like nearFog and farFog, they are copied unchanged in both
	/// directions.
	/// </summary>
	public int uwNearFog;
	public int uwFarFog;
	public float uwAmbientIntensity;
	}

}
