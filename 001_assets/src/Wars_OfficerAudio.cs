/*
 * Shows an officer's portrait board, a dialogue line and a voice clip in response to battle
 * events. LoadOfficerData must run first: it scales the GUI, parks the board past the right screen
 * edge and loads the voice clips that the chosen officer's events reference. QueueOfficerAudio
 * rolls an event's rate and picks a random line that is not already queued or cooling down. Update
 * slides the board in, plays queued lines one at a time with a half-second gap, and then moves
 * each finished line to the cooldown list or to the reuse pool. Once a second it counts cooldowns
 * down and returns expired lines to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wars_OfficerAudio : MonoBehaviour
{
    /// <summary>
    /// The order matters: OnValidate labels OfficerEvent elements by this index, and
    /// QueueOfficerAudio uses the type it is given as an index into OfficerEvent.
    /// </summary>
    public enum AudioEventNumber
    {
        Start,     // ゲーム開始時
        Fire,      // 攻撃時
        Win,       // 勝利ダイアログ
        Lose,      // 敗北ダイアログ
        Ammo,      // 弾薬不足時
        Hit,       // 攻撃が命中した時
        HeavyArmored, // 敵の重部隊
        Bcritial, // 建物の破壊
        Bhit, // 建物に命中したとき
        kill, // 敵を倒した時 -Hit
        sunk, // 船を沈没させた時 -Hit
        noDM, // 敵にダメージが通らなかった -Hit
    }
    
    [System.Serializable]
    public class AudioEvent
    {
        public int officer;
        public int iconNum;
        public int audioNum;
        public int dialogue;
        public int coolDown;
    }
    
    [System.Serializable]
    public class AudioData
    {
        public int iconNum;
        public int audioNum;
        public int dialogue;
        public int coolDown;
    }
    
    [System.Serializable]
    public class EventData
    {
        [HideInInspector]
        public string name;
        /// <summary>
        /// Percent chance that the event speaks: a rate of 25 passes when Random.value &lt; 0.25,
        /// and a rate of 0 never passes.
        /// </summary>
        public float rate;
        public AudioData[] audioPlay;
    }
    
    [System.Serializable]
    public class OfficerData
    {
        public string name;
        
        public int nameUse;
        public EventData[] OfficerEvent;
    }
    
    public GUITexture dialogueBG;
    public GUIText dialogueText;
    public Transform officerBoard;
    public GUITexture officerIcon;
    public GUIText officerName;
    public AudioSource officerSound;
    
    public string[] audioPath;
    public string[] iconPath;
    
    public OfficerData[] officer;
    
    private Wars_LanguageData dialogue = null;
    
    /// <summary>
    /// Hidden x position of the board in viewport units, which LoadOfficerData sets.
    /// </summary>
    private float scrollWidth;
    
    /// <summary>
    /// Ten slots start at -1, and LoadOfficerData puts the loaded officer's index in slot 0.
    /// </summary>
    private int[] officerUse;
    
    /// <summary>
    /// Indexed by audioNum, in parallel with audioPath; only entries used by the loaded officer are
    /// filled.
    /// </summary>
    private AudioClip[] clips;
	
	private bool loadedOfficer = false;
    
    /// <summary>
    /// The head entry is the line playing now, or the line that plays next.
    /// </summary>
    public List<AudioEvent> audioQueue;
    /// <summary>
    /// Lines that have played and are still cooling down; IsQueueExist blocks these from being
    /// queued again.
    /// </summary>
    public List<AudioEvent> audioCD;
    /// <summary>
    /// Pool of finished entries that QueueOfficerAudio reuses instead of allocating new ones.
    /// </summary>
    public List<AudioEvent> uEvent;
	
	/// <summary>
	/// Seconds since the sound stopped; the next line starts after 0.5 seconds.
	/// </summary>
	private float delayTimer;
	private float EventTimer;
	
	/// <summary>
	/// iconPath index of the texture that is shown now. It starts at -1 so that the first line
	/// always loads an icon.
	/// </summary>
	private int lastIcon;

    /// <summary>
    /// Editor-only labelling: element i of each OfficerEvent array is named after enum value i, so
    /// the inspector shows which event each entry answers.
    /// </summary>
    void OnValidate()
    {
        foreach (OfficerData data in officer)
        {
            for (int i = 0; i < data.OfficerEvent.Length; i++)
            {
                data.OfficerEvent[i].name = ((AudioEventNumber)i).ToString();
            }
        }
    }
	
	void Awake()
	{
		// Needs an object tagged "Dialogue" that holds Wars_LanguageData; its officers array
		// supplies both the names and the dialogue lines.
		dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		audioQueue = new List<AudioEvent>(0);
        uEvent = new List<AudioEvent>(0);
        audioCD = new List<AudioEvent>(0);
        
        clips = new AudioClip[audioPath.Length];
        officerUse = new int[10];
        for (int i = 0; i < officerUse.Length; i++) {
            officerUse[i] = -1;
        }
		lastIcon = -1;
	}
	
	public void LoadOfficerData(int load, Wars_SceneElements scaler)
	{
        scaler.ScaleFontSize(officerName);
        scaler.ScaleFontSize(dialogueText);
        scaler.ScaleGUITexture(officerIcon);
        scaler.ScaleGUITexture(officerBoard.GetComponent<GUITexture>());
        scaler.ScaleGUITexture(dialogueBG);
		officerUse[0] = load;
        // Places the board just past the right edge. For example, a pixelInset.x of -300 on a 1000
        // px screen gives 1 + 298/1000 = 1.298.
        scrollWidth = 1f + (Mathf.Abs(officerBoard.GetComponent<GUITexture>().pixelInset.x + 2f) / Screen.width);
		officerBoard.position = new Vector3(scrollWidth, officerBoard.position.y, officerBoard.position.z);
		dialogueBG.gameObject.SetActive(false);
		officerName.text = dialogue.officers[officer[load].nameUse];
        for (int i = 0; i < officer[load].OfficerEvent.Length; i++)
        {
            for (int j = 0; j < officer[load].OfficerEvent[i].audioPlay.Length; j++)
            {
                // Each clip is stored at its audioNum, so a number shared by several events fills
                // the same slot.
                clips[officer[load].OfficerEvent[i].audioPlay[j].audioNum] = Resources.Load<AudioClip>("Effects/SoundEffect/Dialogue/" + audioPath[officer[load].OfficerEvent[i].audioPlay[j].audioNum]);
            }
        }
		loadedOfficer = true;
	}
	
	void Update()
	{
		// Playback and cooldowns wait until LoadOfficerData has run.
		if (!loadedOfficer)
		{
			return;
		}
		if (audioQueue != null && audioQueue.Count > 0)
		{
			if (officerSound.isPlaying)
			{
                // While a line plays, the board slides left at 1.5 viewport widths per second and
                // is clamped at x = 1. From 1.298 this takes about 0.2 seconds.
                if (officerBoard.position.x > 1f)
                {
                    officerBoard.position = new Vector3(officerBoard.position.x - 1.5f * Time.deltaTime, officerBoard.position.y, officerBoard.position.z);
                    if (officerBoard.position.x < 1f)
                    {
                        officerBoard.position = new Vector3(1f, officerBoard.position.y, officerBoard.position.z);
                    }
                }
            }
			else
			{
				delayTimer += Time.deltaTime;
                // If the next line belongs to a different officer, the board slides back out
                // during the gap.
                if (audioQueue.Count > 1 && audioQueue[1].officer != audioQueue[0].officer)
                {
                    if (officerBoard.position.x < scrollWidth)
                    {
                        officerBoard.position = new Vector3(officerBoard.position.x + 1.5f * Time.deltaTime, officerBoard.position.y, officerBoard.position.z);
                        if (officerBoard.position.x > scrollWidth)
                        {
                            officerBoard.position = new Vector3(scrollWidth, officerBoard.position.y, officerBoard.position.z);
                        }
                    }
                }
				if (delayTimer >= 0.5f) {
					// A non-null clip means the head line has just finished, so it is retired:
					// lines with a cooldown go to audioCD, and the others go straight to the pool.
					if (officerSound.clip != null) {
						dialogueBG.gameObject.SetActive(false);
						if (audioQueue[0].coolDown > 0) {
							audioCD.Add(audioQueue[0]);
						} else {
							uEvent.Add(audioQueue[0]);
						}
						audioQueue.RemoveAt(0);
						officerSound.clip = null;
					}
					// Starts the new head line. Resetting delayTimer means the next gap is counted
					// only after this line ends.
					if (audioQueue.Count > 0) {
						officerSound.clip = clips[audioQueue[0].audioNum];
						dialogueBG.gameObject.SetActive(true);
						dialogueText.text = dialogue.officers[audioQueue[0].dialogue];
						// The texture is swapped only when the icon index changes, and the old
						// texture is unloaded first.
						if (lastIcon != audioQueue[0].iconNum) {
							Resources.UnloadAsset(officerIcon.texture);
							officerIcon.texture = null;
							lastIcon = audioQueue[0].iconNum;
							officerIcon.texture = Resources.Load<Texture>("Interface/COMMON/BattleScene/Officer/" + iconPath[lastIcon]);
						}
						officerSound.Play();
						delayTimer = 0f;
					}
				}
			}
		}
		else
		{
            // With nothing queued, the board slides back to its hidden position.
            if (officerBoard.position.x < scrollWidth)
            {
                officerBoard.position = new Vector3(officerBoard.position.x + 1.5f * Time.deltaTime, officerBoard.position.y, officerBoard.position.z);
                if (officerBoard.position.x > scrollWidth)
                {
                    officerBoard.position = new Vector3(scrollWidth, officerBoard.position.y, officerBoard.position.z);
                }
            }
        }
		
		EventTimer += Time.deltaTime;
		// The remainder past one second is discarded, so a coolDown of 3 releases a line after
		// three ticks, roughly 3 seconds after it finished.
		if (EventTimer >= 1f)
		{
			EventTimer = 0f;
			if (audioCD != null && audioCD.Count > 0)
			{
				for (int i = 0; i < audioCD.Count; i++)
				{
					audioCD[i].coolDown = audioCD[i].coolDown - 1;
					if (audioCD[i].coolDown <= 0)
					{
						uEvent.Add(audioCD[i]);
						audioCD.RemoveAt(i);
						// Steps back after a removal so that the element which shifted into index
						// i is not skipped.
						i--;
					}
				}
			}
		}
	}
    
    /// <summary>
    /// type is an AudioEventNumber cast to int; a type beyond the officer's event array is ignored.
    /// </summary>
    public void QueueOfficerAudio(int type)
    {
        int slot = 0;
		
		if (!loadedOfficer)
		{
			return;
		}
        
        int officerNum = officerUse[0];
        // While the other slots are still -1, this resolves to slot 0.
        for (int i = 0; i < officerUse.Length; i++) {
            if (officerNum == officerUse[i]) {
                slot = i;
            }
        }
        
        if (type < officer[officerUse[slot]].OfficerEvent.Length && Random.value < (officer[officerUse[slot]].OfficerEvent[type].rate / 100f) )
        {
            int audioIndex;
            // Allows as many random draws as there are lines: a draw that finds a free line queues
            // it and ends the loop by setting i to 0, and each blocked draw costs one try. Because
            // draws can repeat, nothing may be queued even when a free line exists.
            for (int i = officer[officerUse[slot]].OfficerEvent[type].audioPlay.Length; i > 0; ) {
                audioIndex = Random.Range(0, officer[officerUse[slot]].OfficerEvent[type].audioPlay.Length);
                if (!IsQueueExist(officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].audioNum)) {
                    AudioEvent e;
                    // Takes an entry from the pool if one is available; otherwise it allocates a
                    // new one.
                    if (uEvent.Count == 0) {
                        e = new AudioEvent();
                        e.officer = officerUse[slot];
                        e.audioNum = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].audioNum;
                        e.dialogue = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].dialogue;
                        e.coolDown = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].coolDown;
                        e.iconNum = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].iconNum;
                        audioQueue.Add(e);
                    } else {
                        e = uEvent[0];
                        uEvent.RemoveAt(0);
                        e.audioNum = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].audioNum;
                        e.dialogue = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].dialogue;
                        e.coolDown = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].coolDown;
                        e.iconNum = officer[officerUse[slot]].OfficerEvent[type].audioPlay[audioIndex].iconNum;
                        audioQueue.Add(e);
                    }
                    i = 0;
                } else {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Returns true if audioNum is queued or cooling down; entries in the pool do not count.
    /// </summary>
    bool IsQueueExist(int audioNum)
    {
        for (int i = 0; i < audioQueue.Count; i++) {
            if (audioQueue[i].audioNum == audioNum) {
                return true;
            }
        }
        for (int i = 0; i < audioCD.Count; i++) {
            if (audioCD[i].audioNum == audioNum) {
                return true;
            }
        }
        return false;
    }
}
