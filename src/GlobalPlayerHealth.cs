/*
 * Tracks the local player's hit points and drives damage, death and respawn. Incoming damage or
 * health updates change the static hitPoints, whose setter pushes the value to the HUD, and play
 * throttled pain sounds. When hit points drop below zero, Die tells the GameManager object through
 * SendMessage and parks the player at the team menu location. SpawnPlayer restores full health,
 * moves the player to a random spawn point, and sets isAlive back to true one second later. Update
 * fades an on-camera overlay as health falls.
 */
using UnityEngine;
using System.Collections;

public class GlobalPlayerHealth : MonoBehaviour
{
	private Transform levelSpawnTransform;
	private GameObject playerIOClient;

	public AudioClip painLittle;
	public AudioClip painBig;

	public AudioClip die;

	public Rigidbody deadReplacement;

	public GameObject guiHealthOnCamera;
	private Color tempColor;
	
	public static GlobalPlayerHealth _instance;

	private GameObject globalMenuLocation;
	private Transform globalMenuLocationTF;
		
	public bool isAlive=true;
	public int gameMode = 1;
	public float maximumHitPoints = 100.0f;
	public float regenerationSpeed = 10.0f;
	
	/// <summary>
	/// Time before which no new pain sound may start; -1 lets the first hit play at once.
	/// </summary>
	private float gotHitTimer = -1.0f;
	private float healthGUIWidth = 100.0f;
			
	void Start()
	{
		_instance = this;
		playerIOClient = GameManager.thisInstance.gameObject;
	}
	
	void Awake()
	{	
		playerIOClient = GameManager.thisInstance.gameObject;
	}
	
	/// <summary>
	/// Static, so health is shared through the class rather than each instance; every write goes
	/// through the setter so the HUD stays in step.
	/// </summary>
	private static float _hitPoints = 0;

	public static float hitPoints
	{
		get {return _hitPoints;}
		set{
			_hitPoints = value;
			if (HUDManager.instance)
			    HUDManager.instance.SetHealth(value.ToString());
		}
	}
	
	void SetGameMode(int passedGameMode)
	{
		gameMode = passedGameMode;
	}
		
	void SetPlayerDamageID(string passedPlayerID)
	{
		
	}
	
	void PlayerDamage(int damage)
	{
		if(isAlive)
		{
			// A player already below zero takes no further damage, so the death path runs only
			// once per life.
			if (hitPoints < 0.0f) return;
			
			hitPoints -= damage;
			GameManagerMenu.lastHPTime = Time.time;
			#region Play Pain Sounds
				// Throttles pain sounds: each one blocks the next for a random 2 to 3 times its
				// own clip length.
				if(Time.time > gotHitTimer)
					if(painBig != null && painLittle != null)
					{
						// With the default maximum of 100, the big sound plays below 20 hit points
						// or for any single hit over 100.
						if(hitPoints < (maximumHitPoints * 0.2) || damage > 100)
						{
							// PlayOneShot scales by the source volume, so passing its reciprocal
							// gives roughly full level whatever the source is set to.
							audio.PlayOneShot(painBig, 1/audio.volume);
							gotHitTimer = Time.time + UnityEngine.Random.Range(painBig.length*2.0f, painBig.length*3.0f);
						}
						else
						{
							audio.PlayOneShot(painLittle, 1/audio.volume);
							gotHitTimer = Time.time + UnityEngine.Random.Range(painLittle.length*2.0f, painLittle.length*3.0f);
						}
					}		
			#endregion
			// Death needs a value below zero: at 100 hit points, a hit of 100 leaves exactly 0 and
			// does not kill.
			if(hitPoints < 0)
			{
				playerIOClient.gameObject.SendMessage("IWasKilledByZombie", "999");
				Die();
			}
		}
	}
	
	void SetHealth(int passedHealth)
	{
		hitPoints = passedHealth;
		GameManagerMenu.lastHPTime = Time.time;
		
		#region Play Pain Sounds II
		if(Time.time > gotHitTimer)
				if(painBig != null && painLittle != null)
				{
					// Below 50 plays the big sound, and above 50 the little one unless health is
					// exactly 100; exactly 50 plays neither.
					if(hitPoints < 50.0f)
					{
						audio.PlayOneShot(painBig, 1/audio.volume);
						gotHitTimer = Time.time + UnityEngine.Random.Range(painBig.length*2.0f, painBig.length*3.0f);
					}
					else if (hitPoints > 50.0f && hitPoints != 100.0f)
					{
						audio.PlayOneShot(painLittle, 1/audio.volume);
						gotHitTimer = Time.time + UnityEngine.Random.Range(painLittle.length*2.0f, painLittle.length*3.0f);
					}
				}	
		#endregion
	}
	
	public void Die()
	{
		// Spawning is blocked and the time noted before controls switch to the dead state.
		GameManager.allowedToSpawn = false;
		GameManager.lastSpawnTime = Time.time;
		playerIOClient.gameObject.SendMessage("SetVehicleType", VehicleManager.VehicleTypes.None);	
		isAlive = false;
		
		
		playerIOClient.gameObject.SendMessage("SetDeadControls");
		SetGlobalMenuPosition();
		if(die)
			AudioSource.PlayClipAtPoint(die, VehicleManager.currentFPSPlayer.transform.position);
	}
	
	
	void SetGlobalMenuPosition()
	{	
		// Team 1 uses GlobalMenuLocation, and every other team ID uses the T2 object.
		if (GameManager.myTeamID == 1)
			globalMenuLocation = GameObject.Find("GlobalMenuLocation");
		else
			globalMenuLocation = GameObject.Find("GlobalMenuLocationT2");

		globalMenuLocationTF = globalMenuLocation.transform;
		
		VehicleManager.currentFPSPlayer.transform.position = globalMenuLocationTF.position;
		VehicleManager.currentFPSPlayer.transform.rotation = globalMenuLocationTF.rotation;
	}
	
	void SpawnPlayer()
	{
		playerIOClient.gameObject.SendMessage("PlayerHasRespawned");
		hitPoints = maximumHitPoints;
		GameManagerMenu.lastHPTime = Time.time;
		
		GameObject[] livingSpawnPoints;
		
		// The editor server takes priority over team; otherwise team 1 uses LevelSpawnPoint and
		// all other teams use LevelSpawnPointT2.
		if (GameManager.isEditorServer)
			livingSpawnPoints = GameObject.FindGameObjectsWithTag("MEditSpawnPointM");
		else if(GameManager.myTeamID == 1)
			livingSpawnPoints = GameObject.FindGameObjectsWithTag("LevelSpawnPoint");
		else
			livingSpawnPoints = GameObject.FindGameObjectsWithTag("LevelSpawnPointT2");
			
		// The integer Random.Range excludes its upper bound, so the index is always valid when the
		// array is not empty.
		int randSpawnPoint = Random.Range(0, livingSpawnPoints.Length);
		
		if(livingSpawnPoints.Length > 0)
		{
			levelSpawnTransform = livingSpawnPoints[randSpawnPoint].transform;
			Vector3 tempSpawnPosition = levelSpawnTransform.position;
			// The player is placed 3.75 units above the spawn marker.
			tempSpawnPosition.y += 3.75f;
			
			VehicleManager.currentFPSPlayer.transform.position = tempSpawnPosition;
			VehicleManager.currentFPSPlayer.transform.rotation = levelSpawnTransform.rotation;

			// isAlive stays false for one more second, so PlayerDamage ignores hits just after
			// spawning.
			StartCoroutine(SetAlive());
		}
		else
		{
			Debug.Log("No Spawn Points, Spawning at 0,10,0");
			Vector3 spawnPosition = new Vector3(0,10,0);
			Quaternion spawnRotation = Quaternion.identity;
			VehicleManager.currentFPSPlayer.transform.position = spawnPosition;
			VehicleManager.currentFPSPlayer.transform.rotation = spawnRotation;
			StartCoroutine(SetAlive());
		}
	}
	
	IEnumerator SetAlive()
	{
		yield return new WaitForSeconds(1);
		isAlive=true;
	}
	
	void Update()
	{
		if(GameManager.allowHealthIndicator)
		{
			tempColor = guiHealthOnCamera.guiTexture.color;
			if(hitPoints < 100 && hitPoints > 0)
			{
				guiHealthOnCamera.guiTexture.enabled = true;
				// Alpha is 1 minus the health fraction: 25 of 100 hit points gives 0.75, so the
				// overlay gets stronger as health falls.
				tempColor.a = -1 * (hitPoints / maximumHitPoints) + 1; 
				guiHealthOnCamera.guiTexture.color = tempColor;
			}
			if(hitPoints <= 0)
			{
				guiHealthOnCamera.guiTexture.enabled = false;
				tempColor.a = 0; 
				guiHealthOnCamera.guiTexture.color = tempColor;
			}
		}
		// Runs even when the indicator is not allowed, so the overlay is always hidden at 100 or
		// more.
		if(hitPoints >= 100.0f)
		{	
			guiHealthOnCamera.guiTexture.enabled = false;
		}
	}
}
