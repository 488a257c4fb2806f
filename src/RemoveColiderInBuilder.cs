/*
 * On wake, removes this object's collider when there is no game manager or it runs as an editor
 * server.
 */
using UnityEngine;

public class RemoveColiderInBuilder : MonoBehaviour {

	void Awake () {

		if (GameManager.thisInstance == null){
			Destroy(collider);

		} else if (GameManager.thisInstance != null){

			if (GameManager.isEditorServer){
				Destroy(collider);
			}
		}
	}
}
