/*
 * Global mutable settings shared across the game. gameMode 0 keeps the sea flat at y 0. Other
 * modes use GetSeaHeight, a wave surface built from the wave offset, scale, amplitude and height
 * fields.
 */
using UnityEngine;

public static class Wars_Values{

public static int platform = 1;
public static int version = 0;
public static int gameMode = 0; // 0 : normal , 1 : expert

public static int FleetWarsVer = 1;

public static int tabLayer = LayerMask.NameToLayer("ShipClick");

public static float waveX = 0,waveZ = 0;
public static float waveScaleX = 0.5f,waveScaleZ = 0.5f, waveAmplitude = 0.5f, waveHeight = 0;

public static Vector2 waveDirection = Vector2.right;

public static string GetGameModeString(){
	if(gameMode==0) return string.Empty;
	if(gameMode==1) return "Expert/";
	return string.Empty;
}

public static float GetSeaHeight(Vector3 worldPos){
	if(Wars_Values.gameMode == 0){
		return 0;
	}
	// Each absolute sine term is 0–1, and h = (1 - (x + z)) / 2 × waveAmplitude + waveHeight, so
	// the surface spans waveHeight ± amplitude/2. With x = z = 0 and amplitude 0.5, h is
	// waveHeight + 0.25.
	float x = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * (Wars_Values.waveX / 5 + worldPos.x / Wars_Values.waveScaleX) * 360));
	float z = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * (Wars_Values.waveZ / 5 + worldPos.z / Wars_Values.waveScaleZ) * 360));
	float h = x + z;
	h *= -1;
	h += 1;
	h *= 0.5f;
	h *= Wars_Values.waveAmplitude;
	h += Wars_Values.waveHeight;

	return h;
}

/// <summary>
/// A null parent keeps the current parent; the local position, rotation and scale are reset either
/// way.
/// </summary>
public static void ResetTransformation(this Transform trans, Transform parent){
	if(parent != null){
		trans.parent = parent;
	}

	trans.localPosition = Vector3.zero;
	trans.localRotation = Quaternion.identity;
	trans.localScale = new Vector3(1,1,1);
}

}
