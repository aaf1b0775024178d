// The battle scene, BattleMap01: the object tagged SceneStatus holds the spawner (Wars_SceneManage) and the HUD and
// controls (Wars_ShipControls); the resource paths (DataPath) and the camera. The sea, the map and the ships come
// from the spawner's own code.
using UnityEngine;

public static partial class Scenes
{
	static void Battle()
	{
		Object.Instantiate(Resources.Load<GameObject>("Logics/DataPath"));
		Wars_ShipControls controls = Controller<Wars_ShipControls>("SceneStatus");
		controls.gameObject.tag = "SceneStatus";
		controls.gameObject.AddComponent<Wars_SceneManage>();
		Lengths<Wars_ShipControls>("textUse", 9, "clickButton", 26, "messBoxBut", 2);
		Lengths<Wars_SceneManage>("bgms", 2);
		StandIn.Fill();
		PlaceButtons(controls);
	}
}
