/*
 * Scrolling menu where the user picks 1 to 12 saved athletes for a competition. Init clears robot
 * players and competitors and rebuilds one button per athlete, and InitOnRestore then restores the
 * selection from saved Guids. Each Update first removes athletes flagged for deletion and rebuilds
 * the selected list from the button states. It then marks pressed controls during a Hold gesture
 * and, on release, passes the tap to ControlTapped, which can return the next state. Controls in
 * scissor move with yOffset and are only active inside scissorRectangle, while the start button
 * stays fixed. Holding a player button opens a confirmation box whose callback sets the athlete's
 * delete flag for the next Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;

using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.States
{
    public class StartGameMenu : ScrollingBaseState
    {
        public override State GetStateEnum() { return State.START_GAME_MENU; }

        /// <summary>
        /// One button per athlete in DataManager, reordered by OrderPlayerButtonsByActiveTime in
        /// InitButtonPositions.
        /// </summary>
        protected List<PlayerButton> playerButtons = new List<PlayerButton>();
        protected MenuButton newAthleteButton;
        protected MenuButton startButton;

        /// <summary>
        /// Controls shifted by yOffset when drawn and hit-tested, and only pressable inside
        /// scissorRectangle.
        /// </summary>
        protected List<Control> scissor = new List<Control>();
        /// <summary>
        /// Controls hit-tested without the scroll offset; InitButtons only adds the start button
        /// here.
        /// </summary>
        protected List<Control> noScissor = new List<Control>();

        /// <summary>
        /// Athletes of the currently selected buttons, rebuilt at the start of every Update and
        /// emptied when a competition starts.
        /// </summary>
        protected List<Athlete> selected = new List<Athlete>();

        private Vector2 movement = Vector2.Zero;

        /// <summary>
        /// Vertical scroll offset added to scrolled controls, clamped by ValidateYOffset to at most
        /// 0.
        /// </summary>
        protected float yOffset;

        /// <summary>
        /// Athlete named in the open delete confirmation, read by its callback.
        /// </summary>
        private Athlete deleteAthlete;

        /// <summary>
        /// Scroll area covering the full width except the bottom 160 units, where Draw places the
        /// divider and the start button.
        /// </summary>
        private Rectangle scissorRectangle = new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT - 160);

        private RasterizerState scissorState = new RasterizerState()
        {
            ScissorTestEnable = true,
            CullMode = CullMode.None
        };

        #region Constructor

        public StartGameMenu(Game1 game, ContentManager content)
            : base(game, content)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            int leftOffset = spriteManager.GetLeftOffset();

            newAthleteButton = new MenuButton(game.GraphicsDevice, spriteManager.newAthleteString);
            newAthleteButton.position = new Vector2(leftOffset + 6, 70);
            // The new-athlete button scrolls with the list, so it is clipped to the scroll area;
            // the start button gets no parentArea.
            newAthleteButton.parentArea = scissorRectangle;

            startButton = new MenuButton(game.GraphicsDevice, spriteManager.startString);
            startButton.position = new Vector2(leftOffset + 6, NewAthleteMenu.SAVE_Y);
        }

        #endregion

        #region Init

        public override void Uninit()
        {
            base.Uninit();
        }

        public override void InitOnRestore()
        {
            // Init recreates every button unselected, so the selection is restored afterwards from
            // the Guids that ControlTapped saves.
            Init();

            foreach (PlayerButton button in playerButtons)
            {
                button.selected = false;
                foreach (Guid guid in DataManager.GetInstance().startGameSelectedPlayers)
                {
                    if (guid == button.athlete.Guid)
                    {
                        button.selected = true;
                    }
                }
            }
        }

        public void InitButtonPositions()
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            // After sorting, button i sits at y = 220 + 150 * i before scrolling; for example, the
            // third button (i = 2) sits at y = 520.
            playerButtons.Sort(new OrderPlayerButtonsByActiveTime());

            for (int i = 0; i < playerButtons.Count; i++)
            {
                playerButtons[i].position = new Vector2(spriteManager.GetLeftOffset() + 6, 220 + 150 * i);
            }
        }

        public void InitButtons()
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            int count = 0;
            // Every list is emptied first, so repeated calls never duplicate controls.
            controls.Clear();
            scissor.Clear();
            noScissor.Clear();
            playerButtons.Clear();

            controls.Add(newAthleteButton);
            scissor.Add(newAthleteButton);

            controls.Add(startButton);
            noScissor.Add(startButton);

            foreach (Athlete athlete in DataManager.GetInstance().athletes.athletes)
            {
                PlayerButton playerButton = new PlayerButton(game.GraphicsDevice, athlete);
                // This provisional position is overwritten once InitButtonPositions sorts the
                // buttons.
                playerButton.position = new Vector2(spriteManager.GetLeftOffset() + 6, 220 + 150 * count);
                playerButton.parentArea = scissorRectangle;
                count++;

                controls.Add(playerButton);
                scissor.Add(playerButton);
                playerButtons.Add(playerButton);
            }
            InitButtonPositions();
        }
        public override void Init()
        {
            base.Init();
            // Entering the menu drops any previous robot players and competitors, so each
            // competition is assembled fresh.
            DataManager.GetInstance().ClearRobotPlayers();

            AthleteList athleteList = DataManager.GetInstance().athletes;
            if (athleteList != null)
            {
                athleteList.ClearCompetitors();
            }
            yOffset = 0;
            InitButtons();
        }

        #endregion

        #region Controls

        /// <summary>
        /// Touch coordinates are divided by GFX_MUL into game units before the box test. A scrolled
        /// control counts as down only if the touch also lies inside the vertical band of
        /// scissorRectangle, so a button scrolled under the bottom bar cannot be pressed.
        /// </summary>
        public override void DetectControlDown(TouchLocation touch, List<Control> controls)
        {
            foreach (Control control in controls)
            {
                float yOffset = this.yOffset;
                if (noScissor.Contains(control))
                {
                    yOffset = 0;
                }

                if (control.position.X <= touch.Position.X / SpriteManager.GFX_MUL && control.position.Y + yOffset <= touch.Position.Y / SpriteManager.GFX_MUL &&
                    control.position.X + control.size.X >= touch.Position.X / SpriteManager.GFX_MUL && control.position.Y + yOffset + control.size.Y >= touch.Position.Y / SpriteManager.GFX_MUL)
                {
                    if (scissor.Contains(control))
                    {
                        control.down = (touch.Position.Y / SpriteManager.GFX_MUL >= scissorRectangle.Top &&
                                        touch.Position.Y / SpriteManager.GFX_MUL < scissorRectangle.Top + scissorRectangle.Height);
                    }
                    else
                    {
                        control.down = true;
                    }
                }
            }
        }

        /// <summary>
        /// checks number of player buttons in the state are selected
        /// </summary>
        /// <returns>Number of checked player buttons</returns>
        public int SelectedPlayerCount()
        {
            int counter = 0;
            foreach (PlayerButton playerButton in playerButtons)
            {
                if (playerButton.selected) counter++;
            }
            return counter;
        }

        private void CloseMessageBox(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
        }

        /// <summary>
        /// Uses the same hit test as DetectControlDown and returns the state to switch to, or null
        /// when the tap changes nothing or only toggles a selection.
        /// </summary>
        public BaseState ControlTapped(Vector2 touch)
        {
            StateManager stateManager = StateManager.GetInstance();
            AthleteList athleteList = DataManager.GetInstance().athletes;

            foreach (Control control in controls)
            {
                float yOffset = this.yOffset;
                if (noScissor.Contains(control))
                {
                    yOffset = 0;
                }

                if (control.position.X <= touch.X / SpriteManager.GFX_MUL && control.position.Y + yOffset <= touch.Y / SpriteManager.GFX_MUL &&
                    control.position.X + control.size.X >= touch.X / SpriteManager.GFX_MUL && control.position.Y + yOffset + control.size.Y >= touch.Y / SpriteManager.GFX_MUL)
                {
                    // The start button does nothing unless at least one athlete is selected; Draw
                    // also hides it in that case.
                    if (selected.Count > 0)
                    {
                        if (control == startButton)
                        {
                            DataManager dataManager = DataManager.GetInstance();

                            // add selected athlets to competition;
                            dataManager.athletes.competitors = new List<Athlete>();
                            dataManager.athletes.sortedCompetitors = new List<Athlete>();

                            // Called while selected still holds every chosen athlete, because the
                            // loop below empties it.
                            dataManager.AddRobotPlayers(selected);

                            // Athletes are drawn at random, so the competitor order is shuffled.
                            // Each athlete's lastActive is stamped and its earlier results are
                            // cleared before it is added.
                            while (selected.Count > 0)
                            {
                                Athlete athlete = selected[dataManager.random.Next(selected.Count)];
                                athlete.lastActive = DateTime.UtcNow;
                                athlete.resultCache.Clear();
                                athlete.results.Clear();
                                athlete.sortedResults.Clear();
                                athleteList.AddCompetitor(athlete);
                                selected.Remove(athlete);
                            }

                            // Resets the competition counters, unpauses time and runs the AI
                            // before handing over to the city menu.
                            dataManager.eventCancelled = false;
                            dataManager.competitionRound = 0;
                            dataManager.competitionTurn = 0;
                            TimeManager.GetInstance().pauseState = PauseStates.Running;
                            athleteList.ProcessAI();

                            return stateManager.cityMenu;
                        }
                    }

                    if (control == newAthleteButton)
                    {
                        if (touch.Y / SpriteManager.GFX_MUL < scissorRectangle.Top && touch.Y / SpriteManager.GFX_MUL > scissorRectangle.Top + scissorRectangle.Height)
                        {
                            // do nothing, was scrolled
                            newAthleteButton.down = false;
                        }
                        else
                        {
                            // A tap on the new-athlete button opens the athlete creation menu.
                            return stateManager.newAthleteMenu;
                        }
                    }

                    // player buttons
                    foreach (PlayerButton playerButton in playerButtons)
                    {
                        // A player button toggles only when the tap lies inside the scroll band.
                        if (control == playerButton && touch.Y / SpriteManager.GFX_MUL >= scissorRectangle.Top && touch.Y / SpriteManager.GFX_MUL <= scissorRectangle.Top + scissorRectangle.Height)
                        {
                            playerButton.selected = !playerButton.selected;

                            // The selection is limited to 12: with 12 already selected, tapping
                            // another raises the count to 13, so a message box is shown and that
                            // button is deselected again.
                            if (playerButton.selected && SelectedPlayerCount() > 12)
                            {
                                MessageBox.ShowMessageBox(game, "TOO MANY PLAYERS", "Only 1-12 players allowed for a competition.",
                                    new MessageBoxButton[] { new MessageBoxButton("OK", MessageBoxResult.Ok) }, null);
                                playerButton.selected = false;
                            }
                            DataManager dataManager = DataManager.GetInstance();
                            // The saved Guid list is rebuilt from all buttons on every toggle, so
                            // InitOnRestore can restore exactly this selection.
                            dataManager.startGameSelectedPlayers.Clear();
                            foreach (PlayerButton player in playerButtons)
                            {
                                if (player.selected)
                                {
                                    dataManager.startGameSelectedPlayers.Add(player.athlete.Guid);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// On YES, only the flag is set; the athlete is removed later, inside Update, by
        /// CleanDeletedAthletes.
        /// </summary>
        private void CloseDeletePlayerMessageBox(MessageBoxResult result)
        {
            if (result == MessageBoxResult.Ok)
            {
                deleteAthlete.delete = true;
            }
        }

        /// <summary>
        /// Matches by reference and returns null when no button shows the athlete.
        /// </summary>
        public PlayerButton FindPlayerButton(Athlete athlete)
        {
            foreach (PlayerButton playerButton in playerButtons)
            {
                if (athlete == playerButton.athlete) return playerButton;
            }

            return null;
        }
        protected void CleanDeletedAthletes()
        {
            DataManager dataManager = DataManager.GetInstance();

            // Iterating backwards keeps removals from shifting entries that have not been visited
            // yet.
            for (int i = dataManager.athletes.athletes.Count - 1; i >= 0; i--)
            {
                Athlete athlete = dataManager.athletes.athletes[i];
                if (athlete.delete)
                {
                    dataManager.athletes.athletes.Remove(athlete);
                    dataManager.athletes.competitors.Remove(athlete);

                    PlayerButton button = FindPlayerButton(deleteAthlete);
                    if (button != null)
                    {
                        playerButtons.Remove(button);
                        controls.Remove(button);
                        scissor.Remove(button);
                        noScissor.Remove(button);
                    }

                    // The remaining buttons are re-sorted and repositioned so the gap closes.
                    InitButtonPositions();
                }
            }


            // The list may now be shorter, so the scroll range is clamped again.
            ValidateYOffset();
        }
        /// <summary>
        /// The lower bound is -150 * count + 320. With 5 buttons it is -430, so an offset of -500
        /// becomes -430. With 2 buttons the bound is 20, above 0, so the second check wins and the
        /// offset ends at 0.
        /// </summary>
        public void ValidateYOffset()
        {
            // fix yOffset
            if (yOffset < -150 * playerButtons.Count + 320)
            {
                yOffset = -150 * playerButtons.Count + 320;
            }
            if (yOffset > 0)
            {
                yOffset = 0;
            }
        }
        /// <summary>
        /// Adds the vertical movement since the previous touch position to the scroll offset, then
        /// clamps it.
        /// </summary>
        public override void OnDrag(TouchCollection touches)
        {
            currentGesturePosDelta = touches[0].Position - currentGesturePos;
            currentGesturePos = touches[0].Position;

            yOffset += currentGesturePosDelta.Y;

            ValidateYOffset();
        }
        /// <summary>
        /// Only player buttons inside the scroll band can be deleted. Setting the gesture to
        /// HoldOver means Update no longer sees Hold, so releasing the finger does not also toggle
        /// the button.
        /// </summary>
        public override void OnHold(TouchCollection touches)
        {
            foreach (PlayerButton playerButton in playerButtons)
            {
                if (playerButton.position.X <= touches[0].Position.X / SpriteManager.GFX_MUL && playerButton.position.Y + yOffset <= touches[0].Position.Y / SpriteManager.GFX_MUL &&
                    playerButton.position.X + playerButton.size.X >= touches[0].Position.X / SpriteManager.GFX_MUL && playerButton.position.Y + yOffset + playerButton.size.Y >= touches[0].Position.Y / SpriteManager.GFX_MUL)
                {
                    if (touches[0].Position.Y / SpriteManager.GFX_MUL >= scissorRectangle.Top && touches[0].Position.Y / SpriteManager.GFX_MUL <= scissorRectangle.Top + scissorRectangle.Height)
                    {
                        deleteAthlete = playerButton.athlete;

                        MessageBox.ShowMessageBox(game, "DELETE PLAYER", "Are you sure you want to remove player " + deleteAthlete.Name + "?",
                            new MessageBoxButton[] { new MessageBoxButton("YES", MessageBoxResult.Ok), new MessageBoxButton("NO", MessageBoxResult.Cancel) },
                            new MessageBox.Box.MessageBoxResultCallback(this.CloseDeletePlayerMessageBox));

                        currentGesture = Gesture.HoldOver;
                    }
                }
            }
        }

        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            // Deleted athletes are removed before selected is rebuilt, so a removed athlete cannot
            // remain selected.
            CleanDeletedAthletes();

            selected.Clear();
            foreach (PlayerButton playerButton in playerButtons)
            {
                if (playerButton.selected)
                {
                    selected.Add(playerButton.athlete);
                }
            }

            // Pressed states are cleared each frame and set again below only while the gesture is
            // Hold.
            ClearControlDown();

            base.Update(gameTime, touches);

            foreach (TouchLocation touch in touches)
            {
                if (currentGesture == Gesture.Hold)
                {
                    DetectControlDown(touch, controls);
                }

                // A release while the gesture is still Hold counts as a tap, and the first
                // non-null state is returned at once.
                if (touch.State == TouchLocationState.Released && currentGesture == Gesture.Hold)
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
            // A half-opaque black overlay dims the menu background.
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.5f);

            foreach (Control playerButton in scissor)
            {
                // Scrolled controls are drawn shifted by yOffset.
                playerButton.Draw(spriteBatch, new Vector2(0, yOffset));
            }

            // The instructions follow the last button: with 3 buttons and no scroll they are drawn
            // at y = 670.
            float textY = (220 + 150 * playerButtons.Count) + this.yOffset;

            // game instructions
            {
                // The text is centered on leftOffset + 240 by subtracting half its measured width.
                int middleOfScreen = leftOffset + 240;
                string text = "TAP TO SELECT, HOLD TO DELETE";
                float textWidth = spriteManager.scoreFontSmall.MeasureString(text).X;

                if (playerButtons.Count > 0)
                {
                    spriteBatch.DrawString(spriteManager.scoreFontSmall, text, new Vector2(middleOfScreen - textWidth / 2, textY), Color.White);
                }

                // The divider and bottom background mark where the fixed area below
                // scissorRectangle starts.
                spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, SpriteManager.GFX_HEIGHT - 161, SpriteManager.GFX_WIDTH, 1), Color.White);
                spriteBatch.Draw(spriteManager.menuBgDown, new Vector2((leftOffset - 100), SpriteManager.GFX_HEIGHT - 160), Color.White);
                // The title sits 50 units above the new-athlete button and scrolls with it.
                spriteBatch.DrawString(spriteManager.scoreFontBig, "SELECT ATHLETE(S)", new Vector2(leftOffset + 18, newAthleteButton.position.Y - 50 + this.yOffset), Color.White);

                if (selected.Count > 0)
                {
                    startButton.Draw(spriteBatch);
                }
            }
        }
        #endregion
    }
}
