/*
 * Returns a ship particle effect to its pool: backToList stops emission and detaches the effect,
 * then Update, for smoker effects only, waits one particle lifetime before reattaching it to
 * motherTrans and deactivating it. OnValidate precomputes the max-minus-min ranges.
 */
using UnityEngine;

public class Wars_ShipParticles : MonoBehaviour {
    public ParticleSystem wParticles;
    public float minEmit;
    public float maxEmit;
    public float minSpeed;
    public float maxSpeed;
    public float minLife;
    public float maxLife;
    public float minTransparent;
    public float maxTransparent;
    [HideInInspector]
    public float emitDiff;
    [HideInInspector]
    public float speedDiff;
    [HideInInspector]
    public float liftDiff;
    [HideInInspector]
    public float transDiff;
    public bool smoker;
    [HideInInspector]
    public float goBackTimer;
    [HideInInspector]
    public Transform motherTrans;

    public Wars_ShipParticles() {
    }

    public void backToList() {
        // Waiting one particle lifetime lets particles already emitted finish before the object is
        // hidden.
        this.goBackTimer = this.wParticles.startLifetime;
        this.wParticles.emissionRate = 0f;
        this.transform.parent = null;
    }

    void Update() {
        // Non-smoker effects never count down, so backToList alone does not reparent or deactivate
        // them.
        if(!this.smoker) {
            return;
        }
        if(this.goBackTimer > 0f) {
            this.goBackTimer -= Time.deltaTime;
            if(this.goBackTimer <= 0f) {
                this.goBackTimer = 0f;
                this.transform.parent = this.motherTrans;
                this.gameObject.SetActive(false);
            }
        }
    }

    void OnValidate() {
        if(this.minEmit < 0f) {
            this.minEmit = 0f;
        }
        // Example: minEmit 5 and maxEmit 25 give emitDiff 20; the other three ranges are derived
        // the same way.
        this.emitDiff = this.maxEmit - this.minEmit;
        this.speedDiff = this.maxSpeed - this.minSpeed;
        this.liftDiff = this.maxLife - this.minLife;
        this.transDiff = this.maxTransparent - this.minTransparent;
    }
}
