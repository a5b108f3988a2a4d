// Stand-in for the Android phone behind Unity's AndroidJavaClass and AndroidJavaObject: the activity, its ad
// service (a plain stand-in that prints which ad it would show) and the package manager, which reports the
// signature of this unsigned build: it carries no signing certificate.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly string mClass;

		/// <summary>
		/// The constructor only records the class name, where Unity's creates a Java object of that
		/// class.
		/// </summary>
		public AndroidJavaObject(string className) { mClass = className; }

		/// <summary>
		/// GetStatic reads the same table as Get, unlike Unity, where it reads a static field.
		/// </summary>
		public T GetStatic<T>(string field) { return Get<T>(field); }

		public T Get<T>(string field) {
			switch (mClass + "." + field) {
			case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
			case "android.content.pm.PackageManager.GET_SIGNATURES": return (T)(object)64;
			case "android.content.pm.PackageInfo.signatures": return (T)(object)new[] { new AndroidJavaObject("android.content.pm.Signature") };
			}
			throw new ArgumentException("no field " + field + " on " + mClass);
		}

		public void Call(string method, params object[] args) { Call<object>(method, args); }

		public T Call<T>(string method, params object[] args) {
			switch (mClass + "." + method) {
			case "android.app.Activity.show":
			case "android.app.Activity.showPop":
			case "android.app.Activity.showPopMini":
				Console.WriteLine("ad: " + method);
				return default(T);
			case "android.app.Activity.getPackageManager": return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
			case "android.content.pm.PackageManager.getPackageInfo": return (T)(object)new AndroidJavaObject("android.content.pm.PackageInfo");
			case "android.content.pm.Signature.toByteArray": return (T)(object)new byte[0];
			}
			throw new ArgumentException("no method " + method + " on " + mClass);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}
}
