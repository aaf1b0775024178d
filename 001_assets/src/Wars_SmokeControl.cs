/*
 * Runs one pooled smoke-screen object: StartSmoking places it on a team layer, sizes it and
 * activates it, and Update deactivates it when its lifetime runs out, while a shared static count
 * tracks how many are active.
 */
using UnityEngine;

public class Wars_SmokeControl : MonoBehaviour {
    //OBS, collider
    public static int totalSteamCount;

    public int playerTeam;

    //For Calculating the Smoke Range
    private bool isSmoking = false;
    private float decayTimer = 0;
    private float radius;

    private void Awake()
    {
        // Every instance's Awake sets the shared count back to zero and hides the object until
        // StartSmoking.
        totalSteamCount = 0;
        gameObject.SetActive(false);
    }

    public void StartSmoking(int playerTeam, float decayTime, float radius)
    {
        totalSteamCount++;

        this.playerTeam = playerTeam;

        // Team 0 uses layer 22 and team 1 layer 23; any other team keeps the current layer.
        if (playerTeam == 0)
        {
            gameObject.layer = 22;
        }
        else if (playerTeam == 1)
        {
            gameObject.layer = 23;
        }

        decayTimer = 0;
        decayTimer = decayTime;
        this.radius = radius;
        isSmoking = true;

        transform.localScale = new Vector3(radius, transform.localScale.y, radius);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        if (!isSmoking)
        {
            return;
        }

        decayTimer-=Time.deltaTime;

        if (decayTimer <= 0)
        {
            decayTimer = 0;
            gameObject.SetActive(false);
            isSmoking = false;
            totalSteamCount--;
            return;
        }
    }
}
