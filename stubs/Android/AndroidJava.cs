// Stand-in for the Android side of the ad and payment SDK, reached through Unity's AndroidJavaClass and
// AndroidJavaObject. Each call prints one line; replies go as Android's UnitySendMessage does: queued and
// delivered at the next frame. Payments answer unpaid; only a test's own call may make them pay.
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public virtual void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
				throw new InvalidOperationException($"No static {fieldName} on {className}");
			return (T)(AndroidJavaObject)UnityPlayerActivity.current;
		}
	}

	/// <summary>The game's activity on the Android side.</summary>
	public class UnityPlayerActivity : AndroidJavaObject
	{
		internal static readonly UnityPlayerActivity current = new UnityPlayerActivity();
		/// <summary>The ad strategy that GetAdNum answers.</summary>
		public static string adStrategy = "1";
		/// <summary>The ad type that getGtp answers.</summary>
		public static string adType = "1";
		/// <summary>Every call the game made, as printed.</summary>
		public static readonly List<string> calls = new List<string>();
		static bool paying;

		/// <summary>For a test only: the next payments are answered paid.</summary>
		public static void PayForTest(bool paid) => paying = paid;
		public static void Reset() { adStrategy = "1"; adType = "1"; calls.Clear(); paying = false; }

		public override void Call(string methodName, params object[] args)
		{
			string line = "[android] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : "");
			calls.Add(line);
			Engine.Print(line, true);
			switch (methodName)
			{
				case "GetAdNum":
					UnitySendMessage("AdsManager", "GetJudgmentNumberAds", adStrategy);
					UnitySendMessage("AdsManager", "GetJudgeLanguageType", Language(CultureInfo.CurrentUICulture));
					break;
				case "ShowInsertGG1":
					// The rewarded video counts as watched.
					if ((int)args[0] == 3) UnitySendMessage("AdsManager", "SkinUnlock_Run", "");
					if ((int)args[0] == 5) UnitySendMessage("AdsManager", "SkinUnlock_City", "");
					break;
				case "GetPayTypeNum":
					if (paying) UnitySendMessage("AdsManager", "GetAdsClickCallBack", args[0].ToString());
					break;
				case "getGtp":
					UnitySendMessage("Manager", "setGGtype", adType);
					break;
			}
		}

		static string Language(CultureInfo culture)
		{
			string name = culture.Name;
			if (name.StartsWith("zh-Hant") || name is "zh-TW" or "zh-HK" or "zh-MO") return "2";
			switch (culture.TwoLetterISOLanguageName)
			{
				case "zh": return "0";
				case "fr": return "3";
				case "de": return "4";
				case "es": return "5";
				case "it": return "6";
				case "pt": return "7";
				default: return "1";
			}
		}

		static void UnitySendMessage(string objectName, string method, string message) => Engine.nextFrame.Add(() =>
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null) Debug.Log($"UnitySendMessage: no object {objectName} for {method}");
			else target.SendMessage(method, message);
		});
	}
}
