using UnityEngine;

// The settings board, opened from the title and the menu.
public class Wars_Settings : Wars_SceneElements
{
	[HideInInspector]
	public bool useSetting;

	public void ActiveSettings()
	{
		useSetting = true;
	}
}
