/*
 * Abstract base for every screen state. It holds the game, the content manager and the state's
 * touch controls, and gives empty default hooks for updating and drawing. Update returns the next
 * state, or null to stay in the current one. Init clears the posture interpolation fields kept in
 * DataManager. GetCenter gives the camera focus that drawing code can use.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Vector;
using SovietChallengeJavelin1980.Managers;


namespace SovietChallengeJavelin1980.States
{
	public abstract class BaseState
	{
	    protected List<Control> controls = new List<Control>();
		protected Game1 game;
		protected ContentManager content;

		public BaseState(Game1 game, ContentManager content)
		{
		    this.game = game;
			this.content = content;
		}		

		public void ClearControlDown()
		{
			foreach (Control control in controls)
				control.down = false;
		}

		/// <summary>
		/// Uses the list passed in, not the field of the same name. Every control is reset first,
		/// so only controls containing this touch end up down.
		/// </summary>
		public virtual void DetectControlDown(TouchLocation touch, List<Control> controls)
		{
			foreach(Control control in controls)
			{
				control.down = false;
				if (control.IsInside(touch.Position))
				{
					control.down = true;
				}
			}
		}

		public virtual void Init()
		{
		    // Previous and next postures and their times are cleared, so a fresh state starts with
		    // no posture blend carried over.
		    DataManager dataMgr = DataManager.GetInstance();
		    dataMgr.previousPosture = null;
		    dataMgr.nextPosture = null;
		    dataMgr.previousPostureTime = 0.0;
		    dataMgr.nextPostureTime = 0.0;
		}

		public virtual void Uninit()
		{}

		public virtual BaseState Update(GameTime gameTime, TouchCollection touches)
		{
		    return null;
		}

		public virtual void PreDraw(GameTime gameTime)
		{}

		public virtual void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
		{}

		public virtual void PostDraw(GameTime gameTime)
		{}

		public virtual Vector2 GetCenter()
		{
		    DataManager dataMgr = DataManager.GetInstance();
		    // X follows the thrower's abdomen, and Y is 200 units past the track world's
		    // transformed Y.
		    return new Vector2(dataMgr.thrower.abdomen.GetTransformedOffset().X,
		                       dataMgr.track.world.GetTransformedOffset().Y + 200);
		}

		public virtual void DrawPaused(ElviviaSpriteBatch spriteBatch, TouchCollection touches)
		{}

		public virtual void PressPauseKey()
		{}

		public virtual bool OnKeyPreIme(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
		{
		    return false;
		}

		public virtual bool OnBackPressed()
		{
		    return false;
		}

		public virtual bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
		{
		    // Unlike OnKeyPreIme and OnBackPressed, the default here returns true.
		    return true;
		}

		public abstract State GetStateEnum();
		public abstract void InitOnRestore();
	}
}
