using UnityEngine;

/// <summary>
/// Pickup spot: near the player it asks the game manager for its item type, then for pickup, and
/// resets after the shown item is gone.
/// </summary>
public class PickupItemPoint : MonoBehaviour {

	private GameManager gameManager;			// our game controller!

    private GameObject weaponManager;
	
	[System.NonSerialized] // prevents unity from messing up our public variables
	public string itemID;

	[System.NonSerialized] // prevents unity from messing up our public variables
	public string itemClass;

	[System.NonSerialized] // prevents unity from messing up our public variables
	public string itemType;
	
	[System.NonSerialized] // prevents unity from messing up our public variables
	public bool itemPickedUp;
	
	[System.NonSerialized] // prevents unity from messing up our public variables
	public bool itemPickUpRequested;

	[System.NonSerialized] // prevents unity from messing up our public variables
	public bool itemTypeSetRequested;

	[System.NonSerialized] // prevents unity from messing up our public variables
	bool pickupAreaEntered;

	[System.NonSerialized] // prevents unity from messing up our public variables
	public GameObject itemGameObject;

	[System.NonSerialized]	// prevents unity from messing up our public variables
	public Vector3 spawnPosition = new Vector3(0f,0f,0f);

	[System.NonSerialized]	// prevents unity from messing up our public variables
	public Quaternion spawnRotation = new Quaternion(0f,0f,0f,0f);

	
	
	// distances from target point
	int  distanceToUpdate = 25;  
	int  distanceToSeeItem = 22;  
	int  distanceToPickupItem = 4;

	/// <summary>
	/// Zero means no respawn is pending.
	/// </summary>
	float itemDestroyedAtTime; // reset time starts from when item was destroyed!
	float respawnTime = 120;   // wait approximately 120 seconds until item is respawned

	// how often should we update the math calculations?
	float updateFrequency = 2; // Once every two seconds
	// internal use variables
	
	float itemDistance = 999;
	float lastTime = -1;
	

	
	void Start () {

		if(GameManager.thisInstance != null){
			
			// get our game controller!
			gameManager = GameManager.thisInstance;
			
			spawnPosition = this.transform.position;
			spawnRotation = this.transform.rotation;
			
			// Built from the truncated spawn position: (12.7, 3.2, -40.9) gives "x12|y3|z-40".
			// Points with the same whole-number position share an ID.
			itemID = "x"+((int)spawnPosition.x).ToString() + "|y"+((int)spawnPosition.y).ToString() + "|z"+((int)spawnPosition.z).ToString();
			this.name = itemID;
			
		}
	}
	
	/// <summary>
	/// Each point's own: finding it set, the point clears it and runs its checks; finding it clear,
	/// it just sets it and skips this interval.
	/// </summary>
	int allowedToUpdateState = 0;
	// Update is called once per frame
	void FixedUpdate () {

		// Pickups are only evaluated while the current vehicle type is SoldierController.
		if(VehicleManager.currentVehicleType != VehicleManager.VehicleTypes.SoldierController) return;


		// lastTime starts at -1, so the first check runs once Time.time passes 1 second.
		if(Time.time > lastTime+updateFrequency){


			lastTime = Time.time;
				
		
			if(allowedToUpdateState > 0){

				if(VehicleManager.currentFPSPlayer != null){

					allowedToUpdateState = 0;

					itemDistance = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
					

					// update item to not picked up

					if(itemDistance < distanceToUpdate){

						// Test to see if we need to respawn the Item!
						
						if(itemDestroyedAtTime != 0){
							// Only tested within 25 units, so a distant point stays picked up.
							// Destroyed at 300 s, it resets on the first check after 420 s.
							if(Time.time > itemDestroyedAtTime+respawnTime){

								// enough time has passed, reset item!
								itemDestroyedAtTime = 0;
								
								
								itemPickedUp = false;
								itemTypeSetRequested = false;
								itemPickUpRequested = false;
							}
						}
					}


					// check to see if we are picking up the item!
					if(itemPickedUp == false){

						// The pickup request goes out once per respawn cycle; pickupAreaEntered
						// alone only stops repeats while the player stays in range.
						if(itemDistance < distanceToPickupItem){

							if(pickupAreaEntered == false){

								// ASK if we are allowed to pick up the item!
								if(itemPickUpRequested == false){
									itemPickUpRequested = true;
									gameManager.SendMessage("RequestItemPickup", itemID);
								}

								pickupAreaEntered = true;
							}


						} else if(itemDistance < distanceToSeeItem){

							// The type is requested once per respawn cycle.
							if(itemTypeSetRequested == false){
								itemTypeSetRequested = true;
								gameManager.SendMessage("RequestItemType", itemID);
							}

							pickupAreaEntered = false;
							
						} else {
							pickupAreaEntered = false;
						}
					}
				}



			} else {

				// Without a game manager the point neither updates nor removes itself.
				if(VehicleManager.currentFPSPlayer != null 
				   && gameManager != null 
				   && GameManager.currentGameMode != GameManager.GameModeTypes.LobbyMenu 
				   && GameManager.currentGameMode != GameManager.GameModeTypes.Race ){
					allowedToUpdateState = 1;
				
				} else if(VehicleManager.currentFPSPlayer != null 
				          && gameManager != null
				          && (GameManager.currentGameMode == GameManager.GameModeTypes.LobbyMenu 
				    			|| GameManager.currentGameMode == GameManager.GameModeTypes.Race)){
					// destroy the item
					Destroy(this.gameObject);
				}
			}

		}
	
	}





	public void SetItemClass(string passedItemClass){

		itemClass = passedItemClass;
	}

	/// <summary>
	/// Needs SetItemClass first. Unlisted types get a default prefab and " (Coming Soon)" on the
	/// tag. itemGameObject keeps only the latest instance.
	/// </summary>
	public void SetItemType(string passedItemType){

		itemType = passedItemType;

		if(itemClass == "Health"){

			if(itemType == "Pain Killers"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemPainKillers"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);

			} else if(itemType == "Antibiotics"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemAntibiotics"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);

			} else if(itemType == "Money"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemMoney"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);

			} else {

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemMoney"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType+" (Coming Soon)");
			}

		} else if(itemClass == "Weapons"){

			if(itemType == "Scar-H"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);

			} else if(itemType == "Scar-H Silenced"){
				
				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);

			} else if(itemType == "Double Barreled Shotgun"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);
			

			} else if(itemType == "AWM Sniper"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);
			
			} else if(itemType == "Axe"){

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemAxe"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);
			
			} else if(itemType == "Pistol"){
				
				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);
			
			} else if(itemType == "WA 2000 Sniper"){
				
				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType);
				
			} else {

				itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemWeaponUnknown"),this.transform.position, this.transform.rotation);
				itemGameObject.SendMessage("SetNameTagText",passedItemType+" (Coming Soon)");
			}
	

		} else {

			itemGameObject = (GameObject)Instantiate(ItemManager.GetItem("ItemMoney"),this.transform.position, this.transform.rotation);
			itemGameObject.SendMessage("SetNameTagText",passedItemType+" (Coming Soon)");
		}


	}

	/// <summary>
	/// Always marks the item picked up; true also passes its type on. The respawn timer starts only
	/// if a shown item existed.
	/// </summary>
	public void SetItemPickedUp(bool passedItemIsPickedUp){

		itemPickedUp = true;

		if(passedItemIsPickedUp){
			if(itemGameObject != null){
				Destroy(itemGameObject);
				itemDestroyedAtTime = Time.time;
			}
			if(itemType != null){
                // Sent for any non-null type, to a scene object named WeaponManager if one exists.
                if (GameObject.Find("WeaponManager"))
                {
                    weaponManager = GameObject.Find("WeaponManager");
                    weaponManager.SendMessage("PickupWeapon", itemType);
                }
			}

		} else {
			if(itemGameObject != null){
				Destroy(itemGameObject);
				itemDestroyedAtTime = Time.time;
			}
		}

	}

	public void ResetPosition(){

		this.transform.position = spawnPosition;
		this.transform.rotation = spawnRotation;

	}
	

}
