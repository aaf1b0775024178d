// The battle scene, BattleMap01: the object tagged SceneStatus holds the spawner (Wars_SceneManage) and the HUD and
// controls (Wars_ShipControls); the resource paths (DataPath) and the camera. The sea, the map and the ships come
// from the spawner's own code.
using UnityEngine;

public static partial class Scenes
{
	static void Battle()
	{
		Wars_ShipControls controls = BattleScene("SceneStatus");
		controls.gameObject.AddComponent<Wars_SceneManage>();
		Lengths<Wars_SceneManage>("bgms", 2);
		StandIn.Fill();
		PlaceButtons(controls);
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
}
