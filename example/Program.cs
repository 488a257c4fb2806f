// The host: starts the game as Unity would, runs frames, and reads one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using PlayerIOClient;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Runs the game without a window. Main builds the chosen scene through Scenes.Setup and
	/// Engine.LoadLevel, steps one frame, then reads console lines and hands each to Run. Run
	/// splits a line into words and dispatches on the first word to helpers that drive GUI, Input,
	/// SendMessage, component values or the simulated server. Most commands then advance a fixed
	/// number of frames so the game reacts before Main calls Print. Print compares against static
	/// fields (the last screen, counts of gizmos and sounds already shown, and per-connection
	/// counts of sent messages), so each printout lists only what is new since the previous one.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Length of one simulated frame; every Engine.Step call the host makes uses it, so
		/// Frames(10) advances 1.0 of game time.
		/// </summary>
		public const float FrameSeconds = 0.1f;
		/// <summary>
		/// The GUI lines printed last; Print reprints the screen only when GUI.Screen differs from
		/// this.
		/// </summary>
		static List<string> lastScreen = new List<string>();
		/// <summary>
		/// For each connection, how many of its Sent entries are already printed; a connection not
		/// yet present counts from zero because TryGetValue yields 0.
		/// </summary>
		static readonly Dictionary<Connection, int> printedMessages = new Dictionary<Connection, int>();
		/// <summary>
		/// How many entries of Gizmos.calls and AudioSource.plays Print has already written out.
		/// </summary>
		static int printedPlays, printedGizmos;
		/// <summary>
		/// The scene that the restart command returns to, fixed by Main's argument.
		/// </summary>
		static string startScene;

		public static void Main(string[] args)
		{
			// "builder" maps to BuilderScene, "map" to GameMapScene, and any other argument, or
			// none, to StartScene.
			string scene = args.Length > 0 ? args[0] : "start";
			startScene = scene == "builder" ? Scenes.BuilderScene : scene == "map" ? Scenes.GameMapScene : Scenes.StartScene;
			Start(startScene, true);
			Console.WriteLine("Scene " + Application.loadedLevelName + " started. One command a line; see README.md.");
			// Shows the state of the first frame before any command is read.
			Print();
			string line;
			// ReadLine returns null at the end of input, which ends the program.
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped without being echoed, and
				// nothing is printed for them.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// A failing command prints one "!" line with the exception type and message, and
				// the loop goes on; Print still runs, so any effect the command had before it
				// threw still shows.
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
				Print();
			}
		}

		/// <summary>Starts the player on a scene; what PlayerPrefs hold stays, as on disk, and the service runs on unless it starts fresh too.</summary>
		static void Start(string scene, bool freshService)
		{
			// Setup resets the engine and the game statics and registers the scene builders, which
			// LoadLevel then looks up by name.
			Scenes.Setup(freshService);
			PlayerIOService.latency = 0.3f;
			Engine.LoadLevel(scene);
			// One frame is stepped so the loaded scene has run once before anything is printed.
			Engine.Step(FrameSeconds);
		}

		/// <summary>Carries out one host command.</summary>
		public static void Run(string line)
		{
			string[] words = Words(line);
			// Everything after the first word and one separator, kept raw; for "click Play now",
			// words[0] is "click" and rest is "Play now".
			string rest = words.Length > 1 ? line.Substring(words[0].Length + 1) : string.Empty;
			switch (words[0])
			{
				// UI commands step two frames; key, touch, player, mouse, send, set and server
				// step one; restart and show step none.
				case "frames": Frames(int.Parse(words[1])); break;
				case "click": Click(rest); Frames(2); break;
				case "toggle": GUI.Toggle(int.Parse(words[1])); Frames(2); break;
				case "slide": GUI.Slide(int.Parse(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); Frames(2); break;
				// type NAME TEXT: the text is what follows the name in rest, with its spacing
				// kept; without a text the input gets an empty string.
				case "type": GUI.Type(words[1], words.Length > 2 ? rest.Substring(words[1].Length + 1) : string.Empty); Frames(2); break;
				// The name must match a KeyCode member exactly, otherwise Enum.Parse throws and
				// Main reports it.
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Frames(1); break;
				case "touch": Input.AddTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) }); Frames(1); break;
				case "player": Player().transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); Frames(1); break;
				case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); Frames(1); break;
				// The words after the method are joined again with single spaces; when none are
				// given, null is sent.
				case "send": Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); Frames(1); break;
				case "set": Set(Find(words[1]), words.Length > 2 ? rest.Substring(words[1].Length + 1) : string.Empty); Frames(1); break;
				case "server": Server(words[1], words.Skip(2).ToArray()); Frames(1); break;
				// Only "restart fresh" seeds the service again; a plain restart keeps its
				// accounts, rooms and data.
				case "restart": Start(startScene, words.Length > 1 && words[1] == "fresh"); break;
				case "show": if (rest == "settings") ShowSettings(); else Show(Find(rest)); break;
				default: Console.WriteLine("? unknown command " + words[0]); break;
			}
		}

		/// <summary>The line's words; a double-quoted group of words is one word, without its quotes.</summary>
		static string[] Words(string line)
		{
			// A quoted group is captured in group 1 without its quotes, and any other run of
			// non-space characters in group 2; for type "Search Box" hi there this gives type,
			// Search Box, hi, there.
			return Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		}

		/// <summary>"TEXT" presses the first button of that text, "TEXT#N" the Nth.</summary>
		static void Click(string text)
		{
			// The last # is used, so earlier # characters stay part of the text; mark > 0 keeps a
			// leading # from splitting. "OK#2" clicks the second OK, while "C#" has an empty
			// suffix, fails TryParse and clicks "C#" as a whole.
			int mark = text.LastIndexOf('#');
			int occurrence;
			if (mark > 0 && int.TryParse(text.Substring(mark + 1), out occurrence)) GUI.Click(text.Substring(0, mark), occurrence);
			else GUI.Click(text);
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(FrameSeconds); }

		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		/// <summary>The scene object of that name, active or not.</summary>
		public static GameObject Find(string name)
		{
			// AllObjects includes inactive objects; when several objects share a name, only the
			// first one found is returned.
			GameObject found = Engine.AllObjects().FirstOrDefault(g => g.name == name);
			if (found == null) throw new ArgumentException("no object named " + name);
			return found;
		}

		static GameObject Player()
		{
			// A current FPS player from VehicleManager comes first; after that an object tagged
			// Player, then one tagged TemporaryPlayer, as the builder scene tags its spawn.
			if (VehicleManager.currentFPSPlayer != null) return VehicleManager.currentFPSPlayer;
			GameObject player = GameObject.FindWithTag("Player") ?? GameObject.FindWithTag("TemporaryPlayer");
			if (player == null) throw new ArgumentException("no player in this scene");
			return player;
		}

		/// <summary>What a scene's wiring does: a message to the object, with a number, a flag, another object's collider (in a Collision where the receiver takes one) or text.</summary>
		public static void Send(GameObject target, string method, string arg)
		{
			// An OnClick to an inactive object is refused with a message and never sent.
			if (method == "OnClick" && !target.activeInHierarchy) { Console.WriteLine("! " + target.name + " is inactive: NGUI clicks only active objects"); return; }
			// The argument is tried in this order: null; the name of an object with a Collider,
			// giving that Collider; int; invariant float; bool; "x,y", giving a Vector2; otherwise
			// the plain string. "3" gives int 3, "2.5" a float, "true" a bool, "1,2" Vector2(1,
			// 2).
			object value = arg;
			float number;
			bool flag;
			if (arg == null) value = null;
			else if (Engine.AllObjects().Any(g => g.name == arg && g.GetComponent<Collider>() != null)) value = Find(arg).GetComponent<Collider>();
			else if (int.TryParse(arg, out int whole)) value = whole;
			else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) value = number;
			else if (bool.TryParse(arg, out flag)) value = flag;
			else if (arg.Split(',').Length == 2) value = new Vector2(Number(arg.Split(',')[0]), Number(arg.Split(',')[1]));
			// When any component has a method of that name, public or not, whose first parameter
			// is a Collision, the collider is wrapped in one.
			if (value is Collider && target.GetComponents().Any(c => c.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetParameters().FirstOrDefault()?.ParameterType == typeof(Collision)))
				value = new Collision { collider = (Collider)value };
			// NGUI click handlers read the current touch position, so it is set to where the last
			// mouse command put the pointer.
			if (method == "OnClick") UICamera.currentTouch.pos = Input.mousePosition;
			target.SendMessage(method, value);
		}

		/// <summary>The value of an NGUI input (then submitted), popup list or progress bar on the object.</summary>
		public static void Set(GameObject target, string text)
		{
			UIInput input = target.GetComponent<UIInput>();
			UIPopupList popup = target.GetComponent<UIPopupList>();
			UIProgressBar bar = target.GetComponent<UIProgressBar>();
			// An input comes first, then a popup list, then a progress bar. An input's callbacks
			// all run on a snapshot of onSubmit, so a callback that changes the list does not
			// disturb the loop.
			if (input != null) { input.value = text; foreach (Action submit in input.onSubmit.ToArray()) submit(); }
			else if (popup != null) popup.value = text;
			else if (bar != null) bar.value = Number(text);
			else throw new ArgumentException(target.name + " has no input, popup list or progress bar");
		}

		/// <summary>The game server sends a message to the client: voice messages on the voice room, the rest on the current room.</summary>
		public static void Server(string type, string[] args)
		{
			GameManager client = GameManager.thisInstance;
			if (client == null) throw new ArgumentException("no GameManager: the server talks to a logged-in client");
			// Message types that begin with "Voice" go to the voice connection; all others go to
			// the current game room.
			Connection connection = type.StartsWith("Voice") ? client.voiceConnection : client.currentConnection;
			if (connection == null) throw new ArgumentException("not connected");
			// Every argument arrives as the string that was typed, with no conversion.
			connection.Deliver(new Message(type, args.Cast<object>().ToArray()));
		}

		static void Show(GameObject go)
		{
			// The header line covers the active state in the hierarchy and the transform values.
			Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " layer " + go.layer + " at " + go.transform.position + " rotation " + go.transform.eulerAngles + " scale " + go.transform.localScale);
			// Skip(1) leaves out the first component, the Transform, which the header line has
			// already printed.
			foreach (Component c in go.GetComponents().Skip(1))
			{
				string state = c.GetType().Name;
				// One component can match several of the checks below, and each match adds its own
				// fields.
				Renderer r = c as Renderer; Collider col = c as Collider; Behaviour b = c as Behaviour;
				if (r != null) state += " enabled=" + r.enabled + " color=" + r.material.color;
				if (col != null) state += " enabled=" + col.enabled + (col is SphereCollider ? " radius=" + ((SphereCollider)col).radius : string.Empty);
				if (b != null) state += " enabled=" + b.enabled;
				if (c is TextMesh) state += " text=" + ((TextMesh)c).text;
				if (c is UILabel) state += " text=" + ((UILabel)c).text;
				if (c is UIInput) state += " value=" + ((UIInput)c).value;
				if (c is UIWidget) state += " color=" + ((UIWidget)c).color;
				// Only the cull distances of layers 25 and 26 are printed.
				if (c is Camera) state += " background=" + ((Camera)c).backgroundColor + " clear=" + ((Camera)c).clearFlags + " far=" + ((Camera)c).farClipPlane + " cull25=" + ((Camera)c).layerCullDistances[25] + " cull26=" + ((Camera)c).layerCullDistances[26];
				if (r != null) state += " offset=" + r.sharedMaterial.mainTextureOffset;
				if (c is GameManager)
				{
					GameManager client = (GameManager)c;
					state += " room=" + (client.currentConnection == null ? "none" : client.currentConnection.Room.Id) + " voice=" + (client.voiceConnection == null ? "none" : client.voiceConnection.Room.Id)
						+ " players=" + string.Join(",", GameManager.players.Keys) + " voicePlayers=" + string.Join(",", GameManager.voicePlayers.Keys) + " creator=" + client.gameServerCreator + " clan=" + GameManager.gameServerClanID
						+ " mode=" + GameManager.currentGameMode + " team=" + GameManager.myTeamID;
				}
				if (c is GUIDisplay) state += " username=" + GameManager.username + " XP=" + GameManager.yourXP + " level=" + GameManager.yourLevel + " virtual=" + GameManager.userVirtualBalance + " premium=" + GameManager.userPremiumBalance;
				if (c is CommonTextureDatabase) state += " textures=" + (CommonTextureDatabase._textures == null ? "none" : string.Join(",", CommonTextureDatabase._textures.Select(t => t.name)));
				if (c is WaterBase) state += " waterQuality=" + ((WaterBase)c).waterQuality;
				if (c is SunShafts) state += " sun=" + (((SunShafts)c).sunTransform == null ? "none" : ((SunShafts)c).sunTransform.name);
				if (c is mset.Sky) state += " intensity=" + ((mset.Sky)c).appliedIntensity;
				if (c is UITweener) state += " duration=" + ((UITweener)c).duration;
				if (c is MeshFilter && ((MeshFilter)c).mesh.colors32.Length > 0) state += " vertexColor=" + ((MeshFilter)c).mesh.colors32[0];
				Console.WriteLine("  " + state);
			}
			// Lists direct children only, each marked by its own active flag rather than its state
			// in the hierarchy.
			foreach (Transform child in go.transform) Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? string.Empty : " (inactive)"));
		}

		static void ShowSettings()
		{
			Console.WriteLine("quality level " + QualitySettings.GetQualityLevel() + ", cachedGameQuality " + GameManager.cachedGameQuality + ", shader LOD " + Shader.globalMaximumLOD + ", texture limit " + QualitySettings.masterTextureLimit
				+ ", anti-alias " + QualitySettings.antiAliasing + ", frame rate " + Application.targetFrameRate + ", fullscreen " + Screen.fullScreen);
			Console.WriteLine("ambient " + RenderSettings.ambientLight + ", fog " + RenderSettings.fogColor + ", time " + Time.time.ToString("0.0"));
		}

		/// <summary>What changed: the menu's screen, Debug lines, sounds played, messages the client sent.</summary>
		static void Print()
		{
			// An empty screen prints "(no window)" once, at the moment the screen becomes empty.
			if (!GUI.Screen.SequenceEqual(lastScreen))
			{
				lastScreen = GUI.Screen;
				foreach (string line in lastScreen) Console.WriteLine("  | " + line);
				if (lastScreen.Count == 0) Console.WriteLine("  | (no window)");
			}
			foreach (string line in Debug.TakeLines()) Console.WriteLine("  log: " + line);
			for (; printedGizmos < Gizmos.calls.Count; printedGizmos++) Console.WriteLine("  gizmo: " + Gizmos.calls[printedGizmos]);
			for (; printedPlays < AudioSource.plays.Count; printedPlays++) Console.WriteLine("  sound: " + AudioSource.plays[printedPlays]);
			// Every connection of every room is checked, so messages the client sends on any
			// connection are printed, each one once.
			foreach (Room room in PlayerIOService.rooms)
				foreach (Connection c in room.Connections)
				{
					int done;
					printedMessages.TryGetValue(c, out done);
					for (; done < c.Sent.Count; done++) Console.WriteLine("  sent to " + room.Id + ": " + c.Sent[done]);
					printedMessages[c] = done;
				}
		}
	}
}
