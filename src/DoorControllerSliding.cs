/*
 * Opens by sliding objectToSlide down to local y -3.7 and closes by sliding it back to 0, each as
 * a three-second linear HOTween. doorIsInMotion blocks new moves until the tween's completion
 * callback snaps the position and updates doorIsOpen. Every open, gradual or instant, schedules a
 * close five seconds later. The blocking colliders go off as opening starts and come back on as
 * closing starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class DoorControllerSliding : DoorController {
	
	public GameObject objectToSlide;
	public GameObject keyCardEntry;

	void Start () {
		Vector3 pos = transform.position;
		// The position is truncated to integers, so (12.7, 0.2, -3.9) gives "x12|y0|z-3". It also
		// becomes the object's name, which TriggerNear sends to GameManager.
		itemID = "x" + ((int)pos.x).ToString() + "|" + "y" + ((int)pos.y).ToString() + "|" + "z" + ((int)pos.z).ToString();
		name = itemID;
		
		if(keyCardColorObject != null){
			keyCardColor = keyCardColorObject.savedColor;
			if(keyCardEntry != null){
				// Reading .material gives this renderer its own material instance, so the tint
				// stays on this door.
				keyCardEntry.renderer.material.color = keyCardColor;
			}
		}
	}
	
	public override void OpenDoor () {
		if(!doorIsOpen && !doorIsInMotion){
			doorIsInMotion = true;
			
			Vector3 destinationLocation = objectToSlide.transform.localPosition;
			destinationLocation.y = -3.7f;
			HOTween.To(objectToSlide.transform, 3.0f, new TweenParms().Prop("localPosition", destinationLocation).Ease(EaseType.Linear).OnStepComplete(SetDoorIsOpen));
			
			EnableColliders(false);
			// The delay counts from the start of opening, so after the three-second slide the door
			// stays open for about two seconds. If it is still moving at that point, CloseDoor
			// does nothing.
			StartCoroutine(DelayedCloseDoor(5f));
		}
	}
	
	public override void OpenDoorInstantly () {
		// doorIsInMotion is left untouched here, so the scheduled close can run.
		doorIsOpen = true;
		Vector3 destinationLocation = objectToSlide.transform.localPosition;
		destinationLocation.y = -3.7f;
		objectToSlide.transform.localPosition = destinationLocation;
		
		EnableColliders(false);
		StartCoroutine(DelayedCloseDoor(5f));
	}
	
	private IEnumerator DelayedCloseDoor (float passedDelay) {
		yield return new WaitForSeconds(passedDelay);
		CloseDoor();
	}
	
	public override void CloseDoor () {
		if(doorIsOpen && !doorIsInMotion){
			doorIsInMotion = true;
			
			Vector3 destinationLocation = objectToSlide.transform.localPosition;
			destinationLocation.y = 0f;
			HOTween.To(objectToSlide.transform, 3.0f, new TweenParms().Prop("localPosition", destinationLocation).Ease(EaseType.Linear).OnStepComplete(SetDoorIsClosed));
			
			EnableColliders(true);
		}
	}
	
	public override void CloseDoorInstantly () {
		doorIsOpen = false;
		Vector3 destinationLocation = objectToSlide.transform.localPosition;
		destinationLocation.y = 0f;
		objectToSlide.transform.localPosition = destinationLocation;
		
		EnableColliders(true);
	}
	
	public override void SetDoorIsOpen () {
		Vector3 destinationLocation = objectToSlide.transform.localPosition;
		destinationLocation.y = -3.7f;
		objectToSlide.transform.localPosition = destinationLocation;
		
		doorIsOpen = true;
		doorIsInMotion = false;
	}
	
	public override void SetDoorIsClosed () {
		Vector3 destinationLocation = objectToSlide.transform.localPosition;
		destinationLocation.y = 0f;
		objectToSlide.transform.localPosition = destinationLocation;
		
		doorIsOpen = false;
		doorIsInMotion = false;
	}
	
}
