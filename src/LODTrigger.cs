/*
 * Forwards trigger enter and exit to an LODController on the other collider's object. It calls the
 * method named by methodToCall with true on enter and false on exit.
 */
using UnityEngine;

public class LODTrigger : MonoBehaviour {
	
	/// <summary>
	/// Only "TriggerVisibility" and "TriggerInsideDetailObjects" do anything, and any other value
	/// leaves the trigger inert.
	/// </summary>
	public string methodToCall;
	
	private LODController tempLODController;

	void OnTriggerEnter (Collider otherColider) {
		if(methodToCall == "TriggerVisibility"){
			// Colliders without an LODController are ignored.
			tempLODController = otherColider.GetComponent<LODController>();
			if(tempLODController != null){
				tempLODController.TriggerVisibility(true);
			}
		}else if(methodToCall == "TriggerInsideDetailObjects"){
			tempLODController = otherColider.GetComponent<LODController>();
			if(tempLODController != null){
				tempLODController.TriggerInsideDetailObjects(true);
			}
		}
	}
	
	void OnTriggerExit (Collider otherColider) {
		if(methodToCall == "TriggerVisibility"){
			tempLODController = otherColider.GetComponent<LODController>();
			if(tempLODController != null){
				tempLODController.TriggerVisibility(false);
			}
		}else if(methodToCall == "TriggerInsideDetailObjects"){
			tempLODController = otherColider.GetComponent<LODController>();
			if(tempLODController != null){
				tempLODController.TriggerInsideDetailObjects(false);
			}
		}
	}
	
}
