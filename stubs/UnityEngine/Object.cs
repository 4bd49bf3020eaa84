// Stand-in for UnityEngine.Object, GameObject and Component: the object hierarchy, Unity's null rule,
// Instantiate (deep copy) and Destroy.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		/// <summary>The first active T in the scene.</summary>
		public static T FindObjectOfType<T>() where T : Object => Engine.Scene().OfType<T>().FirstOrDefault();

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (obj is null) return;
			Engine.destroyQueue.Add((obj, Time.time + t));
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);

		static Object Clone(Object original, Transform parent, bool placed, Vector3 position = default, Quaternion rotation = default)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			if (placed) { copy.transform.position = position; copy.transform.rotation = rotation; }
			// Joining the scene wakes the copy (SetParent does it for a child).
			if (parent != null) copy.transform.SetParent(parent, false);
			else
			{
				Engine.AddRoot(copy);
				if (copy.activeInHierarchy) Engine.Activate(copy);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag, activeSelf_ = source.activeSelf };
			map[source] = go;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source.transform] = go.transform;
			foreach (Component comp in source.components)
			{
				if (comp is Transform) continue;
				var clone = (Component)Activator.CreateInstance(comp.GetType(), true);
				go.Attach(clone);
				map[comp] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly Assembly stubs = typeof(Object).Assembly;

		// Copies a component's serialized fields: public and [SerializeField] ones of the game's scripts, all of
		// an engine component's own state. References into the copied hierarchy point at the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled_ = b.enabled_;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (t.Assembly == stubs || f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized;
					if (serialized && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case UnityEvent e: return e.Remap(o => (Object)Remap(o, map));
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) copy.Add(Remap(item, map));
					return copy;
				default: return value;
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		internal bool awoken, started;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool isRoot;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (addToScene) Engine.AddRoot(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy
		{
			get
			{
				for (GameObject g = this; ; g = g.transform.parent.gameObject)
				{
					if (g.destroyed || !g.activeSelf_) return false;
					if (g.transform.parent is null) return g.isRoot;
				}
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			if (!value)
			{
				bool was = activeInHierarchy;
				activeSelf_ = false;
				if (was) Engine.Deactivate(this);
			}
			else
			{
				activeSelf_ = true;
				if (activeInHierarchy) Engine.Activate(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return null;
		}

		/// <summary>Calls the method of that name on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (c is not MonoBehaviour mb || c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
				if (m == null) continue;
				found = true;
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!found) Debug.Log($"SendMessage {methodName} has no receiver on {name}");
		}

		/// <summary>An active object by name, or by path ("Canvas/mainPanel").</summary>
		public static GameObject Find(string name)
		{
			// Trimming the slashes lets "/name" match at any depth, unlike Unity, where a leading
			// slash limits GameObject.Find to root objects.
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject root in Engine.roots.ToArray())
			{
				if (!root.activeInHierarchy) continue;
				if (parts.Length > 1)
				{
					if (root.name != parts[0]) continue;
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else
				{
					GameObject hit = FindIn(root, name);
					if (hit != null) return hit;
				}
			}
			return null;
		}

		static GameObject FindIn(GameObject go, string name)
		{
			if (!go.activeSelf_) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject hit = FindIn(child.gameObject, name);
				if (hit != null) return hit;
			}
			return null;
		}
	}
}
