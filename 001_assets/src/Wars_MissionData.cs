/*
 * Holds serializable data classes for mission and match setup edited in the inspector. Nation
 * missions hold missions, missions hold stages, and stages hold friendly and enemy ships. There
 * are also per-condition fog and lighting settings, multiplayer matches with capture points, and
 * harbour points. OnValidate only fills in defaults and labels.
 */
using UnityEngine;
using System;

public class Wars_MissionData : MonoBehaviour 
{	
	[Serializable]
	public class NATIONMISSION
	{
		public string name;
		public MISSIONDATA[] missions;
	}
	
	[Serializable]
	public class MISSIONDATA
	{
		public string name;

		public int[] nationAllow;
		public int missionName;
		public int discription;
		public int maxTonAllow;
		public int missionTime;

		public string mapTexturePath;
		public MISSIONSTAGE[] stages;
	}
	
	[Serializable]
	public class MATCHDATA
	{
		public string name;
		public int[] bgmUse;
		public int[] attBGM;
		public int[] condition;
		public int[] battleArea;
		public int[] origin;
		public Transform[] spwanPosA;
		public Transform[] spwanPosB;
		public Transform[] subPosA;
		public Transform[] subPosB;

		public int mapUse;
		public CAPTUREPOINTDATA[] capturePoint;
	}

	[Serializable]
	public class MISSIONSTAGE
	{
		[HideInInspector]
		public string name;
		public int mapUse;
		public int bgmUse;
		public int attBGM;
		public int[] battleArea;
		public int[] origin;
		public int[] condition;
		public int[] nextStage;
		
		public MISSIONSHIP[] friendly;
		public MISSIONSHIP[] enemy;
		public MISSIONSHIP helper;

		public Transform[] spwanPos;
		public int enemyPos;

		public bool sunkAll;
		public int requireSunk;
		public int requireHP;
		public int requireTime;
		public int rate;
	}
	
	[Serializable]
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
	
	public NATIONMISSION[] nationMission;
	public STAGECONDITIONS[] conditions;

	[Serializable]
	public class STAGECONDITIONS
	{
		public int nearFog;
		public int farFog;
		public Color fogColor;
		
		public Color areaColor;
		public Color sprayColor;

		public string seaLight;
		public string skyBoxUse;
		public float ambientIntensity;

		public Color uwFlog;
		public Color uwColor;
		public int uwNearFog;
		public int uwFarFog;
		public float uwAmbientIntensity;
	}
	
	[Serializable]
	public class CAPTUREPOINTDATA
	{
		[HideInInspector]
		public string name;
		public bool hasHQ;
		public int hp;
		public int radius;
		public int captureTime;
		public Vector2 position;
	}
	
	public string[] mapObjects;	
	public MATCHDATA[] multiPlayMatch;

	[Serializable]
	public class HarbourPoint
	{
		public string name;
		public int ID;
		
		public int[] neighbouring;
		public int[] startTime;
		public int[] endTime;
		public int[] mapUse;
		
		public int br;
	}
	
	public HarbourPoint[] harbourPoints;
	public int harbourPointTimeRequired;
	
	/// <summary>
	/// Walks every stage of every mission of every nation. A battleArea not of length 2 becomes
	/// 2000 by 2000, and an origin that is null or not of length 2 becomes 0,0. The name is always
	/// rewritten to Stage k+1, so the hidden name field is derived and any edits to it are lost.
	/// </summary>
	void OnValidate()
	{
		for(int i=0;i<nationMission.Length;i++)
		{
			for(int j=0;j<nationMission[i].missions.Length;j++)
			{
				for(int k=0;k<nationMission[i].missions[j].stages.Length;k++)
				{
					if(nationMission[i].missions[j].stages[k].battleArea.Length != 2)
					{
						nationMission[i].missions[j].stages[k].battleArea = new int[2];
						nationMission[i].missions[j].stages[k].battleArea[0] = 2000;
						nationMission[i].missions[j].stages[k].battleArea[1] = 2000;
					}

					if(nationMission[i].missions[j].stages[k].origin == null || nationMission[i].missions[j].stages[k].origin.Length != 2)
					{
						nationMission[i].missions[j].stages[k].origin = new int[2];
						nationMission[i].missions[j].stages[k].origin[0] = 0;
						nationMission[i].missions[j].stages[k].origin[1] = 0;
					}
					
					nationMission[i].missions[j].stages[k].name = "Stage " + (k+1);
				}
			}
		}
		
		// Matches get the same repair, with the origin handled first and a 750 by 750 default
		// area.
		for(int i=0;i<multiPlayMatch.Length;i++)
		{
			if(multiPlayMatch[i].origin == null || multiPlayMatch[i].origin.Length != 2)
			{
				multiPlayMatch[i].origin = new int[2];
				multiPlayMatch[i].origin[0] = 0;
				multiPlayMatch[i].origin[1] = 0;
			}
			
			if(multiPlayMatch[i].battleArea.Length != 2)
			{
				multiPlayMatch[i].battleArea = new int[2];
				multiPlayMatch[i].battleArea[0] = 750;
				multiPlayMatch[i].battleArea[1] = 750;
			}
			
			if(multiPlayMatch[i].capturePoint != null)
				for(int j=0;j<multiPlayMatch[i].capturePoint.Length;j++)
			{
				// The letter comes from j+65, so j=0 gives "... Point A" and j=2 gives "... Point
				// C"; past 26 points it runs on beyond Z into other characters.
				multiPlayMatch[i].capturePoint[j].name = multiPlayMatch[i].name + " Point " +(char)(j+65);
			}
		}
	}
}
