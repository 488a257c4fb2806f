// The host's scenes: what Unity's scene files would hold (objects, their components and inspector values), with blank placeholder art.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

namespace Example
{
	/// <summary>Stands in for the scene's WeaponManager object, which takes picked-up weapons.</summary>
	public class WeaponManagerPlaceholder : MonoBehaviour
	{
		/// <summary>
		/// Builds what the game's scenes and backend would hold. Setup resets the engine and the
		/// game's static fields, either seeds the simulated PlayerIO service or keeps it running,
		/// registers one builder for each scene name taken from the map profiles, and registers
		/// songs and a crate prefab under Resources paths. Each Build method creates GameObjects
		/// with Obj, Blank and With and fills component fields directly, as an inspector would, so
		/// the game scripts find their references once LoadLevel runs the builder. ResetGameState
		/// records the game assembly's mutable statics on its first call and restores copies of
		/// them on every call. Art is blank: four-vertex meshes with a renderer and a box collider.
		/// PickupWeapon here only writes a log line.
		/// </summary>
		void PickupWeapon(string weapon) { Debug.Log("WeaponManager picked up " + weapon); }
	}

	public static class Scenes
	{
		public const string StartScene = "Start";
		public const string GameMapScene = "MapTown";
		public const string BuilderScene = "Builder";
		/// <summary>
		/// Layer of the builder ground; the add collider's ray mask selects only this layer.
		/// </summary>
		public const int GroundLayer = 8;

		/// <summary>
		/// Returns a new array on each call. Both profiles name GameMapScene, so one builder serves
		/// Town and Farm, and Setup registers that scene name once for each profile.
		/// </summary>
		public static MapProfile[] GameMaps()
		{
			return new[]
			{
				new MapProfile { mapID = "1", mapName = "Town", mapVersionNumber = 100, sceneName = GameMapScene, songName = "Town" },
				new MapProfile { mapID = "2", mapName = "Farm", mapVersionNumber = 100, sceneName = GameMapScene, songName = "Farm" },
			};
		}

		public static MapProfile[] BuilderMaps()
		{
			// ID 18 and version 105 match the data of the BuildTown room that SeedService creates.
			return new[] { new MapProfile { mapID = "18", mapName = "Builder", mapVersionNumber = 105, sceneName = BuilderScene, songName = "Builder" } };
		}

		/// <summary>A fresh player with every scene registered under the names MapManager's profiles give; a fresh service with its seeded accounts and rooms, or the one running on with the old player's connections closed.</summary>
		public static void Setup(bool freshService = true)
		{
			// Every call resets the engine and the statics first, then registers all scenes, songs
			// and the crate again.
			Engine.Reset();
			ResetGameState();
			// Without a fresh service, accounts and rooms stay as they are and only the old
			// player's connections are dropped.
			if (freshService) SeedService();
			else PlayerIOService.DropClients();
			Engine.RegisterScene(StartScene, BuildStart);
			foreach (MapProfile map in GameMaps()) Engine.RegisterScene(map.sceneName, BuildGameMap);
			foreach (MapProfile map in BuilderMaps()) Engine.RegisterScene(map.sceneName, BuildBuilder);
			// Each profile's song becomes an AudioClip named after it, reachable at "Sounds/" plus
			// the song name.
			foreach (MapProfile map in GameMaps()) Resources.Register("Sounds/" + map.songName, new AudioClip { name = map.songName });
			foreach (MapProfile map in BuilderMaps()) Resources.Register("Sounds/" + map.songName, new AudioClip { name = map.songName });
			// As a prefab, the crate's position argument is unused.
			Resources.Register("Props/Crate", Blank("Crate", Vector3.zero, true));
		}

		static void SeedService()
		{
			PlayerIOService.Reset();
			PlayerIOService.DefineIndex(GameManager.mapsTable, "UIndex", "U");
			PlayerIOService.AddAccount("alice", "secret", "alice@example.com");
			// The rooms differ in ways the lobby code can tell apart: a map ID with no profile
			// (7), a version below its profile's (99 against 100), a LobbyMenu mode, a builder
			// room, and a voice room that has no map data.
			PlayerIOService.AddRoom("TownTDM", GameManager.gameRoomType, 3, RoomData("1", "Town", 100, GameManager.GameModeTypes.TDM, 8, "Town Fights", "simplebob"));
			PlayerIOService.AddRoom("FarmFull", GameManager.gameRoomType, 8, RoomData("2", "Farm", 100, GameManager.GameModeTypes.SurvivalMMO, 8, "Full Farm", "kongcarol"));
			PlayerIOService.AddRoom("NewMap", GameManager.gameRoomType, 1, RoomData("7", "Island", 100, GameManager.GameModeTypes.CTP, 8, "Island", "simpledave"));
			PlayerIOService.AddRoom("OldTown", GameManager.gameRoomType, 2, RoomData("1", "Town", 99, GameManager.GameModeTypes.COOPSurvivalMMO, 8, "Old Town", "simpleerin"));
			PlayerIOService.AddRoom("LobbyRace", GameManager.gameRoomType, 2, RoomData("1", "Town", 100, GameManager.GameModeTypes.LobbyMenu, 8, "Hidden Lobby", "simplefred"));
			PlayerIOService.AddRoom("BuildTown", GameManager.builderRoomType, 1, RoomData("18", "Builder", 105, GameManager.GameModeTypes.TDM, 4, "Build Here", "simplegina"));
			// The voice room carries only its size, name, creator and ping, with none of the map
			// or mode keys that RoomData adds.
			Dictionary<string, string> voiceData = new Dictionary<string, string> { { "MaxPlayers", "8" }, { "ServerName", "Chatters" }, { "ServerCreator", "simplehank" }, { "CurrentPing", "40" } };
			PlayerIOService.AddRoom("VoiceOne", GameManager.voiceRoomType, 2, voiceData);
		}

		/// <summary>
		/// Filled on the first ResetGameState call in the process and only read afterwards; it maps
		/// each field to the value kept for it.
		/// </summary>
		static Dictionary<System.Reflection.FieldInfo, object> firstStatics;

		/// <summary>The game's statics as a new process starts with them: the values they had at the first start.</summary>
		static void ResetGameState()
		{
			// The first call records every static field, public or private, that is neither const
			// nor readonly, on each type in GameManager's assembly. Open generic types are skipped
			// because their statics cannot be read without type arguments.
			if (firstStatics == null)
			{
				firstStatics = new Dictionary<System.Reflection.FieldInfo, object>();
				foreach (Type type in typeof(GameManager).Assembly.GetTypes())
					if (!type.ContainsGenericParameters)
						foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
							if (!field.IsLiteral && !field.IsInitOnly) firstStatics[field] = Copy(field.GetValue(null));
			}
			// Each restore hands out a new copy, so changes made during a run never reach the kept
			// value that the next restart uses.
			foreach (KeyValuePair<System.Reflection.FieldInfo, object> entry in firstStatics) entry.Key.SetValue(null, Copy(entry.Value));
			// These two are set on every reset, after the restore.
			SystemInfo.deviceModel = "PC";
			UICamera.currentTouch = new UICamera.MouseOrTouch();
		}

		/// <summary>Arrays and collections are copied, so a run's changes don't reach the kept values.</summary>
		static object Copy(object value)
		{
			// Array.Clone is shallow: the new array holds the same element objects.
			if (value is Array) return ((Array)value).Clone();
			// This relies on the collection type having a constructor that takes the old
			// collection, as List<T> and Dictionary<TKey, TValue> do.
			if (value is System.Collections.ICollection) return Activator.CreateInstance(value.GetType(), value);
			// Delegates are kept and restored as null, so handlers attached before the first
			// snapshot are dropped on each reset.
			return value is Delegate ? null : value;
		}

		static Dictionary<string, string> RoomData(string mapID, string mapName, int version, GameManager.GameModeTypes mode, int maxPlayers, string serverName, string creator)
		{
			// GameMode is stored as the enum's integer. Ping and the newest-version keys are the
			// same for every room.
			return new Dictionary<string, string>
			{
				{ "MapID", mapID }, { "MapName", mapName }, { "MapVersionNumber", version.ToString() }, { "GameMode", ((int)mode).ToString() },
				{ "MaxPlayers", maxPlayers.ToString() }, { "ServerName", serverName }, { "ServerCreator", creator }, { "CurrentPing", "35" },
				{ "NewestVersion", "12" }, { "NewestVersionDisplay", "Newest Version: 1.2" },
			};
		}

		#region Helpers
		public static GameObject Obj(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			// Position is set after parenting, so the value given is the world position.
			go.transform.position = position;
			return go;
		}

		/// <summary>Blank placeholder art: a four-vertex mesh, its renderer and, if asked, a box collider.</summary>
		public static GameObject Blank(string name, Vector3 position, bool prefab = false, Transform parent = null)
		{
			// One build action serves both the prefab path and the scene-object path, so both
			// produce the same components.
			Action<GameObject> build = go =>
			{
				go.AddComponent<MeshRenderer>();
				// The four vertices are all zero vectors.
				go.AddComponent<MeshFilter>().sharedMesh.vertices = new Vector3[4];
				go.AddComponent<BoxCollider>();
			};
			// Prefabs are made by Engine.Prefab from the name alone; position and parent are not
			// used.
			if (prefab) return Engine.Prefab(name, build);
			GameObject obj = Obj(name, position, parent);
			build(obj);
			return obj;
		}

		/// <summary>
		/// Returns the added component, not the object; callers reach the object through its
		/// gameObject or transform.
		/// </summary>
		static T With<T>(string name, Vector3 position, Transform parent = null) where T : Component { return Obj(name, position, parent).AddComponent<T>(); }
		#endregion

		#region Start scene
		/// <summary>The start scene: the GameManager object with the menu and the managers, the menu camera, and the engine and NGUI examples.</summary>
		public static void BuildStart()
		{
			GameObject menuCamera = Obj("MenuCamera", new Vector3(0, 10, -10));
			menuCamera.tag = "MainCamera";
			// Sees every layer except layer 5, which the UI cameras render on their own.
			menuCamera.AddComponent<Camera>().cullingMask = ~(1 << 5);
			menuCamera.AddComponent<AudioListener>();

			// The managers, menu and display all sit on one object named GameManager;
			// menu.gameManager points at the GameManager on that same object.
			GameObject gm = Obj("GameManager", Vector3.zero);
			MapManager maps = gm.AddComponent<MapManager>();
			maps.mapProfiles = GameMaps();
			maps.mapProfilesEdit = BuilderMaps();
			gm.AddComponent<QualityManager>();
			GameManagerMenu menu = gm.AddComponent<GameManagerMenu>();
			menu.gameManager = gm.AddComponent<GameManager>();
			menu.assetBundleSceneLoader = gm.AddComponent<AssetBundleSceneLoader>();
			menu.checkOn = new Texture2D(16, 16) { name = "checkOn" };
			menu.checkOff = new Texture2D(16, 16) { name = "checkOff" };
			menu.greenBar = new Texture2D(1, 1);
			menu.whiteMarker = new Texture2D(1, 1);
			gm.AddComponent<GUIDisplay>();
			gm.AddComponent<AudioSource>();
			gm.AddComponent<GameSoundManager>().clips = new AudioClip[0];
			// The loader receives a VoiceChat prefab that holds only a recorder.
			gm.AddComponent<LoadVoiceChatPrefab>().prefabToLoad = Engine.Prefab("VoiceChat", go => go.AddComponent<VoiceChatRecorder>());
			gm.AddComponent<LoadResource>();
			BuildExamples();
		}

		/// <summary>The NGUI example scripts and the object utilities, as their example scenes hold them.</summary>
		static void BuildExamples()
		{
			Transform root = Obj("Examples", Vector3.zero).transform;

			GameObject colorWidget = Obj("ColorWidget", Vector3.zero, root);
			colorWidget.AddComponent<UIWidget>();
			SetColorOnSelection setColor = colorWidget.AddComponent<SetColorOnSelection>();
			// Setting the popup through the host's set command on ColorWidget fires onChange and
			// so calls SetSpriteBySelection.
			colorWidget.AddComponent<UIPopupList>().onChange.Add(setColor.SetSpriteBySelection);

			GameObject slider = Obj("ColorSlider", Vector3.zero, root);
			UIProgressBar bar = slider.AddComponent<UIProgressBar>();
			UISliderColors sliderColors = slider.AddComponent<UISliderColors>();
			sliderColors.sprite = With<UISprite>("SliderSprite", Vector3.zero, slider.transform);
			// The slider sprite starts half transparent, so a color change made by UISliderColors
			// is visible in show.
			sliderColors.sprite.color = new Color(1, 1, 1, 0.5f);

			GameObject tutorial = Obj("Tutorial5", Vector3.zero, root);
			Tutorial5 tutorial5 = tutorial.AddComponent<Tutorial5>();
			With<UITweener>("Tween1", Vector3.zero, tutorial.transform);
			With<UITweener>("Tween2", Vector3.zero, tutorial.transform);
			GameObject progress = Obj("TutorialProgress", Vector3.zero, root);
			// A change of this bar calls SetDurationToCurrentProgress; show on Tween1 or Tween2
			// prints the resulting duration.
			progress.AddComponent<UIProgressBar>().onChange.Add(tutorial5.SetDurationToCurrentProgress);

			With<PanWithMouse>("PanWindow", Vector3.zero, root);
			SpinWithMouse spin = With<SpinWithMouse>("SpinControl", Vector3.zero, root);
			spin.target = Obj("SpinTarget", Vector3.zero, root).transform;
			// The example UI camera and the yaw window both live on layer 5, the only layer this
			// camera renders.
			GameObject uiCamera = Obj("ExampleUICamera", new Vector3(0, 0, -10), root);
			uiCamera.layer = 5;
			uiCamera.AddComponent<Camera>().cullingMask = 1 << 5;
			GameObject yawWindow = Obj("YawWindow", new Vector3(3, 0, 0), root);
			yawWindow.layer = 5;
			yawWindow.AddComponent<WindowAutoYaw>();
			With<ShaderQuality>("ShaderQualityLabel", Vector3.zero, root);

			With<DestroyAfter>("Debris", Vector3.zero, root).destroyAfter = 2f;
			// The two parts are children, so DetachChildrenAndDestroy has something to detach.
			GameObject crate = Obj("CrateGroup", new Vector3(5, 0, 0), root);
			crate.AddComponent<DetachChildrenAndDestroy>();
			Obj("CratePart1", new Vector3(5, 1, 0), crate.transform);
			Obj("CratePart2", new Vector3(5, 2, 0), crate.transform);
			// Created outside the Examples root, at top level.
			With<DontDestroyThisObject>("Keeper", Vector3.zero);
			// Starts at height 5 with a Rigidbody, so it can fall and collide.
			GameObject falling = Blank("FallingBox", new Vector3(0, 5, 0));
			falling.AddComponent<Rigidbody>();
			falling.AddComponent<OnCollideRemoveRigidBody>();
			GameObject clouds = Blank("Clouds", new Vector3(0, 100, 0), false, root);
			clouds.AddComponent<CloudMover>().cloudSpeedX = 2f;
			// show on this object prints the static _textures list, not this field.
			With<CommonTextureDatabase>("TextureDatabase", Vector3.zero, root).textures = new[] { new Texture2D(1, 1) { name = "Grass" }, new Texture2D(1, 1) { name = "Stone" } };
			With<OptionsKeys>("OptionsKeys", Vector3.zero, root);
			BuilderCameraLayerCull cull = With<BuilderCameraLayerCull>("CullCamera", Vector3.zero, root);
			// The culling camera sits on the controller's own object and starts disabled.
			cull.camera = cull.gameObject.AddComponent<Camera>();
			cull.camera.enabled = false;
			GameObject tagged = Obj("TaggedItem", Vector3.zero, root);
			tagged.AddComponent<NameTagText>();
			// The name tag is a child holding a TextMesh, for NameTagText on its parent.
			Obj("NameTag", Vector3.zero, tagged.transform).AddComponent<TextMesh>();
			DrawRayColored ray = With<DrawRayColored>("RayMarker", new Vector3(1, 2, 3), root);
			// Its drawing shows up as "gizmo:" lines in the host's output.
			ray.rayColor = Color.green;
		}
		#endregion

		#region Game map scene
		/// <summary>The game map scene: the player and its camera, one of each in-world object, and the managers a map holds.</summary>
		public static void BuildGameMap()
		{
			GameObject player = Obj("Player", new Vector3(0, 1, 0));
			player.tag = "Player";
			// The player's AudioSource starts at half volume.
			player.AddComponent<AudioSource>().volume = 0.5f;
			// The camera is a child placed at height 2.5, so it moves with the player.
			GameObject playerCamera = Obj("PlayerCamera", new Vector3(0, 2.5f, 0), player.transform);
			playerCamera.tag = "MainCamera";
			playerCamera.AddComponent<Camera>();
			playerCamera.AddComponent<AudioListener>();
			playerCamera.AddComponent<SunShafts>();
			CameraQualityController cameraQuality = playerCamera.AddComponent<CameraQualityController>();
			cameraQuality.mobileBloomScript = playerCamera.AddComponent<MobileBloom>();
			cameraQuality.glareFxCheapMobileScript = playerCamera.AddComponent<glareFxCheapMobile>();
			GlobalPlayerHealth health = player.AddComponent<GlobalPlayerHealth>();
			health.painLittle = new AudioClip { name = "painLittle", length = 0.5f };
			health.painBig = new AudioClip { name = "painBig", length = 0.5f };
			health.die = new AudioClip { name = "die" };
			health.guiHealthOnCamera = Obj("HealthOverlay", Vector3.zero);
			// The health overlay is a separate top-level object whose GUITexture starts disabled.
			health.guiHealthOnCamera.AddComponent<GUITexture>().enabled = false;

			TriggerManager triggers = player.AddComponent<TriggerManager>();
			// The triggers given an empty method name name none on their LODTrigger.
			triggers.triggerVisibility = Trigger("TriggerVisibility", player.transform, "TriggerVisibility");
			triggers.triggerLOD = Trigger("TriggerLOD", player.transform, string.Empty);
			triggers.triggerOutsideDetailObjects = Trigger("TriggerOutsideDetail", player.transform, string.Empty);
			triggers.triggerInsideDetailObjects = Trigger("TriggerInsideDetail", player.transform, "TriggerInsideDetailObjects");
			triggers.triggerDoors = Trigger("TriggerDoors", player.transform, string.Empty);

			VehicleManager vehicles = With<VehicleManager>("VehicleManager", Vector3.zero);
			vehicles.fpsPlayer = player;
			vehicles.fpsCamera = playerCamera;

			With<HUDManager>("HUD", Vector3.zero).healthLabel = With<UILabel>("HealthLabel", Vector3.zero);
			Obj("GlobalMenuLocation", new Vector3(0, 50, -100));
			Obj("GlobalMenuLocationT2", new Vector3(0, 50, 100));
			Obj("SpawnT1", new Vector3(10, 0, -60)).tag = "LevelSpawnPoint";
			Obj("SpawnT2", new Vector3(10, 0, 60)).tag = "LevelSpawnPointT2";
			Obj("SpawnBuilder", new Vector3(0, 0, 0)).tag = "MEditSpawnPointM";

			BuildBuilding();
			BuildDoorsAndKeys();
			BuildPickupsAndNPCs();
			BuildScenery();
		}

		static SphereCollider Trigger(string name, Transform player, string method)
		{
			// Each trigger is a child of the player at its position, so the sphere travels with
			// the player.
			GameObject go = Obj(name, player.position, player);
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			// methodToCall is the name the LODTrigger uses on what it hits.
			go.AddComponent<LODTrigger>().methodToCall = method;
			return sphere;
		}

		static void BuildBuilding()
		{
			GameObject building = Blank("Building", new Vector3(50, 0, 0));
			// Full and box versions, visibility, inside-detail and inside objects are all children
			// of the building.
			LODController lod = building.AddComponent<LODController>();
			lod.lodBuildingFull = Blank("BuildingFull", building.transform.position, false, building.transform);
			lod.lodBuildingBox = Blank("BuildingBox", building.transform.position, false, building.transform);
			lod.visibilityObjects = new[] { Blank("BuildingSign", new Vector3(50, 5, 0), false, building.transform) };
			lod.visibilityGameObjects = new[] { Obj("BuildingLights", new Vector3(50, 5, 0), building.transform) };
			lod.insideDetailObjects = new[] { Blank("Furniture", new Vector3(50, 1, 0), false, building.transform) };
			lod.insideDetailColliders = new[] { Blank("InsideWalls", new Vector3(50, 1, 0), false, building.transform) };
			lod.insideGameObjects = new[] { Obj("InsideProps", new Vector3(50, 1, 0), building.transform) };

			ThemeColorManager theme = With<ThemeColorManager>("ThemeColors", Vector3.zero);
			// The VertexColoring objects below take their color from a theme type, from a generic
			// theme color, or from a color set directly.
			theme.typeColors = new[] { Color.white, new Color(0.8f, 0.7f, 0.6f), new Color(0.4f, 0.3f, 0.2f), Color.red, Color.gray, Color.green };
			theme.genericColors = new[] { Color.white, Color.blue, Color.yellow, Color.magenta };
			// Fence, gate and post each set exactly one of these color sources.
			VertexColoring fence = Blank("Fence", new Vector3(60, 0, 10)).AddComponent<VertexColoring>();
			fence.self = true;
			fence.selfThemeType = ThemeColorTypes.Walls;
			VertexColoring gate = Blank("Gate", new Vector3(62, 0, 10)).AddComponent<VertexColoring>();
			gate.self = true;
			gate.selfThemeGeneric = ThemeColorGenerics.Accent;
			VertexColoring post = Blank("Post", new Vector3(64, 0, 10)).AddComponent<VertexColoring>();
			post.self = true;
			post.selfColor = Color.cyan;
			GameObject house = Obj("House", new Vector3(70, 0, 0));
			HouseCustomizer customizer = house.AddComponent<HouseCustomizer>();
			customizer.walls = Blank("HouseWalls", house.transform.position, false, house.transform);
			customizer.roof = Blank("HouseRoof", house.transform.position, false, house.transform);
			customizer.grass = Blank("HouseGrass", house.transform.position, false, house.transform);
			// Wall, roof and grass colors given as Color32 bytes; there are no hard floors, and
			// two extra wall colors.
			customizer.wallColor = new Color32(200, 180, 160, 255);
			customizer.roofColor = new Color32(120, 40, 30, 255);
			customizer.grassColor = new Color32(40, 160, 40, 255);
			customizer.hardFloors = new GameObject[0];
			customizer.wallColors = new[] { new Color32(10, 20, 30, 255), new Color32(40, 50, 60, 255) };
		}

		static void BuildDoorsAndKeys()
		{
			ColorHolder red = With<ColorHolder>("RedCardColor", Vector3.zero);
			// This holder is shared by the red card and the standard door's card reader, which
			// keeps their colors the same.
			red.savedColor = Color.red;

			KeyControllerCard card = Obj("KeyCardRed", new Vector3(5, 0, 5)).AddComponent<KeyControllerCard>();
			card.keyCard = Blank("CardMesh", new Vector3(5, 0, 5), false, card.transform);
			card.keyCardColorObject = red;
			KeyController gold = Blank("KeyGold", new Vector3(5, 0, -5)).AddComponent<KeyController>();
			// Gold starts owned, silver does not.
			gold.isOwned = true;
			KeyController silver = Blank("KeySilver", new Vector3(-5, 0, -5)).AddComponent<KeyController>();
			KeyManager keys = With<KeyManager>("KeyManager", Vector3.zero);
			// KeyManager maps each key object to its identifier.
			keys.keys = new[]
			{
				new DoorKey { keyObject = card, keyIdentifier = KeyManager.KeyIdentifier.Red },
				new DoorKey { keyObject = gold, keyIdentifier = KeyManager.KeyIdentifier.Gold },
				new DoorKey { keyObject = silver, keyIdentifier = KeyManager.KeyIdentifier.Silver },
			};

			DoorControllerStandard standard = Obj("DoorStandard", new Vector3(10, 0, 5)).AddComponent<DoorControllerStandard>();
			standard.doorWing = Blank("DoorWing", new Vector3(10, 1, 5), false, standard.transform);
			standard.keyCardEntry = Blank("CardReader", new Vector3(11, 1, 5), false, standard.transform);
			standard.keyCardColorObject = red;
			// Only the red card opens the standard door; DoorFrameBlocker is listed as its linked
			// collider.
			standard.keysToOpen = new KeyController[] { card };
			standard.linkedColliders = new[] { Blank("DoorFrameBlocker", new Vector3(10, 1, 5), false, standard.transform) };

			DoorControllerSliding sliding = Obj("DoorSliding", new Vector3(10, 0, -5)).AddComponent<DoorControllerSliding>();
			sliding.objectToSlide = Blank("SlidingPanel", new Vector3(10, 0, -5), false, sliding.transform);
			// The key list holds a null entry between gold and silver, and every key must be owned
			// for this door to open.
			sliding.keysToOpen = new[] { gold, null, silver };
			sliding.allKeysMustBeOwned = true;
			sliding.linkedColliders = new GameObject[0];

			// The Red door is the standard one, and the All door is the sliding one.
			With<DoorManager>("DoorManager", Vector3.zero).doorArray = new[]
			{
				new Door { doorObject = standard, keyIdentifier = KeyManager.KeyIdentifier.Red },
				new Door { doorObject = sliding, keyIdentifier = KeyManager.KeyIdentifier.All },
			};
		}

		static GameObject ItemPrefab(string name)
		{
			return Engine.Prefab(name, go =>
			{
				go.AddComponent<NameTagText>();
				// The tag is created inside the build action, so it becomes a child of every
				// instance of the prefab.
				GameObject tag = new GameObject("NameTag");
				tag.transform.parent = go.transform;
				tag.AddComponent<TextMesh>();
				tag.AddComponent<MeshRenderer>();
				tag.AddComponent<ItemNameTag>();
			});
		}

		static void BuildPickupsAndNPCs()
		{
			// Five item prefabs, each with its own NameTag child.
			With<ItemManager>("ItemManager", Vector3.zero).items = new[] { ItemPrefab("ItemPainKillers"), ItemPrefab("ItemAntibiotics"), ItemPrefab("ItemMoney"), ItemPrefab("ItemWeaponUnknown"), ItemPrefab("ItemAxe") };
			// Two pickup points share the name PickupPoint, so the host's Find reaches only one of
			// them.
			Obj("PickupPoint", new Vector3(20, 0, 0)).AddComponent<PickupItemPoint>();
			Obj("PickupPoint", new Vector3(-20, 0, 0)).AddComponent<PickupItemPoint>();
			// An object named WeaponManager carrying the placeholder PickupWeapon receiver.
			Obj("WeaponManager", Vector3.zero).AddComponent<WeaponManagerPlaceholder>();

			VehicleEntrancePoint vehicle = Obj("HelicopterPad", new Vector3(30, 0, 30)).AddComponent<VehicleEntrancePoint>();
			// The vehicle renderer is the renderer of a blank helicopter placed under the pad.
			vehicle.vehicleMeshRenderer = Blank("Helicopter", new Vector3(30, 0, 30), false, vehicle.transform).GetComponent<Renderer>();

			// The NPC prefab has only a renderer; its spawn point is placed far out, at (200, 0,
			// 200).
			With<NPCManager>("NPCManager", Vector3.zero).npcs = new[] { Engine.Prefab("NPCZombieBasic", go => go.AddComponent<MeshRenderer>()) };
			Obj("NPCSpawn", new Vector3(200, 0, 200)).AddComponent<NPCSpawnPoint>();
		}

		static void BuildScenery()
		{
			GameObject soldier = Obj("DistantSoldier", new Vector3(0, 0, 40));
			QuickLODController quick = soldier.AddComponent<QuickLODController>();
			// Both LOD renderers and the weapon renderer are blanks under the soldier.
			quick.lod0 = Blank("SoldierLOD0", soldier.transform.position, false, soldier.transform).GetComponent<Renderer>();
			quick.lod1 = Blank("SoldierLOD1", soldier.transform.position, false, soldier.transform).GetComponent<Renderer>();
			quick.weaponLod0 = Blank("SoldierWeapon", soldier.transform.position, false, soldier.transform).GetComponent<Renderer>();
			Blank("FarTree", new Vector3(0, 0, 200)).AddComponent<RendererVisibilityController>();
			Blank("Bush", new Vector3(0, 0, 100)).AddComponent<HideMeshByDistance>();
			Blank("SignTag", new Vector3(0, 1, 8)).AddComponent<ItemNameTag>();

			GameObject water = Obj("Water", new Vector3(0, -1, 0));
			water.AddComponent<PlanarReflection>();
			water.AddComponent<WaterBase>();
			Obj("WaterSurface", new Vector3(0, -1, 0), water.transform).AddComponent<WaterQualityController2>();
			WaterAdvancedQualityController advancedWater = With<WaterAdvancedQualityController>("WaterSwitch", Vector3.zero);
			advancedWater.lowQualityWater = Obj("LowWater", Vector3.zero, advancedWater.transform);
			advancedWater.highQualityWater = Obj("HighWater", Vector3.zero, advancedWater.transform);
			// The low-quality water starts active and the high-quality water inactive.
			advancedWater.highQualityWater.SetActive(false);

			GameObject sun = Obj("Sun", new Vector3(0, 100, 0));
			sun.AddComponent<Light>();
			sun.AddComponent<LightQualityController>();
			// The sun carries a light, a quality controller and the component that links it to the
			// main camera's sun shafts.
			sun.AddComponent<SunShaftGetMainCamera>();
			With<SunshineEnabler>("SunshineSwitch", Vector3.zero);
			With<LoadSunshine>("SunshineLoader", Vector3.zero).prefabToLoad = Engine.Prefab("Sunshine", go => go.AddComponent<Sunshine>());

			GameObject sky = Obj("Sky", Vector3.zero);
			mset.SkyManager skyManager = sky.AddComponent<mset.SkyManager>();
			skyManager.GlobalSky = sky.AddComponent<mset.Sky>();
			// show on Sky prints appliedIntensity, the value that ends up applied, not this field.
			skyManager.GlobalSky.MasterIntensity = 0.3f;
			DayAndNight day = With<DayAndNight>("DayAndNight", Vector3.zero);
			day.bgStatic = new Color(0.5f, 0.6f, 0.9f);
			day.ambientStatic = new Color(0.3f, 0.3f, 0.3f);
			day.ambientStaticRTLights = new Color(0.1f, 0.1f, 0.1f);
			day.fogStatic = new Color(0.7f, 0.7f, 0.8f);
			// Static background, ambient and fog colors, with setCameraToColor turned on.
			day.setCameraToColor = true;
			With<CameraBGColor>("CameraColor", Vector3.zero).bgColor = new Color(0.2f, 0.3f, 0.4f);

			GameObject temporaryCamera = Obj("TemporaryCamera", new Vector3(0, 20, 0));
			temporaryCamera.AddComponent<AudioListener>().enabled = false;
			// The temporary camera starts inactive, with its listener disabled as well, and is
			// handed to CheckEditorMode.
			temporaryCamera.SetActive(false);
			With<CheckEditorMode>("EditorCheck", Vector3.zero).temporaryCamera = temporaryCamera;
			With<DestroyInBuilder>("GameOnlyProps", Vector3.zero);
			With<DestroyInNonBuilder>("BuilderOnlyProps", Vector3.zero);
			// The marker and the barrier each carry one component that acts depending on whether
			// the scene is the builder.
			Blank("BuilderMarker", new Vector3(0, 0, 20)).AddComponent<DisableMeshRendererInNonBuilder>();
			Blank("SoftBarrier", new Vector3(0, 0, 25)).AddComponent<RemoveColiderInBuilder>();

			GridBlock grid = With<GridBlock>("GridBlock", new Vector3(0, 0, -20));
			grid.items = new[] { Obj("Concrete", Vector3.zero, grid.transform), Obj("Grass", Vector3.zero, grid.transform), Obj("Sand", Vector3.zero, grid.transform) };
			// Only the first grid item, Concrete, starts active.
			grid.items[1].SetActive(false);
			grid.items[2].SetActive(false);
		}
		#endregion

		#region Builder scene
		/// <summary>The builder scene: cameras, gizmos, the add collider, the three windows and the Map window, the prefab categories and the ground.</summary>
		public static void BuildBuilder()
		{
			// The builder scene holds its own MapManager with the same profiles as the start
			// scene.
			MapManager maps = With<MapManager>("MapManager", Vector3.zero);
			maps.mapProfiles = GameMaps();
			maps.mapProfilesEdit = BuilderMaps();

			GameObject cameraRoot = Obj("BuilderCameraRoot", Vector3.zero);
			GameObject cameraChild = Obj("BuilderCamera", new Vector3(0, 50, -30), cameraRoot.transform);
			// The camera sits 50 up and 30 back and is pitched 60 degrees down;
			// BuilderCameraActions on the root refers to root, child and camera.
			cameraChild.transform.rotation = Quaternion.Euler(60, 0, 0);
			cameraChild.tag = "MainCamera";
			Camera builderCamera = cameraChild.AddComponent<Camera>();
			BuilderCameraActions cameraActions = cameraRoot.AddComponent<BuilderCameraActions>();
			cameraActions.builderCamera = builderCamera;
			cameraActions.builderCameraRoot = cameraRoot;
			cameraActions.builderCameraChild = cameraChild;

			GameObject uiCameraObject = Obj("UICamera", Vector3.zero);
			uiCameraObject.layer = 5;
			Camera uiCamera = uiCameraObject.AddComponent<Camera>();
			uiCamera.cullingMask = 1 << 5;
			uiCamera.orthographic = true;
			uiCamera.orthographicSize = 1f;
			uiCameraObject.AddComponent<UICamera>();
			// The UI camera renders only layer 5 and is orthographic; the static currentCamera is
			// assigned while the scene is built.
			UICamera.currentCamera = uiCamera;
			UIRoot uiRoot = With<UIRoot>("UIRoot", Vector3.zero);

			GameObject ground = Blank("Ground", new Vector3(0, -0.5f, 0));
			ground.layer = GroundLayer;
			// The box is centered at y -0.5 and is 1 high, so its top face lies at y 0.
			ground.GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
			GameObject addCollider = Obj("AddCollider", Vector3.zero, uiRoot.transform);
			addCollider.layer = 5;
			addCollider.AddComponent<BoxCollider>();
			ColliderAddObject adder = addCollider.AddComponent<ColliderAddObject>();
			adder.rayCamera = builderCamera;
			// 1 << 8 is 256; the add collider's rays from the builder camera hit only the ground's
			// layer.
			adder.rayLayerMask = 1 << GroundLayer;

			BuilderObjects objects = With<BuilderObjects>("BuilderObjects", Vector3.zero);
			// Each category is a child object named after its enum value; the prefab IDs are 1, 2,
			// 10, 20, 30, 40 and 41.
			Category(objects.transform, PrefabCategories.Architecture, Prefab(1, "House", PrefabCategories.Architecture), Prefab(2, "Wall", PrefabCategories.Architecture));
			Category(objects.transform, PrefabCategories.GameLogic, Prefab(10, "Spawn Point", PrefabCategories.GameLogic));
			Category(objects.transform, PrefabCategories.Storage, Prefab(20, "Crate", PrefabCategories.Storage));
			Category(objects.transform, PrefabCategories.Terrains, Prefab(30, "Hill", PrefabCategories.Terrains));
			Category(objects.transform, PrefabCategories.Decorations, Prefab(40, "Tree", PrefabCategories.Decorations), Prefab(41, "Lamp", PrefabCategories.Decorations));

			GameObject managers = Obj("Builder", Vector3.zero);
			BuilderManager builder = managers.AddComponent<BuilderManager>();
			managers.AddComponent<BuilderActions>();
			managers.AddComponent<CustomMapLoader>();
			builder.uiRoot = uiRoot;
			builder.builderCamera = builderCamera;
			builder.addCollider = addCollider;
			// The gizmo objects and the scroll view all sit under the UI root.
			builder.gizmoPlaceholder = Obj("GizmoPlaceholder", Vector3.zero, uiRoot.transform);
			builder.editGizmo = Obj("EditGizmo", Vector3.zero, uiRoot.transform);
			builder.copyGizmo = Obj("CopyGizmo", Vector3.zero, uiRoot.transform);
			builder.listGizmo = Obj("ListGizmo", Vector3.zero, uiRoot.transform);
			builder.advancedListGizmo = Obj("AdvancedListGizmo", Vector3.zero, uiRoot.transform);
			builder.uiScrollView = With<UIScrollView>("ScrollView", Vector3.zero, uiRoot.transform);

			// One Button prefab is shared by the add, list and map windows.
			GameObject button = ButtonPrefab();

			BuilderAddWin addWin = With<BuilderAddWin>("AddWindow", Vector3.zero, uiRoot.transform);
			// Each window's own object serves as the window it shows and hides.
			addWin.addWindow = addWin.gameObject;
			addWin.buttonPrefab = button;
			addWin.addTargetParent = Obj("AddButtons", Vector3.zero, addWin.transform);
			addWin.categoryUIPopupList = Popup("AddCategory", addWin.transform, addWin.SetSelectedCategory);

			BuilderListWin listWin = With<BuilderListWin>("ListWindow", Vector3.zero, uiRoot.transform);
			listWin.listWindow = listWin.gameObject;
			listWin.buttonPrefab = button;
			listWin.targetParent = Obj("ListButtons", Vector3.zero, listWin.transform);
			listWin.categoryUIPopupList = Popup("ListCategory", listWin.transform, listWin.SetSelectedCategory);

			BuilderEditWin editWin = With<BuilderEditWin>("EditWindow", Vector3.zero, uiRoot.transform);
			editWin.objectID = With<UILabel>("EditID", Vector3.zero, editWin.transform);
			// Each input calls its edit method on submit; "set EditX 5" in the host sets the text
			// and then submits, which calls EditObjectPosX.
			editWin.objectName = Input("EditName", editWin.transform, editWin.EditObjectName);
			editWin.objectXPos = Input("EditX", editWin.transform, editWin.EditObjectPosX);
			editWin.objectYPos = Input("EditY", editWin.transform, editWin.EditObjectPosY);
			editWin.objectZPos = Input("EditZ", editWin.transform, editWin.EditObjectPosZ);
			editWin.objectYRot = Input("EditRotY", editWin.transform, editWin.EditObjectRotY);
			editWin.objectFloorLevels = Input("EditFloors", editWin.transform, editWin.EditFloorLevels);

			MapWin mapWin = With<MapWin>("MapWindow", Vector3.zero, uiRoot.transform);
			// The map window has three sub-contents: main holds the labels, save-as the name
			// input, and load the buttons.
			mapWin.subContentMain = Obj("MapMain", Vector3.zero, mapWin.transform);
			mapWin.subContentSaveAs = Obj("MapSaveAs", Vector3.zero, mapWin.transform);
			mapWin.subContentLoad = Obj("MapLoad", Vector3.zero, mapWin.transform);
			mapWin.mapName = With<UILabel>("MapName", Vector3.zero, mapWin.subContentMain.transform);
			mapWin.mapID = With<UILabel>("MapID", Vector3.zero, mapWin.subContentMain.transform);
			mapWin.mapBuilderVersion = With<UILabel>("MapBuilderVersion", Vector3.zero, mapWin.subContentMain.transform);
			mapWin.saveAsMapName = Input("SaveAsName", mapWin.subContentSaveAs.transform, mapWin.EditMapName);
			mapWin.buttonPrefab = button;
			mapWin.targetParent = Obj("MapButtons", Vector3.zero, mapWin.subContentLoad.transform);

			GameObject spawnPlayer = Obj("BuilderPlayer", new Vector3(0, 1, 0));
			// Tagged TemporaryPlayer, the tag the host looks for when no Player is present.
			spawnPlayer.tag = "TemporaryPlayer";
		}

		static MapObjectPrefab Prefab(int id, string displayName, PrefabCategories category)
		{
			// The prefab name drops spaces, so "Spawn Point" becomes "SpawnPoint", while fileName
			// keeps the display name with its space.
			GameObject prefab = Engine.Prefab(displayName.Replace(" ", string.Empty), go =>
			{
				go.AddComponent<MeshRenderer>();
				BoxCollider box = go.AddComponent<BoxCollider>();
				box.size = new Vector3(4, 3, 4);
				// The 4 by 3 by 4 box serves as the object's boundary collider.
				go.AddComponent<MapObjectProperties>().boundaryCollider = box;
			});
			return new MapObjectPrefab { prefabTypeID = id, displayName = displayName, fileName = displayName, prefabObject = prefab, category = category };
		}

		static void Category(Transform parent, PrefabCategories category, params MapObjectPrefab[] prefabs)
		{
			// The category object is named by the enum's ToString, for example "Architecture".
			With<BuilderObjectsCategory>(category.ToString(), Vector3.zero, parent).mapObjectPrefabs = prefabs;
		}

		static GameObject ButtonPrefab()
		{
			return Engine.Prefab("Button", go =>
			{
				ButtonProperties properties = go.AddComponent<ButtonProperties>();
				GameObject label = new GameObject("Label");
				label.transform.parent = go.transform;
				properties.label = label.AddComponent<UILabel>();
				GameObject highlight = new GameObject("Highlight");
				highlight.transform.parent = go.transform;
				properties.highlight = highlight.AddComponent<UISprite>();
				// Each button's highlight sprite starts disabled.
				properties.highlight.enabled = false;
			});
		}

		static UIPopupList Popup(string name, Transform parent, Action onChange)
		{
			UIPopupList popup = With<UIPopupList>(name, Vector3.zero, parent);
			// Setting this popup's value, for example with the host's set command, calls the given
			// action.
			popup.onChange.Add(onChange);
			return popup;
		}

		static UIInput Input(string name, Transform parent, Action onSubmit)
		{
			UIInput input = With<UIInput>(name, Vector3.zero, parent);
			// The action runs when the host's set command submits this input.
			input.onSubmit.Add(onSubmit);
			return input;
		}
		#endregion
	}
}
