/*
 * Keeps the list window's buttons in step with BuilderActions.mapObjects, showing only objects
 * whose category matches the popup selection. UpdateListButtons is called by BuilderActions after
 * adds and renames. It removes buttons for deleted objects, adds buttons for new ones, lays them
 * out, refreshes labels and moves the highlight to BuilderManager's selected object. A category
 * change instead throws all buttons away and rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuilderListWin : MonoBehaviour
{
	public static BuilderListWin instance;
	public GameObject listWindow;
	public GameObject buttonPrefab;
	public GameObject targetParent;
	public UIPopupList categoryUIPopupList;
	
	/// <summary>
	/// Keyed by object ID, matching the keys of mapObjects.
	/// </summary>
	public Dictionary<long, GameObject> listButtons = new Dictionary<long, GameObject>();
	/// <summary>
	/// ID of the highlighted button, kept so its highlight can be turned off when the selection
	/// changes.
	/// </summary>
	private long currentSelectedButtonID;
	private PrefabCategories selectedCategory = PrefabCategories.Architecture;
	private float yPos;
	private float yPositionSpacer = 2.0f;
	private float yPositionHeightOffset = 28;

	#region //Init
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		ClearList();
		AddAllMapObjects();
		SortList ();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	#endregion
	
	public void SetSelectedCategory()
	{
		foreach(KeyValuePair<string, PrefabCategories> categoryKeyVal in BuilderObjects.instance.objectCategoryByLabels)
		{
			if(categoryUIPopupList.value == categoryKeyVal.Key)
			{
				selectedCategory = categoryKeyVal.Value; //no need to set id to 0 because isnt choosing the object to add
				break; //no need to keep checking once found the match
			}
		}
		
		ClearList();
		AddAllMapObjects();
		SortList ();
		
		SetSelectedButton();
	}
	
	public void SetSelectedButton()
	{
		if(listButtons.ContainsKey(currentSelectedButtonID))
		{
			listButtons[currentSelectedButtonID].GetComponent<ButtonProperties>().highlight.enabled = false;
		}
	
		long newSelectedObjID = BuilderManager.instance.selectedObjectID;
		if(listButtons.ContainsKey(newSelectedObjID))
		{
			listButtons[newSelectedObjID].GetComponent<ButtonProperties>().highlight.enabled = true;
		}
		
		currentSelectedButtonID = newSelectedObjID;
	}
	
	public void UpdateListButtons()
	{
		RemoveOldMapObjects();
		AddMissingMapObjects();
		SortList ();
		CheckMapObjectNames();
		
		SetSelectedButton();
	}

	public void CheckMapObjectNames()
	{
		if(BuilderActions.instance != null && listButtons.Count>0)
		{
			foreach(KeyValuePair<long, GameObject> listButtonKeyVal in listButtons)
			{
				// Indexes mapObjects directly, so buttons for deleted objects must already be
				// gone; UpdateListButtons runs RemoveOldMapObjects first for that reason.
				listButtonKeyVal.Value.GetComponent<ButtonProperties>().label.text = BuilderActions.instance.mapObjects[listButtonKeyVal.Key].objectName;
			}
		}
	}
	
	public void RemoveOldMapObjects()
	{
		if(BuilderActions.instance != null && listButtons.Count>0)
		{
			// Iterates over a copy because RemovedButtonFromList removes from listButtons, and
			// changing a Dictionary while enumerating it throws.
			foreach(KeyValuePair<long, GameObject> listButtonKeyVal in new List<KeyValuePair<long, GameObject>>(listButtons))
			{
				if(!BuilderActions.instance.mapObjects.ContainsKey(listButtonKeyVal.Key))
				{
					RemovedButtonFromList(listButtonKeyVal.Key);
				}
			}
		}
	}
	
	public void AddMissingMapObjects()
	{
		if(BuilderActions.instance != null)
		{
			foreach(KeyValuePair<long, MapObject> objectKeyVal in BuilderActions.instance.mapObjects)
			{
				// Objects of other categories are never in listButtons, so they are offered to
				// AddButtonToList on every update and rejected there.
				if(!listButtons.ContainsKey(objectKeyVal.Key))
				{
					AddButtonToList(objectKeyVal.Key);
				}
			}
		}
	}
	
	public void AddAllMapObjects()
	{
		if(BuilderActions.instance != null)
		{
			foreach(KeyValuePair<long, MapObject> objectKeyVal in BuilderActions.instance.mapObjects)
			{
				AddButtonToList(objectKeyVal.Key);
			}
		}
	}
	
	public void ClearList()
	{
		if(listButtons.Count > 0)
		{
			foreach(KeyValuePair<long, GameObject> buttonKeyVal in listButtons)
			{
				Destroy(buttonKeyVal.Value);
			}
			
			listButtons.Clear();
		}
	}
	
	/// <summary>
	/// Buttons are stacked 30 units apart in the dictionary's enumeration order, not sorted by name
	/// or ID.
	/// </summary>
	public void SortList ()
	{
		if(listButtons.Count > 0)
		{
			yPos = 0.0f;
			
			foreach(KeyValuePair<long, GameObject> buttonKeyVal in listButtons)
			{
				buttonKeyVal.Value.transform.localPosition = new Vector3(0.0f, yPos, 0.0f);
				yPos = yPos - yPositionHeightOffset - yPositionSpacer;
			}
		}
	}
	
	public void AddButtonToList(long passedObjectID)
	{
		if(BuilderActions.instance.mapObjects.ContainsKey(passedObjectID) && BuilderActions.instance.mapObjects[passedObjectID].category == selectedCategory)
		{
			GameObject newButton = Instantiate(buttonPrefab) as GameObject;
			newButton.transform.parent = targetParent.transform;
			newButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			newButton.name = BuilderActions.instance.mapObjects[passedObjectID].objectName;
	
			ButtonListObject buttonListObj = newButton.AddComponent<ButtonListObject>();
			buttonListObj.objectID = passedObjectID;
			buttonListObj.GetComponent<ButtonProperties>().label.text = BuilderActions.instance.mapObjects[passedObjectID].objectName;
			
			listButtons[passedObjectID] = newButton;
		}
	}
	
	public void RemovedButtonFromList(long passedObjectID)
	{
		if(listButtons.ContainsKey(passedObjectID))
		{
			// A button already destroyed compares equal to null in Unity, so it is skipped, but
			// its key is removed either way.
			if(listButtons[passedObjectID] != null)
			{
				Destroy(listButtons[passedObjectID]);
			}
			
			listButtons.Remove(passedObjectID);
		}
	}
}
