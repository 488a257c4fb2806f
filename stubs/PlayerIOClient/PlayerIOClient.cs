// Stand-in for the PlayerIO client and service: accounts, rooms whose connections keep what the client sends, and BigDB tables with indexes, all in process. The game server itself is not rebuilt: the host or a test sends its messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlayerIOClient
{
	public delegate void Callback();
	public delegate void Callback<T>(T value);
	public delegate void MessageReceivedEventHandler(object sender, Message e);
	public delegate void DisconnectEventHandler(object sender, string message);

	public class PlayerIOError : Exception
	{
		public PlayerIOError(string message) : base(message) { }
		public override string ToString() { return Message; }
	}

	/// <summary>The service's state: accounts, rooms and tables. Host and tests reach it here.</summary>
	public static class PlayerIOService
	{
		internal static readonly Dictionary<string, string[]> accounts = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
		public static readonly List<Room> rooms = new List<Room>();
		internal static readonly Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
		internal static readonly Dictionary<string, string> indexes = new Dictionary<string, string>();
		/// <summary>Recovery mails the service has sent, one line each.</summary>
		public static readonly List<string> mails = new List<string>();

		/// <summary>Seconds the service takes to answer; at 0 every answer comes at once, inside the call.</summary>
		public static float latency;
		static readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();

		public static void Reset() { accounts.Clear(); rooms.Clear(); tables.Clear(); indexes.Clear(); mails.Clear(); pending.Clear(); latency = 0; }
		/// <summary>The player's process ended: its connections close and its unanswered requests are dropped; accounts, rooms and tables stay.</summary>
		public static void DropClients() { foreach (Room room in rooms) foreach (Connection c in room.Connections) c.Disconnect(); pending.Clear(); }

		internal static void Answer(Action answer)
		{
			// With latency at 0 the callback runs inside the request call, before that call
			// returns, unlike PlayerIO's client, whose callbacks come only after the call has
			// returned.
			if (latency <= 0) { answer(); return; }
			pending.Add(new KeyValuePair<float, Action>(UnityEngine.Time.time + latency, answer));
			UnityEngine.Engine.FrameCallbacks -= Deliver;
			UnityEngine.Engine.FrameCallbacks += Deliver;
		}

		static void Deliver()
		{
			foreach (KeyValuePair<float, Action> entry in pending.ToArray())
				if (UnityEngine.Time.time >= entry.Key) { pending.Remove(entry); entry.Value(); }
		}
		/// <summary>An account that exists before the game starts.</summary>
		public static void AddAccount(string username, string password, string email) { accounts[username] = new[] { password, email }; }
		/// <summary>A room that other players already run.</summary>
		public static Room AddRoom(string id, string roomType, int onlineUsers, Dictionary<string, string> roomData)
		{
			Room room = new Room { Id = id, RoomType = roomType, RoomData = roomData, seededUsers = onlineUsers };
			rooms.Add(room);
			return room;
		}
		/// <summary>An index of the table on one property, as set up in the service's admin panel.</summary>
		public static void DefineIndex(string table, string index, string property) { indexes[table + "/" + index] = property; }
		public static Room FindRoom(string id) { return rooms.FirstOrDefault(r => r.Id == id); }

		internal static Dictionary<string, DatabaseObject> Table(string name)
		{
			Dictionary<string, DatabaseObject> table;
			if (!tables.TryGetValue(name, out table)) tables[name] = table = new Dictionary<string, DatabaseObject>();
			return table;
		}
	}

	public static class PlayerIO
	{
		public static class QuickConnect
		{
			/// <summary>The account of that username or (non-empty) email; its Key is null when there is none.</summary>
			static KeyValuePair<string, string[]> FindAccount(string usernameOrEmail)
			{
				return PlayerIOService.accounts.FirstOrDefault(a => string.Equals(a.Key, usernameOrEmail, StringComparison.OrdinalIgnoreCase) || (a.Value[1] != string.Empty && string.Equals(a.Value[1], usernameOrEmail, StringComparison.OrdinalIgnoreCase)));
			}

			/// <summary>
			/// The gameId is ignored in this stub, so every game shares one account list, whereas
			/// PlayerIO keeps accounts per game.
			/// </summary>
			public static void SimpleRegister(string gameId, string username, string password, string email, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
			{
				PlayerIOService.Answer(() =>
				{
					if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) { errorCallback(new PlayerIOError("Username and password are required")); return; }
					if (PlayerIOService.accounts.ContainsKey(username)) { errorCallback(new PlayerIOError("The username is already taken")); return; }
					PlayerIOService.accounts[username] = new[] { password, email ?? string.Empty };
					successCallback(new Client("simple" + username));
				});
			}

			public static void SimpleConnect(string gameId, string usernameOrEmail, string password, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
			{
				PlayerIOService.Answer(() =>
				{
					KeyValuePair<string, string[]> account = FindAccount(usernameOrEmail);
					if (account.Key == null || account.Value[0] != password) { errorCallback(new PlayerIOError("Invalid username or password")); return; }
					successCallback(new Client("simple" + account.Key));
				});
			}

			public static void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback, Callback<PlayerIOError> errorCallback)
			{
				PlayerIOService.Answer(() =>
				{
					KeyValuePair<string, string[]> account = FindAccount(usernameOrEmail);
					if (account.Key == null) { errorCallback(new PlayerIOError("Unknown username or email")); return; }
					if (account.Value[1] == string.Empty) { errorCallback(new PlayerIOError("The account has no email address to send to")); return; }
					PlayerIOService.mails.Add("recovery mail for " + account.Key + " to " + account.Value[1]);
					successCallback();
				});
			}
		}

		/// <summary>Connects a user by ID with no password: the guest login.</summary>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				// Only an empty userId fails here: connectionId, auth and partnerId are ignored,
				// whereas PlayerIO checks the connection's authentication settings and can require
				// an auth value.
				if (string.IsNullOrEmpty(userId)) { errorCallback(new PlayerIOError("A user ID is required")); return; }
				successCallback(new Client(userId));
			});
		}
	}

	public class Client
	{
		public readonly string ConnectUserId;
		public readonly BigDB BigDB;
		public readonly Multiplayer Multiplayer;
		internal Client(string userId) { ConnectUserId = userId; BigDB = new BigDB(); Multiplayer = new Multiplayer(this); }
	}

	public class RoomInfo
	{
		public string Id;
		public string RoomType;
		public int OnlineUsers;
		public Dictionary<string, string> RoomData = new Dictionary<string, string>();
	}

	/// <summary>A room on the service: its info and its connections.</summary>
	public class Room : RoomInfo
	{
		public readonly List<Connection> Connections = new List<Connection>();
		internal int seededUsers;
		internal RoomInfo Snapshot() { return new RoomInfo { Id = Id, RoomType = RoomType, OnlineUsers = seededUsers + Connections.Count(c => c.Connected), RoomData = new Dictionary<string, string>(RoomData) }; }
		/// <summary>The game server's side: sends the message to every connection of the room.</summary>
		public void Broadcast(Message message) { foreach (Connection c in Connections.ToArray()) c.Deliver(message); }
	}

	public class Multiplayer
	{
		readonly Client client;
		internal Multiplayer(Client client) { this.client = client; }

		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				Room room = string.IsNullOrEmpty(roomId) ? null : PlayerIOService.FindRoom(roomId);
				if (room == null)
				{
					// The visible argument is ignored, so every room made here shows up in
					// ListRooms, whereas PlayerIO lists only rooms created as visible.
					room = new Room { Id = string.IsNullOrEmpty(roomId) ? "Room" + (PlayerIOService.rooms.Count + 1) : roomId, RoomType = roomType, RoomData = roomData != null ? new Dictionary<string, string>(roomData) : new Dictionary<string, string>() };
					PlayerIOService.rooms.Add(room);
				}
				else if (room.RoomType != roomType) { errorCallback(new PlayerIOError("Room " + roomId + " is not of type " + roomType)); return; }
				successCallback(Join(room, joinData));
			});
		}

		public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				Room room = PlayerIOService.FindRoom(roomId);
				if (room == null) { errorCallback(new PlayerIOError("Unknown room " + roomId)); return; }
				successCallback(Join(room, joinData));
			});
		}

		Connection Join(Room room, Dictionary<string, string> joinData)
		{
			Connection c = new Connection(room, client.ConnectUserId, joinData != null ? new Dictionary<string, string>(joinData) : new Dictionary<string, string>());
			room.Connections.Add(c);
			return c;
		}

		public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				IEnumerable<Room> found = PlayerIOService.rooms.Where(r => r.RoomType == roomType);
				if (searchCriteria != null) found = found.Where(r => searchCriteria.All(c => r.RoomData.ContainsKey(c.Key) && r.RoomData[c.Key] == c.Value));
				found = found.Skip(resultOffset);
				if (resultLimit > 0) found = found.Take(resultLimit);
				successCallback(found.Select(r => r.Snapshot()).ToArray());
			});
		}
	}

	public class Message
	{
		public readonly string Type;
		readonly List<object> values = new List<object>();
		public Message(string type, params object[] parameters) { Type = type; values.AddRange(parameters); }
		public void Add(object value) { values.Add(value); }
		public int Count { get { return values.Count; } }
		public string GetString(uint index) { return Convert.ToString(values[(int)index], System.Globalization.CultureInfo.InvariantCulture); }
		public int GetInt(uint index) { return Convert.ToInt32(values[(int)index], System.Globalization.CultureInfo.InvariantCulture); }
		public long GetLong(uint index) { return Convert.ToInt64(values[(int)index], System.Globalization.CultureInfo.InvariantCulture); }
		public float GetFloat(uint index) { return Convert.ToSingle(values[(int)index], System.Globalization.CultureInfo.InvariantCulture); }
		public bool GetBoolean(uint index) { return Convert.ToBoolean(values[(int)index], System.Globalization.CultureInfo.InvariantCulture); }
		public override string ToString() { return Type + (values.Count > 0 ? " " + string.Join(" ", values.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))) : string.Empty); }
	}

	public class Connection
	{
		public readonly Room Room;
		public readonly string UserId;
		public readonly Dictionary<string, string> JoinData;
		/// <summary>What the client sent on this connection, in order: the room keeps it for the host and the tests.</summary>
		public readonly List<Message> Sent = new List<Message>();
		public bool Connected { get; private set; }
		public event MessageReceivedEventHandler OnMessage;
		public event DisconnectEventHandler OnDisconnect;

		internal Connection(Room room, string userId, Dictionary<string, string> joinData) { Room = room; UserId = userId; JoinData = joinData; Connected = true; }

		public void Send(string type, params object[] parameters) { Send(new Message(type, parameters)); }
		public void Send(Message message) { if (Connected) Sent.Add(message); }
		public void Disconnect()
		{
			if (!Connected) return;
			Connected = false;
			if (OnDisconnect != null) OnDisconnect(this, "Disconnected");
		}
		/// <summary>The game server's side: a message arriving at the client.</summary>
		public void Deliver(Message message) { if (Connected && OnMessage != null) OnMessage(this, message); }
	}

	public class DatabaseObject
	{
		internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public string Table { get; internal set; }
		public string Key { get; internal set; }
		public DatabaseObject() { }

		public DatabaseObject Set(string property, object value) { properties[property] = value; return this; }
		public bool Contains(string property) { return properties.ContainsKey(property); }
		public object this[string property] { get { object v; return properties.TryGetValue(property, out v) ? v : null; } }
		public string GetString(string property) { return (string)Get(property); }
		public int GetInt(string property) { return Convert.ToInt32(Get(property)); }
		public long GetLong(string property) { return Convert.ToInt64(Get(property)); }
		public float GetFloat(string property) { return Convert.ToSingle(Get(property)); }
		public bool GetBool(string property) { return (bool)Get(property); }
		public DateTime GetDateTime(string property) { return (DateTime)Get(property); }
		public DatabaseArray GetArray(string property) { return (DatabaseArray)Get(property); }
		object Get(string property)
		{
			object v;
			if (!properties.TryGetValue(property, out v)) throw new PlayerIOError("Property does not exist: " + property);
			return v;
		}

		/// <summary>Writes this object back to its table.</summary>
		public void Save(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			// Save skips the latency queue and answers at once even when latency is set, whereas
			// PlayerIO's Save is a request that the service answers later.
			if (Table == null) { errorCallback(new PlayerIOError("The object does not belong to a table")); return; }
			PlayerIOService.Table(Table)[Key] = this;
			successCallback();
		}
	}

	public class DatabaseArray
	{
		readonly List<object> values = new List<object>();
		public DatabaseArray Add(object value) { values.Add(value); return this; }
		public int Count { get { return values.Count; } }
		public DatabaseObject GetObject(int index) { return (DatabaseObject)values[index]; }
	}

	public class BigDB
	{
		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				Dictionary<string, DatabaseObject> t = PlayerIOService.Table(table);
				if (t.ContainsKey(key)) { errorCallback(new PlayerIOError("An object with key " + key + " already exists in " + table)); return; }
				obj.Table = table; obj.Key = key;
				t[key] = obj;
				successCallback(obj);
			});
		}

		/// <summary>The object, or null when the table has no object of that key.</summary>
		public void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				DatabaseObject found;
				PlayerIOService.Table(table).TryGetValue(key, out found);
				successCallback(found);
			});
		}

		public void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				Dictionary<string, DatabaseObject> t = PlayerIOService.Table(table);
				DatabaseObject found;
				if (!t.TryGetValue(key, out found)) t[key] = found = new DatabaseObject { Table = table, Key = key };
				successCallback(found);
			});
		}

		public void DeleteKeys(string table, string[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				foreach (string key in keys) PlayerIOService.Table(table).Remove(key);
				successCallback();
			});
		}

		/// <summary>Objects whose indexed value lies from start to stop (either may be null for no bound), in index order, at most limit.</summary>
		public void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			PlayerIOService.Answer(() =>
			{
				string property;
				// The indexPath argument is ignored and each index covers one property, whereas
				// PlayerIO indexes can span several properties, with indexPath fixing the leading
				// ones.
				if (!PlayerIOService.indexes.TryGetValue(table + "/" + index, out property)) { errorCallback(new PlayerIOError("Unknown index " + index + " on table " + table)); return; }
				IEnumerable<DatabaseObject> found = PlayerIOService.Table(table).Values.Where(o => o.Contains(property));
				if (start != null) found = found.Where(o => Compare(o[property], start) >= 0);
				if (stop != null) found = found.Where(o => Compare(o[property], stop) <= 0);
				successCallback(found.OrderBy(o => o[property], Comparer<object>.Create(Compare)).Take(limit).ToArray());
			});
		}

		static int Compare(object a, object b)
		{
			if (a is string || b is string) return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}
	}
}
