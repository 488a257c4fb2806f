/*
 * Holds one player's state as public fields with no methods: identity and clan membership,
 * per-match and lifetime stats, moderation votes and reports, current servers, and references to
 * the Unity objects and network components tied to the player. Other code reads and writes these
 * fields directly, so nothing here keeps them consistent. Every string field starts empty rather
 * than null, and the GameObject, Transform and Rigidbody references start null until assigned.
 */
using UnityEngine;
public class PlayerProfile {
	public bool isAFK;
	/// <summary>
	/// A new profile starts as in the game, shown and dead, while isAFK starts false, until other
	/// code changes these flags.
	/// </summary>
	public bool isInThisGame = true;
	public bool showPlayer = true;
	public bool playerDead = true;
	public int teamID;
	public int groupID;
	public string playerID = string.Empty;
	public string playerName = string.Empty;
	public string playerClanID = string.Empty;
	public string playerClanName = string.Empty;
	public string playerClanTag = string.Empty;
	public string playerClanCreator = string.Empty;
	public string playerInviteClanID = string.Empty;
	public string playerInviteClanName = string.Empty;
	public string playerApplicationClanID = string.Empty;
	public string playerProfileDescription = string.Empty;
	/// <summary>
	/// Per-match kills, deaths and score are kept apart from the lifetime totals below, and nothing
	/// here updates one set from the other.
	/// </summary>
	public int kills;
	public int deaths;
	public int score;
	public int level;
	public int XP;
	public int totalKills;
	public int totalDeaths;
	public int totalNPCKills;
	public int serverKicks;
	public int serverKickVotes;
	public int serverIPBans;
	public int serverIPBanVotes;
	public int languageFlags;
	public int hackingFlags;
	public bool playerIsAGuest;
	public int playerClanRank;
	public int playerClanVoiceServers;
	public int playerClanVoiceServersRank;
	public int playerClanGameServers;
	public int playerClanGameServersRank;
	public bool voteServerKick;
	public bool voteServerIPBan;
	public bool reportLanguage;
	public bool reportHacking;
	public AnimationC animationComponent;
	public VoiceChatNetworkProxy playerVoiceNetworkProxy;
	public string playerCurrentGameServer = string.Empty;
	public string playerCurrentGameServerMode = string.Empty;
	public string playerCurrentGameServerMap = string.Empty;
	public string playerCurrentVoiceServer = string.Empty;
	public int playerVehicleType = 1;
	public GameObject playerGameObject;
	public Transform playerTransform;
	public Rigidbody playerRigidbody;
	public Quaternion targetLocalRotation;
	/// <summary>
	/// targetPosition starts at (20000, 0, 0) and targetRotation at zero until assigned, and
	/// targetSmoothing starts at 3.
	/// </summary>
	public Vector3 targetPosition = new Vector3(20000f, 0f, 0f);
	public Vector3 targetRotation = new Vector3(0f, 0f, 0f);
	public float targetSmoothing = 3f;
	public int playerStateShooting;
	public float lastMoveTime;
	public float time;
	public float dist;
	public NetworkPlayerSounds networkPlayerSounds;
	public NetworkNameTagController NameTagNetworkNameTagController;
	public NetworkNameTagController TeamIconNetworkNameTagController;
	public TextMesh TeamIconTextMesh;
	public NetworkVehicleManager playerNetworkVehicleManager;
} // class
