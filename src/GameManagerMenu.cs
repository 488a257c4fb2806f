/*
 * Draws the game's menu with Unity's immediate-mode GUI. On each GUI event, OnGUI reads
 * displayScreenType and opens one draggable window whose body is drawn by the matching screen
 * method. Buttons in those methods set displayScreenType, so the next pass draws another screen,
 * and many also ask GameManager to fetch or send data. Screens read their lists, ranks and flags
 * from statics on GameManager, and share one status line, loginTitleMessage, which buttons
 * overwrite before each request. Scratch fields such as globalButtonWidth_assigned, listCounter
 * and tempPlayerID are reused by every screen, so each use sets them first. Awake registers the
 * static instance and builds the voice group lists, and two helpers step QualityManager's selected
 * lighting and draw-distance indexes with wraparound.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerIOClient;

public partial class GameManagerMenu : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake. OnDestroy clears it only while it still points at this object, so destroying
	/// an older menu after a newer one has registered leaves the newer one in place.
	/// </summary>
	public static GameManagerMenu thisInstance;

	/// <summary>
	/// Each value selects the window body that OnGUI draws. ChatroomScreen has no case of its own
	/// there, so it falls to the default and shows only the top navigation, titled
	/// "ChatroomScreen".
	/// </summary>
	public enum DisplayScreenTypes
	{
		None,
		RegisterScreen,
		PasswordRecoveryScreen,
		ProcessingScreen,
		FailedLoginRetryingScreen,
		DetectingAutoLoginScreen,
		Deploy,
		ServerList,
		BuilderServerList,
		ServerCreatorMaps,
		BuilderServerCreatorOptions,
		LoadingMapProcessingScreen,
		GraphicsOptions,
		Controls,
		Audio,
		ChatroomScreen,
		ClanMenu,
		ClanMemberList,
		ClanList,
		ClanApplications,
		ClanCreator,
		ClanProfile,
		NetPlayerProfile,
		VoiceMenu,
		VoiceServerList,
		VoiceServerCreatorOptions
	}

	public enum DisplayProfileTypes { None, Join, Report, Clan }

	public GameManager gameManager;
	public AssetBundleSceneLoader assetBundleSceneLoader;

	/// <summary>
	/// NonSerialized keeps Unity from storing this field in the scene, so each run starts at None
	/// and no window shows until some code picks a screen.
	/// </summary>
	[System.NonSerialized]
	public DisplayScreenTypes displayScreenType = DisplayScreenTypes.None;
	[System.NonSerialized]
	public DisplayProfileTypes currentDisplayProfileType = DisplayProfileTypes.None;

	#region //Layout
	/// <summary>
	/// Every screen uses this one rect: 20 pixels in from the top-left corner, 500 wide and 560
	/// high. The 470-pixel full-width buttons fit inside it, and so do two 230 buttons with a
	/// 10-pixel gap.
	/// </summary>
	public Rect windowRect = new Rect(20, 20, 500, 560);
	public int globalButtonWidth_1 = 470;
	public int globalButtonWidth_2 = 230;
	public int globalButtonWidth_3 = 150;
	[System.NonSerialized]
	public int globalButtonWidth_assigned = 230;
	public int globalButtonHeight = 40;
	public int globalActionButtonHeight = 50;
	public float globalButtonSpacer = 5f;
	public int globalScrollableAreaHeight = 400;
	public float margin = 20f;
	public Texture2D checkOn;
	public Texture2D checkOff;
	public Texture2D greenBar;
	public Texture2D whiteMarker;
	public GUISkin createServerGuiSkin;
	#endregion

	#region //Login
	/// <summary>
	/// This is the shared status line. The login screens show it through TopStatusTitleMessage and
	/// the clan screens append it to their headers. Buttons write a "Processing ..." text here just
	/// before sending a request.
	/// </summary>
	[System.NonSerialized]
	public string loginTitleMessage = string.Empty;
	/// <summary>
	/// GlobalProcessingScreen shows this text, and its exact value decides whether the auto-login
	/// toggle appears.
	/// </summary>
	[System.NonSerialized]
	public string processingMessage = string.Empty;
	[System.NonSerialized]
	public string processingTypeMessage = string.Empty;
	/// <summary>
	/// The login and password recovery screens edit this same field, so a name typed on one screen
	/// carries over to the other.
	/// </summary>
	[System.NonSerialized]
	public string usernameInputField = string.Empty;
	[System.NonSerialized]
	public string passwordInputField = string.Empty;
	/// <summary>
	/// This is ticked on the processing screen. While it is true, that screen also forces
	/// saveUserName to true.
	/// </summary>
	[System.NonSerialized]
	public bool autoLogin;
	[System.NonSerialized]
	public bool saveUserName = true;
	/// <summary>
	/// Only shown here, in the failed-login message. Other code is expected to count the attempts.
	/// </summary>
	[System.NonSerialized]
	public int loginAttempts;
	#endregion

	#region //Options
	/// <summary>
	/// These statics are shared by every menu instance and can be read without a reference to one.
	/// </summary>
	public static float optionSensitivityMultiplier = 10f;
	public static float optionZoomSensitivityMultiplier = 10f;
	public static float guiScaleOffset;
	public static float guiYOffset;
	public static float guiXOffsetLeftSide;
	public static float guiXOffsetRightSide;
	public static float lastHPTime;
	[System.NonSerialized]
	public int optionScaleMultiplier;
	private Vector2 optionsListPosition;
	#endregion

	#region //Server Lists
	[System.NonSerialized]
	public List<RoomInfo> roomInfoList;
	[System.NonSerialized]
	public List<RoomInfo> voiceRoomInfoList;
	[System.NonSerialized]
	public Dictionary<string, string> voiceRoomDataToSend = new Dictionary<string, string>();
	[System.NonSerialized]
	public Dictionary<string, string> roomDataToSend = new Dictionary<string, string>();
	public int[] maxPlayersTypes = { 8, 12, 16, 24 };
	private Vector2 serverListPosition;
	private Vector2 voiceServerListPosition;
	private Vector2 voiceMenuListPosition;
	private bool showFilters;
	private int roomLength;
	private int playersLength;
	private int newestVersion;
	private string newestVersionDisplay = string.Empty;
	private bool viewingIsClanServer;
	[System.NonSerialized]
	public string selectedMapID = string.Empty;
	[System.NonSerialized]
	public string selectedSceneName = string.Empty;
	[System.NonSerialized]
	public int selectedMapProfileListID;
	[System.NonSerialized]
	public int selectedGameModeListID;
	[System.NonSerialized]
	public int selectedMaxPlayersListID;
	private string serverNameInputField = string.Empty;
	private string roomNameToSend = string.Empty;
	private bool belongsToCreatorsClan;
	#endregion

	#region //Voice
	/// <summary>
	/// These bound the voice group numbers. Awake sizes groupListArray from groupIDEnd.
	/// </summary>
	public int groupIDStart = 1;
	public int groupIDEnd = 8;
	/// <summary>
	/// One player list per voice group ID, built in Awake. It is null until Awake has run.
	/// </summary>
	private List<PlayerProfile>[] groupListArray;
	private bool showButtons;
	private string showButtonsLabel = "SHOW BUTTONS";
	private string pushToTalkLabel = "PUSH TO TALK";
	#endregion

	#region //Clans and Profiles
	[System.NonSerialized]
	public string netPlayerProfileID = string.Empty;
	/// <summary>
	/// Scratch display text rebuilt for each row of every list. Only labels use it, never requests.
	/// </summary>
	private string tempPlayerID = string.Empty;
	/// <summary>
	/// This is the row number for online and clan lists, and it is reset to 0 before each loop.
	/// listCounter2 does the same for the offline column.
	/// </summary>
	private int listCounter;
	private int listCounter2;
	/// <summary>
	/// ClanMenu and ClanMemberList set this to true on every draw.
	/// </summary>
	private bool viewingIsClanMemberList;
	private bool showingConfirmKick;
	private Vector2 clanMembersOnlineListPosition;
	private Vector2 clanMembersListPosition;
	private Vector2 clanListPosition;
	private Vector2 clanApplicationsListPosition;
	private Vector2 playerProfileListPosition;
	private string clanNameInputField = string.Empty;
	private string clanTagInputField = string.Empty;
	private string clanWebSiteInputField = string.Empty;
	private string clanDescriptionInputField = string.Empty;
	#endregion

	#region //Init
	/// <summary>
	/// Registers the singleton and allocates the voice group lists before any GUI pass can use
	/// them.
	/// </summary>
	void Awake()
	{
		thisInstance = this;
		// The array gets groupIDEnd + 1 slots, so a group ID can be used directly as an index.
		// With the default end of 8 there are 9 lists, numbered 0 to 8, and slot 0 is allocated as
		// well.
		groupListArray = new List<PlayerProfile>[groupIDEnd + 1];
		// Every slot gets its own empty list, so readers can loop over any group without a null
		// check.
		for (int i = 0; i < groupListArray.Length; i++)
		{
			groupListArray[i] = new List<PlayerProfile>();
		}
	}

	void OnDestroy()
	{
		if (thisInstance == this)
		{
			thisInstance = null;
		}
	}
	#endregion

	#region //Screens
	/// <summary>
	/// Shows the window of the current screen; None shows nothing.
	/// </summary>
	void OnGUI()
	{
		// Only one window is drawn per pass, so every case can use window ID 0. Choosing a screen
		// is just a matter of which callback and title go with windowRect.
		switch (displayScreenType)
		{
			case DisplayScreenTypes.None: break;
			case DisplayScreenTypes.RegisterScreen: GUI.Window(0, windowRect, RegisterScreen, "LOGIN"); break;
			case DisplayScreenTypes.PasswordRecoveryScreen: GUI.Window(0, windowRect, GlobalPasswordRecoveryScreen, "PASSWORD RECOVERY"); break;
			case DisplayScreenTypes.ProcessingScreen: GUI.Window(0, windowRect, GlobalProcessingScreen, "PROCESSING"); break;
			// Map loading reuses the processing body with a different title. Its auto-login toggle
			// still appears if processingMessage happens to hold the login text.
			case DisplayScreenTypes.LoadingMapProcessingScreen: GUI.Window(0, windowRect, GlobalProcessingScreen, "LOADING"); break;
			case DisplayScreenTypes.FailedLoginRetryingScreen: GUI.Window(0, windowRect, GlobalFailedLoginRetryingScreen, "LOGIN FAILED"); break;
			case DisplayScreenTypes.DetectingAutoLoginScreen: GUI.Window(0, windowRect, GlobalDetectingAutoLoginScreen, "AUTO LOGIN"); break;
			case DisplayScreenTypes.Deploy: GUI.Window(0, windowRect, MainMenu, "MENU"); break;
			case DisplayScreenTypes.ServerList: GUI.Window(0, windowRect, ServerList, "GAME SERVERS"); break;
			// Builder servers use the same ServerList callback as game servers. Here only the
			// title differs.
			case DisplayScreenTypes.BuilderServerList: GUI.Window(0, windowRect, ServerList, "MAP BUILDER SERVERS"); break;
			case DisplayScreenTypes.ServerCreatorMaps: GUI.Window(0, windowRect, ServerCreatorMaps, "CREATE GAME SERVER"); break;
			case DisplayScreenTypes.BuilderServerCreatorOptions: GUI.Window(0, windowRect, BuilderServerCreatorOptions, "CREATE MAP BUILDER SERVER"); break;
			case DisplayScreenTypes.GraphicsOptions: GUI.Window(0, windowRect, GraphicsOptions, "GRAPHICS"); break;
			case DisplayScreenTypes.Controls: GUI.Window(0, windowRect, Controls, "CONTROLS"); break;
			case DisplayScreenTypes.Audio: GUI.Window(0, windowRect, Audio, "AUDIO"); break;
			case DisplayScreenTypes.ClanMenu: GUI.Window(0, windowRect, ClanMenu, "CLAN"); break;
			case DisplayScreenTypes.ClanMemberList: GUI.Window(0, windowRect, ClanMemberList, "CLAN MEMBERS"); break;
			case DisplayScreenTypes.ClanList: GUI.Window(0, windowRect, ClanList, "CLANS"); break;
			case DisplayScreenTypes.ClanApplications: GUI.Window(0, windowRect, ClanApplications, "CLAN APPLICATIONS"); break;
			case DisplayScreenTypes.ClanCreator: GUI.Window(0, windowRect, ClanCreator, "CREATE CLAN"); break;
			case DisplayScreenTypes.ClanProfile: GUI.Window(0, windowRect, ClanProfile, "CLAN PROFILE"); break;
			case DisplayScreenTypes.NetPlayerProfile: GUI.Window(0, windowRect, NetPlayerProfile, "PLAYER PROFILE"); break;
			case DisplayScreenTypes.VoiceMenu: GUI.Window(0, windowRect, VoiceMenu, "VOICE"); break;
			case DisplayScreenTypes.VoiceServerList: GUI.Window(0, windowRect, VoiceServerList, "VOICE SERVERS"); break;
			case DisplayScreenTypes.VoiceServerCreatorOptions: GUI.Window(0, windowRect, VoiceServerCreatorOptions, "CREATE VOICE SERVER"); break;
			// The enum name itself becomes the title, so the player still sees which screen is
			// selected and can use the top navigation to leave it.
			default: GUI.Window(0, windowRect, NavigationOnlyScreen, displayScreenType.ToString()); break;
		}
	}

	/// <summary>
	/// Screens with no window of their own show the top navigation, so the player can leave them.
	/// </summary>
	void NavigationOnlyScreen(int id)
	{
		GobalTopButtonsNavigation();
		GUI.DragWindow();
	}

	/// <summary>
	/// The login form. Each of the three buttons starts a login connection of a different type, and
	/// the typed values stay in the public input fields.
	/// </summary>
	void RegisterScreen(int id)
	{
		TopStatusTitleMessage();
		GUILayout.Label("Username:");
		GUI.SetNextControlName("usernameInputField");
		usernameInputField = GUILayout.TextField(usernameInputField);
		GUILayout.Label("Password:");
		GUI.SetNextControlName("passwordInputField");
		// The '*' masks only what is drawn. passwordInputField still holds the plain text.
		passwordInputField = GUILayout.PasswordField(passwordInputField, '*');

		GUILayout.Space(15f);

		GUILayout.BeginHorizontal();
			// Three 150-pixel buttons plus GUILayout's default spacing fit within the 470-pixel
			// row used elsewhere.
			globalButtonWidth_assigned = globalButtonWidth_3;
			if ( GUILayout.Button( "LOGIN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
			{
				gameManager.StartLoginConnection( GameManager.pioCurrentRoomConnectionTypes.SimpleLogin );
			}
			if ( GUILayout.Button( "REGISTER", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
			{
				gameManager.StartLoginConnection( GameManager.pioCurrentRoomConnectionTypes.SimpleRegister );
			}
			if ( GUILayout.Button( "GUEST", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
			{
				gameManager.StartLoginConnection( GameManager.pioCurrentRoomConnectionTypes.GuestLogin );
			}
		GUILayout.EndHorizontal();

		// Switching screens leaves usernameInputField untouched, so the recovery screen opens with
		// the typed name already filled in.
		if ( GUILayout.Button( "FORGOT PASSWORD", GUILayout.Width(globalButtonWidth_1), GUILayout.Height(globalButtonHeight) ) )
		{
			displayScreenType = DisplayScreenTypes.PasswordRecoveryScreen;
		}

		GUI.DragWindow();
	}
	#endregion

	#region //Shared Parts
	/// <summary>
	/// Shared header row for the menu screens. It has four 110-pixel buttons, 440 pixels in all. A
	/// click only changes displayScreenType, so the rest of the current screen still draws on this
	/// pass and the new screen appears on the next one.
	/// </summary>
	void GobalTopButtonsNavigation()
	{
		GUILayout.BeginHorizontal();
			if ( GUILayout.Button( "MENU", GUILayout.Width(110), GUILayout.Height(globalButtonHeight) ) )
			{
				displayScreenType = DisplayScreenTypes.Deploy;
			}
			if ( GUILayout.Button( "CLAN", GUILayout.Width(110), GUILayout.Height(globalButtonHeight) ) )
			{
				// Both requests are sent before the switch, so ClanMenu can fill in when the
				// answers arrive. An empty yourClanID is passed on as it stands.
				GameManager.thisInstance.RequestClanMembersListOnline(GameManager.yourClanID);
				GameManager.thisInstance.RequestExtendedPlayerProfile(GameManager.yourPlayerID);
				displayScreenType = DisplayScreenTypes.ClanMenu;
			}
			if ( GUILayout.Button( "VOICE", GUILayout.Width(110), GUILayout.Height(globalButtonHeight) ) )
			{
				// A player already in a voice room goes straight to the voice menu. Otherwise the
				// room list is requested and the voice server list is shown.
				if (GameManager.joinedVoiceRoom)
				{
					displayScreenType = DisplayScreenTypes.VoiceMenu;
				}
				else
				{
					gameManager.ListVoiceRooms();
					displayScreenType = DisplayScreenTypes.VoiceServerList;
				}
			}
			if ( GUILayout.Button( "CLOSE", GUILayout.Width(110), GUILayout.Height(globalButtonHeight) ) )
			{
				// With None, OnGUI draws no window at all, so this menu has no button left to
				// reopen itself. Only other code setting displayScreenType can bring it back.
				displayScreenType = DisplayScreenTypes.None;
			}
		GUILayout.EndHorizontal();
	}

	void TopStatusTitleMessage()
	{
		GUILayout.Label(loginTitleMessage);
	}

	/// <summary>
	/// Draws one voice group as a boxed list of player names under a header. Count and max come
	/// from the caller and are not worked out from the list. For example, group 3 with count 2 and
	/// max 8 shows "Group 3: 2 / 8".
	/// </summary>
	void GroupVoiceList(List<PlayerProfile> passedPlayers, int passedCount, int passedMax, int passedGroupID, Color passedColor)
	{
		GUI.contentColor = passedColor;
		GUILayout.BeginVertical("box");
		GUILayout.Label("Group " + passedGroupID + ": " + passedCount + " / " + passedMax);
		foreach (PlayerProfile player in passedPlayers)
		{
			GUILayout.Label(player.playerName);
		}
		GUILayout.EndVertical();
		// This restores plain white rather than the colour that was set before the call, so the
		// tint cannot leak into the controls drawn after the box.
		GUI.contentColor = Color.white;
	}
	#endregion

	/// <summary>
	/// Password recovery form. It shares usernameInputField with the login screen and sends a
	/// SimplePasswordRecovery connection request.
	/// </summary>
	void GlobalPasswordRecoveryScreen(int id)
	{
		TopStatusTitleMessage();
		GUILayout.Label("Username:");
		// Naming the field lets focus code target it with GUI.FocusControl.
		GUI.SetNextControlName("usernameInputField");
		usernameInputField = GUILayout.TextField(usernameInputField);

		GUILayout.Space(15f);

		// LOGIN ACTIONS
		GUILayout.BeginHorizontal();
			// Two 230-pixel buttons with the 10-pixel space between them make up the full
			// 470-pixel row.
			globalButtonWidth_assigned = globalButtonWidth_2;
			if ( GUILayout.Button( "Back", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
			{
				displayScreenType = DisplayScreenTypes.RegisterScreen;
			}
	
			GUILayout.Space(10.0f);
			
			if ( GUILayout.Button( "Recover Password", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
			{
				gameManager.StartLoginConnection( GameManager.pioCurrentRoomConnectionTypes.SimplePasswordRecovery );
			}
		GUILayout.EndHorizontal();

		// DragWindow comes after every control so the buttons and text field take clicks first;
		// the rest of the window body becomes the drag handle.
		GUI.DragWindow();
	}

	/// <summary>
	/// Shared body for the processing and map loading windows. It shows processingMessage and, only
	/// during account login, the auto-login choice.
	/// </summary>
	void GlobalProcessingScreen(int id)
	{
		GUILayout.Label(processingMessage);
			
		// The toggle only appears while processingMessage matches this literal exactly, so
		// rewording that message elsewhere hides the auto-login option.
		if (processingMessage == "Processing Account Login")
		{
			GUILayout.BeginHorizontal( );
			// The toggle shows the checkOn or checkOff texture as its content and returns the new
			// state on every pass, so autoLogin follows clicks right away.
			autoLogin = GUILayout.Toggle(autoLogin, (autoLogin) ? checkOn : checkOff );
				{
					GUILayout.BeginVertical();
					GUILayout.Label("Save Password &");
					GUILayout.Label("Automatically Login");
					GUILayout.EndVertical();
				}
			GUILayout.EndHorizontal( );
			// Auto-login turns saveUserName on, but unticking it never turns saveUserName back
			// off.
			if (autoLogin == true)
			{
				saveUserName = true;
			}
		}
	
			
		GUI.DragWindow();
	}
	
	/// <summary>
	/// The ten-second delay here is only label text. Both the retry and the loginAttempts value are
	/// handled elsewhere.
	/// </summary>
	void GlobalFailedLoginRetryingScreen(int id)
	{
		GUILayout.Label("Login Attempt #" + loginAttempts + " Failed, Retrying in 10 seconds");

		GUI.DragWindow();
	}
	
	void GlobalDetectingAutoLoginScreen(int id)
	{
		GUILayout.Label("Detecting Auto Login Options");

		GUI.DragWindow();
	}


	/// <summary>
	/// The main menu. It has server list buttons, options buttons, and in-game actions whose offer
	/// depends on spawn state and game mode.
	/// </summary>
	void MainMenu(int id)
	{
		GobalTopButtonsNavigation();
			
		// MENU ITEMS
		GUILayout.BeginVertical();

			// UNRANKED SERVERS
			GUILayout.Space(5.0f);
			GUILayout.BeginHorizontal();
				globalButtonWidth_assigned = globalButtonWidth_1;
				if ( GUILayout.Button( "GAME SERVERS", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					// The screen is switched before ListRooms is called, so the list window shows
					// while the rooms are being fetched.
					displayScreenType = DisplayScreenTypes.ServerList;
					gameManager.ListRooms();
				}
			GUILayout.EndHorizontal();

			GUILayout.Space(10.0f);
			
			// BUILDER SERVERS
			GUILayout.BeginHorizontal();
				// This reuses globalButtonWidth_assigned as set for the GAME SERVERS row. Moving
				// that assignment changes this button's width too.
				if ( GUILayout.Button( "MAP BUILDER SERVERS", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					// The builder list scroll is reset to the top before the new room list loads.
					serverListPosition = new Vector2(0f, 0f);
					displayScreenType = DisplayScreenTypes.BuilderServerList;
					gameManager.ListEditorRooms();
				}
			GUILayout.EndHorizontal();

			GUILayout.Space(10.0f);

			GUILayout.BeginHorizontal();
				// BUTTONS:
				globalButtonWidth_assigned = globalButtonWidth_3;

				// Three 150-pixel buttons with two 5-pixel spaces take 460 of the 470-pixel row.
				if ( GUILayout.Button( "GRAPHICS", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					displayScreenType = DisplayScreenTypes.GraphicsOptions;
				}
				GUILayout.Space(5.0f);
				if ( GUILayout.Button( "CONTROLS", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					displayScreenType = DisplayScreenTypes.Controls;
				}
			GUILayout.Space(5.0f);
				if ( GUILayout.Button( "AUDIO", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					displayScreenType = DisplayScreenTypes.Audio;
				}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
				// Width is a shared field, so each row must set it before drawing its buttons.
				globalButtonWidth_assigned = globalButtonWidth_2;
				if ( GUILayout.Button( "SUICIDE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
				{
					// There is no health instance while the player is not spawned. SendMessage
					// then calls Die on that object's components.
					if (GlobalPlayerHealth._instance != null)
					{
						GlobalPlayerHealth._instance.SendMessage("Die");
					}
				}
			GUILayout.Space(5.0f);
				// Team switching is offered only in the TDM and CTP modes.
				if (GameManager.currentGameMode == GameManager.GameModeTypes.TDM || GameManager.currentGameMode == GameManager.GameModeTypes.CTP)
				{
					if ( GUILayout.Button( "SWITCH TEAM", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight) ) )
					{
						// SendMessage looks the method up by name on gameManager's GameObject.
						// Renaming SwitchPlayerTeam would break this call without a compile error.
						gameManager.SendMessage("SwitchPlayerTeam");
					}
				}
			GUILayout.EndHorizontal();

		GUILayout.EndVertical();	
		GUI.DragWindow();
	}
	
	/// <summary>
	/// The clan hub. It shows different buttons for members and non-members, a pending invite, and
	/// the online member list with a profile button per member.
	/// </summary>
	void ClanMenu(int id)
	{		
		GobalTopButtonsNavigation();

		// This is set on every draw while this screen is shown.
		viewingIsClanMemberList = true;

		// MENU ITEMS
		clanMembersOnlineListPosition = GUILayout.BeginScrollView(clanMembersOnlineListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
		GUILayout.BeginVertical();

			// VIEW AVAILABLE CLANS
			GUILayout.BeginHorizontal();
				// The clan list scroll is reset to the top and the alphabetical request is sent
				// before the list screen opens.
				if ( GUILayout.Button( "VIEW LIST OF CLANS", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
				{
					GameManager.thisInstance.RequestClanListByAlphabet();
					clanListPosition = new Vector2(0f, 0f);
					displayScreenType = DisplayScreenTypes.ClanList;
				}
			// An empty yourClanID is treated as having no clan. Applications are offered only at
			// rank 3 or higher.
			if (GameManager.yourClanID != "" && GameManager.yourClanRank >= 3)
			{
				GUILayout.Space(10.0f);
				if ( GUILayout.Button( "CLAN APPLICATIONS", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
				{
					GameManager.thisInstance.RequestClanApplications();
					clanListPosition = new Vector2(0f, 0f);
					displayScreenType = DisplayScreenTypes.ClanApplications;
				}
			}
			
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			// Members see Leave and Member List; non-members get a single wide Create button in
			// the same row.
			if (GameManager.yourClanID != "")
			{
				if ( GUILayout.Button( "LEAVE CLAN", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
				{
					gameManager.LeaveClan();
				}
				GUILayout.Space(10.0f);
				if ( GUILayout.Button( "MEMBER LIST", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
				{
					GameManager.thisInstance.RequestClanMembersListComplete(GameManager.yourClanID);
					displayScreenType = DisplayScreenTypes.ClanMemberList;
				}
			}
			else
			{
				// At 470 pixels, the CREATE CLAN button takes the width that the two 230-pixel
				// member buttons and their 10-pixel gap take.
				if ( GUILayout.Button( "CREATE CLAN", GUILayout.Width(470), GUILayout.Height(globalActionButtonHeight) ) )
				{
					displayScreenType = DisplayScreenTypes.ClanCreator;
				}
			}
			GUILayout.EndHorizontal();
		
			if (GameManager.yourClanID == "")
			{
				GUILayout.Label( loginTitleMessage );
				// A pending invite is only offered while the player has no clan.
				if (GameManager.yourInviteClanID != "")
				{
					GUILayout.Space(10.0f);
					GUILayout.BeginHorizontal();
						if ( GUILayout.Button( "JOIN CLAN", GUILayout.Width(100), GUILayout.Height(globalButtonHeight) ) )
						{
							// The status line is set before the request so it shows progress until
							// something overwrites loginTitleMessage.
							loginTitleMessage = "Accept Clan Invite Request Sent";
							GameManager.thisInstance.AcceptInviteToClan();
						}
						GUILayout.Space(5.0f);
						GUILayout.Label("Clan Invite from: " + GameManager.yourInviteClanName);
					GUILayout.EndHorizontal();
				}
			}
			else
			{
				// The total is online plus offline; a member listed in both would be counted
				// twice.
				int totalClanMembers = (GameManager.clanMembersListOnline.Count + GameManager.clanMembersListOffline.Count);
				// For example, 3 members online and 5 offline give "3 Online - 8 Total - "
				// followed by the status line.
				GUILayout.Label(GameManager.clanMembersListOnline.Count.ToString() + " Online - " + totalClanMembers.ToString() + " Total - " + loginTitleMessage);

				// listCounter is a shared field reset each draw, so numbering starts at 1 on every
				// pass.
				listCounter = 0;
				foreach( KeyValuePair<string, string> pair in GameManager.clanMembersListOnline )
				{
					listCounter++;
											
					tempPlayerID = pair.Key;
					// Replace removes these substrings anywhere in the ID, not only at the start,
					// so two different keys can show the same label.
					tempPlayerID = tempPlayerID.Replace("simple", "");
					tempPlayerID = tempPlayerID.Replace("kong", "");
					GUILayout.BeginHorizontal("box");
					// The label is the row number plus the stripped ID. For example, the second
					// member shows as "2: " followed by that member's ID.
					if ( GUILayout.Button( listCounter + ": " + tempPlayerID, GUILayout.Width(165), GUILayout.Height(globalButtonHeight) ) )
					{
						loginTitleMessage = "Processing Player Profile Request";
						GameManager.showProfiles = false;
						// The raw key, still carrying its prefix text, is what identifies the
						// player. The stripped tempPlayerID is only used for display.
						netPlayerProfileID = pair.Key;
						GameManager.thisInstance.RequestExtendedPlayerProfile(pair.Key);
						displayScreenType = DisplayScreenTypes.NetPlayerProfile;
					}
					GUILayout.EndHorizontal();
				}
			}
		
		GUILayout.EndVertical();
		GUILayout.EndScrollView();

		GUI.DragWindow();
	}
	
	/// <summary>
	/// Two columns, online and offline. Each member is a button that opens that member's profile.
	/// The total at the top adds the two dictionary counts.
	/// </summary>
	void ClanMemberList(int id)
	{		
		GobalTopButtonsNavigation();

		viewingIsClanMemberList = true;

		// MENU ITEMS
		clanMembersListPosition = GUILayout.BeginScrollView(clanMembersListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
			
		int totalClanMembers = (GameManager.clanMembersListOnline.Count + GameManager.clanMembersListOffline.Count);
		GUILayout.Label(totalClanMembers.ToString() + " Total - " + loginTitleMessage);
		
		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();
			GUILayout.Label(GameManager.clanMembersListOnline.Count.ToString() + " Online");
			
			listCounter = 0;
			foreach( KeyValuePair<string, string> pair in GameManager.clanMembersListOnline )
			{
				listCounter++;				
				
				tempPlayerID = pair.Key;
				tempPlayerID = tempPlayerID.Replace("simple", "");
				tempPlayerID = tempPlayerID.Replace("kong", "");
				GUILayout.BeginHorizontal("box");
				if ( GUILayout.Button( listCounter + ": " + tempPlayerID, GUILayout.Width(165), GUILayout.Height(globalButtonHeight) ) )
				{
					loginTitleMessage = "Processing Player Profile Request";
					GameManager.showProfiles = false;
					netPlayerProfileID = pair.Key;
					GameManager.thisInstance.RequestExtendedPlayerProfile(pair.Key);
					displayScreenType = DisplayScreenTypes.NetPlayerProfile;
				}
				GUILayout.EndHorizontal();
				
				GUILayout.Space(globalButtonSpacer);
			}
		
			GUILayout.EndVertical();

		GUILayout.BeginVertical();
			GUILayout.Label(GameManager.clanMembersListOffline.Count.ToString() + " Offline");

			// Offline numbering uses its own counter so it also starts at 1 next to the online
			// column.
			listCounter2 = 0;
			foreach( KeyValuePair<string, string> pair in GameManager.clanMembersListOffline )
			{
				listCounter2++;
				
				tempPlayerID = pair.Key;
				tempPlayerID = tempPlayerID.Replace("simple", "");
				tempPlayerID = tempPlayerID.Replace("kong", "");
				GUILayout.BeginHorizontal("box");
				if ( GUILayout.Button( listCounter2 + ": " + tempPlayerID, GUILayout.Width(165), GUILayout.Height(globalButtonHeight) ) )
				{
					loginTitleMessage = "Processing Player Profile Request";
					GameManager.showProfiles = false;
					netPlayerProfileID = pair.Key;
					GameManager.thisInstance.RequestExtendedPlayerProfile(pair.Key);
					displayScreenType = DisplayScreenTypes.NetPlayerProfile;
				}
				GUILayout.EndHorizontal();
				
				GUILayout.Space(globalButtonSpacer);
			}
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();

		GUI.DragWindow();
	}
	
	/// <summary>
	/// Shows clans one letter range at a time, or as largest-first. Each row has a profile button
	/// next to the clan's rank in the list, its member count and its name.
	/// </summary>
	void ClanList(int id)
	{			
		GobalTopButtonsNavigation();

		// MENU ITEMS
		clanListPosition = GUILayout.BeginScrollView(clanListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
		GUILayout.BeginVertical();
		
		// The header reads "<count> Clans From <start> To <end> - <status>", built from the
		// current search range on GameManager.
		string showCLanCounters = "";
		showCLanCounters += GameManager.clanList.Count.ToString();
		showCLanCounters += " Clans From ";
		showCLanCounters += GameManager.clanSearchStart;
		showCLanCounters += " To ";
		showCLanCounters += GameManager.clanSearchEnd;
		showCLanCounters += " - ";
		showCLanCounters += loginTitleMessage;
		GUILayout.Label(showCLanCounters);

		GUILayout.BeginHorizontal();
		for (int i = 0; i < GameManager.AlphabetArray.Length; i++)
		{
			// This starts a new row of letter buttons. Closing and reopening the horizontal group
			// keeps the outer Begin/End pair balanced.
			if	(GameManager.IsModulo(i, 9))
			{
				GUILayout.EndHorizontal();
				GUILayout.Space(1f);
				GUILayout.BeginHorizontal();
			}
			
			// Each letter is a 40-pixel button followed by a 10-pixel space.
			if ( GUILayout.Button(  GameManager.AlphabetArray[i], GUILayout.Width(40), GUILayout.Height(globalButtonHeight) ) )
			{
				GameManager.clanSearchStart = GameManager.AlphabetArray[i];
				// The range runs from the clicked letter up to the next entry. The last entry has
				// no successor, so the literal string "null" is sent as the end instead.
				if (i < GameManager.AlphabetArray.Length - 1)
					GameManager.clanSearchEnd = GameManager.AlphabetArray[i + 1];
				else
					GameManager.clanSearchEnd = "null";
				
				GameManager.thisInstance.RequestClanListByAlphabet();
				clanListPosition = new Vector2(0f, 0f);
				displayScreenType = DisplayScreenTypes.ClanList;
			}
			GUILayout.Space(10.0f);
		}
		// Largest Clans leaves clanSearchStart and clanSearchEnd as they are, so the header still
		// shows the last letter range. The screen is already ClanList, so no switch is needed.
		if ( GUILayout.Button(  "Largest Clans", GUILayout.Width(140), GUILayout.Height(globalButtonHeight) ) )
		{
			GameManager.thisInstance.RequestClanListByLargest();
			clanListPosition = new Vector2(0f, 0f);
		}
		GUILayout.EndHorizontal();

		listCounter = 0;
		// clanList maps an int key to a clan name. The same key looks up the member count in
		// clanListTotalMembers.
		foreach( KeyValuePair<int, string> pair in GameManager.clanList )
		{
			listCounter += 1;
			
			tempPlayerID = pair.Value;
			tempPlayerID = tempPlayerID.Replace("simple", "");
			tempPlayerID = tempPlayerID.Replace("kong", "");

			GUILayout.BeginHorizontal();
			if ( GUILayout.Button("PROFILE", GUILayout.Width(100), GUILayout.Height(globalButtonHeight) ) )
			{
				loginTitleMessage = "Processing Clan Profile Request";
				GameManager.showProfiles = false;
				// The request uses the clan name as received, not the stripped text shown in the
				// row.
				GameManager.thisInstance.RequestClanProfileByName(pair.Value);
				displayScreenType = DisplayScreenTypes.ClanProfile;
			}
			GUILayout.Space(5.0f);
			
			string temptotal = "# " + listCounter + "  -  ";
			// Clans without a count entry show nothing before " Members" rather than throwing a
			// KeyNotFoundException.
			if (GameManager.clanListTotalMembers.ContainsKey(pair.Key))
				temptotal += GameManager.clanListTotalMembers[pair.Key];
			temptotal += " Members  -  " + tempPlayerID;
			
			GUILayout.Label( temptotal, GUILayout.Width(270));

			GUILayout.EndHorizontal();
			GUILayout.Space(globalButtonSpacer);
		}
		
		GUILayout.EndVertical();
		GUILayout.EndScrollView();

		GUI.DragWindow();
	}
	
	/// <summary>
	/// The clan profile the server answered with last.
	/// </summary>
	void ClanProfile(int id)
	{
		GobalTopButtonsNavigation();

		// The fields wait for the answer, which sets showProfiles again.
		if(GameManager.showProfiles)
		{
			GUILayout.Label( GameManager.clanProfileTag + " " + GameManager.clanProfileName );
			GUILayout.Label( GameManager.clanProfileTotalMembers + " Members" );
			GUILayout.Space(6.0f);
			GUILayout.Label( "Description:" );
			GUILayout.Label( GameManager.clanProfileDescription, GUILayout.Width(470) );
			GUILayout.Space(6.0f);
			GUILayout.Label( "Web Site:" );
			GUILayout.Label( GameManager.clanProfileWebSite, GUILayout.Width(470) );
		}

		GUI.DragWindow();
	}
	
	/// <summary>
	/// Lists pending applications, with accept and deny buttons, to members of rank 3 or higher.
	/// </summary>
	void ClanApplications(int id)
	{	
		GobalTopButtonsNavigation();

		// MENU ITEMS
		clanApplicationsListPosition = GUILayout.BeginScrollView(clanApplicationsListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));

		// This repeats the rank check from ClanMenu, so the list stays empty if the player leaves
		// the clan or is demoted while this screen is open.
		if (GameManager.yourClanID != "" && GameManager.yourClanRank >= 3)
		{
			int totalClanApplications = (GameManager.clanApplicationsList.Count);
			GUILayout.Label(totalClanApplications.ToString() + " Total - " + loginTitleMessage);
			GUILayout.BeginHorizontal();

			GUILayout.BeginVertical();
			
			listCounter = 0;
			foreach( KeyValuePair<int, string> pair in GameManager.clanApplicationsList )
			{
				listCounter += 1;
				
				tempPlayerID = pair.Value;
				tempPlayerID = tempPlayerID.Replace("simple", "");
				tempPlayerID = tempPlayerID.Replace("kong", "");
				GUILayout.BeginHorizontal("box");
				if ( GUILayout.Button( "ACCEPT", GUILayout.Width(130), GUILayout.Height(globalButtonHeight) ) )
				{
					loginTitleMessage = "Processing Application Accept Request";
					// The raw applicant value is sent. The row is not removed here, so it stays on
					// screen until clanApplicationsList changes.
					GameManager.thisInstance.AcceptClanApplication(pair.Value);
				}
				GUILayout.Space(5.0f);
				if ( GUILayout.Button( "DENY", GUILayout.Width(130), GUILayout.Height(globalButtonHeight) ) )
				{
					loginTitleMessage = "Processing Application Deny Request";
					GameManager.thisInstance.DenyClanApplication(pair.Value);
				}
				GUILayout.Space(5.0f);
				GUILayout.Label( listCounter + ": " + tempPlayerID );
				GUILayout.EndHorizontal();
				
				GUILayout.Space(globalButtonSpacer);
			}
		
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndScrollView();

		GUI.DragWindow();
	}
	
	/// <summary>
	/// The clan creation form. It has four length-capped text fields and a submit button that hides
	/// itself after one use.
	/// </summary>
	void ClanCreator(int id)
	{	
		GobalTopButtonsNavigation();

		// MENU ITEMS
		GUILayout.BeginHorizontal();
		// Back returns to the clan hub and sends the same two refresh requests as the CLAN
		// navigation button.
		if ( GUILayout.Button( "BACK", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
		{
			// Member list and own profile are refreshed before returning so ClanMenu shows current
			// data.
			GameManager.thisInstance.RequestClanMembersListOnline(GameManager.yourClanID);
			GameManager.thisInstance.RequestExtendedPlayerProfile(GameManager.yourPlayerID);
			displayScreenType = DisplayScreenTypes.ClanMenu;
		}
		GUILayout.Space(10.0f);
		// The && short-circuits, so the button is not drawn at all while creation is disallowed.
		if (GameManager.allowClanCreationButton == true && GUILayout.Button( "CREATE CLAN", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight) ) )
		{
			// The arguments go in the order name, tag, description, web site, which is not the
			// on-screen order. The fields are not cleared, so the values stay for a retry.
			gameManager.CreateClan(clanNameInputField, clanTagInputField, clanDescriptionInputField, clanWebSiteInputField);
			loginTitleMessage = "Processing: Requesting Clan Creation";
			// This blocks repeat submissions. The button stays hidden until
			// allowClanCreationButton is set true again.
			GameManager.allowClanCreationButton = false;
		}
		GUILayout.EndHorizontal();
				
		// CLAN CREATOR
		GUILayout.Label( loginTitleMessage );
		GUILayout.BeginHorizontal();
			GUILayout.Label( "Clan Name:" );
			GUILayout.Label( "Tag:" );
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		// Each field gets a control name so focus code can target it.
		GUI.SetNextControlName("clanNameInputField");
		// The maximum lengths cap what can be typed: 22 for the name, 4 for the tag, 80 for the
		// web site and 128 for the description.
		clanNameInputField = GUILayout.TextField(clanNameInputField, 22, GUILayout.Width(230));
		GUILayout.Space(6.0f);
		GUI.SetNextControlName("clanTagInputField");
		clanTagInputField = GUILayout.TextField(clanTagInputField, 4, GUILayout.Width(230));
		GUILayout.EndHorizontal();
		GUILayout.Space(6.0f);
		GUILayout.Label( "Web Site:" );
		GUILayout.Space(6.0f);
		GUI.SetNextControlName("clanWebSiteInputField");
		clanWebSiteInputField = GUILayout.TextField(clanWebSiteInputField, 80, GUILayout.Width(470));
		GUILayout.Space(6.0f);
		GUILayout.Label( "Description:" );
		GUILayout.Space(6.0f);
		GUI.SetNextControlName("clanDescriptionInputField");
		clanDescriptionInputField = GUILayout.TextField(clanDescriptionInputField, 128, GUILayout.Width(470));

		GUI.DragWindow();
	}
	
	/// <summary>
	/// Steps through lightingQuality with wraparound. With a length of 4, going back from 0 gives 3
	/// and going forward from 3 gives 0. With an empty array, going back leaves -1.
	/// </summary>
	void QualityLighting(bool passedBool)
	{
		if(passedBool == false)
		{
			// Decrement first, then wrap. For example, with a length of 4 an index of 1 becomes 0,
			// and the next step back gives 3.
			QualityManager.lightingQualitySelectedID--;
			
			if(QualityManager.lightingQualitySelectedID < 0)
			{
				QualityManager.lightingQualitySelectedID = QualityManager.lightingQuality.Length - 1;
			}
		}
		else
		{
			// Increment first, then wrap. With a length of 4, an index of 2 becomes 3, and the
			// next step gives 0.
			QualityManager.lightingQualitySelectedID++;
			
			if(QualityManager.lightingQualitySelectedID > (QualityManager.lightingQuality.Length - 1))
			{
				QualityManager.lightingQualitySelectedID = 0;
			}
		}
	}
	
	/// <summary>
	/// Same wraparound as QualityLighting, over cameraDrawDistance. With a length of 3, going back
	/// from 0 gives 2 and going forward from 2 gives 0.
	/// </summary>
	void QualityCameraDrawDistance(bool passedBool)
	{
		if(passedBool == false)
		{
			// For example, with a length of 3 an index of 1 becomes 0, and one more step back sets
			// it to 2.
			QualityManager.cameraDrawDistanceSelectedID--;
			
			if(QualityManager.cameraDrawDistanceSelectedID < 0)
			{
				QualityManager.cameraDrawDistanceSelectedID = QualityManager.cameraDrawDistance.Length - 1;
			}
		}
		else
		{
			// For example, with a length of 3 an index of 1 becomes 2, and one more step forward
			// sets it to 0.
			QualityManager.cameraDrawDistanceSelectedID++;
			
			if(QualityManager.cameraDrawDistanceSelectedID > (QualityManager.cameraDrawDistance.Length - 1))
			{
				QualityManager.cameraDrawDistanceSelectedID = 0;
			}
		}
	}
}
