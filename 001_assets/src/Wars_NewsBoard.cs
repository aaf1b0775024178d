/*
 * Runs a three-page lobby news board. Awake fills its texts from dialogue sentences. Each frame,
 * Update passes the mouse position, press and release to the base class checks, and
 * MouseButtonUpAsButton then handles type-3 buttons: close, open an external page, next page and
 * previous page.
 */
using UnityEngine;

[AddComponentMenu("Unity_TelviRel_Wars/Wars_Scene/Lobby/NewsBoard")]
public class Wars_NewsBoard : Wars_SceneElements { 
	
	int page;
	
	public GameObject[] pageObject;
	
	void Awake(){
		InitializationElements(true);
		// Replace turns the two-character sequence \n stored in the sentences into real line
		// breaks, and only sentence 176 also goes through StringToLanguage.
		textUse[0].text = dialogue.sentence[160].Replace(@"\n", "\n");
		textUse[1].text = dialogue.sentence[170].Replace(@"\n", "\n");
		textUse[2].text = dialogue.sentence[171].Replace(@"\n", "\n");
		textUse[3].text = dialogue.sentence[175].Replace(@"\n", "\n");
		textUse[4].text = dialogue.StringToLanguage(dialogue.sentence[176].Replace(@"\n", "\n"));
		textUse[5].text = dialogue.sentence[172].Replace(@"\n", "\n");
		textUse[6].text = dialogue.sentence[174].Replace(@"\n", "\n");
		textUse[7].text = dialogue.sentence[173].Replace(@"\n", "\n");
		
	}
	
	void Update () {
		
		MousePositionCheck(0,Input.mousePosition);
		
		if(Input.GetMouseButtonDown(0)){
			MouseDownCheck(0);
		}else if(Input.GetMouseButtonUp(0)){
			MouseUpAsButtonCheck(0);
		}
	}
	
	public override void MouseButtonUpAsButton(int mouseID, int type, int button){
		
		if(type == 3){
			if(button == 0){
				// Each background texture is unloaded and its entry cleared before the board
				// destroys itself.
				for(int i = 0; i < nonLanguageBG.Length; i++){
					Resources.UnloadAsset(nonLanguageBG[i].texture);
					nonLanguageBG[i] = null;
				}
				Destroy(this.gameObject);
			}else if(button == 1){
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fleetgame");
			}else if(button == 2){
				// page stays within 0 to 2: next stops at 2 and previous at 0, and LoadPageContent
				// runs only when page changes.
				if(page + 1 < 3){
					page += 1;
					LoadPageContent();
				}
			}else if(button == 3){
				if(page - 1 >= 0){
					page -= 1;
					LoadPageContent();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Activates the object whose index equals page and deactivates all others. If pageObject has
	/// fewer entries than page, nothing shows.
	/// </summary>
	void LoadPageContent(){
		for(int i = 0; i < pageObject.Length; i++){
			if(i == page){
				pageObject[i].SetActive(true);
			}else{
				pageObject[i].SetActive(false);
			}
		}
	}
}
