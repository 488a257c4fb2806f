/*
 * Drives the map builder scene on its own, with no GameManager, through the Play helper. It sends
 * scripted messages and field edits, then checks the builder's map objects, list and add buttons,
 * edit fields, gizmos, camera rig and map profile. The constructor loads BuilderScene before every
 * test, and each test's first object gets id 1. The helpers read the child names under a named
 * object, a button's label and a map object by id. Add picks a category and a prefab, then clicks
 * the add collider, so the object lands where the mouse points.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The map builder offline: its scene opened alone, with no GameManager.</summary>
	public class BuilderTests
	{
		public BuilderTests() { Play.Scene(Scenes.BuilderScene); }

		/// <summary>
		/// Enumerates the transform's direct children and returns their names in order, so
		/// assertions can compare the order of the buttons in the UI.
		/// </summary>
		static string[] Children(string name) { return Play.Find(name).transform.Cast<Transform>().Select(t => t.name).ToArray(); }
		static string Label(GameObject button) { return button.GetComponent<ButtonProperties>().label.text; }
		static MapObject Object(long id) { return BuilderActions.instance.mapObjects[id]; }

		/// <summary>Chooses the category and prefab, then clicks the ground at the screen's centre.</summary>
		static void Add(string category, string prefab)
		{
			Play.Run("set AddCategory " + category, "send " + prefab + " OnClick", "send AddCollider OnClick");
		}

		[Fact]
		public void CategoryRebuildsTheButtonsAndResetsTheChosenPrefab()
		{
			// Before any category is chosen, the add window already lists House and Wall, in that
			// order.
			Assert.Equal(new[] { "House", "Wall" }, Children("AddButtons"));
			Play.Run("send Wall OnClick");
			// After Wall is clicked, entry 2 of addButtons is highlighted and entry 1 is not.
			Assert.True(BuilderAddWin.instance.addButtons[2].GetComponent<ButtonProperties>().highlight.enabled);
			Assert.False(BuilderAddWin.instance.addButtons[1].GetComponent<ButtonProperties>().highlight.enabled);
			// Choosing the category that is already shown keeps the chosen prefab id at 2.
			// Switching to Decorations resets it to 0 and rebuilds the buttons as Tree then Lamp,
			// with Lamp at local y -30.
			Play.Run("set AddCategory Architecture");
			Assert.Equal(2, BuilderManager.instance.selectedPrefabTypeIDToAdd);
			Play.Run("set AddCategory Decorations");
			Assert.Equal(new[] { "Tree", "Lamp" }, Children("AddButtons"));
			Assert.Equal(-30f, Play.Find("Lamp").transform.localPosition.y);
			Assert.Equal(0, BuilderManager.instance.selectedPrefabTypeIDToAdd);
			// With prefab id 0, a click on the ground adds nothing.
			Play.Run("send AddCollider OnClick");
			Assert.Empty(BuilderActions.instance.mapObjects);
		}

		[Fact]
		public void ClickingTheGroundAddsTheObjectAndTheListFollows()
		{
			Add("Decorations", "Lamp");
			Add("Architecture", "House");
			// Ids count up from 1 across categories, and each name is the prefab name plus its id:
			// the Lamp gets 1 and the House gets 2.
			Assert.Equal("Lamp1", Object(1).objectName);
			Assert.Equal("House2", Object(2).objectName);
			// With the mouse at the screen's centre, the House lands on the ground, y 0, at z
			// about -1.13.
			Assert.Equal(-1.13f, Object(2).moTransform.position.z, 2);
			Assert.Equal(0f, Object(2).moTransform.position.y, 3);
			Play.Run("mouse 700 300");
			Add("Architecture", "Wall");
			// Projecting the Wall's position back through BuilderCamera must give the mouse pixel
			// (700, 300) within one pixel, which shows the object was placed under the mouse.
			Vector3 pointed = Play.Get<Camera>("BuilderCamera").WorldToViewportPoint(Object(3).moTransform.position);
			Assert.InRange(pointed.x * Screen.width, 699f, 701f);
			Assert.InRange(pointed.y * Screen.height, 299f, 301f);
			// The list window shows only the objects of its own category: Architecture lists
			// House2 and Wall3, and Decorations lists just Lamp1.
			Assert.Equal(new[] { "House2", "Wall3" }, Children("ListButtons"));
			Play.Run("set ListCategory Decorations");
			Assert.Equal(new[] { "Lamp1" }, Children("ListButtons"));
		}

		[Fact]
		public void ListSelectionAndEditsChangeTheObject()
		{
			Play.Run("mouse 700 300");
			Add("Architecture", "Wall");
			Play.Run("send Builder SetBuilderModeList", "send Wall1 OnClick");
			// Selecting from the list shows the list gizmo and keeps the edit gizmo hidden.
			Assert.True(Play.Find("ListGizmo").activeSelf);
			Assert.False(Play.Find("EditGizmo").activeSelf);
			Vector3 overWall = NGUIToolsExtended.UIPositionAtGameObjectPosition(Play.Get<Camera>("BuilderCamera"), UICamera.currentCamera, Object(1).moTransform.position);
			// This is one pixel in UI units, 2/768 at the default height. The gizmo may sit up to
			// that far below or left of the wall's UI point, never past it.
			float pixel = 2f / Screen.height;
			Assert.InRange(Play.Find("ListGizmo").transform.position.x - overWall.x, -pixel, 0f);
			Assert.InRange(Play.Find("ListGizmo").transform.position.y - overWall.y, -pixel, 0f);
			Assert.True(BuilderListWin.instance.listButtons[1].GetComponent<ButtonProperties>().highlight.enabled);

			Play.Run("send Builder SetBuilderModeEdit");
			Assert.Equal("Wall1", Play.Get<UIInput>("EditName").value);
			Assert.Equal("ID: 1", Play.Get<UILabel>("EditID").text);
			// The edit window is filled from the selected object. The Wall placed at mouse (700,
			// 300) has z -9 and starts with one floor.
			Assert.Equal("-9", Play.Get<UIInput>("EditZ").value);
			Assert.Equal("1", Play.Get<UIInput>("EditFloors").value);
			Assert.True(Play.Find("EditGizmo").activeSelf);

			// Each edited field updates the object right away: the name shows on its list button,
			// and each change raises its matching send flag.
			Play.Run("set EditName Big Wall", "set EditX 12.34", "set EditRotY 45");
			Assert.Equal("Big Wall", Object(1).objectName);
			Assert.Equal("Big Wall", Label(BuilderListWin.instance.listButtons[1]));
			Assert.Equal(12.34f, Object(1).moTransform.position.x, 3);
			Assert.Equal(45f, Object(1).moTransform.eulerAngles.y, 2);
			Assert.True(Object(1).sendUpdateName && Object(1).sendUpdatePosition && Object(1).sendUpdateRotation);

			// Floors are capped at 5: entering 9 rewrites the field to 5 and builds five floor
			// objects. The fifth sits at height 12 on layer 17, while the main object stays on
			// layer 0.
			Play.Run("set EditFloors 9");
			Assert.Equal("5", Play.Get<UIInput>("EditFloors").value);
			Assert.Equal(5, Object(1).subMapObjects.Count);
			Assert.Equal(12f, Object(1).subMapObjects[4].subMapObject.transform.position.y, 3);
			Assert.Equal(17, Object(1).subMapObjects[4].subMapObject.layer);
			Assert.Equal(0, Object(1).moGameObject.layer);
			// Text that is not a number resets floors to 1 with a single floor object, and resets
			// X to 0.
			Play.Run("set EditFloors abc");
			Assert.Equal("1", Play.Get<UIInput>("EditFloors").value);
			Assert.Single(Object(1).subMapObjects);
			Play.Run("set EditX abc");
			Assert.Equal(0f, Object(1).moTransform.position.x);
		}

		[Fact]
		public void DeleteClearPanZoomAndModes()
		{
			Add("Architecture", "Wall");
			Add("Architecture", "Wall");
			// Deleting the selected Wall1 leaves only key 2 and its list button, and the selection
			// goes back to id 0.
			Play.Run("send Wall1 OnClick", "send Builder DeleteSelectedMapObject");
			Assert.Equal(new long[] { 2 }, BuilderActions.instance.mapObjects.Keys.ToArray());
			Assert.Equal(new[] { "Wall2" }, Children("ListButtons"));
			Assert.Equal(0, BuilderManager.instance.selectedObjectID);

			BuilderManager.instance.currentMapProfile.mapName = "Town";
			BuilderManager.instance.currentMapIsNew = false;
			// Clearing the map empties the objects, the list and every scene object named "2". It
			// also resets the profile to "New Map", version 105, and marks the map as new.
			Play.Run("send Builder ClearMap");
			Assert.Empty(BuilderActions.instance.mapObjects);
			Assert.Empty(Children("ListButtons"));
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "2");
			Assert.Equal("New Map", BuilderManager.instance.currentMapProfile.mapName);
			Assert.Equal(105, BuilderManager.instance.currentMapProfile.mapBuilderVer);
			Assert.True(BuilderManager.instance.currentMapIsNew);

			// A drag of (10, -20) leaves the camera root at (-5, 0, 10): minus half the drag, with
			// the drag's y acting on world z.
			Play.Run("touch 10 -20");
			Assert.Equal(new Vector3(-5, 0, 10), Play.Find("BuilderCameraRoot").transform.position);
			// Twelve zoom-ins stop the camera height at 10, and forty zoom-outs stop it at 150, so
			// both ends are clamped.
			for (int i = 0; i < 12; i++) Play.Run("send BuilderCameraRoot ZoomIn");
			Assert.Equal(10f, Play.Find("BuilderCamera").transform.position.y, 3);
			for (int i = 0; i < 40; i++) Play.Run("send BuilderCameraRoot ZoomOut");
			Assert.Equal(150f, Play.Find("BuilderCamera").transform.position.y, 3);

			Play.Run("send Builder ToggleAdvancedListGizmo");
			Assert.True(Play.Find("AdvancedListGizmo").activeSelf);
			// Leaving for mode None hides the advanced gizmo and the add collider, and clicks then
			// add nothing. Only Add mode shows the collider; Map mode hides it again.
			Play.Run("send Builder SetBuilderModeNone");
			Assert.False(Play.Find("AdvancedListGizmo").activeSelf);
			Assert.False(Play.Find("AddCollider").activeSelf);
			Play.Run("send AddCollider OnClick");
			Assert.Empty(BuilderActions.instance.mapObjects);
			Play.Run("send Builder SetBuilderModeAdd");
			Assert.True(Play.Find("AddCollider").activeSelf);
			Play.Run("send Builder SetBuilderModeMap");
			Assert.False(Play.Find("AddCollider").activeSelf);
			Assert.Equal(BuilderModes.Map, BuilderManager.instance.currentBuilderMode);
		}

		[Fact]
		public void MapWindowSavesANewMapAsAndShowsTheProfile()
		{
			// Map mode shows the profile's name and builder version. Saving a map that is still
			// new opens the save-as panel in place of the main one.
			Play.Run("send Builder SetBuilderModeMap");
			Assert.Equal("New Map", Play.Get<UILabel>("MapName").text);
			Assert.Equal("Builder Version: 105", Play.Get<UILabel>("MapBuilderVersion").text);
			Play.Run("send Builder SaveMap");
			Assert.True(Play.Find("MapSaveAs").activeSelf);
			Assert.False(Play.Find("MapMain").activeSelf);
			// Typing a save-as name renames the current profile. The main panel shows the new name
			// once it is redrawn.
			Play.Run("set SaveAsName Harbour");
			Assert.Equal("Harbour", BuilderManager.instance.currentMapProfile.mapName);
			MapWin.instance.SetSubContentMain();
			Assert.Equal("Harbour", Play.Get<UILabel>("MapName").text);
		}
	}
}
