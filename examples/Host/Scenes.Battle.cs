// The battle scene, BattleMap01: the object tagged SceneStatus holds the spawner (Wars_SceneManage) and the HUD and
// controls (Wars_ShipControls); the officer who speaks in the battle (Wars_OfficerAudio); the resource paths
// (DataPath) and the camera. The sea, the map and the ships come from the spawner's own code.
using UnityEngine;

public static partial class Scenes
{
	static void Battle()
	{
		Wars_ShipControls controls = BattleScene("SceneStatus");
		controls.gameObject.AddComponent<Wars_SceneManage>();
		Lengths<Wars_SceneManage>("bgms", 2);
		controls.officer = Officer();
		StandIn.Fill();
		PlaceHud(controls);
		OfficerBoard(controls.officer);
	}

	// What every scene with ships holds: the resource paths, and the battle HUD and controls on the object tagged
	// SceneStatus, beside which the scene's spawner stands.
	static Wars_ShipControls BattleScene(string name)
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		NewScene();
		GameObject scene = new GameObject(name);
		scene.tag = "SceneStatus";
		Lengths<Wars_ShipControls>("textUse", 9, "clickButton", 26, "messBoxBut", 2);
		return Controller<Wars_ShipControls>(scene);
	}

	// The HUD's buttons apart, and under them the sea (button 15) over the whole screen.
	static void PlaceHud(Wars_ShipControls controls)
	{
		PlaceButtons(controls);
		controls.clickButton[15].transform.position = new Vector3(0, 0, -1);
		controls.clickButton[15].guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

	// One officer (the language data's officers[0]) and his lines, officers[2..5]: the battle's start, a shot, a
	// win, a loss; his voice and icon are missing art.
	static Wars_OfficerAudio Officer()
	{
		Wars_OfficerAudio officer = new GameObject("Officer").AddComponent<Wars_OfficerAudio>();
		officer.officerSound = officer.gameObject.AddComponent<AudioSource>();
		officer.officerBoard = new GameObject("OfficerBoard").AddComponent<GUITexture>().transform;
		officer.audioPath = new[] { "Officer_Start", "Officer_Fire", "Officer_Win", "Officer_Lose" };
		officer.iconPath = new[] { "Officer" };
		officer.officer = new[] { new Wars_OfficerAudio.OfficerData { name = "Officer", OfficerEvent = new[] { Line(0, 0), Line(1, 20), Line(2, 0), Line(3, 0) } } };
		return officer;
	}
	static Wars_OfficerAudio.EventData Line(int n, int coolDown)
	{
		Wars_OfficerAudio.AudioData line = new Wars_OfficerAudio.AudioData { audioNum = n, dialogue = n + 2, coolDown = coolDown };
		return new Wars_OfficerAudio.EventData { name = ((Wars_OfficerAudio.AudioEventNumber)n).ToString(), rate = 100, audioPlay = new[] { line } };
	}
	// His board at the screen's right edge (it slides in from there) holds his icon, name and speech.
	static void OfficerBoard(Wars_OfficerAudio officer)
	{
		officer.officerBoard.position = new Vector3(1, 0.75f, 0);
		officer.officerBoard.GetComponent<GUITexture>().pixelInset = new Rect(-480, 0, 480, 128);
		On(officer.officerBoard.gameObject, officer.officerIcon, officer.officerName, officer.dialogueBG);
		On(officer.dialogueBG.gameObject, officer.dialogueText);
	}
}
