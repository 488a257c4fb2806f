/*
 * Turns the Sunshine effect on at fog quality 2 and off below 2. It checks again when enabled,
 * after each level load, and whenever the quality manager raises its fog-quality event.
 */
using UnityEngine;

public class SunshineEnabler : MonoBehaviour {

	
	
	void OnLevelWasLoaded(int level) {
		UpdateFogQuality(QualityManager.fogQualitySelectedID);
	}
	
	void OnEnable () {

		QualityManager.UpdateFogQualityEvent += UpdateFogQuality;
		UpdateFogQuality(QualityManager.fogQualitySelectedID);
		
	}
	
	void OnDisable () {

		QualityManager.UpdateFogQualityEvent -= UpdateFogQuality;
		
	}
	
	public void UpdateFogQuality(int passedInt){
		
		// The static setting is read instead of passedInt. Values above 2 leave Sunshine as it is.
		if(QualityManager.fogQualitySelectedID == 2 && Sunshine.Instance != null){
			
			Sunshine.Instance.enabled = true;
			
		} else if(QualityManager.fogQualitySelectedID < 2 && Sunshine.Instance != null){
			
			Sunshine.Instance.enabled = false;
		}
		
	}
}
