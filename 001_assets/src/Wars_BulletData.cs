/*
 * Holds per-bullet settings edited in the Unity inspector. OnValidate copies the object's name
 * into bulletName, clamps pathType and each hit-particle ID to zero or above, and replaces either
 * array with a fresh three-slot one if its length is not three.
 */
using UnityEngine;

public class Wars_BulletData : MonoBehaviour
{
	[HideInInspector]
	public string bulletName;
	public int pathType;
	public float droppingForce = 1;
	public int[] hitParticlesID = new int[3];

	public Wars_HitParticles[] hitParticles = new Wars_HitParticles[3];

	void OnValidate ()
	{
		bulletName = gameObject.name;

		if (pathType < 0) {
			pathType = 0;
		}
		if (hitParticles.Length != 3) {
			hitParticles = new Wars_HitParticles[3];
		}
		if (hitParticlesID.Length != 3) {
			hitParticlesID = new int[3];
		}

		for (int i = 0; i < hitParticlesID.Length; i++) {
			if (hitParticlesID [i] < 0) {
				hitParticlesID [i] = 0;
			}
		}
	}
}
