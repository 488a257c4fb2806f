using UnityEngine;
using System.Collections.Generic;

public partial class GameManagerMenu : MonoBehaviour 
{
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

	void GlobalProcessingScreen(int id)
	{
		GUILayout.Label(processingMessage);
			
		// The toggle only appears while processingMessage matches this literal exactly, so
		// rewording that message elsewhere hides the auto-login option.
		if (processingMessage == "Processing Account Login")
		{
			GUILayout.BeginHorizontal( );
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
	
	void GlobalFailedLoginRetryingScreen(int id)
	{
		loginAttempts++;
		GUILayout.Label("Login Attempt #" + loginAttempts + " Failed, Retrying in 10 seconds");

		GUI.DragWindow();
	}
	
	void GlobalDetectingAutoLoginScreen(int id)
	{
		GUILayout.Label("Detecting Auto Login Options");

		GUI.DragWindow();
	}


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
						gameManager.SendMessage("SwitchPlayerTeam");
					}
				}
			GUILayout.EndHorizontal();

		GUILayout.EndVertical();	
		GUI.DragWindow();
	}
	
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
	
	void ClanList(int id)
	{			
		GobalTopButtonsNavigation();

		// MENU ITEMS
		clanListPosition = GUILayout.BeginScrollView(clanListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
		GUILayout.BeginVertical();
		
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
		if ( GUILayout.Button(  "Largest Clans", GUILayout.Width(140), GUILayout.Height(globalButtonHeight) ) )
		{
			GameManager.thisInstance.RequestClanListByLargest();
			clanListPosition = new Vector2(0f, 0f);
		}
		GUILayout.EndHorizontal();

		listCounter = 0;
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
	
	void ClanCreator(int id)
	{	
		GobalTopButtonsNavigation();

		// MENU ITEMS
		GUILayout.BeginHorizontal();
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
			QualityManager.lightingQualitySelectedID--;
			
			if(QualityManager.lightingQualitySelectedID < 0)
			{
				QualityManager.lightingQualitySelectedID = QualityManager.lightingQuality.Length - 1;
			}
		}
		else
		{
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
			QualityManager.cameraDrawDistanceSelectedID--;
			
			if(QualityManager.cameraDrawDistanceSelectedID < 0)
			{
				QualityManager.cameraDrawDistanceSelectedID = QualityManager.cameraDrawDistance.Length - 1;
			}
		}
		else
		{
			QualityManager.cameraDrawDistanceSelectedID++;
			
			if(QualityManager.cameraDrawDistanceSelectedID > (QualityManager.cameraDrawDistance.Length - 1))
			{
				QualityManager.cameraDrawDistanceSelectedID = 0;
			}
		}
	}
}
