/*
 * Drives a three-panel window for the map builder. Showing a panel hides the other two. The main
 * panel mirrors BuilderManager's current map profile, and the Save As panel edits that profile's
 * name. Opening the load panel only asks CustomMapLoader for the editable maps; the button list is
 * rebuilt separately from CustomMapLoader's profiles, and each button carries a map ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The builder's Map mode window: the current map's details, Save As, and the list of this
/// player's editable maps to load.
/// </summary>
public class MapWin : MonoBehaviour
{
	public static MapWin instance;
	public GameObject subContentMain;
	public GameObject subContentSaveAs;
	public GameObject subContentLoad;
	public UILabel mapName;
	public UILabel mapID;
	public UILabel mapBuilderVersion;
	public UIInput saveAsMapName;
	public GameObject buttonPrefab;
	public GameObject targetParent;
	
	/// <summary>
	/// Kept out of Unity serialization, so it starts at 0 on every load instead of taking a value
	/// saved with the scene.
	/// </summary>
	[System.NonSerialized]
	public long selectedMapID;
	public Dictionary<long, GameObject> mapButtons = new Dictionary<long, GameObject>();
	private float yPos;
	private float yPositionSpacer = 2.0f;
	private float yPositionHeightOffset = 28;

	#region //Init
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// Starting on the main panel fills its labels before the window is first seen.
		SetSubContentMain();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	#endregion
	
	#region //Sub Contents
	public void SetSubContentMain()
	{
		ShowSubContent(subContentMain);
		UpdateMainDisplay();
	}
	
	public void SetSubContentSaveAs()
	{
		ShowSubContent(subContentSaveAs);
		// The input is prefilled with the current name, so Save As starts from it.
		saveAsMapName.value = BuilderManager.instance.currentMapProfile.mapName;
	}
	
	public void SetSubContentLoad()
	{
		ShowSubContent(subContentLoad);
		CustomMapLoader.instance.RequestLoadEdittableMapsList();
	}
	
	private void ShowSubContent(GameObject passedSubContent)
	{
		// Exactly one panel ends up active, and passing any object other than the three hides all
		// of them.
		subContentMain.SetActive(passedSubContent == subContentMain);
		subContentSaveAs.SetActive(passedSubContent == subContentSaveAs);
		subContentLoad.SetActive(passedSubContent == subContentLoad);
	}
	#endregion
	
	public void UpdateMainDisplay()
	{
		CustomMapProfile currentMapProfile = BuilderManager.instance.currentMapProfile;
		mapName.text = currentMapProfile.mapName;
		mapID.text = "ID: " + currentMapProfile.mapID.ToString();
		mapBuilderVersion.text = "Builder Version: " + currentMapProfile.mapBuilderVer.ToString();
	}
	
	/// <summary>
	/// The save-as input's handler: the name goes onto the current map profile.
	/// </summary>
	public void EditMapName()
	{
		// Only the profile changes here; the main labels show the new name the next time
		// SetSubContentMain refreshes them.
		BuilderManager.instance.currentMapProfile.mapName = saveAsMapName.value;
	}
	
	/// <summary>
	/// One button per editable map, 30 units apart as in the builder's list window.
	/// </summary>
	public void UpdateEdittableMapsListDisplay()
	{
		// Old buttons are destroyed before the dictionary is cleared, since it is the only record
		// of them; Unity removes them at the end of the frame.
		foreach(KeyValuePair<long, GameObject> buttonKeyVal in mapButtons)
		{
			Destroy(buttonKeyVal.Value);
		}
		mapButtons.Clear();
		
		yPos = 0.0f;
		foreach(KeyValuePair<long, CustomMapProfile> profileKeyVal in CustomMapLoader.instance.customMapProfiles)
		{
			GameObject newButton = Instantiate(buttonPrefab) as GameObject;
			// Assigning transform.parent keeps the world placement, so local position and scale
			// are set afterwards to place the button in the list and undo any scale change from
			// the parent.
			newButton.transform.parent = targetParent.transform;
			newButton.transform.localPosition = new Vector3(0.0f, yPos, 0.0f);
			newButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			newButton.name = profileKeyVal.Value.mapName;
			// A height of 28 plus a spacer of 2 puts the first button at 0, the second at -30 and
			// the third at -60.
			yPos = yPos - yPositionHeightOffset - yPositionSpacer;
			
			ButtonSelectMap buttonSelectMap = newButton.AddComponent<ButtonSelectMap>();
			buttonSelectMap.mapID = profileKeyVal.Key;
			// The prefab must carry a ButtonProperties with a label, or this throws.
			buttonSelectMap.label = newButton.GetComponent<ButtonProperties>().label;
			buttonSelectMap.label.text = profileKeyVal.Value.mapName;
			
			// Keyed by map ID, so each profile gets one button.
			mapButtons[profileKeyVal.Key] = newButton;
		}
	}
}
