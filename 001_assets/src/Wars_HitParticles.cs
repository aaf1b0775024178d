/*
 * Emits bursts from several particle systems at a hit point, scaling each burst by how close the
 * point is to the main camera, with a floor set by minEmit.
 */
using UnityEngine;

public class Wars_HitParticles : MonoBehaviour {
    [HideInInspector]
    public string particlesName;
    public float activeDistance;
    public ParticleSystem[] wParticles;
    public int[] burstCount;
    public float minEmit;
    public float maxDis;
    public float minDis;

    public Wars_HitParticles() {
    }

    public void EmitParticlesWithPos(Vector3 pos) {
        // Returns early when minDis equals maxDis, because the nearness formula divides by their
        // difference.
        if(this.maxDis - this.minDis == 0f) {
            return;
        }
        float distance = Vector3.Distance(pos, Camera.main.transform.position);
        if(distance > activeDistance) {
            return;
        }
        this.transform.position = pos;
        // Example: minDis 10, maxDis 110, distance 60 gives nearness 0.5; burstCount 20 with
        // minEmit 0.2 emits 10, while beyond maxDis nearness 0 emits the floor of 4.
        float nearness = 1f - (Mathf.Clamp(distance, minDis, maxDis) - minDis) / (maxDis - minDis);
        for(int i = 0; i < wParticles.Length; i++) {
            // burstCount[i] pairs with wParticles[i], so burstCount must be at least as long.
            wParticles[i].Emit(Mathf.FloorToInt(Mathf.Clamp((float)burstCount[i] * nearness, (float)burstCount[i] * minEmit, (float)burstCount[i])));
        }
    }

    public void EmitParticlesWithPos(Vector3 pos, Vector3 normal) {
        if(this.maxDis - this.minDis == 0f) {
            return;
        }
        float distance = Vector3.Distance(pos, Camera.main.transform.position);
        if(distance > activeDistance) {
            return;
        }
        this.transform.position = pos;
        // Also turns the emitter to face along the surface normal.
        this.transform.forward = normal;
        float nearness = 1f - (Mathf.Clamp(distance, minDis, maxDis) - minDis) / (maxDis - minDis);
        for(int i = 0; i < wParticles.Length; i++) {
            wParticles[i].Emit(Mathf.FloorToInt(Mathf.Clamp((float)burstCount[i] * nearness, (float)burstCount[i] * minEmit, (float)burstCount[i])));
        }
    }

    void OnValidate() {
        // Clamped to 0..1 because it is a fraction of each burst.
        if(this.minEmit < 0f) {
            this.minEmit = 0f;
        }
        if(this.minEmit > 1f) {
            this.minEmit = 1f;
        }
        this.particlesName = this.gameObject.name;
    }
}
