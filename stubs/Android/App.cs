// Stand-in for Android's Android.App (Xamarin.Android bindings): the activity life cycle and the
// attribute that marks the launcher activity. Android cannot run here; see ../README.md.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public LaunchMode LaunchMode { get; set; }
	}

	public class Activity : Context
	{
		View contentView;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		public virtual void OnBackPressed() { }

		public void SetContentView(View view)
		{
			contentView = view;
		}

		/// <summary>There is no store or browser here: the intent is written on the console.</summary>
		public void StartActivity(Intent intent)
		{
			Console.WriteLine("StartActivity: " + intent.Action + " " + intent.Data);
		}

		// The calls Android's system makes into an activity.
		internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
		internal void PerformPause() => OnPause();
	}
}
