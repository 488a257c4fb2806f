/*
 * Shows or hides this object's renderer based on distance from the player, checking about once per
 * second. The range grows with the game quality setting. Distance is measured from the FPS player
 * when one exists, otherwise from a Player or TemporaryPlayer object found at Start.
 */
using UnityEngine;

public class HideMeshByDistance : MonoBehaviour
{
    private Transform target;
    private float dist;
    public int distanceToSee = 45;

    private int _distanceToSee = 45;

    private int currentDistanceToSee = 45;

    float updateFrequency = 1;
    float lastTime = -1;

    void Start()
    {
        _distanceToSee = distanceToSee;
        if (GameObject.FindWithTag("Player") != null)
        {
            GameObject player = GameObject.FindWithTag("Player");
            target = player.transform;
        }
        else if (GameObject.FindWithTag("TemporaryPlayer") != null)
        {
            GameObject player = GameObject.FindWithTag("TemporaryPlayer");
            target = player.transform;
        }
    }

    void Update()
    {
        if (Time.time > (lastTime + 1f / updateFrequency))
        {
            // With the default 45 and quality 2, the range is 45 + 120 = 165 units.
            currentDistanceToSee = distanceToSee + GameManager.cachedGameQuality * 60;
            if (VehicleManager.currentFPSPlayer != null)
            {
                dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
            }
            else if (target != null)
            {
                // Used when there is no FPS player; target is only set if a Player or
                // TemporaryPlayer existed at Start, else the last distance stands.
                dist = Vector3.Distance(target.transform.position, this.transform.position);
            }
            // The renderer is written only when its state has to change.
            if (dist < currentDistanceToSee)
            {
                if (renderer.enabled != true)
                    renderer.enabled = true;
            }
            else
            {
                if (renderer.enabled)
                    renderer.enabled = false;
            }
            // The interval counts from the last check, so with frequency 1 a check runs about once
            // per second.
            lastTime = Time.time;
        }
    }


}
