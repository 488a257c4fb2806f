/*
 * Draws editor gizmos in rayColor from this object. When needsSelection is off, a 50-unit up ray
 * and a unit cube are always drawn. When the object is selected, a 50-unit forward ray is drawn,
 * plus the up ray if needsSelection is on.
 */
using UnityEngine;

public class DrawRayColored : MonoBehaviour
{

  public bool needsSelection;
  public Color rayColor=Color.red;

  private void OnDrawGizmosSelected()
  {
    Gizmos.color=rayColor;
    // TransformDirection applies rotation only, so the ray is 50 units along local forward
    // whatever the object's scale.
    var position=transform.TransformDirection(Vector3.forward) * 50;
    Gizmos.DrawRay (transform.position, position);
    if(needsSelection)
    {
      var position2=transform.TransformDirection(Vector3.up) * 50;
      Gizmos.DrawRay (transform.position, position2);
    }
  }
  private void OnDrawGizmos()
  {
    if(!needsSelection)
    {
      Gizmos.color=rayColor;
      var position=transform.TransformDirection(Vector3.up) * 50;
      Gizmos.DrawRay (transform.position, position);
      Gizmos.DrawCube(transform.position, new Vector3(1,1,1));
    }

  }

}
