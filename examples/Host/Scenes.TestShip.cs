// The test drive scene, TestShip: the object tagged SceneStatus holds the spawner (Wars_TestShipsGuns, which
// builds the ship chosen on the upgrade board with its own guns, and a ship the computer sails) and the battle
// HUD and controls (Wars_ShipControls, the scene's controller).
using UnityEngine;

public static partial class Scenes
{
	static void TestShip()
	{
		Wars_ShipControls controls = BattleScene("SceneStatus");
		Wars_TestShipsGuns spawner = controls.gameObject.AddComponent<Wars_TestShipsGuns>();
		Lengths<Wars_TestShipsGuns>("sprayColors", 1, "otherShip", 1);
		spawner.playerControl = controls;
		spawner.useDefaultData = true;
		StandIn.Fill();
		// the ship to sail against: a Mutsuki-class destroyer
		spawner.otherShip[0].shipClass = 4;
		PlaceHud(controls);
	}
}
