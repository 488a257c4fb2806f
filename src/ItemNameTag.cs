/*
 * Turns a name tag away from the viewer and shows it only within 10 units, rechecking more often
 * at higher game quality. The viewer is the FPS player when one exists, otherwise the Player or
 * TemporaryPlayer found at Start.
 */
using UnityEngine;

public class ItemNameTag : MonoBehaviour
{
    private Transform target;
    private float dist;
    private int distanceToSee = 10;

    private int _distanceToSee = 10;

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
        // The interval is 1 / (1 + quality) seconds: quality 0 checks every second, and quality 3
        // every 0.25 seconds.
        if (Time.time > (lastTime + 1f / (1f+updateFrequency*GameManager.cachedGameQuality)))
        {
            if (VehicleManager.currentFPSPlayer != null)
            {
                // Reflecting the viewer through the tag's position gives a point straight behind
                // it, so the tag's forward axis points directly away from the viewer.
                transform.LookAt(2 * transform.position - VehicleManager.currentFPSPlayer.transform.position);
                dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
            }
            else
            {
                // This path relies on target having been found at Start.
                transform.LookAt(2 * transform.position - target.transform.position);
                dist = Vector3.Distance(target.transform.position, this.transform.position);
            }
            // The check uses the copy taken at Start, which is 10.
            if (dist < _distanceToSee)
            {
                if (renderer.enabled!=true)
                    renderer.enabled = true;
            }
            else
            {
                if (renderer.enabled==true )
                    renderer.enabled = false;
            }
            lastTime = Time.time;
        }
    }
}
