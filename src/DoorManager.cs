/*
 * Exposes the scene's door list through a static instance that is set in Start, so it is still
 * null while other objects run Awake. Each Door entry pairs a controller with the key it needs and
 * whether it starts opened.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour
{

  public static DoorManager thisInstance;

  public Door[] doorArray;

  // Use this for initialization
  void Start()
  {
    thisInstance=this;
  }

}

[System.Serializable]
public class Door
{

	public DoorController doorObject;
  public KeyManager.KeyIdentifier keyIdentifier=KeyManager.KeyIdentifier.None;
  public bool startOpened;

}
