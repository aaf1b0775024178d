// Plain stand-in for the AdMob plug-in's glue script (ads are not served here): it keeps whether the banner
// would be shown.
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
	public static AdMobManager instance;
	public bool bannerShown;

	public void StartAdMoB()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void show()
	{
		bannerShown = true;
	}

	public void hide()
	{
		bannerShown = false;
	}
}
