/*
 * Shows the trial version's title screen. The constructor builds four menu buttons and adds them
 * to the inherited controls list. Init stops the crowd sounds, starts the title music, clears the
 * robot and competitor entries, and backs up the game. Update turns a finger lifted over a button
 * into a move to another state, a jump to the marketplace, or a trial notice. Draw paints the
 * background, the trial banner, the buttons, a spinning indicator while syncing, and the last sync
 * time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States
{
	public class TitleMenu : BaseState
    {
        protected MenuButton startButton;
        protected MenuButton statisticsButton;
        protected MenuButton syncButton;
        protected MenuButton getFullButton;

        public override State GetStateEnum()
        {
            return State.TITLE_MENU;
        }

        public TitleMenu(Game1 game, ContentManager content) : base(game, content)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            // The three main buttons share the same x (left offset + 6) and are stacked 150 px
            // apart, from GFX_HEIGHT − 450 down to GFX_HEIGHT − 150.
            startButton = new MenuButton(game.GraphicsDevice, spriteManager.startNewGame);
            startButton.position = new Vector2(spriteManager.GetLeftOffset() + 6, SpriteManager.GFX_HEIGHT - 450);
            controls.Add(startButton);

            statisticsButton = new MenuButton(game.GraphicsDevice, spriteManager.seeStatistics);
            statisticsButton.position = new Vector2(spriteManager.GetLeftOffset() + 6, SpriteManager.GFX_HEIGHT - 300);
            controls.Add(statisticsButton);

            syncButton = new MenuButton(game.GraphicsDevice, SpriteManager.GetInstance().syncWithElviviaString);
            syncButton.position = new Vector2(spriteManager.GetLeftOffset() + 6, SpriteManager.GFX_HEIGHT - 150);
            controls.Add(syncButton);

            // This button uses an absolute position that ignores the left offset. Its imageOffset
            // of (−53, −39) moves the artwork relative to the 200×100 area set here.
            getFullButton = new MenuButton(game.GraphicsDevice, SpriteManager.GetInstance().getFullVersion);
            getFullButton.size = new Vector2(200, 100);
            getFullButton.position = new Vector2(246, 20);
            getFullButton.imageOffset = new Vector2(-53, -39);
            controls.Add(getFullButton);
        }

        public override void Init()
        {
            DataManager dm = DataManager.GetInstance();
            SoundManager sm = SoundManager.GetInstance();

            sm.Stop(sm.audience);
            sm.Stop(sm.applause);
            sm.PlayTitleMusic(SoundManager.MENU_MUSIC_VOLUME);
            // The robot players and competitor list are cleared so that a new game starts from
            // this screen with no leftover entries. The athlete list can be null, hence the check.
            dm.ClearRobotPlayers();

            AthleteList atl = dm.athletes;

            if (atl != null)
            {
                atl.ClearCompetitors();
            }

            // The backup is taken only after the sounds and player data have been reset, and
            // before base.Init.
            game.Backup();

            base.Init();
        }

        /// <summary>
        /// When the state is restored rather than entered, only the robot players are cleared. The
        /// music and the backup are left untouched.
        /// </summary>
        public override void InitOnRestore()
        {
            DataManager.GetInstance().ClearRobotPlayers();
        }

        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            // Every control's down flag is cleared first, so that a control only shows as pressed
            // while a current touch is inside it.
            foreach (Control c in controls)
            {
                c.down = false;
            }

            foreach (TouchLocation te in touches)
            {
                foreach (Control c in controls)
                {
                    if(c.IsInside(te.Position) == true)
                    {
                        c.down = true;

                        // The action fires only when the finger is released over the control.
                        // Touches that are pressed or moved just set down.
                        if (te.State == TouchLocationState.Released)
                        {
                            StateManager manager = StateManager.GetInstance();

                            // Start and statistics return the next state at once, which ends the
                            // scan of touches and controls.
                            if (c == startButton)
                            {
                                return manager.startGameMenu;
                            }
                            
                            if (c == statisticsButton)
                            {
                                return manager.statisticsMenu;
                            }
                            
                            // The marketplace and sync cases do not return. The scan goes on and
                            // Update returns null unless a later match chooses a state.
                            if (c == getFullButton)
                            {
                                DataManager.GetInstance().GoToMarketplace();
                            }

                            else if (c == syncButton)
                            {
                                // In the trial the sync button only shows a notice with one OK
                                // button. No callback is passed.
                                MessageBox.ShowMessageBox(game, "UPLOAD FAILED", "Upload is not available in the trial version. Please visit Android Market to get the full version.", 
                                                    new MessageBoxButton[] { new MessageBoxButton("OK", MessageBoxResult.Ok) }, 
                                                    null);
                            }
                        }
                    }
                }
            }

            return null;
        }

        protected void MessageBoxCallback(MessageBoxResult result)
        {
        }

        public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            SpriteManager sprites = SpriteManager.GetInstance();
            DataManager data = DataManager.GetInstance();
            sprites.DrawMenuBg(spriteBatch, true);

            spriteBatch.Draw(sprites.menuTrial, new Vector2(240, 200), Color.White);

            // The buttons are drawn by direct calls in this order, after the background and
            // banner, so they appear on top.
            getFullButton.Draw(spriteBatch);
            startButton.Draw(spriteBatch);
            statisticsButton.Draw(spriteBatch);
            syncButton.Draw(spriteBatch);

            // The indicator is drawn twice with the same rotation. The black copy sits 2 px right
            // of and 2 px below the white one, so it shows as a shadow. The angle is total seconds
            // / 2 in radians, so one turn takes about 12.6 s. It spins about the point (63, 63).
            if (data.syncronizing)
            {
                spriteBatch.Draw(sprites.reloading,
                    new Vector2(sprites.GetLeftOffset() + 480 - 63, 67),
                    null,
                    Color.Black,
                    (float)TimeManager.GetInstance().GetTime().TotalGameTime.TotalSeconds / 2,
                    new Vector2(63, 63),
                    new Vector2(1, 1),
                    SpriteEffects.None,
                    1);

                spriteBatch.Draw(sprites.reloading,
                    new Vector2(sprites.GetLeftOffset() + 480 - 63 - 2, 65),
                    null,
                    Color.White,
                    (float)TimeManager.GetInstance().GetTime().TotalGameTime.TotalSeconds / 2,
                    new Vector2(63, 63),
                    new Vector2(1, 1),
                    SpriteEffects.None,
                    1);
            }

            // The sync time is centred on x = left offset + 240 by subtracting half its measured
            // width, placed 50 px above the bottom, and drawn in black multiplied by 0.25 so it
            // appears faint.
            spriteBatch.DrawString(sprites.scoreFontSmall, data.syncTime, new Vector2(sprites.GetLeftOffset() + 240 - sprites.scoreFontSmall.MeasureString(data.syncTime).X / 2, SpriteManager.GFX_HEIGHT - 50),
                Color.Black * .25f);
        }
	}
}
