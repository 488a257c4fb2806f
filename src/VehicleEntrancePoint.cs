using UnityEngine;

/// <summary>
/// Vehicle entry spot: requests the vehicle by ID when the player comes within 10 units, and hides
/// its mesh when far or in use.
/// </summary>
public class VehicleEntrancePoint : MonoBehaviour {

	private GameManager gameManager;			// our game controller!
	
	[System.NonSerialized] // prevents unity from messing up our public variables
	public string vehicleID;
	
	[System.NonSerialized] // prevents unity from messing up our public variables
	public bool vehicleInUse;
	
	bool areaEntered;
	
	public Renderer vehicleMeshRenderer;
	
	Transform target;
	float dist;
	
	[System.NonSerialized]	// prevents unity from messing up our public variables
	public Vector3 spawnPosition = new Vector3(0f,0f,0f);
	
	[System.NonSerialized]	// prevents unity from messing up our public variables
	public Quaternion spawnRotation = new Quaternion(0f,0f,0f,0f);


	int  distanceToEnterVehicle = 10;  

	// set vehicle mesh renderer
	int _distanceToSee = 500;
	int distanceToSee = 500;
	
	// how often should we update the math calculations?
	float updateFrequency = 1;  // Once per second
	
	// internal use variables
	float lastTime = -1;

	void Start () {

		if(GameManager.thisInstance != null){
					
			// get our game controller!
			gameManager = GameManager.thisInstance;
			
			spawnPosition = this.transform.position;
			spawnRotation = this.transform.rotation;
			
			// Same ID format as pickup points, e.g. (5.9, 0.4, 88.1) gives "x5|y0|z88".
			vehicleID = "x"+((int)spawnPosition.x).ToString() + "|y"+((int)spawnPosition.y).ToString() + "|z"+((int)spawnPosition.z).ToString();
			this.name =vehicleID;
			

			_distanceToSee = distanceToSee;
		}
	}

	void Update () {
		
		if(GameManager.thisInstance != null){
			
			// lets check if we are close enough to put on the helicopter!
			if(VehicleManager.currentFPSPlayer != null && vehicleInUse == false){
				if(Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position) < distanceToEnterVehicle){
					
					// Sent once per entry into range; leaving clears areaEntered, so returning
					// sends again.
					if(areaEntered == false){
						gameManager.SendMessage("RequestHelicopter",vehicleID);
						areaEntered = true;
					}
					
				} else {
					areaEntered = false;
				}
				
				
			}
			
			if(Time.time > lastTime && VehicleManager.currentFPSPlayer != null){
				
				
				
				_distanceToSee = distanceToSee;
				
				dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
			
				// At exactly 500 units the renderer is left as it is; an in-use vehicle is never
				// re-shown here.
				if(dist < _distanceToSee){
					if(vehicleMeshRenderer.enabled == false  && vehicleInUse == false){
						vehicleMeshRenderer.enabled = true;
					}
				} else if(dist > _distanceToSee){
					if(vehicleMeshRenderer.enabled == true){
						vehicleMeshRenderer.enabled = false;
					}
				}
				
				// lastTime holds the next due time, so visibility is checked about once per
				// second.
				lastTime = Time.time + updateFrequency;
			}
			
		}
	}

	public void SetVehicleInUse(bool passedVehicleInUse){
		
		vehicleInUse = passedVehicleInUse;
		
		if(vehicleInUse == true){
			vehicleMeshRenderer.enabled = false;
		} else {
			vehicleMeshRenderer.enabled = true;
		}
		
	}

	public void ResetPosition(){
		
		this.transform.position = spawnPosition;
		this.transform.rotation = spawnRotation;
		
	}



}
