/*
 * Hosts the game as a full-screen portrait Android activity. OnCreate builds a Game1, shows its
 * Window as the content view and starts its loop. OnPause and OnStop both call Backup on that game
 * to save its state, and OnPause then ends the process.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace SovietChallengeJavelin1980
{
	[Activity(
        Label = "Javelin 1980 Trial",
        Icon = "@drawable/icon",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
        Theme = "@android:style/Theme.NoTitleBar.Fullscreen",
        MainLauncher = true)]
	public class Activity1 : AndroidGameActivity
	{
		/// <summary>
		/// Created in OnCreate; OnPause and OnStop call Backup on it, so they rely on OnCreate
		/// having run first.
		/// </summary>
		private Game1 g;

		public override void OnBackPressed()
		{
		    base.OnBackPressed();
		}
		
		protected override void OnResume()
		{
			base.OnResume();
		}

		protected override void OnPause()
		{
		    g.Backup();
		    System.Environment.Exit(0);
	        base.OnPause();
		}

		protected override void OnStop()
		{
		    g.Backup();
			base.OnStop();
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

		    // The static activity is assigned before Game1 is constructed, and the game's Window
		    // becomes the content view before Run starts the loop.
		    Game.Activity = this;
		    
		    g = new Game1();
			SetContentView(g.Window);
		    g.Run();
		}
		
		
	}
}
