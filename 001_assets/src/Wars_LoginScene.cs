/*
 * Runs a login and registration screen behind a slowly moving background camera. Update sweeps the
 * camera through a randomly chosen viewpoint, fading a dark overlay in and out at each switch, and
 * passes pointer and touch input to the inherited button checks. OnGUI draws the text fields, and
 * MouseButtonUpAsButton checks the input, then opens a server connection after setting
 * connectionStage. The network service calls back LoginDataRequest, which sends login or
 * registration data and moves the stage on; the later callbacks read the stage to pick the next
 * step. Handlers are subscribed in Awake and removed just before the next level loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

/// <summary>
/// Relies on inherited members (textUse, clickButton, dialogue, messageBuffer, blackScreen,
/// ShowMessageBox, ClearTopMessage, SetOnGUIResolution) for labels, buttons, message boxes and
/// shared session data.
/// </summary>
public class Wars_LoginScene : Wars_SceneElements {
	
	public GUISkin loginGUI;
	public GameObject login;
	public GameObject regist;
	public Wars_Settings settingBoard;
	public GameObject inviterText;
	/// <summary>
	/// Sent as a parameter with every login and registration request.
	/// </summary>
	public static string versionCode = "v1.63";
	public Transform camTrans;
	/// <summary>
	/// Needs at least two entries: SetRandomCamRot keeps drawing until it gets an index different
	/// from camLastPos, so a single entry would never end its loop after the first call.
	/// </summary>
	public CameraRotationSet[] camSet;
	public GUITexture camBlack;
	public AudioSource bgm;
	public GameObject superBoard;
	/// <summary>
	/// camRotValue is the progress from 0 to 1 through the current viewpoint, and timeRot is how
	/// many seconds that pass takes.
	/// </summary>
	public float camRotValue , timeRot = 5.0f;
	public int camRotDir = 1;
	private float camX , posDis;
	/// <summary>
	/// Starts at -1 so the first draw in SetRandomCamRot accepts any index.
	/// </summary>
	private int camLastPos = -1;
	/// <summary>
	/// x is the starting yaw and y is the yaw span, both as returned by
	/// CameraRotationSet.SetCamPos.
	/// </summary>
	public Vector2 rotData = Vector2.zero;
	public string username = string.Empty;
	public string password = string.Empty;
	private string usernameReg = string.Empty;
	private string passwordReg = string.Empty;
	private string repassReg = string.Empty;
	private string sepassReg = string.Empty;
	private string inviter = string.Empty;
	private string targetScene = string.Empty;
	/// <summary>
	/// Given in design units; Awake converts each rect against the login or regist panel transform
	/// before OnGUI uses it.
	/// </summary>
	public Rect usernameField = new Rect(140.8268f , 127.0f , 360f , 58.54f);
	public Rect passwordField = new Rect(140.8268f , 3.0f , 360f , 58.54f);
	public Rect usernameRegField = new Rect(85f , 223f , 360f , 58.54f);
	public Rect passwordRegField = new Rect(85f , 150f , 360f , 58.54f);
	public Rect repassRegField = new Rect(85f , -8f , 360f , 58.54f);
	public Rect sepassRegField = new Rect(85f , -90f , 360f , 58.54f);
	public Rect inviterRegField = new Rect(88f , -165f , 360f , 58.54f);
	private bool changeScene;
	private int textFieldSize;
	private bool haveInviter;
	/// <summary>
	/// Opened by message 151, message 278 and button 16; UpdateGameWithLink replaces it with the
	/// address the server sends.
	/// </summary>
	private string link = "https://play.google.com/store/apps/details?id=com.example.game";
	private bool started;
	/// <summary>
	/// Feeds SecureRange, which builds the generated quick-registration passwords.
	/// </summary>
	private static readonly RNGCryptoServiceProvider secureRandom = new RNGCryptoServiceProvider();

	public float userInput , userOutput;
	[System.Serializable]
	public class CameraRotationSet
	{
		public Transform[] pos;
		public float camHeight;
		public float camDis;
		public float camRotX;
		public float camRotXend;
		public float rotationMax;
		public float rotationMin;
		public Vector2 timeUse;
		public bool parenting;
		public bool lookTarget;
		public Transform target;
		
		/// <summary>
		/// Puts the camera at pos[1] when max is set and two points exist, otherwise at pos[0].
		/// Parenting then snaps it to pos[0]'s origin either way. It sets the yaw to rotationMin or
		/// rotationMax and returns (start yaw, span); for example min 10 and max 70 with max set
		/// give yaw 70 and return (70, 60).
		/// </summary>
		public Vector2 SetCamPos(Transform cam , bool max)
		{
			if(pos.Length > 1)
			{
				cam.position = !max ? pos[0].position : pos[1].position;
			}
			else
			{
				
				cam.position = pos[0].position;
			}
			
			if(parenting)
			{
				cam.parent = pos[0];
				cam.localPosition = Vector3.zero;
			}
			else
			{
				cam.parent = null;
			}
			
			cam.localEulerAngles = new Vector3(0f , !max ? rotationMin : rotationMax , 0f);
			return new Vector2( !max ? rotationMin : rotationMax  , rotationMax - rotationMin);
		}
	}
	
	/// <summary>
	/// Picks a new viewpoint and a random direction. rotateRight 1 gives camRotDir +1 and a start
	/// at rotationMin, so Update sweeps upward; 0 gives -1 and a start at rotationMax, sweeping
	/// down. With min 10 and max 70 going right, the yaw at progress 0.5 is 10 + 0.5 * 60 = 40.
	/// </summary>
	void SetRandomCamRot()
	{
		int setIndex = camLastPos;
		
		while(camLastPos == setIndex)
		{
			setIndex = UnityEngine.Random.Range(0 , camSet.Length);
		}
		
		camLastPos = setIndex;
		
		int rotateRight = UnityEngine.Random.Range(0 , 2);
		
		timeRot = UnityEngine.Random.Range(camSet[setIndex].timeUse.x , camSet[setIndex].timeUse.y);
		camRotDir = rotateRight  != 0 ? 1 :-1;
		rotData = camSet[setIndex].SetCamPos(camTrans , rotateRight == 0);
		
		// Offsets the main camera inside camTrans by the set's height and distance, so camTrans
		// acts as the pivot.
		Camera.main.transform.localPosition = new Vector3(0f , camSet[setIndex].camHeight , camSet[setIndex].camDis);
		// Starting pitch for Update: rightward passes go from camRotX toward camRotXend, leftward
		// passes go back from camRotXend toward camRotX.
		camX = rotateRight != 0 ? camSet[setIndex].camRotX : camSet[setIndex].camRotXend;
		Camera.main.transform.localEulerAngles = new Vector3(camSet[setIndex].camRotX , 0f , 0f);
		
		if(camSet[setIndex].pos.Length > 1)
		{
			// Path length between the two points; Update divides it by timeRot so the move takes
			// the whole pass.
			posDis = Vector3.Distance(camSet[setIndex].pos[0].position , camSet[setIndex].pos[1].position);
		}
	}
	
	/// <summary>
	/// Subscribes the network handlers first, so callbacks can arrive from the start; it then
	/// scales the GUI, picks the first viewpoint and fills the labels.
	/// </summary>
	void Awake () {
		InitializationElements(true);
		AddNetworkEvent();
		
		if(camBlack != null)
		{
			camBlack.gameObject.SetActive(false);
			// Stretched one pixel past the screen so the overlay covers the edges.
			camBlack.pixelInset = new Rect(0f , 0f , Screen.width + 1 ,Screen.height + 1);
		}
		
		// Saves the skin's original font size so OnApplicationQuit can put it back after the
		// scaled size replaces it.
		textFieldSize = loginGUI.textField.fontSize;
		loginGUI.textField.fontSize = SetOnGUIResolution(35);
		usernameField = SetOnGUIResolution(login.transform , usernameField);
		passwordField = SetOnGUIResolution(login.transform , passwordField);
		usernameRegField = SetOnGUIResolution(regist.transform , usernameRegField);
		passwordRegField = SetOnGUIResolution(regist.transform , passwordRegField);
		repassRegField = SetOnGUIResolution(regist.transform , repassRegField);
		sepassRegField = SetOnGUIResolution(regist.transform , sepassRegField);
		inviterRegField = SetOnGUIResolution(regist.transform , inviterRegField);
		
		SetRandomCamRot();
		
		blackScreen.GetComponent<GUITexture>().color = new Color(0.5f ,0.5f ,0.5f ,0.5f);
		textUse[1].text = dialogue.sentence[137];
		textUse[2].text = dialogue.sentence[182];
		// Sentences hold a literal backslash-n, which is turned into a real line break for the
		// multi-line labels.
		textUse[3].text = dialogue.sentence[191].Replace("\\n" , "\n");
		textUse[3].text = dialogue.sentence[191].Replace("\\n" , "\n");
		textUse[15].text = dialogue.sentence[192].Replace("\\n" , "\n");
		textUse[4].text = dialogue.sentence[249];
		textUse[6].text = dialogue.sentence[193].Replace("\\n" , "\n");
		textUse[5].text = textUse[7].text = dialogue.sentence[194].Replace("\\n" , "\n");
		textUse[8].text = dialogue.sentence[195].Replace("\\n" , "\n");
		textUse[9].text = dialogue.sentence[196].Replace("\\n" , "\n");
		textUse[10].text = dialogue.sentence[197].Replace("\\n" , "\n");
		textUse[12].text = dialogue.sentence[198].Replace("\\n" , "\n");
		textUse[13].text = dialogue.sentence[199].Replace("\\n" , "\n");
		textUse[14].text = dialogue.sentence[200].Replace("\\n" , "\n");
		textUse[16].text = dialogue.sentence[201].Replace("\\n" , "\n");
		textUse[17].text = dialogue.sentence[205];
		textUse[18].text = dialogue.sentence[205];
		textUse[21].text = dialogue.sentence[191];
		textUse[22].text = dialogue.sentence[192];
		textUse[23].text = dialogue.sentence[258];
		textUse[24].text = dialogue.sentence[259].Replace("\\n" , "\n");
		textUse[27].text = dialogue.sentence[172];
		textUse[25].text = dialogue.sentence[173];
		textUse[26].text = dialogue.sentence[174];
		
		// The remember-email and remember-password checkboxes show their pressed texture when the
		// stored flag is 1.
		if(PlayerPrefs.GetInt("RememberEmail") == 1)
		{
			clickButton[8].GetComponent<GUITexture>().texture = clickButton[8].mclick;
		}
		else
		{
			clickButton[8].GetComponent<GUITexture>().texture = clickButton[8].normal;
		}
		
		if(PlayerPrefs.GetInt("RememberPassword") == 1)
		{
			clickButton[11].GetComponent<GUITexture>().texture = clickButton[11].mclick;
		}
		else
		{
			clickButton[11].GetComponent<GUITexture>().texture = clickButton[11].normal;
		}
		
		// Button 13 is shown only when the system language is Chinese.
		if(Application.systemLanguage == SystemLanguage.Chinese)
		{
			clickButton[13].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only the font size is recomputed when the screen size changes.
	/// </summary>
	protected override void ScreenSizeChanged()
	{
		loginGUI.textField.fontSize = SetOnGUIResolution(35);
	}

	/// <summary>
	/// Progress grows by deltaTime / timeRot, so it reaches 1 after timeRot seconds.
	/// </summary>
	void Update () {
		
		camRotValue += (1 / timeRot) * Time.deltaTime;
		
		if(camBlack != null)
		{
			// The first 1/timeRot of progress (one second) fades the overlay from alpha 0.5 to 0.
			// The last second, from (timeRot-1)/timeRot onward, fades it back up to 0.5. With
			// timeRot 5 the fade-in ends at 0.2, and at progress 0.9 the alpha is (0.9-0.8)/0.2 *
			// 0.5 = 0.25.
			if(camRotValue <= (1 / timeRot))
			{
				if(!camBlack.gameObject.activeSelf)
				{
					camBlack.gameObject.SetActive(true);
				}
				camBlack.color = new Color(0.5f , 0.5f , 0.5f , (1f - (camRotValue / (1/timeRot))) * 0.5f);
			}
			else if(camRotValue >= ((1 / timeRot) * (timeRot - 1)))
			{
				if(!camBlack.gameObject.activeSelf)
				{
					camBlack.gameObject.SetActive(true);
				}
				camBlack.color = new Color(0.5f , 0.5f , 0.5f ,((camRotValue - ((1 / timeRot) * (timeRot - 1))) / (1 / timeRot)) * 0.5f);
			}
		}
		
		// Yaw is the start plus progress times span, signed by direction.
		camTrans.eulerAngles = new Vector3(0f , rotData.x + (camRotValue * rotData.y) * camRotDir , 0f);
		
		if(camSet[camLastPos].pos.Length > 1)
		{
			if(camSet[camLastPos].parenting)
			{
				// Heads for pos[1] on rightward passes and pos[0] on leftward ones; SetCamPos
				// started the camera at the opposite point.
				camTrans.localPosition = Vector3.MoveTowards(camTrans.localPosition , camSet[camLastPos].pos[camRotDir <= 0 ? 0 : 1].localPosition , (posDis / timeRot) * Time.deltaTime);
			}
			else
			{
				camTrans.position = Vector3.MoveTowards(camTrans.position , camSet[camLastPos].pos[camRotDir <= 0 ? 0 : 1].position , (posDis / timeRot) * Time.deltaTime);
			}
		}
		
		// LookAt overrides the yaw set above whenever the set has a target.
		if(camSet[camLastPos].lookTarget)
		{
			camTrans.LookAt(camSet[camLastPos].target.position);
		}
		
		if(camSet[camLastPos].camRotX != camSet[camLastPos].camRotXend)
		{
			// Pitch goes linearly between camRotX and camRotXend; for example camRotX 10 and
			// camRotXend 30 at progress 0.5 give 20 on either pass.
			Camera.main.transform.localEulerAngles = new Vector3(camX + ((camSet[camLastPos].camRotXend - camSet[camLastPos].camRotX) * camRotValue) * camRotDir ,0f , 0f);
		}
		
		// At the end of a pass the progress resets and a different viewpoint is drawn.
		if(camRotValue >= 1f)
		{
			camRotValue = 0f;
			SetRandomCamRot();
		}
		
		// Intro fade: the loading overlay loses 1 alpha per second, and its text alpha is capped
		// at 0.5. At zero the overlay texture is unloaded unless it is the blackScreen texture,
		// and started becomes true, which enables OnGUI and the button handler.
		if(!started)
		{
			dialogue.guiTexture.color = new Color(0.5f , 0.5f , 0.5f , dialogue.guiTexture.color.a - Time.deltaTime * 1f);
			dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r , dialogue.loadingText[0].color.g , dialogue.loadingText[0].color.b , dialogue.guiTexture.color.a >= 0.5f ? 0.5f : dialogue.guiTexture.color.a);
			
			if(dialogue.guiTexture.color.a <= 0f)
			{
				dialogue.guiTexture.color = new Color(0.5f , 0.5f , 0.5f , 0f);
				dialogue.guiTexture.enabled = false;
				dialogue.loadingText[0].gameObject.SetActive(false);
				if(dialogue.guiTexture.texture != blackScreen.texture)
				{
					Resources.UnloadAsset(dialogue.guiTexture.texture);
				}
				dialogue.guiTexture.texture = null;
				Resources.UnloadUnusedAssets();
				started = true;
				if(dialogue.disConnection)
				{
					ShowMessageBox(47 , 2 , true);
					dialogue.disConnection = false;
				}
			}
		}
		else if(changeScene)
		{
			if(dialogue.guiTexture.texture == null)
			{
				dialogue.guiTexture.enabled = true;
				dialogue.guiTexture.texture = Resources.Load<Texture>(dialogue.loadScreen[UnityEngine.Random.Range(0 ,dialogue.loadScreen.Length)]);
				dialogue.loadingText[0].gameObject.SetActive(true);
				
			}
			dialogue.guiTexture.color = new Color(0.5f , 0.5f , 0.5f , dialogue.guiTexture.color.a + Time.deltaTime * 0.2f);
			dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r , dialogue.loadingText[0].color.g , dialogue.loadingText[0].color.b , dialogue.guiTexture.color.a);
			bgm.volume = Mathf.Clamp(0.5f - dialogue.guiTexture.color.a , 0f , 0.5f);
			
			if(dialogue.guiTexture.color.a >= 0.5f)
			{
				// Alpha is forced to 2 so it stays at or above the threshold.
				dialogue.guiTexture.color = new Color(0.5f , 0.5f , 0.5f , 2f);
				textUse[0].gameObject.SetActive(true);
				// Unsubscribes before loading, so the service stops calling this scene's handlers
				// once the level is replaced.
				RemoveNetWorkEvent();
				Application.LoadLevel(targetScene);
			}
		}
		else
		{
			// The mouse uses pointer index 0, and each touch uses its own index, so the first
			// touch and the mouse share index 0.
			MousePositionCheck(0 , Input.mousePosition);
			if(Input.GetMouseButtonDown(0))
			{
				MouseDownCheck(0);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				MouseUpAsButtonCheck(0);
			}
			for(int i = 0; i < Input.touchCount ; i++)
			{
				MousePositionCheck(i , new Vector3(Input.GetTouch(i).position.x , Input.GetTouch(i).position.y , 0f));
				
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					MouseDownCheck(i);
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					MouseUpAsButtonCheck(i);
				}
			}
			
			userOutput = userInput / scaleRatios;
			
			// While connected, the timer calls LoginDataRequest(false) once, after 15 seconds; it
			// resets only on disconnect, so it fires once per connected stretch.
			if(PhotonGlobal.PS.ServerConnected)
			{
				if(loginRequestTimer <= 15f)
				{
					loginRequestTimer += Time.deltaTime;
					
					if(loginRequestTimer >= 15f)
					{
						LoginDataRequest(false);
					}
				}
			}
			else
			{
				loginRequestTimer = 0f;
			}
		}
	}
	
	/// <summary>
	/// Uses the same fade-out path as a successful login, but targets the title scene.
	/// </summary>
	public void RestartScene()
	{
		changeScene = true;
		targetScene = "TitleWars";
	}
	/// <summary>
	/// Stages: 0 idle; 1, 2 and 3 wait to send a login, registration or quick start; 4 and 5 have
	/// sent a login or registration; 6 and 7 have sent a quick login or quick registration; 8 is
	/// logged in.
	/// </summary>
	private int connectionStage;
	/// <summary>
	/// Fields are drawn only after the intro fade, for the active panel, and while no message box
	/// is open. Text length is capped at 50 and passwords at 16.
	/// </summary>
	void OnGUI()
	{
		if(!started)
		{
			return;
		}
		
		GUI.skin = loginGUI;
		if(login.activeSelf)
		{
			if(!messBoxBg.gameObject.activeSelf)
			{
				username = GUI.TextField(usernameField , username , 50);
				// "*"[0] is the mask character '*'.
				password = GUI.PasswordField(passwordField , password , "*"[0] , 16);
			}
		}
		else if(regist.activeSelf)
		{
			if(!messBoxBg.gameObject.activeSelf)
			{
				usernameReg = GUI.TextField(usernameRegField , usernameReg , 50);
				passwordReg = GUI.PasswordField(passwordRegField , passwordReg , "*"[0] , 16);
				repassReg = GUI.PasswordField(repassRegField , repassReg , "*"[0] , 16);
				if(haveInviter)
				{
					inviter = GUI.TextField(inviterRegField , inviter , 50);
				}
			}
		}
	}
	
	/// <summary>
	/// Type 1 clicks are message-box buttons, handled by the id of the top message in
	/// messageBuffer. Type 3 clicks are scene buttons, blocked while the settings board is open.
	/// </summary>
	public override void MouseButtonUpAsButton(int mouseID , int type , int button)
	{
		if(!started)
		{
			return;
		}
		if(type == 1)
		{
			if(button == 0)
			{
				// && binds tighter than ||, so this matches ids 0 to 16 or exactly 47.
				if(messageBuffer[0].message >= 0 && messageBuffer[0].message <= 16 || messageBuffer[0].message == 47)
				{
					messBoxBg.gameObject.SetActive(false);
					ClearTopMessage();
				}
				else if(messageBuffer[0].message == 151)
				{
					ClearTopMessage();
					Application.OpenURL(link);
				}
				else if(messageBuffer[0].message == 260)
				{
					// Message 260's confirm button starts the quick-start path: stage 3, then a
					// connect.
					ClearTopMessage();
					ShowMessageBox(10 , 1 , true);
					connectionStage = 3;
					dialogue.conUse = 0;
					PhotonGlobal.PS.Connect("203.0.113.10" , 3478 , "NFLServer");
				}
				else if(messageBuffer[0].message == 280)
				{
					// Confirming message 280, shown after a quick login or registration, starts
					// the move to Menu.
					changeScene = true;
					targetScene = "Menu";
					ClearTopMessage();
					ShowMessageBox(12 , 1 , true);
					connectionStage = 7;
				}
				else if(messageBuffer[0].message == 278)
				{
					ClearTopMessage();
					Application.OpenURL(link);
				}
				else
				{
					ClearTopMessage();
				}
			}
			else
			{
				ClearTopMessage();
			}
		}
		else if(type == 3)
		{
			if(settingBoard.useSetting)
			{
				return;
			}
			if(button == 0)
			{
				// Opens the login panel and fills the fields from PlayerPrefs when the remember
				// flags are set.
				if(!login.activeSelf)
				{
					login.SetActive(true);
					regist.SetActive(false);
					if(PlayerPrefs.GetInt("RememberEmail") == 1)
					{
						username = PlayerPrefs.GetString("UserEmail");
					}
					
					if(PlayerPrefs.GetInt("RememberPassword") == 1)
					{
						password = PlayerPrefs.GetString("UserP");
					}
				}
			}
			else if(button == 1)
			{
				if(!regist.activeSelf)
				{
					login.SetActive(false);
					regist.SetActive(true);
				}
			}
			else if(button == 2)
			{
				// Ignored while a connection is already in progress, so repeated taps don't start
				// a second connect.
				if(connectionStage != 0)
				{
					return;
				}
				if(username.Length < 1)
				{
					ShowMessageBox(0 , 2 , true);
					return;
				}
				else if(password.Length < 1)
				{
					ShowMessageBox(1 , 2 , true);
					return;
				}
				else if(!CheckEmail(username))
				{
					ShowMessageBox(3 , 2 , true);
					return;
				}
				else if(password.Length < 6)
				{
					ShowMessageBox(4 , 2 , true);
					return;
				}
				else if(!CheckEngNum(password))
				{
					ShowMessageBox(6 , 2 , true);
					return;
				}
				
				// Credentials are saved before connecting, and only when the matching remember
				// flag is set.
				if(PlayerPrefs.GetInt("RememberEmail") == 1)
				{
					PlayerPrefs.SetString("UserEmail" , username);
				}
				
				if(PlayerPrefs.GetInt("RememberPassword") == 1)
				{
					PlayerPrefs.SetString("UserP" , password);
				}
				
				ShowMessageBox(10 , 1 , true);
				connectionStage = 1;
				dialogue.conUse = 0;
				// Stage 1 tells LoginDataRequest to send username and password once the service
				// asks for them.
				PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
			}
			else if(button == 3)
			{
				if(login.activeSelf)
				{
					username = string.Empty;
					password = string.Empty;
					login.SetActive(false);
				}
			}
			else if(button == 4)
			{
				// Same checks as login, plus a matching repeat password; an empty inviter is
				// allowed, and a non-empty one must pass CheckName.
				if(usernameReg.Length < 1)
				{
					ShowMessageBox(0 , 2 , true);
					return;
				}
				else if(passwordReg.Length < 1)
				{
					ShowMessageBox(1 , 2 , true);
					return;
				}
				else if(!CheckEmail(usernameReg))
				{
					ShowMessageBox(3 , 2 , true);
					return;
				}
				else if(passwordReg.Length < 6)
				{
					ShowMessageBox(4 , 2 , true);
					return;
				}
				else if(sepassReg.Length > 16)
				{
					ShowMessageBox(5 , 2 , true);
					return;
				}
				else if(!CheckEngNum(passwordReg))
				{
					ShowMessageBox(6 , 2 , true);
					return;
				}
				else if(repassReg != passwordReg)
				{
					ShowMessageBox(8 , 2 , true);
					return;
				}
				else if(sepassReg == passwordReg)
				{
					ShowMessageBox(9 , 2, true);
					return;
				}
				else if(!CheckEngNum(sepassReg))
				{
					ShowMessageBox(7 , 2 , true);
					return;
				}
				else if(!CheckName(inviter) && inviter != string.Empty)
				{
					ShowMessageBox(158 , 2 ,true);
					return;
				}
				
				if(PlayerPrefs.GetInt("RememberEmail") == 1)
				{
					PlayerPrefs.SetString("UserEmail" , usernameReg);
				}
				
				if(PlayerPrefs.GetInt("RememberPassword") == 1)
				{
					PlayerPrefs.SetString("UserP" , passwordReg);
				}
				
				ShowMessageBox(10 , 1 , true);
				connectionStage = 2;
				dialogue.conUse = 0;
				// Stage 2 makes LoginDataRequest send the registration once connected.
				PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
			}
			else if(button == 5)
			{
				if(regist.activeSelf)
				{
					usernameReg = string.Empty;
					passwordReg = string.Empty;
					repassReg = string.Empty;
					sepassReg = string.Empty;
					regist.SetActive(false);
				}
			}
			else if(button == 7)
			{
				Application.Quit();
			}
			else if(button == 9)
			{
				if(!settingBoard.useSetting)
				{
					settingBoard.ActiveSettings();
				}
				login.SetActive(false);
				regist.SetActive(false);
			}
			else if(button == 10)
			{
				if(PlayerPrefs.GetInt("RememberEmail") == 1)
				{
					clickButton[8].GetComponent<GUITexture>().texture = clickButton[8].normal;
					PlayerPrefs.SetInt("RememberEmail" , 0);
				}
				else
				{
					clickButton[8].GetComponent<GUITexture>().texture = clickButton[8].mclick;
					PlayerPrefs.SetInt("RememberEmail" , 1);
				}
			}
			else if(button == 11 || button == 12)
			{
				if(PlayerPrefs.GetInt("RememberPassword") == 1)
				{
					clickButton[11].GetComponent<GUITexture>().texture = clickButton[11].normal;
					PlayerPrefs.SetInt("RememberPassword" , 0);
				}
				else
				{
					clickButton[11].GetComponent<GUITexture>().texture = clickButton[11].mclick;
					PlayerPrefs.SetInt("RememberPassword" , 1);
				}
			}
			else if(button == 13)
			{
				Application.OpenURL("http://m.gamer.com.tw/forum/B.php?bsn=26789");
			}
			else if(button == 14)
			{
				// Hiding the inviter field clears its text, so a hidden value isn't sent with the
				// registration.
				if(inviterText.gameObject.activeSelf)
				{
					inviterText.gameObject.SetActive(false);
					haveInviter = false;
					clickButton[14].GetComponent<GUITexture>().texture = clickButton[14].normal;
					inviter = string.Empty;
				}
				else
				{
					inviterText.gameObject.SetActive(true);
					haveInviter = true;
					clickButton[14].GetComponent<GUITexture>().texture = clickButton[14].mclick;
				}
			}
			else if(button == 15)
			{
				// Shows message 260, whose confirm button starts the quick-start connection.
				ShowMessageBox(260 , 3 , true);
			}
			else if(button == 16)
			{
				Application.OpenURL(link);
			}
			else if(button == 17)
			{
				superBoard.SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Accepts only ASCII digits, letters and the symbols ! # $ % &amp; * + - _ @; an empty string
	/// returns true.
	/// </summary>
	bool CheckEngNum(string engnumonly)
	{
		foreach (int c in engnumonly.ToCharArray())
		{
			if ((c >= 48 && c <= 57) ||
			    (c >= 65 && c <= 90) ||
			    (c >= 97 && c <= 122) ||
			    (c >= 35 && c <= 38) || c == 33 || c == 42 ||
			    c == 43 || c == 45 || c == 95 || c == 64)
			    continue;
			
			return false;
		}
		
		return true;
	}
	
	bool CheckEmail(string email)
	{
		if(email.Length > 50)
		{
			return false;
		}
		if(email.Length <= 5)
		{
			return false;
		}
		
		char[] chars = email.ToCharArray();
		int atPosition = -1;
		
		for(int i = 0 ; i < chars.Length ; i++)
		{
			int code = chars[i];

			if(code == 64)
			{
				if(atPosition < 0)
				{
					atPosition = i;
					if(i == 0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if(code == 27 || code == 22)
			{
				return false;
			}
			if(code < 33 || code > 126)
			{
				return false;
			}
		}
		
		if(atPosition == chars.Length - 1)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Rejects empty names and names containing any listed word (compared in lower case) or an
	/// apostrophe. It also rejects characters that take more than three UTF-8 bytes, ASCII control
	/// and punctuation characters, and names made only of spaces.
	/// </summary>
	public static bool CheckName(string newName)
	{
		if(newName.Length == 0)
		{
			return false;
		}
		else if(newName.ToLower().Contains("uniques")
		        || newName.ToLower().Contains("unique")
		        || newName.ToLower().Contains("gm")
		        || newName.Contains("'")
		        || newName.ToLower().Contains("usenpcn")
		        || newName.ToLower().Contains("useshipn")
		        || newName.ToLower().Contains("ushipclass")
		        || newName.ToLower().Contains("uselan")
		        || newName.ToLower().Contains("fuck")
		        || newName.ToLower().Contains("fxxk")
		        || newName.ToLower().Contains("fuxk")
		        || newName.ToLower().Contains("fxck")
		        || newName.ToLower().Contains("isis"))
		{
			return false;
		}
		
		int whiteSpace = 0;
		var encoding = new System.Text.UTF8Encoding(true , false);
		char[] chars = newName.ToCharArray();
		for(int i = 0 ; i < chars.Length ; i ++)
		{
			int code = chars[i];
			if(char.GetUnicodeCategory(chars[i]) == System.Globalization.UnicodeCategory.Surrogate)
			{
				if(i < newName.Length - 2)
				{
					if(encoding.GetBytes(chars[i].ToString()).Length + encoding.GetBytes(chars[i + 1].ToString()).Length > 3)
					{
						return false;
					}
				}
				else if(i == newName.Length - 1)
				{
					if(char.IsLowSurrogate(chars[i]))
					{
						return false;
					}
				}
				else
				{
					if(encoding.GetBytes(chars[i].ToString()).Length > 3)
					{
						return false;
					}
				}
			}
			else if(encoding.GetBytes(chars[i].ToString()).Length > 3)
			{
				return false;
			}
			if((code >= 0 && code <= 31) ||
			   (code >= 33 && code <= 47) ||
			   (code >= 58 && code <= 64) ||
			   (code >= 91 && code <= 96) ||
			   (code >= 123 && code <= 127))
				return false;
			
			// Counts spaces; a name is rejected once the count equals its length, so "  " fails on
			// its second space while "a b" passes.
			if(code == 32?(++whiteSpace)>=newName.Length:false)
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Maps the service's status text to a message and resets the stage to 0, so the user can try
	/// again.
	/// </summary>
	private void ConnectionFailed(string status)
	{
		ClearTopMessage();
		if(status == "TimeoutDisconnect")
		{
			ShowMessageBox(14 , 2 , true);
		}
		else if(status == "DisconnectByServerUserLimit")
		{
			ShowMessageBox(140 , 2 , true);
		}
		else
		{
			ShowMessageBox(161 , 2 , true);
		}
		connectionStage = 0;
		Debug.Log("Could not connect to server: " + status);
	}
	
	private void OnConnectedToServer()
	{
		ClearTopMessage();
		ShowMessageBox(11 , 1 , true);
	}
	
	void OnApplicationQuit()
	{
		loginGUI.textField.fontSize = textFieldSize;
	}
	
	bool changingServer;
	/// <summary>
	/// A disconnect caused by LoginDataRequest(true) only clears changingServer. Any other
	/// disconnect during a connection resets the stage and shows message 47.
	/// </summary>
	void DisconnectedFromServer(string statusCode)
	{
		if(connectionStage != 0 && !changingServer)
		{
			ClearTopMessage();
			connectionStage = 0;
			ShowMessageBox(47 , 2 , true);
		}
		else if(changingServer)
		{
			changingServer = false;
		}
	}
	
	/// <summary>
	/// Reads four random bytes as an unsigned int and takes it modulo the span, giving a value in
	/// [min, max); max must be greater than min.
	/// </summary>
	private static int SecureRange(int min , int max)
	{
		byte[] bytes = new byte[4];
		secureRandom.GetBytes(bytes);
		return min + (int)(BitConverter.ToUInt32(bytes , 0) % (uint)(max - min));
	}
	
	/// <summary>
	/// Accounts are "gk", the UTC month and day without padding, then five digits from Unity's
	/// Random. Passwords are one lowercase letter and eight digits from SecureRange, for example
	/// "k40219377", which passes CheckEngNum.
	/// </summary>
	private string RandomReg(bool account)
	{
		string res = string.Empty;
		int i = 0;
		if(account)
		{
			res = "gk" + DateTime.UtcNow.Month.ToString() + DateTime.UtcNow.Day.ToString();
			for(; i < 5 ; i ++)
			{
				res += UnityEngine.Random.Range(0 ,10);
			}
		}
		else
		{
			char ch = (char)SecureRange((int)'a' , (int)('z' + 1));
			res = ch.ToString();
			for(; i < 8 ; i ++)
			{
				res += SecureRange(0 ,10);
			}
		}
		
		return res;
	}
	
	float loginRequestTimer;
	/// <summary>
	/// Called by the service's request event and by the 15-second timer in Update. With
	/// changeServer set, it moves a sent stage back to its waiting stage (4→1, 5→2, 6 or 7→3),
	/// flips dialogue.conUse between 0 and 1 and reconnects. Otherwise it sends data for stages 1
	/// to 3 and moves them on; other stages are ignored.
	/// </summary>
	void LoginDataRequest(bool changeServer)
	{
		if(changeServer)
		{
			if(connectionStage == 4)
			{
				connectionStage = 1;
			}
			else if(connectionStage == 5)
			{
				connectionStage = 2;
			}
			else if(connectionStage == 6 || connectionStage == 7)
			{
				connectionStage = 3;
			}
			// Set before Disconnect, so DisconnectedFromServer treats the coming disconnect as a
			// server change.
			changingServer = true;
			PhotonGlobal.PS.Disconnect();
			if(dialogue.conUse == 0)
			{
				dialogue.conUse = 1;
				PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
			}
			else if(dialogue.conUse == 1)
			{
				dialogue.conUse = 0;
				PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
			}
			return;
		}
		if(connectionStage == 1)
		{
			if(!changeServer)
			{
				LoginDataBack(username , password , versionCode);
				connectionStage = 4;
			}
			else
			{
				changingServer = true;
				if(dialogue.conUse == 0)
				{
					dialogue.conUse = 1;
					PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
				}
				else if(dialogue.conUse == 1)
				{
					dialogue.conUse = 0;
					PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
				}
			}
		}
		else if(connectionStage == 2)
		{
			if(!changeServer)
			{
				NewRegister(usernameReg , passwordReg , inviter , versionCode);
				connectionStage = 5;
			}
			else
			{
				changingServer = true;
				if(dialogue.conUse == 0)
				{
					dialogue.conUse = 1;
					PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
				}
				else if(dialogue.conUse == 1)
				{
					dialogue.conUse = 0;
					PhotonGlobal.PS.Connect("203.0.113.10" , 3478, "NFLServer");
				}
			}
		}
		else if(connectionStage == 3)
		{
			// A device that completed a quick registration logs into the saved account again,
			// which moves to stage 6; otherwise a new random account is registered, which moves to
			// stage 7.
			if(PlayerPrefs.GetInt("QuickReg") == 1)
			{
				username = PlayerPrefs.GetString("QrEmail");
				password = PlayerPrefs.GetString("QrPass");
				
				PlayerPrefs.SetString("UserEmail" , username);
				PlayerPrefs.SetString("UserP" , password);
				
				LoginDataBack(username , password , versionCode);
				
				connectionStage = 6;
			}
			else
			{
				usernameReg = RandomReg(true);
				passwordReg = RandomReg(false);
				inviter = string.Empty;
				NewRegister(usernameReg , passwordReg , inviter , versionCode);
				connectionStage = 7;
			}
		}
	}
	
	/// <summary>
	/// Sets epochStart so that epochStart plus serverTime equals the local time now. For example
	/// 1,000,000 seconds local and 400,000 from the server put it 600,000 seconds after 1970.
	/// </summary>
	void UpdateAndCheckTime(int serverTime)
	{
		DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime epoch = unixEpoch.AddSeconds((int)(DateTime.UtcNow - unixEpoch).TotalSeconds - serverTime);
		dialogue.epochStart = epoch;
		
		DateTime fleetWarStart = new DateTime(2015, 5, 18, 0, 0, 0, DateTimeKind.Utc).AddHours(-8);
		// The offset added here is (now - epochStart) - serverTime, which the lines above make
		// about zero, so the value stays near the fixed start moved back eight hours.
		fleetWarStart = fleetWarStart.AddSeconds((int)(DateTime.UtcNow - dialogue.epochStart).TotalSeconds - serverTime);
		
		Debug.Log(fleetWarStart);
		dialogue.fleetWarStart = fleetWarStart;
	}
	
	/// <summary>
	/// Message 278 shows the board with the current credentials. A failed quick login (stage 6,
	/// message 15) falls back to registering a fresh random account. Any other failure resets the
	/// stage and shows the server's message.
	/// </summary>
	private void FailToConnect(int message)
	{
		if(message == 278)
		{
			connectionStage = 0;
			ClearTopMessage();
			textUse[27].text = dialogue.sentence[172] + "\n\n" + dialogue.sentence[280] + username + "\n" + dialogue.sentence[281] + password;
			superBoard.SetActive(true);
			login.SetActive(false);
			regist.SetActive(false);
		}
		else if(connectionStage == 6 && message == 15)
		{	
			usernameReg = RandomReg(true);
			passwordReg = RandomReg(false);
			inviter = string.Empty;
			NewRegister(usernameReg , passwordReg , inviter , versionCode);
			connectionStage = 7;
		}
		else
		{
			connectionStage = 0;
			ClearTopMessage();
			ShowMessageBox(message , 2 , true);
		}
	}
	
	/// <summary>
	/// Shows the refusal end as day/month/year of epochStart plus timeRefuse, followed by the
	/// sentence for the given message.
	/// </summary>
	private void RefuseToConnect(int message , int timeRefuse)
	{
		ClearTopMessage();
		ShowMessageBox(425 , 1 , true , (dialogue.epochStart.AddSeconds(timeRefuse).Day.ToString() + "/" + dialogue.epochStart.AddSeconds(timeRefuse).Month.ToString() + "/" + dialogue.epochStart.AddSeconds(timeRefuse).Year.ToString() + "\n" + dialogue.sentence[426] + " " + dialogue.sentence[message]));
	}
	
	/// <summary>
	/// Stores the server's link for buttons 16, 151 and 278, then shows the same credentials board
	/// as message 278.
	/// </summary>
	private void UpdateGameWithLink(string newlink)
	{
		link = newlink;
		connectionStage = 0;
		ClearTopMessage();
		textUse[27].text = dialogue.sentence[172] + "\n\n" + dialogue.sentence[280] + username + "\n" + dialogue.sentence[281] + password;
		superBoard.SetActive(true);
		login.SetActive(false);
		regist.SetActive(false);
	}
	
	/// <summary>
	/// After a quick login or quick registration, it stores the player data and shows message 280
	/// with the credentials; confirming that message moves on to Menu. Any other stage stores the
	/// data, including testSub, and starts the scene change at once.
	/// </summary>
	private void LoginedChangeScene(string playerName , string access , int playerNum , int playerProgress , bool testSub)
	{
		Debug.Log(testSub);
		
		if(connectionStage == 6)
		{
			dialogue.playerName = playerName;
			dialogue.playerProgress = playerProgress;
			
			dialogue.acesseToken = access;
			dialogue.number = playerNum;
			
			dialogue.task = 1;
			
			ClearTopMessage();
			ShowMessageBox(280 , 2 , true , username + "\n" + dialogue.sentence[281] + password + "\n" + dialogue.sentence[282]);
		}
		else if(connectionStage == 7)
		{
			// Saves the generated account and turns both remember flags on, so the next quick
			// start logs into it through stage 3.
			PlayerPrefs.SetInt("QuickReg" , 1);
			PlayerPrefs.SetString("QrEmail" , usernameReg);
			PlayerPrefs.SetString("QrPass" , passwordReg);
			PlayerPrefs.SetString("UserEmail" , usernameReg);
			PlayerPrefs.SetString("UserP" , passwordReg);
			PlayerPrefs.SetInt("RememberEmail" , 1);
			PlayerPrefs.SetInt("RememberPassword" , 1);
			
			dialogue.playerName = playerName;
			dialogue.playerProgress = playerProgress;
			
			dialogue.acesseToken = access;
			dialogue.number = playerNum;
			
			dialogue.task = 1;
			ClearTopMessage();
			ShowMessageBox(280 , 2 , true , usernameReg + "\n" + dialogue.sentence[281] + passwordReg + "\n" + dialogue.sentence[282]);
		}
		else
		{
			dialogue.testSub = testSub;
			dialogue.playerName = playerName;
			dialogue.playerProgress = playerProgress;
			
			dialogue.acesseToken = access;
			dialogue.number = playerNum;
			
			changeScene = true;
			targetScene = "Menu";
			ClearTopMessage();
			dialogue.task = 1;
			ShowMessageBox(12 , 1 , true);
			connectionStage = 8;
		}
	}
	
	/// <summary>
	/// Must run before any connect, since every step of the stage machine after Connect depends on
	/// these callbacks.
	/// </summary>
	private void AddNetworkEvent()
	{
		PhotonGlobal.PS.handleLoginDataResquest += new PhotonService.LoginDataResquest(LoginDataRequest);
		PhotonGlobal.PS.handleLoginedChangeScene += new PhotonService.LoginedChangeScene(LoginedChangeScene);
		PhotonGlobal.PS.handleUpdateAndCheckTime += new PhotonService.UpdateAndCheckTime(UpdateAndCheckTime);
		PhotonGlobal.PS.handleFailToConnect += new PhotonService.FailToConnect(FailToConnect);
		PhotonGlobal.PS.handleDisconnectedFromServer += new PhotonService.DisconnectedFromServer(DisconnectedFromServer);
		PhotonGlobal.PS.handleConnectionFailed += new PhotonService.ConnectionFailed(ConnectionFailed);
		PhotonGlobal.PS.handleUpdateGameWithLink += new PhotonService.UpdateGameWithLink(UpdateGameWithLink);
	}
	
	/// <summary>
	/// Each removal builds a new delegate for the same method and target; it removes the
	/// subscription because such delegates compare equal.
	/// </summary>
	private void RemoveNetWorkEvent()
	{
		PhotonGlobal.PS.handleLoginDataResquest -= new PhotonService.LoginDataResquest(LoginDataRequest);
		PhotonGlobal.PS.handleLoginedChangeScene -= new PhotonService.LoginedChangeScene(LoginedChangeScene);
		PhotonGlobal.PS.handleUpdateAndCheckTime -= new PhotonService.UpdateAndCheckTime(UpdateAndCheckTime);
		PhotonGlobal.PS.handleFailToConnect -= new PhotonService.FailToConnect(FailToConnect);
		PhotonGlobal.PS.handleDisconnectedFromServer -= new PhotonService.DisconnectedFromServer(DisconnectedFromServer);
		PhotonGlobal.PS.handleConnectionFailed -= new PhotonService.ConnectionFailed(ConnectionFailed);
		PhotonGlobal.PS.handleUpdateGameWithLink -= new PhotonService.UpdateGameWithLink(UpdateGameWithLink);
	}
	
	/// <summary>
	/// Sends the login operation with keyed parameters: 1 account, 2 password, 3 version and 4
	/// platform.
	/// </summary>
	private void LoginDataBack(string account , string pass , string vCode)
	{
		try
		{
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.LoginDataBack , new Dictionary<byte, object>{{1,account},{2,pass},{3,vCode},{4,Wars_Values.platform}} , true , 0 , true);
		}
		catch(Exception e)
		{
			throw e;
		}
	}
	
	/// <summary>
	/// Registration uses keys 1 account, 2 password, 3 inviter, 4 version and 5 platform.
	/// </summary>
	private void NewRegister(string account , string pass , string inviterName , string vCode)
	{
		try
		{
			PhotonGlobal.PS.Peer.OpCustom((byte)PhotonService.ClientEventCode.NewRegister , new Dictionary<byte, object>{{1,account},{2,pass},{3,inviterName},{4,vCode},{5,Wars_Values.platform}} , true , 0 , true);
		}
		catch(Exception e)
		{
			throw e;
		}
	}
}
