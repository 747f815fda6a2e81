// Stand-in for what Android does when the app's icon is tapped: it creates the activity marked
// MainLauncher = true, calls OnCreate (which runs the game until its window closes), then OnPause,
// as when the app leaves the screen. See ../README.md.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Android
{
	public static class Launcher
	{
		public static void Main()
		{
			Type type = Assembly.GetExecutingAssembly().GetTypes()
				.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Activity activity = (Activity)Activator.CreateInstance(type);
			activity.PerformCreate(null);
			activity.PerformPause();
		}
	}
}
