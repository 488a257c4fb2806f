/*
 * Shows either the high or the low quality water object to match the game manager's advanced-water
 * flag. The flag is polled every frame, but the objects change only when it changes.
 */
using UnityEngine;

public class WaterAdvancedQualityController : MonoBehaviour {
	
	public GameObject lowQualityWater;
	public GameObject highQualityWater;
	bool cachedAllowEffectAdvancedWater;

	// Use this for initialization
	void Start () {

	
	}
	
	void Update () {
		
		// The cached flag starts false, so if the setting is off at start, neither object is
		// toggled until it first turns on.
		if(cachedAllowEffectAdvancedWater != GameManager.allowEffectAdvancedWater){
		
			cachedAllowEffectAdvancedWater = GameManager.allowEffectAdvancedWater;
			
			UpdateWater();
		}
	}
	
	void UpdateWater () {


			if(cachedAllowEffectAdvancedWater){
			highQualityWater.SetActive(true);
			lowQualityWater.SetActive(false);
			
		} else {
			highQualityWater.SetActive(false);
			lowQualityWater.SetActive(true);
		}
		
	}
}
