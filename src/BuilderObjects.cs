/*
 * Registry of placeable prefabs keyed by prefab type ID. BuilderObjectsCategory components fill it
 * through AddObjectArrayToObjectDictionary, and it is read by GetMapObjectPrefabByUID and by
 * ColliderAddObject's display-name lookup. Awake also maps category label strings to
 * PrefabCategories values. MapObjectPrefab describes one prefab entry, while MapObject and
 * SubMapObject hold the runtime state of a placed object and of its sub-objects, each with a
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilderObjects : MonoBehaviour {

    public static BuilderObjects instance;

	public Dictionary<int, MapObjectPrefab> mapObjectPrefabsDictionary = new Dictionary<int, MapObjectPrefab>();
	
	public Dictionary<string, PrefabCategories> objectCategoryByLabels = new Dictionary<string, PrefabCategories>();
	
	void Awake () {instance = this;
		// Each label string maps to exactly one category value.
		objectCategoryByLabels["Architecture"] = PrefabCategories.Architecture;
		objectCategoryByLabels["Game Logic"] = PrefabCategories.GameLogic;
		objectCategoryByLabels["Storage"] = PrefabCategories.Storage;
		objectCategoryByLabels["Terrain"] = PrefabCategories.Terrains;
		objectCategoryByLabels["Decorations"] = PrefabCategories.Decorations;

	}
    void OnDestroy()
    {
        instance = null;
    }

	public MapObjectPrefab GetMapObjectPrefabByUID(int prefabTypeID){
		
		// Returns null for an unknown ID instead of throwing, unlike indexing the dictionary
		// directly.
		if(mapObjectPrefabsDictionary == null){
			return null;
		}
		
		if(mapObjectPrefabsDictionary.ContainsKey(prefabTypeID) == false){
			return null;
		}
		
		return mapObjectPrefabsDictionary[prefabTypeID];
		
	}
	
	public void AddObjectArrayToObjectDictionary(MapObjectPrefab[] passedGOArray){
		
		for(int i = 0; i < passedGOArray.Length; i++){
			
			// The first prefab registered for an ID wins and later duplicates are skipped
			// silently; a null array throws when Length is read.
			if(mapObjectPrefabsDictionary.ContainsKey(passedGOArray[i].prefabTypeID) == false){
				mapObjectPrefabsDictionary.Add(passedGOArray[i].prefabTypeID, passedGOArray[i]);
				
			}
			
		}
		
	}
	
}

//--------------------------------------
// DATA OBJECTS
//--------------------------------------

[System.Serializable]
public class MapObjectPrefab{
	
	public int prefabTypeID;
	public string displayName = string.Empty;
	public string fileName = string.Empty;
	
	public GameObject prefabObject;
	public PrefabCategories category;
	
	public bool isLockedByDefault;

}

public class MapObject{
	
	// internally managed
	public long objectID;
	
	// saved to DB
	public int prefabTypeID;
	public string objectName = string.Empty;
	public PrefabCategories category;
	public bool isLocked;
	
	// loaded after creation
	public MapObjectProperties mapObjectProperties;
	public int floorLevels = 1;
	public GameObject moGameObject;
	/// <summary>
	/// Keyed by int; each SubMapObject also carries its own level, starting at 1.
	/// </summary>
	public Dictionary<int, SubMapObject> subMapObjects = new Dictionary<int, SubMapObject>();
	public Transform moTransform;
	
	// server flags
	public bool hasRoofAccess = true;
	
	// mark the individual properties we want to update on the server and send
	public bool sendUpdateName = false;
	public bool sendUpdatePosition = false;
	public bool sendUpdateRotation = false;
	public bool sendUpdateScale = false;
	
}

public class SubMapObject{
		
	public GameObject subMapObject;
	public Transform subMapObjectTransform;
	public MapObjectProperties mapObjectProperties;
	public int level = 1;

}
