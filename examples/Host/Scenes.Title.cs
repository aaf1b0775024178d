// The title scene, TitleWars: Wars_LoginScene with its log-in and register panels, camera fly-by and settings board.
using UnityEngine;

public static partial class Scenes
{
	static void Title()
	{
		Wars_LoginScene title = Controller<Wars_LoginScene>("TitleWars");
		Lengths<Wars_LoginScene>("textUse", 28, "clickButton", 18, "messBoxBut", 2, "camSet", 2);
		Lengths<Wars_LoginScene.CameraRotationSet>("pos", 1);
		title.settingBoard = SettingBoard();
		title.settingBoard.loginScene = title;
		StandIn.Fill();
		PlaceButtons(title);
		PlaceButtons(title.settingBoard);
		foreach (Wars_LoginScene.CameraRotationSet set in title.camSet) set.timeUse = new Vector2(8, 12);
		// the panels stand mid-screen, their text fields clear of the buttons; as OnGUI draws each panel's fields,
		// the log-in panel holds log in, close and the remember boxes, the register panel register, close, the
		// inviter box and the inviter text, the update board its link and close
		title.login.transform.position = title.regist.transform.position = new Vector3(0.5f, 0.5f, 0);
		On(title.login, title.clickButton, 2, 3, 8, 10, 11, 12);
		On(title.regist, title.clickButton, 4, 5, 14);
		On(title.regist, title.inviterText.transform);
		On(title.superBoard, title.clickButton, 16, 17);
		// each panel's labels as Awake writes them (its title, its fields' names, its boxes' and buttons' labels)
		// stand on it, the forum link's on its button, which Awake shows only in Chinese
		On(title.login, title.textUse, 5, 6, 12, 13, 14, 17, 21);
		On(title.regist, title.textUse, 7, 8, 9, 10, 16, 18, 22);
		On(title.superBoard, title.textUse, 25, 26, 27);
		On(title.clickButton[13].gameObject, title.textUse[4]);
		title.clickButton[13].gameObject.SetActive(false);
		title.login.SetActive(false);
		title.regist.SetActive(false);
		title.inviterText.SetActive(false);
		title.superBoard.SetActive(false);
	}
}
