/*
 * Switches a building's detail levels on and off. SetAllObjectsActive answers QualityManager's
 * building-visibility event and hides everything from Start. LODTrigger calls TriggerVisibility
 * and TriggerInsideDetailObjects as this object's collider enters and leaves trigger spheres.
 * TriggerLOD swaps the full building for its box version.
 */
using UnityEngine;

public class LODController : MonoBehaviour {
	
	public GameObject[] visibilityObjects;
	public GameObject[] visibilityGameObjects;
	public GameObject lodBuildingBox;
	public GameObject lodBuildingFull;
	public GameObject[] insideDetailObjects;
	public GameObject[] insideDetailColliders;
	public GameObject[] insideGameObjects;
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDestroy keeps the static event from calling a
	/// destroyed controller.
	/// </summary>
	void Awake () {
		QualityManager.UpdateBuildingVisibilityEvent += SetAllObjectsActive;
	}
	
	void OnDestroy () {
		QualityManager.UpdateBuildingVisibilityEvent -= SetAllObjectsActive;
	}
	
	void Start () {
		SetAllObjectsActive(false);
	}
	
	/// <summary>
	/// Sets every listed renderer and object to one state, including both building models.
	/// insideDetailColliders are not touched here.
	/// </summary>
	public void SetAllObjectsActive (bool enableSwitch) {
		for (int index = 0; index < visibilityObjects.Length; index++) {
			if(visibilityObjects[index] != null){
				visibilityObjects[index].renderer.enabled = enableSwitch;
			}
		}
		for (int index = 0; index < visibilityGameObjects.Length; index++) {
			if(visibilityGameObjects[index] != null){
				visibilityGameObjects[index].SetActive(enableSwitch);
			}
		}
		if (lodBuildingBox != null) {
			lodBuildingBox.renderer.enabled = enableSwitch;
		}
		if (lodBuildingFull != null) {
			lodBuildingFull.renderer.enabled = enableSwitch;
		}
		for (int index = 0; index < insideDetailObjects.Length; index++) {
			if(insideDetailObjects[index] != null){
				insideDetailObjects[index].renderer.enabled = enableSwitch;
			}
		}
		for (int index = 0; index < insideGameObjects.Length; index++) {
			if(insideGameObjects[index] != null){
				insideGameObjects[index].SetActive(enableSwitch);
			}
		}
	}
	
	/// <summary>
	/// Covers the outer objects and the full model, but not the box model or the inside details.
	/// </summary>
	public void TriggerVisibility(bool enableSwitch){
		for (int index = 0; index < visibilityObjects.Length; index++) {
			if(visibilityObjects[index] != null){
				visibilityObjects[index].renderer.enabled = enableSwitch;
			}
		}
		for (int index = 0; index < visibilityGameObjects.Length; index++) {
			if(visibilityGameObjects[index] != null){
				visibilityGameObjects[index].SetActive(enableSwitch);
			}
		}
		if (lodBuildingFull != null) {
			lodBuildingFull.renderer.enabled = enableSwitch;
		}
	}
	
	/// <summary>
	/// true shows the full model and hides the box, and false does the reverse, so when both are
	/// set exactly one of them renders.
	/// </summary>
	public void TriggerLOD(bool enableSwitch){
		if (lodBuildingFull != null) {
			lodBuildingFull.renderer.enabled = enableSwitch;
		}
		
		if (lodBuildingBox != null) {
			lodBuildingBox.renderer.enabled = !enableSwitch;
		}
	}
	
	/// <summary>
	/// Unlike SetAllObjectsActive, this also switches the inside detail colliders.
	/// </summary>
	public void TriggerInsideDetailObjects(bool enableSwitch){
		for (int index = 0; index < insideDetailObjects.Length; index++) {
			if (insideDetailObjects[index] != null) {
				insideDetailObjects[index].renderer.enabled = enableSwitch;
			}
		}
		for (int index = 0; index < insideDetailColliders.Length; index++) {
			if (insideDetailColliders[index] != null) {
				insideDetailColliders[index].collider.enabled = enableSwitch;
			}
		}
		for (int index = 0; index < insideGameObjects.Length; index++) {
			if (insideGameObjects[index] != null) {
				insideGameObjects[index].SetActive(enableSwitch);
			}
		}
	}
	
}
