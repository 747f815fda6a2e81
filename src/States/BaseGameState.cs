/*
 * Base for states that run a throwing event. Quitting from the pause menu cancels the event, sets
 * the clock running, resets the thrower and advances the headline index, then returns the
 * newspaper menu. Resuming returns null, so the game stays in the current state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Managers;


namespace SovietChallengeJavelin1980.States
{
    public abstract class BaseGameState : PausableState
    {
        protected Color PASSIVE_METER = new Color(192, 0, 0);
        protected Color ACTIVE_METER = new Color(255, 150, 0);
        protected Color ACTIVATING_METER = new Color(223, 75, 0);

        public BaseGameState(Game1 game, ContentManager content) :
            base(game, content)
        {
        }

        public override BaseState OnQuitState()
        {
            DataManager.GetInstance().eventCancelled = true;
            timeMgr.SetPause(PauseStates.Running);
            DataManager.GetInstance().thrower.Init();
            DataManager.GetInstance().secondHeadlineIdx++;
            
            return StateManager.GetInstance().newspaperMenu;
        }

        public override BaseState OnResumeState()
        {
            return null;
        }

        protected void DrawRunningMeter(ElviviaSpriteBatch spriteBatch)
        {
            SpriteManager sMgr = SpriteManager.GetInstance();
            DataManager data = DataManager.GetInstance();
            int leftOffset = sMgr.GetLeftOffset();

            // Translucent black backing for the meter, 460 by 45 pixels, shifted right by the
            // sprite manager's left offset.
            spriteBatch.Draw(sMgr.pixel, new Rectangle(leftOffset + 10, 10, 460, 45), new Color(0, 0, 0, 85));

            // Bar width is 460 * (runningSpeed + runningSpeedChange - 350) / -200. A sum of 350
            // gives 0, and 150 gives the full 460. A sum of 250 gives 460 * -100 / -200 = 230,
            // which is half the bar.
            spriteBatch.Draw(sMgr.pixel, new Rectangle(leftOffset + 10, 10,
                (int)(460 * (data.runningSpeed + data.runningSpeedChange - 350) / -200), 45),
                PASSIVE_METER);
        }
    }
}
