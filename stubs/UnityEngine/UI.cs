// Stand-in for UnityEngine.UI (Text, Image, Button, Toggle, Slider, InputField) and for the handlers that the
// editor wires to a button or toggle (UnityEvent's persistent calls).
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The handlers that a scene wires to a control: a target object, a method name and, for a button, its argument.</summary>
	public class UnityEvent
	{
		readonly List<(Object target, string method, object argument)> calls = new List<(Object, string, object)>();
		public void AddPersistentListener(Object target, string method, object argument = null) => calls.Add((target, method, argument));
		/// <summary>Calls every handler; a toggle passes its new value where the handler takes a bool.</summary>
		public void Invoke(object value = null)
		{
			foreach (var (target, method, argument) in calls.ToList())
			{
				if (target == null) continue;
				object arg = argument ?? value;
				MethodInfo m = Engine.FindMethod(target.GetType(), method, arg == null ? 0 : 1);
				if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(bool) && value != null) arg = value;
				Engine.Call(() => m.Invoke(target, arg == null ? null : new[] { arg }));
			}
		}
		internal UnityEvent Remap(Func<Object, Object> map)
		{
			var copy = new UnityEvent();
			foreach (var c in calls) copy.calls.Add((map(c.target), c.method, c.argument));
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}
	public class Toggle : MonoBehaviour
	{
		public UnityEvent onValueChanged = new UnityEvent();
		bool on = true;
		/// <summary>A change calls the wired handlers with the new value.</summary>
		public bool isOn
		{
			get => on;
			set { if (value == on) return; on = value; onValueChanged.Invoke(value); }
		}
	}
	public class Slider : MonoBehaviour
	{
		public float value;
	}
	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}
