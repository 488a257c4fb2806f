/*
 * Has only an empty Start and no other behavior.
 */
using UnityEngine;

public class MobileControlsChecker : MonoBehaviour
{

  private void Start()
  {
  }

}
