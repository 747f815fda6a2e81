/*
 * Shows the outcome of the current throw, reusing the PrepareState drawing with a 2x zoom, the
 * thrower's waiting-for-result postures and no instructions or scoreboard. About two seconds after
 * the state starts, the current athlete's cached results are committed and the competitors are
 * re-sorted, and applause swells when the athlete's position changes. A released touch while the
 * game is running commits any cached result, advances the competition turn, runs the AI, sorts and
 * prepares the next turn. After that the competition either continues in the prepare state or ends
 * in the final results state, after placements and competition counts are credited. Draw shows a
 * record banner chosen from DataManager.recordNow.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.States
{
    public class ResultsState : PrepareState
    {
        public ResultsState(Game1 game, ContentManager content) : base(game, content)
        {
            this.game = game;
            this.content = content;

            
        }

        /// <summary>
        /// Left empty so no personal statistics are drawn over this screen.
        /// </summary>
        public override void DisplayPersonalStatistics(ElviviaSpriteBatch spriteBatch)
        {
            //Do nothing, if scoreboard is displayed
        }

        public override bool DisplayScoreboard()
        {
            return false;
        }
        
        /// <summary>
        /// Resume state sounds after dialog box
        /// </summary>
        public override void ResumeSounds()
        {
            // Restarts the applause on top of the inherited sounds when play resumes after a
            // dialog.
            base.ResumeSounds();

            SoundManager soundManager = SoundManager.GetInstance();

            soundManager.Play(soundManager.applause);
        }

        /// <summary>
        /// Initializate state's properties
        /// </summary>
        public override void Init()
        {
            DataManager dataManager = DataManager.GetInstance();

            base.Init();

            // Runs after base.Init, so recordNow is NONE once Init returns even if the inherited
            // initialisation sets it.
            dataManager.recordNow = Records.NONE;
        }

        /// <summary>
        /// Left empty: restoring this state does not run Init, so recordNow and the other inherited
        /// fields keep their values.
        /// </summary>
        public override void InitOnRestore()
        {
        }

        public override State GetStateEnum()
        {
            return State.RESULTS_STATE;
        }

        public override float GetZoom()
        {
            return 2f;
        }

        /// <summary>
        /// Gets the visible area's center
        /// </summary>
        /// <returns></returns>
        public override Vector2 GetCenter()
        {
            DataManager dataManager = DataManager.GetInstance();
            // The view is centred 25 units left of the thrower's abdomen horizontally and 50 units
            // above the track's world offset vertically.
            return new Vector2(dataManager.thrower.abdomen.GetTransformedOffset().X - 25f, dataManager.track.world.GetTransformedOffset().Y - 50);
        }

        /// <summary>
        /// State's update method
        /// </summary>
        /// <param name="originalGameTime">Current gametime</param>
        /// <param name="touches">Touches list</param>
        /// <returns>State change</returns>        
        public override BaseState Update(GameTime originalGameTime, TouchCollection touches)
        {
            AthleteList athleteList = DataManager.GetInstance().athletes;

            // Inherited buttons are checked first and any state they return ends the update before
            // results are processed.
            BaseState bs = CheckButtons(touches);

            if (bs != null)
            {                
                return bs;
            }

            TimeManager timeManager = TimeManager.GetInstance();
            SoundManager soundManager = SoundManager.GetInstance();

            DataManager dataManager = DataManager.GetInstance();

            //When results are displayed for 2 seconds move the results from cache to throw result list
            if(athleteList.GetCurrentCompetitor().GetResultCache().Count > 0)
            {

                // Compares total game time with the time stored when the state started; once more
                // than 2000 ms have passed and the cache is not empty, the cache is emptied into
                // the results and a sound plays.
                if (timeManager.GetTime().TotalGameTime.TotalMilliseconds - dataManager.stateStartTime.TotalMilliseconds > 2000)
                {
                    soundManager.Play(soundManager.pim);
                    // The position is read before sorting so a change in ranking caused by the new
                    // result can be detected.
                    int oldPosition = athleteList.GetPosition(athleteList.GetCurrentCompetitor());
                    athleteList.GetCurrentCompetitor().MoveResultsFromCache();
                    athleteList.SortCompetitors();

                    if (oldPosition != athleteList.GetPosition(athleteList.GetCurrentCompetitor()) && soundManager.applause != null)
                    {
                        // Applause volume rises by 0.1, clamped to 0-1, over 1000 ms; for example
                        // 0.95 fades to 1.0 rather than 1.05.
                        float newVolume = MathHelper.Clamp(soundManager.applause.instance.Volume + 0.1f, 0f, 1f);
                        soundManager.AddFade(soundManager.applause, soundManager.applause.instance.Volume, newVolume, timeManager.GetTime().TotalGameTime, 1000f);                        
                    }
                }
            }

            foreach(TouchLocation touch in touches)
            {
                //Go to next round state
                if (timeManager.GetPauseState() == PauseStates.Running && touch.State == TouchLocationState.Released)
                {
                    //Move the results from cache if not
                    athleteList.GetCurrentCompetitor().MoveResultsFromCache();

                    // The turn counter is advanced before the AI runs and before the next turn is
                    // prepared.
                    dataManager.competitionTurn++;

                    athleteList.ProcessAI();                    
                    athleteList.SortCompetitors();

                    athleteList.PrepareForNextTurn();
                    
                    if(soundManager.applause != null)
                    {
                        // Applause fades to silence over 1000 ms whichever state comes next.
                        soundManager.AddFade(soundManager.applause, soundManager.applause.instance.Volume, 0f, timeManager.GetTime().TotalGameTime, 1000f);                        
                    }

                    StateManager stateManager = StateManager.GetInstance();

                    // The first released touch while running always leaves this state, to either
                    // the final results or the prepare state.
                    if (athleteList.IsCompetitionCompleted())
                    {
                        // Places are credited only when there are more competitors than the place
                        // number: with three competitors, first and second places are counted but
                        // third is not.
                        if (athleteList.sortedCompetitors.Count > 1)
                        {
                            athleteList.sortedCompetitors[0].firstPlaces++;
                            // Each time a placement counter is increased, its matching Web count
                            // and position fields are set to -1.
                            athleteList.sortedCompetitors[0].firstPlacesCountWeb = -1;
                            athleteList.sortedCompetitors[0].firstPlacesPosWeb = -1;
                        }

                        if (athleteList.sortedCompetitors.Count > 2)
                        {
                            athleteList.sortedCompetitors[1].secondPlaces++;
                            athleteList.sortedCompetitors[1].secondPlacesCountWeb = -1;
                            athleteList.sortedCompetitors[1].secondPlacesPosWeb = -1;
                        }

                        if (athleteList.sortedCompetitors.Count > 3)
                        {
                            athleteList.sortedCompetitors[2].thirdPlaces++;
                            athleteList.sortedCompetitors[2].thirdPlacesCountWeb = -1;
                            athleteList.sortedCompetitors[2].thirdPlacesPosWeb = -1;
                        }

                        // Every competitor, placed or not, has their competition count increased
                        // once per finished competition.
                        foreach (Athlete athlete in athleteList.competitors)
                        {
                            athlete.competitions++;
                            athlete.competitionsPosWeb = -1;
                            athlete.competitionsCountWeb = -1;
                        }

                        return stateManager.finalResultsState;
                    }
                    else
                    {
                        return stateManager.prepareState;
                    }

                }
            }

            return null;
        }

        public override SovietChallengeJavelin1980.Vector.Posture GetFirstPosture()
        {
            return DataManager.GetInstance().thrower.waitingResult1;
        }

        public override SovietChallengeJavelin1980.Vector.Posture GetSecondPosture()
        {
            return DataManager.GetInstance().thrower.waitingResult2;
        }

        public override bool InitThrowerOnInit()
        {
            return false;
        }

        /// <summary>
        /// Displays needed statisticts texts
        /// </summary>
        /// <param name="spriteBatch">Spritebatch to use to draw</param>
        public override void DrawStatTexts(ElviviaSpriteBatch spriteBatch)
        {
            DataManager dataManager = DataManager.GetInstance();
            SpriteManager spriteManager = SpriteManager.GetInstance();
            int screenWidth = SpriteManager.GFX_WIDTH;

            Athlete currentCompetitor = dataManager.athletes.GetCurrentCompetitor();

            // The non-qualifying notice needs both a position above 7 and at least three results,
            // so it does not show during the first rounds.
            if (dataManager.athletes.GetPosition(currentCompetitor) > 7 && currentCompetitor.GetResultCount() >= 3)
            {
                spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 545, screenWidth, 50), Color.Black);

                string text = "You did not qualify for rounds 4-6";

                // The notice is centred on half of GFX_WIDTH inside a 50-unit black strip starting
                // at Y 545.
                spriteBatch.DrawString(spriteManager.scoreFontSmall, text, new Vector2(screenWidth / 2 - spriteManager.scoreFontSmall.MeasureString(text).X / 2, 553), Color.White);
            }
        }

        /// <summary>
        /// Doesn't show instructions
        /// </summary>      
        public override void DrawInstructions(ElviviaSpriteBatch spriteBatch)
        {
        }

        public override void Draw(GameTime originalGameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            StateManager stateManager = StateManager.GetInstance();
            DataManager dataManager = DataManager.GetInstance();
            SpriteManager spriteManager = SpriteManager.GetInstance();
            
            base.Draw(originalGameTime, spriteBatch, touches);
                     
            string text = "";

            // Record kinds other than the four listed leave the text empty, so no banner is drawn.
            switch(dataManager.recordNow)
            {
                case Records.WORLD_RECORD:
                    {
                        text = "NEW WORLD RECORD";
                        break;
                    }
                case Records.PERSONAL_BEST:
                    {
                        text = "NEW PERSONAL BEST";
                        break;
                    }
                case Records.SEASONS_BEST:
                    {
                        text = "SEASON'S BEST";
                        break;
                    }

                case Records.STADIUM_RECORD:
                    {
                        text = "NEW STADIUM RECORD";
                        break;

                    }
            }

            if (text.Length > 0)
            {
                Vector2 textSize = spriteManager.scoreFontBig.MeasureString(text);
                // The banner is centred on x = 240; for example a text 200 units wide starts at x
                // = 140.
                spriteBatch.DrawString(spriteManager.scoreFontBig, text, new Vector2(240 - textSize.X / 2, 10), Color.White);
            }            

            // While a state change is pending, the thrower, javelin and this state are
            // re-initialised and the whole graphics area is covered in black.
            if (stateManager.nextState != null)
            {
                //Initialize background on pitch
                dataManager.thrower.Init();
                dataManager.javelin.Init();
                Init();                
                
                spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black);
                
            }
        }
    }
}
