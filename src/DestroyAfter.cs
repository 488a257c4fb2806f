/*
 * Removes its game object a set number of seconds after Start.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour {
	
	public float destroyAfter = 15f;
	
	void Start(){
		Destroy(this.gameObject, destroyAfter);
	}
	
}
