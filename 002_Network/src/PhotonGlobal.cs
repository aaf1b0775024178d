using UnityEngine;

// Owns the game's one PhotonService and pumps it every frame from an object that lives across scenes.
public class PhotonGlobal : MonoBehaviour
{
	public static PhotonService PS = new PhotonService();
	public static bool EndGame = false;
	public static int NeedBgThread = 0;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		// Resetting every frame keeps PhotonService's background sender idle while frames are
		// running.
		NeedBgThread = 0;
		PS.Service();
	}

	void OnApplicationQuit()
	{
		EndGame = true;
		PS.Disconnect();
	}
}
