// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): calls go by method name to the AndroidActivity stand-in.
namespace UnityEngine {

	public class AndroidJavaObject {

		private object target;

		internal AndroidJavaObject (object target) {
			this.target = target;
		}

		public void Call (string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public T Call<T> (string methodName, params object[] args) {
			return (T)Invoke(methodName, args);
		}

		// Each call is recorded and printed.
		private object Invoke (string methodName, object[] args) {
			string call = methodName + "(" + string.Join(", ", args) + ")";
			AndroidActivity.calls.Add(call);
			Player.log("Android: " + call);
			System.Reflection.MethodInfo method = target.GetType().GetMethod(methodName);
			if (method == null) {
				throw new System.MissingMethodException(target.GetType().Name, methodName);
			}
			return method.Invoke(target, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {

		private string className;

		public AndroidJavaClass (string className) : base(null) {
			this.className = className;
		}

		public T GetStatic<T> (string fieldName) {
			// Only UnityPlayer.currentActivity resolves, as a new activity each call; Unity reads
			// any static Java field.
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity") {
				throw new System.MissingFieldException(className, fieldName);
			}
			return (T)(object)new AndroidJavaObject(new AndroidActivity());
		}
	}
}
