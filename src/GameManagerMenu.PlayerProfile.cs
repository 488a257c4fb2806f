/*
 * Draws the profile window for the player whose ID is held in netPlayerProfileID, using Unity's
 * immediate-mode GUI, so the whole method runs again on every GUI event and rebuilds the layout
 * each time. It reads cached data from GameManager.extendedPlayerProfiles, GameManager.players and
 * GameManager.voicePlayers, and turns button presses into calls on gameManager or
 * GameManager.thisInstance. Which action panel (join, report or clan) appears under the stats
 * depends on currentDisplayProfileType, which the three toggle buttons set. Most actions only send
 * a request and set loginTitleMessage, which the title label shows as feedback on the next redraw.
 */
using UnityEngine;

public partial class GameManagerMenu : MonoBehaviour {
	/// <summary>
	/// The int parameter fits the GUI.Window callback shape, which the GUI.DragWindow call at the
	/// end also points to. Every Begin* layout call below is matched by an End* call on the same
	/// path, and IMGUI needs that balance to lay out the controls.
	/// </summary>
	void NetPlayerProfile(int id)
	{
		// Draws the shared top navigation before the scroll view opens, so it stays outside the
		// scrolled area.
		GobalTopButtonsNavigation();
		
		// The scroll offset is kept in a field, so the list keeps its scroll position between
		// calls.
		playerProfileListPosition = GUILayout.BeginScrollView(playerProfileListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
		GUILayout.Label(loginTitleMessage);
		// Both guest checks write GameManager.showProfiles, and the second one runs last, so a
		// guest viewer always ends with false even when the viewed player is also a guest.
		if(netPlayerProfileID.StartsWith("Guest"))
		{
			GUILayout.Label("Guests do not have Profiles.");
			GameManager.showProfiles = true;
		}
		if(GameManager.yourPlayerID.StartsWith("Guest"))
		{
			GUILayout.Label("Guests do not have Profile Access.");
			GameManager.showProfiles = false;
		}
		// The stats block needs both a cached extended profile and showProfiles to be true. If the
		// profile has not arrived yet, only the title, the toggles and any report actions are
		// drawn.
		if(GameManager.extendedPlayerProfiles.ContainsKey(netPlayerProfileID) && GameManager.showProfiles)
		{
			GUILayout.BeginHorizontal();
			
			GUILayout.BeginVertical();
			// Every occurrence of the two substrings is removed before the name is shown. For
			// example, "simpleBob" is shown as "Bob".
			tempPlayerID = GameManager.extendedPlayerProfiles[netPlayerProfileID].playerName;
			tempPlayerID = tempPlayerID.Replace("simple", "");
			tempPlayerID = tempPlayerID.Replace("kong", "");
			GUILayout.Label(tempPlayerID);
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Rank: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].level.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Score: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].XP.ToString());
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginHorizontal();
			
			//CLAN ACCESS
			if(GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID != "" &&
				GUILayout.Button("CLAN", GUILayout.Width(40.0f), GUILayout.Height(globalButtonHeight)))
			{
				// The clan button appears only when playerClanID is not empty, because the button
				// is the last operand of the &&. Pressing it hides profiles, asks for the clan's
				// profile and switches the screen, so this window is not drawn with the old data
				// afterwards.
				loginTitleMessage = "Processing Clan Profile Request";
				GameManager.showProfiles = false;
				GameManager.thisInstance.RequestClanProfile(GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID);
				displayScreenType	=	DisplayScreenTypes.ClanProfile;
			}
			
			GUILayout.BeginVertical();
			GUILayout.Label("" + GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanName);
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			// Each clan rank is used as an index into PermissionRankTypes, so a rank outside that
			// table's range would throw while the window is drawn.
			GUILayout.Label(" - " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanRank] + "");
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label(" - Server: " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanGameServersRank] + "");
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label(" - Voice: " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanVoiceServersRank] + "");
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginHorizontal();
			
			GUILayout.BeginVertical();
			GUILayout.Label("Kills: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].kills.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Deaths: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].deaths.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("NPC Kills: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].totalNPCKills.ToString());
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginHorizontal();
			
			GUILayout.BeginVertical();
			GUILayout.Label("Kicked: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].serverKicks.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Kick Votes: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].serverKickVotes.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Banned: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].serverIPBans.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			GUILayout.Label("Ban Votes: " + GameManager.extendedPlayerProfiles[netPlayerProfileID].serverIPBanVotes.ToString());
			GUILayout.EndVertical();
			
			GUILayout.Space(5.0f);
			
			GUILayout.BeginVertical();
			// Shows one combined count: hackingFlags plus languageFlags. For example, 2 hacking
			// and 3 language flags are shown as "Reported: 5".
			GUILayout.Label("Reported: " + (GameManager.extendedPlayerProfiles[netPlayerProfileID].hackingFlags + GameManager.extendedPlayerProfiles[netPlayerProfileID].languageFlags).ToString());
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
		}
		
		globalButtonWidth_assigned = globalButtonWidth_3;
		GUILayout.BeginHorizontal();
		// Each of the three toggles opens its panel, or closes it back to None if that panel is
		// already open. Pressing a different toggle just switches panels, so only one panel shows
		// at a time.
		if(GUILayout.Button("JOIN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
		{
			if(currentDisplayProfileType == DisplayProfileTypes.Join)
			{
				currentDisplayProfileType = DisplayProfileTypes.None;
			}else
			{
				currentDisplayProfileType = DisplayProfileTypes.Join;
			}
		}
		GUILayout.Space(10.0f);
		if(GUILayout.Button("REPORT", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
		{
			if(currentDisplayProfileType == DisplayProfileTypes.Report)
			{
				currentDisplayProfileType = DisplayProfileTypes.None;
			}else
			{
				currentDisplayProfileType = DisplayProfileTypes.Report;
			}
		}
		GUILayout.Space(10.0f);
		if(GUILayout.Button("CLAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
		{
			if(currentDisplayProfileType == DisplayProfileTypes.Clan)
			{
				currentDisplayProfileType = DisplayProfileTypes.None;
			}else
			{
				currentDisplayProfileType = DisplayProfileTypes.Clan;
			}
		}
		GUILayout.EndHorizontal();
		
		// The join and clan panels need the extended profile to be present. The report panel
		// further down checks the live player tables instead.
		if(GameManager.extendedPlayerProfiles.ContainsKey(netPlayerProfileID) && GameManager.showProfiles)
		{
			if(currentDisplayProfileType == DisplayProfileTypes.Join)
			{
				globalButtonWidth_assigned = globalButtonWidth_1;
				
				// The voice-join button is drawn only when the player has both a current game
				// server and a current voice server recorded. The button sits last in the
				// condition, so it does not exist unless both are filled.
				if(GameManager.extendedPlayerProfiles[netPlayerProfileID].playerCurrentGameServer != "" &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerCurrentVoiceServer != "" &&
					GUILayout.Button("JOIN THEIR VOICE CHAT SERVER", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
				{
					// On the web-player build target checked here, no join takes place, and all
					// three message fields are set to the same notice. On other targets, the room
					// name is stored before VoiceLoaded is called, so that call can read it.
					if(gameManager.currentBuildTarget == GameManager.BuildTargetTypes.WebPlayerKongregate)
					{
						loginTitleMessage = "Voice Chat is for Mobile Only";
						processingTypeMessage = "Voice Chat is for Mobile Only";
						processingMessage = "Voice Chat is for Mobile Only";
					}
					else
					{
						gameManager.voiceRoomNameToJoin = GameManager.extendedPlayerProfiles[netPlayerProfileID].playerCurrentVoiceServer;
						loginTitleMessage = "Loading";
						displayScreenType = DisplayScreenTypes.VoiceMenu;
						gameManager.VoiceLoaded();
					}
				}
			}
			
			if(currentDisplayProfileType == DisplayProfileTypes.Clan)
			{
				// Each of the three promote/demote rows requires your own rank in that area to be
				// at least 4 and the viewed player to be in your clan. You can promote yourself,
				// but the demote button is hidden when the profile is your own.
				if(GameManager.yourClanRank >= 4 &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID == GameManager.yourClanID)
				{
					GUILayout.Label("Clan Rank: " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanRank] + "");
					globalButtonWidth_assigned = globalButtonWidth_2;
					GUILayout.BeginHorizontal();
					if(GUILayout.Button("CLAN PROMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.ClanPromote(netPlayerProfileID);
						loginTitleMessage = "Promote Request Sent";
					}
					if(netPlayerProfileID != GameManager.yourPlayerID)
					{
						GUILayout.Space(10.0f);
						if(GUILayout.Button("CLAN DEMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							gameManager.ClanDemote(netPlayerProfileID);
							loginTitleMessage = "Demote Request Sent";
						}
					}
					GUILayout.EndHorizontal();
				}
				
				if(GameManager.yourClanGameServersRank >= 4 &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID == GameManager.yourClanID)
				{
					GUILayout.Label("Clan Game Servers Rank: " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanGameServersRank] + "");
					globalButtonWidth_assigned = globalButtonWidth_2;
					GUILayout.BeginHorizontal();
					if(GUILayout.Button("GAME SERVERS PROMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.ClanGameServersPromote(netPlayerProfileID);
						loginTitleMessage = "Promote Request Sent";
					}
					if(netPlayerProfileID != GameManager.yourPlayerID)
					{
						GUILayout.Space(10.0f);
						if(GUILayout.Button("GAME SERVERS DEMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							gameManager.ClanGameServersDemote(netPlayerProfileID);
							loginTitleMessage = "Demote Request Sent";
						}
					}
					GUILayout.EndHorizontal();
				}
				
				if(GameManager.yourClanVoiceServersRank >= 4 &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID == GameManager.yourClanID)
				{
					GUILayout.Label("Clan Voice Chat Servers Rank: " + GameManager.PermissionRankTypes[GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanVoiceServersRank] + "");
					globalButtonWidth_assigned = globalButtonWidth_2;
					GUILayout.BeginHorizontal();
					if(GUILayout.Button("VOICE CHAT PROMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.ClanVoiceServersPromote(netPlayerProfileID);
						loginTitleMessage = "Promote Request Sent";
					}
					if(netPlayerProfileID != GameManager.yourPlayerID)
					{
						GUILayout.Space(10.0f);
						if(GUILayout.Button("VOICE CHAT DEMOTE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							gameManager.ClanVoiceServersDemote(netPlayerProfileID);
							loginTitleMessage = "Demote Request Sent";
						}
					}
					GUILayout.EndHorizontal();
				}
				
				globalButtonWidth_assigned = globalButtonWidth_1;
				GUILayout.BeginHorizontal();
				// These are exclusive branches, and invite is checked first. You can invite a
				// clanless player other than yourself if your clan rank is at least 3. Otherwise
				// you can kick a member of your own clan whose rank is strictly lower than yours.
				// For example, rank 4 can kick rank 3 but not rank 4.
				if(GameManager.yourClanRank >= 3 &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID == "" &&
					netPlayerProfileID != GameManager.yourPlayerID)
				{
					if(GUILayout.Button("INVITE TO CLAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.InviteToClan(netPlayerProfileID);
						loginTitleMessage = "Invite Request Sent";
					}
				}else
				if(GameManager.yourClanRank > GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanRank &&
					GameManager.extendedPlayerProfiles[netPlayerProfileID].playerClanID == GameManager.yourClanID &&
					netPlayerProfileID != GameManager.yourPlayerID)
				{
					// Kicking takes two presses. showingConfirmKick is a field, so the choice made
					// in one frame carries into the next, where the button pair is drawn in place
					// of the single kick button. Cancel and confirm both reset the flag.
					if(!showingConfirmKick)
					{
						if(GUILayout.Button("KICK FROM CLAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							showingConfirmKick = true;
						}
					}else
					{
						globalButtonWidth_assigned = globalButtonWidth_2;
						if(GUILayout.Button("CANCEL KICK", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							showingConfirmKick = false;
						}
						GUILayout.Space(10.0f);
						if(GUILayout.Button("CONFIRM: KICK FROM CLAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
						{
							gameManager.KickFromClan(netPlayerProfileID);
							loginTitleMessage = "Kick Request Sent";
							showingConfirmKick = false;
						}
					}
				}
				GUILayout.EndHorizontal();
			}
		}
		
		// The report actions depend on whether the player is present in the game-server table and
		// in the voice-server table. Either block, both or neither may be drawn.
		if(currentDisplayProfileType == DisplayProfileTypes.Report)
		{
			if(GameManager.players.ContainsKey(netPlayerProfileID) && GameManager.showProfiles)
			{
				GUILayout.Label("Game Server");
				globalButtonWidth_assigned = globalButtonWidth_2;
				GUILayout.BeginHorizontal();
				// Admin buttons appear for the server's creator, or for a member of the server's
				// clan whose game-server rank meets the separate kick or ban threshold. Since kick
				// and ban have their own thresholds, a player may see only one of them.
				if(GameManager.thisInstance.gameServerCreator == GameManager.yourPlayerID ||
					(GameManager.gameServerClanID == GameManager.yourClanID && GameManager.yourClanGameServersRank >= GameManager.kickRankRequired))
				{
					if(GUILayout.Button("ADMIN KICK", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.AdminServerKick(netPlayerProfileID);
						loginTitleMessage = "KICK COMMAND SENT";
					}
					GUILayout.Space(10.0f);
				}
				if(GameManager.thisInstance.gameServerCreator == GameManager.yourPlayerID ||
					(GameManager.gameServerClanID == GameManager.yourClanID && GameManager.yourClanGameServersRank >= GameManager.banIPRankRequired))
				{
					if(GUILayout.Button("ADMIN IP BAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.AdminServerIPBan(netPlayerProfileID);
						loginTitleMessage = "BAN COMMAND SENT";
					}
				}
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				// The local vote flag is set before the request is sent, so the button is gone on
				// the next redraw and a second vote from this entry is blocked. A vote also needs
				// the matching GameManager request counter to be above zero, and this code does
				// not decrement that counter.
				if(GameManager.players[netPlayerProfileID].voteServerKick == false &&
					GameManager.kickVoteRequests > 0)
				{
					if(GUILayout.Button("VOTE KICK", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						GameManager.players[netPlayerProfileID].voteServerKick = true;
						gameManager.VoteServerKick(netPlayerProfileID);
						loginTitleMessage = "KICK VOTE SENT";
					}
					GUILayout.Space(10.0f);
				}
				// Here the button is the last operand of the &&, so when the flag or the counter
				// rules it out, nothing is drawn. The trailing space exists only after the first
				// button of each row.
				if(GameManager.players[netPlayerProfileID].voteServerIPBan == false &&
					GameManager.banVoteRequests > 0 &&
					GUILayout.Button("VOTE IP BAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
				{
					GameManager.players[netPlayerProfileID].voteServerIPBan = true;
					gameManager.VoteServerIPBan(netPlayerProfileID);
					loginTitleMessage = "BAN VOTE SENT";
				}
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				// Reports follow the same pattern as votes: the per-player flag hides the button
				// once it has been used, and languageFlagRequests or hackingFlagRequests must be
				// above zero.
				if(GameManager.players[netPlayerProfileID].reportLanguage == false &&
					GameManager.languageFlagRequests > 0)
				{
					if(GUILayout.Button("REPORT LANGUAGE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						GameManager.players[netPlayerProfileID].reportLanguage = true;
						gameManager.ReportLanguage(netPlayerProfileID);
						loginTitleMessage = "Processing";
					}
					GUILayout.Space(10.0f);
				}
				if(GameManager.players[netPlayerProfileID].reportHacking == false &&
					GameManager.hackingFlagRequests > 0 &&
					GUILayout.Button("REPORT HACKING", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
				{
					GameManager.players[netPlayerProfileID].reportHacking = true;
					gameManager.ReportHacking(netPlayerProfileID);
					loginTitleMessage = "Processing";
				}
				GUILayout.EndHorizontal();
				GUILayout.Space(5.0f);
			}
			
			// This is the voice-server copy of the game-server block. Creator status comes from
			// voiceServerCreator, rank comes from yourClanVoiceServersRank, and the votes go
			// through the voice-specific calls. The language and hacking reports call the same
			// methods as on the game server, but they set flags on the voicePlayers entry.
			if(GameManager.voicePlayers.ContainsKey(netPlayerProfileID) && GameManager.showProfiles)
			{
				GUILayout.Label("Voice Chat Server");
				globalButtonWidth_assigned = globalButtonWidth_2;
				GUILayout.BeginHorizontal();
				if(GameManager.voiceServerCreator == GameManager.yourPlayerID ||
					(GameManager.gameServerClanID == GameManager.yourClanID && GameManager.yourClanVoiceServersRank >= GameManager.kickRankRequired))
				{
					if(GUILayout.Button("ADMIN KICK", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.AdminVoiceServerKick(netPlayerProfileID);
						loginTitleMessage = "KICK COMMAND SENT";
					}
					GUILayout.Space(10.0f);
				}
				if(GameManager.voiceServerCreator == GameManager.yourPlayerID ||
					(GameManager.gameServerClanID == GameManager.yourClanID && GameManager.yourClanVoiceServersRank >= GameManager.banIPRankRequired))
				{
					if(GUILayout.Button("ADMIN IP BAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						gameManager.AdminVoiceServerIPBan(netPlayerProfileID);
						loginTitleMessage = "BAN COMMAND SENT";
					}
				}
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				if(GameManager.voicePlayers[netPlayerProfileID].voteServerKick == false &&
					GameManager.kickVoteRequests > 0)
				{
					if(GUILayout.Button("VOTE KICK", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						GameManager.voicePlayers[netPlayerProfileID].voteServerKick = true;
						gameManager.VoteVoiceServerKick(netPlayerProfileID);
						loginTitleMessage = "KICK VOTE SENT";
					}
					GUILayout.Space(10.0f);
				}
				if(GameManager.voicePlayers[netPlayerProfileID].voteServerIPBan == false &&
					GameManager.banVoteRequests > 0 &&
					GUILayout.Button("VOTE IP BAN", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
				{
					GameManager.voicePlayers[netPlayerProfileID].voteServerIPBan = true;
					gameManager.VoteVoiceServerIPBan(netPlayerProfileID);
					loginTitleMessage = "BAN VOTE SENT";
				}
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				if(GameManager.voicePlayers[netPlayerProfileID].reportLanguage == false &&
					GameManager.languageFlagRequests > 0)
				{
					if(GUILayout.Button("REPORT LANGUAGE", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
					{
						GameManager.voicePlayers[netPlayerProfileID].reportLanguage = true;
						gameManager.ReportLanguage(netPlayerProfileID);
						loginTitleMessage = "Processing";
					}
					GUILayout.Space(10.0f);
				}
				if(GameManager.voicePlayers[netPlayerProfileID].reportHacking == false &&
					GameManager.hackingFlagRequests > 0 &&
					GUILayout.Button("REPORT HACKING", GUILayout.Width(globalButtonWidth_assigned), GUILayout.Height(globalButtonHeight)))
				{
					GameManager.voicePlayers[netPlayerProfileID].reportHacking = true;
					gameManager.ReportHacking(netPlayerProfileID);
					loginTitleMessage = "Processing";
				}
				GUILayout.EndHorizontal();
			}
		}
		
		// Closing the scroll view here balances the BeginScrollView call at the top. It has to
		// come before DragWindow, because that call lets the user drag the window by any part of
		// it that no control has used.
		GUILayout.EndScrollView();
		GUI.DragWindow();
	}
}
