/*
 * Shows every athlete from DataManager as a scrollable ranked list, with twelve statistic buttons
 * above it choosing which figure is shown and how the list is sorted. The constructor builds the
 * buttons and presses the first one in the group, and Init/InitOnRestore then copy the athletes
 * and sort them by whichever button is selected. A Hold gesture marks touched controls as down,
 * and releasing it presses the button under the finger and re-sorts. Dragging changes the shared
 * top offset, which Draw adds to every row's y position. Rows are drawn first, then the header and
 * buttons over them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States
{
    public class StatisticsMenu : ScrollingBaseState
    {
        /// <summary>
        /// A 3 by 4 grid of these buttons is 480 wide and 240 tall, which is why the list header
        /// starts at y = 240.
        /// </summary>
        protected const float CB_WIDTH = 160;
        protected const float CB_HEIGHT = 60;
        protected const float LIST_HEADER = 240;
        protected const float LIST_TOP_ROW = 340;
        protected const float LIST_ROW_HEIGHT = 80;
        protected const float LIST_FACE_HEIGHT = 60;

        /// <summary>
        /// Vertical scroll offset of the list in pixels; OnDrag keeps it at or below 0.
        /// </summary>
        private float top;
        private StatisticsButton competitionsButton;
        private StatisticsButton pbButton;
        private StatisticsButton sbButton;
        private StatisticsButton goldButton;
        private StatisticsButton silverButton;
        private StatisticsButton bronzeButton;
        private StatisticsButton moscowButton;
        private StatisticsButton newyorkButton;
        private StatisticsButton londonButton;
        private StatisticsButton parisButton;
        private StatisticsButton tokyoButton;
        private StatisticsButton romeButton;
        /// <summary>
        /// Holds only the twelve statistic buttons. They are also copied into the base controls
        /// list, and taps are acted on only for members of this list.
        /// </summary>
        private List<Control> group;
        /// <summary>
        /// A separate list from DataManager's, so sorting it leaves the stored athlete order
        /// unchanged.
        /// </summary>
        protected List<Athlete> athletes;

        /// <summary>
        /// Rebuilds the list from the current DataManager data, which picks up added athletes or
        /// new results. It needs the buttons, so it only works after the constructor has run.
        /// </summary>
        public override void InitOnRestore()
        {
            DataManager dm = DataManager.GetInstance();

            athletes = new List<Athlete>();

            foreach (Athlete a in dm.athletes.athletes)
            {
                athletes.Add(a);
            }

            SortAthletes();
        }
        
        /// <summary>
        /// Initial entry uses the same path as restoring.
        /// </summary>
        public override void Init()
        {
            InitOnRestore();
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        /// <summary>
        /// The buttons are checked in a fixed order and the first selected one decides the
        /// comparer. If none is selected, the list keeps the DataManager order.
        /// </summary>
        protected void SortAthletes()
        {
            if (competitionsButton.selected)
            {
                athletes.Sort(new OrderAthletesByCompetitions());                
            }
            else if (pbButton.selected)
            {
                athletes.Sort(new OrderAthletesByPersonalBests());
            }
            else if (sbButton.selected)
            {
                athletes.Sort(new OrderAthletesBySeasonsBests());
            }
            else if (goldButton.selected)
            {
                athletes.Sort(new OrderAthletesByFirstPlaces());
            }
            else if (silverButton.selected)
            {
                athletes.Sort(new OrderAthletesBySecondPlaces());
            }
            else if (bronzeButton.selected)
            {
                athletes.Sort(new OrderAthletesByThirdPlaces());
            }
            else if (moscowButton.selected)
            {
                athletes.Sort(new OrderAthletesByMoscowBests());
            }
            else if (newyorkButton.selected)
            {
                athletes.Sort(new OrderAthletesByNewYorkBests());
            }
            else if (londonButton.selected)
            {
                athletes.Sort(new OrderAthletesByLondonBests());
            }
            else if (parisButton.selected)
            {
                athletes.Sort(new OrderAthletesByParisBests());
            }
            else if (tokyoButton.selected)
            {
                athletes.Sort(new OrderAthletesByTokyoBests());
            }
            else if (romeButton.selected)
            {
                athletes.Sort(new OrderAthletesByRomeBests());
            }
        }

        /// <summary>
        /// Lays out the buttons in three columns of 160 and four rows of 60, shifted right by the
        /// sprite manager's left offset. Row 0 holds the PB, SB and contests buttons, row 1 the
        /// placings, and rows 2 and 3 the six stadiums. The first button in the group (PB) is then
        /// pressed so that a statistic is selected from the start.
        /// </summary>
        public StatisticsMenu(Game1 game, ContentManager content)
            : base(game, content)
        {
            //GFX (textures)
            SpriteManager sm = SpriteManager.GetInstance();

			//Buttons
			group = new List<Control>();

            // Column x is leftOffset + column * CB_WIDTH and row y is row * CB_HEIGHT. For
            // example, Rome at column 2, row 3 lands at (leftOffset + 320, 180).
            Vector2 btnSize = new Vector2(CB_WIDTH, CB_HEIGHT);
            int leftOffset = sm.GetLeftOffset();

			pbButton = new StatisticsButton(game.GraphicsDevice, "PB", group);
			pbButton.position = new Vector2(leftOffset, 0);
			pbButton.size = btnSize;
            pbButton.caption = "PERSONAL BEST";

            sbButton = new StatisticsButton(game.GraphicsDevice, "SB", group);
			sbButton.position = new Vector2(leftOffset + CB_WIDTH, 0);
			sbButton.size = btnSize;
            sbButton.caption = "SEASON'S BEST (today in UTC)";

            competitionsButton = new StatisticsButton(game.GraphicsDevice, "CONTESTS", group);
			competitionsButton.position = new Vector2(leftOffset + CB_WIDTH * 2, 0);
			competitionsButton.size = btnSize;
            competitionsButton.caption = "CONTESTS";
            
            goldButton = new StatisticsButton(game.GraphicsDevice, "1ST PLACES", group);
			goldButton.position = new Vector2(leftOffset, CB_HEIGHT);
			goldButton.size = btnSize;
            goldButton.caption = "1ST PLACES";

            silverButton = new StatisticsButton(game.GraphicsDevice, "2ND PLACES", group);
			silverButton.position = new Vector2(leftOffset + CB_WIDTH, CB_HEIGHT);
			silverButton.size = btnSize;
            silverButton.caption = "2ND PLACES";

            bronzeButton = new StatisticsButton(game.GraphicsDevice, "3RD PLACES", group);
			bronzeButton.position = new Vector2(leftOffset + CB_WIDTH * 2, CB_HEIGHT);
			bronzeButton.size = btnSize;
            bronzeButton.caption = "3RD PLACES";

            moscowButton = new StatisticsButton(game.GraphicsDevice, "MOSCOW", group);
			moscowButton.position = new Vector2(leftOffset, CB_HEIGHT * 2);
			moscowButton.size = btnSize;
            moscowButton.caption = "MOSCOW: STADIUM BEST";

            newyorkButton = new StatisticsButton(game.GraphicsDevice, "NEW YORK", group);
			newyorkButton.position = new Vector2(leftOffset + CB_WIDTH, CB_HEIGHT * 2);
			newyorkButton.size = btnSize;
            newyorkButton.caption = "NEW YORK: STADIUM BEST";

            londonButton = new StatisticsButton(game.GraphicsDevice, "LONDON", group);
			londonButton.position = new Vector2(leftOffset + CB_WIDTH * 2, CB_HEIGHT * 2);
			londonButton.size = btnSize;
            londonButton.caption = "LONDON: STADIUM BEST";

            parisButton = new StatisticsButton(game.GraphicsDevice, "PARIS", group);
			parisButton.position = new Vector2(leftOffset, CB_HEIGHT * 3);
			parisButton.size = btnSize;
            parisButton.caption = "PARIS: STADIUM BEST";

            tokyoButton = new StatisticsButton(game.GraphicsDevice, "TOKYO", group);
			tokyoButton.position = new Vector2(leftOffset + CB_WIDTH, CB_HEIGHT * 3);
			tokyoButton.size = btnSize;
            tokyoButton.caption = "TOKYO: STADIUM BEST";

            romeButton = new StatisticsButton(game.GraphicsDevice, "ROME", group);
			romeButton.position = new Vector2(leftOffset + CB_WIDTH * 2, CB_HEIGHT * 3);
			romeButton.size = btnSize;
            romeButton.caption = "ROME: STADIUM BEST";

			// Adding order fixes group[0] as the PB button, and it also sets GetSelectedButton's
			// search order.
			group.Add(pbButton);
			group.Add(sbButton);
			group.Add(competitionsButton);
			group.Add(goldButton);
			group.Add(silverButton);
			group.Add(bronzeButton);
			group.Add(moscowButton);
			group.Add(newyorkButton);
			group.Add(londonButton);
			group.Add(parisButton);
			group.Add(tokyoButton);
			group.Add(romeButton);

            // Copied into the base controls list so that Update's down reset and touch tests reach
            // these buttons too.
            foreach (Control c in group)
            {
                controls.Add(c);
            }

            ((CheckButton)group[0]).Press();
        }

        public override State GetStateEnum()
        {
            return State.STATISTICS_MENU;
        }

        /// <summary>
        /// Marks every control under the touch as down, not just the first one. Update clears these
        /// flags at the start of each frame.
        /// </summary>
        public override void DetectControlDown(TouchLocation touch, List<Control> controls)
        {
            foreach (Control c in controls)
            {
                if (c.IsInside(touch.Position))
                {
                    c.down = true;
                }
            }
        }

        /// <summary>
        /// Presses each group button under the touch and re-sorts after each press. It always
        /// returns null, so a tap never switches to another state.
        /// </summary>
        public BaseState ControlTapped(Vector2 touch, List<Control> controls)
        {
            foreach (Control c in controls)
            {
                if (c.IsInside(touch) && c is CheckButton && group.Contains(c) )
                {
                    ((CheckButton)c).Press();
                    SortAthletes();
                }
            }

            return null;
        }

        public override void OnHold(TouchCollection touches)
        {
        }

        /// <summary>
        /// Scrolls by the finger's vertical movement since the previous drag event. It reads only
        /// the first touch.
        /// </summary>
        public override void OnDrag(TouchCollection touches)
        {	
            currentGesturePosDelta = touches[0].Position - currentGesturePos;
            currentGesturePos = touches[0].Position;
            top += currentGesturePosDelta.Y;

            // The lowest allowed offset leaves the last five rows visible. For 12 athletes that is
            // -(12 - 5) * 80 = -560.
            if (top < -(athletes.Count - 5) * LIST_ROW_HEIGHT)
            {
                top = -(athletes.Count - 5) * LIST_ROW_HEIGHT;
            }

            // Applied after the lower clamp, so with fewer than five athletes the positive lower
            // bound is overridden and top becomes 0. For 3 athletes the lower clamp gives 160,
            // then this sets 0.
            if (top > 0)
            {
                top = 0;
            }
        }

        /// <summary>
        /// Taps are recognised only while the base class reports a Hold gesture. The first released
        /// touch returns ControlTapped's result and ends the loop, so later touches in the same
        /// frame are skipped.
        /// </summary>
        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            base.Update(gameTime, touches);

            // Reset every frame, so a control only appears down while a held touch is still over
            // it.
            foreach (Control c in controls)
            {
                c.down = false;
            }

            foreach (TouchLocation touch in touches)
            {
                if (currentGesture == Gesture.Hold)
                {
                    if (touch.State == TouchLocationState.Released)
                    {
                        return ControlTapped(touch.Position, controls);
                    }
                    else
                    {
                        DetectControlDown(touch, controls);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Negative distances mean no throw has been recorded. Others get two decimals, so 85.3
        /// becomes "85.30", with the decimal separator taken from the current culture.
        /// </summary>
        public string DistanceToString(float distance)
        {
            // Distance not yet recorded
            if (distance < 0)
            {
                return "---";
            }

            return String.Format("{0:0.00}", distance);
        }

        /// <summary>
        /// Returns the first selected button in group order, or null if none is selected. The
        /// foreach casts each Control to StatisticsButton, which holds because only those are added
        /// to the group.
        /// </summary>
        public StatisticsButton GetSelectedButton()
        {
            foreach (StatisticsButton btn in group)
            {
                if(btn.selected)
                {
                    return btn;
                }
            }

            return null;
        }

        /// <summary>
        /// City is the stadium index that Draw passes, from 1 (Moscow) to 6 (Rome).
        /// </summary>
        public string GetStadiumLocal(int i, int city)
        {
            return DistanceToString(athletes[i].stadiumBest[city].distance);
        }
        /// <summary>
        /// A position or count of 0 gives "not available", and both positive give "pos / count",
        /// such as "world-wide: 3 / 120". Any other combination returns the empty string, so no
        /// rank line shows.
        /// </summary>
        public string GetStadiumGlobal(int i, int city)
        {
            if (athletes[i].stbPosWeb[city] == 0 || athletes[i].stbCountWeb[city] == 0)
            {
                return "world-wide: not available";
            }
            else
            {
                if (athletes[i].stbPosWeb[city] > 0 && athletes[i].stbCountWeb[city] > 0)
                {
                    return "world-wide: " + athletes[i].stbPosWeb[city].ToString() + " / " + athletes[i].stbCountWeb[city].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Draw order matters. Rows go first, then the header, which covers rows scrolled up past
        /// LIST_HEADER, then the buttons on top of everything.
        /// </summary>
        public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            //GFX
            SpriteManager sm = SpriteManager.GetInstance();
            int leftOffset = sm.GetLeftOffset();

            sm.DrawMenuBg(spriteBatch, false);
            // A 50% black overlay over the whole screen dims the menu background behind the list.
            spriteBatch.Draw(sm.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.5f);

			// Measured once from "jX" to get a line height for centring text, whatever the text
			// itself is.
			Vector2 sizeNames = sm.scoreFontSmall.MeasureString("jX");
			for (int i = 0; i < athletes.Count; i++)
			{
				// Rows start just under the header image and step down by 80. Scrolling adds top,
				// so with top = -160 row 2 sits where row 0 was.
				float y = LIST_HEADER + sm.GetSize(sm.finalResultsHeader).Y + i * LIST_ROW_HEIGHT + top;

                Texture2D face = sm.heads[athletes[i].head];
                Texture2D flag = athletes[i].GetFlag();

                // Stretches only the row texture's height so it fills exactly one LIST_ROW_HEIGHT,
                // whatever the texture's own height.
                float heightRatio = LIST_ROW_HEIGHT / sm.GetSize(sm.finalResultsRow).Y;
                // Scales the face so it is 60 pixels tall, leaving a 10 pixel margin in the 80
                // pixel row.
                float scale = LIST_FACE_HEIGHT / sm.GetSize(face).Y;

				spriteBatch.Draw(sm.finalResultsRow, new Vector2(leftOffset, (int)y), default(Rectangle?), Color.White, 0, Vector2.Zero, new Vector2(1, heightRatio), SpriteEffects.None, 0f);
				spriteBatch.Draw(face, new Vector2(leftOffset + 10, y + 10), default(Rectangle?), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0f);
                // The name is trimmed to 230 pixels so it stops before the flag at x + 340.
                spriteBatch.DrawString(sm.scoreFontSmall, sm.TrimString(athletes[i].Name, sm.scoreFontSmall, 230), new Vector2(leftOffset + 100, y + 20 - sizeNames.Y / 2), Color.Black);
				spriteBatch.Draw(flag, new Vector2(leftOffset + 340, y + 5), default(Rectangle?), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                // num is the figure on the right of the row and rank is the faint second line.
                // rank keeps "upload to see" when no branch replaces it.
                string num = "";
                string rank = "world-wide: upload to see";
                if (competitionsButton.selected)
                {
                    num = athletes[i].competitions.ToString();

                    // For counts and placings, only a positive position and count replace the
                    // default text. Any other values keep "upload to see".
                    if (athletes[i].competitionsPosWeb > 0 && athletes[i].competitionsCountWeb > 0)
                    {
                        rank = "world-wide: " + athletes[i].competitionsPosWeb.ToString() + " / " + athletes[i].competitionsCountWeb.ToString();
                    }
                }
                else if (pbButton.selected)
                {
                    num = DistanceToString(athletes[i].personalBest.distance);
                    // PB and SB use three outcomes. Zero in either value gives "not available",
                    // both positive give the rank, and negative values keep "upload to see".
                    if (athletes[i].pbPosWeb == 0 || athletes[i].pbCountWeb == 0)
                    {
                        rank = "world-wide: not available";
                    }
                    else
                    {
                        if (athletes[i].pbPosWeb > 0 && athletes[i].pbCountWeb > 0)
                        {
                            rank = "world-wide: " + athletes[i].pbPosWeb.ToString() + " / " + athletes[i].pbCountWeb.ToString();
                        }
                    }
                }
                else if (moscowButton.selected)
                {
                    // Stadium indices 1 to 6 follow the on-screen button order Moscow, New York,
                    // London, Paris, Tokyo, Rome.
                    num = GetStadiumLocal(i, 1);
                    rank = GetStadiumGlobal(i, 1);
                }
                else if (newyorkButton.selected)
                {
                    num = GetStadiumLocal(i, 2);
                    rank = GetStadiumGlobal(i, 2);
                }
                else if (londonButton.selected)
                {
                    num = GetStadiumLocal(i, 3);
                    rank = GetStadiumGlobal(i, 3);
                }
                else if (parisButton.selected)
                {
                    num = GetStadiumLocal(i, 4);
                    rank = GetStadiumGlobal(i, 4);
                }
                else if (tokyoButton.selected)
                {
                    num = GetStadiumLocal(i, 5);
                    rank = GetStadiumGlobal(i, 5);
                }
                else if (romeButton.selected)
                {
                    num = GetStadiumLocal(i, 6);
                    rank = GetStadiumGlobal(i, 6);
                }
                else if (sbButton.selected)
                {
                    // The season's best comes from a method call instead of a stored field like
                    // the personal best.
                    num = DistanceToString(athletes[i].GetSeasonsBest().distance);
                    if (athletes[i].sbPosWeb == 0 || athletes[i].sbCountWeb == 0)
                    {
                        rank = "world-wide: not available";
                    }
                    else
                    {
                        if (athletes[i].sbPosWeb > 0 && athletes[i].sbCountWeb > 0)
                        {
                            rank = "world-wide: " + athletes[i].sbPosWeb.ToString() + " / " + athletes[i].sbCountWeb.ToString();
                        }
                    }
                }
                else if (goldButton.selected)
                {
                    num = athletes[i].firstPlaces.ToString();
                    if (athletes[i].firstPlacesCountWeb > 0 && athletes[i].firstPlacesPosWeb > 0)
                    {
                        rank = "world-wide: " + athletes[i].firstPlacesPosWeb.ToString() + " / " + athletes[i].firstPlacesCountWeb.ToString();
                    }
                }
                else if (silverButton.selected)
                {
                    num = athletes[i].secondPlaces.ToString();
                    if (athletes[i].secondPlacesCountWeb > 0 && athletes[i].secondPlacesPosWeb > 0)
                    {
                        rank = "world-wide: " + athletes[i].secondPlacesPosWeb.ToString() + " / " + athletes[i].secondPlacesCountWeb.ToString();
                    }
                }
                else if (bronzeButton.selected)
                {
                    num = athletes[i].thirdPlaces.ToString();
                    if (athletes[i].thirdPlacesCountWeb > 0 && athletes[i].thirdPlacesPosWeb > 0)
                    {
                        rank = "world-wide: " + athletes[i].thirdPlacesPosWeb.ToString() + " / " + athletes[i].thirdPlacesCountWeb.ToString();
                    }
                }

                // num is right-aligned to x + 475, the right edge of the 480 wide list.
                Vector2 sizeNum = sm.scoreFontSmall.MeasureString(num);
                spriteBatch.DrawString(sm.scoreFontSmall, num, new Vector2(leftOffset + 475 - sizeNum.X, y + 20 - sizeNames.Y / 2), Color.Black);
                // The rank line sits 40 pixels below the name line, in black at 25% opacity so it
                // reads as grey.
                spriteBatch.DrawString(sm.scoreFontSmall, rank, new Vector2(leftOffset + 100, y + 60 - sizeNames.Y / 2), Color.Black * 0.25f);
			}

            // Drawn after the rows so it covers any row scrolled above the list top.
            spriteBatch.Draw(sm.finalResultsHeader, new Vector2(sm.GetLeftOffset(), LIST_HEADER), Color.White);

            StatisticsButton selected = GetSelectedButton();
            if (selected != null)
            {
                Vector2 size = sm.scoreFontSmall.MeasureString(selected.caption);
                // The caption is centred across the 480 pixel width and vertically within the
                // header image.
                spriteBatch.DrawString(sm.scoreFontSmall, selected.caption, new Vector2(leftOffset + 480 / 2 - size.X / 2, LIST_HEADER + sm.GetSize(sm.finalResultsHeader).Y / 2 - size.Y / 2), Color.White);
            }

            // Buttons are drawn last so they stay visible over the scrolled rows.
            foreach (Control c in group)
            {
                c.Draw(spriteBatch);
            }
        }
    }
}
