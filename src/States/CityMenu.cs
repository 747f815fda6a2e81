/*
 * Shows a two-column, three-row grid of city buttons and turns a released touch on one of them
 * into a state change. The constructor builds the six buttons once and adds them to the inherited
 * controls list. Each Update clears the pressed flags, marks buttons under active touches as down,
 * and on a release hit-tests the buttons again through ControlTapped. Only Moscow leads on, to the
 * prepare state; every other city shows a trial message box and the menu stays active.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States
{
    public class CityMenu : BaseState
    {
        /// <summary>
        /// One button per city, kept in fields so ControlTapped can tell which control was hit by
        /// reference and Draw can draw them in a fixed order.
        /// </summary>
        protected CityButton moscowButton;
        protected CityButton newyorkButton;
        protected CityButton londonButton;
        protected CityButton parisButton;
        protected CityButton tokyoButton;
        protected CityButton romeButton;

        /// <summary>
        /// Vertical shift added to each button's Y when hit-testing taps and to the title's Y when
        /// drawing; DetectControlDown uses a local zero instead.
        /// </summary>
        private float yOffset;

        public override State GetStateEnum()
        {
            return State.CITY_MENU;
        }

        public CityMenu(Game1 game, ContentManager content) : base(game, content)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            int leftOffset = spriteManager.GetLeftOffset();

            // In a trial build every city except Moscow gets a grey tint, while Moscow always
            // keeps CornflowerBlue.
            Color buttonColor = Color.CornflowerBlue;

            if (TrialManager.GetInstance().IsTrial())
            {
                buttonColor = new Color(168, 168, 168);
            }

            // Buttons sit on a 234-pixel column step and a 150-pixel row step from leftOffset + 6,
            // so with leftOffset 0 the grid columns are at X 6 and 240 and the rows at Y 70, 220
            // and 370.
            moscowButton = new CityButton(game.GraphicsDevice, spriteManager.moscow, Color.CornflowerBlue);
            moscowButton.position = new Vector2(leftOffset + 6, 70);
            moscowButton.Text = "Moscow";
            controls.Add(moscowButton);

            newyorkButton = new CityButton(game.GraphicsDevice, spriteManager.newyork, buttonColor);
            newyorkButton.position = new Vector2(leftOffset + 6 + 234, 70);
            newyorkButton.Text = "New York";
            controls.Add(newyorkButton);

            londonButton = new CityButton(game.GraphicsDevice, spriteManager.london, buttonColor);
            londonButton.position = new Vector2(leftOffset + 6, 220);
            londonButton.Text = "London";
            controls.Add(londonButton);

            parisButton = new CityButton(game.GraphicsDevice, spriteManager.paris, buttonColor);
            parisButton.position = new Vector2(leftOffset + 6 + 234, 220);
            parisButton.Text = "Paris";
            controls.Add(parisButton);

            tokyoButton = new CityButton(game.GraphicsDevice, spriteManager.tokyo, buttonColor);
            tokyoButton.position = new Vector2(leftOffset + 6, 370);
            tokyoButton.Text = "Tokyo";
            controls.Add(tokyoButton);

            romeButton = new CityButton(game.GraphicsDevice, spriteManager.rome, buttonColor);
            romeButton.position = new Vector2(leftOffset + 6 + 234, 370);
            romeButton.Text = "Rome";
            controls.Add(romeButton);
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        public override void InitOnRestore()
        {
            // Restoring runs the same path as a fresh Init.
            Init();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Shows a one-button "not available in the trial version" dialog for the named city and
        /// always returns null, so the tap causes no state change; the button and id arguments do
        /// not affect the result.
        /// </summary>
        protected BaseState CheckCityButton(Control button, int cityId, string cityName)
        {
            DataManager dataManager = DataManager.GetInstance();
            StateManager stateManager = StateManager.GetInstance();

            string text = cityName + " not available";
            string message = cityName + " is not available in the trial version.";
            MessageBox.ShowMessageBox(game, text, message, new MessageBoxButton[] { new MessageBoxButton("OK", MessageBoxResult.Ok) }, null);

            

            return null;
        }

        /// <summary>
        /// Returns new state if control has changed
        /// </summary>
        /// <param name="touch">Touch vector</param>
        /// <returns>New state</returns>
        public BaseState ControlTapped(Vector2 touch)
        {
            StateManager stateManager = StateManager.GetInstance();
            DataManager dataManager = DataManager.GetInstance();

            foreach (Control control in controls)
            {
                // The local copy of the field is what the bounds test adds to each button's top
                // and bottom edges.
                float yOffset = this.yOffset;
                // Edges are inclusive, so a touch exactly on a button's border counts as a hit.
                if (control.position.X <= touch.X / SpriteManager.GFX_MUL &&
                    control.position.Y + yOffset <= touch.Y / SpriteManager.GFX_MUL &&
                    control.position.X + control.size.X >= touch.X / SpriteManager.GFX_MUL &&
                    control.position.Y + yOffset + control.size.Y >= touch.Y / SpriteManager.GFX_MUL)
                {
                    if (control == moscowButton)
                    {
                        // City 1 is stored in DataManager before returning, so the prepare state
                        // can read the chosen city.
                        dataManager.city = 1;

                        return stateManager.prepareState;
                    }

                    BaseState bs = null;

                    if (control == newyorkButton)
                    {
                        bs = CheckCityButton(newyorkButton, 2, "New York");
                    }

                    if (control == londonButton)
                    {
                        bs = CheckCityButton(londonButton, 3, "London");
                    }

                    if (control == parisButton)
                    {
                        bs = CheckCityButton(parisButton, 4, "Paris");
                    }

                    if (control == tokyoButton)
                    {
                        bs = CheckCityButton(tokyoButton, 5, "Tokyo");
                    }

                    if (control == romeButton)
                    {
                        bs = CheckCityButton(romeButton, 6, "Rome");
                    }

                    // A null result lets the loop keep testing the remaining controls, and the
                    // method returns null if nothing produced a state.
                    if (bs != null)
                    {
                        return bs;
                    }                    
                }
            }

            return null;
        }

        /// <summary>
        /// If a touch goes down on top of control, specify that it's selected.
        /// </summary>
        /// <param name="touch">Touch location in now</param>
        public override void DetectControlDown(TouchLocation touch, List<Control> controls)
        {
            foreach (Control control in controls)
            {
                float yOffset = 0;
                if (control.position.X <= touch.Position.X / SpriteManager.GFX_MUL &&
                    control.position.Y + yOffset <= touch.Position.Y / SpriteManager.GFX_MUL &&
                    control.position.X + control.size.X >= touch.Position.X / SpriteManager.GFX_MUL &&
                    control.position.Y + yOffset + control.size.Y >= touch.Position.Y / SpriteManager.GFX_MUL)
                {
                    control.down = true;
                }
            }
        }

        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            // Pressed flags are cleared before base.Update and before the touch loop runs, so the
            // loop rebuilds them from this frame's touches.
            ClearControlDown();

            base.Update(gameTime, touches);            

            foreach (TouchLocation touch in touches)
            {
                DetectControlDown(touch, controls);

                // A state change is checked only on release, and the first released touch that
                // gives a state ends the update.
                if (touch.State == TouchLocationState.Released)
                {
                    BaseState newState = ControlTapped(touch.Position);
                    if (newState != null)
                    {
                        return newState;
                    }
                }
            }

            return null;
        }
        
        public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            int leftOffset = spriteManager.GetLeftOffset();

            spriteManager.DrawMenuBg(spriteBatch, false);

            // A half-transparent black rectangle over the full graphics area darkens the menu
            // background behind the buttons.
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.5f);

            moscowButton.Draw(spriteBatch);
            newyorkButton.Draw(spriteBatch);
            londonButton.Draw(spriteBatch);
            parisButton.Draw(spriteBatch);
            tokyoButton.Draw(spriteBatch);
            romeButton.Draw(spriteBatch);
            
            // The title sits 50 units above the top button row, at Y 20 when yOffset is 0.
            spriteBatch.DrawString(spriteManager.scoreFontBig, "SELECT CITY", new Vector2(leftOffset + 18, moscowButton.position.Y - 50 + yOffset), Color.White);
        }
    }
}
