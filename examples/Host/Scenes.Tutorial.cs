// The tutorial scene, TutorialWars: the object named Tutorial (its step texts are Logics/<lang>Tutorial), tagged
// SceneStatus, holds the step machine (Wars_Tutorial, with its own next and steering-mode buttons and the message
// box) and the battle HUD and controls (Wars_ShipControls, the scene's controller: `click N` presses its buttons,
// `click Tutorial N` the tutorial's). The HUD's button groups are the objects the tutorial shows and hides.
using UnityEngine;

public static partial class Scenes
{
	static void Tutorial()
	{
		Wars_ShipControls controls = BattleScene("Tutorial");
		Wars_Tutorial tutorial = controls.gameObject.AddComponent<Wars_Tutorial>();
		Host.Boards.Insert(0, tutorial);
		// clickButton: 0 next, 1-3 the steering modes; actions: the steps that wait for the player's act
		Lengths<Wars_Tutorial>("clickButton", 4, "messBoxBut", 2, "flashTexture", 13, "otherShip", 3);
		tutorial.playerControl = controls;
		tutorial.useDefaultData = true;
		tutorial.actions = new[] { 2, 3, 5, 6, 8, 10, 11, 12, 13, 15, 17, 18, 21 };
		StandIn.Fill();
		// a destroyer, its escort, and a cruiser and a battleship as targets
		tutorial.otherShip[1].shipClass = 1;
		tutorial.otherShip[2].shipClass = 2;
		PlaceHud(controls);
		PlaceButtons(tutorial);
		On(tutorial.joyStick, controls.clickButton, 2);
		On(tutorial.steer, controls.clickButton, 25);
		On(tutorial.movements, controls.clickButton, 1, 10, 24);
		On(tutorial.gunControls, controls.clickButton, 4, 5, 6, 16, 17);
		On(tutorial.weaponSets, controls.clickButton, 7, 8, 9);
		foreach (int b in new[] { 1, 2, 3 }) tutorial.clickButton[b].gameObject.SetActive(false);
		tutorial.targetPositionIndicator.SetActive(false);
		tutorial.directionIndicator.SetActive(false);
		tutorial.finger.gameObject.SetActive(false);
		foreach (GUITexture arrow in new[] { tutorial.arrow, tutorial.arrow1, tutorial.arrow2 }) arrow.gameObject.SetActive(false);
	}
}
