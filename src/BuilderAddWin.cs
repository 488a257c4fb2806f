/*
 * Builds the add window's column of buttons, one per registered prefab in the chosen category, and
 * highlights the button for the prefab currently queued in BuilderManager for adding. Changing the
 * category popup clears and rebuilds the column. When the category actually changes, it also
 * resets the queued prefab to 0, which serves as "no selection" throughout.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuilderAddWin : MonoBehaviour
{
	public static BuilderAddWin instance;
	public GameObject addWindow;
	public GameObject buttonPrefab;
	public GameObject addTargetParent;
	/// <summary>
	/// Keyed by prefab type ID; holds only the buttons of the current category.
	/// </summary>
	public Dictionary<int, GameObject> addButtons = new Dictionary<int, GameObject>();
	public UIPopupList categoryUIPopupList;
	
	/// <summary>
	/// Prefab type ID of the highlighted button, 0 when none; remembered so the old highlight can
	/// be switched off.
	/// </summary>
	private int currentSelectedButton;
	private float yPos;
	private float yPositionSpacer = 2.0f;
	private float yPositionHeightOffset = 28;
	private PrefabCategories selectedCategory = PrefabCategories.Architecture;

	#region //Init
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		SetupButtons();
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
				if(selectedCategory != categoryKeyVal.Value) //If changing selected category choose nothing so not trying to add wrong object
				{
					BuilderManager.instance.selectedPrefabTypeIDToAdd = 0;
				}
			
				selectedCategory = categoryKeyVal.Value;
				break; //no need to keep checking once found the match
			}
		}
		
		// ClearButtons must come first: SetupButtons neither destroys old buttons nor empties the
		// dictionary, so the previous category's buttons would otherwise stay in the window.
		ClearButtons();
		SetupButtons();
	}
	
	public void ClearButtons()
	{
		if(addButtons.Count > 0)
		{
			foreach(KeyValuePair<int, GameObject> buttonKeyVal in addButtons)
			{
				Destroy(buttonKeyVal.Value);
			}
			
			addButtons.Clear();
		}
	}
	
	public void SetupButtons()
	{
		yPos = 0.0f;
		
		foreach(KeyValuePair<int, MapObjectPrefab> prefabKeyVal in BuilderObjects.instance.mapObjectPrefabsDictionary)
		{
			if(prefabKeyVal.Value.category == selectedCategory)
			{
				GameObject newButton = Instantiate(buttonPrefab) as GameObject;
				newButton.transform.parent = addTargetParent.transform;
				newButton.transform.localPosition = new Vector3(0.0f, yPos, 0.0f);
				newButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				newButton.name = prefabKeyVal.Value.displayName;
				// Each button sits 30 units below the last (28 height plus 2 spacing), so the
				// third button is at y = -60.
				yPos = yPos - yPositionHeightOffset - yPositionSpacer;
				
				ButtonAddObject buttonAddObject = newButton.AddComponent<ButtonAddObject>();
				buttonAddObject.prefabTypeID = prefabKeyVal.Value.prefabTypeID;
				
				newButton.GetComponent<ButtonProperties>().label.text = prefabKeyVal.Value.displayName;
				
				addButtons[prefabKeyVal.Value.prefabTypeID] = newButton;
			}
		}
		
		// Re-applies the highlight, since the button that carried it may have just been destroyed
		// and recreated.
		SetSelectedButton();
	}
	
	public void SetSelectedButton()
	{
		if(currentSelectedButton != 0 && addButtons.ContainsKey(currentSelectedButton))
		{
			addButtons[currentSelectedButton].GetComponent<ButtonProperties>().highlight.enabled = false;
		}
	
		int newSelectedObjID = BuilderManager.instance.selectedPrefabTypeIDToAdd;
		if(newSelectedObjID != 0 && addButtons.ContainsKey(newSelectedObjID))
		{
			addButtons[newSelectedObjID].GetComponent<ButtonProperties>().highlight.enabled = true;
		}
		
		currentSelectedButton = newSelectedObjID;
	}
}
