/*
 * Keeps one long-lived object that owns the multiplayer client, its lobby, game or builder
 * connection and a separate voice connection, plus static fields that the menu and in-world
 * components read and write. Start either logs in with saved details or shows the register screen.
 * StartLoginConnection leads to LoginSucceeded and then JoinLobby, and any failure goes to
 * LoginFailed, which may schedule RetryLogin. After the scene loader switches levels, SceneLoaded
 * trades the lobby connection for a game or builder room. Send and SendVoice carry outgoing
 * requests, while HandleMessage takes incoming messages from both connections and writes them into
 * the static dictionaries or forwards them to components found by name. Update pushes builder
 * edits, and SaveMap, LoadMap and RequestDeleteCurrentMap work on one database table keyed by map
 * ID.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The client: logs the player in, joins the lobby, game, builder and voice rooms, sends every
/// request to the game server as one message named after it, and hands the server's answers to
/// the game's own receivers. Kept across scene loads.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other components, such as the scene loader sending
	/// its callback message, reach this object only through this field, so it is null before Awake.
	/// </summary>
	public static GameManager thisInstance;

	#region //Build Target
	public enum BuildTargetTypes { Standalone, Production, WebPlayerKongregate, AndroidOther, AndroidAmazon, AndroidNook, AppleIOS }
	/// <summary>
	/// Static so it can be read without an instance; the instance property below returns this same
	/// value.
	/// </summary>
	public static BuildTargetTypes _currentBuildTarget = BuildTargetTypes.Standalone;
	public BuildTargetTypes currentBuildTarget { get { return _currentBuildTarget; } }
	/// <summary>
	/// Lets callers write CurrentBuildTarget.Production as a compile-time constant; it is the enum
	/// value Production, not the target currently in use.
	/// </summary>
	public static class CurrentBuildTarget { public const BuildTargetTypes Production = BuildTargetTypes.Production; }
	#endregion

	#region //Service
	/// <summary>
	/// Passed as the game ID to every register, connect and password-recovery call below.
	/// </summary>
	public const string gameID = "zombie-builder";
	public const string lobbyRoomType = "Lobby";
	public const string gameRoomType = "Game";
	public const string builderRoomType = "Builder";
	public const string voiceRoomType = "Voice";
	/// <summary>
	/// The database table used by SaveMap, LoadMap and RequestDeleteCurrentMap; each record's key
	/// is the map ID written as a decimal string.
	/// </summary>
	public const string mapsTable = "MapsB";

	/// <summary>
	/// Picks the branch in StartLoginConnection; SimpleLogin is the final else branch, so any value
	/// not handled earlier logs in with username and password.
	/// </summary>
	public enum pioCurrentRoomConnectionTypes { SimpleLogin, SimpleRegister, GuestLogin, SimplePasswordRecovery }

	/// <summary>
	/// Assigned only in LoginSucceeded; room listing, every room join and every database call
	/// dereference it, so they can only run after a login has succeeded.
	/// </summary>
	[System.NonSerialized]
	public Client pioCurrentLoginClient;
	/// <summary>
	/// Holds the lobby connection first and the game or builder room after SceneLoaded;
	/// SetCurrentConnection disconnects the old one before replacing it.
	/// </summary>
	[System.NonSerialized]
	public Connection currentConnection;
	/// <summary>
	/// Lives alongside currentConnection and is set only when VoiceLoaded joins a room, so game and
	/// voice traffic travel over separate connections.
	/// </summary>
	[System.NonSerialized]
	public Connection voiceConnection;
	#endregion

	#region //Game Modes
	/// <summary>
	/// The four arrays below run parallel to this enum and are indexed by its int value; each has
	/// seven entries for the seven modes, so adding a mode means extending all of them. For example
	/// Race is 6, giving "Race", displayed, not hidden and not available.
	/// </summary>
	public enum GameModeTypes { NONE, TDM, CTP, SurvivalMMO, COOPSurvivalMMO, LobbyMenu, Race }
	public static string[] GameModeStringTypes = { "None", "Team Deathmatch", "Capture The Point", "Survival MMO", "COOP Survival MMO", "Lobby", "Race" };
	public static bool[] gameModeDisplayTypes = { false, true, true, true, true, false, true };
	public static bool[] gameModeIsHiddenTypes = { true, false, false, false, false, true, false };
	public static bool[] gameModeAvailableTypes = { false, true, true, true, true, false, false };

	/// <summary>
	/// Sent as its integer in the join data when SceneLoaded enters a room.
	/// </summary>
	public static GameModeTypes currentGameMode = GameModeTypes.NONE;
	/// <summary>
	/// Start sets this to the ID of the map profile at array index 0.
	/// </summary>
	public static string mapNameToDownload = string.Empty;
	/// <summary>
	/// Chooses the builder room type over the game room type in SceneLoaded and is sent as
	/// "IsEditor", which bool.ToString writes as "True" or "False".
	/// </summary>
	public static bool isEditorServer;
	[System.NonSerialized]
	public string roomNameToJoin = string.Empty;
	[System.NonSerialized]
	public string voiceRoomNameToJoin = string.Empty;
	#endregion

	#region //Settings
	/// <summary>
	/// Static defaults; nothing in this class reads them or stores them to PlayerPrefs.
	/// </summary>
	public static bool allowMusic = true;
	public static float musicVolume = 0.5f;
	public static float soundVolume = 0.8f;
	public static float voiceVolume = 0.8f;
	public static bool allowVoiceChat = true;
	public static bool allowEffectFog = true;
	public static bool allowEffectShadows = true;
	public static bool allowEffectAdvancedTextures = true;
	public static bool allowEffectAdvancedWater = true;
	public static bool allowHealthIndicator = true;
	public static bool allowBloodEffects = true;
	public static bool invertLook;
	public static bool autoLeveling = true;
	public static int cachedGameQuality = 5;
	public static int playerSeeDistance = 300;
	#endregion

	#region //Player
	/// <summary>
	/// Set in LoginSucceeded; for a guest it is the generated "Guest" ID instead of a typed name.
	/// </summary>
	public static string username = string.Empty;
	/// <summary>
	/// Compared with the IDs in PlayerJoined and ExtendedPlayerProfile messages to pick out the
	/// local player, and saved as the map creator in SaveMap.
	/// </summary>
	public static string yourPlayerID = string.Empty;
	public static bool isLoggedInAsGuest;
	public static int yourXP;
	public static int yourLevel;
	public static int userVirtualBalance;
	public static int userPremiumBalance;
	/// <summary>
	/// Updated whenever a PlayerJoined message names the local player.
	/// </summary>
	public static int myTeamID = 1;
	public static bool allowedToSpawn = true;
	public static float lastSpawnTime;
	/// <summary>
	/// Client-side budgets: each vote or report method sends only while its counter is above zero
	/// and lowers it by one, so with 3 the fourth call does nothing. Game and voice votes share the
	/// kick and ban counters, and nothing here refills them.
	/// </summary>
	public static int kickVoteRequests = 3;
	public static int banVoteRequests = 3;
	public static int languageFlagRequests = 3;
	public static int hackingFlagRequests = 3;
	#endregion

	#region //Clans
	/// <summary>
	/// Indexed by rank number, so kickRankRequired 2 names "Moderator" and banIPRankRequired 4
	/// names "Admin".
	/// </summary>
	public static string[] PermissionRankTypes = { "Member", "Trusted", "Moderator", "Officer", "Admin", "Leader" };
	public static int kickRankRequired = 2;
	public static int banIPRankRequired = 4;
	public static string[] AlphabetArray = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
	/// <summary>
	/// The range sent by RequestClanListByAlphabet; the defaults cover start "A" to end "B".
	/// </summary>
	public static string clanSearchStart = "A";
	public static string clanSearchEnd = "B";
	/// <summary>
	/// Both dictionaries are keyed by a clan's position in the last ClanList message and are
	/// rebuilt on every one, so a key matches across the two.
	/// </summary>
	public static Dictionary<int, string> clanList = new Dictionary<int, string>();
	public static Dictionary<int, int> clanListTotalMembers = new Dictionary<int, int>();
	/// <summary>
	/// Rebuilt on every ClanMembers message and keyed by the first string of each pair; a repeated
	/// key keeps the later value.
	/// </summary>
	public static Dictionary<string, string> clanMembersListOnline = new Dictionary<string, string>();
	public static Dictionary<string, string> clanMembersListOffline = new Dictionary<string, string>();
	/// <summary>
	/// Keyed by position in the last ClanApplications message.
	/// </summary>
	public static Dictionary<int, string> clanApplicationsList = new Dictionary<int, string>();
	/// <summary>
	/// Reset to true by every Status message; nothing in this class sets it to false.
	/// </summary>
	public static bool allowClanCreationButton = true;
	/// <summary>
	/// The four yourClan fields are copied from the extended profile only when that profile is the
	/// local player's.
	/// </summary>
	public static string yourClanID = string.Empty;
	public static int yourClanRank;
	public static int yourClanGameServersRank;
	public static int yourClanVoiceServersRank;
	/// <summary>
	/// Filled by ClanInvite; AcceptInviteToClan sends yourInviteClanID, which stays empty until an
	/// invite has arrived.
	/// </summary>
	public static string yourInviteClanID = string.Empty;
	public static string yourInviteClanName = string.Empty;
	public static string clanProfileID = string.Empty;
	public static string clanProfileName = string.Empty;
	public static string clanProfileTag = string.Empty;
	public static string clanProfileDescription = string.Empty;
	public static string clanProfileWebSite = string.Empty;
	public static int clanProfileTotalMembers;
	#endregion

	#region //Players and Rooms
	/// <summary>
	/// Keyed by player ID, and a newer profile replaces the older one; showProfiles is set by
	/// ExtendedPlayerProfile and ClanProfile messages but never cleared here.
	/// </summary>
	public static Dictionary<string, PlayerProfile> extendedPlayerProfiles = new Dictionary<string, PlayerProfile>();
	public static bool showProfiles;
	/// <summary>
	/// players is cleared when a game or builder room is joined and voicePlayers when a voice room
	/// is joined; the join and leave messages then keep them up to date.
	/// </summary>
	public static Dictionary<string, PlayerProfile> players = new Dictionary<string, PlayerProfile>();
	public static Dictionary<string, PlayerProfile> voicePlayers = new Dictionary<string, PlayerProfile>();
	[System.NonSerialized]
	public string gameServerCreator = string.Empty;
	public static string gameServerClanID = string.Empty;
	public static string voiceServerCreator = string.Empty;
	public static int voiceServerMaxPerGroup = 8;
	/// <summary>
	/// Overwritten by each VoiceGroup message.
	/// </summary>
	public static int yourVoiceGroupID = 1;
	/// <summary>
	/// Set when a voice room is joined; nothing in this class clears them.
	/// </summary>
	public static string currentVoiceRoomID = string.Empty;
	public static bool joinedVoiceRoom;
	#endregion

	/// <summary>
	/// Cached in Start from the menu's singleton, so every path here that touches the menu depends
	/// on Start having run.
	/// </summary>
	private GameManagerMenu menu;

	#region //Init
	/// <summary>
	/// DontDestroyOnLoad keeps the client, connections and message handlers alive through the level
	/// switch the scene loader makes, and the loader then reaches this object again through
	/// thisInstance.
	/// </summary>
	void Awake () {
		thisInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy () {
		// The check keeps the destruction of some other instance from clearing the reference to
		// the one still in use.
		if(thisInstance == this){
			thisInstance = null;
		}
	}

	/// <summary>
	/// Logs in at once with saved details when auto-login was chosen, otherwise shows the login
	/// screen.
	/// </summary>
	void Start () {
		// Unity runs every Awake before any Start among the objects in a scene, so the menu's
		// singleton is in place by this point.
		menu = GameManagerMenu.thisInstance;
		mapNameToDownload = MapManager.GetMapProfileByArrayID(0, false).mapID;

		// Auto-login needs all three preferences; LoginSucceeded writes the password and the flag
		// together, and only when auto-login was chosen.
		if(PlayerPrefs.GetInt("autoLogin") == 1 && PlayerPrefs.HasKey("username") && PlayerPrefs.HasKey("password")){
			menu.autoLogin = true;
			// Counts from 1, and RetryLogin adds one for each further attempt.
			menu.loginAttempts = 1;
			menu.usernameInputField = PlayerPrefs.GetString("username");
			menu.passwordInputField = PlayerPrefs.GetString("password");
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.DetectingAutoLoginScreen;
			StartLoginConnection(pioCurrentRoomConnectionTypes.SimpleLogin);
		}else{
			// PlayerPrefs.GetString returns an empty string when nothing has been saved, so the
			// field is simply left blank.
			menu.usernameInputField = PlayerPrefs.GetString("username");
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.RegisterScreen;
		}
	}
	#endregion

	#region //Login
	/// <summary>
	/// Single entry point for all four connection types: recovery returns early, and every other
	/// path finishes in LoginSucceeded or LoginFailed.
	/// </summary>
	public void StartLoginConnection(pioCurrentRoomConnectionTypes passedConnectionType){

		if(passedConnectionType == pioCurrentRoomConnectionTypes.SimplePasswordRecovery){
			menu.processingMessage = "Processing Password Recovery";
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.ProcessingScreen;
			// Recovery uses only the username field, and both success and failure return to the
			// register screen with the outcome as the title.
			PlayerIO.QuickConnect.SimpleRecoverPassword(gameID, menu.usernameInputField, delegate() {
				menu.loginTitleMessage = "Password recovery sent to your email";
				menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.RegisterScreen;
			}, delegate(PlayerIOError error) {
				menu.loginTitleMessage = error.Message;
				menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.RegisterScreen;
			});
			return;
		}

		// the processing screen keeps the auto-login toggle only while it shows this message
		menu.processingMessage = "Processing Account Login";
		// Leaves the auto-login and retry screens showing, so a retry started by RetryLogin does
		// not swap them for the plain processing screen.
		if(menu.displayScreenType != GameManagerMenu.DisplayScreenTypes.DetectingAutoLoginScreen && menu.displayScreenType != GameManagerMenu.DisplayScreenTypes.FailedLoginRetryingScreen){
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.ProcessingScreen;
		}

		if(passedConnectionType == pioCurrentRoomConnectionTypes.SimpleRegister){
			PlayerIO.QuickConnect.SimpleRegister(gameID, menu.usernameInputField, menu.passwordInputField, null, delegate(Client client) {
				LoginSucceeded(client, menu.usernameInputField, false);
			}, LoginFailed);
		}else if(passedConnectionType == pioCurrentRoomConnectionTypes.GuestLogin){
			// Random.Range with int arguments excludes the upper bound, so the number runs from
			// 1000 to 99999, giving IDs such as "Guest4821".
			string guestID = "Guest" + UnityEngine.Random.Range(1000, 100000).ToString();
			PlayerIO.Connect(gameID, "public", guestID, null, null, delegate(Client client) {
				LoginSucceeded(client, guestID, true);
			}, LoginFailed);
		}else{
			PlayerIO.QuickConnect.SimpleConnect(gameID, menu.usernameInputField, menu.passwordInputField, delegate(Client client) {
				LoginSucceeded(client, menu.usernameInputField, false);
			}, LoginFailed);
		}
	}

	/// <summary>
	/// Stores the client and identity, saves login preferences only for registered users, and
	/// treats login as complete only once the lobby is joined.
	/// </summary>
	private void LoginSucceeded(Client passedClient, string passedUsername, bool passedIsGuest){

		pioCurrentLoginClient = passedClient;
		yourPlayerID = passedClient.ConnectUserId;
		username = passedUsername;
		isLoggedInAsGuest = passedIsGuest;
		menu.processingMessage = string.Empty;

		if(!passedIsGuest){
			if(menu.saveUserName){
				PlayerPrefs.SetString("username", passedUsername);
			}
			if(menu.autoLogin){
				PlayerPrefs.SetString("password", menu.passwordInputField);
				PlayerPrefs.SetInt("autoLogin", 1);
			}
			// Writes the preferences to disk immediately instead of waiting for the application to
			// quit.
			PlayerPrefs.Save();
		}

		// Any error in joining the lobby goes to LoginFailed, so it can start the same retry cycle
		// as a failed login.
		JoinLobby("Logged in as " + passedUsername);
	}

	/// <summary>
	/// The lobby is the current room while the player is in the menu; the message is shown once
	/// it is joined.
	/// </summary>
	private void JoinLobby(string passedTitleMessage){
		// The room ID is the room type itself, so every logged-in player asks for the same single
		// lobby room.
		pioCurrentLoginClient.Multiplayer.CreateJoinRoom(lobbyRoomType, lobbyRoomType, true, null, null, delegate(Connection connection) {
			SetCurrentConnection(connection);
			menu.loginTitleMessage = passedTitleMessage;
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
		}, LoginFailed);
	}

	/// <summary>
	/// An auto-login is tried again after 10 seconds; any other failure goes back to the login
	/// screen with the error.
	/// </summary>
	private void LoginFailed(PlayerIOError error){

		// The error text is shown whether or not a retry follows.
		menu.loginTitleMessage = error.Message;

		// Both the menu's auto-login flag and the saved preference must be set; a manual login
		// that fails goes straight back to the register screen.
		if(menu.autoLogin && PlayerPrefs.GetInt("autoLogin") == 1){
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.FailedLoginRetryingScreen;
			StartCoroutine(RetryLogin());
		}else{
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.RegisterScreen;
		}
	}

	/// <summary>
	/// Waits 10 seconds and then makes one more username-and-password login; if that also fails,
	/// LoginFailed schedules another retry.
	/// </summary>
	private IEnumerator RetryLogin(){
		yield return new WaitForSeconds(10f);
		menu.loginAttempts++;
		StartLoginConnection(pioCurrentRoomConnectionTypes.SimpleLogin);
	}
	#endregion

	#region //Connections
	/// <summary>
	/// Disconnects the previous connection before attaching HandleMessage to the new one, so only
	/// one game-side connection is in use at a time.
	/// </summary>
	private void SetCurrentConnection(Connection passedConnection){
		if(currentConnection != null){
			currentConnection.Disconnect();
		}
		currentConnection = passedConnection;
		currentConnection.OnMessage += HandleMessage;
	}

	/// <summary>
	/// Drops the request silently when there is no connection, as happens between the disconnect in
	/// SceneLoaded and the join callback. The arguments go into the message in order, and the
	/// server reads them by that position.
	/// </summary>
	private void Send(string passedType, params object[] passedArgs){
		if(currentConnection != null){
			currentConnection.Send(passedType, passedArgs);
		}
	}

	/// <summary>
	/// Works like Send but uses the voice connection, so a request made before any voice room is
	/// joined is dropped.
	/// </summary>
	private void SendVoice(string passedType, params object[] passedArgs){
		if(voiceConnection != null){
			voiceConnection.Send(passedType, passedArgs);
		}
	}
	#endregion

	#region //Room Lists
	public void ListRooms(){
		ListRoomsOfType(gameRoomType, false);
	}

	public void ListEditorRooms(){
		ListRoomsOfType(builderRoomType, false);
	}

	public void ListVoiceRooms(){
		ListRoomsOfType(voiceRoomType, true);
	}

	/// <summary>
	/// The whole room list is replaced on success; on failure only the title message changes and
	/// the previous list stays on show.
	/// </summary>
	private void ListRoomsOfType(string passedRoomType, bool passedIsVoice){
		pioCurrentLoginClient.Multiplayer.ListRooms(passedRoomType, null, 0, 0, delegate(RoomInfo[] rooms) {
			if(passedIsVoice){
				menu.voiceRoomInfoList = new List<RoomInfo>(rooms);
			}else{
				menu.roomInfoList = new List<RoomInfo>(rooms);
			}
		}, delegate(PlayerIOError error) {
			menu.loginTitleMessage = error.Message;
		});
	}
	#endregion

	#region //Joining Rooms
	/// <summary>
	/// Sent by the scene loader once the map's scene is up: leaves the lobby, so that no request
	/// of the new map goes there, and joins the chosen game or builder room, or creates one with
	/// the menu's room data when none is chosen. A join that fails goes back to the lobby.
	/// </summary>
	public void SceneLoaded(){

		// Leaves the lobby before the join starts, and nulls the field so Send drops requests
		// until the new connection is in place.
		if(currentConnection != null){
			currentConnection.Disconnect();
			currentConnection = null;
		}

		Dictionary<string, string> joinData = new Dictionary<string, string>();
		// For example SurvivalMMO is sent as "3".
		joinData["GameMode"] = ((int)currentGameMode).ToString();
		joinData["IsEditor"] = isEditorServer.ToString();

		// Room data is used only when creating a new room; joining a named room sends none.
		Dictionary<string, string> roomData = roomNameToJoin == string.Empty ? menu.roomDataToSend : null;
		pioCurrentLoginClient.Multiplayer.CreateJoinRoom(roomNameToJoin, isEditorServer ? builderRoomType : gameRoomType, true, roomData, joinData, delegate(Connection connection) {
			// Cleared before the new connection is attached, so no entries from the previous room
			// remain; PlayerJoined messages then refill the dictionary.
			players.Clear();
			SetCurrentConnection(connection);
			menu.loginTitleMessage = "Joined " + connection.Room.Id;
			menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.None;
		}, delegate(PlayerIOError error) {
			// A failed join sends the player back to the lobby, with the error shown as the title
			// once it is joined.
			JoinLobby(error.Message);
		});
	}

	/// <summary>
	/// Joins the voice room chosen, or creates one with the menu's room data when none is.
	/// </summary>
	public void VoiceLoaded(){

		// Copying and then clearing means a later call creates a new room unless a room name is
		// chosen again.
		string roomToJoin = voiceRoomNameToJoin;
		voiceRoomNameToJoin = string.Empty;
		// the voice menu opens at once and talks to the recorder the prefab holds
		if(LoadVoiceChatPrefab.thisInstance != null){
			LoadVoiceChatPrefab.thisInstance.LoadVoicePrefab();
		}

		// Shared by the join and create paths. It disconnects any previous voice room and attaches
		// the same HandleMessage, so voice and game messages pass through one switch.
		Callback<Connection> joined = delegate(Connection connection) {
			if(voiceConnection != null){
				voiceConnection.Disconnect();
			}
			voicePlayers.Clear();
			voiceConnection = connection;
			voiceConnection.OnMessage += HandleMessage;
			joinedVoiceRoom = true;
			currentVoiceRoomID = connection.Room.Id;
			menu.loginTitleMessage = "Joined " + currentVoiceRoomID;
		};
		// A failure changes only the title; voiceConnection and joinedVoiceRoom keep their earlier
		// values.
		Callback<PlayerIOError> failed = delegate(PlayerIOError error) {
			menu.loginTitleMessage = error.Message;
		};

		if(roomToJoin != string.Empty){
			pioCurrentLoginClient.Multiplayer.JoinRoom(roomToJoin, null, joined, failed);
		}else{
			pioCurrentLoginClient.Multiplayer.CreateJoinRoom(null, voiceRoomType, true, menu.voiceRoomDataToSend, null, joined, failed);
		}
	}
	#endregion

	#region //Clan Requests
	/// <summary>
	/// Each clan request is one message named after its method, with the arguments in order;
	/// HandleMessage takes any replies, such as ClanList and ClanProfile.
	/// </summary>
	public void RequestClanListByAlphabet(){ Send("RequestClanListByAlphabet", clanSearchStart, clanSearchEnd); }
	public void RequestClanListByLargest(){ Send("RequestClanListByLargest"); }
	public void RequestClanApplications(){ Send("RequestClanApplications"); }
	public void RequestClanMembersListOnline(string passedClanID){ Send("RequestClanMembersListOnline", passedClanID); }
	public void RequestClanMembersListComplete(string passedClanID){ Send("RequestClanMembersListComplete", passedClanID); }
	public void RequestClanProfile(string passedClanID){ Send("RequestClanProfile", passedClanID); }
	public void RequestClanProfileByName(string passedClanName){ Send("RequestClanProfileByName", passedClanName); }
	public void RequestExtendedPlayerProfile(string passedPlayerID){ Send("RequestExtendedPlayerProfile", passedPlayerID); }
	public void AcceptInviteToClan(){ Send("AcceptInviteToClan", yourInviteClanID); }
	public void AcceptClanApplication(string passedPlayerID){ Send("AcceptClanApplication", passedPlayerID); }
	public void DenyClanApplication(string passedPlayerID){ Send("DenyClanApplication", passedPlayerID); }
	public void CreateClan(string passedName, string passedTag, string passedDescription, string passedWebSite){ Send("CreateClan", passedName, passedTag, passedDescription, passedWebSite); }
	public void LeaveClan(){ Send("LeaveClan"); }
	public void InviteToClan(string passedPlayerID){ Send("InviteToClan", passedPlayerID); }
	public void KickFromClan(string passedPlayerID){ Send("KickFromClan", passedPlayerID); }
	public void ClanPromote(string passedPlayerID){ Send("ClanPromote", passedPlayerID); }
	public void ClanDemote(string passedPlayerID){ Send("ClanDemote", passedPlayerID); }
	public void ClanGameServersPromote(string passedPlayerID){ Send("ClanGameServersPromote", passedPlayerID); }
	public void ClanGameServersDemote(string passedPlayerID){ Send("ClanGameServersDemote", passedPlayerID); }
	public void ClanVoiceServersPromote(string passedPlayerID){ Send("ClanVoiceServersPromote", passedPlayerID); }
	public void ClanVoiceServersDemote(string passedPlayerID){ Send("ClanVoiceServersDemote", passedPlayerID); }
	#endregion

	#region //Moderation Requests
	/// <summary>
	/// Admin requests have no client-side limit and go to the game or voice connection according to
	/// their name.
	/// </summary>
	public void AdminServerKick(string passedPlayerID){ Send("AdminServerKick", passedPlayerID); }
	public void AdminServerIPBan(string passedPlayerID){ Send("AdminServerIPBan", passedPlayerID); }
	public void AdminVoiceServerKick(string passedPlayerID){ SendVoice("AdminVoiceServerKick", passedPlayerID); }
	public void AdminVoiceServerIPBan(string passedPlayerID){ SendVoice("AdminVoiceServerIPBan", passedPlayerID); }

	/// <summary>
	/// The counter is lowered before Send runs, so a call made while there is no connection still
	/// uses up one request.
	/// </summary>
	public void VoteServerKick(string passedPlayerID){
		if(kickVoteRequests > 0){ kickVoteRequests--; Send("VoteServerKick", passedPlayerID); }
	}
	public void VoteServerIPBan(string passedPlayerID){
		if(banVoteRequests > 0){ banVoteRequests--; Send("VoteServerIPBan", passedPlayerID); }
	}
	/// <summary>
	/// Draws on the same counter as VoteServerKick, so three kick votes in total are allowed across
	/// game and voice.
	/// </summary>
	public void VoteVoiceServerKick(string passedPlayerID){
		if(kickVoteRequests > 0){ kickVoteRequests--; SendVoice("VoteVoiceServerKick", passedPlayerID); }
	}
	public void VoteVoiceServerIPBan(string passedPlayerID){
		if(banVoteRequests > 0){ banVoteRequests--; SendVoice("VoteVoiceServerIPBan", passedPlayerID); }
	}
	public void ReportLanguage(string passedPlayerID){
		if(languageFlagRequests > 0){ languageFlagRequests--; Send("ReportLanguage", passedPlayerID); }
	}
	public void ReportHacking(string passedPlayerID){
		if(hackingFlagRequests > 0){ hackingFlagRequests--; Send("ReportHacking", passedPlayerID); }
	}
	#endregion

	#region //In-World Requests
	/// <summary>
	/// Nothing changes locally at this point; the world changes only when HandleMessage applies
	/// messages such as OpenDoor, KeyPickedUp, ItemType, ItemPickedUp or VehicleInUse.
	/// </summary>
	public void RequestOpenDoor(string passedDoorName){ Send("RequestOpenDoor", passedDoorName); }
	public void RequestPickUpKey(string passedKeyName){ Send("RequestPickUpKey", passedKeyName); }
	public void RequestItemType(string passedItemID){ Send("RequestItemType", passedItemID); }
	public void RequestItemPickup(string passedItemID){ Send("RequestItemPickup", passedItemID); }
	public void RequestHelicopter(string passedVehicleID){ Send("RequestHelicopter", passedVehicleID); }
	public void SwitchPlayerTeam(){ Send("SwitchPlayerTeam"); }
	public void IWasKilledByZombie(string passedKillerID){ Send("IWasKilledByZombie", passedKillerID); }

	/// <summary>
	/// The vehicle is set back to the soldier controller locally without waiting for any answer
	/// from the server.
	/// </summary>
	public void PlayerHasRespawned(){
		Send("PlayerHasRespawned");
		SetVehicleType(VehicleManager.VehicleTypes.SoldierController);
	}

	public void SetVehicleType(VehicleManager.VehicleTypes passedVehicleType){
		VehicleManager.thisInstance.SetVehicleType(passedVehicleType);
	}

	/// <summary>
	/// While dead the player deploys again from the menu.
	/// </summary>
	public void SetDeadControls(){
		menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
	}
	#endregion

	#region //Builder Requests
	/// <summary>
	/// No object is created here; local map objects appear only when AddMapObject messages arrive,
	/// and those carry the object ID assigned for the new object.
	/// </summary>
	public void RequestAddMapObjectDetailed(int passedPrefabTypeID, string passedName, bool passedIsLocked, int passedLevels, bool passedHasRoofAccess, float passedX, float passedY, float passedZ, float passedRotY){
		Send("RequestAddMapObjectDetailed", passedPrefabTypeID, passedName, passedIsLocked, passedLevels, passedHasRoofAccess, passedX, passedY, passedZ, passedRotY);
	}
	public void RequestRemoveMapObject(long passedObjectID){ Send("RequestRemoveMapObject", passedObjectID); }
	public void RequestSetMapObjectSubObjects(long passedObjectID, int passedLevels){ Send("RequestSetMapObjectSubObjects", passedObjectID, passedLevels); }

	/// <summary>
	/// Sends the edits BuilderEditWin marked on the map objects, then clears the marks.
	/// </summary>
	void Update () {
		// Runs each frame, but only in online builder mode and only while BuilderActions exists.
		if(BuilderUtils.IsInBuilderModeOnline() && BuilderActions.instance != null){
			foreach(MapObject mapObject in BuilderActions.instance.mapObjects.Values){
				// Each flag is cleared before its send, so one edit goes out once; if a drag sets
				// the flag every frame, that object sends at most one update per frame.
				if(mapObject.sendUpdateName){
					mapObject.sendUpdateName = false;
					Send("UpdateMapObjectName", mapObject.objectID, mapObject.objectName);
				}
				// The position and rotation flags stay set while the transform is missing and are
				// sent once it exists.
				if(mapObject.sendUpdatePosition && mapObject.moTransform != null){
					mapObject.sendUpdatePosition = false;
					Vector3 position = mapObject.moTransform.position;
					Send("UpdateMapObjectPosition", mapObject.objectID, position.x, position.y, position.z);
				}
				if(mapObject.sendUpdateRotation && mapObject.moTransform != null){
					mapObject.sendUpdateRotation = false;
					// eulerAngles gives all three axes in degrees, each from 0 to 360.
					Vector3 rotation = mapObject.moTransform.eulerAngles;
					Send("UpdateMapObjectRotation", mapObject.objectID, rotation.x, rotation.y, rotation.z);
				}
			}
		}
	}
	#endregion

	#region //Saving and Loading Maps
	/// <summary>
	/// Writes the map's record under its ID with the keys CustomMapLoader reads, and every map
	/// object.
	/// </summary>
	public void SaveMap(long passedMapID, string passedName, GameModeTypes passedGameMode, int passedBuilderVersion, bool passedIsPublic){

		// LoadOrCreate keeps an existing record, so any fields not set below survive a re-save.
		pioCurrentLoginClient.BigDB.LoadOrCreate(mapsTable, passedMapID.ToString(), delegate(DatabaseObject record) {

			DateTime now = DateTime.Now;
			// These keys must match the ones LoadMap reads back, for example the name under "N"
			// and the creator under "U".
			record.Set("I", passedMapID);
			record.Set("N", passedName);
			record.Set("U", yourPlayerID);
			record.Set("V", passedBuilderVersion);
			record.Set("M", (int)passedGameMode);
			// The creation date is written only on the first save, while "E" is rewritten on every
			// save.
			if(!record.Contains("D")){
				record.Set("D", now);
			}
			record.Set("E", now);
			record.Set("P", passedIsPublic);

			// The object list is built from scratch on each save and replaces the stored one; a
			// map with no objects stores an empty array.
			DatabaseArray objects = new DatabaseArray();
			foreach(MapObject mapObject in BuilderActions.instance.mapObjects.Values){
				DatabaseObject entry = new DatabaseObject();
				entry.Set("T", mapObject.prefabTypeID);
				entry.Set("N", mapObject.objectName);
				entry.Set("L", mapObject.isLocked);
				entry.Set("F", mapObject.floorLevels);
				entry.Set("R", mapObject.hasRoofAccess);
				entry.Set("X", mapObject.moTransform.position.x);
				entry.Set("Y", mapObject.moTransform.position.y);
				entry.Set("Z", mapObject.moTransform.position.z);
				// Only the Y angle is stored, so an object rotated (10, 90, 0) is saved with 90
				// and comes back from LoadMap with no X or Z tilt.
				entry.Set("A", mapObject.moTransform.eulerAngles.y);
				objects.Add(entry);
			}
			record.Set("O", objects);

			// The builder's profile is updated only after the save succeeds, and the creation date
			// is read back from the record, so an older date is kept.
			record.Save(delegate() {
				BuilderManager.instance.currentMapProfile.mapID = passedMapID;
				BuilderManager.instance.currentMapProfile.mapName = passedName;
				BuilderManager.instance.currentMapProfile.mapCreator = yourPlayerID;
				BuilderManager.instance.currentMapProfile.mapCreationDate = record.GetDateTime("D");
				BuilderManager.instance.currentMapProfile.mapUpdateDate = now;
				menu.loginTitleMessage = "Map Saved: " + passedName;
				if(MapWin.instance != null){
					MapWin.instance.UpdateMainDisplay();
				}
			}, SaveFailed);

		}, SaveFailed);
	}

	private void SaveFailed(PlayerIOError error){
		menu.loginTitleMessage = "Map Not Saved: " + error.Message;
	}

	/// <summary>
	/// Reads the map's record into the current map profile, then asks the server to replace the
	/// room's objects with the stored ones.
	/// </summary>
	public void LoadMap(long passedMapID){

		// A null record is treated as a new map: the profile is left untouched and currentMapIsNew
		// is set.
		pioCurrentLoginClient.BigDB.Load(mapsTable, passedMapID.ToString(), delegate(DatabaseObject record) {

			if(record == null){
				menu.loginTitleMessage = "Map " + passedMapID + " not found";
				BuilderManager.instance.currentMapIsNew = true;
				return;
			}

			CustomMapProfile profile = BuilderManager.instance.currentMapProfile;
			profile.mapID = record.GetLong("I");
			profile.mapName = record.GetString("N");
			profile.mapCreator = record.GetString("U");
			profile.mapBuilderVer = record.GetInt("V");
			profile.mapGameMode = (GameModeTypes)record.GetInt("M");
			profile.mapCreationDate = record.GetDateTime("D");
			profile.mapUpdateDate = record.GetDateTime("E");
			profile.mapIsPublic = record.GetBool("P");

			// Loops over a copy of the IDs, so the loop does not depend on the dictionary staying
			// unchanged while it runs.
			foreach(long objectID in new List<long>(BuilderActions.instance.mapObjects.Keys)){
				// Only removal requests are sent here; the local objects go when the
				// RemoveMapObject messages come back, and every removal is requested before any
				// add.
				RequestRemoveMapObject(objectID);
			}

			DatabaseArray objects = record.GetArray("O");
			for(int i = 0; i < objects.Count; i++){
				DatabaseObject entry = objects.GetObject(i);
				// The stored angle is passed as the Y rotation, and the order of arguments matches
				// RequestAddMapObjectDetailed.
				RequestAddMapObjectDetailed(entry.GetInt("T"), entry.GetString("N"), entry.GetBool("L"), entry.GetInt("F"), entry.GetBool("R"), entry.GetFloat("X"), entry.GetFloat("Y"), entry.GetFloat("Z"), entry.GetFloat("A"));
			}

			menu.loginTitleMessage = "Map Loaded: " + profile.mapName;
			if(MapWin.instance != null){
				MapWin.instance.UpdateMainDisplay();
			}

		}, delegate(PlayerIOError error) {
			menu.loginTitleMessage = error.Message;
		});
	}

	/// <summary>
	/// Deletes the current map's record, asks the server to remove its objects and clears the map.
	/// </summary>
	public void RequestDeleteCurrentMap(){

		// Deletes only the current map's key; the scene is cleared only after the deletion
		// succeeds, and a failure leaves everything in place.
		pioCurrentLoginClient.BigDB.DeleteKeys(mapsTable, new string[]{ BuilderManager.instance.currentMapProfile.mapID.ToString() }, delegate() {
			foreach(long objectID in new List<long>(BuilderActions.instance.mapObjects.Keys)){
				RequestRemoveMapObject(objectID);
			}
			// The map window's selection is reset to 0 only when it pointed at the map just
			// deleted.
			if(MapWin.instance != null && MapWin.instance.selectedMapID == BuilderManager.instance.currentMapProfile.mapID){
				MapWin.instance.selectedMapID = 0;
			}
			BuilderManager.instance.ClearMap();
			menu.loginTitleMessage = "Map Deleted";
		}, delegate(PlayerIOError error) {
			menu.loginTitleMessage = error.Message;
		});
	}
	#endregion

	#region //Server Messages
	/// <summary>
	/// Hands each message from the game or voice server to the game's receiver for it.
	/// </summary>
	private void HandleMessage(object sender, Message m){

		// One switch serves both the game and the voice connection. Each case reads arguments by
		// position in the order the server wrote them, and unknown types fall through to the log.
		switch(m.Type){

		// rooms
		case "PlayerJoined":
			// The message carries ID, name and team; a repeated join for the same ID replaces the
			// earlier profile.
			players[m.GetString(0)] = new PlayerProfile{ playerID = m.GetString(0), playerName = m.GetString(1), teamID = m.GetInt(2) };
			if(m.GetString(0) == yourPlayerID){
				myTeamID = m.GetInt(2);
			}
			break;
		case "PlayerLeft":
			players.Remove(m.GetString(0));
			break;
		case "ServerInfo":
			gameServerCreator = m.GetString(0);
			gameServerClanID = m.GetString(1);
			break;
		case "VoicePlayerJoined":
			voicePlayers[m.GetString(0)] = new PlayerProfile{ playerID = m.GetString(0), playerName = m.GetString(1), groupID = m.GetInt(2) };
			break;
		case "VoicePlayerLeft":
			voicePlayers.Remove(m.GetString(0));
			break;
		case "VoiceServerInfo":
			voiceServerCreator = m.GetString(0);
			break;
		case "VoiceGroup":
			yourVoiceGroupID = m.GetInt(0);
			break;

		// clans and profiles
		case "ClanList":
			clanList.Clear();
			clanListTotalMembers.Clear();
			// Entries come in name and count pairs, and i / 2 is the clan's position. For example,
			// a 5-entry message yields clans 0 and 1 from indexes 0 to 3, and the odd last entry
			// is skipped because 4 + 1 is not less than 5.
			for(uint i = 0; i + 1 < m.Count; i += 2){
				clanList[(int)(i / 2)] = m.GetString(i);
				clanListTotalMembers[(int)(i / 2)] = m.GetInt(i + 1);
			}
			break;
		case "ClanMembers":
			clanMembersListOnline.Clear();
			clanMembersListOffline.Clear();
			// Index 0 is the online count, and the pairs follow from index 1; pair number (i - 1)
			// / 2 decides the list. With a count of 2 and pairs at 1, 3 and 5, pairs 0 and 1 go
			// online and pair 2 goes offline.
			int onlineCount = m.GetInt(0);
			for(uint i = 1; i + 1 < m.Count; i += 2){
				if((i - 1) / 2 < onlineCount){
					clanMembersListOnline[m.GetString(i)] = m.GetString(i + 1);
				}else{
					clanMembersListOffline[m.GetString(i)] = m.GetString(i + 1);
				}
			}
			break;
		case "ClanApplications":
			clanApplicationsList.Clear();
			// Every entry is one applicant string, keyed by its position.
			for(uint i = 0; i < m.Count; i++){
				clanApplicationsList[(int)i] = m.GetString(i);
			}
			break;
		case "ExtendedPlayerProfile":
			SetExtendedPlayerProfile(m);
			break;
		case "ClanProfile":
			clanProfileID = m.GetString(0);
			clanProfileName = m.GetString(1);
			clanProfileTag = m.GetString(2);
			clanProfileDescription = m.GetString(3);
			clanProfileWebSite = m.GetString(4);
			clanProfileTotalMembers = m.GetInt(5);
			showProfiles = true;
			break;
		case "ClanInvite":
			yourInviteClanID = m.GetString(0);
			yourInviteClanName = m.GetString(1);
			break;
		case "Status":
			// Any status text becomes the title and turns the clan creation button back on.
			menu.loginTitleMessage = m.GetString(0);
			allowClanCreationButton = true;
			break;

		// in-world
		case "ItemType":
			// The first argument is the object's name in the scene; when no object has that name,
			// the message is logged and ignored.
			PickupItemPoint typedPoint = FindComponent<PickupItemPoint>(m.GetString(0));
			if(typedPoint != null){
				typedPoint.SetItemClass(m.GetString(1));
				typedPoint.SetItemType(m.GetString(2));
			}
			break;
		case "ItemPickedUp":
			PickupItemPoint pickedPoint = FindComponent<PickupItemPoint>(m.GetString(0));
			if(pickedPoint != null){
				pickedPoint.SetItemPickedUp(m.GetBoolean(1));
			}
			break;
		case "VehicleInUse":
			VehicleEntrancePoint vehicle = FindComponent<VehicleEntrancePoint>(m.GetString(0));
			if(vehicle != null){
				vehicle.SetVehicleInUse(m.GetBoolean(1));
			}
			break;
		case "OpenDoor":
			DoorController door = FindComponent<DoorController>(m.GetString(0));
			if(door != null){
				door.OpenDoor();
			}
			break;
		case "KeyPickedUp":
			KeyController key = FindComponent<KeyController>(m.GetString(0));
			if(key != null){
				key.CollectCard();
			}
			break;

		// builder
		case "AddMapObject":
			// Unlike the request, the reply begins with the long object ID and carries its string
			// before its int.
			BuilderActions.instance.AddMapObject(m.GetLong(0), m.GetString(1), m.GetInt(2), m.GetBoolean(3), m.GetInt(4), m.GetBoolean(5), m.GetFloat(6), m.GetFloat(7), m.GetFloat(8), m.GetFloat(9));
			break;
		case "RemoveMapObject":
			BuilderManager.instance.DeleteSpecificMapObject(m.GetLong(0));
			break;
		case "UpdateMapObjectName":
			BuilderActions.instance.UpdateMapObjectName(m.GetLong(0), m.GetString(1));
			break;
		case "UpdateMapObjectPosition":
			BuilderActions.instance.UpdateMapObjectPosition(m.GetLong(0), m.GetFloat(1), m.GetFloat(2), m.GetFloat(3));
			break;
		case "UpdateMapObjectRotation":
			BuilderActions.instance.UpdateMapObjectRotation(m.GetLong(0), m.GetFloat(1), m.GetFloat(2), m.GetFloat(3));
			break;
		case "UpdateMapObjectIsLocked":
			BuilderActions.instance.UpdateMapObjectIsLocked(m.GetLong(0), m.GetBoolean(1));
			break;
		case "SetMapObjectSubObjects":
			BuilderActions.instance.UpdateFloorLevels(m.GetLong(0), m.GetInt(1));
			break;

		// player
		case "SetHealth":
			// The health messages are forwarded by method name only when the player health
			// instance exists, and SpawnPlayer passes no value.
			SendToPlayerHealth("SetHealth", m.GetInt(0));
			break;
		case "PlayerDamage":
			SendToPlayerHealth("PlayerDamage", m.GetInt(0));
			break;
		case "SpawnPlayer":
			SendToPlayerHealth("SpawnPlayer", null);
			break;
		case "SetGameMode":
			SendToPlayerHealth("SetGameMode", m.GetInt(0));
			break;
		case "PlayerStats":
			// Each stat is sent to a method on this same GameObject, and the balances are read as
			// floats; with Unity's default option, SendMessage reports an error when no component
			// has that method.
			gameObject.SendMessage("SetUsername", m.GetString(0));
			gameObject.SendMessage("SetXP", m.GetInt(1));
			gameObject.SendMessage("SetLevel", m.GetInt(2));
			gameObject.SendMessage("SetVirtualBalance", m.GetFloat(3));
			gameObject.SendMessage("SetPremiumBalance", m.GetFloat(4));
			break;
		case "GridBlockType":
			if(GridBlock.thisInstance != null){
				GridBlock.thisInstance.SetGridBlockTypeByString(m.GetString(0));
			}
			break;

		default:
			// Unhandled message types are only logged and change nothing.
			Debug.Log("Unhandled server message " + m.Type);
			break;
		}
	}

	private void SetExtendedPlayerProfile(Message m){

		// The 20 fields are read by index, 0 to 19, in this fixed order; the result replaces any
		// stored profile with the same ID.
		PlayerProfile profile = new PlayerProfile();
		profile.playerID = m.GetString(0);
		profile.playerName = m.GetString(1);
		profile.level = m.GetInt(2);
		profile.XP = m.GetInt(3);
		profile.playerClanID = m.GetString(4);
		profile.playerClanName = m.GetString(5);
		profile.playerClanRank = m.GetInt(6);
		profile.playerClanGameServersRank = m.GetInt(7);
		profile.playerClanVoiceServersRank = m.GetInt(8);
		profile.kills = m.GetInt(9);
		profile.deaths = m.GetInt(10);
		profile.totalNPCKills = m.GetInt(11);
		profile.serverKicks = m.GetInt(12);
		profile.serverKickVotes = m.GetInt(13);
		profile.serverIPBans = m.GetInt(14);
		profile.serverIPBanVotes = m.GetInt(15);
		profile.languageFlags = m.GetInt(16);
		profile.hackingFlags = m.GetInt(17);
		profile.playerCurrentGameServer = m.GetString(18);
		profile.playerCurrentVoiceServer = m.GetString(19);

		extendedPlayerProfiles[profile.playerID] = profile;
		showProfiles = true;

		// The clan fields are copied only from the local player's own profile, so looking at
		// another player's profile leaves them unchanged.
		if(profile.playerID == yourPlayerID){
			yourClanID = profile.playerClanID;
			yourClanRank = profile.playerClanRank;
			yourClanGameServersRank = profile.playerClanGameServersRank;
			yourClanVoiceServersRank = profile.playerClanVoiceServersRank;
		}
	}

	/// <summary>
	/// The in-world objects are named after their IDs, so the server's ID finds them.
	/// </summary>
	private T FindComponent<T>(string passedName) where T : Component {
		// GameObject.Find returns only active objects, and the result is also null when the object
		// has no component of type T.
		GameObject found = GameObject.Find(passedName);
		if(found == null){
			Debug.Log("No object named " + passedName);
			return null;
		}
		return found.GetComponent<T>();
	}

	/// <summary>
	/// Health messages are dropped when no player health instance exists, for example before the
	/// player has spawned.
	/// </summary>
	private void SendToPlayerHealth(string passedMethod, object passedValue){
		if(GlobalPlayerHealth._instance != null){
			GlobalPlayerHealth._instance.SendMessage(passedMethod, passedValue);
		}
	}
	#endregion

	#region //Helpers
	/// <summary>
	/// True at every multiple of the divisor but the first index, e.g. 9 and 18 for 9.
	/// </summary>
	public static bool IsModulo(int passedNumber, int passedDivisor){
		// A divisor of 0 throws DivideByZeroException, and negative multiples count too: (-9, 9)
		// is true, while (0, 9) and (10, 9) are false.
		return passedNumber != 0 && passedNumber % passedDivisor == 0;
	}

	/// <summary>
	/// Correct for negatives as well: -3 % 2 is -1, so -3 gives false and -4 gives true.
	/// </summary>
	public static bool IsEven(int passedNumber){
		return passedNumber % 2 == 0;
	}
	#endregion
}
