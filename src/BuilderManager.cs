/*
 * Central controller for the map builder scene. It is a singleton set in Awake, and it tracks the
 * current builder mode, the selected map object, the prefab type chosen for placement and the
 * profile of the map being edited. The selection setters check values against
 * BuilderActions.instance.mapObjects and then call UpdateSelectionVisuals, which re-runs the
 * current mode's setter to reposition and show the matching gizmo. Every mode setter first calls
 * DisableAllGizmos, so only the gizmos the new mode turns back on stay active. Map commands go to
 * MapWin, CustomMapLoader or GameManager, depending on whether the map is new and whether a
 * GameManager exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilderManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy; other builder scripts reach the manager through
	/// it and check it for null.
	/// </summary>
	public static BuilderManager instance;

	/// <summary>
	/// Read by UpdateSelectionVisuals, DeleteMapObject and UpdateAllActiveGizmoPositions to decide
	/// which gizmo and list actions apply.
	/// </summary>
	public BuilderModes currentBuilderMode;

	public UIRoot uiRoot;
	public Camera builderCamera;
	/// <summary>
	/// Click surface for placing objects; it is on only in Add mode, since DisableAllGizmos turns
	/// it off and only SetBuilderModeAdd turns it back on.
	/// </summary>
	public GameObject addCollider;
	public GameObject gizmoPlaceholder;
	public GameObject editGizmo, copyGizmo, listGizmo, advancedListGizmo;
	/// <summary>
	/// Mirrors advancedListGizmo's active state so ToggleAdvancedListGizmo can flip it;
	/// EnableAdvancedListGizmo keeps the two in step.
	/// </summary>
	private bool advancedListGizmoEnabled;
	public UIScrollView uiScrollView;

	/// <summary>
	/// True until the map is saved or loaded; SaveMap uses it to choose between opening Save As and
	/// saving in place under currentMapProfile.mapID.
	/// </summary>
	[System.NonSerialized]
	public bool currentMapIsNew = true;

	/// <summary>
	/// Name, game mode, version and visibility sent by RequestBuilderSaveMap;
	/// ClearCurrentMapProfile replaces the whole object.
	/// </summary>
	[System.NonSerialized]
	public CustomMapProfile currentMapProfile = new CustomMapProfile();

	private int _selectedPrefabTypeIDToAdd;

	public int selectedPrefabTypeIDToAdd{
		
		get{
			return _selectedPrefabTypeIDToAdd;
		}
		set{
			_selectedPrefabTypeIDToAdd = value;
			
			// Setting the type also refreshes the add window's highlighted button when that window
			// exists.
			if(BuilderAddWin.instance != null){
				BuilderAddWin.instance.SetSelectedButton();
			}
		}
	}
	
	private long _selectedObjectID;

	public long selectedObjectID{
		
		get{
			return _selectedObjectID;
		}
		set{

			// An ID is accepted only if it is in mapObjects and its GameObject still exists;
			// otherwise the call only logs and the previous selection is kept, so clearing has to
			// go through DeselectAll.
			if(BuilderActions.instance.mapObjects.ContainsKey(value)){
				
				if (BuilderActions.instance.mapObjects[value].moGameObject != null){
				
					_selectedObjectID = value;
					
					// Keeps _selectedObject in step with the ID so both getters agree.
					_selectedObject = BuilderActions.instance.mapObjects[value].moGameObject;
					
					UpdateSelectionVisuals();
					
				}else{
					
					UnityEngine.Debug.Log("mapObjects[ " + value + " ].moGameObject is null");
					
				}
			}else{
				
				UnityEngine.Debug.Log("mapObjects does not contain " + value);
				
			}
			
		}
	}
	
	private GameObject _selectedObject;
	
	public GameObject selectedObject{
		
		get{
			return _selectedObject;
		}
		set{
			
			if(value != null){
				
				// The object's name must parse as a long that keys mapObjects; a non-numeric name
				// makes long.Parse throw a FormatException.
				if(BuilderActions.instance.mapObjects.ContainsKey(long.Parse(value.name))){
					
					_selectedObject = value;
					
					_selectedObjectID = long.Parse(value.name);
					
					UpdateSelectionVisuals();
					
				}else{
					
					UnityEngine.Debug.Log("mapObjects does not contain " + long.Parse(value.name));
					
				}
			}else{
				
				// Assigning null clears the selection and hides the gizmos.
				DeselectAll();
				
			}
			
		}
	}
	
	//--------------------------------------
	// INIT
	//--------------------------------------
	
	void Awake(){
		instance = this;
		
		// Resets the profile so its builder version comes from MapManager when that exists.
		ClearCurrentMapProfile();
	}
	
	void OnDestroy(){
		instance = null;
	}

	/// <summary>
	/// The builder starts in Add mode, which enables the placement collider.
	/// </summary>
	void Start () {
		SetBuilderModeAdd();
	}

	/// <summary>
	/// Re-running the current mode's setter turns every gizmo off and back on at the new
	/// selection's screen position; modes other than Edit and List only get the list button
	/// refresh.
	/// </summary>
	public void UpdateSelectionVisuals(){
		
		if(currentBuilderMode == BuilderModes.Edit){
			
			SetBuilderModeEdit();
			
			if(BuilderEditWin.instance != null){
				BuilderEditWin.instance.UpdateEditWindow();
			}
			
		}else if(currentBuilderMode == BuilderModes.List){
			
			SetBuilderModeList();
			
		}
		
		if(BuilderListWin.instance != null){
			BuilderListWin.instance.SetSelectedButton();
		}
	}
	
	public void DeselectAll(){
		
		// The fields are written directly, so the property setters' checks and visual refresh are
		// bypassed.
		_selectedObject = null;
		// 0 is the no-selection value checked by the mode setters and DeleteMapObject.
		_selectedObjectID = 0;

		DisableAllGizmos();
		
		if(BuilderEditWin.instance != null){
			BuilderEditWin.instance.ClearEditWindowDisplay();
		}

	}
	
	//--------------------------------------
	// MAP FUNCTIONS
	//--------------------------------------
	
	public void SaveMap(){

		UnityEngine.Debug.Log("SaveMap currentMapIsNew = " + currentMapIsNew);

		// A new map has no ID yet, so it goes to the Save As panel; an existing one is saved in
		// place under currentMapProfile.mapID.
		if(currentMapIsNew){
			MapWin.instance.SetSubContentSaveAs();
		}else{
			CustomMapLoader.instance.RequestBuilderSaveMap(currentMapProfile.mapID);
		}
		
	}

	public void RequestDeleteCurrentMap(){
		
		GameManager.thisInstance.RequestDeleteCurrentMap();

	}
	
	public void SaveMapAs(){
		
		MapWin.instance.SetSubContentSaveAs();
		
	}
	
	public void LoadMap(){
		
		MapWin.instance.SetSubContentLoad();
		
	}
	
	public void ClearMap(){
		
		UnityEngine.Debug.Log("ClearMap");
		
		// Each GameObject is destroyed and its list button removed while enumerating; the
		// dictionary is cleared only after the loop, because removing entries during a foreach
		// over it would throw InvalidOperationException.
		foreach (KeyValuePair<long, MapObject> pair in BuilderActions.instance.mapObjects){
			
			if(BuilderActions.instance.mapObjects[pair.Key].moTransform != null){
				Object.Destroy(BuilderActions.instance.mapObjects[pair.Key].moGameObject);
			}
			
			BuilderListWin.instance.RemovedButtonFromList(pair.Key);
		}
		
		BuilderActions.instance.mapObjects.Clear();
		
		DeselectAll();
		
		// Resetting the flag and the profile makes the next SaveMap open Save As instead of
		// overwriting the previous map.
		currentMapIsNew = true;

		ClearCurrentMapProfile();

		if(MapWin.instance != null){
			
			MapWin.instance.UpdateMainDisplay();
			
		}
		
	}
	
	public void ClearCurrentMapProfile(){
		currentMapProfile = new CustomMapProfile();
		
		if(MapManager.instance != null){
			// Overrides the default mapBuilderVer of a fresh profile; without MapManager the
			// default is kept.
			currentMapProfile.mapBuilderVer = MapManager.GetMapProfileEdit("18").mapVersionNumber;
		}
	}
	
	//--------------------------------------
	// MENU
	//--------------------------------------
	
	public void OpenMenu(){
		
		// Each menu call only switches GameManagerMenu's screen and does nothing when no menu
		// manager exists.
		if(GameManagerMenu.thisInstance != null){
			
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
			
		}

	}
	
	public void OpenChatroom(){
		
		if(GameManagerMenu.thisInstance != null){
			
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ChatroomScreen;
			
		}
		
	}
	
	public void OpenGraphicsOptions(){
		
		if(GameManagerMenu.thisInstance != null){
			
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.GraphicsOptions;
			
		}
		
	}

	//--------------------------------------
	// BUILDER FUNCTIONS
	//--------------------------------------

	public void SetBuilderModeNone(){
		
		currentBuilderMode = BuilderModes.None;
		
		DisableAllGizmos();
		
	}

	public void SetBuilderModeMap(){
		
		currentBuilderMode = BuilderModes.Map;
		
		DisableAllGizmos();
		
		MapWin.instance.SetSubContentMain();
		
	}
	
	public void SetBuilderModeAdd(){

		currentBuilderMode = BuilderModes.Add;

		// Everything is disabled first, then only the add collider is re-enabled.
		DisableAllGizmos();

		addCollider.SetActive(true);
		
	}
	
	public void SetBuilderModeEdit(){

		currentBuilderMode = BuilderModes.Edit;
		
		BuilderEditWin.instance.UpdateEditWindow();
		
		DisableAllGizmos();

		// Gizmos are positioned before they are activated, and only when something is selected;
		// with ID 0, Edit mode shows no gizmo.
		if(selectedObjectID != 0){
			
			UpdateEditGizmoPosition();
			
			UpdateGizmoPlaceHolderPosition();

			editGizmo.SetActive(true);

			gizmoPlaceholder.SetActive(true);
			
		}
		
	}
	
	public void SetBuilderModeList(){
		
		currentBuilderMode = BuilderModes.List;

		DisableAllGizmos();
		
		// Same pattern as Edit mode, using listGizmo.
		if(selectedObjectID != 0){
			
			UpdateListGizmoPosition();
			
			UpdateGizmoPlaceHolderPosition();
			
			listGizmo.SetActive(true);
			
			gizmoPlaceholder.SetActive(true);
			
		}
		
	}
		
	/// <summary>
	/// Turns off every gizmo, the placeholder, the add collider and the advanced list gizmo, which
	/// also resets advancedListGizmoEnabled to false.
	/// </summary>
	private void DisableAllGizmos(){
		
		editGizmo.SetActive(false);

		listGizmo.SetActive(false);

		copyGizmo.SetActive(false);
		
		gizmoPlaceholder.SetActive(false);
		
		addCollider.SetActive(false);

		EnableAdvancedListGizmo(false);
		
	}

	public void ToggleAdvancedListGizmo(){
		
		// Right after a mode change this always turns the advanced gizmo on, because every mode
		// setter resets it to off.
		EnableAdvancedListGizmo(!advancedListGizmoEnabled);

	}
	
	private void EnableAdvancedListGizmo(bool passedBool){
		
		advancedListGizmoEnabled = passedBool;
		
		advancedListGizmo.SetActive(passedBool);
		
	}
	
	public void RequestDeleteSelectedNetMapObject(){

		// if this is Online, Send a request to delete. and if it is successful it will cause BuilderActions.RemoveMapObject() to run on our program via the ONLINE call back
		if(GameManager.thisInstance != null){
			
			GameManager.thisInstance.RequestRemoveMapObject(selectedObjectID);
			
		}else{

			// Offline, we can just call BuilderActions.RemoveMapObject() on our own
			DeleteSelectedMapObject();
		}

	}

	public void DeleteSpecificMapObject(long passedMapObjectID){
		
		DeleteMapObject(passedMapObjectID);

		// if the object we deleted was Selected, Deselect All
		if(passedMapObjectID == selectedObjectID){
			DeselectAll();
		}
		
	}
	
	public void DeleteSelectedMapObject(){
		
		DeleteMapObject(selectedObjectID);

		DeselectAll();
		
	}
	
	public void DeleteMapObject(long passedMapObjectID){
		
		// ID 0 means nothing is selected, so deleting with no selection does nothing.
		if(passedMapObjectID != 0){
			
			BuilderActions.instance.DeleteMapObject(passedMapObjectID);
			
			BuilderListWin.instance.RemovedButtonFromList(passedMapObjectID);
			
			// The list is re-sorted only while it is showing.
			if(currentBuilderMode == BuilderModes.List){
				
				BuilderListWin.instance.SortList();
				
			}
			
		}
		
	}

	//--------------------------------------
	// GIZMOS
	//--------------------------------------

	public void UpdateAllActiveGizmoPositions(){
		
		// Only the current mode's gizmo moves; the placeholder follows the selection in every
		// mode, even while it is hidden.
		if(currentBuilderMode == BuilderModes.Edit){
			
			UpdateEditGizmoPosition();
			
		}else if(currentBuilderMode == BuilderModes.List){

			UpdateListGizmoPosition();
			
		}
		
		UpdateGizmoPlaceHolderPosition();
		
	}

	public void UpdateListGizmoPosition(){

		if(selectedObject != null){
			// Projects the selected object's world position from the builder camera into the UI
			// camera's space so the gizmo sits over the object on screen.
			listGizmo.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
			listGizmo.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(listGizmo.transform.localPosition); // hack fix so floats dont modify gizmo size making it look weird when it changes scale when at certan positions
		}

	}
	
	public void UpdateEditGizmoPosition(){

		if(selectedObject != null){
			editGizmo.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
			editGizmo.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(editGizmo.transform.localPosition); // hack fix so floats dont modify gizmo size making it look weird when it changes scale when at certan positions
		}
		
	}
	
	public void UpdateGizmoPlaceHolderPosition(){
		
		if(selectedObject != null){
			gizmoPlaceholder.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
			gizmoPlaceholder.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(gizmoPlaceholder.transform.localPosition); // hack fix so floats dont modify gizmo size making it look weird when it changes scale when at certan positions
		}
		
	}
	
}
