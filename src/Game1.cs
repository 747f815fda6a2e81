/*
 * Runs the game loop. The constructor fixes a portrait back buffer and a logical coordinate space,
 * and LoadContent starts the splash. Once the splash finishes, Draw builds the shared game objects
 * and states and restores saved progress. Update splits elapsed time into slices of at most 333333
 * ticks, lets the message box claim input first, applies pending state changes, maps the back key
 * to per-state navigation, then updates the current state and slides the scoreboard. Draw paints
 * the state, scoreboard, pause layer and any message box, and watches the frame rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.States;
using SovietChallengeJavelin1980.Vector;
using Android.Views;

namespace SovietChallengeJavelin1980
{
	public class Game1 : Game
	{
		public static List<string> debugInfo = new List<string>();
		GraphicsDeviceManager graphics;
		ElviviaSpriteBatch spriteBatch;
		Splash splash; 
		TouchCollection touches;
		/// <summary>
		/// Set by the key hook and cleared once Update has handled it, so each back press acts
		/// once.
		/// </summary>
		public bool backButtonDown;

		/// <summary>
		/// Frame-rate tracking: the time of the previous drawn frame plus a running sum and count
		/// of per-frame samples.
		/// </summary>
		double lastFrameMillis;
		double totalFps;
		long totalFpsSamples;
		bool fpsWarningShown;

		/// <summary>
		/// The current state gets the first chance at every key; otherwise a released back key is
		/// recorded for the next Update and consumed.
		/// </summary>
		public override bool OnKeyPreIme (Keycode keyCode, KeyEvent e)
		{
			StateManager sm = StateManager.GetInstance ();
			if (sm.currentState.OnKeyPreIme (keyCode, e))
				return true;
			if ((e.KeyCode == Keycode.Back) && (e.Action == KeyEventActions.Up)) {
				backButtonDown = true;
				return true;
			}
			return false;
		}

		protected static Color bgColor = new Color (0.5f, 0.5f, 0.5f);
		/// <summary>
		/// Labels for the six round columns on the scoreboard.
		/// </summary>
		protected string[] Positions = { 
			"1st", "2nd", "3rd", "4th", "5th", "6th"
		};
		public Game1 ()
		{
			graphics = new GraphicsDeviceManager (this);
			Content.RootDirectory = "Content";
			// 333333 ticks of 100 ns is about 33.3 ms, which targets roughly 30 updates per
			// second.
			TargetElapsedTime = TimeSpan.FromTicks (333333);

			graphics.IsFullScreen = true;
			int w = graphics.PreferredBackBufferWidth;
			int h = graphics.PreferredBackBufferHeight;
			// Swaps the sizes when needed so the buffer is always portrait.
			if (w > h) {
				int t = w;
				w = h;
				h = t;
			}
			graphics.PreferredBackBufferWidth = w;
			graphics.PreferredBackBufferHeight = h;

			// GFX_MUL scales a logical layout at least 480 wide and 800 tall to the screen. For
			// 1080 by 1920, 1920 / 800 = 2.4 gives a width of 450, below 480, so the scale becomes
			// 1080 / 480 = 2.25, the width 480 and the height ceil(1920 / 2.25) = 854.
			SpriteManager.GFX_MUL = h / 800f;
			SpriteManager.GFX_WIDTH = (int)Math.Ceiling (graphics.PreferredBackBufferWidth / SpriteManager.GFX_MUL);
			if (SpriteManager.GFX_WIDTH < 480) {
				SpriteManager.GFX_MUL = w / 480f;
				SpriteManager.GFX_WIDTH = (int)Math.Ceiling (graphics.PreferredBackBufferWidth / SpriteManager.GFX_MUL);
			}
			SpriteManager.GFX_HEIGHT = (int)Math.Ceiling (graphics.PreferredBackBufferHeight / SpriteManager.GFX_MUL);

			Constants.MAX_SCOREBOARD_Y = SpriteManager.GFX_HEIGHT;
			// The scoreboard slides between fully below the screen and 180 units showing.
			Constants.MIN_SCOREBOARD_Y = SpriteManager.GFX_HEIGHT - 180;


			View view = Window;
			view.Focusable = true;
			view.FocusableInTouchMode = true;

			view.SetOnKeyListener (new KeyListener ());
		}

		protected override void Initialize ()
		{
			base.Initialize ();
		}

		protected override void LoadContent ()
		{
			LoadResources ();
		}

		public void LoadResources ()
		{
			spriteBatch = new ElviviaSpriteBatch (GraphicsDevice);
		
			// Calling the singletons with Content here creates them with access to the content
			// manager.
			SpriteManager.GetInstance (Content);
			SoundManager.GetInstance (Content);

			splash = new Splash (this, Content);
		}

		protected override void UnloadContent ()
		{
	
		}

		/// <summary>
		/// Moves current toward target by at most adjustment and never overshoots: moving from 100
		/// toward 120 by 30 gives 120, not 130.
		/// </summary>
		protected float Adjust (float current, float target, float adjustment)
		{
			if (current < target) {
				current = current + adjustment;
				if (current > target) {
					current = target;
				}
			} else if (current > target) {
				current = current - adjustment;
				if (current < target) {
					current = target;
				}
			}
			return current;
		}

		protected override void Update (GameTime originalGameTime)
		{
			// Nothing runs until the splash has finished loading.
			if (splash.IsLoading ())
				return;

			// Fiddling with game time, so that game cannot be sped up too
			// much when the game is in fullscreen mode

			TimeSpan timeSpan = originalGameTime.ElapsedGameTime;
			long ticks = timeSpan.Ticks;
			long maxTicksPerFrame = 333333;

			// An 80 ms frame of 800000 ticks runs as slices of 333333, 333333 and 133334. Each
			// slice advances the TimeManager, while the state is updated with the unsliced
			// originalGameTime.
			while (ticks > 0) {
				long ticksToUpdate = 0;
				if (ticks < maxTicksPerFrame) {
					ticksToUpdate = ticks;
					ticks = 0;
				} else {
					ticksToUpdate = maxTicksPerFrame;
					ticks -= maxTicksPerFrame;
				}
				GameTime gameTime = new GameTime (originalGameTime.TotalGameTime, new TimeSpan (ticksToUpdate));

			
				StateManager sm = StateManager.GetInstance ();
				TimeManager tm = TimeManager.GetInstance ();
				DataManager dm = DataManager.GetInstance ();

				touches = TouchPanel.GetState ();
				tm.AddTime (gameTime);
			
				// An open message box that takes input blocks the rest of the update. A pending
				// back press is dropped so it does not also reach the state underneath.
				bool dontExecuteOtherStuff = !MessageBox.ProcessMessageBox (touches, backButtonDown);

				if (dontExecuteOtherStuff) {
					backButtonDown = false;
					return;
				}
			

				// change of game state if it wants to (this has to be done before any of Update() methods)
				if (sm.nextState != null) {
					// The old state is uninitialised before the new one is initialised, and
					// stateStartTime records when the new state began.
					sm.previousState = sm.currentState;
					sm.currentState = sm.nextState;

					sm.previousState.Uninit ();
					sm.currentState.Init ();

					dm.stateStartTime = TimeManager.GetInstance ().GetTime ().TotalGameTime;
				
					sm.nextState = null;
				}

				SoundManager.GetInstance ().ProcessFades (tm.GetTime ().TotalGameTime);
			
				#region Handle back button

				// Menus step back toward the title menu, and the new-athlete submenus return to
				// its main mode first. The title menu saves and quits, and any other state is
				// asked to pause.
				if (backButtonDown) {
					if (sm.currentState == sm.titleMenu){
						Backup();
						Exit(); // quit
						return;
					} else if (sm.currentState == sm.startGameMenu){
						sm.nextState = sm.titleMenu;
					} else if (sm.currentState == sm.newAthleteMenu){
						NewAthleteMenu.MenuMode mm = sm.newAthleteMenu.menuMode;
						if (mm == NewAthleteMenu.MenuMode.MAIN) {
							sm.nextState = sm.startGameMenu;
						} else {
							sm.newAthleteMenu.menuMode = NewAthleteMenu.MenuMode.MAIN;
						}
					} else if (sm.currentState == sm.cityMenu){
						sm.nextState = sm.startGameMenu;
					} else if (sm.currentState == sm.continueGameMenu){
						sm.nextState = sm.titleMenu;
					} else if (sm.currentState == sm.statisticsMenu){
						sm.nextState = sm.titleMenu;
					} else if (sm.currentState == sm.finalResultsState){
						sm.nextState = sm.titleMenu;
					} else if (sm.currentState == sm.newspaperMenu){
						sm.nextState = sm.titleMenu;
					} else {
						if (sm.currentState != null)
							sm.currentState.PressPauseKey ();
					}
					backButtonDown = false;
				}

				#endregion

				// Change of game state
				if (sm.nextState != null) {
					// A pending change ends this Update and drops any remaining slices of the
					// frame; the change is applied at the start of the next call.
					return;
				}

				// update current game state
				sm.nextState = sm.currentState.Update (originalGameTime, touches);

				// update scoreboard
				if ((sm.currentState == sm.prepareState) || (sm.currentState == sm.resultsState)) {
					// Each update moves the scoreboard by elapsed milliseconds / 7 units, about
					// 4.8 for a 33.3 ms slice. It shows up to 180 units in prepare and results, 60
					// in steps and running, and is hidden elsewhere.
					dm.scoreBoardY = Adjust (dm.scoreBoardY, Constants.MIN_SCOREBOARD_Y, (float)TimeManager.GetInstance().GetTime().ElapsedGameTime.TotalMilliseconds / 7);
				} else if ((sm.currentState == sm.stepsState) || (sm.currentState == sm.runningState)) {
					dm.scoreBoardY = Adjust (dm.scoreBoardY, Constants.MAX_SCOREBOARD_Y - 60, (float)TimeManager.GetInstance().GetTime().ElapsedGameTime.TotalMilliseconds / 7);
				} else { 
					dm.scoreBoardY = Adjust (dm.scoreBoardY, Constants.MAX_SCOREBOARD_Y, (float)TimeManager.GetInstance().GetTime().ElapsedGameTime.TotalMilliseconds / 7);
				}
				base.Update (originalGameTime);

				sm.currentState.PreDraw (originalGameTime);
			}
		}

		public void DrawCrowd (float zoom, Vector2 center)
		{
			DataManager dm = DataManager.GetInstance ();

			// The crowd's position follows a quarter of the given centre, and its scale is double
			// the zoom.
			Vector2 position = new Vector2 (center.X / 4, center.Y / 4);
			float scale = zoom * 2f;
			dm.crowd.TransformWithoutZoom (null);
			dm.crowd.Draw (spriteBatch, scale, position);
		}

		protected void DrawScoreboard ()
		{
			DataManager dm = DataManager.GetInstance ();
			AthleteList athletes = DataManager.GetInstance ().athletes;
			StateManager sm = StateManager.GetInstance ();

			// Nothing is drawn without a current competitor, or while the prepare state displays
			// its own scoreboard.
			if (athletes.GetCurrentCompetitor () == null) {
				return;
			}
			if ((sm.currentState == sm.prepareState) && sm.prepareState.DisplayScoreboard ())
				return;

			// The standing is shown one-based: index 0 prints as 1.
			string position = "" + (athletes.GetPosition (athletes.GetCurrentCompetitor ()) + 1);

			SpriteManager spm = SpriteManager.GetInstance ();
			int leftOffset = spm.GetLeftOffset ();

			// Fills from the scoreboard top down past the logical height so no gap shows beneath the
			// board image.
			spriteBatch.Draw (spm.pixel, new Rectangle (0, (int)dm.scoreBoardY, SpriteManager.GFX_WIDTH, (int)(SpriteManager.GFX_HEIGHT + 1 - dm.scoreBoardY)), new Color (228, 228, 228));
			spriteBatch.Draw (spm.scoreboard, new Vector2 (leftOffset, dm.scoreBoardY), Color.White);
			Texture2D flag = athletes.GetCurrentCompetitor ().GetFlag ();
			if (flag != null) {
				spriteBatch.Draw (flag, new Vector2 (leftOffset + 2, dm.scoreBoardY), Color.White);
			}
			// The standing is centred on x 440 of the board; the name starts at 88 and is trimmed
			// to 300 pixels.
			spriteBatch.DrawString (spm.scoreFontBig, position, new Vector2 (leftOffset + 440 - (spm.scoreFontBig.MeasureString (position).X / 2), dm.scoreBoardY + 15), Color.Black);
			spriteBatch.DrawString (spm.scoreFontBig, spm.TrimString (athletes.GetCurrentCompetitor ().Name, spm.scoreFontBig, 300), new Vector2 (leftOffset + 88, dm.scoreBoardY + 15), Color.Black);

			// Six round columns sit 80 units apart; the current round is white and the rest are
			// half-transparent black.
			for (int i = 0; i < 6; i++) {
				Color active = new Color (0, 0, 0, 127);
				if (athletes.GetCurrentRound () == i) {
					active = Color.White;
				}
				spriteBatch.DrawString (spm.scoreFontSmall, Positions [i], new Vector2 (leftOffset + (i * 80) + 6, dm.scoreBoardY + 75), active);
			}

			for (int i = 0; i < athletes.GetCurrentCompetitor ().GetResultCount (); i++) {
				Color col = Color.Black;
				if (athletes.GetCurrentCompetitor ().GetBestResultIdx () == i) {
					col = Color.DarkRed;
				}
				float result = athletes.GetCurrentCompetitor ().GetResult (i);
				string resText = "---";
				// A negative result prints as ---, otherwise with two decimals. Each result is
				// centred in its column at i * 80 + 40, with the best result in dark red.
				if (result >= 0) {
					resText = string.Format ("{0:0.00}", result);
				}
				spriteBatch.DrawString (spm.scoreFontSmall, resText, new Vector2 (leftOffset + i * 80 + 40 - spm.scoreFontSmall.MeasureString (resText).X / 2, dm.scoreBoardY + 135), col);
			}

			// Shadows flank the 480-wide board from its top to the bottom of the screen.
			spriteBatch.Draw (spm.shadowLeft, new Rectangle (leftOffset - 10, (int)dm.scoreBoardY, 10, (int)(SpriteManager.GFX_HEIGHT + 1 - dm.scoreBoardY)), Color.Black * 0.2f);
			spriteBatch.Draw (spm.shadowRight, new Rectangle (leftOffset + 480, (int)dm.scoreBoardY, 10, (int)(SpriteManager.GFX_HEIGHT + 1 - dm.scoreBoardY)), Color.Black * 0.2f);

		}

		protected override void Draw (GameTime gameTime)
		{
			SpriteManager.GetInstance (Content);

			if (splash.IsLoading ()) {
				GraphicsDevice.Clear (bgColor);
				spriteBatch.batch.Begin ();

				splash.Draw (gameTime, spriteBatch, touches);
			
				spriteBatch.batch.End ();
			
				base.Draw (gameTime);

				// The first Draw after loading completes builds the thrower, track, javelin, crowd
				// and all states, then restores saved progress on top of the title menu.
				if (!splash.IsLoading ()) {
					DataManager dm = DataManager.GetInstance ();

					dm.thrower = new Thrower (Content);
					dm.track = new Track (Content);
					dm.javelin = new Javelin (Content);
					dm.crowd = new Crowd (Content);

					StateManager sm = StateManager.GetInstance ();
					sm.CreateStates (this, Content);

					sm.currentState = sm.titleMenu;
					Restore ();
				}
			
				return;
			}

			StateManager sm2 = StateManager.GetInstance ();

			GraphicsDevice.Clear (bgColor);
		 
			spriteBatch.batch.Begin ();

			sm2.currentState.Draw (gameTime, spriteBatch, touches);

			// HUD
			AthleteList athletes = DataManager.GetInstance ().athletes;
		
			if ((athletes != null) && (athletes.competitors.Count () > 0)) {
				DrawScoreboard ();
			}

			sm2.currentState.DrawPaused (spriteBatch, touches);

			// Toast, popup, overlay, ...
			MessageBox.DrawMessageBox (spriteBatch);

			// check performance
			double frameMillis = 1000/((TimeManager.GetInstance().GetTime().TotalGameTime.TotalMilliseconds - lastFrameMillis));
			totalFps += frameMillis;
			totalFpsSamples++;

			// The warning appears at most once and only on the title menu, after more than 10
			// samples average below 14 frames per second.
			if ((totalFps/totalFpsSamples < 14) && !fpsWarningShown && (totalFpsSamples > 10) && (sm2.currentState == sm2.titleMenu)) {
				MessageBox.ShowMessageBox(this,
					"PERFORMANCE WARNING",
					"Capabilities of your device (only " + (long)(totalFps/totalFpsSamples)
					+ " frames per second) affect the gaming experience.",
						new MessageBoxButton[] { new MessageBoxButton ("OK", MessageBoxResult.Ok) }, null);
				fpsWarningShown = true;
			}
			lastFrameMillis = TimeManager.GetInstance().GetTime().TotalGameTime.TotalMilliseconds;

			spriteBatch.batch.End ();
		
			base.Draw (gameTime);

			sm2.currentState.PostDraw (gameTime);
		}

		public void Restore ()
		{
			TimeManager tm = TimeManager.GetInstance ();
			DataManager dm = DataManager.GetInstance ();
			StateManager sm = StateManager.GetInstance ();
			SoundManager soundm = SoundManager.GetInstance ();

			tm.Restore ();
			dm.Restore ();
			sm.Restore ();
			soundm.Restore ();

			// If any manager fails to restore, play restarts at the title menu. Otherwise the
			// saved state resumes, with title music playing only outside pausable states and final
			// results.
			if (tm.restoreFailed || dm.restoreFailed || sm.restoreFailed || soundm.restoreFailed) {
				sm.previousState = null;
				sm.nextState = null;
				sm.currentState = sm.titleMenu;
				sm.currentState.Init (); // @hack - ak nenastavi stavy v managerovi predtym
			} else {
				sm.currentState.InitOnRestore ();
				if ((sm.currentState is PausableState) || (sm.currentState.GetStateEnum () == State.FINAL_RESULTS_STATE)) {
					soundm.StopTitleMusic ();
				} else {
					soundm.PlayTitleMusic (SoundManager.MENU_MUSIC_VOLUME);
				}
			}

			// Restored pausable states start paused; all others run.
			if (sm.currentState is PausableState) {
				tm.SetPause (PauseStates.Paused);
			} else {
				tm.SetPause (PauseStates.Running);
			}
		}

		public void Backup ()
		{
			// The clock is paused even when nothing is saved; the managers are backed up only once
			// the splash has finished loading.
			TimeManager.GetInstance ().SetPause (PauseStates.Paused);
			if ((splash != null) && (!splash.IsLoading ())) {
				TimeManager.GetInstance ().Backup ();
				DataManager.GetInstance ().Backup ();
				StateManager.GetInstance ().Backup ();
				SoundManager.GetInstance ().Backup ();
			}
		}

		protected override void OnDeactivated (object sender, EventArgs args)
		{
			base.OnDeactivated (sender, args);
		}
	}
}
