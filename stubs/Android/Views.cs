// Stand-in for Android's Android.Views and Android.Views.InputMethods (Xamarin.Android bindings):
// key events, the view that receives them, and the soft-keyboard manager, which has no keyboard
// here and only records whether it is shown. See ../README.md.
using Android.OS;

namespace Android.Views
{
	public enum Keycode { Unknown = 0, Back = 4, Enter = 66, Del = 67 }

	public enum KeyEventActions { Down = 0, Up = 1 }

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code, int unicodeChar = 0)
		{
			Action = action;
			KeyCode = code;
			UnicodeChar = unicodeChar;
		}

		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
		public int UnicodeChar { get; }
	}

	public class View : Java.Lang.Object
	{
		public interface IOnKeyListener
		{
			bool OnKey(View v, Keycode keyCode, KeyEvent e);
		}

		protected IOnKeyListener keyListener;

		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }

		public void SetOnKeyListener(IOnKeyListener listener)
		{
			keyListener = listener;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ShowFlags { Implicit = 1, Forced = 2 }

	public class InputMethodManager : Java.Lang.Object
	{
		public bool IsAcceptingText { get; private set; }

		public bool ShowSoftInput(View view, ShowFlags flags, ResultReceiver resultReceiver = null)
		{
			IsAcceptingText = true;
			return true;
		}

		public bool HideSoftInputFromWindow(object windowToken, int flags)
		{
			IsAcceptingText = false;
			return true;
		}
	}
}
