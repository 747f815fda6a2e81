// Stand-in for Android's Android.Content, Android.Content.PM, Android.Net and Java.Lang
// (Xamarin.Android bindings): only what the game calls. See ../README.md.
using Android.Views.InputMethods;

namespace Java.Lang
{
	public class Object { }
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString) => new Uri(uriString);

		public override string ToString() => text;
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";

		InputMethodManager inputMethodManager;

		public Java.Lang.Object GetSystemService(string name)
		{
			if (name == InputMethodService)
				return inputMethodManager ??= new InputMethodManager();
			// Every name but input_method gives null in this stub, unlike Android, which returns a
			// service for each system name it knows.
			return null;
		}
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(string action)
		{
			Action = action;
		}

		public string Action { get; }
		public Android.Net.Uri Data { get; private set; }

		public Intent SetData(Android.Net.Uri data)
		{
			Data = data;
			return this;
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
}
