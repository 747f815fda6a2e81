/*
 * Runs the javelin attempt as one game state: the run-up, a slow-motion final approach, a
 * two-finger throw gesture, the javelin's flight with a zooming camera, and then recording the
 * result. PreDraw advances a posture state machine kept in DataManager
 * (previousPosture/nextPosture with their times), moves the thrower so the planted foot stays put,
 * and releases the javelin through ThrowJavelin. Update reads touches, turns a two-touch gesture
 * into the throw angle and speed, and returns the results state once the javelin has been down for
 * 2000 ms. Draw renders the scene and sets throwPower each frame, which Update then reads through
 * GetThrowModifier. In trial mode, long throws are hidden behind an overlay with CONTINUE and BUY
 * NOW buttons instead of being recorded.
 */
using System;
using SovietChallengeJavelin1980.Vector;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Controls;

namespace SovietChallengeJavelin1980.States
{
    public class StepsState : BaseGameState
    {
        /// <summary>
        /// Drawn and hit-tested only while trialButtons is true; choosing it records a result of -1
        /// and moves to the results state.
        /// </summary>
        private MenuButton continueButton;
        /// <summary>
        /// Hit-tested only in the trial branch of Update; releasing on it calls GoToMarketplace and
        /// the state stays where it is.
        /// </summary>
        private MenuButton buyNowButton;
        /// <summary>
        /// Draw checks this to show the two buttons; InitOnRestore and each Update reset it to
        /// false, and it is set true only while a landed trial throw is past the distance limit.
        /// </summary>
        private bool trialButtons = true;

        public override State GetStateEnum()
        {
            return State.STEPS_STATE;
        }

        /// <summary>
        /// Restarts the crowd loop at its standard volume and, if the thrower has already released
        /// the javelin (hideJavelin, set through HideJavelin in ThrowJavelin), the applause as
        /// well.
        /// </summary>
        public override void ResumeSounds()
        {
            DataManager dataManager = DataManager.GetInstance();
            SoundManager soundManager = SoundManager.GetInstance();

            // The slow-motion phase lowers the audience pitch, so only the volume is restored
            // here; the pitch is left as it is.
            if (soundManager.audience != null)
            {
                soundManager.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
            }
            soundManager.Play(soundManager.audience);

            if (dataManager.thrower.hideJavelin)
            {
                soundManager.Play(soundManager.applause);
            }
        }

        /// <summary>
        /// Clears every per-attempt flag that Update and PreDraw test (landing, flight, slowdown
        /// window, camera offsets) so a new attempt starts in the running phase, then loads the
        /// track markers through InitOnRestore.
        /// </summary>
        public override void Init()
        {
            base.Init();

            DataManager dataManager = DataManager.GetInstance();

            dataManager.javelinLanded = false;

            dataManager.javelinFlying = false;

            dataManager.javelinViewOffset = new Vector2(0, 0);

            dataManager.adjustY = 0;

            dataManager.previousX = 0;

            dataManager.slowDownStartTime = 0;

            dataManager.slowDownEndTime = 0;

            // Resets the camera to the run-up zoom; PreDraw shrinks it to 0.25 during flight and
            // also uses it to place the feet at 800 * zoom.
            zoom = 0.5f;

            center = new Vector2(0, 0);

            dataManager.slowdownAccelerate = 0;

            dataManager.slowdownActive = false;

            InitOnRestore();
        }

        /// <summary>
        /// Also runs on its own when the state is restored, so it only refreshes what the track
        /// shows (personal best and the result of the opponent ahead) and hides the trial buttons.
        /// </summary>
        public override void InitOnRestore()
        {
            AthleteList athleteList = DataManager.GetInstance().athletes;
            Athlete player = athleteList.GetCurrentCompetitor();

            DataManager dataManager = DataManager.GetInstance();
            dataManager.track.SetPersonalBest(player.GetBestResult());
            dataManager.track.SetNextOpponent(athleteList.GetOpponentAheadResult(player));

            trialButtons = false;
        }

        /// <summary>
        /// Builds the two trial buttons once; their positions come from the screen height, so
        /// CONTINUE sits 150 pixels above BUY NOW near the bottom edge.
        /// </summary>
        public StepsState(Game1 game, ContentManager content) : base(game, content)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            // Empties the control list filled by the base constructor, so the two buttons added
            // below are the only controls the trial loop in Update walks.
            controls.Clear();

            continueButton = new MenuButton(game.GraphicsDevice, "CONTINUE");
            continueButton.position = new Vector2(spriteManager.GetLeftOffset(), SpriteManager.GFX_HEIGHT - 300 - 50);
            controls.Add(continueButton);

            buyNowButton = new MenuButton(game.GraphicsDevice, "BUY NOW");
            buyNowButton.position = new Vector2(spriteManager.GetLeftOffset(), SpriteManager.GFX_HEIGHT - 150 - 50);
            controls.Add(buyNowButton);
        }

        /// <summary>
        /// Camera scale passed to every Draw call; 0.5 while running, eased down to 0.25 over the
        /// first 2000 ms of flight.
        /// </summary>
        private float zoom = 0.5f;

        /// <summary>
        /// World point the camera looks at; set by GetCenter before the throw and blended toward
        /// the javelin after it.
        /// </summary>
        private Vector2 center;

		/// <summary>
		/// Mixes throw power (two thirds of the weight) and run-up speed (one third) into one
		/// factor that scales the launch speed and shortens the throw animation. runningSpeed is
		/// the posture duration, so a smaller value means a faster run and a bigger factor.
		/// </summary>
		public float GetThrowModifier()
		{
			DataManager dataManager = DataManager.GetInstance();

			// With throwPower 1 this term is 2/3 * 2 / 2 = 0.667; with throwPower 0 it is 0.333.
			float powerModifier = 2f / 3f * (1 + dataManager.throwPower) / 2;
			// runningSpeed 150 gives (150 - 350) / -200 = 1, so the term is 1/3 * 2 / 2 = 0.333;
			// runningSpeed 350 gives 0, so it is 0.167. Full power at 150 therefore yields 1.0,
			// and zero power at 350 yields 0.5.
			float speedModifier = 1f / 3f * (1 + ((dataManager.runningSpeed - 350) / -200)) / 2;

			return powerModifier + speedModifier;
		}

		/// <summary>
		/// Runs each frame. It returns a new state to switch to, or null to stay. The order
		/// matters: pause/base buttons, then blocking of held touches, then the trial gate, the
		/// throw gesture, the landing sound and finally the result.
		/// </summary>
		public override BaseState Update(GameTime originalGameTime, TouchCollection touches)
        {
            SoundManager soundManager = SoundManager.GetInstance();

            BaseState newState;
            // Base-class buttons such as pause take priority; any state they return is followed at
            // once.
            if ((newState = CheckButtons(touches)) != null)
            {
                return newState;
            }

            StateManager stateManager = StateManager.GetInstance();
            DataManager dataManager = DataManager.GetInstance();

            // A touch that is already down before the throw prompt and posture are ready is marked
            // as blocking, so a finger held through the run-up can't fire the throw when the
            // prompt appears.
            if (!dataManager.tapNowVisible && dataManager.previousPosture != dataManager.thrower.aboutToThrow && touches.Count > 0)
            {
                dataManager.blockingThrow = true;
            }

            // The block lifts only when every finger is off the screen.
            if (touches.Count == 0)
            {
                dataManager.blockingThrow = false;
            }

            // throwEndPos is filled by SetThrowEndPosition inside PlayApplause when the javelin is
            // released, so it already holds the landing X during flight.
            float distance = dataManager.javelin.throwEndPos.X;
            trialButtons = false;

            if (dataManager.javelinFlying)
            {
                // Trial gate: once the javelin has landed, a trial throw whose end X gives (X -
                // 5500) / 160 above 85 is not recorded. For example, X = 19200 gives 85.6 and is
                // gated, while 19100 gives exactly 85 and is not.
                if ((dataManager.javelin.GetFlightOvertime((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds) > 0) && (TrialManager.GetInstance().IsTrial()) && ((distance - 5500) / 160 > 85))
                {
                    trialButtons = true;
                    // While paused the buttons show but take no input.
                    if (timeMgr.GetPauseState() != PauseStates.Running)
                    {
                        return null;
                    }

                    // Pressed state is rebuilt from scratch each frame, so a button is drawn down
                    // only while a touch is over it.
                    foreach (Control control in controls)
                    {
                        control.down = false;
                    }

                    foreach (TouchLocation tl in touches)
                    {
                        foreach (Control control in controls)
                        {
                            if (control.IsInside(tl.Position))
                            {
                                control.down = true;
                                if (tl.State == TouchLocationState.Released)
                                {
                                    // The marketplace call does not return a state, so the loop
                                    // continues and the game stays here.
                                    if (control == buyNowButton)
                                    {
                                        dataManager.GoToMarketplace();
                                    }
                                    if (control == continueButton)
                                    {
                                        AthleteList athleteList = DataManager.GetInstance().athletes;
                                        // Continue stores -1 as the attempt's result instead of
                                        // the real distance.
                                        athleteList.GetCurrentCompetitor().AddResult(-1);
                                        athleteList.SortCompetitors();

                                        return stateManager.resultsState;
                                    }
                                }
                            }
                        }
                    }

                    // Returning here also skips the landing sound and the normal result recording
                    // below, so a gated throw leaves this state only through CONTINUE or another
                    // state.
                    return null;
                }
            }

            // The throw gesture is accepted only while running, with no blocking touch, with the
            // prompt shown and the thrower held in the aboutToThrow pose, and with exactly two
            // touches.
            if (timeMgr.GetPauseState() == PauseStates.Running)
            {
                if (!dataManager.blockingThrow)
                {
                    if (dataManager.tapNowVisible && dataManager.previousPosture == dataManager.thrower.aboutToThrow)
                    {
                        if ((touches.Count == 2))
                        {
                            if (soundManager.audience != null)
                            {
                                // Undoes the pitch drop applied during slow motion in PreDraw.
                                soundManager.audience.instance.Pitch = 0;
                            }

                            // Random.Next(0) returns 0, so with an empty yell list the Count > 0
                            // guard is what prevents indexing.
                            int randomSound = dataManager.random.Next(soundManager.throwYell.Count);
                            if ((soundManager.throwYell.Count > 0) && (randomSound < soundManager.throwYell.Count))
                            {
                                soundManager.Play(soundManager.throwYell[randomSound]);
                            }

                            soundManager.Play(soundManager.javelinLaunch);

                            dataManager.slowdownActive = false;

                            // The two touches are put in order by X so that topTouch is always the
                            // left one. This keeps the X difference in the angle below
                            // non-negative.
                            Vector2 topTouch = touches[0].Position;
                            Vector2 bottomTouch = touches[1].Position;

                            if (bottomTouch.X < topTouch.X)
                            {
                                topTouch = touches[1].Position;
                                bottomTouch = touches[0].Position;
                            }

                            // The release pose plays over runningSpeed / GetThrowModifier() ms, so
                            // a stronger throw swings faster. For example, 300 / 1.0 gives 300 ms
                            // and 300 / 0.5 gives 600 ms. The javelin itself leaves the hand in
                            // PreDraw when this pose completes.
                            dataManager.previousPosture = dataManager.thrower.aboutToThrow;
                            dataManager.nextPosture = dataManager.thrower.step3_throw;
                            dataManager.nextPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds + dataManager.runningSpeed / GetThrowModifier();
                            dataManager.previousPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds;
                            dataManager.tapNowVisible = false;

                            // Angle of the line from the left touch to the right touch, in
                            // degrees, shifted by 90. Touches at (100, 400) and (200, 300) give
                            // atan2(-100, 100) = -45°, so the angle is 45.
                            double angle = Math.Atan2((bottomTouch.Y - topTouch.Y), (bottomTouch.X - topTouch.X)) * 180 / Math.PI + 90;
                            // Clamped to 10..100. A vertical pair (dx 0, dy > 0) gives 180 and
                            // ends at 100.
                            if (angle < 10)
                            {
                                angle = 10;
                            }
                            if (angle > 100)
                            {
                                angle = 100;
                            }

                            // The launch vector uses angle - 90. For 45 that is -45°, giving X =
                            // 0.707 and Y = -0.707 times MAX_THROW_SPEED_PPS times the modifier,
                            // so both the direction and the magnitude depend on the gesture and on
                            // power.
                            dataManager.javelin.throwSpeed.X = (float) Math.Cos((angle - 90) / 180 * Math.PI) * Constants.MAX_THROW_SPEED_PPS * GetThrowModifier();
                            dataManager.javelin.throwSpeed.Y = (float) Math.Sin((angle - 90) / 180 * Math.PI) * Constants.MAX_THROW_SPEED_PPS * GetThrowModifier();

                            dataManager.javelin.world.Angle = (((float) angle - 90));
                            dataManager.javelin.throwAngle = (((float) angle - 90));
                            // Tilts the fourth part of the release pose by 30 + angle, so the arm
                            // follows the chosen angle.
                            dataManager.thrower.step3_throw[3].angle = (float)(30 + angle);

                            dataManager.javelin.throwTime = (float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds;

                            // Left-shoe X saved as the reference for the foot-planting correction
                            // in PreDraw.
                            dataManager.previousX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
                        }
                    }
                }
            }

            if (dataManager.javelinFlying)
            {
                // A positive overtime means the flight time has run out, i.e. the javelin is down;
                // javelinLanded makes the landing sound play once.
                if (dataManager.javelin.GetFlightOvertime((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds) > 0)
                {
                    if (!dataManager.javelinLanded)
                    {
                        soundManager.Play(soundManager.javelinLanding);
                        dataManager.javelinLanded = true;
                    }
                }
            }

            if (dataManager.javelinFlying)
            {
                // The result is recorded 2000 ms after landing. When the trial gate applies, the
                // branch above has already returned, so this code runs only for ungated throws.
                if (dataManager.javelin.GetFlightOvertime((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds) > 2000)
                {
                    if (!trialButtons)
                    {
                        AthleteList athleteList = DataManager.GetInstance().athletes;
                        // The distance in metres is the ground mark's X past LINE_00_POS divided
                        // by PIXELS_PER_M, rounded to two decimals.
                        athleteList.GetCurrentCompetitor().AddResult((float) Math.Round((dataManager.javelin.javelinGround.GetTransformedOffset().X - Constants.LINE_00_POS) / Constants.PIXELS_PER_M, 2));
                        athleteList.SortCompetitors();

                        return stateManager.resultsState;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Starts the slow-motion approach that follows the jump. Speed falls in a straight line
        /// from 1 to 0, and GetSlowdownAnimationtime integrates it into 1.7 units of animation
        /// time.
        /// </summary>
        public void InitSlowdown(GameTime gameTime)
        {
            DataManager dataManager = DataManager.GetInstance();

            float finalSpeed = 0;
            float initialSpeed = 1;
            float duration = 1.7f;

            float avgSpeed = (initialSpeed + finalSpeed) / 2;
            // durationMs is in milliseconds. Going from speed 1 to 0 in a straight line halves the
            // average speed, so covering 1.7 units of animation takes 1000 * 1.7 / 0.5 = 3400 ms.
            float durationMs = 1000 * duration / avgSpeed;

            // Speed change per ms: (0 - 1) / 3400 ≈ -0.000294.
            float acceleration = (finalSpeed - initialSpeed) / durationMs;

            dataManager.slowdownAccelerate = acceleration;
            dataManager.slowdownActive = true;
            // Thrower X at the start, used by PreDraw to slide the body toward its fixed end point
            // during the first unit of slow motion.
            dataManager.slowdownThrowerX = dataManager.thrower.world.offset.X;
            dataManager.slowDownStartTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
            dataManager.slowDownEndTime = dataManager.slowDownStartTime + durationMs;
        }

        /// <summary>
        /// Converts the wall clock into slowed animation time, as the distance covered under the
        /// falling speed: average speed times elapsed seconds, capped at the window end. At 1700 ms
        /// the speed is 0.5 and the result is 0.75 * 1.7 = 1.275; at 3400 ms or later it is 1.7.
        /// </summary>
        public float GetSlowdownAnimationtime(GameTime gameTime)
        {
            DataManager dataManager = DataManager.GetInstance();

            float time = (float)gameTime.TotalGameTime.TotalMilliseconds;
            // Clamping to the window end keeps the result at 1.7; past that point the speed
            // formula would go negative.
            if (time > dataManager.slowDownEndTime)
            {
                time = dataManager.slowDownEndTime;
            }

            float initialSpeed = 1;
            float acceleration = dataManager.slowdownAccelerate;
            float timePast = time - dataManager.slowDownStartTime;
            float animationTime = ((initialSpeed + (initialSpeed + acceleration * timePast)) / 2) * timePast / 1000;

            return animationTime;
        }

        /// <summary>
        /// Computes a score that grows with the round, the predicted distance and a close race. It
        /// then starts the applause silent and hands the score to AddFade as the level to fade
        /// toward over maxFlightTime * 500.
        /// </summary>
        protected void PlayApplause(GameTime gameTime)
        {
            SoundManager soundManager = SoundManager.GetInstance();

            AthleteList athleteList = DataManager.GetInstance().athletes;
            DataManager dataManager = DataManager.GetInstance();

            float probability = 0.2f;

            // Adds 0.1 * round / 5, so round 5 adds 0.1.
            probability += (float) (0.1 * athleteList.GetCurrentRound() / 5);

            // The distance is predicted from the release X plus horizontal speed times
            // maxFlightTime, and is computed before SetThrowEndPosition fills throwEndPos (which
            // Update later uses for the trial gate).
            float distance = (dataManager.javelin.throwPos.X + dataManager.javelin.maxFlightTime * dataManager.javelin.throwSpeed.X - Constants.LINE_00_POS) / Constants.PIXELS_PER_M;
            dataManager.javelin.SetThrowEndPosition(gameTime);

            // 50 m adds nothing; 70 m gives 0.5 and adds 0.2; 90 m or more adds the full 0.4.
            float distanceProbability = MathHelper.Clamp((distance - 50) / 40, 0, 1);
            probability += (float) (0.4 * distanceProbability);

            // A positive result for the opponent ahead adds 0.1 only when the prediction is within
            // 2 m of it; with no positive result ahead, 0.1 is always added.
            float opponentAhead = athleteList.GetOpponentAheadResult(athleteList.GetCurrentCompetitor());
            if (opponentAhead > 0)
            {
                float opponentDifference = Math.Abs(opponentAhead - distance);
                if (opponentDifference < 2)
                {
                    probability += 0.1f;
                }
            }
            else
            {
                probability += 0.1f;
            }

            soundManager.AddFade(soundManager.applause, 0, probability, gameTime.TotalGameTime, dataManager.javelin.maxFlightTime * 500);
            soundManager.Play(soundManager.applause);
            // The volume is set after Play, so the sound starts at 0 and is raised only by the
            // fade.
            soundManager.applause.instance.Volume = 0;
        }

        public override void PostDraw(GameTime originalGameTime){

        }

        /// <summary>
        /// Releases the javelin when the release pose finishes: it moves the javelin from the
        /// thrower's hand to the free javelin object, starts its flight clock and sends the thrower
        /// into the follow-through pose.
        /// </summary>
        public void ThrowJavelin(GameTime gameTime)
        {
            DataManager dataManager = DataManager.GetInstance();

            dataManager.thrower.HideJavelin();
            dataManager.javelin.throwPos.X = dataManager.thrower.javelin.GetTransformedOffset().X;
            dataManager.javelin.throwPos.Y = dataManager.thrower.javelin.GetTransformedOffset().Y;

            // Offset from the camera centre to the release point. PreDraw fades it out over 2000
            // ms so the camera glides from its running view onto the javelin instead of jumping.
            dataManager.javelinViewOffset = new Vector2(center.X - dataManager.javelin.throwPos.X, center.Y - dataManager.javelin.throwPos.Y);

            dataManager.javelinFlying = true;

            dataManager.nextPosture = dataManager.thrower.step3_afterThrow1;
            dataManager.previousX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
            // CountFlightTime and throwTime are set before PlayApplause, which predicts the
            // distance from maxFlightTime and throwSpeed.
            dataManager.javelin.CountFlightTime();
            dataManager.javelin.throwTime = (float) gameTime.TotalGameTime.TotalMilliseconds;

            PlayApplause(gameTime);
        }

        /// <summary>
        /// Runs once per frame before drawing. It advances the posture animation (normal or slow
        /// motion), steps the posture state machine when a posture completes, keeps the planted
        /// foot fixed and the body at ground height, moves the flying javelin and sets the camera.
        /// </summary>
        public override void PreDraw(GameTime originalGameTime)
        {
            TimeManager timeMgr = TimeManager.GetInstance();
            SoundManager soundManager = SoundManager.GetInstance();

            DataManager dataManager = DataManager.GetInstance();
            // First frame of an attempt: the run-up is seeded from runningLeftFootBehind to
            // step2_runningRightFootFront over runningSpeed ms.
            if (dataManager.previousPosture == null)
            {
                dataManager.previousPosture = dataManager.thrower.runningLeftFootBehind;
                dataManager.previousPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds;
                dataManager.nextPosture = dataManager.thrower.step2_runningRightFootFront;
                dataManager.nextPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds + dataManager.runningSpeed;
                dataManager.thrower.Animate(dataManager.previousPosture, dataManager.nextPosture, dataManager.previousPostureTime, dataManager.nextPostureTime, timeMgr.GetTime().TotalGameTime.TotalMilliseconds);
                // Transforms once so the left shoe's X is read from the seeded pose and not from
                // stale coordinates.
                dataManager.thrower.TransformWithoutZoom(null);
                dataManager.previousX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
            }

            dataManager.thrower.TransformWithoutZoom(null);
            dataManager.track.TransformWithoutZoom(null);
            dataManager.javelin.TransformWithoutZoom(null);

            // Distance from the javelin's ground mark to the landing point; it is computed again
            // at the end after everything has moved.
            dataManager.javelin.javelin.distance = Vector2.Distance(dataManager.javelin.javelinGround.GetTransformedOffset(), dataManager.javelin.throwEndPos);

            double animationtime = 0;
            // Outside slow motion, Animate blends between the two postures by the wall clock,
            // using their ms timestamps.
            if (!dataManager.slowdownActive)
            {
                animationtime = dataManager.thrower.Animate(dataManager.previousPosture, dataManager.nextPosture, dataManager.previousPostureTime, dataManager.nextPostureTime, timeMgr.GetTime().TotalGameTime.TotalMilliseconds);
            }
            else
            {
                float beginTime = 0;
                float endTime = 0;

                // In slow motion the blend runs on the 0..1.7 animation clock in three phases:
                // 0..1 jump to right foot front, 1..1.3 to right foot middle, 1.3..1.7 to
                // aboutToThrow.
                float currentTime = GetSlowdownAnimationtime(timeMgr.GetTime());
                if (currentTime <= 1)
                {
                    dataManager.previousPosture = dataManager.thrower.step2_jump;
                    dataManager.nextPosture = dataManager.thrower.step3_throwingRightFootFront;
                    beginTime = 0;
                    endTime = 1;
                }
                else if (currentTime <= 1.3f)
                {
                    // The postures are swapped only on the first frame of a phase, detected by
                    // previousPosture still holding the earlier pose; a low-pitched footstep marks
                    // the landing and previousX moves to the right shoe.
                    if (dataManager.previousPosture == dataManager.thrower.step2_jump)
                    {
                        if (soundManager.footStep != null)
                        {
                            soundManager.footStep.instance.Pitch = -1;
                        }
                        soundManager.Play(soundManager.footStep);

                        dataManager.previousX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
                        dataManager.previousPosture = dataManager.thrower.step3_throwingRightFootFront;
                        dataManager.nextPosture = dataManager.thrower.step3_throwingRightFootMiddle;
                    }
                    beginTime = 1;
                    endTime = beginTime + 0.3f;
                }
                else if (currentTime <= 1.7f)
                {
                    if (dataManager.previousPosture == dataManager.thrower.step3_throwingRightFootFront) {
                        dataManager.previousX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
                        dataManager.previousPosture = dataManager.thrower.step3_throwingRightFootMiddle;
                        dataManager.nextPosture = dataManager.thrower.aboutToThrow;
                    }
                    beginTime = 1.3f;
                    endTime = beginTime + 0.4f;
                }
                else
                {
                    // Past 1.7 the last phase's range is kept, and the check below pins the time
                    // to its end.
                    beginTime = 1.3f;
                    endTime = beginTime + 0.4f;
                }

                // Past the end of the phase the time is pinned, the throw prompt is shown and a
                // footstep is played.
                if (currentTime > endTime)
                {
                    currentTime = endTime;

                    dataManager.tapNowVisible = true;
                    if (soundManager.footStep != null)
                    {
                        soundManager.footStep.instance.Pitch = -1;
                    }
                    soundManager.Play(soundManager.footStep);
                }

                animationtime = dataManager.thrower.Animate(dataManager.previousPosture, dataManager.nextPosture, beginTime, endTime, currentTime);

                if (soundManager.audience != null)
                {
                    // The crowd pitch drops as each slow phase progresses, for example to -0.5
                    // halfway through.
                    soundManager.audience.instance.Pitch = (float) (animationtime * -1);
                }
            }

            // A completed posture advances the state machine. Ending slow motion shows the throw
            // prompt; aboutToThrow has no branch below, so the thrower holds that pose until
            // Update accepts the gesture.
            if (animationtime >= 1)
            {
                if (dataManager.slowdownActive)
                {
                    dataManager.tapNowVisible = true;
                }

                dataManager.slowdownActive = false;

                dataManager.previousPosture = dataManager.nextPosture;
                dataManager.previousPostureTime = dataManager.nextPostureTime;
                // The next deadline is chained from the previous deadline rather than from the
                // current time, so frame timing does not add up into drift.
                dataManager.nextPostureTime = dataManager.previousPostureTime + dataManager.runningSpeed;
                animationtime = 0;

                // Run-up order: right front, right middle, right behind, left front, left middle,
                // left behind, jump. A footstep plays and AdjustPreviousX runs on each front-foot
                // landing.
                if (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootFront)
                {
                    soundManager.Play(soundManager.footStep);

                    dataManager.nextPosture = dataManager.thrower.step2_runningRightFootMiddle;
                    dataManager.previousX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
                    dataManager.AdjustPreviousX();
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootMiddle)
                {
                    dataManager.nextPosture = dataManager.thrower.step2_runningRightFootBehind;
                    dataManager.previousX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootBehind)
                {
                    dataManager.nextPosture = dataManager.thrower.step2_runningLeftFootFront;
                    dataManager.previousX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootFront)
                {
                    soundManager.Play(soundManager.footStep);

                    dataManager.nextPosture = dataManager.thrower.step2_runningLeftFootMiddle;
                    dataManager.previousX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
                    dataManager.AdjustPreviousX();
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootMiddle)
                {
                    dataManager.nextPosture = dataManager.thrower.step2_runningLeftFootBehind;
                    dataManager.previousX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
                    // This one transition is timed from now and lasts runningSpeed / 1.5, e.g. 200
                    // ms for runningSpeed 300.
                    dataManager.nextPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds + dataManager.runningSpeed / 1.5;
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootBehind)
                {
                    dataManager.nextPosture = dataManager.thrower.step2_jump;
                }
                else if (dataManager.previousPosture == dataManager.thrower.step2_jump)
                {
                    // Finishing the jump opens the slow-motion window; the branch above then takes
                    // over the posture choice.
                    InitSlowdown(timeMgr.GetTime());

                    dataManager.nextPosture = dataManager.thrower.step3_throwingRightFootFront;
                    dataManager.nextPostureTime = timeMgr.GetTime().TotalGameTime.TotalMilliseconds + dataManager.runningSpeed;
                }
                else if (dataManager.previousPosture == dataManager.thrower.step3_throw)
                {
                    // Finishing the release pose set by Update lets the javelin go.
                    ThrowJavelin(timeMgr.GetTime());
                }
                else if (dataManager.previousPosture == dataManager.thrower.step3_afterThrow1)
                {
                    dataManager.nextPosture = dataManager.thrower.step3_afterThrow2;
                }
            }

            dataManager.thrower.SetPosture(dataManager.thrower.currentPosture);

            // With the left foot planted, the body is shifted back by however far the left shoe
            // moved from previousX, so the foot stays fixed on the track while the body moves past
            // it.
            if ((dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootFront) || (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootMiddle) || (dataManager.previousPosture == dataManager.thrower.step3_throwingLeftFootDown))
            {
                float xdif = dataManager.thrower.shoeLeft.GetTransformedOffset().X - dataManager.previousX;
                dataManager.thrower.world.offset.X -= xdif;
            }

            // The same correction for postures with the right foot planted, against the right
            // shoe.
            if ((dataManager.previousPosture == dataManager.thrower.step3_throwingRightFootFront) || (dataManager.previousPosture == dataManager.thrower.step3_throwingRightFootMiddle) || (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootFront) || (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootMiddle))
            {
                float xdif = dataManager.thrower.shoeRight.GetTransformedOffset().X - dataManager.previousX;
                dataManager.thrower.world.offset.X -= xdif;
            }

            // In postures with no foot planted the thrower glides forward at 3750 / runningSpeed
            // pixels per 33 ms; runningSpeed 250 gives 15 pixels per 33 ms frame.
            if ((dataManager.previousPosture == dataManager.thrower.runningLeftFootBehind) || (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootBehind) || (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootBehind) || (dataManager.previousPosture == dataManager.thrower.step2_jump) || (dataManager.previousPosture == dataManager.thrower.step3_throw) || (dataManager.previousPosture == dataManager.thrower.step3_afterThrow1))
            {
                float modifier = 1;
                // Inside the slowdown window the glide is scaled down in a straight line from 1 to
                // 0; this scaled glide is used only once slowdownActive is off.
                if ((timeMgr.GetTime().TotalGameTime.TotalMilliseconds >= dataManager.slowDownStartTime) && (timeMgr.GetTime().TotalGameTime.TotalMilliseconds <= dataManager.slowDownEndTime))
                {
                    modifier = (float) (dataManager.slowDownEndTime - timeMgr.GetTime().TotalGameTime.TotalMilliseconds) / (dataManager.slowDownEndTime - dataManager.slowDownStartTime);
                }
                else if (dataManager.slowdownActive)
                {
                    modifier = 0;
                }

                if (dataManager.slowdownActive)
                {
                    float currentTime = GetSlowdownAnimationtime(timeMgr.GetTime());
                    if (currentTime <= 1)
                    {
                        // In the first slow phase the body moves from the saved X toward 4900 in
                        // proportion to the animation time: a start of 4600 and time 0.5 give
                        // 4750.
                        float distance = 4900 - dataManager.slowdownThrowerX;
                        dataManager.thrower.world.offset.X = dataManager.slowdownThrowerX + distance * currentTime;
                    }
                }
                else
                {
                    dataManager.thrower.world.offset.X += modifier * (3750f / dataManager.runningSpeed) * (float) timeMgr.GetTime().ElapsedGameTime.TotalMilliseconds / 33;
                }
            }

            if (dataManager.javelinFlying)
            {
                // The javelin follows its flight functions for the current time; its angle is
                // offset by -90 to match the sprite, then it is transformed again.
                dataManager.javelin.world.offset.X = dataManager.javelin.GetCurrentDistance((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds, 0);
                dataManager.javelin.world.offset.Y = dataManager.javelin.GetCurrentAltitude((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds, 0);

                dataManager.javelin.world.Angle = dataManager.javelin.GetCurrentAngle((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds) - 90;
                dataManager.javelin.TransformWithoutZoom(null);
            }

            if ((dataManager.previousPosture == dataManager.thrower.runningLeftFootBehind) || (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootFront) || (dataManager.previousPosture == dataManager.thrower.step2_runningRightFootMiddle))
            {
                // With a foot planted, adjustY lifts the body so that shoe sits at y = 800 * zoom
                // (400 at zoom 0.5). The value is stored so the airborne arcs below can start from
                // it.
                dataManager.adjustY = (800 * zoom) - dataManager.thrower.shoeRight.GetTransformedOffset().Y;
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY);
            }
            else if ((dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootFront) || (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootMiddle))
            {
                dataManager.adjustY = (800 * zoom) - dataManager.thrower.shoeLeft.GetTransformedOffset().Y;
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY);
            }
            else if ((dataManager.previousPosture == dataManager.thrower.step3_throwingRightFootMiddle) || (dataManager.previousPosture == dataManager.thrower.step3_throwingRightFootFront))
            {
                // In the throwing steps the shoe with the larger Y is used as the ground contact.
                if (dataManager.thrower.shoeRight.GetTransformedOffset().Y > dataManager.thrower.shoeLeft.GetTransformedOffset().Y)
                {
                    dataManager.adjustY = (800 * zoom) - dataManager.thrower.shoeRight.GetTransformedOffset().Y;
                }
                else
                {
                    dataManager.adjustY = (800 * zoom) - dataManager.thrower.shoeLeft.GetTransformedOffset().Y;
                }
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY);
            }
            else if ((dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootBehind) || (dataManager.previousPosture == dataManager.thrower.step3_throw))
            {
                // Airborne arc: the offset goes from 0 at t = 0 down to -12.5 - 60 = -72.5 at t =
                // 1, lifting the body.
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY - (float)(25 * animationtime / 2) - (float)(Math.Sin(Math.PI / 2 * animationtime) * 60));
            }
            else if ((dataManager.previousPosture == dataManager.thrower.step2_jump) || (dataManager.previousPosture == dataManager.thrower.step3_afterThrow1))
            {
                // Continues the arc with t + 1: -72.5 at t = 0 and -25 - 0 = -25 at t = 1, so the
                // jump carries on from where the previous pose stopped.
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY - (float)(25 * (animationtime + 1) / 2) - (float)(Math.Sin(Math.PI / 2 * (1 + animationtime)) * 60));
            }
            else if ((dataManager.previousPosture == dataManager.thrower.step2_runningRightFootBehind) || (dataManager.previousPosture == dataManager.thrower.step2_runningLeftFootBehind))
            {
                // Small hop: +0 at t = 0, 1.84 - 20 = -18.2 at t = 0.5 and +3.69 at t = 1.
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY + (float)(3.68777 * animationtime) - (float)(Math.Sin(Math.PI * animationtime) * 20));
            }
            else
            {
                dataManager.thrower.abdomen.AdjustTransformedY(dataManager.adjustY);
            }

            if (dataManager.javelinFlying)
            {
                // Seconds-scaled progress of the flight camera, 0 at release and capped at 1 after
                // 2000 ms.
                float beginZoom = (float)(timeMgr.GetTime().TotalGameTime.TotalMilliseconds - dataManager.javelin.throwTime) / 2000;
                if (beginZoom > 1)
                {
                    beginZoom = 1;
                }

                // Zoom eases from 0.5 to 0.25. At 1000 ms the progress is 0.5, so the zoom is
                // 0.375 and the centre is the javelin plus half the release offset.
                zoom = 0.5f - (float) (beginZoom * 0.25);
                center = new Vector2(dataManager.javelin.javelin.GetTransformedOffset().X + dataManager.javelinViewOffset.X * (1 - beginZoom), dataManager.javelin.javelin.GetTransformedOffset().Y + dataManager.javelinViewOffset.Y * (1 - beginZoom));
            }
            else
            {
                center = GetCenter();
            }
            // Computed again after the javelin moved this frame, so the value drawn matches its
            // new position.
            dataManager.javelin.javelin.distance = Vector2.Distance(dataManager.javelin.javelinGround.GetTransformedOffset(), dataManager.javelin.throwEndPos);
        }

        /// <summary>
        /// Draws the HUD across the top: the power bar while the prompt is shown, a filling bar and
        /// a blinking label during slow motion, and the throw label once the thrower is in the
        /// aboutToThrow pose.
        /// </summary>
        protected void DrawThrowMeter(ElviviaSpriteBatch spriteBatch, GameTime gameTime)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            DataManager dataManager = DataManager.GetInstance();

            int xOffset = spriteManager.GetLeftOffset();

            if (dataManager.tapNowVisible)
            {
                // A 460-pixel translucent track with a fill of 460 * throwPower on top; power 0.75
                // fills 345 pixels.
                spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle(xOffset + 10, 60, 460, 45), new Color(0, 0, 0, 85));
                spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle(xOffset + 10, 60, (int)(460 * dataManager.throwPower), 45), ACTIVE_METER);
            }

            if (dataManager.slowdownActive)
            {
                if (gameTime.TotalGameTime.TotalMilliseconds < dataManager.slowDownEndTime)
                {
                    // modifier goes from 1 to 0 across the window, so the dark bar grows from 0 to
                    // 460 pixels, e.g. 230 at the halfway point.
                    float modifier = (float)(dataManager.slowDownEndTime - gameTime.TotalGameTime.TotalMilliseconds) / (dataManager.slowDownEndTime - dataManager.slowDownStartTime);

                    spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle(xOffset + 10, 60, (int)(460 - 460 * modifier), 45), new Color(0, 0, 0, 85));
                }
            }

            if (dataManager.slowdownActive)
            {
                // The remaining time modulo 1000 is under 500 for half of each second, which makes
                // the label blink.
                if ((dataManager.slowDownEndTime - gameTime.TotalGameTime.TotalMilliseconds) % 1000 < 500)
                {
                    spriteBatch.Draw(spriteManager.slowmotion, new Vector2(xOffset + 240 - spriteManager.GetSize(spriteManager.slowmotion).X / 2, 69), Color.White);
                }
            }

            if (dataManager.previousPosture == dataManager.thrower.aboutToThrow)
            {
                spriteBatch.Draw(spriteManager.throwString, new Vector2(xOffset + 240 - spriteManager.GetSize(spriteManager.throwString).X / 2, 69), Color.White);
            }
        }

        /// <summary>
        /// Draws back to front: sky, crowd, track, shadows, thrower, javelin, prompts, HUD, the
        /// trial overlay and buttons, and the pause layer last. It also sets throwPower, which the
        /// next Update reads.
        /// </summary>
        public override void Draw(GameTime originalGameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();

            DataManager dataManager = DataManager.GetInstance();

            Vector2 pos = dataManager.javelin.javelin.GetTransformedOffset();
            // Sky offsets come from the javelin's position divided by 38, so the sky scrolls more
            // slowly than the scene.
            spriteManager.DrawSky(spriteBatch, game.GraphicsDevice, dataManager.city, (int) ((pos.X - Constants.LINE_00_POS) / 38), (int) -(pos.Y / 38));
            game.DrawCrowd(zoom, center);

            dataManager.track.Draw(spriteBatch, zoom, center);
            spriteManager.DrawShadows(spriteBatch, zoom, center, center);
            dataManager.thrower.Draw(spriteBatch, zoom, center);
            dataManager.javelin.Draw(spriteBatch, zoom, center);

            if (dataManager.tapNowVisible)
            {
                // The extra instruction appears only when the prompt has been up for more than
                // 2000 ms after slow motion ended, i.e. once the power has fully drained.
                if (timeMgr.GetTime().TotalGameTime.TotalMilliseconds - dataManager.slowDownEndTime > 2000)
                {
                    float xPosition = (SpriteManager.GFX_WIDTH - spriteManager.GetSize(spriteManager.instruction2).X) / 2;

                    spriteBatch.Draw(spriteManager.instruction2, new Vector2(xPosition, 130), Color.White);
                }
            }

            if (dataManager.tapNowVisible)
            {
                spriteBatch.Draw(spriteManager.twoTap, new Vector2(240 - spriteManager.GetSize(spriteManager.twoTap).X / 2, 710 - spriteManager.GetSize(spriteManager.twoTap).Y), Color.White);
                // Power drains from 1 at the end of the slowdown to 0 at 2000 ms later; 500 ms
                // gives 0.75, and the value is clamped at 0 after that.
                dataManager.throwPower = 1 - (float) (timeMgr.GetTime().TotalGameTime.TotalMilliseconds - dataManager.slowDownEndTime) / 2000;
                if (dataManager.throwPower < 0)
                {
                    dataManager.throwPower = 0;
                }
            }

            DrawThrowMeter(spriteBatch, timeMgr.GetTime());
            
            if (!dataManager.javelinFlying)
            {
                DrawRunningMeter(spriteBatch);
            }

            float currentDistance = dataManager.javelin.GetCurrentDistance((float)timeMgr.GetTime().TotalGameTime.TotalMilliseconds, 0);
            float finalDistance = dataManager.javelin.throwEndPos.X;
            // Trial overlay: for a gated throw, the screen is covered once the javelin has flown
            // past the midpoint between 5500 and its end X. An end X of 21500 gives (21500 - 5500)
            // / 160 = 100, and the overlay starts at 13500.
            if ((dataManager.javelinFlying)&&(TrialManager.GetInstance().IsTrial()) && ((finalDistance - 5500) / 160 > 85) && (finalDistance - currentDistance < (finalDistance - 5500) / 2))
            {
                spriteBatch.Draw(spriteManager.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), SpriteManager.BG_COLOR);
                spriteBatch.Draw(spriteManager.trial, new Vector2(spriteManager.GetLeftOffset(), 0), Color.White);
            }

            if (trialButtons)
            {
                continueButton.Draw(spriteBatch);
                buyNowButton.Draw(spriteBatch);
            }

            // Drawn last so the pause layer sits above everything else.
            DrawPaused(spriteBatch, touches);
        }

        /// <summary>
        /// Moves the track, the thrower and, during flight, the javelin by the same vector, so the
        /// javelin's transformed position lands at (240, 400) while the rest keeps its position
        /// relative to it.
        /// </summary>
        protected void JavelinInCenter()
        {
            DataManager dataManager = DataManager.GetInstance();

            Vector2 pos = dataManager.javelin.javelin.GetTransformedOffset();

            Vector2 divergence = new Vector2(240 - pos.X, 400 - pos.Y);

            dataManager.track.AdjustTransformed(divergence);
            dataManager.thrower.AdjustTransformed(divergence);

            if (dataManager.javelinFlying)
            {
                dataManager.javelin.AdjustTransformed(divergence);
            }
        }
    }
}
