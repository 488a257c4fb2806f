using System.Linq;
using Example;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The start: login, the top navigation, and the graphics, controls and audio screens.</summary>
	public class MenuTests
	{
		public MenuTests() { Play.Scene(Scenes.StartScene); }

		/// <summary>
		/// This is read again on every access, because each scene reload replaces the menu
		/// instance.
		/// </summary>
		static GameManagerMenu Menu { get { return GameManagerMenu.thisInstance; } }

		[Fact]
		public void RegisterLoginAndGuestReachTheMenuOnTheLobby()
		{
			Assert.True(Play.Shows("[FORGOT PASSWORD]"));
			Play.Login("zoe", "pw", "REGISTER");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Deploy, Menu.displayScreenType);
			// A registered player's ID is expected to be "simple" followed by the username, and
			// the connection lands in the lobby room type.
			Assert.Equal("simplezoe", GameManager.yourPlayerID);
			Assert.Equal(GameManager.lobbyRoomType, GameManager.thisInstance.currentConnection.Room.RoomType);
			Assert.Equal("zoe", PlayerPrefs.GetString("username"));

			Play.Scene(Scenes.StartScene);
			Play.Login("alice", "x", "REGISTER");
			// The name alice already exists, so registering it fails with this message; logging in
			// with its password succeeds.
			Assert.Equal("The username is already taken", Menu.loginTitleMessage);
			Play.Login("alice", "secret");
			Assert.Equal("simplealice", GameManager.yourPlayerID);
			Assert.False(GameManager.isLoggedInAsGuest);

			Play.Scene(Scenes.StartScene);
			Play.Run("click GUEST");
			// Guests get an ID starting with Guest, and the check at the end expects every guest
			// login to get a new ID.
			Assert.StartsWith("Guest", GameManager.yourPlayerID);
			Assert.True(GameManager.isLoggedInAsGuest);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Deploy, Menu.displayScreenType);
			string firstGuest = GameManager.yourPlayerID;
			Play.Scene(Scenes.StartScene);
			Play.Run("click GUEST");
			Assert.NotEqual(firstGuest, GameManager.yourPlayerID);
		}

		[Fact]
		public void WrongPasswordIsRefusedWithItsMessage()
		{
			Play.Login("alice", "wrong");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.RegisterScreen, Menu.displayScreenType);
			Assert.True(Play.Shows("Invalid username or password"));
			// A refused login leaves the register screen up and opens no connection.
			Assert.Null(GameManager.thisInstance.currentConnection);
		}

		[Fact]
		public void AutoLoginUsesSavedDetailsAndRetriesEveryTenSeconds()
		{
			Play.Run("type usernameInputField alice", "type passwordInputField secret");
			Menu.autoLogin = true;
			Play.Run("click LOGIN");
			// With autoLogin on, the password is stored in PlayerPrefs along with the username.
			Assert.Equal("secret", PlayerPrefs.GetString("password"));

			// Setup followed by a raw level load mimics a fresh start, so only the saved
			// preferences can log the player in.
			Scenes.Setup();
			Engine.LoadLevel(Scenes.StartScene);
			Play.Frames(2);
			Assert.Equal("simplealice", GameManager.yourPlayerID);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Deploy, Menu.displayScreenType);

			// A wrong saved password makes the auto-login fail and brings up the retry screen.
			PlayerPrefs.SetString("password", "changed");
			Scenes.Setup();
			Engine.LoadLevel(Scenes.StartScene);
			Play.Frames(20);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.FailedLoginRetryingScreen, Menu.displayScreenType);
			Assert.True(Play.Shows("Login Attempt #1 Failed"));
			// Attempt 1 is still shown 100 frames in, and attempt 2 appears by frame 110.
			Play.Frames(80);
			Assert.True(Play.Shows("Login Attempt #1 Failed"));
			Play.Frames(10);
			Assert.True(Play.Shows("Login Attempt #2 Failed"));
		}

		[Fact]
		public void PasswordRecoveryForKnownAndUnknownNames()
		{
			Play.Run("click FORGOT PASSWORD", "type usernameInputField alice", "click Recover Password");
			Assert.Equal("Password recovery sent to your email", Menu.loginTitleMessage);
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.RegisterScreen, Menu.displayScreenType);
			// A successful recovery sends exactly one mail.
			Assert.Single(PlayerIOService.mails);
			Play.Run("click FORGOT PASSWORD", "type usernameInputField nobody", "click Recover Password");
			Assert.Equal("Unknown username or email", Menu.loginTitleMessage);
			PlayerIOService.AddAccount("zoe", "pw", string.Empty);
			Play.Run("click FORGOT PASSWORD", "type usernameInputField zoe", "click Recover Password");
			Assert.Equal("The account has no email address to send to", Menu.loginTitleMessage);
			// The unknown name and the account without an email each set a message but send no
			// mail, so the count stays at one.
			Assert.Single(PlayerIOService.mails);
		}

		[Fact]
		public void TopNavigationAndMainMenuButtons()
		{
			Play.Run("click GUEST", "click GRAPHICS");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.GraphicsOptions, Menu.displayScreenType);
			Play.Run("click MENU", "click CONTROLS");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Controls, Menu.displayScreenType);
			Play.Run("click MENU", "click AUDIO");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.Audio, Menu.displayScreenType);
			Play.Run("click CLAN");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.ClanMenu, Menu.displayScreenType);
			// Opening the clan screen is expected to send exactly these two requests, in this
			// order.
			Assert.Equal(new[] { "RequestClanMembersListOnline ", "RequestExtendedPlayerProfile " + GameManager.yourPlayerID }, GameManager.thisInstance.currentConnection.Sent.Select(m => m.ToString()));
			Play.Run("click VOICE");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.VoiceServerList, Menu.displayScreenType);
			Assert.Single(Menu.voiceRoomInfoList);
			// With no BuilderManager, the server-creator screen is expected to offer only a close
			// button, and closing it leaves nothing drawn.
			BuilderManager.instance = null;
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps;
			Play.Frames(2);
			Assert.True(Play.Shows("[CLOSE]"));
			Play.Run("click CLOSE");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.None, Menu.displayScreenType);
			Assert.Empty(GUI.Screen);
		}

		[Fact]
		public void GraphicsRowsWrapApplyAndReachTheControllers()
		{
			Play.Run("click GUEST");
			Application.LoadLevel(Scenes.GameMapScene);
			Play.Frames(2);
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.GraphicsOptions;
			// The numbers after the arrows pick a row. Stepping quality up from the top wraps to
			// Fastest, level 0, and stepping down from 0 wraps to 5; the game's cached quality
			// follows.
			Play.Run("click >#1");
			Assert.True(Play.Shows("Fastest"));
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.Equal(0, GameManager.cachedGameQuality);
			Play.Run("click <#1");
			Assert.Equal(5, QualitySettings.GetQualityLevel());
			Play.Run("click >#2");
			Assert.Equal(1, QualitySettings.masterTextureLimit);
			Play.Run("click >#4");
			Assert.Equal(30, Application.targetFrameRate);
			Play.Run("click <#8");
			Assert.Equal(8, QualitySettings.antiAliasing);
			Play.Run("click >#6");
			Assert.False(Play.Get<MobileBloom>("PlayerCamera").enabled);
			Play.Run("click <#7");
			Assert.False(Play.Get<glareFxCheapMobile>("PlayerCamera").enabled);
			Play.Run("click <#5");
			// The draw-distance row goes from 80 to 40, and one more step down wraps to 120, which
			// also shows the full building.
			Assert.Equal(40f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			Play.Run("click <#5");
			Assert.Equal(120f, Play.Get<SphereCollider>("TriggerInsideDetail").radius);
			Assert.True(Play.Get<Renderer>("BuildingFull").enabled);
			Play.Run("click >#3");
			Assert.Equal(new Color(0.3f, 0.3f, 0.3f), RenderSettings.ambientLight);
			// The shadow row's step is expected to show Off and set ambient light to 0.3 grey.
			Assert.True(Play.Shows("Off"));

			Play.Run("toggle 1", "toggle 2", "toggle 3");
			Assert.False(GameManager.allowEffectFog || GameManager.allowHealthIndicator || GameManager.allowBloodEffects);
			// On the AndroidAmazon target the blood toggle is hidden, leaving two toggles on the
			// screen.
			GameManager._currentBuildTarget = GameManager.BuildTargetTypes.AndroidAmazon;
			Play.Frames(2);
			Assert.False(Play.Shows("Blood"));
			Assert.Equal(2, GUI.Screen.Count(line => line.StartsWith("toggle")));
		}

		[Fact]
		public void ControlsTogglesAndSlidersStayInTheirRanges()
		{
			Play.Run("click GUEST", "click CONTROLS", "toggle 1", "toggle 2");
			Assert.True(GameManager.invertLook);
			Assert.False(GameManager.autoLeveling);
			Play.Run("slide 1 30", "slide 2 7.9", "slide 3 4", "slide 5 640");
			// Sliders clamp and round: sensitivity 30 is capped at 20, zoom 7.9 becomes 7, and the
			// scale and GUI offset keep 4 and 640.
			Assert.Equal(20f, GameManagerMenu.optionSensitivityMultiplier);
			Assert.Equal(7f, GameManagerMenu.optionZoomSensitivityMultiplier);
			Assert.Equal(4, Menu.optionScaleMultiplier);
			Assert.Equal(640f, GameManagerMenu.guiYOffset);
		}

		[Fact]
		public void AudioPlaysTheMapSongStopsItAndOffersVoiceOnlyInARoom()
		{
			Play.Run("click GUEST", "click AUDIO");
			// Opening the audio screen plays the map song at volume 0.5 on the GameManager object.
			Assert.Equal("Town x0.5 on GameManager", AudioSource.plays.Last());
			Play.Run("toggle 1");
			Assert.Equal("stop on GameManager", AudioSource.plays.Last());
			Assert.False(GameSoundManager.isInPlayMode);
			// After volume 0.2 is set while stopped, turning music back on plays the song at 0.2.
			Play.Run("slide 2 0.2", "toggle 1");
			Assert.Equal("Town x0.2 on GameManager", AudioSource.plays.Last());
			// Voice chat is only offered inside a voice room, so the toggle works once
			// joinedVoiceRoom is set.
			Assert.False(Play.Shows("Voice Chat"));
			GameManager.joinedVoiceRoom = true;
			Play.Run("toggle 2");
			Assert.False(GameManager.allowVoiceChat);
		}
	}
}
