/*
 * Saves and loads builder maps over Player.IO. It lists the player's editable maps from BigDB into
 * customMapProfiles, loads a selected map, and saves the current map either under a new time-based
 * ID or over an existing one. Loading and saving set BuilderManager.currentMapIsNew to false so
 * that later plain saves overwrite, and both return MapWin to its main panel. The requests check
 * for GameManager or GameManagerMenu and otherwise do nothing.
 */
using UnityEngine;
using System; // for datetime
using System.Collections.Generic;
using System.Globalization;
using PlayerIOClient;
using System.Text;

public class CustomMapLoader : MonoBehaviour {

	public static CustomMapLoader instance;

	public Dictionary<long, CustomMapProfile> customMapProfiles = new Dictionary<long, CustomMapProfile>();
	
	void Awake () {instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	#region REMOTE MAP LOADING

	public void RequestBuilderLoadMap(){

		// Needs a selected map; ID 0 means none is selected.
		if(GameManager.thisInstance != null && MapWin.instance.selectedMapID != 0){

			GameManager.thisInstance.LoadMap(MapWin.instance.selectedMapID);
			
			BuilderManager.instance.currentMapIsNew = false;
			
			MapWin.instance.SetSubContentMain();
		}

	}

	public void RequestLoadEdittableMapsList(){

		if(GameManager.thisInstance != null){
			// Range query on the UIndex index with start and end both set to the player's ID, so
			// only entries indexed under that player come back, at most 100.
			GameManager.thisInstance.pioCurrentLoginClient.BigDB.LoadRange(GameManager.mapsTable, "UIndex", null, GameManager.yourPlayerID, GameManager.yourPlayerID, 100, delegate(DatabaseObject[] resultArray) {
				
				if(resultArray != null){
					
					UnityEngine.Debug.Log("UIDIndex resultArray = " + resultArray.Length);

					// Cleared only on a non-null result, so a null result keeps the previous list;
					// maps that fail the version check are dropped.
					customMapProfiles.Clear();

					foreach(DatabaseObject entry in resultArray){

						// Only maps whose version meets the builder's version can be edited
						if(BuilderUtils.MeetsBuilderVersion(entry.GetInt("V"))){

							CustomMapProfile tempCustomMapProfile = new CustomMapProfile();
							
							// Fields are copied by key into the profile; profiles are keyed by map
							// ID, so a repeated ID keeps the last entry.
							tempCustomMapProfile.mapID = entry.GetLong("I");
							tempCustomMapProfile.mapName = entry.GetString("N");
							tempCustomMapProfile.mapCreator = entry.GetString("U");
							tempCustomMapProfile.mapBuilderVer = entry.GetInt("V");
							tempCustomMapProfile.mapGameMode = (GameManager.GameModeTypes)entry.GetInt("M");
							tempCustomMapProfile.mapCreationDate = entry.GetDateTime("D");
							tempCustomMapProfile.mapUpdateDate = entry.GetDateTime("E");
							
							customMapProfiles[tempCustomMapProfile.mapID] = tempCustomMapProfile;

						}
						
					}
					
					MapWin.instance.UpdateEdittableMapsListDisplay();
					
				}
				
			},delegate(PlayerIOError error) {
				
				// Failures only log; the list and its display are left unchanged.
				UnityEngine.Debug.Log("failed = " + error);
				
			});

		}

	}

	public void RequestSaveMapAsNew(){

		// A new map's ID is derived from the current time, in elapsed milliseconds since a fixed
		// base time.
		RequestBuilderSaveMap(GetTotalMillisecondsSinceEpoch());

	}

	public void RequestSaveMapAs(){

		// Reuses the selected map's ID so the save replaces that map.
		RequestBuilderSaveMap(MapWin.instance.selectedMapID);

	}

	public void RequestBuilderSaveMap(long passedSaveMapID){
		
		if(GameManagerMenu.thisInstance != null){

			UnityEngine.Debug.Log("RequestBuilderSaveMap = " + passedSaveMapID);

			// Guests cannot save; the call only logs, and the map keeps its new-map flag.
			if(GameManager.isLoggedInAsGuest == false){

				GameManager.thisInstance.SaveMap(passedSaveMapID, BuilderManager.instance.currentMapProfile.mapName, BuilderManager.instance.currentMapProfile.mapGameMode, BuilderManager.instance.currentMapProfile.mapBuilderVer, BuilderManager.instance.currentMapProfile.mapIsPublic);
			
				BuilderManager.instance.currentMapIsNew = false;
				
				MapWin.instance.SetSubContentMain();

			}else{
				UnityEngine.Debug.Log("YOU ARE A GUEST, YOU CANNOT SAVE");
			}

		}

	}
	
	public long GetTotalMillisecondsSinceEpoch(){

		// Local time is used, so ids shift with the machine's time zone.
		DateTime currentDateTime = DateTime.Now;
		// Parsed with the invariant culture so the order of month and day does not depend on the
		// machine's locale.
		DateTime baseDate = Convert.ToDateTime("9/28/2014 8:00:00 AM", CultureInfo.InvariantCulture);
		TimeSpan ts = currentDateTime.Subtract(baseDate);

		// The cast drops the fraction, so 1500.7 ms becomes 1500.
		return (long)ts.TotalMilliseconds;
	}

	#endregion

}
