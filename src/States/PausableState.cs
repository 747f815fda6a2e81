/*
 * Adds pause handling to game states, with the pause mode held in the shared TimeManager.
 * PressPauseKey switches to Paused, or from Paused to Continue. While Paused, CheckButtons turns
 * releases on the resume and quit buttons into state changes, and DrawPaused dims the screen and
 * draws both buttons. In Continue, DrawPaused shows a two-second countdown when no finger is down,
 * then resumes sounds and sets Running. Subclasses supply OnQuitState and OnResumeState, and can
 * skip the countdown by overriding ResumeCountdown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Vector;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States
{
	public abstract class PausableState : BaseState
	{
	    protected TimeManager timeMgr = TimeManager.GetInstance();

		protected bool pauseKeyDown;

		public MenuButton resumeButton;
		public MenuButton quitButton;

		/// <summary>
		/// Real time when resume was requested; the Continue countdown in DrawPaused is measured
		/// from this value.
		/// </summary>
		protected TimeSpan resumeTime = TimeSpan.Zero;

		public abstract BaseState OnQuitState();
		public abstract BaseState OnResumeState();

		public PausableState(Game1 game, ContentManager content) : 
			base(game, content)
		{
		    SpriteManager sMgr = SpriteManager.GetInstance();
		    int leftOffset = sMgr.GetLeftOffset();

			// Both buttons sit at fixed heights of 470 and 620, shifted by the left offset.
			resumeButton = new MenuButton(game.GraphicsDevice, sMgr.resume);
			resumeButton.position = new Vector2(leftOffset + 6, 470);
			quitButton = new MenuButton(game.GraphicsDevice, sMgr.quit);
			quitButton.position = new Vector2(leftOffset + 6, 620);

		}

		public BaseState CheckButtons(TouchCollection touches)
		{
		    if (timeMgr.GetPauseState() == PauseStates.Paused)
		    {
		        // Down flags are cleared on every call and set again only by a touch pressed or
		        // moved inside a button, so the highlight follows the finger.
		        quitButton.down = false;
		        resumeButton.down = false;

		        foreach (TouchLocation touch in touches)
		        {
		            if (quitButton.IsInside(touch.Position))
		            {
		                if (touch.State == TouchLocationState.Pressed || touch.State == TouchLocationState.Moved)
		                {
		                    quitButton.down = true;
		                } else if (touch.State == TouchLocationState.Released)
		                {
		                    // Running is set before OnQuitState is called, so the state that
		                    // follows does not start paused.
		                    timeMgr.SetPause(PauseStates.Running);
		                    return OnQuitState();
		                }
		            }
		            
		            if (resumeButton.IsInside(touch.Position))
		            {
		                if (touch.State == TouchLocationState.Pressed || touch.State == TouchLocationState.Moved)
		                {
		                    resumeButton.down = true;
		                }
		                else if (touch.State == TouchLocationState.Released)
		                {
		                    // The resume time is recorded before entering Continue, because the
		                    // countdown is measured from it.
		                    resumeTime = timeMgr.GetRealTime();
		                    timeMgr.SetPause(PauseStates.Continue);
		                    return OnResumeState();
		                }
		            }                    
		        }
		    }

		    return null;
		}

		private void BeginPause()
		{
		    
            TimeManager.GetInstance().SetPause(PauseStates.Paused);
		}

		private void EndPause()
		{

		    resumeTime = timeMgr.GetRealTime();
            TimeManager.GetInstance().SetPause(PauseStates.Continue);
		}

		public virtual void ResumeSounds()
		{}

		public override void PressPauseKey()
		{
		    // Any mode other than Paused, including Continue, pauses again.
		    if (timeMgr.GetPauseState() != PauseStates.Paused)
		        BeginPause();
		    else
		        EndPause();
		}

		public virtual bool ResumeCountdown()
		{
		    return true;
		}

		public override void DrawPaused(ElviviaSpriteBatch spriteBatch, TouchCollection touches)
		{
		    SpriteManager sMgr = SpriteManager.GetInstance();

		    if (timeMgr.GetPauseState() == PauseStates.Paused)
			{
				spriteBatch.Draw(sMgr.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * .5f );

				resumeButton.Draw(spriteBatch);
				quitButton.Draw(spriteBatch);
			}

			// While any finger is down in Continue, nothing is drawn here and the mode stays
			// Continue.
			if (timeMgr.GetPauseState() == PauseStates.Continue &&
			    touches.Count == 0)
			{
			    TimeSpan diff = (timeMgr.GetRealTime() - resumeTime);

				if (!ResumeCountdown() || diff.TotalSeconds >= 2.0)
				{
					ResumeSounds();										
				    timeMgr.SetPause(PauseStates.Running);
				} else
				{
					// For example, 0.4 s elapsed clamps and truncates to 0, showing 2, and 1.3 s
					// truncates to 1, showing 1. From 2 s onward the branch above resumes instead.
					int countdown = 2 - (int) MathHelper.Clamp((float) diff.TotalSeconds, 0, 2);
					String text = "RESUMING IN " + countdown + " SECONDS";

					spriteBatch.Draw(sMgr.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * .5f );
					// The text is centred horizontally by subtracting half its measured width, at
					// a height of 400.
					spriteBatch.DrawString(sMgr.scoreFontBig, text, new Vector2(SpriteManager.GFX_WIDTH/2 - sMgr.scoreFontBig.MeasureString(text).X/2, 400), Color.White );
				}

			}
		}
	}
}
