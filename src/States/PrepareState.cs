/*
 * Runs the pre-run screen of a javelin attempt: the thrower sways between two waiting postures
 * while overlays show the standings, a target for the current competitor and record or ranking
 * statistics. Init sorts the competitors, rolls which statistics to show, resets run speed and
 * sounds, and fills the track's personal-best and next-opponent markers. Update gives the
 * scoreboard flag two tap stages: the first released tap hides the scoreboard and stamps
 * scoreboardHideTime, and a later one hands control to the running state. PreDraw advances the
 * posture animation in the shared DataManager before Draw paints the scene and the overlays picked
 * by that flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Vector;
using SovietChallengeJavelin1980.Data;


namespace SovietChallengeJavelin1980.States
{
	/* 
	 * In this state, players watch the thrower stand and tap to get to the
	 * running state. It displays the current player-standings and the
	 * personal statistics while the thrower alternates between two postures,
	 * which are transformed in PreDraw.
	 */
	public class PrepareState : BaseGameState
	{
		private const string WORLD_RECORD = "WORLD RECORD";
		private const string THIS_PHONE = "this phone: ";
		private const string WORLD_WIDE = "world-wide: ";
		/// <summary>
		/// Set only when a tap hides the scoreboard; DrawInstructions waits 4 seconds past it
		/// before showing the start prompt.
		/// </summary>
		protected TimeSpan							 scoreboardHideTime;
		/// <summary>
		/// True until the first released tap; Init sets it again, so every entry to this state
		/// starts on the standings.
		/// </summary>
		public bool  										 displayScoreboard = true;
		public bool													 justInitialized = true;
		/// <summary>
		/// Chosen in Init from 0..9; DrawStatTexts sets it to -1 once its case finds nothing to
		/// say, so later frames skip that work until the next Init.
		/// </summary>
		public int 												   bottomStatIndex = -1;
		/// <summary>
		/// Chosen in Init from 0..5, one value per case of the DisplayPersonalStatistics switch.
		/// </summary>
		public int 												      topStatIndex = -1;

		public PrepareState(Game1 game, ContentManager content) : base(game, content)
		{
		}

		public override State GetStateEnum()
		{
			return State.PREPARE_STATE;
		}

		/// <summary>
		/// Always false for this state; the base class decides what that means for its resume
		/// handling.
		/// </summary>
		public override bool ResumeCountdown()
		{
			return false;
		}

		/// <summary>
		/// A restore runs the full Init, so the stat choices are rolled again and the scoreboard is
		/// shown again.
		/// </summary>
		public override void InitOnRestore()
		{
			Init();
		}

		public override void ResumeSounds()
		{
			SoundManager soundManager = SoundManager.GetInstance();

			// The audience volume is reset before playing, because the running state's sounds may
			// have changed it on the shared instance.
			if( soundManager.audience != null ) {
				soundManager.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
			}

			soundManager.Play( soundManager.audience );
		}

		/// <summary>
		/// Virtual so a derived state can skip the scoreboard stage; Update, Draw and
		/// DrawInstructions all read the flag through this method.
		/// </summary>
		public virtual bool DisplayScoreboard( )
		{
			return displayScoreboard;
		}

		/// <summary>
		/// Returning false lets a derived state keep the thrower's current pose and data instead of
		/// resetting them.
		/// </summary>
		public virtual bool InitThrowerOnInit()
		{
			return true;
		}

		public override void Init()
		{
			SoundManager soundManager = SoundManager.GetInstance();
			DataManager dataManager = DataManager.GetInstance();

			// Next(10) yields 0..9, but DrawStatTexts only has cases 0..5, so about four rolls in
			// ten show no bottom target text.
			bottomStatIndex = dataManager.random.Next(10);
			topStatIndex = dataManager.random.Next(6);

			displayScoreboard = true;
			justInitialized = true;

			// Thrower state is reset here before any posture is animated in PreDraw.
			if( InitThrowerOnInit() == true ) {
				dataManager.thrower.Init();
			}

			dataManager.tapNowVisible = false;

			AthleteList athletes = DataManager.GetInstance().athletes;

			// Run speed is reset so the next run starts from the base speed with no leftover
			// acceleration.
			dataManager.runningSpeed = Constants.START_RUNNING_SPEED;
			dataManager.runningSpeedChange = 0.0f;

			// Sorting comes before the current competitor and the opponent ahead are read, since
			// both lookups work on the sorted order.
			athletes.SortCompetitors();

			if( soundManager.footStep != null ) {
				// Footstep pitch goes back to its neutral value so the running state raises it
				// from a known start.
				soundManager.footStep.instance.Pitch = 0.0f;
			}

			Athlete athlete = athletes.GetCurrentCompetitor();

			dataManager.track.SetPersonalBest(athlete.GetBestResult());
			// Gives the track its next-opponent marker from the competitor ranked just ahead of
			// the current one.
			dataManager.track.SetNextOpponent(athletes.GetOpponentAheadResult(athlete));

			if( soundManager.audience != null ) {
				soundManager.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
			}

			soundManager.StopTitleMusic();
			soundManager.Play( soundManager.audience );

			// Base initialization runs last, after this state's data is ready.
			base.Init();
		}

		public override BaseState Update(GameTime originalGameTime, TouchCollection touches)
		{
			// A touch still held from the previous screen would otherwise act on this one; while
			// justInitialized is true the early return leaves it true, so input is ignored until a
			// frame with no touches.
			if( justInitialized == true && touches.Count > 0 ) {
				return null;
			}

			justInitialized = false;

			// Buttons handled by the base class, such as pause, take priority over the tap logic
			// below.
			BaseState temp = CheckButtons( touches );

			if( temp != null ) {
				return temp;
			}

			TimeManager		 timeManager  = TimeManager.GetInstance();
			SoundManager	 soundManager = SoundManager.GetInstance();
			StateManager	 stateManager = StateManager.GetInstance();

			foreach( TouchLocation location in touches ) {
        // Only finger releases count, and none while the game is paused.
        if( timeManager.GetPauseState() == PauseStates.Running && location.State == TouchLocationState.Released ) {
			    // First release hides the standings and records when; with the scoreboard already
			    // hidden, a release starts the run.
			    if( DisplayScoreboard() == true ) {
            displayScoreboard = false;
						scoreboardHideTime = TimeManager.GetInstance().GetTime().TotalGameTime;
			    } else {
			  	  soundManager.StopTitleMusic();

						if( soundManager.audience != null ) {
							soundManager.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
						}

						// Leaving for the running state with the title music stopped and the crowd
						// at its normal volume.
						return stateManager.runningState;
			    }
        }
			}

			return null;
		}

		/// <summary>
		/// Camera zoom of this scene, passed to every draw call in Draw; virtual so derived states
		/// can frame it differently.
		/// </summary>
		public virtual float GetZoom()
		{
			return 0.5f;
		}

		public virtual Posture GetFirstPosture()
		{
			return DataManager.GetInstance().thrower.waiting1;
		}

		public virtual Posture GetSecondPosture()
		{
			return DataManager.GetInstance().thrower.waiting2;
		}

		/// <summary>
		/// Updates the thrower pose for this frame: it crossfades between the two waiting postures
		/// on a one-second cycle and then moves the figure so its right shoe stands on a fixed
		/// screen line.
		/// </summary>
		public override void PreDraw(GameTime originalGameTime)
		{
			TimeManager		 timeManager		 = TimeManager.GetInstance();
			DataManager		 dataManager		 = DataManager.GetInstance();
			
			// set the current arm and leg posture
			if( dataManager.previousPosture == null ) {
				// if this is the begginning, make sure the arm/leg
				// is set to the first posture
				dataManager.previousPosture					= GetFirstPosture();
				// The null check makes this run only when no posture pair has been set up in the
				// shared data yet; it then starts a one-second move from the first posture to the
				// second.
				dataManager.previousPostureTime   = timeManager.GetTime().TotalGameTime.TotalMilliseconds;
				dataManager.nextPosture						= GetSecondPosture();
				dataManager.nextPostureTime       = timeManager.GetTime().TotalGameTime.TotalMilliseconds + 1000;
			}

			// Animate returns how far the current time lies between the two timestamps, 0 at the
			// start and 1 or more once the target is reached.
			double percentageAnimation = dataManager.thrower.Animate(dataManager.previousPosture,
																							 								 dataManager.nextPosture,
																							        		 dataManager.previousPostureTime,
																							        		 dataManager.nextPostureTime,
																							        		 timeManager.GetTime().TotalGameTime.TotalMilliseconds);

			// determine if we need to animate the thrower
			if( percentageAnimation >= 1.0f ) {
				// Target reached: it becomes the new start and the next one-second leg begins from
				// now. Example: reached at 5000 ms gives a leg from 5000 to 6000 ms.
				dataManager.previousPosture			= dataManager.nextPosture;
				dataManager.previousPostureTime = timeManager.GetTime().TotalGameTime.TotalMilliseconds;
				dataManager.nextPostureTime			= timeManager.GetTime().TotalGameTime.TotalMilliseconds + 1000;
				percentageAnimation							= 0;

				// Swapping the target keeps the thrower rocking between the two postures for as
				// long as this state runs.
				if( dataManager.previousPosture == GetFirstPosture() ) {
					dataManager.nextPosture = GetSecondPosture();
				}
				else if( dataManager.previousPosture == GetSecondPosture() ) {
					dataManager.nextPosture = GetFirstPosture();
				}
			}

			// start animating
			dataManager.thrower.SetPosture(dataManager.thrower.currentPosture);
			// The thrower is transformed without zoom here; Draw applies the zoom and the centre
			// later.
			dataManager.thrower.TransformWithoutZoom( null );

			// Screen height on which the thrower's right shoe should rest.
			float SPIN_VERTICAL_POS = 400.0f;
			
			dataManager.track.TransformWithoutZoom(null);

			// push everything down
			float yDelta;
			// Example: if the right shoe is transformed to Y 352, yDelta is 48 and the abdomen's
			// transformed Y is moved down by 48, which lines the shoe up with 400.
			yDelta = SPIN_VERTICAL_POS - dataManager.thrower.shoeRight.GetTransformedOffset().Y;
			dataManager.thrower.abdomen.AdjustTransformedY(yDelta);
		}

		/// <summary>
		/// Averages each channel with integer division, alpha left at the default. Example:
		/// (200,100,0) and (100,50,255) give (150,75,127).
		/// </summary>
		protected Color MixColors(Color color1, Color color2)
		{
			return new Color((color1.R + color2.R)/2, (color1.G + color2.G)/2, (color1.B + color2.B)/2);
		}

		/// <summary>
		/// Paints the full standings table over a black backdrop: a header bar, then one row per
		/// sorted competitor with place, trimmed name, flag and best distance.
		/// </summary>
		protected void DrawScoreboard(ElviviaSpriteBatch spriteBatch)
		{
			// All scoreboard content is drawn 10 pixels higher than its layout, and shifted right
			// by the sprite manager's left offset.
			float yoff = -10;
      AthleteList athletes = DataManager.GetInstance().athletes;
			SpriteManager spriteManager = SpriteManager.GetInstance();

			// left side of the display
			float leftOffset = spriteManager.GetLeftOffset();
			Vector2 totalOff = new Vector2(leftOffset, 0 + yoff);
			// Centres the header text on x 240, half of a 480-wide layout, inside a 60-pixel-high
			// band, then moves it down 5 pixels.
			Vector2 finalResultsHeaderPos = new Vector2(240.0f - spriteManager.scoreFontBig.MeasureString("CURRENT STANDINGS").X/2.0f,
																									30.0f - spriteManager.scoreFontBig.MeasureString("CURRENT STANDINGS").Y/2.0f + 5.0f);
      spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)leftOffset, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black);
			spriteBatch.Draw(spriteManager.finalResultsHeader, totalOff, Color.White);
			spriteBatch.DrawString(spriteManager.scoreFontBig, "CURRENT STANDINGS", finalResultsHeaderPos + totalOff, Color.White);

			int pos = 0;
			// The enumeration order is the standing order that SortCompetitors produced in Init,
			// and pos is the 0-based row.
			foreach (Athlete result in athletes.sortedCompetitors) {
				Texture2D flag = spriteManager.GetSmallFlag(result.Team);

				string position = (pos + 1) + ".";
				string bestResult = String.Format("{0:0.00}", result.GetBestResult());

				// A negative best result means no valid throw yet, shown as dashes.
				if (result.GetBestResult() < 0) bestResult = "---";

				Vector2 rowPos    =  new Vector2(                                                                                                            0,
												spriteManager.GetSize(spriteManager.finalResultsHeader).Y + spriteManager.GetSize(spriteManager.finalResultsRow).Y * pos);
				// Vertical offset that centres the text in the row, measured from the name's
				// height.
				Vector2 rowYOff   =  new Vector2(                                                                                                            0,
												spriteManager.GetSize(spriteManager.finalResultsRow).Y/2.0f -
						                          spriteManager.scoreFontSmall.MeasureString(result.Name).Y/2.0f);
				// Place numbers are right-aligned to x 75 and best results to x 475; names start
				// at x 85.
				Vector2 posPos    =  new Vector2( 75.0f - spriteManager.scoreFontSmall.MeasureString(position).X, 0) + totalOff;
				Vector2 namePos   =  new Vector2(											   85.0f, 0) + totalOff;
				Vector2 flagPos   =  new Vector2(											  327.0f, 5.0f) + rowPos + totalOff;
				Vector2 tpPos     =  new Vector2(										  475.0f - spriteManager.scoreFontSmall.MeasureString(bestResult).X,      0) + totalOff;

				// Computer competitors get half-faded text; humans get solid black.
				Color	nameColor = Color.Black * 0.5f;
				Color	rowColor  = Color.LightGray;

				if (result.type == TYPE.HUMAN) nameColor = Color.Black;

				// The current competitor's row is a solid white bar 480 wide in place of the gray
				// row texture.
				if (result != DataManager.GetInstance().athletes.GetCurrentCompetitor())
					spriteBatch.Draw(spriteManager.finalResultsRow, rowPos + totalOff, rowColor);
        else
          spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)leftOffset, (int)(rowPos.Y + totalOff.Y), 480, (int)spriteManager.GetSize(spriteManager.finalResultsRow).Y), Color.White);

				spriteBatch.DrawString(spriteManager.scoreFontSmall, position, rowPos + posPos + rowYOff, nameColor);
				spriteBatch.DrawString(spriteManager.scoreFontSmall, spriteManager.TrimString(result.Name, spriteManager.scoreFontSmall, 230), rowPos + namePos + rowYOff, nameColor);
				spriteBatch.DrawString(spriteManager.scoreFontSmall, bestResult, rowPos + tpPos + rowYOff, nameColor);
				spriteBatch.Draw(flag, flagPos, null, Color.White, 0.0f, Vector2.Zero, new Vector2(0.84f, 0.84f), SpriteEffects.None, 0);

				// add some transparency boxes!
				if (pos > 7 && result != DataManager.GetInstance().athletes.GetCurrentCompetitor()) {
					if (DataManager.GetInstance().athletes.GetCurrentCompetitor().GetResultCount() >= 3) {
						spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)(rowPos.X + totalOff.X),
																																(int)(rowPos.Y + totalOff.Y),
																																(int)spriteManager.GetSize(spriteManager.finalResultsRow).X,
																																(int)spriteManager.GetSize(spriteManager.finalResultsRow).Y),
											   Color.Black * 0.25f);
					}
		            else {
						spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)(rowPos.X + totalOff.X),
																																(int)(rowPos.Y + totalOff.Y),
																																(int)spriteManager.GetSize(spriteManager.finalResultsRow).X,
																																(int)spriteManager.GetSize(spriteManager.finalResultsRow).Y),
											   Color.Black * 0.10f);
		            }
				}

				pos++;
			}
		}
        
    //----------------------------------------------------------------------------

    public string AddTh(int position)
    {
      // special case for teens :(
      if ((position == 11) ||
         (position == 12) ||
         (position == 13))
      {
        return "" + position + "th";
      }
      else
      {
        // looking for numbers ending with 1, 2 or 3
        switch (position % 10)
        {
          case 1:
            return "" + position + "st";
          case 2:
            return "" + position + "nd";
          case 3:
            return "" + position + "rd";
          default:
            return "" + position + "th";
        }
      }
    }

    /// <summary>
    /// Draws a single target line in a black band at Y 545 for the current competitor, only after
    /// their first result.
    /// </summary>
    public virtual void DrawStatTexts(ElviviaSpriteBatch spriteBatch)
    {
      DataManager dataManager = DataManager.GetInstance();
      SpriteManager spriteManager = SpriteManager.GetInstance();
      int SCREEN_WIDTH = SpriteManager.GFX_WIDTH;

      Athlete user = dataManager.athletes.GetCurrentCompetitor();

      if (user.GetResultCount() >= 1)
      {
        // The comparison with index 7 and the +1 passed to AddTh show GetPosition counts from 0;
        // above 7 means outside the top eight.
        if(dataManager.athletes.GetPosition(user) > 7) {
          // even the 8th place, beat before entering final stage
          Athlete opponent = dataManager.athletes.sortedCompetitors[7];
          // The target is the eighth competitor's best plus 0.01. Example: 72.40 becomes "72.41".
          // This uses sortedResults[0] as that competitor's best.
          float bestResult = opponent.sortedResults[0] + 0.01f;
          string opponentResult = String.Format("{0:0.00}", bestResult);
          string text = "Currently " + opponentResult + " is needed to enter rounds 4-6";
          float textX = SCREEN_WIDTH/2 - spriteManager.scoreFontSmall.MeasureString(text).X/2;
          spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 545, SCREEN_WIDTH, 50), Color.Black);
          spriteBatch.DrawString(spriteManager.scoreFontSmall, "Beat " + opponent.Name + "!", new Vector2(textX, 545), Color.White);
          spriteBatch.DrawString(spriteManager.scoreFontSmall, text, new Vector2(textX, 565), Color.White);
          // The early return keeps the top-eight target from being mixed with the random stats
          // below.
          return;
        }

        // top 7, continue to normal stats
        Athlete opponentAhead = dataManager.athletes.GetOpponentAhead(user);
        string text2 = "";

        // Each case builds one message, or gives up by setting bottomStatIndex to -1 so later
        // frames skip it; values 6 to 9 match no case and leave the text empty.
        switch (bottomStatIndex)
        {
          // seasonsbest, between us and the opponent
          case 0:
            float userSB = user.GetSeasonsBest().distance;
            if(opponentAhead != null && opponentAhead.GetBestResult() > userSB){
              // Gap from the season's best to the opponent ahead, plus 0.01 to pass them. Example:
              // opponent 80.00, user SB 78.50 gives "1.51".
              string result = String.Format("{0:0.00}", opponentAhead.GetBestResult() - userSB + 0.01f);
              // The opponent's 0-based position plus one is the place the user would take.
              text2 = "Beat your SB by " + result + " for the " + AddTh(dataManager.athletes.GetPosition(opponentAhead) + 1) + " place";
            }else
              bottomStatIndex = -1;
            break;
          case 1:
            // Same as case 0 but measured from the stored personal best.
            float userPB = user.personalBest.distance;
            if (opponentAhead != null && opponentAhead.GetBestResult() > userPB) {
              string result = String.Format("{0:0.00}", opponentAhead.GetBestResult() - userPB + 0.01f);
              text2 = "Beat your PB by " + result + " for the " + AddTh(dataManager.athletes.GetPosition(opponentAhead) + 1) + " place";
            } else
              bottomStatIndex = -1;
            break;
          case 2:
            float userResult = user.GetBestResult();
            // Unlike cases 0 and 1 there is no check that the opponent's result is larger, only
            // that an opponent ahead exists.
            if (opponentAhead != null){
              string result = String.Format("{0:0.00}", opponentAhead.GetBestResult() - userResult + 0.01f);
              text2 = "Beat your result by " + result + " for the " + AddTh(dataManager.athletes.GetPosition(opponentAhead) + 1) + " place";
            }else
              bottomStatIndex = -1;
            break;
          case 3:
            float userCurrentPB = user.personalBest.distance;
            if (opponentAhead != null){
              // Walks everyone ranked ahead of the user and stops at the first whose best is below
              // the user's PB; that index plus one is the place the PB would earn.
              for (int i = 0; i < dataManager.athletes.GetPosition(user); i++) {
                if (dataManager.athletes.sortedCompetitors[i].GetBestResult() < userCurrentPB) {
                  if(dataManager.athletes.sortedCompetitors[i] != user) {
                    text2 = "Your PB would be enough for the " + AddTh(i + 1) + " place";
                  }else
                    bottomStatIndex = -1;
                  break;
                }
              }
            }else
              bottomStatIndex = -1;
            break;
          case 4:
            float userCurrentSB = user.GetSeasonsBest().distance;
            // Same search with the season's best; if there is no opponent ahead this case keeps
            // its index and yields no text.
            if (opponentAhead != null){
              for (int i = 0; i < dataManager.athletes.GetPosition(user); i++) {
                if (dataManager.athletes.sortedCompetitors[i].GetBestResult() < userCurrentSB) {
                  if (dataManager.athletes.sortedCompetitors[i] != user && i < dataManager.athletes.GetPosition(user)) {
                    text2 = "Your SB would be enough for the " + AddTh(i + 1) + " place";
                  }else
                    bottomStatIndex = -1;
                  break;
                }
              }
            }
            break;
          case 5:
            // Only shown while the user has one or two results and is in the top eight. Example:
            // 75.20 against the ninth entry's 70.05 gives "5.15".
            if(user.GetResultCount() < 3 && user.GetResultCount() > 0 && dataManager.athletes.GetPosition(user) < 8){
              float dif = user.GetBestResult() - dataManager.athletes.sortedCompetitors[8].GetBestResult();
              string result = String.Format("{0:0.00}", dif);
              text2 = "Your margin to the 9th place is " + result;
              
            }
            break;
        }

        // draw what we have so far
        if (text2.Length > 0) {
          float textX = SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(text2).X / 2;
          spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 545, SCREEN_WIDTH, 50), Color.Black);
          spriteBatch.DrawString(spriteManager.scoreFontSmall, text2, new Vector2(textX, 560), Color.White); 
        }
      }
    }

    /// <summary>
    /// Fills the top panel with one career statistic picked by topStatIndex, the user's rank among
    /// humans on this device, and the online rank when one is known.
    /// </summary>
    public virtual void DisplayPersonalStatistics(ElviviaSpriteBatch spriteBatch)
    {
      SpriteManager spriteManager = SpriteManager.GetInstance();
      int SCREEN_WIDTH = SpriteManager.GFX_WIDTH;

      DataManager dataManager = DataManager.GetInstance();

      Athlete user = dataManager.athletes.GetCurrentCompetitor();

      int numHumans = 0;

      // The local total counts every human athlete, the user included.
      foreach (Athlete currAthlete in dataManager.athletes.athletes)
        if (currAthlete.type == TYPE.HUMAN)
          numHumans++;

      string topStat = "";
      string localStat = "";
      string worldWideStat = "";

      // Place is 1 plus the number of other humans with a strictly higher value, so ties share a
      // place. Example: user PB 70 against humans at 72, 70 and 65 gives place 2, shown as "this
      // phone: 2 / 4".
      int place = 1;

        switch (topStatIndex)
        {
          case 0:
            String pBest = String.Format("{0:0.00}", user.personalBest.distance);
            topStat = "PERSONAL BEST: " + pBest;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN &&
                  currAthlete != user &&
                  currAthlete.personalBest.distance > user.personalBest.distance)
              {
                place++;
              }

            // A web position of -1 or lower means no online ranking is known, and the world-wide
            // line is left out.
            if (user.pbPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.pbPosWeb + " / " + user.pbCountWeb;

            break;

          case 1:
            float sBest = user.GetSeasonsBest().distance;
            string text = "---";

            // A season's best of zero or below is shown as dashes, but it is still used in the
            // place count.
            if (sBest > 0.0f)
              text = String.Format("{0:0.00}", sBest);

            topStat = "SEASON'S BEST: " + text;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN && currAthlete != user && currAthlete.GetSeasonsBest().distance > sBest)
                place++;

            if (user.sbPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.sbPosWeb + " / " + user.sbCountWeb;

            break;

          case 2:
            topStat = "COMPETITIONS: " + user.competitions;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN && currAthlete != user && currAthlete.competitions > user.competitions)
                place++;

            if (user.competitionsPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.competitionsPosWeb + " / " + user.competitionsCountWeb;

            break;

          case 3:
            topStat = "FIRST PLACES: " + user.firstPlaces;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN &&
                  currAthlete != user &&
                  currAthlete.firstPlaces > user.firstPlaces)
              {
                place++;
              }

            if (user.firstPlacesPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.firstPlacesPosWeb + " / " + user.firstPlacesCountWeb;

            break;

          case 4:
            topStat = "SECOND PLACES: " + user.secondPlaces;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN &&
                  currAthlete != user &&
                  currAthlete.secondPlaces > user.secondPlaces)
              {
                place++;
              }

            if (user.secondPlacesPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.secondPlacesPosWeb + " / " + user.secondPlacesCountWeb;

            break;

          case 5:
            topStat = "THIRD PLACES: " + user.thirdPlaces;

            foreach (Athlete currAthlete in dataManager.athletes.athletes)
              if (currAthlete.type == TYPE.HUMAN &&
                  currAthlete != user &&
                  currAthlete.thirdPlaces > user.thirdPlaces)
              {
                place++;
              }

            if (user.thirdPlacesPosWeb > -1)
              worldWideStat = WORLD_WIDE + user.thirdPlacesPosWeb + " / " + user.thirdPlacesCountWeb;

            break;
        }

        localStat = THIS_PHONE + place + " / " + numHumans;
        // A sample string with tall and descending letters gives a line height that fits any row
        // of text.
        float height = spriteManager.scoreFontSmall.MeasureString("XyjM|").Y;

        // The half-transparent box grows by one line when the world-wide line is present; a solid
        // black bar then covers the heading line.
        if( worldWideStat.Length > 0 ) {
          spriteBatch.Draw(spriteManager.pixel, new Rectangle( 0, 10, SCREEN_WIDTH, (int)(30 + 2*height) ), Color.Black*0.5f);
        }else {
          spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 10, SCREEN_WIDTH, (int)(30 + 1*height)), Color.Black * 0.5f);
        }

        spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 10, SCREEN_WIDTH, (int)(height)), Color.Black);

        float xOffsetT = SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(topStat).X / 2.0f;
        float xOffsetL = (SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(localStat).X / 2.0f);
        float xOffsetW = (SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(worldWideStat).X / 2.0f);

        // The local and world-wide lines share the further-left of their two centred x positions,
        // so they start at the same edge. With no world-wide text, its empty width puts it at the
        // centre and the local line keeps its own position.
        if (xOffsetW < xOffsetL)
          xOffsetL = xOffsetW;

        spriteBatch.DrawString(spriteManager.scoreFontSmall, topStat, new Vector2(xOffsetT, 10), Color.White);
        spriteBatch.DrawString(spriteManager.scoreFontSmall, localStat, new Vector2(xOffsetL,40), Color.White);

        if( worldWideStat.Length > 0 ) {
          spriteBatch.DrawString(spriteManager.scoreFontSmall, worldWideStat, new Vector2(xOffsetL, 40 + height), Color.White);
        }
    }

    /// <summary>
    /// Shows the record kept on this device with its date, and the online record when one with a
    /// non-negative distance is known; the box is two or four lines high to match.
    /// </summary>
    public void DisplayWorldRecord(ElviviaSpriteBatch spriteBatch)
    {
      SpriteManager spriteManager = SpriteManager.GetInstance();
      DataManager dataManager = DataManager.GetInstance();
      int SCREEN_WIDTH = SpriteManager.GFX_WIDTH;

      string athleteName = spriteManager.TrimString(dataManager.worldRecord.name, spriteManager.scoreFontSmall, 230);
      string distance = String.Format("{0:0.00}", dataManager.worldRecord.distance);
      string localWR = THIS_PHONE + athleteName + " " + distance;
      // The date is converted to local time and written in the short date format of the current
      // culture.
      string localWRTime = "(" + dataManager.worldRecord.time.ToLocalTime().ToShortDateString() + ")";
      float xOffset = (SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(localWR).X / 2.0f);
      float height =  spriteManager.scoreFontSmall.MeasureString("XyjM|").Y;

      if( dataManager.wwwWorldRecord != null && dataManager.wwwWorldRecord.distance >= 0.0f ) {
        spriteBatch.Draw(spriteManager.pixel, new Rectangle( 0, 10, SCREEN_WIDTH, (int)(30 + 4*height) ), Color.Black*0.5f);
      }else {
        spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 10, SCREEN_WIDTH, (int)(30 + 2 * height)), Color.Black * 0.5f);
      }

      spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 10, SCREEN_WIDTH, (int)(height)), Color.Black);

      spriteBatch.DrawString(spriteManager.scoreFontSmall, WORLD_RECORD, new Vector2((SCREEN_WIDTH / 2 - spriteManager.scoreFontSmall.MeasureString(WORLD_RECORD).X / 2.0f), 10), Color.White);
      spriteBatch.DrawString(spriteManager.scoreFontSmall, localWR, new Vector2(xOffset, 40), Color.White);
      // The date line is indented by the width of "this phone: " so it lines up under the name.
      spriteBatch.DrawString(spriteManager.scoreFontSmall, localWRTime, new Vector2(xOffset + spriteManager.scoreFontSmall.MeasureString(THIS_PHONE).X, 40 + height), Color.White);

      if( dataManager.wwwWorldRecord != null && dataManager.wwwWorldRecord.distance >= 0.0f ) {
        string worldWideWR = String.Format("{0:0.00}", dataManager.wwwWorldRecord.distance);
        string wwwWR = WORLD_WIDE + worldWideWR;
        string wwwWRTime = "(" + dataManager.wwwWorldRecord.time.ToLocalTime().ToShortDateString() + ")";

        spriteBatch.DrawString(spriteManager.scoreFontSmall, wwwWR, new Vector2(xOffset, 40 + 2*height), Color.White);
        // Indented by the width of "world-wide: " to line up under the distance.
        spriteBatch.DrawString(spriteManager.scoreFontSmall, wwwWRTime, new Vector2(xOffset + spriteManager.scoreFontSmall.MeasureString(WORLD_WIDE).X, 40 + 3*height), Color.White);
      }
    }

		/// <summary>
		/// Paints back to front: sky, crowd, track, shadows and thrower with the current zoom and
		/// centre, then the screen overlays, so later calls cover earlier ones.
		/// </summary>
		public override void Draw(GameTime originalGameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
		{
			float						zoom           = GetZoom();
			DataManager		  dataManager    = DataManager.GetInstance();
			SpriteManager   spriteManager  = SpriteManager.GetInstance();

			spriteManager.DrawSky(spriteBatch, game.GraphicsDevice, 0, 0, 0);

			game.DrawCrowd(zoom, GetCenter());

			dataManager.track.Draw( spriteBatch, zoom, GetCenter() );

			spriteManager.DrawShadows(spriteBatch, zoom, GetCenter(), new Vector2(0, 0));
			
			dataManager.thrower.Draw( spriteBatch, zoom, GetCenter() );

			// if it is the first time we throw, put out the world record
			if (dataManager.worldRecord.team != TEAM.NONE &&
				dataManager.athletes.GetCurrentCompetitor().results.Count == 0 &&
				dataManager.athletes.GetCurrentCompetitor().resultCache.Count == 0) {
				DisplayWorldRecord(spriteBatch);
			}

			// With results the personal statistics take the top panel instead; a result count of
			// zero cannot meet both conditions, so the two panels do not overlap.
			if( dataManager.athletes.GetCurrentCompetitor().results.Count > 0) {
				DisplayPersonalStatistics(spriteBatch);
			}

			// display the scoreboard, first thing we do
			if (DisplayScoreboard() == true) {
				DrawScoreboard(spriteBatch);
			}
			else {
				// stats for competitor who just threw are in here
				DrawStatTexts(spriteBatch);
			}

			// Instructions and the pause overlay come last so they sit above everything else.
			DrawInstructions( spriteBatch );
			DrawPaused( spriteBatch, touches );
		}

		/// <summary>
		/// Prompts only after a delay: "TAP TO CONTINUE" at Y 770 two seconds after the state's
		/// start time, and "TAP TO START" at Y 170 four seconds after the scoreboard was hidden.
		/// </summary>
		public virtual void DrawInstructions(ElviviaSpriteBatch spriteBatch)
		{
			SpriteManager spriteManager = SpriteManager.GetInstance();
			DataManager dataManager = DataManager.GetInstance();

			float leftOffset = spriteManager.GetLeftOffset();			
						
			if (DisplayScoreboard() == true) {
				// timeMgr comes from the base state; stateStartTime is read from the shared
				// DataManager.
				TimeSpan now = timeMgr.GetTime().TotalGameTime;
				if (now.TotalSeconds - dataManager.stateStartTime.TotalSeconds > 2.0f) {
					String continueText = "- TAP TO CONTINUE -";
					spriteBatch.DrawString(spriteManager.scoreFontSmall, continueText, new Vector2(leftOffset + 240 - spriteManager.scoreFontSmall.MeasureString(continueText).X/2.0f, 770), Color.White);
				}
			}

			if (DisplayScoreboard() == false) {
				// Depends on scoreboardHideTime, which Update sets in the same tap that clears the
				// scoreboard flag.
				if (timeMgr.GetTime().TotalGameTime.TotalSeconds - scoreboardHideTime.TotalSeconds > 4.0f) {
					string continueText = "- TAP TO START -";
					spriteBatch.DrawString(spriteManager.scoreFontSmall, continueText, new Vector2(leftOffset + 240 - spriteManager.scoreFontSmall.MeasureString(continueText).X / 2.0f, 170), Color.White);
				}
			}
		}
	}
}
