// Stand-in for UnityEngine's MonoBehaviour and coroutines (Coroutine, WaitForEndOfFrame, AsyncOperation).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started, onEnabled;

		// Runs the routine up to its first yield now; the frame loop carries it on.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			Player.routines.Add(c);
			Player.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Player.Method(GetType(), methodName, value != null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return new Coroutine(this, null) { done = true };
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction {}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine parent;
		internal object wait;
		internal bool done;
		internal int frame, pass = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	/// <summary>
	/// Only isDone is available here. Unity's AsyncOperation also has progress, priority and
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal bool done;

		public bool isDone { get { return done; } }
	}
}
