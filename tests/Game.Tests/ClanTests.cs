/*
 * Tests the clan menus, player profiles and moderation in the start scene after logging in as
 * alice. Each step clicks a labelled GUI button or types into a field, then checks the last
 * message sent to the server. Each step may also inject a server message and check the GUI text,
 * the menu screen or GameManager's static state that the reply fills in. Profile builds the
 * server's profile message for any player id, so one test can make alice the clan rank it needs
 * and also shape the profile of the player being viewed.
 */
using System.Linq;
using Example;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Clans, player profiles and moderation: the requests sent and the server's answers shown.</summary>
	public class ClanTests
	{
		public ClanTests()
		{
			Play.Scene(Scenes.StartScene);
			Play.Login("alice", "secret");
		}

		static GameManagerMenu Menu { get { return GameManagerMenu.thisInstance; } }
		/// <summary>
		/// Returns the newest message on the game connection as text, for example "LeaveClan" or
		/// "ClanPromote simplebob".
		/// </summary>
		static string LastSent() { return GameManager.thisInstance.currentConnection.Sent.Last().ToString(); }

		/// <summary>The server's profile of a player: level 5, 1200 XP, the given clan and ranks, on TownTDM and VoiceOne.</summary>
		static void Profile(string id, string clanID, int rank)
		{
			// The name is the id without "simple", so "simplebob" gives "bob". The clan id is
			// quoted so that an empty one still fills its slot, and the rank is sent three times
			// in a row.
			Play.Run("server ExtendedPlayerProfile " + id + " " + id.Replace("simple", string.Empty) + " 5 1200 \"" + clanID + "\" Wolves " + rank + " " + rank + " " + rank + " 10 3 50 1 2 3 4 5 6 TownTDM VoiceOne");
		}

		[Fact]
		public void ClanMenuWithoutAClanWithAnInviteAndInAClan()
		{
			Play.Run("click CLAN");
			// With no clan, the menu offers Create but not Join. After a ClanInvite arrives, Join
			// accepts that clan's id.
			Assert.True(Play.Shows("[CREATE CLAN]"));
			Assert.False(Play.Shows("[JOIN CLAN]"));
			Play.Run("server ClanInvite clan9 Wolves", "click JOIN CLAN");
			Assert.Equal("AcceptInviteToClan clan9", LastSent());

			// A profile for alice's own id sets yourClanID. At rank 2 she can leave the clan but
			// cannot see applications.
			Profile("simplealice", "clan9", 2);
			Assert.Equal("clan9", GameManager.yourClanID);
			Assert.True(Play.Shows("[LEAVE CLAN]"));
			Assert.False(Play.Shows("[CLAN APPLICATIONS]"));
			// In ClanMembers, each entry is an id followed by a name; clicking a member requests
			// that id's profile and switches to the profile screen.
			Play.Run("server ClanMembers 1 simplebob bob simplecat cat", "click 1: bob");
			Assert.Equal("RequestExtendedPlayerProfile simplebob", LastSent());
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.NetPlayerProfile, Menu.displayScreenType);

			Play.Run("click CLAN");
			// At rank 3 the applications button appears. DENY#2 acts on simpleeve, the second
			// applicant, and ACCEPT on simpledan, the first.
			Profile("simplealice", "clan9", 3);
			Play.Run("click CLAN APPLICATIONS");
			Assert.Equal("RequestClanApplications", LastSent());
			Play.Run("server ClanApplications simpledan simpleeve", "click DENY#2");
			Assert.Equal("DenyClanApplication simpleeve", LastSent());
			Play.Run("click ACCEPT");
			Assert.Equal("AcceptClanApplication simpledan", LastSent());
			Play.Run("click CLAN", "click LEAVE CLAN");
			Assert.Equal("LeaveClan", LastSent());
			Play.Run("click MEMBER LIST");
			Assert.Equal("RequestClanMembersListComplete clan9", LastSent());
			// The leading 1 marks how many of the listed members are online: bob shows online, and
			// cat shows offline and is the only key in the offline list.
			Play.Run("server ClanMembers 1 simplebob bob simplecat cat");
			Assert.True(Play.Shows("1 Online") && Play.Shows("1 Offline") && Play.Shows("[1: cat]"));
			Assert.Equal(new[] { "simplecat" }, GameManager.clanMembersListOffline.Keys);
		}

		[Fact]
		public void ClanListByLetterAndBySize()
		{
			Play.Run("click CLAN", "click VIEW LIST OF CLANS");
			// Each letter asks for the range from itself to the next letter. Z has no next letter,
			// so it sends "null".
			Assert.Equal("RequestClanListByAlphabet A B", LastSent());
			Play.Run("click K");
			Assert.Equal("RequestClanListByAlphabet K L", LastSent());
			Play.Run("click Z");
			Assert.Equal("RequestClanListByAlphabet Z null", LastSent());
			// A ClanList reply numbers the clans from 1. A later reply replaces the stored list,
			// leaving only Bears.
			Play.Run("server ClanList Wolves 12 Wasps 3");
			Assert.True(Play.Shows("# 2  -  3 Members  -  Wasps"));
			Play.Run("server ClanList Bears 40");
			Assert.Equal(new[] { "Bears" }, GameManager.clanList.Values);
			Play.Run("click Largest Clans");
			Assert.Equal("RequestClanListByLargest", LastSent());
			Play.Run("server ClanList Bears 40 \"Night Owls\" 7", "click PROFILE#2");
			// A clan name with a space is sent unquoted. The profile's lines follow the first five
			// lines of the screen: tag and name, member count, description and web site.
			Assert.Equal("RequestClanProfileByName Night Owls", LastSent());
			Play.Run("server ClanProfile c7 \"Night Owls\" NO \"We fly at night\" owls.example 7");
			Assert.Equal(new[] { "NO Night Owls", "7 Members", "Description:", "We fly at night", "Web Site:", "owls.example" }, GUI.Screen.Skip(5));
			Play.Run("click CLAN", "click VIEW LIST OF CLANS", "click PROFILE#1");
			// Opening another profile clears the old one, so nothing shows until the server
			// answers.
			Assert.Empty(GUI.Screen.Skip(5));
			Play.Run("server ClanProfile c1 Bears BEAR \"Big and slow\" bears.example 40");
			Assert.Equal(new[] { "BEAR Bears", "40 Members", "Description:", "Big and slow", "Web Site:", "bears.example" }, GUI.Screen.Skip(5));
			// IsModulo holds for 18 and 9 but not for 10, and it is false for 0.
			Assert.False(GameManager.IsModulo(0, 9));
			Assert.True(GameManager.IsModulo(18, 9));
			Assert.False(GameManager.IsModulo(10, 9));
		}

		[Fact]
		public void ClanCreatorCapsLengthsAndWaitsForTheServer()
		{
			Play.Run("click CLAN", "click CREATE CLAN", "type clanNameInputField TheLongestClanNameEverWritten", "type clanTagInputField WOLFS", "type clanWebSiteInputField w.example", "type clanDescriptionInputField We howl");
			Play.Run("click CREATE CLAN");
			// The name is cut to 22 characters and the tag to 4. The fields go out in the order
			// name, tag, description, web site. The Create button stays hidden until the server's
			// Status reply, whose text is then shown.
			Assert.Equal("CreateClan TheLongestClanNameEver WOLF We howl w.example", LastSent());
			Assert.False(Play.Shows("[CREATE CLAN]"));
			Play.Run("server Status Created");
			Assert.True(Play.Shows("[CREATE CLAN]"));
			Assert.True(Play.Shows("Created"));
			Play.Run("click BACK");
			Assert.Equal(GameManagerMenu.DisplayScreenTypes.ClanMenu, Menu.displayScreenType);
		}

		[Fact]
		public void ProfileShowsStatsAndClanActionsByRank()
		{
			// Alice is given rank 4 in clan9 while viewing bob, who has rank 1 in the same clan.
			// His stats show, and CLAN#3 opens the clan actions for him.
			Profile("simplealice", "clan9", 4);
			Menu.netPlayerProfileID = "simplebob";
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			Profile("simplebob", "clan9", 1);
			Assert.True(Play.Shows("Rank: 5") && Play.Shows("Kills: 10") && Play.Shows("Reported: 11") && Play.Shows(" - Trusted"));

			Play.Run("click CLAN#3");
			Play.Run("click CLAN PROMOTE");
			Assert.Equal("ClanPromote simplebob", LastSent());
			Play.Run("click GAME SERVERS DEMOTE");
			Assert.Equal("ClanGameServersDemote simplebob", LastSent());
			Play.Run("click VOICE CHAT PROMOTE");
			Assert.Equal("ClanVoiceServersPromote simplebob", LastSent());
			int sent = GameManager.thisInstance.currentConnection.Sent.Count;
			// The first kick click only asks for confirmation and sends nothing. The confirm
			// button sends the kick.
			Play.Run("click KICK FROM CLAN");
			Assert.Equal(sent, GameManager.thisInstance.currentConnection.Sent.Count);
			Play.Run("click CONFIRM: KICK FROM CLAN");
			Assert.Equal("KickFromClan simplebob", LastSent());

			// Once bob has no clan, his profile offers an invite instead.
			Profile("simplebob", string.Empty, 0);
			Play.Run("click INVITE TO CLAN");
			Assert.Equal("InviteToClan simplebob", LastSent());

			Play.Run("click JOIN", "click JOIN THEIR VOICE CHAT SERVER");
			Assert.Equal("VoiceOne", GameManager.thisInstance.voiceConnection.Room.Id);
			// On the Kongregate web player build, joining voice chat is refused with a message
			// instead of connecting.
			GameManager._currentBuildTarget = GameManager.BuildTargetTypes.WebPlayerKongregate;
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			Play.Run("click JOIN THEIR VOICE CHAT SERVER");
			Assert.Equal("Voice Chat is for Mobile Only", Menu.loginTitleMessage);
		}

		[Fact]
		public void GuestsNeitherHaveNorSeeProfiles()
		{
			// Ids beginning "Guest" have no profile. Logged in as a guest, a player's profile
			// stays hidden even after the server sends it.
			Menu.netPlayerProfileID = "Guest123";
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			Play.Frames(2);
			Assert.True(Play.Shows("Guests do not have Profiles."));
			Play.Scene(Scenes.StartScene);
			Play.Run("click GUEST");
			Menu.netPlayerProfileID = "simplebob";
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			Profile("simplebob", "clan9", 1);
			Assert.True(Play.Shows("Guests do not have Profile Access."));
			Assert.False(Play.Shows("Rank: 5"));
		}

		[Fact]
		public void ReportsAndVotesOnceEachWhileAllowancesLast()
		{
			// Joining a game server makes alice its admin, as the ServerInfo reply names her.
			// Admin kick and IP ban go straight to the server.
			Play.Run("click GAME SERVERS", "click JOIN", "server PlayerJoined simplebob bob 2", "server PlayerJoined simplecat cat 2", "server ServerInfo simplealice clan1");
			Menu.netPlayerProfileID = "simplebob";
			Menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			Profile("simplebob", "clan1", 1);
			Play.Run("click REPORT", "click ADMIN KICK");
			Assert.Equal("AdminServerKick simplebob", LastSent());
			Play.Run("click ADMIN IP BAN");
			Assert.Equal("AdminServerIPBan simplebob", LastSent());
			// A kick vote hides its button and leaves kickVoteRequests at 2.
			Play.Run("click VOTE KICK");
			Assert.Equal("VoteServerKick simplebob", LastSent());
			Assert.False(Play.Shows("[VOTE KICK]"));
			Assert.Equal(2, GameManager.kickVoteRequests);
			Play.Run("click REPORT HACKING");
			Assert.Equal("ReportHacking simplebob", LastSent());

			// With no language reports left and another player as the server's creator, both the
			// language report button and admin kick disappear.
			GameManager.languageFlagRequests = 0;
			GameManager.thisInstance.gameServerCreator = "simpledave";
			Play.Frames(2);
			Assert.False(Play.Shows("[REPORT LANGUAGE]"));
			Assert.False(Play.Shows("[ADMIN KICK]"));

			// On the voice server, admin and vote actions go over the voice connection instead.
			// VOTE IP BAN#2 is the second button with that label, and after it banVoteRequests
			// reads 2.
			Play.Run("send GameManager VoiceLoaded", "server VoicePlayerJoined simplebob bob 1", "server VoiceServerInfo simplealice");
			Play.Run("click ADMIN KICK");
			Assert.Equal("AdminVoiceServerKick simplebob", GameManager.thisInstance.voiceConnection.Sent.Last().ToString());
			Play.Run("click VOTE IP BAN#2");
			Assert.Equal("VoteVoiceServerIPBan simplebob", GameManager.thisInstance.voiceConnection.Sent.Last().ToString());
			Assert.Equal(2, GameManager.banVoteRequests);
		}
	}
}
