/*
 * Holds the live registry of placed map objects, keyed by their long ID, and performs the scene
 * changes on them: spawning from a prefab, renaming, moving, rotating, locking, deleting and
 * stacking extra floors. AddMapObject builds the root object and then hands off to
 * UpdateFloorLevels. UpdateFloorLevels calls AddFloor or RemoveFloor once per floor of difference,
 * so the number of sub-objects matches the requested level count. The per-object update methods
 * look the object up by ID and do nothing, or log, when it is absent. The floor methods instead
 * expect the ID to exist. After changes, refreshes are pushed to the list window, edit window and
 * gizmos through their static instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuilderActions : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no BuilderActions is alive in
	/// the scene.
	/// </summary>
	public static BuilderActions instance;
	/// <summary>
	/// Keyed by object ID; each MapObject holds the root GameObject plus its floor entries in
	/// subMapObjects, with index 0 being the root itself.
	/// </summary>
	public Dictionary<long, MapObject> mapObjects = new Dictionary<long, MapObject>();
	/// <summary>
	/// When true, the next object added while online in Add mode becomes the selection, and
	/// AddMapObject clears the flag so only that one object is picked.
	/// </summary>
	[System.NonSerialized]
	public bool selectNextObjectAdded = false;
	[System.NonSerialized]
	public int mapObjectsUniqueIDCounter = 0;
	[System.NonSerialized]
	public int floorLevels = 1; //Don't touch this!

	#region //Init
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}
	#endregion

	#region //Map Objects
	/// <summary>
	/// Spawns the prefab registered under passedPrefabTypeID at the given position and Y rotation,
	/// registers it under passedObjectID, then builds its upper floors. If BuilderObjects is
	/// missing or has no prefab for that ID, nothing is created and only a log line is written.
	/// </summary>
	public void AddMapObject (long passedObjectID, string passedObjectName, int passedPrefabTypeID, bool passedIsLocked, int passedLevels, bool passedHasRoofAccess, float passedPositionX, float passedPositionY, float passedPositionZ, float passedRotationY)
	{
		if (BuilderObjects.instance != null && BuilderObjects.instance.GetMapObjectPrefabByUID (passedPrefabTypeID) != null)
		{
			MapObjectPrefab mapObjectPrefab = BuilderObjects.instance.GetMapObjectPrefabByUID(passedPrefabTypeID);
			GameObject prefabObject = mapObjectPrefab.prefabObject;
			PrefabCategories prefabCategory = mapObjectPrefab.category;
		
			GameObject newObject = Instantiate(prefabObject) as GameObject;
			newObject.transform.position = new Vector3(passedPositionX, passedPositionY, passedPositionZ);
			// Only the Y angle comes from the caller; X and Z keep whatever tilt the prefab was
			// instantiated with.
			newObject.transform.eulerAngles = new Vector3 (newObject.transform.eulerAngles.x, passedRotationY, newObject.transform.eulerAngles.z);
			// The GameObject's name is the ID as text; BuilderEditWin parses it back with
			// long.Parse to find the entry, so the name must stay numeric.
			newObject.name = passedObjectID.ToString();

			var newMapObject = new MapObject();
			mapObjects[passedObjectID] = newMapObject;
			mapObjects[passedObjectID].moGameObject = newObject;
			mapObjects[passedObjectID].moTransform = newObject.transform;
			// Floor 0 is the root object itself, so a one-level object has exactly one
			// subMapObjects entry and UpdateFloorLevels below adds nothing for it.
			mapObjects[passedObjectID].subMapObjects[0] = new SubMapObject();
			mapObjects[passedObjectID].subMapObjects[0].subMapObject = newObject;
			mapObjects[passedObjectID].objectID = passedObjectID;
			mapObjects[passedObjectID].prefabTypeID = passedPrefabTypeID;
			mapObjects[passedObjectID].objectName = passedObjectName;
			mapObjects[passedObjectID].category = prefabCategory;
			mapObjects[passedObjectID].isLocked = passedIsLocked;
			mapObjects[passedObjectID].hasRoofAccess = passedHasRoofAccess;
			mapObjects[passedObjectID].floorLevels = passedLevels;
			mapObjects[passedObjectID].mapObjectProperties = newObject.GetComponent<MapObjectProperties>();
			
			// A prefab without MapObjectProperties gets one added here, so the floor toggles below
			// and the collider lookup in AddFloor find the component on the root.
			if(mapObjects[passedObjectID].mapObjectProperties == null)
			{
				mapObjects[passedObjectID].mapObjectProperties = mapObjects[passedObjectID].moGameObject.AddComponent<MapObjectProperties>();
			}
			
			if(mapObjects[passedObjectID].mapObjectProperties != null)
			{
				// The root is the ground floor: first-floor-only parts are shown and parts
				// excluded from the first floor are hidden, the reverse of what AddFloor sets on
				// upper floors.
				mapObjects[passedObjectID].mapObjectProperties.EnableFirstFloorOnlyObjects(true);
				mapObjects[passedObjectID].mapObjectProperties.EnableFirstFloorExcludedObjects(false);
			
				if(passedLevels > 1) //if the object has more than 1 floor don't enable roof blockers
				{
					mapObjects[passedObjectID].mapObjectProperties.EnableRoofBlockers(false);
				}
				else //otherwise check if the object has roof access and enable roof blockers if it doesn't
				{
					mapObjects[passedObjectID].mapObjectProperties.EnableRoofBlockers(!passedHasRoofAccess);
				}
			}
			
			BuilderUtils.SetName(newObject, passedObjectID.ToString(), true);
			
			// Builds floors 1 to passedLevels - 1 on top of the root; for example, passedLevels 3
			// with the single root entry leads to two AddFloor calls. This must run after
			// subMapObjects[0] and prefabTypeID are set, since AddFloor reads the root's collider
			// and prefab ID.
			UpdateFloorLevels (passedObjectID, passedLevels);
			
			if(BuilderListWin.instance != null)
			{
				BuilderListWin.instance.UpdateListButtons();
			}
			
			if (BuilderUtils.IsInBuilderModeOnline()) //Only select the newly added object if in online mode
			{
				if(mapObjects.ContainsKey(passedObjectID))
				{
					// Both the armed flag and Add mode are required; otherwise the new object is
					// registered but the current selection is left alone.
					if(selectNextObjectAdded && BuilderManager.instance.currentBuilderMode == BuilderModes.Add)
					{
						selectNextObjectAdded = false;
						BuilderManager.instance.selectedObjectID = passedObjectID;
					}
				}
				else
				{
					Debug.Log("mapObjects does not contain " + passedObjectID);
				}
			}
		}
		else
		{
			Debug.Log("either EditorManager or Object prefab does not exist");
		}
	}
	
	/// <summary>
	/// Changes only the stored name, then has the list window relabel its buttons. The edit
	/// window's name field is overwritten only when this object is the one being edited and
	/// passedUpdateDisplay is true. BuilderEditWin.EditObjectName passes false because the field
	/// already holds the typed text.
	/// </summary>
	public void UpdateMapObjectName (long passedObjectID, string passedObjectName, bool passedUpdateDisplay = true)
	{
		if(mapObjects.ContainsKey(passedObjectID))
		{
			mapObjects[passedObjectID].objectName = passedObjectName;
			
			if(BuilderListWin.instance != null)
			{
				BuilderListWin.instance.UpdateListButtons();
			}
			
			if(passedUpdateDisplay && BuilderManager.instance.selectedObjectID == passedObjectID && BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
			{
				BuilderEditWin.instance.UpdateDisplayObjectName(passedObjectName);
			}
		}
		else
		{
			Debug.Log("mapObjects does not contain " + passedObjectID);
		}
	}
	
	/// <summary>
	/// Destroying the root also destroys its floors, since AddFloor parents each floor under it.
	/// The entry is removed from mapObjects even when the transform is already gone, so a stale ID
	/// is still cleared.
	/// </summary>
	public void DeleteMapObject (long passedObjectID)
	{
		if(mapObjects.ContainsKey(passedObjectID))
		{
			if(mapObjects[passedObjectID].moTransform != null)
			{
				Destroy(mapObjects[passedObjectID].moGameObject);
			}
			
			mapObjects.Remove(passedObjectID);
		}
	}
	
	/// <summary>
	/// Only the stored flag changes; nothing in the scene is touched.
	/// </summary>
	public void UpdateMapObjectIsLocked (long passedObjectID, bool passedIsLocked)
	{
		if(mapObjects.ContainsKey(passedObjectID))
		{
			mapObjects[passedObjectID].isLocked = passedIsLocked;
		}
	}
	
	/// <summary>
	/// Ignores unknown IDs and entries whose transform has been destroyed. When the moved object is
	/// selected, the gizmos follow it, and the edit window's position fields refresh only in Edit
	/// mode.
	/// </summary>
	public void UpdateMapObjectPosition (long passedObjectID, float passedPosX, float passedPosY, float passedPosZ)
	{
		if(mapObjects.ContainsKey(passedObjectID) && mapObjects[passedObjectID].moTransform != null)
		{
			mapObjects[passedObjectID].moTransform.position = new Vector3(passedPosX, passedPosY, passedPosZ);
			
			if(BuilderManager.instance.selectedObjectID == passedObjectID)
			{
				if(BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
				{
					BuilderEditWin.instance.UpdateEditWindowPos();
				}
				
				BuilderManager.instance.UpdateAllActiveGizmoPositions();
			}
		}
	}
	
	/// <summary>
	/// Sets all three Euler angles, unlike AddMapObject, which sets only Y. Only the edit window's
	/// rotation field is refreshed; this method does not move the gizmos.
	/// </summary>
	public void UpdateMapObjectRotation (long passedObjectID, float passedRotX, float passedRotY, float passedRotZ)
	{
		if(mapObjects.ContainsKey(passedObjectID) && mapObjects[passedObjectID].moTransform != null)
		{
			mapObjects[passedObjectID].moTransform.eulerAngles = new Vector3(passedRotX, passedRotY, passedRotZ);
			
			if(BuilderManager.instance.selectedObjectID == passedObjectID && BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
			{
				BuilderEditWin.instance.UpdateEditWindowRot();
			}
		}
	}
	#endregion
	
	#region //Roof Access
	public void SetHasRoofAccess (long passedObjectID, bool passedHasRoofAccess)
	{
	
	}	
	#endregion
	
	#region //Floor Levels
	/// <summary>
	/// Brings the floor count to passedFloorLevels one floor at a time, starting from the current
	/// number of subMapObjects entries. The ID must already be in mapObjects, since the dictionary
	/// indexer is used without a check and throws for a missing key.
	/// </summary>
	public void UpdateFloorLevels (long passedObjectID, int passedFloorLevels)
	{
		int subMapCount = instance.mapObjects[passedObjectID].subMapObjects.Count;
		
		int floorsToRemove = 0;
		int floorsToAdd = 0;
		// Example: 3 entries and a request for 1 gives floorsToRemove 2, and each RemoveFloor call
		// drops the current highest index, first 2 then 1, leaving only the root.
		if(passedFloorLevels < subMapCount)
		{
			floorsToRemove = subMapCount - passedFloorLevels;
			
			for(int k = 1; k<= floorsToRemove; k++)
			{
				RemoveFloor(passedObjectID);
			}
		}
		else if(passedFloorLevels > subMapCount)
		{
			// Example: 1 entry and a request for 4 gives three AddFloor calls, which store floors
			// at indexes 1, 2 and 3 because each call reads the count afresh.
			floorsToAdd = passedFloorLevels - subMapCount;
			
			for(int j = 1; j<= floorsToAdd; j++)
			{
				AddFloor(passedObjectID);
			}
		}
		
		// Stored even if AddFloor could not create every floor, so floorLevels and the
		// subMapObjects count can then differ.
		mapObjects[passedObjectID].floorLevels = passedFloorLevels;
		
		if(BuilderUtils.IsInBuilderModeOnline() || BuilderUtils.IsInEditorOffline())
		{
			// The edit window shows the subMapObjects count, so it is refreshed only after the
			// loops have finished.
			if(BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
			{
				BuilderEditWin.instance.UpdateEditFloorLevels();
			}
		}
	}
	
	/// <summary>
	/// Stacks one more copy of the object's prefab on top, parented to the root, and records it at
	/// the next free index. The vertical offset comes from the boundary collider's height when
	/// MapObjectProperties has one, otherwise from the root's own collider.
	/// </summary>
	public void AddFloor (long passedObjectID)
	{
		int subMapCount = instance.mapObjects[passedObjectID].subMapObjects.Count;
		
		float floorObjectHeight = 0.0f;
		if(instance.mapObjects[passedObjectID].mapObjectProperties != null)
		{
			if(instance.mapObjects[passedObjectID].mapObjectProperties.boundaryCollider != null)
			{
				floorObjectHeight = instance.mapObjects[passedObjectID].mapObjectProperties.boundaryCollider.bounds.size.y;
			}
			else
			{
				floorObjectHeight = instance.mapObjects[passedObjectID].moGameObject.collider.bounds.size.y;
			}
		}
		else //no mapObjectProperties
		{
			floorObjectHeight = instance.mapObjects[passedObjectID].moGameObject.collider.bounds.size.y;
		}
		
		// Each floor sits one full height above the previous one: with a collider 4 units tall and
		// two existing entries, the new floor is placed 8 units above the root.
		floorObjectHeight = floorObjectHeight * subMapCount; // increases the distance higher when new floors are added
		
		// If the prefab can no longer be found, no floor is added and the entry count stays the
		// same.
		if(BuilderObjects.instance != null && BuilderObjects.instance.GetMapObjectPrefabByUID (instance.mapObjects[passedObjectID].prefabTypeID) != null)
		{
			MapObjectPrefab mapObjectPrefab = BuilderObjects.instance.GetMapObjectPrefabByUID(instance.mapObjects[passedObjectID].prefabTypeID);
			GameObject prefabObject = mapObjectPrefab.prefabObject;
			PrefabCategories prefabCategory = mapObjectPrefab.category;
			
			GameObject newObject = Instantiate(prefabObject) as GameObject;
			
			Vector3 newPosition = instance.mapObjects[passedObjectID].moGameObject.transform.position;
			newPosition.y = newPosition.y + floorObjectHeight;
			
			newObject.transform.position = newPosition;
			
			Quaternion newRotation = instance.mapObjects[passedObjectID].moGameObject.transform.rotation;
			
			newObject.transform.rotation = newRotation;
			
			// Parenting makes the floor move and rotate with the root, and be destroyed when the
			// root is destroyed.
			newObject.transform.parent = instance.mapObjects[passedObjectID].moGameObject.transform;
			
			BuilderUtils.SetName(newObject, passedObjectID.ToString(), true);
			BuilderUtils.SetLayer(newObject, 17, true);
			
			mapObjects[passedObjectID].subMapObjects[subMapCount] = new SubMapObject();
			mapObjects[passedObjectID].subMapObjects[subMapCount].subMapObject = newObject;
			mapObjects[passedObjectID].subMapObjects[subMapCount].level = subMapCount;
			// Unlike the root, a floor without MapObjectProperties does not get one added, so the
			// visibility toggles below are skipped for it.
			mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties = newObject.GetComponent<MapObjectProperties>();
			
			if(mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties != null)
			{
				// Upper floors hide first-floor-only parts and show the parts excluded from the
				// ground floor.
				mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties.EnableFirstFloorOnlyObjects(false);
				mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties.EnableFirstFloorExcludedObjects(true);
				
				// Checked after the new entry is stored at index subMapCount, so Count - 1 here
				// is the new floor's index and every added floor takes the top-floor branch.
				if(subMapCount == mapObjects[passedObjectID].subMapObjects.Count - 1) //Is the last floor
				{
					mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties.EnableRoofOnlyObjects(true);
					// Uses the hasRoofAccess value stored on the MapObject in AddMapObject.
					mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties.EnableRoofBlockers(!instance.mapObjects[passedObjectID].hasRoofAccess);
				}
				else //Is a mid floor
				{
					mapObjects[passedObjectID].subMapObjects[subMapCount].mapObjectProperties.EnableRoofBlockers(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the highest-indexed floor and removes its entry. Called with only the root entry
	/// left, it removes index 0, the base object itself; the edit window keeps requests between 1
	/// and 5 levels.
	/// </summary>
	public void RemoveFloor (long passedObjectID)
	{
		int subMapCount = instance.mapObjects[passedObjectID].subMapObjects.Count - 1;
		
		Destroy(instance.mapObjects[passedObjectID].subMapObjects[subMapCount].subMapObject);
		
		// Removal is by key, so the remaining entries keep indexes 0 to Count - 1, and the next
		// AddFloor reuses the freed index.
		instance.mapObjects[passedObjectID].subMapObjects.Remove(subMapCount);
	}
	#endregion
}
