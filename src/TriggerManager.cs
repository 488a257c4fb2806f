/*
 * Sizes the trigger spheres from QualityManager's draw-distance setting, once in Awake and again
 * whenever the setting changes.
 */
using UnityEngine;

public class TriggerManager : MonoBehaviour {
	
	public SphereCollider triggerVisibility;
	public SphereCollider triggerLOD;
	public SphereCollider triggerOutsideDetailObjects;
	public SphereCollider triggerInsideDetailObjects;
	public SphereCollider triggerDoors;
	
	void Awake () {
		QualityManager.UpdateCameraDrawDistanceEvent += UpdateTriggerDistances;
		UpdateTriggerDistances(QualityManager.cameraDrawDistanceSelectedID);
	}
	
	void OnDestroy () {
		QualityManager.UpdateCameraDrawDistanceEvent -= UpdateTriggerDistances;
	}
	
	private void UpdateTriggerDistances (int passedInt) {
		triggerVisibility.radius = 276f;
		triggerLOD.radius = 256f;
		// Only this radius follows the setting: 40 at 0 and 120 at 2.
		triggerInsideDetailObjects.radius = 40f + passedInt * 40f;
	}
	
}
