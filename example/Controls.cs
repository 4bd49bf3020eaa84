// What the user does, as the Unity player passes it on: pressing a button or toggle, tapping, dragging, keys,
// leaving and returning to the app, letting time pass, and looking at the screen.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Controls
{
	static readonly Vector3 centre = new Vector3(540, 960, 0);

	/// <summary>Starts the game in the named scene (the first one the player loads).</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadNow(scene);
		Engine.Frame();
	}

	/// <summary>Presses the active button or toggle of that name; false when there is none.</summary>
	public static bool Press(string name)
	{
		bool found = false;
		Engine.Frame(() =>
		{
			GameObject go = GameObject.Find(name);
			Toggle toggle = go?.GetComponent<Toggle>();
			Button button = go?.GetComponent<Button>();
			found = toggle != null || button != null;
			if (toggle != null)
			{
				Toggle[] group = Build.toggleGroups.FirstOrDefault(g => g.Contains(toggle));
				if (group == null) toggle.isOn = !toggle.isOn;
				else if (!toggle.isOn)
				{
					toggle.isOn = true;
					foreach (Toggle other in group) if (other != toggle) other.isOn = false;
				}
			}
			else button?.onClick.Invoke();
		});
		return found;
	}

	/// <summary>Taps the screen count times, a tenth of a second apart.</summary>
	public static void Tap(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			Input.PressMouse(centre);
			Engine.Frame();
			Input.ReleaseMouse();
			Engine.Wait(0.08f);
		}
	}

	/// <summary>Holds the screen and drags it by (dx, dy) pixels over the given seconds.</summary>
	public static void Drag(float dx, float dy, float seconds = 1f)
	{
		Input.PressMouse(centre);
		Engine.Frame();
		int frames = Math.Max(1, (int)(seconds / Engine.FrameTime));
		for (int i = 1; i <= frames; i++)
		{
			Input.mousePosition = centre + new Vector3(dx, dy, 0) * ((float)i / frames);
			Engine.Frame();
		}
		Input.ReleaseMouse();
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	public static void Leave() => Engine.SetFocus(false);
	public static void Return() { Engine.SetFocus(true); Engine.Frame(); }
	public static void Wait(float seconds) => Engine.Wait(seconds);

	/// <summary>What the screen shows: each active panel of a Canvas and each active Text with its text.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder($"scene {Engine.activeScene}\n");
		foreach (GameObject root in Engine.Roots()) Walk(root.transform, root.name, root.name == "Canvas", sb);
		return sb.ToString();
	}

	static void Walk(Transform t, string path, bool canvas, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf) return;
		if (canvas && t.parent != null && t.parent.name == "Canvas") sb.Append($"[panel] {path}\n");
		Text text = t.GetComponent<Text>();
		if (text != null && text.text != "") sb.Append($"[text] {path}: {text.text.Replace("\n", " / ")}\n");
		Image image = t.GetComponent<Image>();
		if (image != null && image.fillAmount < 1) sb.Append($"[bar] {path}: {image.fillAmount:0.00}\n");
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, canvas, sb);
	}
}
