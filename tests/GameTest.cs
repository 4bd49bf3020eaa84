// Each test starts the game as the start program does, in its own data folder, with the game's static state
// fresh; it fails when a script threw.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory("game-test").FullName;

	protected GameTest()
	{
		// The Android side reports a Chinese system, as on the game's main market.
		System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
		Engine.echo = false;
		Engine.ClearOutput();
		Application.persistentDataPath = data;
		UnityPlayerActivity.Reset();
		Random.InitState(7);
		foreach (var (field, value) in pristine) field.SetValue(null, Copy(value));
	}

	// The game's static fields as they were before any test ran.
	static readonly Dictionary<FieldInfo, object> pristine = typeof(AllManager).Assembly.GetTypes()
		.Where(t => !t.Name.StartsWith('<') && !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object value) => value switch
	{
		Array a => a.Clone(),
		System.Collections.IList list when value.GetType().IsGenericType => Activator.CreateInstance(value.GetType(), list),
		_ => value,
	};

	public void Dispose()
	{
		Directory.Delete(data, true);
		Assert.Empty(Engine.errors);
	}

	/// <summary>Starts in a scene, as after a run that saved this ad strategy.</summary>
	protected static void Start(string scene, int strategy = 1)
	{
		UnityPlayerActivity.adStrategy = strategy.ToString();
		PlayerPrefs.SetInt("GGValSave", strategy);
		Controls.Start(scene);
	}

	protected static void Press(string name) => Assert.True(Controls.Press(name), "no active " + name);
	protected static void Wait(float seconds) => Controls.Wait(seconds);
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static int Calls(string call) => UnityPlayerActivity.calls.Count(c => c == "[android] " + call || c.StartsWith("[android] " + call + " "));
	protected static bool Printed(string line) => Engine.output.Contains(line);
	protected static string Hint() => GameObject.Find("Canvas").transform.Find("hint")?.GetChild(0).GetComponent<Text>().text;
	protected static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	protected string SaveFile => File.ReadAllText(Path.Combine(data, "Json.json"));
}
