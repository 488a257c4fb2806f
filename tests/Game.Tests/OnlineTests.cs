/*
 * Plays online through the PlayerIOClient connection. Each test logs in from the start scene,
 * joins the first game or map-builder room, drives in-world objects, reads the requests they send
 * from the connection's Sent list, and answers with server commands. Map saving and loading are
 * also checked directly against the BigDB maps table, where map records can be read by key or
 * written as if by another session. Because the helpers read GameManager's current connection,
 * they always refer to the room joined last.
 */
using System.Linq;
using Example;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Online play and building: the in-world requests, the server's answers, and saving and loading maps.</summary>
	public class OnlineTests
	{
		static Connection Room { get { return GameManager.thisInstance.currentConnection; } }
		/// <summary>
		/// Renders every message sent so far as a string, in sending order; tests often compare
		/// against the last entries.
		/// </summary>
		static string[] Sent() { return Room.Sent.Select(m => m.ToString()).ToArray(); }

		static DatabaseObject Record(string key)
		{
			DatabaseObject found = null;
			// Returns what the success callback stored before Load returned; if the error callback
			// runs instead, or nothing is found, it returns null.
			GameManager.thisInstance.pioCurrentLoginClient.BigDB.Load(GameManager.mapsTable, key, o => found = o, e => { });
			return found;
		}

		/// <summary>A map record another session saved, with the keys CustomMapLoader reads.</summary>
		static void StoredMap(long id, string name, string creator, int version)
		{
			// Fills the record with chained Set calls and ignores any error.
			GameManager.thisInstance.pioCurrentLoginClient.BigDB.LoadOrCreate(GameManager.mapsTable, id.ToString(), o => o.Set("I", id).Set("N", name).Set("U", creator).Set("V", version).Set("M", 1).Set("D", System.DateTime.Now).Set("E", System.DateTime.Now), e => { });
		}

		/// <summary>Logs in from the start and joins the first room of the list that the button opens.</summary>
		static void Join(string listButton, string login = "alice")
		{
			Play.Scene(Scenes.StartScene);
			// The value guest chooses the guest button; any other name logs in with the password
			// secret.
			if (login == "guest") Play.Run("click GUEST"); else Play.Login(login, "secret");
			Play.Run("click " + listButton, "click JOIN", "frames 1");
		}

		static void JoinGame() { Join("GAME SERVERS"); }
		static void JoinBuilder(string login = "alice") { Join("MAP BUILDER SERVERS", login); }

		[Fact]
		public void PickupsAskTheirTypeShowItAndAreTakenThenComeBack()
		{
			JoinGame();
			Play.Frames(50);
			// After 50 frames each pickup point has asked once for its type, and 50 frames later
			// nothing more has been sent.
			Assert.Equal(new[] { "RequestItemType x20|y0|z0", "RequestItemType x-20|y0|z0" }, Sent());
			Play.Frames(50);
			Assert.Equal(2, Sent().Length);

			Play.Run("server ItemType x20|y0|z0 Weapons Axe", "server ItemType x-20|y0|z0 Health Bandage");
			PickupItemPoint axe = Play.Get<PickupItemPoint>("x20|y0|z0");
			Assert.Equal("Axe", axe.itemGameObject.transform.Find("NameTag").GetComponent<TextMesh>().text);
			Assert.Equal("ItemAxe(Clone)", axe.itemGameObject.name);
			// A Health item's tag carries the suffix " (Coming Soon)".
			Assert.Equal("Bandage (Coming Soon)", Play.Get<PickupItemPoint>("x-20|y0|z0").itemGameObject.transform.Find("NameTag").GetComponent<TextMesh>().text);

			// Standing next to the axe for 45 frames sends a pickup request.
			Play.Run("player 19 1 0", "frames 45");
			Assert.Equal("RequestItemPickup x20|y0|z0", Sent().Last());
			Debug.TakeLines();
			Play.Run("server ItemPickedUp x20|y0|z0 true");
			// Unity overloads == for destroyed objects, so this check passes after Destroy where
			// Assert.Null would not.
			Assert.True(axe.itemGameObject == null);
			Assert.Contains("WeaponManager picked up Axe", Debug.TakeLines());
			Play.Run("player 8 1 0");
			Play.Frames(1100);
			// After 1100 frames away, three item requests have been sent in all; after 200 more,
			// the axe point asks for its type again.
			Assert.Equal(3, Sent().Count(m => m.StartsWith("RequestItem")));
			Play.Frames(200);
			Assert.Equal("RequestItemType x20|y0|z0", Sent().Last());
		}

		[Fact]
		public void PickupPointsRemoveThemselvesInLobbyAndRace()
		{
			Play.Scene(Scenes.StartScene);
			Play.Run("click GUEST");
			GameManager.currentGameMode = GameManager.GameModeTypes.Race;
			Application.LoadLevel(Scenes.GameMapScene);
			Play.Frames(40);
			// In Race mode every pickup point removes itself from the loaded map.
			Assert.DoesNotContain(Engine.AllObjects(), g => g.GetComponent<PickupItemPoint>() != null);
		}

		[Fact]
		public void VehiclesDoorsKeysTeamsAndSuicide()
		{
			JoinGame();
			// Leaving the helicopter's range and coming back sends the request a second time.
			Play.Run("player 25 1 30", "frames 2", "frames 2", "player 0 1 0", "frames 2", "player 25 1 30", "frames 2");
			Assert.Equal(2, Sent().Count(m => m == "RequestHelicopter x30|y0|z30"));
			Play.Run("server VehicleInUse x30|y0|z30 true");
			Assert.False(Play.Get<Renderer>("Helicopter").enabled);
			Play.Run("frames 15");
			Assert.False(Play.Get<Renderer>("Helicopter").enabled);
			Play.Run("server VehicleInUse x30|y0|z30 false", "player 0 1 600", "frames 15");
			// After the helicopter is marked free, it stays hidden while the player is far away at
			// z 600.
			Assert.False(Play.Get<Renderer>("Helicopter").enabled);

			Play.Run("send x5|y0|z5 TriggerNear", "send x10|y0|z5 TriggerNear");
			// Online, the key and the door only send requests; the visible change waits for the
			// server's KeyPickedUp and OpenDoor.
			Assert.Equal(new[] { "RequestPickUpKey x5|y0|z5", "RequestOpenDoor x10|y0|z5" }, Sent().Skip(Sent().Length - 2));
			Play.Run("server KeyPickedUp x-5|y0|z-5", "server OpenDoor x10|y0|z-5", "frames 35");
			Assert.False(Play.Find("x-5|y0|z-5").activeSelf);
			Assert.Equal(-3.7f, Play.Find("SlidingPanel").transform.localPosition.y, 2);

			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
			Play.Run("click SWITCH TEAM");
			Assert.Equal("SwitchPlayerTeam", Sent().Last());
			Play.Run("click SUICIDE");
			Assert.False(Play.Find("Player").activeSelf);
			// Suicide deactivates the player and clears the vehicle type.
			Assert.Equal(VehicleManager.VehicleTypes.None, VehicleManager.currentVehicleType);
			GameManager.currentGameMode = GameManager.GameModeTypes.SurvivalMMO;
			Play.Frames(2);
			// Team switching is not offered in SurvivalMMO.
			Assert.False(Play.Shows("[SWITCH TEAM]"));
		}

		[Fact]
		public void HealthDamageDeathSpawnAndOverlay()
		{
			JoinGame();
			Play.Run("server SetHealth 40");
			Assert.Equal("40", Play.Get<UILabel>("HealthLabel").text);
			Assert.Equal("painBig x2 on Player", AudioSource.plays.Last());
			// At health 40 the overlay is expected to show with an alpha of 0.6.
			Assert.Equal(0.6f, Play.Get<GUITexture>("HealthOverlay").color.a, 3);
			Assert.True(Play.Get<GUITexture>("HealthOverlay").enabled);
			Play.Run("frames 20", "server PlayerDamage 10");
			Assert.Equal("painLittle x2 on Player", AudioSource.plays.Last());
			// 40 - 10 - 35 = -5, so this hit kills the player, who reports the zombie killer, is
			// reset to (0, 50, -100) and is sent back to the deploy screen.
			Play.Run("frames 20", "server PlayerDamage 35");
			Assert.Equal("IWasKilledByZombie 999", Sent().Last());
			Assert.Equal(VehicleManager.VehicleTypes.None, VehicleManager.currentVehicleType);
			Assert.Equal(new Vector3(0, 50, -100), Play.Find("Player").transform.position);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Deploy, GameManagerMenu.thisInstance.displayScreenType);
			Assert.StartsWith("die at", AudioSource.plays.Last());
			Assert.False(GameManager.allowedToSpawn);

			Play.Run("server SpawnPlayer");
			Assert.Equal("PlayerHasRespawned", Sent().Last());
			Assert.True(Play.Find("Player").activeSelf);
			Assert.Equal(new Vector3(10, 3.75f, -60), Play.Find("Player").transform.position);
			// The respawned player is placed at the spawn point but counts as alive only after 10
			// frames, when the damage overlay is also gone.
			Assert.False(Play.Get<GlobalPlayerHealth>("Player").isAlive);
			Play.Frames(10);
			Assert.True(Play.Get<GlobalPlayerHealth>("Player").isAlive);
			Assert.False(Play.Get<GUITexture>("HealthOverlay").enabled);
			Play.Run("server SetGameMode 3", "server PlayerStats bob 1200 5 12.9 3");
			Assert.Equal(3, Play.Get<GlobalPlayerHealth>("Player").gameMode);
			Assert.Equal(1200, GameManager.yourXP);
			// From PlayerStats the test checks only the XP (1200) and the premium balance (3).
			Assert.Equal(3, GameManager.userPremiumBalance);
			Play.Run("server GridBlockType Grass");
			Assert.True(Play.Find("Grass").activeSelf);
		}

		[Fact]
		public void OnlineBuildingGoesThroughTheServer()
		{
			JoinBuilder();
			Play.Run("send Wall OnClick", "send AddCollider OnClick");
			// The add request goes to the server and nothing is added locally; the object only
			// appears when the server answers AddMapObject, which then also selects it.
			Assert.Equal("RequestAddMapObjectDetailed 2 Wall False 1 True 0 0 -1.1324863 0", Sent().Last());
			Assert.Empty(BuilderActions.instance.mapObjects);
			Play.Run("server AddMapObject 5 Wall5 2 False 1 True 3 0 4 0");
			Assert.Equal(5, BuilderManager.instance.selectedObjectID);

			Play.Run("send Builder SetBuilderModeEdit", "set EditName Tall Wall", "set EditX 7", "set EditRotY 90", "set EditFloors 3");
			// Each edit field sends its own update in field order; the floor count stays at one
			// sub-object until the server confirms three.
			Assert.Equal(new[] { "UpdateMapObjectName 5 Tall Wall", "UpdateMapObjectPosition 5 7 0 4", "UpdateMapObjectRotation 5 -0 90 0", "RequestSetMapObjectSubObjects 5 3" }, Sent().Skip(Sent().Length - 4));
			Assert.Single(BuilderActions.instance.mapObjects[5].subMapObjects);
			Play.Run("server SetMapObjectSubObjects 5 3", "server UpdateMapObjectName 5 Tall", "server UpdateMapObjectPosition 5 1 2 3", "server UpdateMapObjectRotation 5 0 45 0", "server UpdateMapObjectIsLocked 5 true");
			MapObject wall = BuilderActions.instance.mapObjects[5];
			Assert.Equal(3, wall.subMapObjects.Count);
			// Server updates are expected to write back into the edit fields, the object's
			// transform and its lock flag.
			Assert.Equal("Tall", Play.Get<UIInput>("EditName").value);
			Assert.Equal(new Vector3(1, 2, 3), wall.moTransform.position);
			Assert.Equal("45", Play.Get<UIInput>("EditRotY").value);
			Assert.True(wall.isLocked);
			Play.Run("send Builder RequestDeleteSelectedNetMapObject");
			Assert.Equal("RequestRemoveMapObject 5", Sent().Last());
			Play.Run("server RemoveMapObject 5");
			// The object is removed only on the server's RemoveMapObject, which also clears the
			// selection to 0.
			Assert.Empty(BuilderActions.instance.mapObjects);
			Assert.Equal(0, BuilderManager.instance.selectedObjectID);
		}

		[Fact]
		public void MapWindowSavesListsLoadsAndDeletesThisPlayersMaps()
		{
			JoinBuilder();
			Play.Run("server AddMapObject 5 Tall 2 False 3 True 7 0 4 90", "send Builder SetBuilderModeMap", "send Builder SaveMap");
			Assert.True(Play.Find("MapSaveAs").activeSelf);
			Play.Run("set SaveAsName Harbour", "send Builder RequestSaveMapAsNew");
			long mapID = BuilderManager.instance.currentMapProfile.mapID;
			DatabaseObject record = Record(mapID.ToString());
			Assert.Equal("simplealice", record.GetString("U"));
			// The saved record holds the creator ID, version 105 and the object's sub-object
			// count.
			Assert.Equal(105, record.GetInt("V"));
			Assert.Equal(3, record.GetArray("O").GetObject(0).GetInt("F"));
			Assert.Equal("Harbour", Play.Get<UILabel>("MapName").text);
			Assert.False(BuilderManager.instance.currentMapIsNew);

			Play.Run("server RemoveMapObject 5", "set SaveAsName Harbour2", "send Builder SaveMap");
			// Saving again writes to the same record: the object list is emptied and the name
			// becomes Harbour2.
			Assert.Equal(0, record.GetArray("O").Count);
			Assert.Equal("Harbour2", record.GetString("N"));

			StoredMap(7, "Bobs", "simplebob", 100);
			StoredMap(8, "Too New", "simplealice", 200);
			Play.Run("send Builder LoadMap");
			// Neither bob's map nor this player's map with version 200 is listed; only the saved
			// map appears.
			Assert.Equal(new[] { mapID }, CustomMapLoader.instance.customMapProfiles.Keys);
			Play.Run("send Harbour2 OnClick");

			Play.Run("set SaveAsName Copy", "send Builder RequestSaveMapAs");
			// Save-as on a loaded map renames the same record and does not create a new one.
			Assert.Equal("Copy", record.GetString("N"));
			Play.Run("send Builder RequestBuilderLoadMap");
			Assert.Empty(BuilderActions.instance.mapObjects);
			Assert.Equal("Copy", BuilderManager.instance.currentMapProfile.mapName);

			Play.Run("send Builder LoadMap", "send Builder RequestDeleteCurrentMap");
			// Deleting the current map removes its record, resets the label to New Map and clears
			// the window's selection.
			Assert.Null(Record(mapID.ToString()));
			Assert.Equal("New Map", Play.Get<UILabel>("MapName").text);
			Assert.Equal(0, MapWin.instance.selectedMapID);
			PlayerIOService.latency = 0.3f;
			// With 0.3 of latency, loading the deleted map fails with a not-found message, and
			// saving then opens Save As instead of writing a record under ID 0.
			Play.Run("send Copy OnClick", "send Builder RequestBuilderLoadMap", "frames 4", "send Builder SaveMap");
			Assert.Equal("Map " + mapID + " not found", GameManagerMenu.thisInstance.loginTitleMessage);
			Assert.True(Play.Find("MapSaveAs").activeSelf);
			Assert.Null(Record("0"));
		}

		[Fact]
		public void GuestsCannotSave()
		{
			JoinBuilder("guest");
			Play.Run("send Builder SetBuilderModeMap", "send Builder RequestSaveMapAsNew");
			// A guest's save writes no record and leaves the map ID at 0 and the map marked new.
			Assert.Null(Record(BuilderManager.instance.currentMapProfile.mapID.ToString()));
			Assert.Equal(0, BuilderManager.instance.currentMapProfile.mapID);
			Assert.True(BuilderManager.instance.currentMapIsNew);
		}
	}
}
