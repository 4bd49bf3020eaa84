// The editor's part of building objects: named objects, components, wired handlers, and plain placeholders
// for the inspector fields that the scenes leave empty (blank art, a child object of the field's type).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Build
{
	/// <summary>Toggles that act as one group: pressing one turns the others off.</summary>
	public static readonly List<Toggle[]> toggleGroups = new List<Toggle[]>();

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() => go.GetComponent<T>() ?? go.AddComponent<T>();

	/// <summary>A child object carrying T (a Button carries an Image too).</summary>
	public static T Child<T>(Transform parent, string name, bool active = true) where T : Component, new()
	{
		GameObject go = Obj(name, parent, active);
		if (typeof(T) == typeof(Button)) Add<Image>(go);
		return Add<T>(go);
	}

	public static Text Label(Transform parent, string name, bool active = true) => Child<Text>(parent, name, active);

	/// <summary>Makes go a button whose press calls target.method(argument).</summary>
	public static Button Wire(GameObject go, Object target, string method, object argument = null)
	{
		Add<Image>(go);
		Button b = Add<Button>(go);
		b.onClick.AddPersistentListener(target, method, argument);
		return b;
	}

	public static Toggle WireToggle(Toggle t, bool on, Object target, string method)
	{
		t.isOn = on;
		t.onValueChanged.AddPersistentListener(target, method);
		return t;
	}

	public static Material[] Materials(string name, int count) =>
		Enumerable.Range(0, count).Select(i => new Material(name + i)).ToArray();

	/// <summary>Gives each still-empty inspector field of the script a plain placeholder of its type.</summary>
	public static T Fill<T>(T script) where T : MonoBehaviour
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			bool inspector = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector));
			object value = f.GetValue(script);
			if (!inspector || (value is Object o ? o != null : value != null)) continue;
			Type t = f.FieldType;
			object made = null;
			if (t == typeof(GameObject)) made = Obj(f.Name, script.transform);
			else if (t == typeof(Transform)) made = Obj(f.Name, script.transform).transform;
			else if (t == typeof(Sprite) || t == typeof(Material) || t == typeof(Texture))
			{
				made = Activator.CreateInstance(t);
				((Object)made).name = f.Name;
			}
			else if (t == typeof(Sprite[])) made = Enumerable.Range(0, 12).Select(i => new Sprite { name = f.Name + i }).ToArray();
			else if (t == typeof(Material[])) made = Materials(f.Name, 12);
			else if (t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t))
				made = typeof(Build).GetMethod("Child").MakeGenericMethod(t).Invoke(null, new object[] { script.transform, f.Name, true });
			if (made != null) f.SetValue(script, made);
		}
		return script;
	}
}
