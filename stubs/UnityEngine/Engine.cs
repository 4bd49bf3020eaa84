// Stand-in for the Unity player's core: the scene's objects, the messages Unity sends them (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnApplicationFocus), Invoke, coroutines, Destroy and scene changes.
// The start program drives it: Engine.Frame() runs one frame of Time.deltaTime.
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<AsyncOperation> loadings = new List<AsyncOperation>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int pendingScene = -1, frameCount;
		static bool inFrame;
		static bool loading;

		public const float FrameTime = 0.02f;
		public static bool quit { get; internal set; }
		/// <summary>False while the user has left the app; no frames run then.</summary>
		public static bool focused { get; private set; } = true;
		public static string activeScene { get; private set; }
		/// <summary>Exceptions that scripts threw; Unity logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal sealed class Invocation
		{
			public readonly MonoBehaviour owner; public readonly string method; public float at; public readonly float repeat;
			public Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
		}

		/// <summary>Registers a scene in build order; its builder makes the scene's objects.</summary>
		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
		internal static int SceneIndex(string name) => scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException($"Scene {index} is not in the build");
			pendingScene = index;
		}

		/// <summary>Loads a scene at once (the player's first scene).</summary>
		public static void LoadNow(string name)
		{
			int index = SceneIndex(name);
			if (index < 0) throw new ArgumentException($"Scene '{name}' is not in the build");
			Load(index);
		}

		static void Load(int index)
		{
			foreach (GameObject go in roots.ToArray()) Kill(go);
			roots.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); loadings.Clear();
			pendingScene = -1;
			activeScene = scenes[index].name;
			loading = true;
			try { scenes[index].build(); }
			finally { loading = false; }
			foreach (GameObject go in roots.ToArray()) if (go.activeInHierarchy) Activate(go);
		}

		/// <summary>Clears every object, scene, resource and clock (not the saved PlayerPrefs); for a fresh start.</summary>
		public static void Reset()
		{
			roots.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); loadings.Clear(); nextFrame.Clear();
			scenes.Clear(); errors.Clear(); pendingScene = -1; quit = false; focused = true; activeScene = null;
			Time.Reset(); Input.Clear(); Resources.Clear();
		}

		/// <summary>The scene's root objects, in order.</summary>
		public static IReadOnlyList<GameObject> Roots() => roots.ToList();
		internal static void AddRoot(GameObject go) { go.isRoot = true; if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { go.isRoot = false; roots.Remove(go); }

		static List<Component> Tree(GameObject go, bool activeOnly, List<Component> into = null)
		{
			into ??= new List<Component>();
			if (activeOnly && !go.activeSelf_) return into;
			into.AddRange(go.components);
			List<Transform> children = go.transform.children;
			for (int i = 0; i < children.Count; i++) Tree(children[i].gameObject, activeOnly, into);
			return into;
		}

		internal static void Activate(GameObject go)
		{
			if (loading) return;
			foreach (Component c in Tree(go, true)) if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (loading || c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled_ && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		/// <summary>
		/// Deactivating here stops the scripts' coroutines but sends no OnDisable, unlike Unity,
		/// which calls OnDisable on each enabled script that goes inactive.
		/// </summary>
		internal static void Deactivate(GameObject go)
		{
			var gone = Tree(go, false).OfType<MonoBehaviour>().ToHashSet();
			foreach (Coroutine co in coroutines) if (gone.Contains(co.owner)) co.stopped = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = m;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			if (c is not MonoBehaviour) return;
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m != null) Call(() => m.Invoke(c, args.Length == 0 ? null : args));
		}

		internal static void Call(Action a)
		{
			try { a(); }
			catch (Exception e) when (e is not OutOfMemoryException) { Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more = false;
			Call(() => more = co.routine.MoveNext());
			if (!more) { co.stopped = true; return; }
			co.frame = inFrame ? frameCount : frameCount - 1;
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
		}

		/// <summary>Every component of the scene's active objects.</summary>
		internal static List<Component> Scene()
		{
			var all = new List<Component>();
			foreach (GameObject root in roots.ToArray()) Tree(root, true, all);
			return all;
		}
		static List<MonoBehaviour> Live(List<Component> scene) => scene.OfType<MonoBehaviour>().Where(m => m.enabled_).ToList();

		/// <summary>A script type's frame messages, as fast calls.</summary>
		internal sealed class Messages
		{
			public readonly Action<object> fixedUpdate, update, lateUpdate;
			public Messages(Type type) { fixedUpdate = Compile(type, "FixedUpdate"); update = Compile(type, "Update"); lateUpdate = Compile(type, "LateUpdate"); }
			static Action<object> Compile(Type type, string message)
			{
				MethodInfo m = FindMethod(type, message, 0);
				if (m == null) return null;
				ParameterExpression p = Expression.Parameter(typeof(object));
				return Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(p, type), m), p).Compile();
			}
		}
		static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();
		internal static Messages MessagesOf(Type type) => messages.TryGetValue(type, out Messages m) ? m : messages[type] = new Messages(type);

		static void SendAll(List<MonoBehaviour> targets, string message, params object[] args)
		{
			foreach (MonoBehaviour mb in targets)
				if (!mb.destroyed && mb.enabled_ && mb.started && mb.gameObject.activeInHierarchy) Send(mb, message, args);
		}

		static void SendFrame(List<MonoBehaviour> targets, Func<Messages, Action<object>> pick)
		{
			foreach (MonoBehaviour mb in targets)
			{
				Action<object> call = pick(mb.messages ??= MessagesOf(mb.GetType()));
				if (call == null || mb.destroyed || !mb.enabled_ || !mb.started || !mb.gameObject.activeInHierarchy) continue;
				try { call(mb); }
				catch (Exception e) when (e is not OutOfMemoryException) { Report(e); }
			}
		}

		/// <summary>Sends OnApplicationFocus to every script, as when the user leaves or returns to the app.</summary>
		public static void SetFocus(bool focus)
		{
			focused = focus;
			SendAll(Live(Scene()), "OnApplicationFocus", focus);
		}

		/// <summary>Runs one frame: queued messages, Start, the user's input (a UI press), FixedUpdate and physics,
		/// Update, Invoke, coroutines, LateUpdate, then Destroy and a requested scene change.</summary>
		public static void Frame(Action input = null)
		{
			inFrame = true;
			foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); Call(a); }
			List<Component> scene = Scene();
			List<MonoBehaviour> live = Live(scene);
			foreach (MonoBehaviour mb in live)
				if (!mb.started && !mb.destroyed && mb.enabled_ && mb.gameObject.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
			if (input != null) Call(input);
			// FixedUpdate runs exactly once per Frame and every frame lasts FrameTime, whereas
			// Unity runs FixedUpdate zero or more times per frame to keep pace with a varying
			// frame time.
			SendFrame(live, m => m.fixedUpdate);
			Physics.Step(scene, FrameTime);
			SendFrame(live, m => m.update);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.at > Time.time + 1e-4f || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m != null) Call(() => m.Invoke(inv.owner, null));
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.stopped && co.frame < frameCount && co.resumeAt <= Time.time + 1e-4f && !co.owner.destroyed) Step(co);
			coroutines.RemoveAll(c => c.stopped);
			SendFrame(live, m => m.lateUpdate);
			foreach (AsyncOperation op in loadings.ToArray()) op.Advance();
			Input.EndFrame();
			foreach (var d in destroyQueue.ToArray())
				if (d.at <= Time.time + 1e-4f) { destroyQueue.Remove(d); Kill(d.obj); }
			if (pendingScene >= 0) Load(pendingScene);
			PlayerPrefs.Flush();
			Time.Advance(FrameTime);
			frameCount++;
			inFrame = false;
		}

		/// <summary>Lets game time pass, frame by frame; while the app is left only the real clock moves.</summary>
		public static void Wait(float seconds)
		{
			if (!focused) { Time.AdvanceReal(seconds); return; }
			for (float t = 0; t < seconds - 1e-4f && !quit; t += FrameTime) Frame();
		}

		/// <summary>
		/// Destroying here sends neither OnDisable nor OnDestroy, unlike Unity, which calls them on
		/// the scripts of the object it destroys.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.transform.parent is null) RemoveRoot(go); else go.transform.parent.children.Remove(go.transform);
				MarkDead(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
				foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, c)) co.stopped = true;
			}
			else obj.destroyed = true;
		}

		static void MarkDead(GameObject go)
		{
			foreach (Transform child in go.transform.children) MarkDead(child.gameObject);
			foreach (Component c in go.components.ToArray()) Kill(c);
			go.destroyed = true;
		}

		static readonly List<string> printed = new List<string>();
		static string last;
		/// <summary>Everything printed since the start (repeats of the line just before are folded away).</summary>
		public static IReadOnlyList<string> output => printed;
		public static bool echo = true;
		internal static void Print(string line, bool always = false)
		{
			if (line == last && !always) return;
			last = line;
			printed.Add(line);
			if (echo) Console.WriteLine(line);
		}
		public static void ClearOutput() { printed.Clear(); last = null; }
	}
}
