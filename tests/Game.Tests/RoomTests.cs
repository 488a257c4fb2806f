/*
 * Drives the start menu's server lists, game and builder joins, server creation and voice rooms,
 * checking GUI.Screen lines, GameManager statics and the menu instance. Each test first loads the
 * start scene and clicks GUEST. Tests then change PlayerIOService's room list and latency before
 * or between commands. Server messages are fed as "server" commands, and menu steps as "click",
 * "type", "toggle" and "slide" commands.
 */
using System.Linq;
using Example;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Server lists, joining a game or builder server, and voice rooms, from the start.</summary>
	public class RoomTests
	{
		/// <summary>
		/// xUnit builds a new instance per test, so every test starts from a freshly loaded start
		/// scene after GUEST.
		/// </summary>
		public RoomTests()
		{
			Play.Scene(Scenes.StartScene);
			Play.Run("click GUEST");
		}

		static GameManagerMenu Menu { get { return GameManagerMenu.thisInstance; } }

		[Fact]
		public void GameServerListMarksFullUnknownAndOldMapsAndFilters()
		{
			// The extra frame runs before the screen lines are read.
			Play.Run("click GAME SERVERS", "frames 1");
			Assert.True(Play.Shows("Newest Version: 1.2"));
			Assert.True(Play.Shows("5 Servers - 14 Players"));
			// Assert.Single needs exactly one line equal to [JOIN], so a second joinable server
			// fails the test.
			Assert.Single(GUI.Screen, line => line == "[JOIN]");
			Assert.Contains("Full", GUI.Screen);
			// Marker lines are a label followed by a colour's string form, so the colour is
			// checked along with the text.
			Assert.Contains("Update " + ColorsCustom.redBright, GUI.Screen);
			Assert.Contains("Old " + Color.gray, GUI.Screen);
			Assert.True(Play.Shows("Town Fights"));
			Assert.True(Play.Shows("carol"));
			Assert.False(Play.Shows("kongcarol"));
			Assert.False(Play.Shows("Hidden Lobby"));
			Assert.True(Play.Shows("Ping: 35"));
			Assert.True(Play.Shows("Town v0.99"));

			Play.Run("click FILTERS");
			// Turning toggle 1 hides Town Fights and drops the player total from 14 to 11, so the
			// filtered-out servers held 3 players.
			Assert.Equal(5, GUI.Screen.Count(line => line.StartsWith("toggle")));
			Assert.True(Play.Shows("Race " + ColorsCustom.redBright));
			Play.Run("toggle 1");
			Assert.False(Play.Shows("Town Fights"));
			Assert.True(Play.Shows("11 Players"));

			// The sixth room copies the first room's data and only shows up after REFRESH, which
			// raises the count from 5 to 6.
			PlayerIOService.AddRoom("Later", GameManager.gameRoomType, 1, PlayerIOService.rooms[0].RoomData);
			Play.Run("click REFRESH");
			Assert.Equal(6, Menu.roomInfoList.Count);
		}

		[Fact]
		public void JoinLoadsTheMapAndJoinsTheRoomWithModeAndEditorFlag()
		{
			Play.Run("click GAME SERVERS", "click JOIN");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.None, Menu.displayScreenType);
			Assert.Equal(Scenes.GameMapScene, Application.loadedLevelName);
			Connection connection = GameManager.thisInstance.currentConnection;
			Assert.Equal("TownTDM", connection.Room.Id);
			// JoinData values are strings: GameMode "1" goes with TDM, as asserted next, and
			// IsEditor is "False" for game servers.
			Assert.Equal("1", connection.JoinData["GameMode"]);
			Assert.Equal("False", connection.JoinData["IsEditor"]);
			Assert.Equal(GameManager.GameModeTypes.TDM, GameManager.currentGameMode);
			Assert.False(PlayerIOService.FindRoom(GameManager.lobbyRoomType).Connections[0].Connected);
			Assert.Equal("Joined TownTDM", Menu.loginTitleMessage);

			// Cat joins and then leaves, and ServerInfo names simplebob as creator with clan7.
			Play.Run("server PlayerJoined simplebob Bob 1", "server PlayerJoined simplecat Cat 2", "server PlayerLeft simplecat", "server ServerInfo simplebob clan7");
			Assert.Equal(1, GameManager.myTeamID);
			// The team ID follows the local player's own PlayerJoined message, which moves it from
			// 1 to 2.
			Play.Run("server PlayerJoined " + GameManager.yourPlayerID + " Me 2");
			Assert.Equal(2, GameManager.myTeamID);
			// With the local player removed, only Bob is left, since Cat's PlayerLeft already
			// removed Cat.
			GameManager.players.Remove(GameManager.yourPlayerID);
			Assert.Equal("Bob", GameManager.players.Single().Value.playerName);
			Assert.Equal(1, GameManager.players["simplebob"].teamID);
			Assert.Equal("simplebob", GameManager.thisInstance.gameServerCreator);
			Assert.Equal("clan7", GameManager.gameServerClanID);
		}

		[Fact]
		public void JoinLeavesTheLobbyAtOnceAndAFailedJoinGoesBackToIt()
		{
			// A latency of 0.3 keeps the join pending over several frames, so the state between
			// leaving the lobby and the reply can be checked.
			PlayerIOService.latency = 0.3f;
			Play.Run("click GAME SERVERS", "frames 3", "click JOIN");
			Connection lobby = PlayerIOService.FindRoom(GameManager.lobbyRoomType).Connections[0];
			// Retyping the target room as a voice room makes the pending join fail with the type
			// message asserted below.
			PlayerIOService.FindRoom("TownTDM").RoomType = GameManager.voiceRoomType;
			Play.Frames(1);
			Assert.False(lobby.Connected);
			Assert.Null(GameManager.thisInstance.currentConnection);
			// A request made while no connection is current must not reach the closed lobby
			// connection.
			GameManager.thisInstance.RequestHelicopter("x0|y0|z0");
			Assert.Empty(lobby.Sent);

			// After the delayed reply, the failed join reconnects to the lobby and shows the
			// Deploy screen with the error.
			Play.Frames(8);
			Assert.Equal(GameManager.lobbyRoomType, GameManager.thisInstance.currentConnection.Room.Id);
			Assert.True(GameManager.thisInstance.currentConnection.Connected);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Deploy, Menu.displayScreenType);
			Assert.Equal("Room TownTDM is not of type Game", Menu.loginTitleMessage);
		}

		[Fact]
		public void BuilderServerJoinsTheBuilderRoomAndCreateServerResetsSelections()
		{
			Play.Run("click MAP BUILDER SERVERS", "click JOIN");
			Assert.Equal(Scenes.BuilderScene, Application.loadedLevelName);
			Assert.Equal(GameManager.builderRoomType, GameManager.thisInstance.currentConnection.Room.RoomType);
			Assert.Equal("True", GameManager.thisInstance.currentConnection.JoinData["IsEditor"]);
			Assert.True(BuilderUtils.IsInBuilderModeOnline());
			// OpenMenu is sent to Builder to reach the menu from inside the builder, and the
			// latest audio play must come from Builder.
			Play.Run("send Builder OpenMenu", "click AUDIO");
			Assert.Equal("Builder", AudioSource.plays.Last().Split(' ')[0]);
			Assert.True(Play.Shows("slider 3"));

			Play.Run("send Builder OpenMenu", "click MAP BUILDER SERVERS");
			// A non-zero mode is set first, so the reset to 0 by CREATE SERVER can be seen.
			Menu.selectedGameModeListID = 3;
			Play.Run("click CREATE SERVER");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions, Menu.displayScreenType);
			// Builder server creation preselects map 18 and the builder scene and opens the
			// options screen, while game servers start at the map list.
			Assert.Equal("18", Menu.selectedMapID);
			Assert.Equal(Scenes.BuilderScene, Menu.selectedSceneName);
			Assert.Equal(0, Menu.selectedGameModeListID);
			Play.Run("click MENU", "click GAME SERVERS", "click CREATE SERVER");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps, Menu.displayScreenType);

			// After a game join and SetDeadControls, the menu must still list game servers and
			// offer maps.
			Play.Run("click MENU", "click GAME SERVERS", "click JOIN", "send GameManager SetDeadControls", "click GAME SERVERS");
			Assert.True(Play.Shows("Town Fights"));
			Play.Run("click CREATE SERVER");
			Assert.True(Play.Shows("[Farm]"));
		}

		[Fact]
		public void CreateGameServerWithChosenMapModeLimitAndName()
		{
			// Farm, Capture The Point and 16 players are picked, and the typed name is stored cut
			// to its first 14 characters.
			Play.Run("click GAME SERVERS", "click CREATE SERVER", "click Farm", "click Capture The Point", "click 16", "type serverNameInputField My Very Long Server Name", "click CREATE NOW", "frames 2");
			Assert.Equal(Scenes.GameMapScene, Application.loadedLevelName);
			Room room = GameManager.thisInstance.currentConnection.Room;
			Assert.Equal(GameManager.gameRoomType, room.RoomType);
			Assert.Equal("2", room.RoomData["MapID"]);
			Assert.Equal("Farm", room.RoomData["MapName"]);
			Assert.Equal("100", room.RoomData["MapVersionNumber"]);
			Assert.Equal("2", room.RoomData["GameMode"]);
			Assert.Equal("16", room.RoomData["MaxPlayers"]);
			Assert.Equal("My Very Long S", room.RoomData["ServerName"]);
			Assert.Equal(GameManager.GameModeTypes.CTP, GameManager.currentGameMode);

			// The rows around the server name are then checked by offset: player count above it,
			// mode below it, map and version four lines down.
			Play.Run("server PlayerDamage 500", "click GAME SERVERS");
			int name = GUI.Screen.IndexOf("My Very Long S " + ColorsCustom.greenBright);
			Assert.Equal("1 / 16 " + ColorsCustom.greenBright, GUI.Screen[name - 1]);
			Assert.Equal("Capture The Point " + ColorsCustom.greenBright, GUI.Screen[name + 1]);
			Assert.Equal("Farm v1", GUI.Screen[name + 4]);
		}

		[Fact]
		public void CreateBuilderServerWithNoNameIsListedByItsID()
		{
			// With no name typed, the builder server list shows the room ID instead, in cyan.
			Play.Run("click MAP BUILDER SERVERS", "click CREATE SERVER", "click CREATE NOW", "frames 2");
			Assert.Equal(Scenes.BuilderScene, Application.loadedLevelName);
			Assert.True(BuilderUtils.IsInBuilderModeOnline());
			Room room = GameManager.thisInstance.currentConnection.Room;
			Assert.Equal(GameManager.builderRoomType, room.RoomType);
			Assert.Equal("18", room.RoomData["MapID"]);
			Play.Run("send Builder OpenMenu", "click MAP BUILDER SERVERS");
			Assert.True(Play.Shows(room.Id + " " + ColorsCustom.cyanBright));
		}

		[Fact]
		public void VoiceRoomsListCreateJoinAndTalk()
		{
			// Before creation, the list reports one voice room with two chatters.
			Play.Run("click VOICE", "frames 1");
			Assert.True(Play.Shows("1 Voice Servers - 2 Chatters"));
			PlayerIOService.latency = 0.3f;
			// Latency is raised while the room is created, and no logged line may mention an
			// exception; the name is again cut to 14 characters.
			Play.Run("click CREATE SERVER", "type serverNameInputField AVeryLongVoiceServerName", "toggle 1", "click CREATE NOW", "frames 3");
			Assert.DoesNotContain(Debug.TakeLines(), line => line.Contains("Exception"));
			PlayerIOService.latency = 0;
			Connection voice = GameManager.thisInstance.voiceConnection;
			Assert.Equal("AVeryLongVoice", voice.Room.RoomData["ServerName"]);
			Assert.Equal("True", voice.Room.RoomData["BelongsToCreatorsClan"]);
			Assert.True(GameManager.joinedVoiceRoom);
			Assert.Equal(voice.Room.Id, GameManager.currentVoiceRoomID);
			Assert.NotNull(VoiceChatRecorder.Instance);

			// Cat is listed under Group 2 at 1 / 8, and Group 1 is listed before Group 2.
			Play.Run("server VoicePlayerJoined simplebob Bob 1", "server VoicePlayerJoined simplecat Cat 2", "server VoiceGroup 2", "server VoiceServerInfo simplebob");
			Assert.Equal("simplebob", GameManager.voiceServerCreator);
			int group2 = GUI.Screen.IndexOf("Group 2: 1 / 8 " + ColorsCustom.greenBright);
			Assert.Equal("Cat " + ColorsCustom.greenBright, GUI.Screen[group2 + 1]);
			Assert.True(GUI.Screen.IndexOf("Group 1: 1 / 8") < group2);
			Play.Run("server VoicePlayerLeft simplecat");
			Assert.Single(GameManager.voicePlayers);

			// A direct GUI.Click holds the button for one frame: the recorder sees it down, then
			// up on the next frame.
			GUI.Click("PUSH TO TALK");
			Play.Frames(1);
			Assert.True(VoiceChatRecorder.Instance.voiceButtonIsDown);
			Play.Frames(1);
			Assert.False(VoiceChatRecorder.Instance.voiceButtonIsDown);
			// With voice chat disallowed, the same click leaves the button up.
			GameManager.allowVoiceChat = false;
			Play.Run("click PUSH TO TALK");
			Assert.False(VoiceChatRecorder.Instance.voiceButtonIsDown);

			Play.Run("click SHOW BUTTONS");
			Assert.True(Play.Shows("[HIDE BUTTONS]"));
			// Slider 1 sets the voice volume, compared to three decimal places.
			Play.Run("slide 1 0.3");
			Assert.Equal(0.3f, GameManager.voiceVolume, 3);

			// Joining another voice room drops the previous connection and clears the pending room
			// name.
			Play.Run("click SERVER LIST", "click JOIN");
			Assert.Equal("VoiceOne", GameManager.thisInstance.voiceConnection.Room.Id);
			Assert.False(voice.Connected);
			Assert.Empty(GameManager.thisInstance.voiceRoomNameToJoin);

			Play.Run("click SERVER LIST");
			// VoiceOne is removed after the list is shown, so the delayed join reports Unknown
			// room instead of throwing.
			PlayerIOService.rooms.Remove(PlayerIOService.FindRoom("VoiceOne"));
			PlayerIOService.latency = 0.3f;
			Play.Run("click JOIN", "frames 3");
			Assert.True(Play.Shows("Unknown room VoiceOne"));
			Assert.DoesNotContain(Debug.TakeLines(), line => line.Contains("Exception"));
		}

		[Fact]
		public void FullVoiceRoomsAndNookModelsAreRefused()
		{
			// Capping VoiceOne at 2 players, the two chatters the list reports, makes it full.
			PlayerIOService.rooms.Single(r => r.Id == "VoiceOne").RoomData["MaxPlayers"] = "2";
			Play.Run("click VOICE");
			Assert.True(Play.Shows("Full Game"));
			Assert.False(Play.Shows("[JOIN]"));
			// A Nook Color device model brings up the disabled-voice message, and REFRESH is no
			// longer shown.
			SystemInfo.deviceModel = "BNRV200";
			Play.Frames(2);
			Assert.True(Play.Shows("Voice Chat is disabled for the Nook Color since there is no Microphone."));
			Assert.False(Play.Shows("[REFRESH]"));
		}
	}
}
