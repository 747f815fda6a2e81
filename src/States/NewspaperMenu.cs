/*
 * Newspaper front page shown after the final results. Init puts the thrower in the about-to-throw
 * pose, tints it from the winning athlete and picks a headline once through GetHeadline, which
 * fills a random template from GetHeadlines with the winner's name; it then fades the audience and
 * starts the title music. Draw lays out the headline, a photo-like window onto the thrower, filler
 * texture, and a second headline chosen by DataManager's secondHeadlineIdx. A released touch
 * returns to the title menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using SovietChallengeJavelin1980;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States {
	public class NewspaperMenu : BaseState {
        /// <summary>
        /// Lines of the current main headline, already wrapped to width; Init sets them and every
        /// Draw reads them, so Draw needs Init to have run first.
        /// </summary>
        protected List<string> headline;
	    
        public override State GetStateEnum() {
			return State.NEWSPAPER_MENU;
		}

        protected void ProcessHeadlines(List<string> headlines, string[] add) {
        }

        /// <summary>
        /// Builds the candidate templates from the competitor count and the winning margin; {0} is
        /// later replaced with the winner's name.
        /// </summary>
        public List<string> GetHeadlines() {
            List<string> possibleHeadlines = new List<string>();

            string[] closeVictory = new string[] {
                "{0} wins a tough competition",
                "{0} wins a tight competition",
                "{0} expected a tought competition",
                "{0} slightly better than others",
                "{0} just a little bit better"
            };

            string[] bigVictory = new string[] {
                "{0} is outstanding",
                "{0} wins hands down",
                "{0} wins in a breeze",
                "{0} wins - others with no chance",
                "{0} is unbeatable",
                "{0} is simply the best",
                "{0} dominates javelin",
                "{0} impresses all",
                "{0} was very confident",
                "{0} rules",
                "{0} is undefeatable",
                "{0} is phenomenal"
            };

            string[] victory = new string[] {
                "Others beaten by {0}",
                "{0} grabs victory",
                "Victory for {0}",
                "{0} takes victory",
                "{0} wins and crowd goes bananas",
                "{0} simply wins",
                "{0} strikes victory",
                "{0} wins",
                "{0} aims for more"
            };

            string[] victoryDuel = new string[] {
                "{0} wins the duel",
                "{0} better of the two"
            };

            string[] trainingHeadlines = new string[] {
                "{0} training with audience",
                "{0} training for future",
                "{0} aims for more",
                "{0} ready for competition",
                "{0} waiting for real challenge",
                "{0} ready for real challenge"
            };

            AthleteList athletes = DataManager.GetInstance().athletes;
            // A single competitor gets only training lines, since there is no opponent to beat.
            if (athletes.sortedCompetitors.Count == 1) {
                foreach (string element in trainingHeadlines) {
                    possibleHeadlines.Add(element);
                }
            } else {
                // Two competitors add the duel lines on top of the margin-based and general
                // victory lines below.
                if (athletes.sortedCompetitors.Count == 2) {
                    foreach (string element in victoryDuel) {
                        possibleHeadlines.Add(element);
                    }
                }
                // Compares the best results of first and second place: a gap under 1, such as 82.5
                // against 81.9, picks the close-win lines, while 85 against 80 picks the big-win
                // lines.
                if (athletes.sortedCompetitors[0].GetBestResult() - athletes.sortedCompetitors[1].GetBestResult() < 1f) {

                    foreach (string element in closeVictory) {
                        possibleHeadlines.Add(element);
                    }
                } else {

                    foreach (string element in bigVictory) {
                        possibleHeadlines.Add(element);
                    }
                }
                foreach (string element in victory) {
                    possibleHeadlines.Add(element);
                }
            }
            return possibleHeadlines;
        }

        public List<string> GetHeadline() {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            List<string> possibleHeadlines = GetHeadlines();

            // Uniform pick from the candidate list; the random draw happens even when the event is
            // cancelled.
            int idx = DataManager.GetInstance().random.Next(possibleHeadlines.Count);

            string mainLine = string.Format(possibleHeadlines[idx], DataManager.GetInstance().athletes.sortedCompetitors[0].Name);

            // A cancelled event replaces the formatted line entirely.
            if (DataManager.GetInstance().eventCancelled) {
                mainLine = "Event cancelled";
            }

            // Wraps the line into pieces that fit 440 units in the big font; Draw stacks them from
            // the top.
            return spriteManager.SplitString(spriteManager.scoreFontBig, mainLine, 440);
        }
	    
        /// <summary>
        /// Second-line headlines, indexed by data.secondHeadlineIdx, which FinalResultsState
        /// increments on each pass.
        /// </summary>
        protected string [] secondLine = new string [] {
            "Grain embargo against the Soviet Union",
            "Young chess genious awarded",
            "Ship beached at Brighton",
            "Human rights activist arrested in Moscow",
            "Israel and Egypt shake hands",
            "American diplomats escape Tehran",
            "Miracle on ice",
            "The existence of Janus confirmed",
            "Rock in the USSR",
            "Pirate radio sunk",
            "USA boycotts Moscow",
            "Silver price crashed!",
            "Cubans head to Miami",
            "11 day strike ended",
            "Riot in Bristol",
            "Gibraltar border will be reopened",
            "Hostages released - guerrillas off to Cuba",
            "Volcano erupted in Washington",
            "Demonstrations in South Korea",
            "Quebec rejects independence",
	    
            "The force is again with you",
            "Space shooters outstripped by a new game from Japan",
            "Remember my name",
            "Here's Johnny!",
            "New news network launched in the USA",
            "Heat wave continues in the USA",
            "Soviet forces in Afghanistan",
            "First European female president elected",
            "Jake and Elwood hit the road",
            "Diplomat arrested for espionage",
            "Strikes in Poland",
            "Boycott!",
            "Back in black",
            "World's longest highway tunnel opened in Switzerland",
            "Youth riots in Estonia",
            "Five-minute standing ovation in a conference",
            "Hunger strike in a prison",
            "Leader of the labour party resigns",
            "From the kingsrow to precidency",
	    
            "Images from Saturn",
            "Will J.R. make it?",
            "Petroleum price raised",
            "Give peace a chance"
        };

		public NewspaperMenu(Game1 game, ContentManager content)
			: base(game, content) {
		}

        /// <summary>
        /// Fixed zoom used when drawing the thrower into the photo window.
        /// </summary>
        public float GetZoom() {
            return 1.2f;
        }

        /// <summary>
        /// Camera centre taken from the thrower's abdomen and the track world offsets, moved 25
        /// left and 50 up.
        /// </summary>
        public override Vector2 GetCenter() {
            DataManager data = DataManager.GetInstance();
            return new Vector2(data.thrower.abdomen.GetTransformedOffset().X - 25, data.track.world.GetTransformedOffset().Y - 50);
        }
	    
		public override void InitOnRestore() {
			Init();
		}

		public override void Init() {
			DataManager data = DataManager.GetInstance();
			AthleteList competitors = DataManager.GetInstance().athletes;


			// Poses and transforms the thrower, then applies a grayscale tint based on the winner;
			// Draw renders this pose.
			data.thrower.SetPosture(data.thrower.aboutToThrow);
			data.thrower.TransformWithoutZoom(null);
            data.thrower.SetAthleteGrayscale(competitors.sortedCompetitors[0]);

            // Chosen once here, so the headline stays the same while the screen is shown.
            headline = GetHeadline();

			SoundManager soundManager = SoundManager.GetInstance();
			if (soundManager.audience != null) {
				// Fades the audience to zero from data.stateStartTime with a duration argument of
				// 1f, before StopSounds and the title music.
				soundManager.AddFade(soundManager.audience, soundManager.audience.instance.Volume, 0f, data.stateStartTime, 1f);
			}
            soundManager.StopSounds();
            soundManager.PlayTitleMusic(SoundManager.MENU_MUSIC_VOLUME);
		}
	    
        public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches) {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            DataManager data = DataManager.GetInstance();

            int leftOffset = spriteManager.GetLeftOffset();
            float top = 20;

			// Background texture spanning the page width, reaching well above and below the
			// screen.
			spriteBatch.Draw(spriteManager.fade, new Rectangle(leftOffset, -400, 480, 1600), Color.White);
            
            // Top of the photo window: 20, plus the line count times the height of "yyjjYY", which
            // covers both ascenders and descenders, plus 10. Two lines of height 40 give 110.
            int start = (int)(top + headline.Count * spriteManager.scoreFontBig.MeasureString("yyjjYY").Y + 10);
            // drawCurrentCompetitor is switched off only for this draw and turned back on right
            // after, so other screens keep the default.
            data.thrower.drawCurrentCompetitor = false;
            data.thrower.Draw(spriteBatch, GetZoom(), GetCenter());
            data.thrower.drawCurrentCompetitor = true;
            
            // White bands hide the thrower outside a 440-wide window: the area above start, the
            // 20-unit side margins, and everything from start plus 440 downward.
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(leftOffset, 0, 480, start), Color.White);
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(leftOffset, 0, 20, SpriteManager.GFX_HEIGHT), Color.White);
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(leftOffset + 460, 0, 20, SpriteManager.GFX_HEIGHT), Color.White);
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(leftOffset, 440 + start, 480, SpriteManager.GFX_HEIGHT), Color.White);

            foreach(string s in headline) {
                spriteBatch.DrawString(spriteManager.scoreFontBig, s, new Vector2(leftOffset + 20, top), Color.Black);
                top += spriteManager.scoreFontBig.MeasureString(s).Y;
            }
            top += 10;

            // Moves past the photo area before the filler body text.
            top += 480;

            spriteBatch.Draw(spriteManager.loremIpsum, new Vector2(leftOffset + 20, top), Color.White);
            top += 133;
            // A black rule two units high separates the main story from the second headline.
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(leftOffset + 20, (int)top + 15, 440, 2), Color.Black);
            top += 25;

            // Wraps an out-of-range index, negative or too large, back to 0, so the index that
            // keeps growing cycles through the list.
            if (data.secondHeadlineIdx >= secondLine.Length || data.secondHeadlineIdx < 0) {
                data.secondHeadlineIdx = 0;
            }
            List<string> headline2 = spriteManager.SplitString(spriteManager.scoreFontSmall, secondLine[data.secondHeadlineIdx], 440);
            foreach (string s in headline2) {
                spriteBatch.DrawString(spriteManager.scoreFontSmall, s, new Vector2(leftOffset + 20, top), Color.Black);
                top += spriteManager.scoreFontSmall.MeasureString(s).Y;
            }
            top += 5;
            spriteBatch.Draw(spriteManager.loremIpsum, new Vector2(leftOffset + 20, top), Color.White);

            // Fills both sides outside the 480-wide page with the background colour, hiding
            // anything drawn beyond the page edges.
            spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 0, leftOffset, SpriteManager.GFX_HEIGHT), SpriteManager.BG_COLOR);
            spriteBatch.Draw(spriteManager.pixel, new Rectangle((SpriteManager.GFX_WIDTH) - leftOffset, 0, leftOffset, SpriteManager.GFX_HEIGHT), SpriteManager.BG_COLOR);
        }

		/// <summary>
		/// Any released touch goes back to the title menu; otherwise the method returns null.
		/// </summary>
		public override BaseState Update(GameTime gameTime, TouchCollection touches) {
            StateManager stateManager = StateManager.GetInstance();
            foreach (TouchLocation touch in touches) {
                if (touch.State == TouchLocationState.Released) {
                    return stateManager.titleMenu;
                }
            }
            return null;
		}
	}
}
