/*
 * Draws the IMGUI windows for browsing game, builder and voice servers and for creating them.
 * ServerList and VoiceServerList walk roomInfoList and voiceRoomInfoList and draw one boxed row
 * per room from its RoomData strings. They sum players into the shared roomLength and
 * playersLength fields. A game JOIN stores the room id and loads the map scene. The CREATE buttons
 * move displayScreenType to ServerCreatorMaps or BuilderServerCreatorOptions, and both call
 * ServerCreatorOptions to fill roomDataToSend before loading the scene. The voice screens join
 * through gameManager.VoiceLoaded after setting voiceRoomNameToJoin or voiceRoomDataToSend. Every
 * Begin call is matched by an End on the same draw, since IMGUI rebuilds the layout each event.
 */
using UnityEngine;
using PlayerIOClient;
using System.Collections.Generic;
using System;

public partial class GameManagerMenu : MonoBehaviour {

    /// <summary>
    /// Window function for both the game list and the builder list; displayScreenType decides
    /// which. Rooms are skipped when MapName is missing or "Custom Map", or when GameMode is
    /// missing, out of range or switched off in the filters.
    /// </summary>
    private void ServerList(int id) {
        GobalTopButtonsNavigation();

        viewingIsClanServer = false;
        // The scroll area is 2 pixels shorter than the shared scrollable height.
        serverListPosition = GUILayout.BeginScrollView(serverListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight - 2));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();

        // REFRESH asks for editor rooms or game rooms depending on which list this window is
        // showing.
        if (GUILayout.Button("REFRESH", GUILayout.Width(globalButtonWidth_3), GUILayout.Height(globalActionButtonHeight))) {
            if (displayScreenType == DisplayScreenTypes.BuilderServerList)  {
                gameManager.ListEditorRooms();
            } else {
                gameManager.ListRooms();
            }
        }
        GUILayout.Space(10);

        if (GUILayout.Button("FILTERS", GUILayout.Width(globalButtonWidth_3), GUILayout.Height(globalActionButtonHeight))) {
            showFilters = !showFilters;
        }
        GUILayout.Space(10);

        // The builder path has no map picker, so it preselects entry 0 of the editor map profiles
        // here. The game path opens ServerCreatorMaps instead. Both reset the three selection
        // indices so the creator screens start on their first entries.
        if (GUILayout.Button("CREATE SERVER", GUILayout.Width(globalButtonWidth_3), GUILayout.Height(globalActionButtonHeight))) {
            if (displayScreenType == DisplayScreenTypes.BuilderServerList)  {
                selectedMapID = MapManager.GetMapProfileByArrayID(0, true).mapID;
                GameManager.mapNameToDownload = MapManager.GetMapProfileByArrayID(0, true).mapID;
                selectedSceneName = MapManager.GetMapProfileByArrayID(0, true).sceneName;
                displayScreenType = DisplayScreenTypes.BuilderServerCreatorOptions;
                selectedMapProfileListID = 0;
                selectedGameModeListID = 0;
                selectedMaxPlayersListID = 0;
            } else {
                displayScreenType = DisplayScreenTypes.ServerCreatorMaps;
                selectedMapProfileListID = 0;
                selectedGameModeListID = 0;
                selectedMaxPlayersListID = 0;
            }
        }
        GUILayout.EndHorizontal();

        if (showFilters) {
            GUILayout.BeginHorizontal();

            // filterDisplayCounter counts only visible modes and starts a new row at every even
            // count, giving two toggles per row. With visible modes 0, 2 and 3, count 0 closes the
            // row opened above (empty) and starts a new one. Count 1 shares that row, and count 2
            // starts another.
            int filterDisplayCounter = 0;
            for (int i = 0; i < GameManager.gameModeDisplayTypes.Length; i++) {
                if (GameManager.gameModeIsHiddenTypes[i] == false) {
                    if (filterDisplayCounter % 2 == 0) { // split these into 2
                        GUILayout.EndHorizontal();
                        GUILayout.Space(5);
                        GUILayout.BeginHorizontal();
                    }

                    // The toggle writes straight back into the static gameModeDisplayTypes array,
                    // which the room loop below reads as its filter.
                    GameManager.gameModeDisplayTypes[i] = GUILayout.Toggle(GameManager.gameModeDisplayTypes[i], (GameManager.gameModeDisplayTypes[i]) ? checkOn : checkOff);
                    // Unavailable modes can still be toggled for display, but their label is drawn
                    // red.
                    if (GameManager.gameModeAvailableTypes[i] == false) {
                        GUI.contentColor = ColorsCustom.redBright;
                    }

                    GUILayout.Label(GameManager.GameModeStringTypes[i], GUILayout.Width(globalButtonWidth_2));
                    GUI.contentColor = Color.white;

                    filterDisplayCounter++;
                }
            }

            GUILayout.EndHorizontal();

            GUI.contentColor = ColorsCustom.redBright;
            GUILayout.Label("Modes listed in Red are coming soon.");
            GUI.contentColor = Color.white;
        }

        GUILayout.Label(newestVersionDisplay);
        // These totals come from the previous draw: playersLength is zeroed next and summed in the
        // loop, and roomLength is set after it. roomLength counts every room in the list, filtered
        // ones included, while playersLength only counts rooms that have MaxPlayers.
        GUILayout.Label(roomLength + " Servers - " + playersLength + " Players - " + loginTitleMessage);

        playersLength = 0;
        if (roomInfoList != null) {
            bool isEditorServer = false;
            // Picks whether map profiles are looked up among editor maps or game maps.
            if (displayScreenType == DisplayScreenTypes.BuilderServerList) isEditorServer = true;

            // RoomGameModeIndex returns -1 for a bad GameMode, and the && stops before
            // gameModeDisplayTypes is indexed with it.
            foreach (RoomInfo room in roomInfoList)
                if (room.RoomData.ContainsKey("MapName") && room.RoomData["MapName"] != "Custom Map" && RoomGameModeIndex(room) >= 0 && GameManager.gameModeDisplayTypes[RoomGameModeIndex(room)] == true) {
                    
                    // Defaults apply when the room sends no MapVersionNumber. The display value is
                    // the integer divided by 100, e.g. 100 -> 1.00 and 101 -> 1.01. If TryParse
                    // fails, currentMapVersion becomes 0 and so does the display.
                    float currentMapVersionDisplay = 1.00f;
                    int currentMapVersion = 100;
                    if (room.RoomData.ContainsKey("MapVersionNumber")) {
                        int.TryParse(room.RoomData["MapVersionNumber"], out currentMapVersion);
                        currentMapVersionDisplay = (currentMapVersion * 0.01f);
                    }
                    int currentOnlineUsers = 0;
                    // A CurrentPlayers entry takes priority over OnlineUsers. If it is present but
                    // not numeric, the count becomes 0.
                    if (room.RoomData.ContainsKey("CurrentPlayers")) {
                        int.TryParse(room.RoomData["CurrentPlayers"], out currentOnlineUsers);
                    } else {
                        currentOnlineUsers = room.OnlineUsers;
                    }

                    // Keeps the highest NewestVersion seen in any room; only a strictly greater
                    // value replaces it. The fields persist across draws, so the label above shows
                    // the new text on the next draw.
                    if (room.RoomData.ContainsKey("NewestVersion") && room.RoomData.ContainsKey("NewestVersionDisplay")) {
                        int tempNewestVersion = 0;
                        int.TryParse(room.RoomData["NewestVersion"], out tempNewestVersion);
                        if (tempNewestVersion > newestVersion) {
                            newestVersion = tempNewestVersion;
                            newestVersionDisplay = room.RoomData["NewestVersionDisplay"];
                        }
                    }

                    // Only rooms with MaxPlayers get a row and add to playersLength.
                    if (room.RoomData.ContainsKey("MaxPlayers")) {
                        GUILayout.BeginHorizontal("box");
                        // The first matching case wins. "Full Game" is shown only outside
                        // Production builds. "Update Required" appears when the map is unknown
                        // locally or the local version is lower. "Old Map" appears when the local
                        // version is higher, and JOIN only when both versions are equal. For
                        // example, room 102 against local 101 gives Update Required, and room 100
                        // against local 101 gives Old Map. An unparsable MaxPlayers gives 0, so
                        // such a room counts as full.
                        if ((currentOnlineUsers >= RoomMaxPlayers(room) || room.OnlineUsers == 45) && gameManager.currentBuildTarget != GameManager.CurrentBuildTarget.Production) {
                            GUILayout.BeginVertical();
                            GUILayout.Space(4);
                            GUILayout.Label("Full", GUILayout.Width(60));
                            GUILayout.Label("Game", GUILayout.Width(60));
                            GUILayout.EndVertical();
                        } else if (MapManager.GetMapProfile(room.RoomData["MapID"], isEditorServer) == null || MapManager.GetMapProfile(room.RoomData["MapID"], isEditorServer).mapVersionNumber < currentMapVersion) {
                            GUILayout.BeginVertical();
                            GUI.contentColor = ColorsCustom.redBright;
                            GUILayout.Space(4);
                            GUILayout.Label("Update", GUILayout.Width(60));
                            GUILayout.Label("Required", GUILayout.Width(60));
                            GUI.contentColor = Color.white;
                            GUILayout.EndVertical();
                        } else if (MapManager.GetMapProfile(room.RoomData["MapID"], isEditorServer).mapVersionNumber > currentMapVersion) {
                            GUILayout.BeginVertical();
                            GUI.contentColor = Color.gray;
                            GUILayout.Space(4);
                            GUILayout.Label("Old", GUILayout.Width(60));
                            GUILayout.Label("Map", GUILayout.Width(60));
                            GUI.contentColor = Color.white;
                            GUILayout.EndVertical();
                        } else       
                            if (GUILayout.Button("JOIN", GUILayout.Width(70), GUILayout.Height(globalButtonHeight))) {
                                if (displayScreenType == DisplayScreenTypes.BuilderServerList) {
                                    GameManager.isEditorServer = true;
                                } else {
                                    GameManager.isEditorServer = false;
                                }

                                assetBundleSceneLoader.LoadScene(MapManager.GetMapProfile(room.RoomData["MapID"], isEditorServer).sceneName, "SceneLoaded");
                                GameManager.mapNameToDownload = MapManager.GetMapProfile(room.RoomData["MapID"], isEditorServer).mapID;
                                gameManager.roomNameToJoin = room.Id;
                                GameManager.currentGameMode = (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]);
                                loginTitleMessage = "Loading";
                                displayScreenType = DisplayScreenTypes.LoadingMapProcessingScreen;
                            }

                        GUILayout.BeginVertical();
                        GUILayout.Space(4);
                        GUILayout.BeginHorizontal();
                       
                        // Rows showing Full, Update or Old Map are still added to the player
                        // total.
                        playersLength += (currentOnlineUsers);
                        // When OnlineUsers equals 45, the count is shown as MaxPlayers /
                        // MaxPlayers whatever CurrentPlayers says.
                        if (room.OnlineUsers == 45) {
                            GameInfoLabel(room.RoomData["MaxPlayers"] + " / " + room.RoomData["MaxPlayers"], 65, (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]));
                        } else {
                            GameInfoLabel(currentOnlineUsers + " / " + room.RoomData["MaxPlayers"], 65, (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]));
                        }
                        
                        // An empty server name falls back to the room id, so the column is never
                        // blank.
                        if (room.RoomData["ServerName"] != string.Empty) {
                            GameInfoLabel(room.RoomData["ServerName"], 145, (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]));
                        } else {
                            GameInfoLabel("" + room.Id, 145, (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]));
                        }
                        GameInfoLabel(GameManager.GameModeStringTypes[int.Parse(room.RoomData["GameMode"])], 160, (GameManager.GameModeTypes)int.Parse(room.RoomData["GameMode"]));
                        
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        // An empty label of the same width keeps the columns of rows without a
                        // ping aligned.
                        if (room.RoomData["CurrentPing"] != null && room.RoomData["CurrentPing"] != string.Empty) {
                            GameInfoLabel("Ping: " + room.RoomData["CurrentPing"], 65, GameManager.GameModeTypes.NONE);
                        } else {
                            GameInfoLabel(string.Empty, 65, GameManager.GameModeTypes.NONE);
                        }

                        bool isClanServer = false;
                        // The flag is compared with "True", the text bool.ToString() produces when
                        // a room is created below. A clan server shows tag and name in place of
                        // the creator.
                        if (room.RoomData.ContainsKey("BelongsToCreatorsClan") && room.RoomData["BelongsToCreatorsClan"] == "True") {
                            GameInfoLabel(room.RoomData["BelongsToClanTag"] + " " + room.RoomData["BelongsToClanName"] + "", 145, GameManager.GameModeTypes.NONE);
                            isClanServer = true;
                        }

                        if (!isClanServer) {
                            if (room.RoomData["ServerCreator"] != null && room.RoomData["ServerCreator"] != string.Empty) {
                                // The two literal substrings are removed wherever they occur
                                // before the creator id is shown. tempPlayerID is a field reused
                                // by both lists.
                                tempPlayerID = room.RoomData["ServerCreator"];
                                tempPlayerID = tempPlayerID.Replace("simple", string.Empty);
                                tempPlayerID = tempPlayerID.Replace("kong", string.Empty);
                                GameInfoLabel(tempPlayerID, 145, GameManager.GameModeTypes.NONE);
                            } else {
                                GameInfoLabel(string.Empty, 145, GameManager.GameModeTypes.NONE);
                            }
                        }

                        // The "0.##" format drops trailing zeros: 1.00 shows as "v1", 1.10 as
                        // "v1.1" and 1.01 as "v1.01".
                        GameInfoLabel(room.RoomData["MapName"] + " v" + currentMapVersionDisplay.ToString("0.##"), 160, GameManager.GameModeTypes.NONE);
                        GUILayout.EndHorizontal();
                        GUILayout.EndVertical();

                        GUILayout.EndHorizontal();
                        GUILayout.Space(globalButtonSpacer);
                    }
                }

            roomLength = roomInfoList.Count;

        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        // Called last so the whole window can be dragged by any area not taken by a control.
        GUI.DragWindow();
    }

    /// <summary>
    /// Voice room window with a button row and optional volume sliders. It then shows the voice
    /// groups in two columns, split by GameManager.IsEven on the group id.
    /// </summary>
    private void VoiceMenu(int id) {
        GobalTopButtonsNavigation();

        voiceMenuListPosition = GUILayout.BeginScrollView(voiceMenuListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));

        GUILayout.BeginHorizontal();
        // The label text follows showButtons, so it always names the action the next click
        // performs.
        if (GUILayout.Button(showButtonsLabel, GUILayout.Width(150), GUILayout.Height(globalActionButtonHeight))) {
            showButtons = !showButtons;
            if (showButtons) {
                showButtonsLabel = "HIDE BUTTONS";
            } else {
                showButtonsLabel = "SHOW BUTTONS";
            }
        }
        GUILayout.Space(10);

        if (GUILayout.Button("SERVER LIST", GUILayout.Width(150), GUILayout.Height(globalActionButtonHeight))) {
            displayScreenType = DisplayScreenTypes.VoiceServerList;
            gameManager.ListVoiceRooms();
        }
        GUILayout.Space(10);

        // Push to talk is not drawn on the listed device models.
        if (SystemInfo.deviceModel != "NOOK BNRV200" && SystemInfo.deviceModel != "BNRV200" && SystemInfo.deviceModel != "BarnesAndNoble BNRV200") {
            // RepeatButton is true while held. Clearing only happens in the Repaint event, so a
            // false result in other event types does not cut the talking state. Both setting and
            // clearing need allowVoiceChat, so with it off the label stays unchanged.
            if (GUILayout.RepeatButton(pushToTalkLabel, GUILayout.Width(150), GUILayout.Height(globalActionButtonHeight))) {
                if (GameManager.allowVoiceChat == true) {
                    pushToTalkLabel = "[TALKING]";
                    VoiceChatRecorder.Instance.voiceButtonIsDown = true;
                }
            } else if (Event.current.type == EventType.Repaint) {
                if (GameManager.allowVoiceChat == true) {
                    pushToTalkLabel = "PUSH TO TALK";
                    VoiceChatRecorder.Instance.voiceButtonIsDown = false;
                }
            }
        }
        GUILayout.EndHorizontal();

        int completeListLength = GameManager.clanMembersListOnline.Count + GameManager.clanMembersListOffline.Count;

        GUILayout.Label("Server " + GameManager.currentVoiceRoomID + " ( " + GameManager.voicePlayers.Count + " ) - " + loginTitleMessage);

        // listCounter is zeroed before the groups are drawn on each pass.
        listCounter = 0;

        if (showButtons) {
            GUILayout.Space(5);
            GUILayout.BeginHorizontal();

            // Both sliders run from 0 to 1 and write into the static volume fields on every draw.
            GameManager.voiceVolume = SettingsFloatSlider("Voice Volume", GameManager.voiceVolume, 0, 1, 210);
            GameManager.soundVolume = SettingsFloatSlider("Effects Volume", GameManager.soundVolume, 0, 1, 210);

            GUILayout.EndHorizontal();
            GUILayout.Space(5);
        }

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        // The range is inclusive at both ends. Ids where IsEven is false go in the left column;
        // the second loop draws the rest on the right.
        for (int i = groupIDStart; i <= groupIDEnd; i++) {
            if (!GameManager.IsEven(i))
                VoiceGroupDisplay(i);
        }
        GUILayout.EndVertical();
        
        GUILayout.BeginVertical();
        for (int i = groupIDStart; i <= groupIDEnd; i++) {
            if (GameManager.IsEven(i))   
                VoiceGroupDisplay(i);
        }
        GUILayout.EndVertical();
        GUILayout.Space(30);

        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Rebuilds this group's list from voicePlayers on every draw, so it always matches the
    /// dictionary. passedGroupID must be a valid index into groupListArray. Your own group is
    /// passed in green and the others in white, along with the count and the per-group maximum.
    /// </summary>
    private void VoiceGroupDisplay(int passedGroupID) {
            groupListArray[passedGroupID].Clear();
            foreach (KeyValuePair<string, PlayerProfile> entry in GameManager.voicePlayers) {
                if (entry.Value.groupID == passedGroupID) {
                    groupListArray[passedGroupID].Add(entry.Value);
                }
            }
            
            Color groupColor;
            if (GameManager.yourVoiceGroupID == passedGroupID) {
                groupColor = ColorsCustom.greenBright;
            } else {
                groupColor = Color.white;
            }

            GroupVoiceList(groupListArray[passedGroupID], groupListArray[passedGroupID].Count, GameManager.voiceServerMaxPerGroup, passedGroupID, groupColor);
    }

    private void VoiceServerList(int id) {
        GobalTopButtonsNavigation();

        // On these device models the window shows a message and returns before any Begin call, so
        // nothing is left unpaired.
        if (SystemInfo.deviceModel == "NOOK BNRV200" || SystemInfo.deviceModel == "BN BNRV200" || SystemInfo.deviceModel == "BNRV200" || SystemInfo.deviceModel == "BarnesAndNoble BNRV200") {
            GUILayout.Label("Voice Chat is disabled for the Nook Color since there is no Microphone.", GUILayout.Width(470));
			return;
		}

        // The scroll area uses the full shared height, unlike the game list.
        voiceServerListPosition = GUILayout.BeginScrollView(voiceServerListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("REFRESH", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight))) {
            gameManager.ListVoiceRooms();
        }
        GUILayout.Space(10);

        if (GUILayout.Button("CREATE SERVER", GUILayout.Width(230), GUILayout.Height(globalActionButtonHeight))) {
            displayScreenType = DisplayScreenTypes.VoiceServerCreatorOptions;
        }
        

        GUILayout.EndHorizontal();

        GUILayout.Label(roomLength + " Voice Servers - " + playersLength +" Chatters - " +loginTitleMessage);

        if (voiceRoomInfoList != null) {
            // Unlike ServerList, the total is reset only when a list exists, and it sums
            // OnlineUsers directly. Both lists write the same roomLength and playersLength fields,
            // so the label can show the other list's numbers until this one has drawn once.
            playersLength = 0;
            foreach (RoomInfo room in voiceRoomInfoList) {
                if (room.RoomData.ContainsKey("MaxPlayers")) {
                    GUILayout.BeginHorizontal("box");

                    // Outside Production builds a full room shows "Full Game"; otherwise JOIN is
                    // offered.
                    if (room.OnlineUsers >= RoomMaxPlayers(room) && gameManager.currentBuildTarget != GameManager.CurrentBuildTarget.Production) {
                        GUILayout.Label("Full Game", GUILayout.Width(70));
                    } else {
                        // VoiceServerCreatorOptions makes the same VoiceLoaded call without
                        // setting voiceRoomNameToJoin. Here the room id is set first, and the
                        // screen then moves to VoiceMenu.
                        if (GUILayout.Button("JOIN", GUILayout.Width(70), GUILayout.Height(globalButtonHeight))) {
                            gameManager.voiceRoomNameToJoin = room.Id;
                            gameManager.VoiceLoaded();
                            loginTitleMessage = "Loading";
                            displayScreenType = DisplayScreenTypes.VoiceMenu;
                        }
                    }

                    GUILayout.BeginVertical();
                    GUILayout.Space(4);
                    GUILayout.BeginHorizontal();

                    playersLength += (room.OnlineUsers);
                    ColoredLabel(room.OnlineUsers + " / " + room.RoomData["MaxPlayers"], 65, ColorsCustom.magentaBright);
                    // The name column is skipped when the name is empty, so the room id moves left
                    // on that row.
                    if (room.RoomData["ServerName"] != string.Empty) {
                        ColoredLabel(room.RoomData["ServerName"], 145, ColorsCustom.magentaBright);
                    }
                    // Unlike the game list, the room id is always shown here, even when a server
                    // name is shown too.
                    ColoredLabel("" + room.Id, 160, ColorsCustom.magentaBright);

                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();

                    if (room.RoomData["CurrentPing"] != null && room.RoomData["CurrentPing"] != string.Empty) {
                        GameInfoLabel("Ping: " + room.RoomData["CurrentPing"], 65, GameManager.GameModeTypes.NONE);
                    } else {
                        GameInfoLabel(string.Empty, 65, GameManager.GameModeTypes.NONE);
                    }

                    bool isClanServer = false;
                    if (room.RoomData.ContainsKey("BelongsToCreatorsClan") && room.RoomData["BelongsToCreatorsClan"] == "True") {
                        GameInfoLabel(room.RoomData["BelongsToClanTag"] + " " + room.RoomData["BelongsToClanName"] + "", 145, GameManager.GameModeTypes.NONE);
                        isClanServer = true;
                    }

                    if (!isClanServer) {
                        if (room.RoomData["ServerCreator"] != null && room.RoomData["ServerCreator"] != string.Empty) {
                            tempPlayerID = room.RoomData["ServerCreator"];
                            tempPlayerID = tempPlayerID.Replace("simple", string.Empty);
                            tempPlayerID = tempPlayerID.Replace("kong", string.Empty);
                            GameInfoLabel(tempPlayerID, 145, GameManager.GameModeTypes.NONE);
                        } else {
                            GameInfoLabel(string.Empty, 145, GameManager.GameModeTypes.NONE);
                        }
                    }

                    GUILayout.EndHorizontal();
                    GUILayout.EndVertical();

                    GUILayout.EndHorizontal();
                    GUILayout.Space(globalButtonSpacer);
                }
            }

            roomLength = voiceRoomInfoList.Count;
        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }

    /// <summary>
    /// The button is drawn before the name fields. A click therefore uses roomNameToSend and
    /// belongsToCreatorsClan as set on the previous draw. GUI.skin is switched to
    /// createServerGuiSkin and is not switched back here.
    /// </summary>
    private void VoiceServerCreatorOptions(int id) {
        GobalTopButtonsNavigation();
        GUI.skin = createServerGuiSkin;
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("CREATE NOW", GUILayout.Width(470), GUILayout.Height(globalActionButtonHeight))) {
            // Cleared first so keys from a previous creation do not carry over. The player limits
            // are fixed at 8.
            voiceRoomDataToSend.Clear();
            voiceRoomDataToSend["MaxPlayers"] = "8";
            voiceRoomDataToSend["ServerName"] = roomNameToSend;
            voiceRoomDataToSend["ServerCreator"] = string.Empty;
            voiceRoomDataToSend["CurrentPing"] = string.Empty;
            voiceRoomDataToSend["MaxPlayersPerRoom"] = "8";
            voiceRoomDataToSend["BelongsToCreatorsClan"] = belongsToCreatorsClan.ToString();
            voiceRoomDataToSend["BelongsToClanID"] = "YES";
            voiceRoomDataToSend["BelongsToClanName"] = "YES";
            voiceRoomDataToSend["BelongsToClanTag"] = "YES";
            // IMPORTANT STUFF ABOVE
            gameManager.VoiceLoaded();
            loginTitleMessage = "Loading";
            displayScreenType = DisplayScreenTypes.VoiceMenu;
        }
        GUILayout.EndHorizontal();

        ServerNameAndClanFields("Voice Server Name:");

        GUI.DragWindow();
    }

    /// <summary>
    /// Shared name and clan fields for both creator screens. The text field keeps at most 14
    /// characters and is named so focus can be set to it by name. roomNameToSend is copied from it
    /// on every draw.
    /// </summary>
    private void ServerNameAndClanFields(string passedNameLabel) {
        GUILayout.Label(passedNameLabel);
        GUI.SetNextControlName("serverNameInputField");
        serverNameInputField = GUILayout.TextField(serverNameInputField, 14);
        roomNameToSend = serverNameInputField;
        
        GUILayout.BeginHorizontal(GUILayout.Width(270));
        // The toggle shows the checkOn or checkOff content for its current state; the two labels
        // beside it are plain text.
        belongsToCreatorsClan = GUILayout.Toggle(belongsToCreatorsClan, (belongsToCreatorsClan) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Server Belongs to my Clan");
        GUILayout.Label("Moderators can Kick, Admins can Ban");
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Map picker for game servers. Names come from the non-editor profiles, indexed 0 to
    /// mapProfiles.Length - 1.
    /// </summary>
    private void ServerCreatorMaps(int id) {
        GobalTopButtonsNavigation();
        GUI.skin = createServerGuiSkin;

        GUILayout.Label("Map:");
        string[] mapNames = new string[MapManager.instance.mapProfiles.Length];
        for (int i = 0; i < mapNames.Length; i++) {
            mapNames[i] = MapManager.GetMapProfileByArrayID(i, false).mapName;
        }
        // The chosen map is applied on every draw, so the first entry counts as chosen when the
        // screen opens.
        selectedMapProfileListID = SelectionButtons(mapNames, selectedMapProfileListID, globalButtonWidth_3);
        MapProfile chosenMap = MapManager.GetMapProfileByArrayID(selectedMapProfileListID, false);
        selectedMapID = chosenMap.mapID;
        selectedSceneName = chosenMap.sceneName;
        GameManager.mapNameToDownload = chosenMap.mapID;

        // false selects the game map profiles when CREATE NOW looks the map up.
        ServerCreatorOptions(false);
        GUI.DragWindow();
    }

    /// <summary>
    /// Builder creator screen with no map picker. It relies on selectedMapID and selectedSceneName
    /// being set by the CREATE SERVER button in ServerList.
    /// </summary>
    private void BuilderServerCreatorOptions(int id) {
        GobalTopButtonsNavigation();
        GUI.skin = createServerGuiSkin;
        ServerCreatorOptions(true);
        GUI.DragWindow();
    }

    /// <summary>
    /// Game mode, player limit, name and clan flag of a new game or builder server, and CREATE
    /// NOW, which loads the chosen map's scene; GameManager.SceneLoaded then creates the room
    /// with roomDataToSend, as no room name is given to join.
    /// </summary>
    private void ServerCreatorOptions(bool passedIsEditorServer) {
        // Only the modes that are available can be chosen; selectedGameModeListID counts within
        // them.
        List<int> availableModes = new List<int>();
        for (int i = 0; i < GameManager.gameModeAvailableTypes.Length; i++) {
            if (GameManager.gameModeAvailableTypes[i]) {
                availableModes.Add(i);
            }
        }
        GUILayout.Label("Game Mode:");
        // The list index is translated back to a mode number when creating. With availability
        // true, false, true, availableModes is {0, 2}, and the second button means mode 2.
        selectedGameModeListID = SelectionButtons(availableModes.ConvertAll(mode => GameManager.GameModeStringTypes[mode]).ToArray(), selectedGameModeListID, 110);

        // The button labels are the numbers in maxPlayersTypes; only the chosen index is kept.
        string[] maxPlayersNames = new string[maxPlayersTypes.Length];
        for (int i = 0; i < maxPlayersTypes.Length; i++) {
            maxPlayersNames[i] = maxPlayersTypes[i].ToString();
        }
        GUILayout.Label("Max Players:");
        selectedMaxPlayersListID = SelectionButtons(maxPlayersNames, selectedMaxPlayersListID, 110);

        ServerNameAndClanFields("Server Name:");

        if (GUILayout.Button("CREATE NOW", GUILayout.Width(470), GUILayout.Height(globalActionButtonHeight))) {
            // The map is looked up again by id in the editor or game set, matching the flag passed
            // in.
            MapProfile chosenMap = MapManager.GetMapProfile(selectedMapID, passedIsEditorServer);
            GameManager.GameModeTypes chosenMode = (GameManager.GameModeTypes)availableModes[selectedGameModeListID];
            // The keys the server lists read; the creator, ping and clan keys are filled in by the
            // game server, as for voice servers.
            roomDataToSend.Clear();
            roomDataToSend["MapID"] = chosenMap.mapID;
            roomDataToSend["MapName"] = chosenMap.mapName;
            roomDataToSend["MapVersionNumber"] = chosenMap.mapVersionNumber.ToString();
            roomDataToSend["GameMode"] = ((int)chosenMode).ToString();
            roomDataToSend["MaxPlayers"] = maxPlayersTypes[selectedMaxPlayersListID].ToString();
            roomDataToSend["ServerName"] = roomNameToSend;
            roomDataToSend["ServerCreator"] = string.Empty;
            roomDataToSend["CurrentPing"] = string.Empty;
            roomDataToSend["BelongsToCreatorsClan"] = belongsToCreatorsClan.ToString();
            roomDataToSend["BelongsToClanID"] = "YES";
            roomDataToSend["BelongsToClanName"] = "YES";
            roomDataToSend["BelongsToClanTag"] = "YES";

            GameManager.currentGameMode = chosenMode;
            GameManager.isEditorServer = passedIsEditorServer;
            gameManager.roomNameToJoin = string.Empty;
            // The scene comes from selectedSceneName, set by the map picker or by the builder path
            // in ServerList.
            assetBundleSceneLoader.LoadScene(selectedSceneName, "SceneLoaded");
            loginTitleMessage = "Loading";
            displayScreenType = DisplayScreenTypes.LoadingMapProcessingScreen;
        }
    }

    /// <summary>
    /// One button per entry, the chosen one tinted green; returns the entry pressed, or the one
    /// chosen before.
    /// </summary>
    private int SelectionButtons(string[] passedEntries, int passedSelectedID, int passedWidth) {
        // A button click during this event changes the returned index, so the caller stores it and
        // the green tint moves on the next draw.
        GUILayout.BeginHorizontal();
        for (int i = 0; i < passedEntries.Length; i++) {
            if (i == passedSelectedID) GUI.contentColor = ColorsCustom.greenBright;
            if (GUILayout.Button(passedEntries[i], GUILayout.Width(passedWidth), GUILayout.Height(globalButtonHeight))) {
                passedSelectedID = i;
            }
            GUI.contentColor = Color.white;
        }
        GUILayout.EndHorizontal();
        return passedSelectedID;
    }

    /// <summary>
    /// Returns the GameMode as an index into the filter arrays, or -1 when the key is missing, not
    /// numeric or out of range. For example, "7" with five modes gives -1.
    /// </summary>
    private int RoomGameModeIndex(RoomInfo room) {
        int gameModeIndex;
        if (!room.RoomData.ContainsKey("GameMode") || !int.TryParse(room.RoomData["GameMode"], out gameModeIndex)) return -1;
        if (gameModeIndex < 0 || gameModeIndex >= GameManager.gameModeDisplayTypes.Length) return -1;
        return gameModeIndex;
    }

    /// <summary>
    /// Callers check for MaxPlayers before calling. A value that does not parse gives 0.
    /// </summary>
    private int RoomMaxPlayers(RoomInfo room) {
        int maxPlayers;
        int.TryParse(room.RoomData["MaxPlayers"], out maxPlayers);
        return maxPlayers;
    }

    /// <summary>
    /// The color is reset to white afterwards so later controls are not tinted.
    /// </summary>
    void ColoredLabel(string passedLabel, int passedWidth, Color passedColor) {
        GUI.contentColor = passedColor;
        GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        GUI.contentColor = Color.white;
    }

    /// <summary>
    /// Colors the label by game mode; NONE and any other mode are drawn white. contentColor is
    /// always reset to white at the end.
    /// </summary>
    void GameInfoLabel(string passedLabel, int passedWidth, GameManager.GameModeTypes passedGameMode) {
        if (passedGameMode == GameManager.GameModeTypes.SurvivalMMO) {
            GUI.contentColor = Color.yellow;
            GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        } else if (passedGameMode == GameManager.GameModeTypes.COOPSurvivalMMO) {
            GUI.contentColor = new Color(1f, 0.38f, 0.15f);
            GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        } else if (passedGameMode == GameManager.GameModeTypes.CTP) {
            GUI.contentColor = ColorsCustom.greenBright;
            GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        } else if (passedGameMode == GameManager.GameModeTypes.TDM) {
            GUI.contentColor = ColorsCustom.cyanBright;
            GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        } else {
            GUI.contentColor = Color.white;
            GUILayout.Label(passedLabel, GUILayout.Width(passedWidth));
        }

        GUI.contentColor = Color.white;
    }

}
