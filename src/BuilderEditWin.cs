/*
 * Drives the edit window for the object selected in BuilderManager: it fills the name, ID,
 * position, Y rotation and floor fields from the scene, and writes user edits back. Position and
 * rotation edits move the selected GameObject directly, then flag the matching MapObject through
 * SendUpdatePos or SendUpdateRot. Name edits go through BuilderActions. Floor edits go to
 * GameManager when online, or straight to BuilderActions when offline. The selected object's entry
 * is found by its ID, or by parsing its GameObject name back to a long.
 */
using UnityEngine;

public class BuilderEditWin : MonoBehaviour
{
	public static BuilderEditWin instance;
	public UIInput objectName;
	public UILabel objectID;
	public UIInput objectXPos;
	public UIInput objectYPos;
	public UIInput objectZPos;
	public UIInput objectYRot;
	public UIInput objectFloorLevels;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// On opening, places the edit gizmo and its placeholder at the selection and fills every field
	/// once.
	/// </summary>
	void Start()
	{
		BuilderManager.instance.UpdateEditGizmoPosition();
		BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
		
		UpdateEditWindow();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	
	public void UpdateDisplayObjectName(string passedString)
	{
		objectName.value = passedString;
	}
	
	public void UpdateDisplayObjectID(long passedObjectID)
	{
		objectID.text = "ID: " + passedObjectID.ToString();
	}
	
	public void UpdateDisplayObjectXPos(string passedString)
	{
		objectXPos.value = passedString;
	}
	
	public void UpdateDisplayObjectYPos(string passedString)
	{
		objectYPos.value = passedString;
	}
	
	public void UpdateDisplayObjectZPos(string passedString)
	{
		objectZPos.value = passedString;
	}
	
	public void UpdateDisplayObjectYRot(string passedString)
	{
		objectYRot.value = passedString;
	}

	public void UpdateDisplayFloorLevels(string passedString)
	{
		objectFloorLevels.value = passedString;
	}
	
	public void ClearEditWindowDisplay()
	{
		UpdateDisplayObjectName(string.Empty);
		UpdateDisplayObjectID(0);
		UpdateDisplayObjectXPos(string.Empty);
		UpdateDisplayObjectYPos(string.Empty);
		UpdateDisplayObjectZPos(string.Empty);
		UpdateDisplayObjectYRot(string.Empty);
	}
	
	public void UpdateEditWindow()
	{
		// Fields are filled only in Edit mode with a selected ID that still exists in mapObjects;
		// otherwise their old contents stay in place.
		if(BuilderManager.instance.currentBuilderMode == BuilderModes.Edit && BuilderManager.instance.selectedObjectID != 0 && BuilderActions.instance != null && BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID))
		{
			UpdateDisplayObjectName(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].objectName);
			UpdateDisplayObjectID(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].objectID);
			UpdateEditWindowPos();
			UpdateEditWindowRot();
			UpdateEditFloorLevels();
		}
	}
	
	public void UpdateEditWindowPos()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			UpdateDisplayObjectXPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.x).ToString());
			UpdateDisplayObjectYPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.y).ToString());
			UpdateDisplayObjectZPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.z).ToString());
		}
	}

	public void UpdateEditWindowRot()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			// The angle is truncated to a whole number, so 89.7 shows as 89.
			UpdateDisplayObjectYRot(((int)BuilderManager.instance.selectedObject.transform.eulerAngles.y).ToString());
		}
	}
	
	public void EditObjectName()
	{
		if(BuilderManager.instance.selectedObjectID != 0 && BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID))
		{
			// The flag is set before the rename, and passedUpdateDisplay is false so the name
			// field being typed into is not rewritten.
			BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].sendUpdateName = true;
			BuilderActions.instance.UpdateMapObjectName(BuilderManager.instance.selectedObjectID, objectName.value, false);
		}
	}

	public void UpdateEditFloorLevels()
	{
		if(BuilderManager.instance.selectedObjectID != 0 && BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID))
		{
			// Shows the number of subMapObjects entries, which includes the root, rather than the
			// stored floorLevels value.
			UpdateDisplayFloorLevels(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].subMapObjects.Count.ToString());
		}
	}

	public void EditObjectPosX()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			Vector3 objectPos = BuilderManager.instance.selectedObject.transform.position;
			// Text that does not parse makes TryParse write 0, so that axis moves to 0; the same
			// holds for the Y and Z fields below.
			float.TryParse(objectXPos.value, out objectPos.x);
			BuilderManager.instance.selectedObject.transform.position = objectPos;
			
			BuilderManager.instance.UpdateEditGizmoPosition();
			BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
			
			SendUpdatePos();
		}
	}
	
	public void EditObjectPosY()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			Vector3 objectPos = BuilderManager.instance.selectedObject.transform.position;
			float.TryParse(objectYPos.value, out objectPos.y);
			BuilderManager.instance.selectedObject.transform.position = objectPos;
			
			BuilderManager.instance.UpdateEditGizmoPosition();
			BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
			
			SendUpdatePos();
		}
	}
	
	public void EditObjectPosZ()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			Vector3 objectPos = BuilderManager.instance.selectedObject.transform.position;
			float.TryParse(objectZPos.value, out objectPos.z);
			BuilderManager.instance.selectedObject.transform.position = objectPos;
			
			BuilderManager.instance.UpdateEditGizmoPosition();
			BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
			
			SendUpdatePos();
		}
	}
	
	public void EditObjectRotY()
	{
		if(BuilderManager.instance.selectedObject != null)
		{
			Vector3 objectYRotation = BuilderManager.instance.selectedObject.transform.eulerAngles;
			// Only Y is taken from the field; X and Z keep the object's current angles.
			float.TryParse(objectYRot.value, out objectYRotation.y);
			BuilderManager.instance.selectedObject.transform.eulerAngles = objectYRotation;

			SendUpdateRot();
		}
	}
	
	public void EditFloorLevels()
	{
		if(BuilderManager.instance.selectedObjectID != 0 && BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID))
		{
			int newFloorCount = BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].subMapObjects.Count;
			// TryParse overwrites the starting count; text that does not parse gives 0, which the
			// cap then raises to 1.
			int.TryParse(objectFloorLevels.value, out newFloorCount);
			
			//Cap levels
			if(newFloorCount < 1)
			{
				newFloorCount = 1;
			}
			else if(newFloorCount > 5)
			{
				newFloorCount = 5;
			}
			
			if(objectFloorLevels.value != newFloorCount.ToString())
			{
				objectFloorLevels.value = newFloorCount.ToString();
			}
			
			// Online, the change is only requested from GameManager and the floors are not touched
			// here; offline, BuilderActions rebuilds them at once.
			if(BuilderUtils.IsInBuilderModeOnline())
			{
				GameManager.thisInstance.RequestSetMapObjectSubObjects(BuilderManager.instance.selectedObjectID, newFloorCount);
			}
			else
			{
				BuilderActions.instance.UpdateFloorLevels(BuilderManager.instance.selectedObjectID, newFloorCount);
			}
		}
	}
	
	
	/// <summary>
	/// Relies on AddMapObject naming the root after its ID; a name that is not a number makes
	/// long.Parse throw.
	/// </summary>
	public void SendUpdatePos()
	{
		if(BuilderManager.instance.selectedObject != null && BuilderActions.instance.mapObjects.ContainsKey(long.Parse(BuilderManager.instance.selectedObject.name)))
		{
			BuilderActions.instance.mapObjects[long.Parse(BuilderManager.instance.selectedObject.name)].sendUpdatePosition = true;
		}
	}
	
	public void SendUpdateRot()
	{
		if(BuilderManager.instance.selectedObject != null && BuilderActions.instance.mapObjects.ContainsKey(long.Parse(BuilderManager.instance.selectedObject.name)))
		{
			BuilderActions.instance.mapObjects[long.Parse(BuilderManager.instance.selectedObject.name)].sendUpdateRotation = true;
		}
	}
}
