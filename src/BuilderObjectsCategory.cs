/*
 * Registers its inspector-assigned prefab array with the BuilderObjects registry in Start, after
 * BuilderObjects' Awake has set the singleton.
 */
using UnityEngine;

public class BuilderObjectsCategory : MonoBehaviour {
	
	public MapObjectPrefab[] mapObjectPrefabs;

	public void Start () {
		
		BuilderObjects.instance.AddObjectArrayToObjectDictionary(mapObjectPrefabs);

	}

}
