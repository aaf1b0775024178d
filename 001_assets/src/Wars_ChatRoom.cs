using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天室
/// </summary>
public class Wars_ChatRoom : Wars_SceneElements
{
	//GUI風格
	public GUISkin guiSkin;
	//聊天室
	public GameObject chatBoard;
	//服務規約
	public GameObject chatRuleAgreementBoard;
	//聊天訊息輸入欄
	public GameObject chatTextFieldObj;
	//聊天訊息內容欄
	public GameObject chatContentFieldObj;
	//修正記錄
	public GameObject patchNote;
	//科技樹
	public GameObject techTree;
	//錯誤提示
	public GameObject messageBox;
	//迷彩
	public GameObject camoBoard;

	//記錄聊天內容的長度
	public static int chatSize = 60;
	//可用的頻道(最大)
	public static int channelSize = 5;
	//聊天室開啟與否
	public bool chatBoardActive;
	//按鍵透明度的最小值
	public float minAlpha;
	//聊天室每行文字的透明度
	public int[] alphaText;
	//使用者設定界面
	public Wars_Settings settingBoard;
	//正在戰鬥的顯示板
	public GameObject battleBoard;

	//按鍵透明度的最大值
	public float maxAlpha = 1.0f;

	//GUI互動組件
	public GUITexture[] guiElements;
	//記錄129-目標頻道到145-Fleet在textUse(總表)中所對應的index
	public int[] buttonText;
	//記錄29-Send Message到40-目標頻道在chatMessageType(聊天訊息總表)中所使用的頻道
	public int[] buttonChannel;
	//記錄48-scroll bar up到52-目標頻道在buttonNumber(動態物件總表)中所對應的index
	public int[] buttonNumber;
	//記錄223-Select Native到239-Terran在dialogue(語系總表)中所對應的index
	public int[] buttonLan;
	//頻道字型顏色
	public Color allColor, allColorDark, nativeColor, nativeColorDark, squadColor, squadColorDark, fleetColor, fleetColorDark, warningColor, announceColor, eventColor;

	//Chat訊息輸入欄
	Rect chatTextField;
	//Chat訊息內容欄
	Rect chatContentField;
	//聊天訊息滾動內容(0-最新)
	int currentPosition;
	//聊天訊息使用頻道(-3系統事件 -2系統公告 -1警告 0全服 1種族 2艦隊 3船団 4私訊)
	int currentType;
	//聊天訊息輸入欄目標頻道
	public int currentChannel;
	//初始化訊息資訊
	static bool init;
	//聊天訊息紀錄
	static string[,] chatMessageName;
	//聊天訊息內容紀錄
	static string[,] chatMessageContent;
	//聊天訊息頻道紀錄
	static int[,] chatMessageType;
	//聊天訊息頻道記錄
	static List<int>[] displayChannel;

	//出聲提示handler
	public Wars_SceneElements outputer;

	//輸入框是否為選中狀態
	public bool focus;

	//聊天所使用的語言
	public int native = 10;

	//聊天訊息輸入欄記錄的資訊
	string inputMessage = string.Empty;

	void Awake()
	{
		//若出聲提示Handler為空，則尋找場景中上的Wars_SceneElements
		if (outputer == null)
		{
			// This needs an object tagged SceneStatus in the scene that carries a
			// Wars_SceneElements.
			outputer = GameObject.FindWithTag("SceneStatus").GetComponent<Wars_SceneElements>();
		}

		#region 取得當前系統的語言

		//取得當前系統的語言
		switch (Application.systemLanguage)
		{
			// Languages that are not listed keep the field default of 10, the English index.
			case SystemLanguage.Afrikaans:
				native = 0; break;
			case SystemLanguage.Arabic:
				native = 1; break;
			case SystemLanguage.Basque:
				native = 2; break;
			case SystemLanguage.Belarusian:
				native = 3; break;
			case SystemLanguage.Bulgarian:
				native = 4; break;
			case SystemLanguage.Catalan:
				native = 5; break;
			case SystemLanguage.Chinese:
				native = 6; break;
			case SystemLanguage.Czech:
				native = 7; break;
			case SystemLanguage.Danish:
				native = 8; break;
			case SystemLanguage.Dutch:
				native = 9; break;
			case SystemLanguage.English:
				native = 10; break;
			case SystemLanguage.Estonian:
				native = 11; break;
			case SystemLanguage.Faroese:
				native = 12; break;
			case SystemLanguage.Finnish:
				native = 13; break;
			case SystemLanguage.French:
				native = 14; break;
			case SystemLanguage.German:
				native = 15; break;
			case SystemLanguage.Greek:
				native = 16; break;
			case SystemLanguage.Hebrew:
				native = 17; break;
			case SystemLanguage.Hungarian:
				native = 18; break;
			case SystemLanguage.Icelandic:
				native = 19; break;
			case SystemLanguage.Indonesian:
				native = 20; break;
			case SystemLanguage.Italian:
				native = 21; break;
			case SystemLanguage.Japanese:
				native = 22; break;
			case SystemLanguage.Korean:
				native = 23; break;
			case SystemLanguage.Latvian:
				native = 24; break;
			case SystemLanguage.Lithuanian:
				native = 25; break;
			case SystemLanguage.Norwegian:
				native = 26; break;
			case SystemLanguage.Polish:
				native = 27; break;
			case SystemLanguage.Portuguese:
				native = 28; break;
			case SystemLanguage.Romanian:
				native = 29; break;
			case SystemLanguage.Russian:
				native = 30; break;
			case SystemLanguage.SerboCroatian:
				native = 31; break;
			case SystemLanguage.Slovak:
				native = 32; break;
			case SystemLanguage.Slovenian:
				native = 33; break;
			case SystemLanguage.Spanish:
				native = 34; break;
			case SystemLanguage.Swedish:
				native = 35; break;
			case SystemLanguage.Thai:
				native = 36; break;
			case SystemLanguage.Turkish:
				native = 37; break;
			case SystemLanguage.Ukrainian:
				native = 38; break;
			case SystemLanguage.ChineseSimplified:
				native = 39; break;
			case SystemLanguage.Vietnamese:
				native = 40; break;
		}
		#endregion

		// This must run before any textUse access below.
		InitializationElements(true);

		//更動GUItext中的部分顏色
		textUse[buttonText[0]].color = allColor;
		textUse[buttonText[1]].color = nativeColorDark;
		textUse[buttonText[2]].color = squadColorDark;
		textUse[buttonText[3]].color = fleetColorDark;
		// Starting one past the end makes GetNextChannel wrap to index 0 and take the first entry
		// that is not -1.
		currentChannel = buttonChannel.Length;
		currentChannel = GetNextChannel();
		currentType = buttonChannel[currentChannel];

		// The message tables are static, so they outlive scene loads. Only the first Awake builds
		// them. Later loads clear row 3 and keep the other rows.
		if (!init)
		{
			chatMessageName = new string[channelSize, chatSize];
			chatMessageContent = new string[channelSize, chatSize];
			chatMessageType = new int[channelSize, chatSize];

			displayChannel = new List<int>[channelSize];
			displayChannel[0] = new List<int>(0);
			displayChannel[0].Add(-3);
			displayChannel[0].Add(-2);
			displayChannel[0].Add(-1);
			displayChannel[0].Add(0);
			displayChannel[0].Add(1);
			displayChannel[0].Add(2);
			displayChannel[0].Add(4);

			displayChannel[1] = new List<int>(0);
			displayChannel[1].Add(-3);
			displayChannel[1].Add(-2);
			displayChannel[1].Add(-1);
			displayChannel[1].Add(1);

			displayChannel[2] = new List<int>(0);
			displayChannel[2].Add(-3);
			displayChannel[2].Add(-2);
			displayChannel[2].Add(-1);
			displayChannel[2].Add(2);

			displayChannel[3] = new List<int>(0);
			displayChannel[3].Add(-3);
			displayChannel[3].Add(-2);
			displayChannel[3].Add(-1);
			displayChannel[2].Add(2);
			displayChannel[3].Add(3);

			displayChannel[4] = new List<int>(0);
			displayChannel[4].Add(-3);
			displayChannel[4].Add(-2);
			displayChannel[4].Add(-1);
			displayChannel[4].Add(4);

			for (int i = 0; i < channelSize; i++)
			{
				for (int j = 0; j < chatSize; j++)
				{
					chatMessageName[i, j] = string.Empty;
					chatMessageContent[i, j] = string.Empty;
					chatMessageType[i, j] = 0;
				}
			}
			init = true;
		}
		else
		{
			for (int i = 0; i < chatSize; i++)
			{
				chatMessageName[3, i] = string.Empty;
				chatMessageContent[3, i] = string.Empty;
				chatMessageType[3, i] = 0;
			}

			UpdateChatContent();
		}

		//對總表進行語系的認定
		textUse[0].text = dialogue.sentence[362];
		textUse[1].text = dialogue.sentence[buttonLan[0]];
		textUse[2].text = dialogue.sentence[buttonLan[1]];
		textUse[3].text = dialogue.sentence[buttonLan[2]];
		textUse[4].text = dialogue.sentence[366];
		textUse[13].text = dialogue.sentence[buttonLan[3]];
		textUse[14].text = dialogue.sentence[545];
		textUse[15].text = dialogue.sentence[535];
		textUse[16].text = dialogue.sentence[536];
		UpdateChatContent();

		chatBoardActive = false;

		//更動GUI的位置與大小
		guiSkin.textField.fontSize = SetOnGUIResolution(35);
		chatTextField = chatTextFieldObj.GetComponent<GUITexture>().pixelInset;
		chatTextField = SetOnGUIResolution(transform, chatTextField);
		chatContentField = chatContentFieldObj.GetComponent<GUITexture>().pixelInset;
		chatContentField = SetOnGUIResolution(transform, chatContentField);

		//聊天室功能是否啟動
		if (!chatBoardActive)
		{
			DisableChat();
		}
	}

	protected override void ScreenSizeChanged()
	{
		//更動GUI的位置與大小
		guiSkin.textField.fontSize = SetOnGUIResolution(35);
		chatTextField = chatTextFieldObj.GetComponent<GUITexture>().pixelInset;
		chatTextField = SetOnGUIResolution(transform, chatTextField);
		chatContentField = chatContentFieldObj.GetComponent<GUITexture>().pixelInset;
		chatContentField = SetOnGUIResolution(transform, chatContentField);
	}

	void Update()
	{
		// Mouse and arrow input are ignored while the settings board is open.
		if (settingBoard != null && settingBoard.useSetting)
			return;
		//偵測滑鼠動作
		//移到物件上的光暈偵測
		MousePositionCheck(0, Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			//滑鼠按下的錯覺
			MouseDownCheck(0);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			//滑鼠單擊的偵測
			MouseUpAsButtonCheck(0);
		}

		//偵測上下鍵
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			MoveChatPositionUp();
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			MoveChatPositionDown();
		}
	}

	void OnGUI()
	{
		if (settingBoard != null && settingBoard.useSetting)
			return;
		//中場畫面不會在戰鬥中畫面才啟動聊天室
		if (blackScreen != null && blackScreen.gameObject.activeSelf)
		{
			if (battleBoard != null && !battleBoard.activeSelf)
			{
				return;
			}
			else if (battleBoard == null)
			{
				return;
			}
		}
		//修正記錄未啟用則啟動聊天室
		if (patchNote != null && patchNote.activeSelf)
		{
			return;
		}
		//如果科技樹啟用中，則聊天室功能關閉
		if (techTree != null && techTree.activeSelf)
		{
			return;
		}
		//如果錯誤提示啟用中，則聊天室功能關閉
		if (messageBox != null && messageBox.activeSelf)
		{
			return;
		}
		//如果迷彩板啟用中，則聊天室功能關閉
		if (camoBoard != null && camoBoard.activeSelf)
		{
			return;
		}

		if (chatBoard != null && !chatBoard.activeSelf)
			return;

		//輸入訊息的動作
		if (Input.GetKeyDown(dialogue.keyboardControl.openChatBox) && GUI.GetNameOfFocusedControl() != "ChatText")
		{
			GUI.FocusControl("ChatText");
		}

		// This test ignores the event type, so it can run several times per press. After the first
		// call inputMessage is empty, so the later calls send nothing.
		if (Event.current.keyCode == KeyCode.Return)
		{
			SendChat();
		}

		if (Event.current.keyCode == KeyCode.Tab && Event.current.type == EventType.KeyDown)
		{
			// Tab goes through the same handler as a click on the next usable channel's button.
			MouseButtonUpAsButton(-1, 3, buttonNumber[GetNextChannel()]);
		}

		//聊天訊息輸入欄
		GUI.skin = guiSkin;
		// The name attaches to the next control, so it has to come right before the TextField.
		// Input is capped at 60 characters.
		GUI.SetNextControlName("ChatText");
		if (chatBoardActive)
		{
			inputMessage = GUI.TextField(chatTextField, inputMessage, 60);
		}

		//確認是否為選中狀態
		if (GUI.GetNameOfFocusedControl() == "ChatText")
		{
			focus = true;
		}
		else
		{
			focus = false;
		}

		//取消選中的狀態
		if (Event.current.keyCode == KeyCode.Escape && Event.current.type == EventType.KeyDown)
		{
			GUI.FocusControl(string.Empty);
		}
	}

	/// <summary>
	/// 取得下一個可用的頻道
	/// </summary>
	/// <returns></returns>
	int GetNextChannel()
	{
		int channel = currentChannel;
		//若沒有找到可用頻道則不取得頻道不正常
		for (int i = 0; (channel == currentChannel || buttonChannel[channel] == -1) && i < buttonChannel.Length; i++)
		{
			channel++;
			//當超過最大的頻道時則重頭找
			if (channel >= buttonChannel.Length)
			{
				channel = 0;
			}
		}
		//取得的頻道不為當前頻道，又不等於-1(系統頻道)則回傳頻道
		return channel;
	}

	/// <summary>
	/// 插入聊天內容
	/// </summary>
	/// <param name="name">名稱</param>
	/// <param name="content">內容</param>
	/// <param name="type">頻道</param>
	public void InsertMessage(string name, string content, int type)
	{
		// Names containing these tags, checked without regard to case and in this order, force the
		// system types -1, -2 or -3 whatever type was passed in.
		if (name.ToLower().Contains("uniques"))
		{
			type = -1;
		}
		else if (name.ToLower().Contains("gm"))
		{
			type = -2;
		}
		else if (name.ToLower().Contains("usenpcn"))
		{
			type = -3;
		}

		// Type is used as a row index, so it must be below channelSize. A positive type goes into
		// its own row and row 0. Type 0 goes into row 0 only. A negative type goes into every row.
		// Each insert shifts the row down and drops entry chatSize-1.
		if (type > 0)
		{
			for (int i = chatSize - 1; i > 0; i--)
			{
				chatMessageName[type, i] = chatMessageName[type, i - 1];
				chatMessageContent[type, i] = chatMessageContent[type, i - 1];
				chatMessageType[type, i] = chatMessageType[type, i - 1];
			}
			chatMessageName[type, 0] = name;
			chatMessageContent[type, 0] = content;
			chatMessageType[type, 0] = type;

			for (int i = chatSize - 1; i > 0; i--)
			{
				chatMessageName[0, i] = chatMessageName[0, i - 1];
				chatMessageContent[0, i] = chatMessageContent[0, i - 1];
				chatMessageType[0, i] = chatMessageType[0, i - 1];
			}
			chatMessageName[0, 0] = name;
			chatMessageContent[0, 0] = content;
			chatMessageType[0, 0] = type;
		}
		else if (type == 0)
		{
			for (int i = chatSize - 1; i > 0; i--)
			{
				chatMessageName[type, i] = chatMessageName[type, i - 1];
				chatMessageContent[type, i] = chatMessageContent[type, i - 1];
				chatMessageType[type, i] = chatMessageType[type, i - 1];
			}
			chatMessageName[type, 0] = name;
			chatMessageContent[type, 0] = content;
			chatMessageType[type, 0] = type;
		}
		else
		{
			for (int i = 0; i < channelSize; i++)
			{
				for (int j = chatSize - 1; j > 0; j--)
				{
					chatMessageName[i, j] = chatMessageName[i, j - 1];
					chatMessageContent[i, j] = chatMessageContent[i, j - 1];
					chatMessageType[i, j] = chatMessageType[i, j - 1];
				}
				chatMessageName[i, 0] = name;
				chatMessageContent[i, 0] = content;
				chatMessageType[i, 0] = type;
			}
		}

		// The line is measured as rendered in textUse[5]. It is shortened one character at a time
		// until it fits the content field.
		textUse[5].text = GenerateChatContent(name, content);
		if (textUse[5].GetScreenRect().width > chatContentField.width)
		{
			string chatText = GenerateChatContent(name, content);
			int i = chatText.Length - 1;
			textUse[5].text = chatText.Substring(0, i);
			while (textUse[5].GetScreenRect().width > chatContentField.width)
			{
				i--;
				textUse[5].text = chatText.Substring(0, i);
			}

			// Both branches cut at chatText index i-1. When chatText carries a "name : " prefix,
			// that prefix (name.Length + 3 characters) is subtracted first. For example, name
			// "Bob" with i = 20 keeps 13 characters of content.
			if (!chatText.Equals(content))
			{
				if (type == 0)
				{
					chatMessageContent[0, 0] = content.Substring(0, i - name.Length - 4);
				}

				if (type > 0)
				{
					chatMessageContent[0, 0] = content.Substring(0, i - name.Length - 4);
					chatMessageContent[type, 0] = content.Substring(0, i - name.Length - 4);
				}
				else if (type < 0)
				{
					for (int j = 0; j < channelSize; j++)
						chatMessageContent[j, 0] = content.Substring(0, i - name.Length - 4);
				}
			}
			else
			{
				if (type == 0)
				{
					chatMessageContent[0, 0] = content.Substring(0, i - 1);
				}

				if (type > 0)
				{
					chatMessageContent[0, 0] = content.Substring(0, i - 1);
					chatMessageContent[type, 0] = content.Substring(0, i - 1);
				}
				else if (type < 0
						)
				{
					for (int j = 0; j < channelSize; j++)
						chatMessageContent[j, 0] = content.Substring(0, i - 1);
				}
			}

			// The overflow is inserted again with no name, so it shows bare. Recursion continues
			// until every piece fits.
			InsertMessage(string.Empty, chatText.Substring(i - 1), type);
		}

		UpdateChatContent();
	}

	//送出訊息給Server
	void SendChat()
	{
		// Messages that are empty after trimming are not sent. Newlines become spaces. The message
		// goes out on the current type with the chat language index.
		if (!inputMessage.Trim().Equals(string.Empty))
			outputer.SendChatStringToServer(currentType, native, inputMessage.Trim().Replace("\n", " "));

		inputMessage = string.Empty;
		currentPosition = 0;
	}

	//顯示的聊天內容往上
	void MoveChatPositionUp()
	{
		// Eight lines are visible, so scrolling stops at chatSize-8, which keeps j +
		// currentPosition at or below chatSize-1.
		if (currentPosition < chatSize - 8)
		{
			currentPosition++;
			UpdateChatContent();
		}
	}

	//顯示的聊天內容往下
	void MoveChatPositionDown()
	{
		if (currentPosition > 0)
		{
			currentPosition--;
			UpdateChatContent();
		}
	}

	//更新聊天訊息內容
	public void UpdateChatContent()
	{
		int j = 0;
		// textUse 5 to 12 are the eight visible lines, newest first, read from row currentType. A
		// type matching no colour keeps the line's previous colour.
		for (int i = 5; i < 13; i++)
		{
			textUse[i].text = string.Empty;
			if (j < chatSize)
			{
				textUse[i].text = GenerateChatContent(chatMessageName[currentType, j + currentPosition], chatMessageContent[currentType, j + currentPosition]);
				if (chatMessageType[currentType, j + currentPosition] == buttonChannel[0])
				{
					textUse[i].color = allColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == buttonChannel[1])
				{
					textUse[i].color = nativeColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == buttonChannel[2])
				{
					textUse[i].color = squadColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == buttonChannel[3])
				{
					textUse[i].color = fleetColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == -1)
				{
					textUse[i].color = warningColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == -2)
				{
					textUse[i].color = announceColor;
				}
				else if (chatMessageType[currentType, j + currentPosition] == -3)
				{
					textUse[i].color = eventColor;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// 產生出聊天訊息
	/// </summary>
	/// <param name="name">姓名</param>
	/// <param name="content">訊息</param>
	/// <returns></returns>
	string GenerateChatContent(string name, string content)
	{
		// Nameless continuation lines and system names are shown without the "name : " prefix.
		if (name.Equals(string.Empty))
		{
			return content;
		}

		if (name.ToLower().Contains("uniques"))
		{
			return content;
		}
		else if (name.ToLower().Contains("gm"))
		{
			return content;
		}
		else if (name.ToLower().Contains("usenpcn"))
		{
			return content;
		}
		return name + " : " + content;
	}

	/// <summary>
	/// The chat opens only after the rule agreement has been stored. With AlwaysChat set, the board
	/// stays up and its autoLoad buttons are shown again.
	/// </summary>
	public void ActiveChat()
	{
		//若有同意聊天室規範則聊天室準備
		if (PlayerPrefs.GetInt("chatRuleAgreement") != 0)
		{
			chatBoardActive = true;
			//若沒有開啟一律顯示聊天室功能
			if (PlayerPrefs.GetInt("AlwaysChat") == 0)
			{
				chatBoard.SetActive(true);
			}
			else
			{
				//若聊天室是被啟動中時則不更新聊天室
				if (!chatBoard.activeInHierarchy)
					chatBoard.SetActive(true);

				for (int i = 0; i < clickButton.Length; i++)
				{
					if (clickButton[i].autoLoad)
					{
						clickButton[i].gameObject.SetActive(true);
					}
				}
			}
			currentPosition = 0;
		}
	}

	/// <summary>
	/// With AlwaysChat off the whole board is hidden. With it on, the board stays and every button
	/// on it is hidden.
	/// </summary>
	public void DisableChat()
	{
		chatBoardActive = false;
		if (PlayerPrefs.GetInt("AlwaysChat") == 0)
		{
			chatBoard.SetActive(false);
		}
		else
		{
			for (int i = 0; i < clickButton.Length; i++)
			{
				clickButton[i].gameObject.SetActive(false);
			}
		}
	}

	public override void MouseButtonUpAsButton(int mouseID, int type, int button)
	{
		//第3種是選項-滑鼠單擊
		if (type == 3)
		{
			//按鈕1 = Send聊天訊息
			if (button == 1)
			{
				SendChat();
			}
			//按鈕5 = X關閉聊天室
			else if (button == 5)
			{
				DisableChat();
				if (outputer != null)
				{
					outputer.ChatBoardClosed();
					
					// The server is told the player left only when the chat is not kept always on.
					if (PlayerPrefs.GetInt("AlwaysChat") == 0)
					{
						outputer.PlayerLeaveChatRoom(native, dialogue.number);
					}
				}
			}
			//按鈕11 = 全服頻道
			else if (button == buttonNumber[0])
			{

				// Each channel button resets the scroll, picks its type from buttonChannel, and
				// highlights its own label while dimming the other three.
				currentPosition = 0;
				currentType = buttonChannel[0];
				currentChannel = 0;
				textUse[4].color = allColor;
				//更改頻道選單的顏色
				textUse[buttonText[0]].color = allColor;
				textUse[buttonText[1]].color = nativeColorDark;
				textUse[buttonText[2]].color = squadColorDark;
				textUse[buttonText[3]].color = fleetColorDark;
				UpdateChatContent();
			}
			//按鈕12 = 種族頻道
			else if (button == buttonNumber[1])
			{
				currentPosition = 0;
				currentType = buttonChannel[1];
				currentChannel = 1;
				textUse[4].color = nativeColor;

				//更改頻道選單的顏色
				textUse[buttonText[0]].color = allColorDark;
				textUse[buttonText[1]].color = nativeColor;
				textUse[buttonText[2]].color = squadColorDark;
				textUse[buttonText[3]].color = fleetColorDark;
				UpdateChatContent();
			}
			//按鈕13 = 艦隊頻道
			else if (button == buttonNumber[2])
			{
				currentPosition = 0;
				currentType = buttonChannel[2];
				currentChannel = 2;
				textUse[4].color = squadColor;

				//更改頻道選單的顏色
				textUse[buttonText[0]].color = allColorDark;
				textUse[buttonText[1]].color = nativeColorDark;
				textUse[buttonText[2]].color = squadColor;
				textUse[buttonText[3]].color = fleetColorDark;
				UpdateChatContent();
			}
			//按鈕14 = 船團頻道
			else if (button == buttonNumber[3])
			{
				currentPosition = 0;
				currentType = buttonChannel[3];
				currentChannel = 3;
				textUse[4].color = fleetColor;

				//更改頻道選單的顏色
				textUse[buttonText[0]].color = allColorDark;
				textUse[buttonText[1]].color = nativeColorDark;
				textUse[buttonText[2]].color = squadColorDark;
				textUse[buttonText[3]].color = fleetColor;
				UpdateChatContent();
			}
			//按鈕-同意服務條款
			else if (button == 7)
			{
				// The agreement is stored first so that ActiveChat's check passes.
				PlayerPrefs.SetInt("chatRuleAgreement", 1);
				chatRuleAgreementBoard.SetActive(false);
				ActiveChat();
			}
			//按鈕-不同意服務條款
			else if (button == 8)
			{
				chatRuleAgreementBoard.SetActive(false);
			}
		}
	}
}
