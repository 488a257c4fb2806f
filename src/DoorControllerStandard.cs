/*
 * Drives a door whose wing swings 90 degrees about its local X axis. Opening tweens X down by 90
 * with HOTween and closing tweens it back up. The tween callbacks then snap X to 270 or 0 and
 * clear the in-motion flag. The inherited doorIsOpen and doorIsInMotion flags gate the animated
 * calls, so a request made while the door is moving is ignored. Every open, animated or instant,
 * schedules a close three seconds later. The wing collider and EnableColliders follow the door:
 * off when opening, on when closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class DoorControllerStandard : DoorController
{

  public GameObject doorWing;
  public GameObject keyCardEntry;

  public bool startColliders = true;

  // Use this for initialization
  private void Start()
  {

    Vector3 tempCurrentPosition = transform.position;
    // Coordinates are truncated toward zero, so a door at (-0.5, 2.9, 10) becomes x0|y2|z10, and
    // doors in the same integer cell get the same name.
    itemID="x"+((int)tempCurrentPosition.x).ToString()+"|"+"y"+((int)tempCurrentPosition.y).ToString()+"|"+"z"+((int)tempCurrentPosition.z).ToString();   
    // converts 123.00000, 456.0000, 9.35345 to this string: x123|y456|z9
    gameObject.name=itemID;

    // Tints the keycard reader with the key color. Using .material gives this renderer its own
    // material instance rather than changing the shared one.
    if(keyCardColorObject!=null)
    {
      keyCardColor=keyCardColorObject.savedColor;
      if(keyCardEntry!=null)
      {
        keyCardEntry.GetComponent<Renderer>().material.color=keyCardColor;
      }
    }

    // With startColliders set, the door starts in its closed state, with the wing collider and the
    // other colliders all enabled.
    if(startColliders)
    {
      if(doorWing!=null && doorWing.GetComponent<Collider>().enabled==false)
      {
        doorWing.GetComponent<Collider>().enabled=true;
      }
      EnableColliders(true);
    }

  }

  public override void OpenDoor()
  {
    if(!doorIsOpen && !doorIsInMotion)
    {
      doorIsInMotion=true;

      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      // A relative turn: a wing at X 0 tweens toward -90, and SetDoorIsOpen then writes 270, which
      // is the same orientation.
      destinationRotation.x-=90f;
      // The completion callback records the door as open and releases the motion lock; until then,
      // further open and close calls are ignored.
      HOTween.To(doorWing.transform, 1.0f, new TweenParms().
                    Prop("localEulerAngles", destinationRotation).
                    Ease(EaseType.EaseInOutQuad) .OnStepComplete(SetDoorIsOpen));


      if(doorWing!=null && doorWing.GetComponent<Collider>().enabled==true)
      {
        // Colliders go off when the swing starts, not when it ends, so the doorway is passable
        // while the wing is still moving.
        doorWing.GetComponent<Collider>().enabled=false;
      }
      EnableColliders(false);
      // The automatic close fires after 3 s. The 1 s tween has finished by then, so CloseDoor's
      // doorIsOpen check passes.
      StartCoroutine(DelayedCloseDoor(3f));
    }
  }
  public override void OpenDoorInstantly()
  {
    // Skips the doorIsOpen and doorIsInMotion checks and sets the final state at once.
    doorIsOpen=true;
    if(doorWing!=null)
    {
      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      // Absolute 270, the same end angle as the animated open.
      destinationRotation.x=270f;
      doorWing.transform.localEulerAngles=destinationRotation;

      if(doorWing.GetComponent<Collider>().enabled==true)
      {
        doorWing.GetComponent<Collider>().enabled=false;
      }
    }
    EnableColliders(false);
    StartCoroutine(DelayedCloseDoor(3f));
  }
  private IEnumerator DelayedCloseDoor(float passedDelay)
  {
    yield return new WaitForSeconds(passedDelay);
    // CloseDoor does nothing unless the door is open and not moving, so a door already closed by
    // then stays as it is.
    CloseDoor();
  }
  public override void CloseDoor()
  {
    if(doorIsOpen && !doorIsInMotion)
    {
      doorIsInMotion=true;

      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      // From the settled 270, this tweens to 360; SetDoorIsClosed then snaps X to 0.
      destinationRotation.x+=90f;
      HOTween.To(doorWing.transform, 1.0f, new TweenParms().
                    Prop("localEulerAngles", destinationRotation).
                    Ease(EaseType.EaseInOutQuad) .OnStepComplete(SetDoorIsClosed));

      // Colliders come back as soon as closing begins.
      if(doorWing!=null && doorWing.GetComponent<Collider>().enabled==false)
      {
        doorWing.GetComponent<Collider>().enabled=true;
      }
      EnableColliders(true);

    }
  }
  public override void CloseDoorInstantly()
  {
    doorIsOpen=false;
    if(doorWing!=null)
    {
      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      destinationRotation.x=0f;
      doorWing.transform.localEulerAngles=destinationRotation;

      if(doorWing.GetComponent<Collider>().enabled==false)
      {
        doorWing.GetComponent<Collider>().enabled=true;
      }
    }
    EnableColliders(true);
  }
  /// <summary>
  /// Tween callback: writes the exact end angle, marks the door open and releases the motion lock.
  /// </summary>
  public override void SetDoorIsOpen()
  {
    if(doorWing!=null)
    {
      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      destinationRotation.x=270f;
      doorWing.transform.localEulerAngles=destinationRotation;
    }

    doorIsOpen=true;
    doorIsInMotion=false;



  }
  /// <summary>
  /// Tween callback: writes X 0, marks the door closed and releases the motion lock so later opens
  /// are accepted.
  /// </summary>
  public override void SetDoorIsClosed()
  {
    if(doorWing!=null)
    {
      Vector3 destinationRotation=doorWing.transform.localEulerAngles;
      destinationRotation.x=0f;
      doorWing.transform.localEulerAngles=destinationRotation;
    }

    doorIsOpen=false;
    doorIsInMotion=false;


  }

}
