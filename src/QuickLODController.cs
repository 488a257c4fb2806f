using UnityEngine;

public class QuickLODController : MonoBehaviour {
	

	
	Transform target;
	int lod0SeeDistanceOrigin;
	public Renderer lod0;
	int lod0SeeDistance;
	public Renderer lod1;
	public Renderer weaponLod0;
	
	float dist;
	
	// how often should we update the level of detail...
	float updateFrequency = 1;  
	
	float lastTime = -1;
	
	// Use this for initialization
	void Start () {

		// Without an FPS player, Update measures from target, found here by one of these tags; with
		// neither, the last distance stands.
		if(GameObject.FindWithTag("Player") != null){
			GameObject playerTemp = GameObject.FindWithTag("Player");
			target = playerTemp.transform;

		} else if(GameObject.FindWithTag("TemporaryPlayer") != null){
			GameObject playerTemp = GameObject.FindWithTag("TemporaryPlayer");
			target = playerTemp.transform;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.time > lastTime + (1 / updateFrequency)){

			// With lod0SeeDistanceOrigin at its default 0, quality 4 puts full detail within 12
			// units.
			lod0SeeDistance = lod0SeeDistanceOrigin + (GameManager.cachedGameQuality*3);

			if(VehicleManager.currentFPSPlayer != null){
				dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
			} else if(target != null){
				dist = Vector3.Distance(target.transform.position, this.transform.position);
			}


			
			// CULL 
			if(dist > GameManager.playerSeeDistance){
				// The guards test only lod0 and lod1, so weaponLod0 is set only when those change.
				if(lod0.enabled == true || lod1.enabled == true){
					lod0.enabled = false;
					lod1.enabled = false;
					weaponLod0.enabled = false;
				}
				
			} else if(dist > lod0SeeDistance){
				if(lod0.enabled == true || lod1.enabled == false){
					lod0.enabled = false;
					lod1.enabled = true;
				}
					
				// With a see distance of 300, the weapon detail hides beyond 100.
				if(dist > GameManager.playerSeeDistance / 3){
					weaponLod0.enabled = false;
				} else {	
					weaponLod0.enabled = true;
				}
				
				// SHOW CLOSE
			} else {
				
				if(lod0.enabled == false || lod1.enabled == true){
					lod1.enabled = false;
					lod0.enabled = true;
					weaponLod0.enabled = true;
				}
				
			}
			
			
			lastTime = Time.time;
		}
		
	}
	

}
