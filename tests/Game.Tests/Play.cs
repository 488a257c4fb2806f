/*
 * Prepares a test by clearing saved preferences, running scene setup, loading the named level and
 * stepping one frame, then passes frame steps, text commands and object lookups on to Program.
 * Test parallelization is disabled for the assembly because these calls go through static members.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts a scene as the host does and drives it with the host's commands.</summary>
	public static class Play
	{
		public static void Scene(string name)
		{
			PlayerPrefs.DeleteAll();
			Scenes.Setup();
			Engine.LoadLevel(name);
			Frames(1);
		}

		public static void Frames(int count) { Program.Frames(count); }
		public static void Run(params string[] commands) { foreach (string command in commands) Program.Run(command); }
		public static GameObject Find(string name) { return Program.Find(name); }
		public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
		public static void Login(string user, string password, string button = "LOGIN")
		{
			Run("type usernameInputField " + user, "type passwordInputField " + password, "click " + button);
		}

		/// <summary>
		/// Matches a substring of any screen line.
		/// </summary>
		public static bool Shows(string text) { return GUI.Screen.Any(line => line.Contains(text)); }
	}
}
