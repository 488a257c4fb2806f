/*
 * Names a key pickup after its truncated position and hides it at start if it is already owned. On
 * TriggerNear, it asks GameManager to record the pickup under that name and then collects the key
 * locally.
 */
using UnityEngine;

public class KeyController : MonoBehaviour
{

  [System.NonSerialized] public string itemID;
  public bool isOwned;
  
  // Use this for initialization
  private void Start()
  {
    
    Vector3 tempCurrentPosition = transform.position;
    itemID="x"+((int)tempCurrentPosition.x).ToString()+"|"+"y"+((int)tempCurrentPosition.y).ToString()+"|"+"z"+((int)tempCurrentPosition.z).ToString();   
    // converts 123.00000, 456.0000, 9.35345 to this string: x123|y456|z9
    gameObject.name=itemID;

    if(isOwned)
    {
      CollectCard();
    }
    
  }

  public void TriggerNear()
  {
  	Debug.Log("request pickedupkey");
    if(GameManager.thisInstance)
    {
      // Sends the object name, which Start set to itemID.
      GameManager.thisInstance.RequestPickUpKey(gameObject.name);
    }
    // The key is collected locally whether or not a GameManager exists.
    CollectCard();
 
  }

  public void CollectCard()
  {
    // Deactivating the object hides it and stops its components' Update calls.
    isOwned=true;

    gameObject.SetActive(false);

  }


}
