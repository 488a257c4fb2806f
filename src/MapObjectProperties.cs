/*
 * Turns groups of a builder object's child objects on or off: each toggle hands one array from the
 * inspector to a shared helper that sets every entry to the same state. The toggles are
 * independent, and the collider is not touched here.
 */
using UnityEngine;

/// <summary>
/// Parts of a builder object that depend on its floor: BuilderActions switches them as floors are
/// added.
/// </summary>
public class MapObjectProperties : MonoBehaviour {

	public Collider boundaryCollider;

	public GameObject[] firstFloorOnlyObjects;
	public GameObject[] firstFloorExcludedObjects;
	public GameObject[] roofBlockers;
	public GameObject[] roofOnlyObjects;

	public void EnableFirstFloorOnlyObjects(bool passedBool){
		SetObjectsActive(firstFloorOnlyObjects, passedBool);
	}

	public void EnableFirstFloorExcludedObjects(bool passedBool){
		SetObjectsActive(firstFloorExcludedObjects, passedBool);
	}

	public void EnableRoofBlockers(bool passedBool){
		SetObjectsActive(roofBlockers, passedBool);
	}

	public void EnableRoofOnlyObjects(bool passedBool){
		SetObjectsActive(roofOnlyObjects, passedBool);
	}

	/// <summary>
	/// A missing array or an empty slot is skipped, so a prefab can leave any group unassigned.
	/// </summary>
	private void SetObjectsActive(GameObject[] passedObjects, bool passedBool){
		if(passedObjects != null){
			for(int i = 0; i < passedObjects.Length; i++){
				if(passedObjects[i] != null){
					passedObjects[i].SetActive(passedBool);
				}
			}
		}
	}
}
