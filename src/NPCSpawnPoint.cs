/*
 * Spawns one NPC, looked up by name in NPCManager, the first time the FPS player comes within 200
 * units. Start names the point after its truncated position. Update runs at most once per second
 * and moves a shared static state from 0 to 1 to 2 as a GameManager and player appear; distance is
 * measured only in state 2. Because the state is static, one spawn point advancing it advances all
 * of them.
 */
using UnityEngine;

public class NPCSpawnPoint : MonoBehaviour
{

  private GameManager gameManager;

  public string enemyToSpawn="NPCZombieBasic";

  [System.NonSerialized] public string itemID;
  [System.NonSerialized] public Vector3 spawnPosition=new Vector3(0, 0, 0);
  [System.NonSerialized] public Quaternion spawnRotation=new Quaternion(0, 0, 0, 0);

  [System.NonSerialized] public bool itemPickedUp;
  [System.NonSerialized] public bool itemPickUpRequested;

  [System.NonSerialized] public bool itemTypeSetRequested;

  [System.NonSerialized] private bool pickupAreaEntered;

  [System.NonSerialized] public GameObject itemGameObject;
  private float itemDestroyedAtTime;

  private bool hasBeenLoaded;
  private int distanceToUpdate=80;

  private int distanceToSeeItem=60;
  private int distanceToPickupItem=3;

  /// <summary>
  /// Never read, like the distances above.
  /// </summary>
  private float respawnTime=120;

  private float updateFrequency=1.0f;
  private float lastTime=-1.0f;

  private float updateFrequencyDivided;

  private float itemDistance=999;

  // Use this for initialization
  void Start()
  {
    if(GameManager.thisInstance!=null)
    {
      gameManager=GameManager.thisInstance;
      spawnPosition=transform.position;
      spawnRotation=transform.rotation;
      // Truncates like the key and door controllers: (12.7, -3.2, 40) gives x12|y-3|z40.
      itemID="x"+((int)spawnPosition.x).ToString()+"|"+"y"+((int)spawnPosition.y).ToString()+"|"+"z"+((int)spawnPosition.z).ToString();   
      gameObject.name=itemID;

      // With the default of 1.0, Update passes are 1 s apart. Without a GameManager this stays 0,
      // and the check passes every frame.
      updateFrequencyDivided=1/updateFrequency;
    }

  }

  /// <summary>
  /// Shared by every spawn point: 0 means no player has been seen, 1 means a player and GameManager
  /// were seen, and 2 means distance checks may run.
  /// </summary>
  private static int allowedToUpdateState=0;
  // Update is called once per frame
  void Update ()
  {
    // lastTime starts at -1, so the first pass runs on the first frame.
    if(Time.time>lastTime + updateFrequencyDivided)
    {
      // A point that has already spawned falls to the else branch on every pass and writes 1 into
      // the shared state; another point's next pass raises it back to 2.
      if(allowedToUpdateState>=1 && hasBeenLoaded==false)
      {
        if(allowedToUpdateState>=2)
        {
          itemDistance=Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position);
          // if the spawn point is nearby, spawn the NPC once
          if(itemDistance<200)
          {
            // Set before the NPCManager checks, so a missing manager or unknown NPC name still
            // ends spawn attempts for this point.
            hasBeenLoaded=true;
            if(NPCManager.thisInstance!=null && NPCManager.GetNPC(enemyToSpawn)!=null)
            {
              // Spawned as a child at the point's pose, so moving or destroying the point carries
              // the NPC with it.
              itemGameObject=(GameObject)Instantiate(NPCManager.GetNPC(enemyToSpawn), transform.position, transform.rotation);
              itemGameObject.transform.parent=transform;
              // After a spawn, gameObject.name no longer equals itemID.
              gameObject.name="Spawned | "+itemID;
            }

          }
        }
        else
        {
          if(VehicleManager.currentFPSPlayer!=null)
          {
            allowedToUpdateState=2;
          }
        }

      }
      else
      {
        if(VehicleManager.currentFPSPlayer!=null && gameManager!=null)
        {
          allowedToUpdateState=1;
        }
        else if(VehicleManager.currentFPSPlayer!=null && gameManager!=null)
        {
          Destroy(gameObject);
        }
      }
      lastTime=Time.time;
    }
  }


  /// <summary>
  /// Restores the pose recorded in Start; that pose is recorded only when a GameManager existed.
  /// </summary>
  public void ResetPosition()
  {
    transform.position=spawnPosition;
    transform.rotation=spawnRotation;
  }


}
