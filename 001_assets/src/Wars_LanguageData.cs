/*
 * Holds the localized text tables and shared session state: player, squad, fleet, settings, key
 * bindings and menu buffers. Awake keeps the object across scene loads. StringToLanguage expands
 * numbered markers in text by looking them up in the sentence, npcName, npcShip and shipName
 * tables. In the editor, OnValidate forces fixed array sizes and clears the squad through
 * ResetSquad. When exportText or importText is ticked, it also writes the tables to, or reads them
 * from, a text file named after the game object. OnApplicationQuit writes a few settings back to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class Wars_LanguageData : MonoBehaviour 
{
	
	public string language = "EN";
	public string[] sentence;
	public string[] shipName;
	public string[] officers;
	public string[] npcName;
	public string[] npcShip;
	public string[] harbourName;
	public string playerName;
	public int conUse;
	public int playerProgress;
	public int number , task , room , group , nation , mission , match , condition , startTime;
	public bool multi;
	public bool needTutorial , needUpgrade;
	
	public int steerControl = 1;
	public bool autoCenter = true;
	public bool autoFire = true;
	public bool showNews = false;
	public bool reliable = true;
	public string acesseToken = string.Empty;
	public float gunSen = 5f , camSen = 5f;
	
	[Serializable]
	public class SQUAD
	{
		public int sqNum;
		public string sqName;
		public int playerPos= -1;
		public int sqID;
		public int battleRating;
		public int[] playerShipSQ;
		public string[] playerNameSQ;
		/// <summary>
		/// There are five flags for six players: ResetSquad maps player i to entry i-1, so the
		/// first player has no ready flag.
		/// </summary>
		public bool[] playerReady;
		public FLEETMEMBER[] playerFleetReferenceSQ;
	}
	
	public SQUAD squad;
	public FLEET fleet;
	
	[Serializable]
	public class FLEET
	{
		public int fID;
		public int fNumber;
		public string fName;
		public string fTag;
		public int fState;
		public int fCreationDate;
		public int fLevel;
		public int fExp;

		public bool fPublic;

		/// <summary>
		/// Starts with an empty name and tag and a member whose pName is empty, so these read as
		/// empty strings rather than null before playerFound is set.
		/// </summary>
		public FLEET()
		{
			fName = string.Empty;
			fTag = string.Empty;
			player = new FLEETMEMBER();
			player.pName = string.Empty;
			playerFound = false;
		}
		public bool isFleetBattleTime;
		
		public bool playerFound;
		public FLEETMEMBER player;
		public int moveTimeRequired;
		public HARBOUR[] harbours;
		
		public int playerListSortMode;
	}
	
	[Serializable]
	public class FLEETMEMBER
	{
		public int pID;
		public int pNum;
		public string pName;
		public int pLoginTime;
		public int pRole;
		
		public bool online;
		public int pLocation;
		public int pFromHarbour;
		public int pToHarbour;
		public int pMoveTime;
	}

	[Serializable]
	public class HARBOUR
	{

		public int ID;
		public int fleetID;
		public string fleetOccupied;
		public string fleetOccupiedTag;

		public int playerCount;
		public int[] playerList;

		public int situation;
		public bool startNotified;
	}
	
	public DateTime fleetWarStart = new DateTime(2015 , 5 , 18 , 0 , 0, 0 , DateTimeKind.Utc).AddHours(-8);
		
	public List<FLEETMEMBER> fleetMemberList = new List<FLEETMEMBER>(50);
	
	public int shipListStart;
	public int shipToTest;
	public bool testSub;
	
	public int eventTimes;
	
	public DateTime epochStart = new DateTime(1970 , 1 , 1 , 0 , 0 , 0 , DateTimeKind.Utc);
	public bool disConnection;
	public string[] loadScreen;
	public GUIText[] loadingText;
	[HideInInspector]
	public GUITexture guiTexture;
	public static bool setLoadText = false;
	
	[Serializable]
	public class KeyboardControl
	{
		public KeyCode forward = KeyCode.W;
		public KeyCode backward = KeyCode.S;
		public KeyCode leftTurn = KeyCode.A;
		public KeyCode rightTurn = KeyCode.D;

		public KeyCode rise = KeyCode.R;
		public KeyCode dive = KeyCode.F;

		public KeyCode focusIn = KeyCode.E;
		public KeyCode focusOut = KeyCode.Q;
		public KeyCode toggleShootMode = KeyCode.T;
		public KeyCode toggleShell = KeyCode.G;
		public KeyCode precision = KeyCode.LeftShift;
		public KeyCode fire = KeyCode.Space;
		public KeyCode lockMouse = KeyCode.LeftAlt;
		public KeyCode lockTarget = KeyCode.F12;
		
		public KeyCode mainWeapon = KeyCode.Alpha1;
		public KeyCode subWeapon = KeyCode.Alpha2;
		public KeyCode specialWeapon = KeyCode.Alpha3;
		public KeyCode aaWeapon = KeyCode.Alpha4;
		public KeyCode dcWeapon = KeyCode.Alpha5;

		public KeyCode observePrev = KeyCode.LeftBracket;
		public KeyCode observeNext = KeyCode.RightBracket;

		public KeyCode togglePeriscope = KeyCode.Keypad0;
		public KeyCode hideUI = KeyCode.Backslash;
		public KeyCode openChatBox = KeyCode.Return;
	}
	public KeyboardControl keyboardControl = new KeyboardControl();
	
	public Wars_MenuFunction.PLAYERDATABUFFER playerData;
	public Wars_MenuFunction.PLAYERSHIPBUFFER[] playerShips = new Wars_MenuFunction.PLAYERSHIPBUFFER[50];
	public Wars_MenuFunction.SHIPRECORD[] shipRecord = new Wars_MenuFunction.SHIPRECORD[50];
	
	public List<Wars_MenuFunction.GUNDATABUFFER> gunBuffer = new List<Wars_MenuFunction.GUNDATABUFFER>(0);
	public Wars_MenuFunction.ARMORBUFFER[] armorBuffer = new Wars_MenuFunction.ARMORBUFFER[50];
	
	public List<Wars_MenuFunction.PLAYERREWARD> reward = new List<Wars_MenuFunction.PLAYERREWARD>(0);
	public Wars_MenuFunction.REXP rEXP = new Wars_MenuFunction.REXP();

	
	/// <summary>
	/// Unity calls this in the editor on load and on inspector edits. An array of the wrong length
	/// is replaced, which loses its contents. ResetSquad then clears the squad every time, so squad
	/// values typed in the inspector never stick. The two toggles are not cleared here, so while
	/// one stays ticked every edit repeats the export or import, with export first.
	/// </summary>
	void OnValidate()
	{
		if(playerShips.Length != 50) playerShips = new Wars_MenuFunction.PLAYERSHIPBUFFER[50];
		if(shipRecord.Length != 50) shipRecord = new Wars_MenuFunction.SHIPRECORD[50];
		if(armorBuffer.Length != 50) armorBuffer = new Wars_MenuFunction.ARMORBUFFER[50];
		
		if(rEXP == null)
		{
			rEXP = new Wars_MenuFunction.REXP();
			rEXP.nationREXP = new int[10];
		}
		else if(rEXP.nationREXP == null || rEXP.nationREXP.Length != 10) rEXP.nationREXP = new int[10];
		
		if(squad == null)
		{
			squad = new SQUAD();
		}
		
		if(squad.playerNameSQ == null || squad.playerNameSQ.Length != 6) squad.playerNameSQ = new string[6];
		if(squad.playerReady == null || squad.playerReady.Length != 5) squad.playerReady = new bool[5];
		if(squad.playerShipSQ == null || squad.playerShipSQ.Length != 6) squad.playerShipSQ = new int[6];
		if(squad.playerFleetReferenceSQ == null || squad.playerFleetReferenceSQ.Length != 6) squad.playerFleetReferenceSQ = new FLEETMEMBER[6];
		
		ResetSquad();
		
		if(exportText) WriteToFile();
		
		if(importText) ReadToFile();
	}
	
	/// <summary>
	/// Sets the ids and position to -1 and empties each slot. The loop runs over playerNameSQ and
	/// uses the same index on playerShipSQ and playerFleetReferenceSQ, so those need at least as
	/// many entries; playerReady needs one fewer.
	/// </summary>
	public void ResetSquad()
	{
		squad.sqID = -1;
		squad.sqNum = -1;
		squad.playerPos = -1;
		squad.sqName = string.Empty;

		for(int i=0 ; i<squad.playerNameSQ.Length ; i++)
		{
			squad.playerNameSQ[i] = string.Empty;
			squad.playerShipSQ[i] = -1;

			if(i > 0) squad.playerReady[i-1] = false;
			squad.playerFleetReferenceSQ[i] = null;
		}
	}
	
	/// <summary>
	/// Expands markers that are followed by a number: LanUse from sentence, UseNPCN from npcName,
	/// UseShipN from npcShip and UShipClass from shipName. The kinds run in that order, so a
	/// sentence pulled in by LanUse may carry the later markers and they still expand. Each kind
	/// stops after 20 passes, and any markers still left stay as written.
	/// </summary>
	public string StringToLanguage(string text)
	{
		string repByLanTemp = text;

		int markerEnd,repLanC = 0;
		string repLanCString;
		while(repByLanTemp.Contains("LanUse") && repLanC < 20)
		{
			// IndexOf plus 5 lands on the last letter of the six-letter marker, so the scan starts
			// right after it; the other loops add the marker length minus one in the same way.
			markerEnd = repByLanTemp.IndexOf("LanUse") + 5;
			repLanCString = string.Empty;
			// The number runs to the next space or to the end of the text, so a marker must be
			// followed by one of these; LanUse12, would hand 12, to int.Parse, which throws.
			for(int i=markerEnd+1;i<repByLanTemp.Length;i++)
			{
				if(repByLanTemp[i].ToString() != " ")
				{
					repLanCString += repByLanTemp[i];
				}
				else
				{
					break;
				}
			}
			repLanC++;
			// Example: in "LanUse3 and LanUse31" the scan takes 3, and the (?!\d) lookahead stops
			// LanUse3 from matching the start of LanUse31. One pass therefore replaces every
			// LanUse3 with sentence[3], and the next pass handles 31. The MatchEvaluator inserts
			// table text literally, with no $ substitution. The trailing Replace turns the two
			// characters backslash and n into real newlines.
			repByLanTemp = Regex.Replace(repByLanTemp , "LanUse" + Regex.Escape(repLanCString) + @"(?!\d)" , m => sentence[int.Parse(repLanCString)]).Replace(@"\n","\n");
		}
		
		repLanC = 0;
		while(repByLanTemp.Contains("UseNPCN") && repLanC < 20)
		{
			markerEnd = repByLanTemp.IndexOf("UseNPCN") + 6;
			repLanCString = string.Empty;
			for(int i=markerEnd+1;i<repByLanTemp.Length;i++)
			{
				if(repByLanTemp[i].ToString() != " ")
				{
					repLanCString += repByLanTemp[i];
				}
				else
				{
					break;
				}
			}
			repLanC++;
			repByLanTemp = Regex.Replace(repByLanTemp , "UseNPCN" + Regex.Escape(repLanCString) + @"(?!\d)" , m => npcName[int.Parse(repLanCString)]).Replace(@"\n","\n");
		}
		
		repLanC = 0;
		while(repByLanTemp.Contains("UseShipN") && repLanC < 20)
		{
			markerEnd = repByLanTemp.IndexOf("UseShipN") + 7;
			repLanCString = string.Empty;
			for(int i=markerEnd+1;i<repByLanTemp.Length;i++)
			{
				if(repByLanTemp[i].ToString() != " ")
				{
					repLanCString += repByLanTemp[i];
				}
				else
				{
					break;
				}
			}
			repLanC++;
			repByLanTemp = Regex.Replace(repByLanTemp , "UseShipN" + Regex.Escape(repLanCString) + @"(?!\d)" , m => npcShip[int.Parse(repLanCString)]).Replace(@"\n","\n");
		}
		
		repLanC = 0;
		while(repByLanTemp.Contains("UShipClass") && repLanC < 20)
		{
			markerEnd = repByLanTemp.IndexOf("UShipClass") + 9;
			repLanCString = string.Empty;
			for(int i=markerEnd+1;i<repByLanTemp.Length;i++)
			{
				if(repByLanTemp[i].ToString() != " ")
				{
					repLanCString += repByLanTemp[i];
				}
				else
				{
					break;
				}
			}
			repLanC++;
			repByLanTemp = Regex.Replace(repByLanTemp , "UShipClass" + Regex.Escape(repLanCString) + @"(?!\d)" , m => shipName[int.Parse(repLanCString)]).Replace(@"\n","\n");
		}
		return repByLanTemp;

	}
	
	public bool exportText;
	public bool importText;

	
	/// <summary>
	/// Indexes loadingText and sentence directly, so both must be filled in the inspector before
	/// play. The first loading text's object is kept across scene loads together with this one.
	/// </summary>
	void Awake()
	{
		if(guiTexture == null) guiTexture = GetComponent<GUITexture>();
		
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(loadingText[0].gameObject);
		loadingText[0].text = sentence[484];
	}
	
	/// <summary>
	/// Each key is written only when the stored value differs, and PlayerPrefs.GetInt returns 0 for
	/// a missing key. So on the first quit, autoCenter true writes 1 while false writes nothing.
	/// NeedTutorial and HasUpgrade are only ever raised to 1 here. A steerControl value other than
	/// 0, 1 or 2 leaves the stored one untouched.
	/// </summary>
	void OnApplicationQuit()
	{
		if(PlayerPrefs.GetInt("NeedTutorial") == 0 && !needTutorial) PlayerPrefs.SetInt("NeedTutorial" , 1);
		
		if(steerControl == 0 && PlayerPrefs.GetInt("SteerControl") != 0) 
		{
			PlayerPrefs.SetInt("SteerControl" , 0);
		}
		else if(steerControl == 1 && PlayerPrefs.GetInt("SteerControl") != 1) 
		{
			PlayerPrefs.SetInt("SteerControl" , 1);
		}
		else if(steerControl == 2 && PlayerPrefs.GetInt("SteerControl") != 2)
		{
			PlayerPrefs.SetInt("SteerControl" , 2);
		}
		
		if(autoCenter && PlayerPrefs.GetInt("AutoCenter") == 0) 
		{
			PlayerPrefs.SetInt("AutoCenter" , 1);
		}
		else if(!autoCenter && PlayerPrefs.GetInt("AutoCenter") == 1) 
		{
			PlayerPrefs.SetInt("AutoCenter" , 0);
		}

		if(!needUpgrade && PlayerPrefs.GetInt("HasUpgrade") == 0)
		{
			PlayerPrefs.SetInt("HasUpgrade" , 1);
		}
	}

	/// <summary>
	/// Arrays are reference types, so after this both components share the same tables. Renaming
	/// the game object also changes the file that WriteToFile and ReadToFile use.
	/// </summary>
	public void ReplaceLanguage(Wars_LanguageData newLan)
	{
		gameObject.name = newLan.gameObject.name;
		language = newLan.language;
		
		sentence = newLan.sentence;
		shipName = newLan.shipName;
		officers = newLan.officers;
		npcName = newLan.npcName;
		npcShip = newLan.npcShip;
		harbourName = newLan.harbourName;
	}
	
	
	//--Text to File--
	public void WriteToFile()
	{
		// Creates or overwrites the file in the working directory. Each section is a == Name ==
		// header, a Length line, one NumberFormat-prefixed line per entry and a blank line, which
		// is the layout ReadToFile expects.
		using(System.IO.StreamWriter sw = new System.IO.StreamWriter(gameObject.name + ".txt"))
		{
			sw.WriteLine("== Sentence ==");
			sw.WriteLine("Length : " + sentence.Length.ToString());
			for(int i=0;i<sentence.Length;i++)
			{
				sw.WriteLine(NumberFormat(i) + sentence[i]);
			}
			sw.WriteLine();
			
			Debug.Log("write sentence completed");

			sw.WriteLine("== ShipName ==");
			sw.WriteLine("Length : " + shipName.Length.ToString());
			for(int i=0;i<shipName.Length;i++)
			{
				sw.WriteLine(NumberFormat(i) + shipName[i]);
			}
			sw.WriteLine();
			
			Debug.Log("write shipName completed");

			sw.WriteLine("== NpcName ==");
			sw.WriteLine("Length : " + npcName.Length.ToString());
			for(int i=0;i<npcName.Length;i++)
			{
				sw.WriteLine(NumberFormat(i) + npcName[i]);
			}
			sw.WriteLine();
			
			Debug.Log("write npcName completed");

			sw.WriteLine("== NpcShip ==");
			sw.WriteLine("Length : " + npcShip.Length.ToString());
			for(int i=0;i<npcShip.Length;i++)
			{
				sw.WriteLine(NumberFormat(i) + npcShip[i]);
			}
			sw.WriteLine();
			
			Debug.Log("write npcShip completed");
		}
		
		Debug.Log(gameObject.name + " export completed");
	}
	
	/// <summary>
	/// Pads the index so the prefix is seven characters for 0 to 999, as in "#  7 : ", "# 42 : "
	/// and "#123 : ", which ReadToFile strips with Substring(7). From 1000 up the prefix is eight
	/// characters, so the text read back keeps a leading space.
	/// </summary>
	string NumberFormat(int i)
	{
		if(i < 10)
		{
			return "#  " + i + " : ";
		}
		else if(i < 100)
		{
			return "# " + i + " : ";
		}
		else
		{
			return "#" + i + " : ";
		}
	}
	
	public void ReadToFile()
	{
		ReadToFile(gameObject.name + ".txt");
	}
	
	/// <summary>
	/// Sections must come in the written order, and each Length line sets the new array size. Only
	/// sentence entries may span lines: a line not starting with # is appended, after a newline, to
	/// the entry before it. Any exception, such as a missing file or a bad count, is logged and
	/// returns false. Arrays already replaced stay replaced, so a partial read leaves old and new
	/// tables mixed.
	/// </summary>
	public bool ReadToFile(string fileName)
	{
		try
		{
			using(System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
			{
				sr.ReadLine();
				
				sentence = new string[int.Parse(sr.ReadLine().Substring("Length : ".Length))];
				for(int i=0;i<sentence.Length;i++)
				{
					bool isLineCon = false;
					while(!isLineCon)
					{
						string line = sr.ReadLine();
						if(line.IndexOf('#') == 0)
						{
							sentence[i] = line.Substring(7);
							isLineCon = true;
						}
						else
						{
							sentence[i-1] = sentence[i-1] + "\n" + line;
						}
					}
				}
				// the last sentence's own lines run up to the blank line before the next header
				string lastLine = sr.ReadLine();
				while(sr.Peek() >= 0 && sr.Peek() != '=')
				{
					sentence[sentence.Length-1] = sentence[sentence.Length-1] + "\n" + lastLine;
					lastLine = sr.ReadLine();
				}
				
				Debug.Log("read sentence completed");

				// The loop above stops with the blank separator already read, so this line
				// consumes the == ShipName == header.
				sr.ReadLine();

				shipName = new string[int.Parse(sr.ReadLine().Substring("Length : ".Length))];
				for(int i=0;i<shipName.Length;i++)
				{
					shipName[i] = sr.ReadLine().Substring(7);
				}
				// Skips the blank separator, and the next read skips the following header.
				sr.ReadLine();
				
				Debug.Log("read shipName completed");
				
				sr.ReadLine();

				npcName = new string[int.Parse(sr.ReadLine().Substring("Length : ".Length))];
				for(int i=0;i<npcName.Length;i++)
				{
					npcName[i] = sr.ReadLine().Substring(7);
				}
				sr.ReadLine();
				
				Debug.Log("read npcName completed");
				
				sr.ReadLine();

				npcShip = new string[int.Parse(sr.ReadLine().Substring("Length : ".Length))];
				for(int i=0;i<npcShip.Length;i++)
				{
					npcShip[i] = sr.ReadLine().Substring(7);
				}
				sr.ReadLine();

				Debug.Log("read npcShip completed");

			}
			Debug.Log(gameObject.name + " import completed");
			
			return true;
		}
		catch(Exception e)
		{
			Debug.Log(e);
			return false;
		}
	}
}
