/*
 * Menu state that waits for a touch. A touch released in the current frame sends the game to
 * StateManager's prepare state; otherwise Update returns null and the menu stays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Vector;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States
{
	public class ContinueGameMenu : BaseState
	{
		public ContinueGameMenu(Game1 game, ContentManager content) : 
			base(game, content)
		{
		}

		public override State GetStateEnum()
		{
		    return State.CONTINUE_GAME_MENU;
		}

		public override void InitOnRestore()
		{
		}
		
		public override BaseState Update(GameTime gameTime, TouchCollection touches)
		{
		    StateManager stMgr = StateManager.GetInstance();
		    foreach (TouchLocation touch in touches)
		    {
		        // Only releases count, so a finger held down does not advance the menu.
		        if (touch.State == TouchLocationState.Released)
		        {
		            return stMgr.prepareState;
		        }
		    }

		    return null;
		}
		
	}
}
