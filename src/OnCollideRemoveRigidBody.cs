/*
 * On a collision, destroys this object's Rigidbody and Collider, leaving the object without
 * physics or collisions.
 */
using UnityEngine;

public class OnCollideRemoveRigidBody : MonoBehaviour
{

	void OnCollisionEnter(Collision collision)
  {
    Destroy(rigidbody);
    Destroy(collider);
  }

}
