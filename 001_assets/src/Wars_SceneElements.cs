/*
 * Scales a menu scene's GUITexture and GUIText layout from a design resolution to the real screen,
 * routes mouse or touch presses to Wars_MenuButtons, runs a stacked message box and sends chat
 * operations to the server. InitializationElements has to run first. It sets scaleRatios,
 * initializes every button and builds the hover list, and the input methods depend on all three.
 * For a hit, subclasses get type 1 for a message-box button or type 3 for a click or list button;
 * a miss reports -1. The button index counts list buttons after the click buttons. While the
 * message box is showing, only its buttons take input.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Wars_SceneElements : MonoBehaviour
{
	/// <summary>
	/// Design resolution; SetUIScaleRatios compares it with the screen to get scaleRatios.
	/// </summary>
	public float scenceWidth = 1920;
	public float scenceHeight = 1080;
	/// <summary>
	/// When true, the pointer is Input.mousePosition; when false, Input.GetTouch(mouseID) is read,
	/// so mouseID must be a current touch index.
	/// </summary>
	public bool useMousePos = true;
	public GUITexture blackScreen;
	public GUIText messageText;
	public Wars_MenuButtons messBoxBg;
	public Wars_MenuButtons[] messBoxBut;
	public GUITexture[] nonLanguageBG;
	public Wars_MenuButtons[] bgTexture;
	public Wars_MenuButtons[] clickButton;
	public List<Wars_MenuButtons> buttonList;
	public GUIText[] textUse;
	
	/// <summary>
	/// Multiplier from design pixels to screen pixels, e.g. a 1920x1080 design on a 1280x720 screen
	/// gives 0.6667.
	/// </summary>
	public float scaleRatios;
	/// <summary>
	/// Buttons that have an overTexture, in this order: message-box buttons, then click buttons,
	/// then list buttons; filled by InitializationElements.
	/// </summary>
	Wars_MenuButtons[] overButton;
	/// <summary>
	/// Per-pointer slots indexed by mouseID; lastClick holds the button pressed on down, so a
	/// release counts only on that same button.
	/// </summary>
	protected Wars_MenuButtons[] lastClick = new Wars_MenuButtons[5];
	protected Vector3[] lastPos = new Vector3[5];
	protected bool[] mouseHold = new bool[5];
	/// <summary>
	/// Original x of messBoxBut[0], restored when both message buttons are shown.
	/// </summary>
	float messageButPos;
	[Serializable]
	public class MESSAGES
	{
		public int message;
		public int buttonType;
	}
	/// <summary>
	/// Message stack with the newest entry at index 0.
	/// </summary>
	public List<MESSAGES> messageBuffer = new List<MESSAGES>(0);
	protected bool messagnig;
	protected bool networking;

	protected Wars_LanguageData dialogue;

	protected void InitializationElements(bool landscape)
	{
		// Only layers 15 to 20 get their own cull distances; the other entries stay 0, which Unity
		// treats as the camera's far clip plane.
		float[] nLayerCD = new float[32];
		nLayerCD[15] = 30;
		nLayerCD[16] = 100;
		nLayerCD[17] = 200;
		nLayerCD[18] = 400;
		nLayerCD[19] = 700;
		nLayerCD[20] = 1000;
		Camera.main.layerCullDistances = nLayerCD;
		// Spherical culling measures distance from the camera position rather than from the view
		// plane.
		Camera.main.layerCullSpherical = true;
		
		for (int i=0;i<lastClick.Length;i++)
		{
			lastClick[i] = null;
			mouseHold[i] = false;
			lastPos[i] = Vector3.zero;
		}
		// Slot 0 starts at the current mouse position, so a mouse that has not moved does not
		// cause a hover check on the first frame.
		lastPos[0] = Input.mousePosition;
		
		// Must run before any scaling or InitializeInterface call below, since they all read
		// scaleRatios.
		SetUIScaleRatios(scenceWidth, scenceHeight, landscape);
		
		if(GameObject.FindWithTag("Dialogue")!=null)
		{
			dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
			// The static flag lets the loading text be scaled once, across scenes. The stored
			// offset and size are passed in, so the scaled values are not taken from
			// already-scaled ones.
			if(!Wars_LanguageData.setLoadText)
			{
				Wars_LanguageData.setLoadText = true;
				ScaleFontSize(dialogue.loadingText[0], dialogue.loadingText[0].pixelOffset, dialogue.loadingText[0].fontSize);
			}
		}

		if(messBoxBg != null)
		{
			// Each InitializeInterface call gets the current pixelInset, the scale and
			// dialogue.language, so these calls come after the dialogue lookup.
			messBoxBg.InitializeInterface(scaleRatios, messBoxBg.guiTexture.pixelInset, this,dialogue.language, messBoxBg.autoLoad);
		}
		for(int i=0;i<bgTexture.Length;i++)
		{
			bgTexture[i].InitializeInterface(scaleRatios, bgTexture[i].guiTexture.pixelInset, this,dialogue.language, bgTexture[i].autoLoad);
		}
		
		//GUITexts
		for(int i=0; i<textUse.Length;i++)
		{
			ScaleFontSize(textUse[i]);
		}
		if(messageText != null)
		{
			ScaleFontSize(messageText);
		}
		
		// Counts hover-capable buttons and records where each came from. A list button is stored
		// as clickButton.Length+i, so one index list covers both click and list buttons.
		int overNum = 0;
		List<int> meBoOverButton = new List<int>(0);
		List<int> clickOverButton = new List<int>(0);
		
		for(int i=0;i<nonLanguageBG.Length;i++)
		{
			if(nonLanguageBG[i] != null)
			{
				ScaleGUITexture(nonLanguageBG[i],nonLanguageBG[i].pixelInset);
			}
		}
		
		//MessageBox Button
		for(int i=0; i<messBoxBut.Length;i++)
		{
			messBoxBut[i].InitializeInterface(scaleRatios, messBoxBut[i].guiTexture.pixelInset, this,dialogue.language, messBoxBut[i].autoLoad);
			if(messBoxBut[i].overTexture)
			{
				overNum++;
				meBoOverButton.Add(i);
			}
		}
		
		//Click Buttons
		for(int i=0; i<clickButton.Length;i++)
		{
			if(clickButton[i]!=null)
			{
				clickButton[i].InitializeInterface(scaleRatios, clickButton[i].guiTexture.pixelInset, this,dialogue.language, clickButton[i].autoLoad);
				if(clickButton[i].overTexture)
				{
					overNum++;
					clickOverButton.Add(i);
				}
			}
		}
		//Button Lists
		for(int i=0; i<buttonList.Count;i++)
		{
			if(buttonList[i] != null)
			{
				buttonList[i].InitializeInterface(scaleRatios, buttonList[i].guiTexture.pixelInset, this,dialogue.language, buttonList[i].autoLoad);
				if(buttonList[i].overTexture)
				{
					overNum++;
					// With 4 click buttons, buttonList[2] is recorded as 6.
					clickOverButton.Add(clickButton.Length+i);
				}
			}
		}
		
		overButton = new Wars_MenuButtons[overNum];
		if(overNum != 0)
		{
			// Example: meBoOverButton [0,1] and clickOverButton [2,6] with 4 click buttons give
			// messBoxBut[0], messBoxBut[1], clickButton[2], then buttonList[6-4]=buttonList[2].
			for(int i=0;i<overButton.Length;i++)
			{
				if(i<meBoOverButton.Count)
				{
					overButton[i] = messBoxBut[meBoOverButton[i]];
				}else if(clickOverButton[i-meBoOverButton.Count] < clickButton.Length)
				{
					overButton[i] = clickButton[clickOverButton[i-meBoOverButton.Count]];
				}else
				{
					overButton[i] = buttonList[clickOverButton[i-meBoOverButton.Count]-clickButton.Length];
				}
			}
		}
		
		if(blackScreen != null)
		{
			blackScreen.gameObject.SetActive(false);
			// Sized one pixel past the screen in each direction so the cover leaves no edge gap.
			blackScreen.pixelInset = new Rect(0,0,Screen.width+1, Screen.height+1);
		}
		
		if(messBoxBut != null)
		{
			if(messBoxBut.Length >1 )
			{
				// The x is recorded only when there are at least two message buttons.
				messageButPos = messBoxBut[0].guiTexture.pixelInset.x;
			}
		}
		Resources.UnloadUnusedAssets();
	}

	protected void CheckScreenSize()
	{
	}
	
	protected virtual void ScreenSizeChanged()
	{
	}

	/// <summary>
	/// Scales the text's current offset and size in place, so calling it twice on one text
	/// compounds the scale. Any exception is logged with this object's name.
	/// </summary>
	public void ScaleFontSize(GUIText text)
	{
		try{
			text.pixelOffset = new Vector2(text.pixelOffset.x*scaleRatios, text.pixelOffset.y*scaleRatios);
			text.fontSize = Mathf.RoundToInt(text.fontSize * scaleRatios);
		}catch
		{Debug.Log(gameObject.name);}
	}

	/// <summary>
	/// Scales from the given base offset and size instead of the current ones, so repeated calls
	/// give the same result.
	/// </summary>
	public void ScaleFontSize(GUIText text, Vector2 pos, int size)
	{
		text.pixelOffset = new Vector2(pos.x*scaleRatios, pos.y*scaleRatios);
		text.fontSize = Mathf.RoundToInt(size * scaleRatios);
	}
	
	/// <summary>
	/// Scales the current inset in place; repeated calls compound.
	/// </summary>
	public void ScaleGUITexture(GUITexture gTexture)
	{
		gTexture.pixelInset = new Rect(gTexture.pixelInset.x * scaleRatios, gTexture.pixelInset.y * scaleRatios, 
			gTexture.pixelInset.width * scaleRatios, gTexture.pixelInset.height * scaleRatios);
	}
	/// <summary>
	/// Scales from the given rect, so repeated calls do not compound.
	/// </summary>
	public void ScaleGUITexture(GUITexture gTexture, Rect size)
	{
		gTexture.pixelInset = new Rect(size.x * scaleRatios, size.y * scaleRatios, size.width * scaleRatios, size.height * scaleRatios);
	}
	

	/// <summary>
	/// Hook for subclasses: type 1 means a message-box button, 3 a click or list button, and -1
	/// with button -1 means nothing was hit.
	/// </summary>
	public virtual void MouseButtonClick(int mouseID, int type, int button)
	{
		
	}
	
	public virtual void MouseButtonUpAsButton(int mouseID, int type, int button)
	{
		
	}
	
	/// <summary>
	/// Picks the active button under the pointer that has the largest localPosition.z. It stores
	/// that button in lastClick and, for touch, the touch's fingerId. -1000 marks "no hit", so a
	/// button at z -1000 or lower never wins.
	/// </summary>
	protected void MouseDownCheck(int mouseID)
	{
		Vector3 mousePos = useMousePos ? Input.mousePosition : new Vector3(Input.GetTouch(mouseID).position.x, Input.GetTouch(mouseID).position.y,0);
		mouseHold[mouseID] = true;
		
		int hitButtonType = 0;
		float buttonDepth = -1000;
		// Starts at 0 but is read only once buttonDepth has changed.
		int hitButton = 0;
		if(messBoxBg != null && messBoxBg.gameObject.activeSelf)
		{
			for(int i=0;i<messBoxBut.Length;i++)
			{
				if(messBoxBut[i].gameObject.activeInHierarchy && messBoxBut[i].CheckMouseOver(mousePos) && buttonDepth < messBoxBut[i].transform.localPosition.z)
				{
					hitButtonType = 1;
					buttonDepth = messBoxBut[i].transform.localPosition.z;
					hitButton = i;
					lastClick[mouseID] = messBoxBut[i];
					if(!useMousePos)
					{
						messBoxBut[i].fingerId = Input.GetTouch(mouseID).fingerId;
					}
				}
			}
		}else
		{
			for(int i=0;i<clickButton.Length;i++)
			{
				if(clickButton[i].gameObject.activeInHierarchy && clickButton[i].CheckMouseOver(mousePos) && buttonDepth < clickButton[i].transform.localPosition.z)
				{
					buttonDepth = clickButton[i].transform.localPosition.z;
					hitButton = i;
					hitButtonType = 3;
					lastClick[mouseID] = clickButton[i];
					if(!useMousePos)
					{
						clickButton[i].fingerId = Input.GetTouch(mouseID).fingerId;
					}
				}
			}
			// Shares buttonDepth with the click-button loop, so a list button wins only with a
			// strictly higher z; on a tie the click button keeps the hit.
			for(int i=0;i<buttonList.Count;i++)
			{
				if(buttonList[i].gameObject.activeInHierarchy && buttonList[i].CheckMouseOver(mousePos) && buttonDepth < buttonList[i].transform.localPosition.z)
				{
					buttonDepth = buttonList[i].transform.localPosition.z;
					hitButton = clickButton.Length+i;
					hitButtonType = 3;
					lastClick[mouseID] = buttonList[i];
					if(!useMousePos)
					{
						buttonList[i].fingerId = Input.GetTouch(mouseID).fingerId;
					}
				}
			}
		}
		if(buttonDepth != -1000)
		{
			if(hitButtonType == 1)
			{
				messBoxBut[hitButton].MouseClickEvent();
			}else if(hitButton < clickButton.Length && !clickButton[hitButton].fixedexture)
			{
				clickButton[hitButton].MouseClickEvent();
			}else if(buttonList!=null && hitButton-clickButton.Length >= 0 && !buttonList[hitButton - clickButton.Length].fixedexture)
			{
				buttonList[hitButton - clickButton.Length].MouseClickEvent();
			}
			
			MouseButtonClick(mouseID, hitButtonType, hitButton);
		}else
		{
			MouseButtonClick(mouseID, -1, -1);
		}
	}
	
	/// <summary>
	/// Reports a hit only if the released pointer is over the topmost button and that button is the
	/// one pressed on down. It also calls MouseUpEvent on non-fixed buttons with clickTexture. For
	/// touch, that call happens only on buttons whose fingerId matches this touch. lastClick is
	/// cleared at the end.
	/// </summary>
	protected void MouseUpAsButtonCheck(int mouseID)
	{
		mouseHold[mouseID] = false;
		
		Vector3 mousePos = useMousePos ? Input.mousePosition : new Vector3(Input.GetTouch(mouseID).position.x, Input.GetTouch(mouseID).position.y,0);
		
		int hitButtonType = 0;
		float buttonDepth = -1000;
		int hitButton = -1;
		if(messBoxBg != null && messBoxBg.gameObject.activeSelf)
		{
			for(int i=0;i<messBoxBut.Length;i++)
			{
				if(messBoxBut[i].gameObject.activeInHierarchy && messBoxBut[i].CheckMouseOver(mousePos))
				{
					if(buttonDepth < messBoxBut[i].transform.localPosition.z)
					{
						if(lastClick[mouseID] == messBoxBut[i])
						{
							hitButtonType = 1;
							buttonDepth = messBoxBut[i].transform.localPosition.z;
							hitButton = i;
						}
					}
				}
				if(!messBoxBut[i].fixedexture)
				{
					if(messBoxBut[i].clickTexture)
					{
						if(!useMousePos)
						{
							
							Touch theTouch = Input.GetTouch(mouseID);
							if(theTouch.fingerId == messBoxBut[i].fingerId)
							{
								messBoxBut[i].MouseUpEvent();
							}
						}else
						{
							messBoxBut[i].MouseUpEvent();
						}
					}
				}
			}
		}else
		{
			for(int i=0;i<clickButton.Length;i++)
			{
				if(clickButton[i].gameObject.activeInHierarchy && clickButton[i].CheckMouseOver(mousePos))
				{
					if(buttonDepth < clickButton[i].transform.localPosition.z)
					{
						if(lastClick[mouseID] == clickButton[i])
						{
							buttonDepth = clickButton[i].transform.localPosition.z;
							hitButton = i;
							hitButtonType = 3;
						}
					}
				}
				if(!clickButton[i].fixedexture)
				{
					if(clickButton[i].clickTexture)
					{
						if(!useMousePos)
						{
							
							Touch theTouch = Input.GetTouch(mouseID);
							if(theTouch.fingerId == clickButton[i].fingerId)
							{
								clickButton[i].MouseUpEvent();
							}
						}else
						{
							clickButton[i].MouseUpEvent();
						}
					}
				}
			}
			// The list is searched only when no click button matched, so after a click-button hit
			// the list buttons get no MouseUpEvent here.
			if(buttonList != null && hitButton == -1)
			{
				for(int i=0;i<buttonList.Count;i++)
				{
					if(buttonList[i].gameObject.activeInHierarchy && buttonList[i].CheckMouseOver(mousePos))
					{
						if(buttonDepth < buttonList[i].transform.localPosition.z)
						{
							if(lastClick[mouseID] == buttonList[i])
							{
								buttonDepth = buttonList[i].transform.localPosition.z;
								hitButton = clickButton.Length+i;
								hitButtonType = 3;
							}
						}
					}
					if(!buttonList[i].fixedexture)
					{
						if(buttonList[i].clickTexture)
						{
							if(!useMousePos)
							{
								if(Input.GetTouch(mouseID).fingerId == buttonList[i].fingerId)
								{
									buttonList[i].MouseUpEvent();
								}
							}else
							{
								buttonList[i].MouseUpEvent();
							}
						}
					}
				}
			}
		}
		if(buttonDepth != -1000)
		{
			MouseButtonUpAsButton(mouseID, hitButtonType, hitButton);
		}else
		{
			MouseButtonUpAsButton(mouseID, -1, -1);
		}
		lastClick[mouseID] = null;
	}
	
	/// <summary>
	/// Calls MouseUpEvent on every non-fixed click and list button whatever the pointer position;
	/// message-box buttons are not included.
	/// </summary>
	protected void MouseUpCheck()
	{
		for(int i=0;i<clickButton.Length;i++)
		{
			if(!clickButton[i].fixedexture)
			{
				clickButton[i].MouseUpEvent();
			}
		}
		for(int i=0;i<buttonList.Count;i++)
		{
			if(!buttonList[i].fixedexture)
			{
				buttonList[i].MouseUpEvent();
			}
		}
	}

	/// <summary>
	/// Runs a hover check only when the pointer has moved. For touch, an Ended phase runs a release
	/// check even without movement, which clears the hover.
	/// </summary>
	protected void MousePositionCheck(int mouseID, Vector3 pos)
	{
		if(pos != lastPos[mouseID])
		{
			if(!useMousePos)
			{
				Touch otherTouch = Input.GetTouch(mouseID);
				if(otherTouch.phase == TouchPhase.Ended)
				{
					MouseOverCheck(mouseID, true);
				}else
				{
					MouseOverCheck(mouseID, false);
				}
			}else
			{
				MouseOverCheck(mouseID, false);
			}
			lastPos[mouseID] = pos;
			}else if(!useMousePos)
		{
			if(Input.GetTouch(mouseID).phase == TouchPhase.Ended)
			{
				MouseOverCheck(mouseID, true);
				}
			}
		}
	
	/// <summary>
	/// Only records the pointer position; no hover check runs.
	/// </summary>
	protected void MousePositionCheck(int mouseID)
	{
		Vector3 mousePos = useMousePos ? Input.mousePosition : new Vector3(Input.GetTouch(mouseID).position.x, Input.GetTouch(mouseID).position.y,0);
		if(mousePos != lastPos[mouseID])
		{
			lastPos[mouseID] = mousePos;
		}
	}
		
	/// <summary>
	/// A release moves x to -300000 so that no button hits, which clears hover state. A button not
	/// under the pointer that shows its mover texture and has fingerId equal to mouseID is cleared.
	/// The topmost hit gets MouseOverEvent, and mouseID is stored in its fingerId.
	/// </summary>
	protected void MouseOverCheck(int mouseID, bool release)
	{
		if(overButton.Length==0)
		{
			return;
		}
		Vector3 mousePos = useMousePos ? Input.mousePosition : new Vector3(Input.GetTouch(mouseID).position.x, Input.GetTouch(mouseID).position.y,0);
		if(release)
		{
			mousePos.x= -300000;
		}
		
		float buttonDepth = -1000;
		int hitButton = 0;
		for(int i=0;i<overButton.Length;i++)
		{
			if(overButton[i].gameObject.activeInHierarchy && overButton[i].CheckMouseOver(mousePos) && buttonDepth < overButton[i].transform.localPosition.z)
			{
				buttonDepth = overButton[i].transform.localPosition.z;
				hitButton = i;
			}else if(overButton[i].guiTexture.texture == overButton[i].mover && overButton[i].fingerId == mouseID)
			{
				overButton[i].ClearMouseEvent();
			}
		}
		if(buttonDepth != -1000)
		{
			overButton[hitButton].MouseOverEvent();
			overButton[hitButton].fingerId = mouseID;
		}
	}

	/// <summary>
	/// Moves each slot above mouseID down by one, keeping the slots in step with touch indices
	/// after a touch ends. Example mouseID 1: slot 1 takes slot 2, 2 takes 3, 3 takes 4; slot 4
	/// keeps its value.
	/// </summary>
	protected void ReleaseTouchOrder(int mouseID)
	{
		for(int i=mouseID;i<5;i++)
		{
			if(i+1 < 5)
			{
				mouseHold[i] = mouseHold[i+1];
				lastPos[i] = lastPos[i+1];
				lastClick[i] = lastClick[i+1];
			}
		}
	}

	public virtual void ChatBoardClosed()
	{

	}

	/// <summary>
	/// Shows dialogue.sentence[message] and turns each literal "\n" into a line break. buttonType 1
	/// hides both buttons. Type 2 shows only button 0 and centres it at x = -width/2, e.g. width
	/// 200 gives -100. Type 3 shows both and puts button 0 back at messageButPos. Any other value
	/// leaves the buttons as they are.
	/// </summary>
	public void ShowMessageBox(int message, int buttonType, bool addMessage)
	{
		if(!messBoxBg.gameObject.activeSelf)
		{
			messBoxBg.gameObject.SetActive(true);
		}
		messageText.text = dialogue.sentence[message];
		messageText.text = messageText.text.Replace("\\n","\n");
		
		if(buttonType == 1)
		{
			if(messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(false);
			}
			if(messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(false);
			}
		}
		if(buttonType == 2)
		{
			if(!messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(true);
			}
			if(messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(false);
			}
			messBoxBut[0].guiTexture.pixelInset = new Rect((messBoxBut[0].guiTexture.pixelInset.width/2)*-1,messBoxBut[0].guiTexture.pixelInset.y,messBoxBut[0].guiTexture.pixelInset.width,messBoxBut[0].guiTexture.pixelInset.height);
		}
		if(buttonType == 3)
		{
			if(!messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(true);
			}
			if(!messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(true);
			}
			messBoxBut[0].guiTexture.pixelInset = new Rect(messageButPos,messBoxBut[0].guiTexture.pixelInset.y,messBoxBut[0].guiTexture.pixelInset.width,messBoxBut[0].guiTexture.pixelInset.height);
		}

		if(addMessage)
		{
			MESSAGES newMessage = new MESSAGES();
			newMessage.message = message;
			newMessage.buttonType = buttonType;
			messageBuffer.Insert(0, newMessage);
		}
	}
	/// <summary>
	/// Same as the public overload, but appends extra to the sentence before the line breaks are
	/// replaced.
	/// </summary>
	protected void ShowMessageBox(int message, int buttonType, bool addMessage, string extra)
	{
		if(!messBoxBg.gameObject.activeSelf)
		{
			messBoxBg.gameObject.SetActive(true);
		}
		messageText.text = dialogue.sentence[message] + extra;
		messageText.text = messageText.text.Replace("\\n","\n");
		
		if(buttonType == 1)
		{
			if(messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(false);
			}
			if(messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(false);
			}
		}
		if(buttonType == 2)
		{
			if(!messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(true);
			}
			if(messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(false);
			}
			messBoxBut[0].guiTexture.pixelInset = new Rect((messBoxBut[0].guiTexture.pixelInset.width/2)*-1,messBoxBut[0].guiTexture.pixelInset.y,messBoxBut[0].guiTexture.pixelInset.width,messBoxBut[0].guiTexture.pixelInset.height);
		}
		if(buttonType == 3)
		{
			if(!messBoxBut[0].gameObject.activeSelf)
			{
				messBoxBut[0].gameObject.SetActive(true);
			}
			if(!messBoxBut[1].gameObject.activeSelf)
			{
				messBoxBut[1].gameObject.SetActive(true);
			}
			messBoxBut[0].guiTexture.pixelInset = new Rect(messageButPos,messBoxBut[0].guiTexture.pixelInset.y,messBoxBut[0].guiTexture.pixelInset.width,messBoxBut[0].guiTexture.pixelInset.height);
		}

		if(addMessage)
		{
			MESSAGES newMessage = new MESSAGES();
			newMessage.message = message;
			newMessage.buttonType = buttonType;
			messageBuffer.Insert(0, newMessage);
		}
	}
	
	/// <summary>
	/// Pops the newest message and shows the next one without pushing it again. When the stack is
	/// empty, the box is hidden.
	/// </summary>
	protected void ClearTopMessage()
	{
		if(messageBuffer.Count > 0)
		{
			messageBuffer.RemoveAt(0);
			if(messageBuffer.Count > 0)
			{
				ShowMessageBox(messageBuffer[0].message, messageBuffer[0].buttonType, false);
			}
		}
		if(messageBuffer.Count == 0)
		{
			try{
			if(messBoxBg.gameObject.activeSelf)
			{
				messBoxBg.gameObject.SetActive(false);
			}
			}catch{Debug.Log(this);}
		}
	}
	
	/// <summary>
	/// A screen at least as wide as the design aspect scales by height, otherwise by width.
	/// Example: 2560x1080 (aspect 2.37 against 1.78) gives 1080/1080 = 1.
	/// </summary>
	protected void SetUIScaleRatios(float width, float height, bool landscape)
	{
		if(Camera.main.aspect >= width/height)
		{
			scaleRatios = Screen.height/height;
		}else{
			scaleRatios = Screen.width/width;
		}
	}
	
	/// <summary>
	/// Scales the rect to screen pixels. With changeY, y is flipped from bottom-up to OnGUI's
	/// top-down: screen 1080, scale 1, y 100, height 50 gives 1080-(100+50) = 930.
	/// </summary>
	protected Rect SetOnGUIResolution(Rect resolution, bool changeY)
	{
		resolution.width = resolution.width*scaleRatios;
		resolution.height = resolution.height*scaleRatios;
		if(changeY)
		{
			resolution.y = Screen.height - (resolution.y*scaleRatios + resolution.height);
		}else
		{
			resolution.y = resolution.y*scaleRatios;
		}
		resolution.x = resolution.x*scaleRatios;
		
		return resolution;
	}
	protected Vector2 SetOnGUIResolution(Vector2 resolution)
	{
		return new Vector2(resolution.x*scaleRatios, resolution.y*scaleRatios);
	}
	/// <summary>
	/// Adds the parent's position as a screen fraction; parent x 0.5 on a 1920-wide screen adds 960
	/// pixels.
	/// </summary>
	protected Rect SetOnGUIResolution(Transform parent, Rect resolution)
	{
		resolution.width = resolution.width*scaleRatios;
		resolution.height = resolution.height*scaleRatios;
		resolution.y = Screen.height - (resolution.y*scaleRatios + resolution.height + (parent.position.y) * Screen.height);
		resolution.x = resolution.x*scaleRatios + (parent.position.x) * Screen.width;
		
		return resolution;
	}
	
	protected int SetOnGUIResolution(int resolution)
	{
		resolution = Mathf.RoundToInt(resolution*scaleRatios);
		
		return resolution;
	}

	/// <summary>
	/// Does nothing when the server is not connected. The payload keys 1 to 4 carry channel,
	/// native, text and dialogue.number; any exception is rethrown.
	/// </summary>
	public void SendChatStringToServer (int channel, int native, string text)
	{
		if (!PhotonGlobal.PS.ServerConnected)
			return;

		try {
			Dictionary<byte, System.Object> sendData = new Dictionary<byte, System.Object> ();
			sendData.Add ((byte)(1), channel);
			sendData.Add ((byte)(2), native);
			sendData.Add ((byte)(3), text);
			sendData.Add ((byte)(4), dialogue.number);
			
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonService.ClientEventCode.PlayerSendChatString, sendData, true);
		} catch (Exception e) {
			throw e;
		}
	}
	/// <summary>
	/// Sends keys 1 (native) and 2 (playerNum); unlike the chat send, it does not check the
	/// connection first.
	/// </summary>
	public void PlayerLeaveChatRoom(int native, int playerNum)
	{
		try {
			Dictionary<byte, System.Object> sendData = new Dictionary<byte, System.Object> ();
			sendData.Add ((byte)(1), native);
			sendData.Add ((byte)(2), playerNum);
			
			PhotonGlobal.PS.Peer.OpCustom ((byte)PhotonService.ClientEventCode.PlayerLeaveChatRoom, sendData, true);
		} catch (Exception e) {
			throw e;
		}
	}
}
