using UnityEngine;

public class RendererVisibilityController : MonoBehaviour {

	Transform player;
	GameObject thisObject;

	bool currentVisibility;
	float visibilityDistance = 20;

	void Start () {
		
		// Get a reference to the Main Camera in our scene
		if(Camera.main != null){
			player = Camera.main.transform;
		} else {
			// Without a main camera, an object tagged TemporaryCamera must exist.
			GameObject tempCameraObject = GameObject.FindWithTag("TemporaryCamera");
			player = tempCameraObject.transform;
		}
		currentVisibility = this.renderer.enabled;
		CheckVisibility();

	}

	void Update () {
		CheckVisibility();
	}

	void CheckVisibility(){


		if(player != null){
			float dist = Vector3.Distance(this.transform.position, player.transform.position);
			// Disable the renderer when the player is too far away

			if(dist < 150 + visibilityDistance*GameManager.cachedGameQuality){
				SetVisibility(true);
			} else {
				SetVisibility(false);
			}
			

		}
	}

	void SetVisibility(bool passedVisibility){

		if(currentVisibility != passedVisibility){

			currentVisibility = passedVisibility;
			this.renderer.enabled = passedVisibility;

		}


	}

}
