// Stand-in for UnityEngine.Behaviour and MonoBehaviour: enabled, Invoke, coroutines, print.
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		public bool enabled
		{
			get => enabled_;
			// Turning a script off here only clears the flag and sends no OnDisable, unlike Unity,
			// which calls OnDisable when an active script is disabled.
			set
			{
				if (value == enabled_) return;
				enabled_ = value;
				if (value && gameObject != null && gameObject.activeInHierarchy) Engine.Awaken(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal Engine.Messages messages;
		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));

		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null);
			return Engine.Run(this, routine, methodName);
		}
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
		public void StopCoroutine(string methodName) => Engine.coroutines.FindAll(c => c.owner == this && c.name == methodName).ForEach(c => c.stopped = true);
		public void StopAllCoroutines() => Engine.coroutines.FindAll(c => c.owner == this).ForEach(c => c.stopped = true);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float resumeAt;
		internal int frame;
		internal bool stopped;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
