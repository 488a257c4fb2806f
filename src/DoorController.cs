/*
 * Base for key-locked doors. TriggerNear checks the linked keys and, when they allow it, reports
 * the door's name to GameManager before calling OpenDoor. The open, close and state methods are
 * empty virtual hooks for subclasses, and EnableColliders switches the linked blocking colliders.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
	
	public ColorHolder keyCardColorObject;
	
	/// <summary>
	/// Runtime state, kept out of Unity serialization.
	/// </summary>
	[System.NonSerialized]
	public string itemID;
	[System.NonSerialized]
	public bool doorIsOpen;
	[System.NonSerialized]
	public bool doorIsInMotion;
	[System.NonSerialized]
	public Color keyCardColor = Color.black;
	
	public GameObject[] linkedColliders;
	public KeyController[] keysToOpen;
	public bool allKeysMustBeOwned;
	
	
	void Start () {
		CloseDoorInstantly();
	}
	
	public void TriggerNear () {
		if(allKeysMustBeOwned){
			// True once a required key is missing; an empty keysToOpen opens the door and null entries
			// are skipped.
			bool keyCondition = false;
			for(int keyIndex = 0; keyIndex < keysToOpen.Length; keyIndex++){
				if(keysToOpen[keyIndex] != null && !keysToOpen[keyIndex].isOwned){
					keyCondition = true;
					break;
				}
			}
			if(!keyCondition){
				if(GameManager.thisInstance){ GameManager.thisInstance.RequestOpenDoor(name); }
				OpenDoor();
			}
		}else{
			// In this mode one owned, non-null key is enough, and an empty keysToOpen never opens
			// the door.
			for(int keyIndex = 0; keyIndex < keysToOpen.Length; keyIndex++){
				if(keysToOpen[keyIndex] != null && keysToOpen[keyIndex].isOwned){
					if(GameManager.thisInstance){ GameManager.thisInstance.RequestOpenDoor(name); }
					OpenDoor();
					break;
				}
			}
		}
	}
	public virtual void OpenDoor () {
	}
	
	public virtual void OpenDoorInstantly () {
	}
	
	/// <summary>
	/// Without an override, a gradual close is the instant one.
	/// </summary>
	public virtual void CloseDoor () {
		CloseDoorInstantly ();
	}
	
	public virtual void CloseDoorInstantly () {
	}
	
	public virtual void SetDoorIsOpen () {
	}
	
	public virtual void SetDoorIsClosed () {
	}
	
	public void EnableColliders(bool passedBool){
		if(linkedColliders.Length > 0){
			for(int i = 0; i < linkedColliders.Length; i++){
				// Null entries are skipped, and colliders already in the wanted state are left
				// alone.
				if(linkedColliders[i] != null && linkedColliders[i].collider.enabled != passedBool){
					linkedColliders[i].collider.enabled = passedBool;
				}
			}
		}
	}
	
}
