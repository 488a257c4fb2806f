/*
 * Sets planar reflection and water-shader quality from the game's cached quality level, in the
 * editor as well as in play. Quality 4 and above gives high, 2 up to 4 gives medium, and anything
 * lower gives low with reflection turned off.
 */
using UnityEngine;
using UnityEngine.Rendering;
[ExecuteInEditMode]
public class WaterQualityController2 : MonoBehaviour {
    public PlanarReflection reflection;
    public WaterBase waterBase;
	
	private void AcquireComponents()
    {
        // A component already assigned in the Inspector is kept. A missing one is taken from the
        // parent, or from this object when there is no parent.
        if (!reflection)
        {
            if (transform.parent)
                reflection = transform.parent.GetComponent<PlanarReflection>();
            else
                reflection = transform.GetComponent<PlanarReflection>();
        }
        if (!waterBase)
        {
            if (transform.parent)
                waterBase = transform.parent.GetComponent<WaterBase>();
            else
                waterBase = transform.GetComponent<WaterBase>();
        }
    }
	void Start () {
        // Update uses both references without null checks, so they must be found here or assigned
        // beforehand.
        AcquireComponents();
    }

    void Update()
    {
        if (GameManager.cachedGameQuality >= 4)
        {
            // Each property is written only when it differs, so frames at an unchanged quality
            // make no assignments.
            if (reflection.enabled == false) reflection.enabled = true;

            if (waterBase.waterQuality != WaterQuality.High) waterBase.waterQuality = WaterQuality.High;

            if (waterBase.edgeBlend != true) waterBase.edgeBlend = true;

        }
        else if (GameManager.cachedGameQuality >= 2)
        {
            if (reflection.enabled == false) reflection.enabled = true;

            if (waterBase.waterQuality != WaterQuality.Medium) waterBase.waterQuality = WaterQuality.Medium;

            if (waterBase.edgeBlend != true) waterBase.edgeBlend = true;

        }
        else
        {
            if (reflection.enabled == true) reflection.enabled = false;

            if (waterBase.waterQuality != WaterQuality.Low) waterBase.waterQuality = WaterQuality.Low;

            // Edge blending is on at every level. Only reflection and shader quality vary.
            if (waterBase.edgeBlend != true) waterBase.edgeBlend = true;

        }
    }
}
