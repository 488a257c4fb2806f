using UnityEngine;

public class SunShaftGetMainCamera : MonoBehaviour {

	bool isSet;
	void Update () {

		// Retries each frame until there is a main camera with SunShafts, then links this transform
		// once.
		if(!isSet){
		if(Camera.main != null && Camera.main.gameObject.GetComponent<SunShafts>() != null){
			Debug.Log("called");
			Camera.main.gameObject.GetComponent<SunShafts>().sunTransform = this.gameObject.transform;
			isSet = true;
		}
		}
	
	}
}
