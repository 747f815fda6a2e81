// Stand-in for Android's Android.OS (Xamarin.Android bindings): only what the game calls.
// See ../README.md.
namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object { }

	public class Handler : Java.Lang.Object { }

	public class ResultReceiver : Java.Lang.Object
	{
		public ResultReceiver(Handler handler) { }

		protected virtual void OnReceiveResult(int resultCode, Bundle resultData) { }
	}
}
