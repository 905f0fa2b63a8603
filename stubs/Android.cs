// Stand-in for Unity's Android Java bridge and, behind it, the game's Android activity with the DianJin
// ad and offer-wall SDK: the activity prints one line for each Java method called on it, with each
// argument's type and value.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public void Call(string methodName, params object[] args) =>
			Console.WriteLine($"activity: {methodName}({string.Join(", ", args.Select(a => a.GetType().Name + " " + Convert.ToString(a, CultureInfo.InvariantCulture)))})");

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }

		// The only static that the scripts read is UnityPlayer's currentActivity.
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject();
	}
}
