/*
 * Runs the startup scene in three stages. Start picks and saves a language, then loads the
 * matching dialogue handler prefab and initializes the shared scene elements. It then writes
 * default settings and key bindings on a first launch and copies the stored settings into
 * dialogue, before starting billing and ads. Update then works through a step state machine: it
 * fades two logos in and out, then a warning text. After that it either asks about the tutorial or
 * loads the title scene. MouseButtonUpAsButton takes the answer to that prompt and loads the
 * chosen scene.
 */
using UnityEngine;
using System;

public class Wars_LogoScene : Wars_SceneElements {
	// 変数宣言
	public int step = 0;
	/// <summary>
	/// Scaled seconds spent in a hold step; it is reset to 0 when step 2 or step 5 finishes.
	/// </summary>
	public float timer = 0f;
	public int lagest = -1;
	// 変数宣言ここまで

	// ユニティの変数宣言
	public string[] goldCheck;
	public GameObject iabW;
	public GameObject adMobM;
	private bool showUpdate = false;
	/// <summary>
	/// Multiplier on every fade and hold. A click sets it to 7; for example, the 0 to 0.5 logo fade
	/// takes about 1.67 s at speed 1 and about 0.24 s at speed 7.
	/// </summary>
	private float speed = 1f;
	private GUIText useText;
	public GUIText rectText;
	public Texture logoCHI;
	/// <summary>
	/// Index into nonLanguageBG: 0 is the first logo, 1 the second; when logo 1 fades out the
	/// sequence moves on to the text.
	/// </summary>
	private int logoUse;
	// ユニティの変数宣言ここまで

	void Start () {
		// 追加でhandlerを読み込み
		string useLang = "EN";
		// The language is taken from the system language only on the first launch and then saved,
		// so later launches use the saved value, including "CUSTOM".
		if(!PlayerPrefs.HasKey("UseLanguage")){
			Debug.Log("here1");
			useLang = "EN";
			if(Application.systemLanguage == SystemLanguage.Chinese){
				useLang = "ZH";
			}else if(Application.systemLanguage == SystemLanguage.Japanese){
				useLang = "JP";
			}else if(Application.systemLanguage == SystemLanguage.Russian){
				useLang = "RU";
			}
			PlayerPrefs.SetString("UseLanguage",useLang);
			PlayerPrefs.Save();
		}else{
			useLang = PlayerPrefs.GetString("UseLanguage");
		}

		if(useLang == "ZH"){
			nonLanguageBG[0].texture = logoCHI;
		}

		// The prefab path is built from the language code, for example "Logics/Dialogue_JP", so
		// each stored code needs a matching prefab.
		GameObject handler = Instantiate(Resources.Load<GameObject>("Logics/Dialogue_" + useLang)) as GameObject;

		// If the custom file cannot be read, the handler is replaced with the EN one. The saved
		// preference stays "CUSTOM", so this fallback runs again on every launch.
		if(useLang == "CUSTOM"){
			if(!handler.GetComponent<Wars_LanguageData>().ReadToFile("Dialogue_CUSTOM.txt")){
				useLang = "EN";
				Destroy(handler);
				handler = Instantiate(Resources.Load<GameObject>("Logics/Dialogue_" + useLang)) as GameObject;
			}
		}

		// Renaming drops the "(Clone)" suffix that Instantiate adds, so the object name matches
		// the language actually loaded.
		handler.name = "Dialogue_" + useLang;

		// このシーンでの基本要素初期化
		InitializationElements(true);

		// dialogue is used from here on, after the base initialization above; epochStart is the
		// Unix epoch in UTC.
		dialogue.epochStart = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);

		// 警告文初期設定
		textUse[0].text = dialogue.sentence[138].Replace("\\n","\n");
		textUse[1].text = dialogue.sentence[251];
		if(Application.systemLanguage == SystemLanguage.Spanish){
			textUse[0].text = textUse[0].text + "\n\nEstamos haciendo la versión española. Por favor dénos una calificación\npositiva si te gusta jugar el juego en español. ";
		}

		// The fade steps act on the first text, whose stored literal "\n" sequences were turned
		// into real line breaks above.
		useText = textUse[0];

		// チュートリアル要求状態の読み込み
		if(PlayerPrefs.GetInt("NeedTutorial") == 0){
			// GetInt returns 0 for a missing key, so a fresh install asks about the tutorial; the
			// key becomes 1 once the prompt is answered.
			dialogue.needTutorial = true;
		}

		// バージョン情報の読み込み
		if(PlayerPrefs.GetInt("NewToGame01") == 0){
			// First-launch block: it writes every setting and key binding so the reads below find
			// values. It also sets NewToGame16 so the later else branch skips its one-time
			// HitPointAssist step.
			dialogue.needTutorial = true;
			QualitySettings.SetQualityLevel(3,false);
			PlayerPrefs.SetInt("GraphicLevel",3);
			PlayerPrefs.SetInt("NewToGame01",1);
			PlayerPrefs.SetInt("NewToGame16",1);
			PlayerPrefs.SetInt("SteerControl",0);
			PlayerPrefs.SetInt("AutoCenter",1);
			PlayerPrefs.SetInt("AutoFire",1);
			PlayerPrefs.SetInt("CamSen",5);
			PlayerPrefs.SetInt("GunSen",5);
			PlayerPrefs.SetInt("Volume",5);
			PlayerPrefs.SetInt("BGM",1);
			PlayerPrefs.SetInt("HitPointAssist",1);
			PlayerPrefs.SetInt("chatRuleAgreement",0);
			int firstPlayer = PlayerPrefs.GetInt("NeedTutorial",1);

			PlayerPrefs.SetString("forward",KeyCode.W.ToString());
			PlayerPrefs.SetString("backward",KeyCode.S.ToString());
			PlayerPrefs.SetString("leftTurn",KeyCode.A.ToString());
			PlayerPrefs.SetString("rightTurn",KeyCode.D.ToString());
			PlayerPrefs.SetString("rise",KeyCode.R.ToString());
			PlayerPrefs.SetString("dive",KeyCode.F.ToString());
			PlayerPrefs.SetString("focusIn",KeyCode.E.ToString());
			PlayerPrefs.SetString("focusOut",KeyCode.Q.ToString());
			PlayerPrefs.SetString("toggleShootMode",KeyCode.T.ToString());
			PlayerPrefs.SetString("toggleShell",KeyCode.G.ToString());
			PlayerPrefs.SetString("precision",KeyCode.LeftShift.ToString());
			PlayerPrefs.SetString("fire",KeyCode.Space.ToString());
			PlayerPrefs.SetString("lockMouse",KeyCode.LeftAlt.ToString());
			PlayerPrefs.SetString("lockTarget",KeyCode.Mouse0.ToString());
			PlayerPrefs.SetString("mainWeapon",KeyCode.Alpha1.ToString());
			PlayerPrefs.SetString("subWeapon",KeyCode.Alpha2.ToString());
			PlayerPrefs.SetString("specialWeapon",KeyCode.Alpha3.ToString());
			PlayerPrefs.SetString("aaWeapon",KeyCode.Alpha4.ToString());
			PlayerPrefs.SetString("dcWeapon",KeyCode.Alpha5.ToString());
			PlayerPrefs.SetString("observePrev",KeyCode.LeftBracket.ToString());
			PlayerPrefs.SetString("observeNext",KeyCode.RightBracket.ToString());
			PlayerPrefs.SetString("togglePeriscope",KeyCode.Mouse1.ToString());
			PlayerPrefs.Save();
		}else{
			// Players who already have NewToGame01 but not NewToGame16 get HitPointAssist turned
			// on once.
			if(PlayerPrefs.GetInt("NewToGame16") == 0){
				if(PlayerPrefs.GetInt("NewToGame01") != 0){
					PlayerPrefs.SetInt("HitPointAssist",1);
					PlayerPrefs.SetInt("NewToGame16",1);
				}
			}
			showUpdate = true;
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("GraphicLevel"),false);
		}

		dialogue.steerControl = PlayerPrefs.GetInt("SteerControl");
		// Any stored value other than 0 or 1 leaves dialogue.autoCenter as it was.
		if(PlayerPrefs.GetInt("AutoCenter") == 0){
			dialogue.autoCenter = false;
		}else if(PlayerPrefs.GetInt("AutoCenter") == 1){
			dialogue.autoCenter = true;
		}
		
		// アップグレードの情報を得る
		if(PlayerPrefs.GetInt("HasUpgrade")==0){
			dialogue.needUpgrade = true;
		}else{
			dialogue.needUpgrade = false;
		}

		// 自動射撃のON/OFFを読み込む
		if(PlayerPrefs.GetInt("NewToGame1") == 0){
			// NewToGame1 is a separate key from NewToGame01; it forces AutoFire on once for prefs
			// written before that key existed.
			PlayerPrefs.SetInt("AutoFire",1);
			PlayerPrefs.SetInt("NewToGame1",1);
		}
		if(PlayerPrefs.GetInt("AutoFire") == 1){
			dialogue.autoFire = true;
		}else{
			dialogue.autoFire = false;
		}
		
		// The stored value 5 maps to 1.0, so for example 8 gives 1.6; volume uses /10, so the
		// default 5 gives 0.5.
		dialogue.camSen = PlayerPrefs.GetInt("CamSen") / 5f;
		dialogue.gunSen = PlayerPrefs.GetInt("GunSen") / 5f;
		AudioListener.volume = PlayerPrefs.GetInt("Volume") / 10f;

		// Each binding must be stored as a KeyCode name, which the first-launch block writes;
		// Enum.Parse throws otherwise, ending Start before billing and ads are set up.
		dialogue.keyboardControl.forward = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("forward"));
		dialogue.keyboardControl.backward = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("backward"));
		dialogue.keyboardControl.leftTurn = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("leftTurn"));
		dialogue.keyboardControl.rightTurn = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("rightTurn"));
		dialogue.keyboardControl.rise = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("rise"));
		dialogue.keyboardControl.dive = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("dive"));
		dialogue.keyboardControl.focusIn = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("focusIn"));
		dialogue.keyboardControl.focusOut = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("focusOut"));
		dialogue.keyboardControl.toggleShootMode = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("toggleShootMode"));
		dialogue.keyboardControl.toggleShell = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("toggleShell"));
		dialogue.keyboardControl.precision = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("precision"));
		dialogue.keyboardControl.fire = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("fire"));
		dialogue.keyboardControl.lockMouse = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("lockMouse"));
		dialogue.keyboardControl.lockTarget = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("lockTarget"));
		dialogue.keyboardControl.mainWeapon = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("mainWeapon"));
		dialogue.keyboardControl.subWeapon = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("subWeapon"));
		dialogue.keyboardControl.specialWeapon = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("specialWeapon"));
		dialogue.keyboardControl.aaWeapon = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("aaWeapon"));
		dialogue.keyboardControl.dcWeapon = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("dcWeapon"));
		dialogue.keyboardControl.observePrev = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("observePrev"));
		dialogue.keyboardControl.observeNext = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("observeNext"));
		dialogue.keyboardControl.togglePeriscope = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("togglePeriscope"));

		// androidイベント管理
		iabW.SetActive(true);
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		// StartIAB runs before init.
		iabW.GetComponent<iabWrapper>().StartIAB();
		// If init throws, Start returns at once, so no SKUs are registered and the ad manager is
		// never activated.
		try{
			// The callback only logs success or failure from ret[0]; SKU registration below does
			// not wait for it.
			iabWrapper.init(publicKey,(object[] ret)=>{
				if ((bool)ret[0]) {
					Debug.Log("iab successfully initialized");
				}else{
					Debug.Log("failed to initialize iab");
				}
			});
		}catch(Exception e){
			Debug.Log(e.ToString());
			return;
		}
		for(int i=0; i<goldCheck.Length; i++){
			iabWrapper.setSku(goldCheck[i]);
		}
		adMobM.SetActive(true);
		adMobM.GetComponent<AdMobManager>().StartAdMoB();

	}

	void Update () {
		// Rebuilt every frame: window size versus monitor resolution, plus the fullscreen flag.
		rectText.text = Screen.width.ToString() + " , " + Screen.height.ToString() + " VS " + 
			Screen.currentResolution.width.ToString() + " , " + 
			Screen.currentResolution.height.ToString() + " , " + Screen.fullScreen.ToString();


		if(Input.GetKeyDown(KeyCode.Return)){
			// Return switches to fullscreen at the resolution entry chosen by lagest.
			Screen.SetResolution(Screen.resolutions[lagest].width,Screen.resolutions[lagest].height,true);
		}

		// マウスのポジション追跡
		MousePositionCheck(0,Input.mousePosition);
		
		// 左クリック．ボタン当たり判定
		if(Input.GetMouseButtonDown(0)){
			// Any click both hit-tests buttons and speeds up the remaining sequence.
			MouseDownCheck(0);
			speed = 7f;
		}else if(Input.GetMouseButtonUp(0)){
			MouseUpAsButtonCheck(0);
		}

		if(step == 0){
			// 出発
			if(logoUse == 0){
				// While the first logo is showing, speed is reset to 1 every frame, so a click
				// cannot hurry it; the second logo and the text keep the faster speed.
				speed = 1f;
			}
			nonLanguageBG[logoUse].color = new Color(0.5f,0.5f,0.5f,
				nonLanguageBG[logoUse].color.a + (0.3f * speed * Time.deltaTime));

			// An overshoot is clamped to 0.5, the full logo level used here.
			if(nonLanguageBG[logoUse].color.a >= 0.5f){
				step ++;
				nonLanguageBG[logoUse].color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
		}else if(step == 1){
			// その後しばらく止まる
			timer += (speed * Time.deltaTime);
			if(timer >= 1.8f){
				step ++;
			}
		}else if(step == 2){
			if(logoUse == 0){
				speed = 1f;
			}
			nonLanguageBG[logoUse].color = new Color(0.5f,0.5f,0.5f,
				nonLanguageBG[logoUse].color.a - (0.3f * speed * Time.deltaTime));

			// Alpha can end slightly below 0 here. The first logo restarts the sequence at step 0
			// with logo 1; the second moves on to step 3 at normal speed.
			if(nonLanguageBG[logoUse].color.a <= 0f){
				if(logoUse != 1){
					logoUse = 1;
					step = 0;
					timer = 0f;
				}else{
					speed = 1f;
					step ++;
					timer = 0f;
				}
			}
		}else if(step == 3){
			// At 3 alpha per second the text takes about 0.33 s to appear at speed 1.
			useText.color = new Color(1f,1f,1f,useText.color.a + (3f * speed * Time.deltaTime));
			if(useText.color.a >= 1f){
				step ++;
				useText.color = new Color(1f,1f,1f,1f);
			}
		}else if(step == 4){
			// 文字の表示
			timer += (speed * Time.deltaTime);
			// Five scaled seconds, so about 0.71 s if a click set speed to 7.
			if(timer >= 5f){
				step++;
			}
		}else if(step == 5){
			useText.color = new Color(1f,1f,1f,useText.color.a - (3f * speed * Time.deltaTime));
			if(useText.color.a <= 0){
				step++;
				speed = 1f;
				timer = 0f;
				dialogue.guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
				if(dialogue.needTutorial){
					// The answer to this prompt comes back through MouseButtonUpAsButton with type
					// 1.
					ShowMessageBox(67,3,true);
				}else{
					// The loading text is hidden and set to half alpha before the title scene
					// loads.
					dialogue.loadingText[0].gameObject.SetActive(false);
					dialogue.loadingText[0].color = new Color(dialogue.loadingText[0].color.r,dialogue.loadingText[0].color.g,dialogue.loadingText[0].color.b,0.5f);
					Application.LoadLevel("TitleWars");
				}
			}
		}
	}

	// マウスボタンのクリック時、特定ボタンが反応する。
	public override void MouseButtonUpAsButton(int mouseID,int type,int button){
		// Only type 1 is handled: button 0 opens the tutorial, any other button the title. Both
		// write NeedTutorial = 1 so the prompt is not shown again.
		if(type == 1){
			if(button == 0){
				ClearTopMessage();
				dialogue.needTutorial = false;
				PlayerPrefs.SetInt("NeedTutorial",1);
				dialogue.GetComponent<GUITexture>().enabled = true;
				// Random.Range with ints excludes the upper bound, so any loadScreen entry can be
				// picked; the array must not be empty.
				dialogue.GetComponent<GUITexture>().texture = Resources.Load<Texture>(dialogue.loadScreen[UnityEngine.Random.Range(0,dialogue.loadScreen.Length)]);
				Application.LoadLevel("TutorialWars");
			}else{
				ClearTopMessage();
				dialogue.needTutorial = false;
				PlayerPrefs.SetInt("NeedTutorial",1);
				Application.LoadLevel("TitleWars");
			}
		}
	}
}
