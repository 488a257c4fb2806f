// Stand-in for the Unity engine's player loop (not Unity API: the host and the tests drive the game through it): objects, messages by name, frames, scenes, cloning, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static bool makingPrefab;
		internal static bool loadingScene;
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string>, MethodInfo>();

		/// <summary>Called once a frame after the behaviours' updates (the tween stand-in uses it).</summary>
		public static event Action FrameCallbacks;

		/// <summary>Clears the scene, time, input, settings and logs, as a fresh start of the player; PlayerPrefs stay, as on disk.</summary>
		public static void Reset()
		{
			// the old run's objects are destroyed, with their messages, as when the player quits
			foreach (GameObject go in sceneObjects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			sceneObjects.Clear();
			pendingDestroys.Clear();
			pendingLevel = null;
			scenes.Clear();
			sceneOrder.Clear();
			FrameCallbacks = null;
			Time.time = 0; Time.deltaTime = 0;
			Input.Clear();
			GUI.Reset();
			Debug.lines.Clear();
			Resources.assets.Clear();
			AudioSource.plays.Clear();
			Gizmos.calls.Clear();
			QualitySettings.Reset();
			RenderSettings.ambientLight = Color.black; RenderSettings.fogColor = Color.gray;
			Shader.globalMaximumLOD = int.MaxValue;
			Screen.fullScreen = false;
			Application.loadedLevelName = string.Empty;
			Random.InitState((int)DateTime.Now.Ticks);
		}

		/// <summary>Makes a prefab: an object outside the scene that only Instantiate brings in.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			makingPrefab = true;
			try { GameObject go = new GameObject(name); if (build != null) build(go); return go; }
			finally { makingPrefab = false; }
		}

		/// <summary>Builds objects as a scene holds them: their fields are set before any Awake runs.</summary>
		public static void Load(Action build)
		{
			bool outer = loadingScene;
			loadingScene = true;
			int first = sceneObjects.Count;
			try { build(); }
			finally { loadingScene = outer; }
			if (!outer) foreach (GameObject go in sceneObjects.Skip(first).ToList()) if (go.transform.parent == null) Activate(go);
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		static string pendingLevel;

		/// <summary>Application.LoadLevel: the level is loaded at the end of the current frame.</summary>
		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Loads a registered scene at once, as the player does at its start.</summary>
		public static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' could not be loaded"); return; }
			foreach (GameObject go in sceneObjects.ToList()) if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			Load(scenes[name]);
			// The level number passed to OnLevelWasLoaded is the scene's place in registration
			// order, e.g. the third scene registered gives 2, whereas Unity passes the scene's
			// index in the build settings.
			int level = sceneOrder.IndexOf(name);
			foreach (GameObject go in Live().ToList())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) Send((MonoBehaviour)c, "OnLevelWasLoaded", level);
		}

		internal static IEnumerable<GameObject> Live() { return sceneObjects.Where(g => !g.destroyed); }

		public static GameObject[] AllObjects() { return Live().ToArray(); }

		internal static void Walk(GameObject go, Action<GameObject> visit, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelf) return;
			visit(go);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, visit, includeInactive);
		}

		internal static List<MonoBehaviour> ActiveBehaviours(GameObject root)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			if (!root.activeInHierarchy) return list;
			Walk(root, go => { foreach (Component c in go.components) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && mb.awoken && mb.enabled && !mb.destroyed) list.Add(mb); } }, false);
			return list;
		}

		/// <summary>Awake (once) and OnEnable for each component under an object that became active.</summary>
		internal static void Activate(GameObject root)
		{
			if (root.isPrefab || !root.activeInHierarchy) return;
			List<GameObject> objects = new List<GameObject>();
			Walk(root, objects.Add, false);
			foreach (GameObject go in objects) foreach (Component c in go.components.ToArray()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && c.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls the named message on the behaviour, as Unity does; false when it has none.</summary>
		public static bool Send(MonoBehaviour target, string name, object arg = null)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? new object[0] : new[] { Convert(arg, parameters[0].ParameterType) };
			object result;
			try { result = method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				// as in Unity, the exception is logged and the frame goes on
				Exception inner = e.InnerException;
				string where = inner.StackTrace == null ? string.Empty : inner.StackTrace.Split('\n')[0].Trim();
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + where);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) target.StartCoroutine(routine);
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, tweens, one OnGUI pass, then destruction.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> behaviours = Running();
			foreach (MonoBehaviour b in behaviours) if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
			// FixedUpdate is sent exactly once per Step, whatever deltaTime is; Unity runs it on
			// its fixed timestep instead, so a frame there may get no call or several.
			foreach (MonoBehaviour b in behaviours) if (Alive(b)) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in behaviours) if (Alive(b)) Send(b, "Update");
			// Coroutines of a disabled behaviour are skipped here because Alive checks enabled; in
			// Unity, disabling a MonoBehaviour leaves its coroutines running, and only
			// deactivating its object or destroying it stops them.
			foreach (MonoBehaviour b in behaviours)
				foreach (Coroutine c in b.coroutines.ToArray())
					if (Alive(b) && !c.done && Time.time >= c.resumeAt && (c.waitingFor == null || c.waitingFor.done)) Advance(c);
			if (FrameCallbacks != null) FrameCallbacks();
			GUI.BeginPass();
			// OnGUI is sent once a frame, after the updates, and only to behaviours that have
			// started; Unity calls OnGUI several times a frame, once for each GUI event.
			foreach (MonoBehaviour b in Running()) if (b.started && Alive(b)) Send(b, "OnGUI");
			GUI.EndPass();
			Input.EndFrame();
			ProcessDestroys();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live().ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && mb.awoken && mb.enabled && !mb.destroyed) list.Add(mb); }
			return list;
		}

		internal static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext()) { c.done = true; return; }
			object current = c.routine.Current;
			c.waitingFor = null;
			WaitForSeconds wait = current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.time + wait.seconds : Time.time + 1e-6f;
			if (current is Coroutine) c.waitingFor = (Coroutine)current;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in pendingDestroys.ToList())
				if (entry.Value <= Time.time + 1e-4f) { pendingDestroys.Remove(entry); DestroyNow(entry.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Walk(go, all.Add, true);
				List<MonoBehaviour> active = ActiveBehaviours(go);
				foreach (MonoBehaviour b in active) Send(b, "OnDisable");
				foreach (GameObject each in all)
					foreach (Component c in each.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken) Send(mb, "OnDestroy");
						c.destroyed = true;
					}
				foreach (GameObject each in all) each.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				sceneObjects.RemoveAll(g => g.destroyed);
				return;
			}
			// A Transform is destroyed here like any other component, with no check; Unity refuses
			// to destroy a Transform on its own and logs an error instead.
			Component component = (Component)obj;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.awoken)
			{
				if (behaviour.enabled && component.gameObject.activeInHierarchy) Send(behaviour, "OnDisable");
				Send(behaviour, "OnDestroy");
			}
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}

		/// <summary>Copies an object with its children and its components' serialized fields; references into the copied tree point into the copy.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasPrefab = makingPrefab;
			makingPrefab = true;
			GameObject copy;
			try { copy = CopyTree(source, null, map); }
			finally { makingPrefab = wasPrefab; }
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Walk(copy, go => { go.isPrefab = false; sceneObjects.Add(go); }, true);
			if (!loadingScene) Activate(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : string.Empty));
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.AttachKeepingLocalPose(parent);
			foreach (Component c in source.components.Skip(1)) if (!c.destroyed) map[c] = copy.AddComponentInternal(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
					if (!serialized) continue;
					if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			Behaviour fromBehaviour = from as Behaviour;
			if (fromBehaviour != null) ((Behaviour)to).SetEnabledSilently(fromBehaviour.enabled);
		}

		/// <summary>
		/// Only Unity objects and arrays of them are remapped into the copy; any other value, such
		/// as a List or an instance of a plain serializable class, is assigned by reference, so the
		/// clone shares it with the original, whereas Unity's Instantiate serializes such fields
		/// into separate copies.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object unityObject = value as Object;
			if (!ReferenceEquals(unityObject, null)) { Object mapped; return map.TryGetValue(unityObject, out mapped) ? mapped : value; }
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
