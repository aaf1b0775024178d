// The scenes, built as Unity's loader would build them from the scene files (which are not written): the
// objects, their tags, the array lengths each controller's code indexes, and the buttons placed apart on the
// screen so that each can be hit. Every other field is filled by the Unity stand-in's rule.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static int cell;

	public static void Register()
	{
		StandIn.Scenes["Logo"] = Logo;
		StandIn.Scenes["TitleWars"] = Title;
		StandIn.Scenes["Menu"] = Menu;
		StandIn.Scenes["BattleMap01"] = Battle;
		StandIn.Scenes["TutorialWars"] = Tutorial;
		StandIn.Scenes["TestShip"] = TestShip;
		StandIn.Scenes["TestScript"] = TestScript;
		StandIn.Scenes["CarrierPlane"] = CarrierPlane;
		StandIn.Scenes["DataExporter"] = DataExporter;
		StandIn.Scenes["DataExporterFull"] = DataExporterFull;
		StandIn.Scenes["LanguageText"] = LanguageText;
		StandIn.FillTypes.Add(typeof(Wars_MenuButtons));
	}

	public static IEnumerable<T> All<T>() where T : Component
	{
		foreach (GameObject g in StandIn.Objects)
		{
			T c = g.GetComponent<T>();
			if (c != null) yield return c;
		}
	}

	static void Lengths<T>(params object[] fieldAndLength)
	{
		for (int i = 0; i < fieldAndLength.Length; i += 2)
			StandIn.ArrayLengths[typeof(T).Name + "." + fieldAndLength[i]] = (int)fieldAndLength[i + 1];
	}

	static void NewScene()
	{
		cell = 0;
		Host.Boards.Clear();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
	static T Controller<T>(string name) where T : Wars_SceneElements
	{
		NewScene();
		return Controller<T>(new GameObject(name));
	}
	// The scene's controller on an object of the scene: boards made before it wake before it.
	static T Controller<T>(GameObject scene) where T : Wars_SceneElements
	{
		T controller = scene.AddComponent<T>();
		Host.Controller = controller;
		Host.Boards.Insert(0, controller);
		return controller;
	}

	// Each button gets a cell of its own on a 24 x 16 pixel grid.
	static void Place(Wars_MenuButtons button)
	{
		button.transform.position = Vector3.zero;
		button.guiTexture.pixelInset = new Rect(cell % 80 * 24, cell / 80 * 16, 20, 12);
		cell++;
	}
	// Places a board's buttons and closes its message box, as the scene holds it.
	static void PlaceButtons(Wars_SceneElements board)
	{
		if (board.messBoxBg != null)
		{
			// the box's text and buttons stand on the box
			board.messageText.transform.parent = board.messBoxBg.transform;
			foreach (Wars_MenuButtons b in board.messBoxBut) b.transform.parent = board.messBoxBg.transform;
			board.messBoxBg.gameObject.SetActive(false);
		}
		foreach (Wars_MenuButtons b in board.messBoxBut) Place(b);
		foreach (Wars_MenuButtons b in board.clickButton) Place(b);
		foreach (Wars_MenuButtons b in board.buttonList) Place(b);
	}

	// A panel's parts stand on it: they show and take clicks only while it is open.
	static void On(GameObject panel, params Component[] parts)
	{
		foreach (Component part in parts) part.transform.parent = panel.transform;
	}
	// The same for a list's items by index (all of them when none is named): a board's buttons or texts.
	static void On<T>(GameObject panel, T[] list, params int[] indexes) where T : Component
	{
		if (indexes.Length == 0) indexes = Enumerable.Range(0, list.Length).ToArray();
		foreach (int i in indexes) list[i].transform.parent = panel.transform;
	}

	// The settings board that the title and the menu open.
	static Wars_Settings SettingBoard()
	{
		Wars_Settings settings = new GameObject("SettingBoard").AddComponent<Wars_Settings>();
		Lengths<Wars_Settings>("textUse", 10, "clickButton", 14);
		Host.Boards.Add(settings);
		return settings;
	}

	static void Network()
	{
		if (GameObject.Find("PhotonGlobal") == null) new GameObject("PhotonGlobal").AddComponent<PhotonGlobal>();
	}

	static void Logo()
	{
		Network();
		Wars_LogoScene logo = Controller<Wars_LogoScene>("Logo");
		Lengths<Wars_LogoScene>("nonLanguageBG", 2, "textUse", 2, "messBoxBut", 2);
		logo.goldCheck = new[] { "gold_01", "gold_02", "gold_03" };
		logo.lagest = 0;
		logo.iabW = new GameObject("iabWrapper");
		logo.iabW.AddComponent<iabWrapper>();
		logo.iabW.SetActive(false);
		logo.adMobM = new GameObject("AdMobManager");
		logo.adMobM.AddComponent<AdMobManager>();
		logo.adMobM.SetActive(false);
		StandIn.Fill();
		PlaceButtons(logo);
		foreach (GUITexture t in logo.nonLanguageBG) t.color = new Color(0.5f, 0.5f, 0.5f, 0);
		foreach (GUIText t in logo.textUse) t.color = new Color(1, 1, 1, 0);
	}
}
