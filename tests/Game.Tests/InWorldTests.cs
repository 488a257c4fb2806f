/*
 * Loads the game map scene and checks how its behaviours respond to quality settings, player
 * position, trigger messages, builder mode, keys and manager lookups. There are two setups: the
 * map loaded on its own, or the map entered from the start scene so that a GameManager exists,
 * with its isEditorServer flag set before the load. Tests change static settings such as
 * QualityManager's selected IDs and GameManager's allow flags, then advance frames and read the
 * visible effect. Because these values are statics, several tests set them back before moving on.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The in-world behaviours of the game map scene: quality switches, day and night, colours, builder-mode switches, doors and keys, spawns and managers.</summary>
	public class InWorldTests
	{
		/// <summary>The map scene alone, as when a map is played on its own.</summary>
		static void MapAlone() { Play.Scene(Scenes.GameMapScene); }

		/// <summary>The map scene entered from the start scene, so a GameManager is present.</summary>
		static void MapWithGameManager(bool isEditorServer)
		{
			Play.Scene(Scenes.StartScene);
			// The flag is set before the map loads, so it is already in place when the map's
			// objects start.
			GameManager.isEditorServer = isEditorServer;
			Application.LoadLevel(Scenes.GameMapScene);
			// Two frames give the newly loaded map's behaviours time to run.
			Play.Frames(2);
		}

		[Fact]
		public void QualityEventsReachCameraTriggersAndBuildings()
		{
			MapAlone();
			Assert.Equal(4000f, Play.Get<Camera>("PlayerCamera").farClipPlane);
			QualityManager.bloomQualitySelectedID--;
			QualityManager.glareQualitySelectedID--;
			// One decrement of each ID is expected to turn both camera effects off.
			Assert.False(Play.Get<MobileBloom>("PlayerCamera").enabled);
			Assert.False(Play.Get<glareFxCheapMobile>("PlayerCamera").enabled);
			QualityManager.bloomQualitySelectedID--;
			// After two decrements the bloom ID is 1, so it started at 3: 3 to 2 turns bloom off
			// and 2 to 1 turns it back on.
			Assert.Equal(1, QualityManager.bloomQualitySelectedID);
			Assert.True(Play.Get<MobileBloom>("PlayerCamera").enabled);

			Assert.Equal(80f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			QualityManager.cameraDrawDistanceSelectedID++;
			// Raising the draw distance once widens the trigger from 80 to 120 and keeps the
			// building box and inside props visible.
			Assert.Equal(120f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			Assert.True(Play.Get<Renderer>("BuildingBox").enabled);
			Assert.True(Play.Find("InsideProps").activeSelf);
			QualityManager.cameraDrawDistanceSelectedID++;
			// A second step is expected to give 40 and hide the building box.
			Assert.Equal(40f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			Assert.False(Play.Get<Renderer>("BuildingBox").enabled);

			SphereCollider oldTrigger = Play.Get<SphereCollider>("TriggerInsideDetail");
			Application.LoadLevel(Scenes.GameMapScene);
			Play.Frames(1);
			QualityManager.cameraDrawDistanceSelectedID = 1;
			Assert.Equal(80f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			// The reference held from before the reload keeps 40, so setting ID 1 reaches only the
			// new scene's trigger, which gets 80.
			Assert.Equal(40f, oldTrigger.radius);
		}

		[Fact]
		public void LodTriggersShowAndHideTheBuildingParts()
		{
			MapAlone();
			Assert.False(Play.Get<Renderer>("BuildingFull").enabled);
			Play.Run("send TriggerVisibility OnTriggerEnter Building");
			Assert.True(Play.Get<Renderer>("BuildingFull").enabled);
			Assert.True(Play.Find("BuildingLights").activeSelf);
			Assert.False(Play.Get<Renderer>("BuildingBox").enabled);
			Play.Run("send TriggerInsideDetail OnTriggerEnter Building");
			Assert.True(Play.Get<Renderer>("Furniture").enabled);
			Play.Run("send TriggerInsideDetail OnTriggerExit Building");
			Assert.False(Play.Get<Renderer>("Furniture").enabled);
			Assert.False(Play.Get<Collider>("InsideWalls").enabled);
			Assert.False(Play.Find("InsideProps").activeSelf);
			// Draining the log here means the check below sees only lines written by the two exit
			// messages that follow.
			Debug.TakeLines();
			// A Fence leaving TriggerVisibility and a Building leaving TriggerLOD are expected to
			// leave the full building shown and to log no exception.
			Play.Run("send TriggerVisibility OnTriggerExit Fence", "send TriggerLOD OnTriggerExit Building");
			Assert.True(Play.Get<Renderer>("BuildingFull").enabled);
			Assert.DoesNotContain(Debug.TakeLines(), line => line.Contains("Exception"));
		}

		[Fact]
		public void DistanceScriptsFollowThePlayerAndQuality()
		{
			MapAlone();
			Play.Frames(10);
			// At the start position, after 10 frames, the soldier shows its LOD1 mesh, and the
			// sign faces 0 degrees.
			Assert.False(Play.Get<Renderer>("SoldierLOD0").enabled);
			Assert.True(Play.Get<Renderer>("SoldierLOD1").enabled);
			Assert.True(Play.Get<Renderer>("SoldierWeapon").enabled);
			Assert.True(Play.Get<Renderer>("Bush").enabled);
			Assert.True(Play.Get<Renderer>("SignTag").enabled);
			Assert.Equal(0f, Play.Find("SignTag").transform.eulerAngles.y, 2);

			// Moving the player to z 35 is expected to switch the soldier to LOD0, hide the sign
			// tag and turn it 180 degrees within 12 frames.
			Play.Run("player 0 1 35", "frames 12");
			Assert.True(Play.Get<Renderer>("SoldierLOD0").enabled);
			Assert.False(Play.Get<Renderer>("SoldierLOD1").enabled);
			Assert.False(Play.Get<Renderer>("SignTag").enabled);
			Assert.Equal(180f, Play.Find("SignTag").transform.eulerAngles.y, 2);

			// With shader quality 0 and the player at z -300, the far objects hide and the Unity
			// quality level drops to 0.
			QualityManager.shaderQualitySelectedID = 0;
			Play.Run("player 0 1 -300", "frames 12");
			Assert.False(Play.Get<Renderer>("SoldierLOD1").enabled);
			Assert.False(Play.Get<Renderer>("Bush").enabled);
			Assert.False(Play.Get<Renderer>("FarTree").enabled);
			Assert.Equal(0, QualitySettings.GetQualityLevel());

			Application.LoadLevel(Scenes.GameMapScene);
			Play.Frames(2);
			// The tree stays hidden after a reload, because the quality choice is held in statics
			// that outlive the scene.
			Assert.False(Play.Get<Renderer>("FarTree").enabled);
		}

		[Fact]
		public void WaterLightsAndSunshineFollowTheirSettings()
		{
			MapAlone();
			Play.Frames(2);
			Assert.Equal(WaterQuality.High, Play.Get<WaterBase>("Water").waterQuality);
			QualityManager.shaderQualitySelectedID = 2;
			Play.Frames(1);
			// Shader quality 2 is expected to give medium water with reflection; quality 1 gives
			// low water and disables reflection.
			Assert.Equal(WaterQuality.Medium, Play.Get<WaterBase>("Water").waterQuality);
			Assert.True(Play.Get<PlanarReflection>("Water").enabled);
			QualityManager.shaderQualitySelectedID = 1;
			Play.Frames(1);
			Assert.Equal(WaterQuality.Low, Play.Get<WaterBase>("Water").waterQuality);
			Assert.False(Play.Get<PlanarReflection>("Water").enabled);
			Assert.True(Play.Find("HighWater").activeSelf);
			GameManager.allowEffectAdvancedWater = false;
			Play.Frames(1);
			Assert.False(Play.Find("HighWater").activeSelf);
			// The flag is restored so that later steps and tests start with advanced water
			// allowed.
			GameManager.allowEffectAdvancedWater = true;

			Assert.True(Play.Get<Light>("Sun").enabled);
			GameManager.allowEffectAdvancedTextures = false;
			// The sun light needs 12 frames to react to the texture flag.
			Play.Frames(12);
			Assert.False(Play.Get<Light>("Sun").enabled);
			GameManager.allowEffectAdvancedTextures = true;
			Assert.Same(Play.Find("Sun").transform, Play.Get<SunShafts>("PlayerCamera").sunTransform);
			// Untagging the camera means Camera.main finds nothing when LaterSun's component
			// starts; the test expects no exception from that.
			Play.Find("PlayerCamera").tag = "Untagged";
			GameObject laterSun = new GameObject("LaterSun");
			laterSun.AddComponent<SunShaftGetMainCamera>();
			Debug.TakeLines();
			Play.Frames(2);
			Assert.DoesNotContain(Debug.TakeLines(), line => line.Contains("Exception"));
			Play.Find("PlayerCamera").tag = "MainCamera";
			Play.Frames(1);
			// Once the camera is tagged again, one frame is enough for the later sun to become the
			// shafts' target.
			Assert.Same(laterSun.transform, Play.Get<SunShafts>("PlayerCamera").sunTransform);

			Play.Run("send SunshineLoader LoadPrefab");
			Assert.True(Sunshine.Instance.enabled);
			// Fog quality switches Sunshine off at 0 and back on at 2 without any frame passing.
			QualityManager.fogQualitySelectedID = 0;
			Assert.False(Sunshine.Instance.enabled);
			QualityManager.fogQualitySelectedID = 2;
			Assert.True(Sunshine.Instance.enabled);
			Play.Run("send SunshineLoader LoadPrefab");
			// After the second LoadPrefab, the loader is expected to hold no children.
			Assert.Equal(0, Play.Find("SunshineLoader").transform.childCount);
		}

		[Fact]
		public void LoadersWithNoPrefabDoNotThrow()
		{
			MapAlone();
			Play.Get<LoadSunshine>("SunshineLoader").prefabToLoad = null;
			Debug.TakeLines();
			Play.Run("send SunshineLoader LoadPrefab", "send SunshineLoader LoadPrefab");
			// Two loads with a null prefab are expected to log nothing that starts with Error.
			Assert.DoesNotContain(Debug.TakeLines(), line => line.StartsWith("Error"));

			Play.Scene(Scenes.StartScene);
			LoadVoiceChatPrefab.thisInstance.prefabToLoad = null;
			LoadVoiceChatPrefab.thisInstance.LoadVoicePrefab();
			// The voice-chat loader likewise leaves loadedPrefab null when it has no prefab.
			Assert.Null(LoadVoiceChatPrefab.thisInstance.loadedPrefab);
		}

		[Fact]
		public void DayAndNightSetsCameraAmbientFogAndSky()
		{
			MapAlone();
			// These are the day-and-night values the map sets at load: ambient light, fog colour,
			// sky intensity and a solid-colour camera background.
			Assert.Equal(new Color(0.1f, 0.1f, 0.1f), RenderSettings.ambientLight);
			Assert.Equal(new Color(0.7f, 0.7f, 0.8f), RenderSettings.fogColor);
			Assert.Equal(1f, Play.Get<mset.Sky>("Sky").appliedIntensity);
			Assert.Equal(CameraClearFlags.SolidColor, Play.Get<Camera>("PlayerCamera").clearFlags);
			Assert.Equal(new Color(0.2f, 0.3f, 0.4f), Play.Get<Camera>("PlayerCamera").backgroundColor);

			// With the VehicleManager destroyed, a CameraBGColor added later is still expected to
			// colour Camera.main.
			Object.Destroy(Play.Find("VehicleManager"));
			Play.Frames(1);
			CameraBGColor noVehicles = Scenes.Obj("SecondColor", Vector3.zero).AddComponent<CameraBGColor>();
			noVehicles.bgColor = Color.magenta;
			Play.Frames(1);
			Assert.Equal(Color.magenta, Camera.main.backgroundColor);

			MapWithGameManager(false);
			QualityManager.shadowQualitySelectedID = 0;
			// With a GameManager present, shadow quality 0 is expected to raise the ambient light
			// to 0.3 grey.
			Assert.Equal(new Color(0.3f, 0.3f, 0.3f), RenderSettings.ambientLight);
		}

		[Fact]
		public void ThemeAndHouseColoursFillTheMeshes()
		{
			MapAlone();
			// Colour32 values are compared through ToString.
			Assert.Equal(new Color32(204, 178, 153, 255).ToString(), Play.Get<MeshFilter>("Fence").mesh.colors32[0].ToString());
			Assert.Equal(((Color32)Color.magenta).ToString(), Play.Get<MeshFilter>("Gate").mesh.colors32[3].ToString());
			Assert.Equal(((Color32)Color.cyan).ToString(), Play.Get<MeshFilter>("Post").mesh.colors32[0].ToString());
			Assert.Equal(new Color32(120, 40, 30, 255).ToString(), Play.Get<MeshFilter>("HouseRoof").mesh.colors32[0].ToString());
			// The shared mesh has no colours, so the colours were written into the per-object copy
			// that MeshFilter.mesh returns.
			Assert.Empty(Play.Get<MeshFilter>("HouseRoof").sharedMesh.colors32);

			HouseCustomizer house = Play.Get<HouseCustomizer>("House");
			house.RandomizeInsideWallsColor();
			// The randomised wall colour must be one of the entries in wallColors.
			Assert.Contains(house.wallColor.ToString(), house.wallColors.Select(c => c.ToString()));
		}

		[Fact]
		public void BuilderModeSwitchesInAGameInTheBuilderAndAlone()
		{
			// In a game, the editor check and the builder-only props are removed, game props stay,
			// the builder marker is hidden and the soft barrier keeps its collider.
			MapWithGameManager(false);
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "EditorCheck" || g.name == "BuilderOnlyProps");
			Assert.True(Play.Find("GameOnlyProps").activeSelf);
			Assert.False(Play.Get<Renderer>("BuilderMarker").enabled);
			Assert.NotNull(Play.Get<Collider>("SoftBarrier"));

			// On an editor server the temporary camera and its listener are active, game props are
			// removed and the soft barrier loses its collider.
			MapWithGameManager(true);
			Assert.True(Play.Find("TemporaryCamera").activeSelf);
			Assert.True(Play.Get<AudioListener>("TemporaryCamera").enabled);
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "GameOnlyProps");
			Assert.True(Play.Get<Renderer>("BuilderMarker").enabled);
			Assert.Null(Play.Get<Collider>("SoftBarrier"));

			// Played alone, the map behaves like the builder case and also keeps the builder-only
			// props.
			MapAlone();
			Assert.True(Play.Find("TemporaryCamera").activeSelf);
			Assert.True(Play.Find("BuilderOnlyProps").activeSelf);
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "GameOnlyProps");
			Assert.Null(Play.Get<Collider>("SoftBarrier"));
		}

		[Fact]
		public void DoorsOpenWithTheirKeysAndCloseThemselves()
		{
			MapAlone();
			Assert.False(Play.Find("x5|y0|z-5").activeSelf);
			Assert.Equal(Color.red, Play.Get<Renderer>("CardMesh").material.color);
			Assert.Equal(Color.red, Play.Get<Renderer>("CardReader").material.color);
			// KeyManager.GetKey maps a key name to its KeyController and returns null for an
			// unknown name.
			Assert.Same(Play.Get<KeyController>("x5|y0|z5"), KeyManager.GetKey("KeyCardRed").keyObject);
			Assert.Null(KeyManager.GetKey("nowhere"));

			// Without its key, the door wing stays closed after 10 frames.
			Play.Run("send x10|y0|z5 TriggerNear", "frames 10");
			Assert.Equal(0f, Play.Find("DoorWing").transform.localEulerAngles.x, 2);
			Play.Run("send x5|y0|z5 TriggerNear", "send x10|y0|z5 TriggerNear", "frames 10");
			// After the key is picked up, the wing turns to 270 degrees (that is, -90) and both
			// colliders are disabled so the player can pass.
			Assert.Equal(270f, Play.Find("DoorWing").transform.localEulerAngles.x, 2);
			Assert.False(Play.Get<Collider>("DoorWing").enabled);
			Assert.False(Play.Get<Collider>("DoorFrameBlocker").enabled);
			// Thirty frames later the door has closed again and its collider is back on.
			Play.Frames(30);
			Assert.Equal(0f, Play.Find("DoorWing").transform.localEulerAngles.x, 2);
			Assert.True(Play.Get<Collider>("DoorWing").enabled);

			Play.Run("send x10|y0|z-5 TriggerNear", "frames 30");
			Assert.Equal(0f, Play.Find("SlidingPanel").transform.localPosition.y, 2);
			Play.Run("send x-5|y0|z-5 TriggerNear", "send x10|y0|z-5 TriggerNear", "frames 29");
			// The sliding panel uses the key at x-5|y0|z-5: after 29 frames it is down at -3.7,
			// and 50 frames later it is back at 0.
			Assert.Equal(-3.7f, Play.Find("SlidingPanel").transform.localPosition.y, 2);
			Play.Frames(50);
			Assert.Equal(0f, Play.Find("SlidingPanel").transform.localPosition.y, 2);
		}

		[Fact]
		public void NpcAppearsWhenThePlayerComesWithin200()
		{
			MapWithGameManager(false);
			Play.Frames(30);
			// The player starts too far away, so no NPC is spawned.
			Assert.Equal(0, Play.Find("x200|y0|z200").transform.childCount);
			// At (100, 1, 100) the player is about 141 from the spawn point at (200, 0, 200),
			// within the 200 needed.
			Play.Run("player 100 1 100", "frames 15");
			// The spawned NPC sits under an object named with the "Spawned | " prefix plus the
			// point's name.
			Assert.Equal("NPCZombieBasic(Clone)", Play.Find("Spawned | x200|y0|z200").transform.GetChild(0).name);
		}

		[Fact]
		public void ManagersLookUpItemsBlocksResourcesAndStats()
		{
			MapWithGameManager(false);
			Assert.Equal("ItemAxe", ItemManager.GetItem("ItemAxe").name);
			Assert.Null(ItemManager.GetItem("ItemLaser"));

			Play.Run("send GridBlock SetGridBlockTypeByString Sand");
			// Setting the block type to Sand activates only the third of the block's items.
			Assert.Equal(new[] { false, false, true }, Play.Get<GridBlock>("GridBlock").items.Select(i => i.activeSelf));

			GameObject crate = LoadResource.Load<GameObject>("Props/Crate");
			// LoadResource returns the instantiated clone, which is then present in the scene.
			Assert.Equal("Crate(Clone)", crate.name);
			Assert.Contains(crate, Engine.AllObjects());

			GameObject client = GameManager.thisInstance.gameObject;
			client.SendMessage("SetVirtualBalance", 12.9f);
			client.SendMessage("SetUsername", "zed");
			client.SendMessage("SetLevel", 4);
			// A balance of 12.9 is expected to become 12, so the fraction is dropped, not rounded.
			Assert.Equal(12, GameManager.userVirtualBalance);
			Assert.Equal("zed", GameManager.username);
			Assert.Equal(4, GameManager.yourLevel);
		}
	}
}
