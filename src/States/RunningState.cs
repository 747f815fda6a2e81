/*
 * Runs the run-up phase of a throw. Update turns touches into a change of runningSpeed, which is
 * the number of milliseconds each posture of the running cycle lasts. PreDraw plays a six-posture
 * stride between those times and shifts the world so the planted shoe stays put, which moves the
 * thrower forward. It asks StateManager for the steps state once the thrower passes a set point. A
 * tap only speeds the runner up in the window that opens at each foot plant; a tap outside that
 * window slows the runner. Draw renders the scene together with the speed and step meters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.States;
using SovietChallengeJavelin1980;

namespace SovietChallengeJavelin1980.States
{
    public class RunningState : BaseGameState
    {
        public override State GetStateEnum()
        {
            return State.RUNNING_STATE;
        }

        /// <summary>
        /// While true, the next touch counts as a tap even if it is not in the Pressed state, so a
        /// touch that is already down when contact resumes still registers.
        /// </summary>
        protected bool noTap = true;

        public RunningState(Game1 game, ContentManager content)
            : base(game, content)
        {

        }

        public override void Init()
        {
            base.Init();

            DataManager data = DataManager.GetInstance();
            // Taps stay disabled until the first foot plant in PreDraw opens the window.
            data.tapState = TAP_STATES.DISABLED;
            data.adjustY = 0.0f;

            data.previousX = 0.0f;
        }
        public override void InitOnRestore()
        {

        }
        public override void ResumeSounds()
        {
            SoundManager sound = SoundManager.GetInstance();
            if (sound.audience != null)
            {
                sound.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
            }
            sound.Play(sound.audience);
        }
        protected void CountTapSpeedMultiplier(GameTime gameTime)
        {
            DataManager data = DataManager.GetInstance();
            float disableTime = 1000.0f;

            // The tap effect falls linearly from 1 when the window opens to 0 after 1000 ms.
            // Example: 250 ms in gives 1 - 0.25 = 0.75.
            data.tapSpeedEffect = 1-MathHelper.Clamp((float)(gameTime.TotalGameTime.TotalMilliseconds - data.tapEnabledTime) / disableTime, 0.0f, 1.0f);
        }

        protected void EnabledTap(GameTime gameTime)
        {
            DataManager data = DataManager.GetInstance();
            // The start time is recorded only on the change from disabled, so a second call does
            // not restart the decay.
            if (data.tapState == TAP_STATES.DISABLED)
            {
                data.tapState = TAP_STATES.ENABLED;
                data.tapEnabledTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
            }

        }
        public override BaseState Update(GameTime originalGameTime, TouchCollection touches)
        {
            if (touches.Count == 0)
            {
                noTap = true; 
            }



            // Buttons are handled first, and any state they return replaces this one for the
            // frame.
            BaseState newState = CheckButtons(touches);
            if (newState != null)
            {
                return newState;
            }

            DataManager data = DataManager.GetInstance();
            TimeManager time = TimeManager.GetInstance();

            CountTapSpeedMultiplier(time.GetTime());
            
            foreach (TouchLocation touch in touches)
            {
                if (time.GetPauseState() == PauseStates.Running)
                {
                    if (touch.State == TouchLocationState.Pressed || noTap)
                    {
                        noTap = false;
                        // A tap inside the window lowers the posture time by 16.5 times the
                        // decaying effect. Example: an effect of 0.75 gives -12.375 ms. The
                        // running speed is kept from falling below 150 ms, and the window then
                        // closes, so each step earns at most one boost.
                        if (data.tapState == TAP_STATES.ENABLED)
                        {
                            data.runningSpeedChange -= 16.5f * data.tapSpeedEffect;
                            if (data.runningSpeed + data.runningSpeedChange < Constants.MAX_RUNNING_SPEED)
                            {
                                data.runningSpeedChange = Constants.MAX_RUNNING_SPEED - data.runningSpeed;
                            }
                            data.tapState = TAP_STATES.DISABLED;
                        }
                        else
                        {
                           // A tap outside the window adds 9000 / 300 = 30 ms, slowing the runner,
                           // but never past 350 ms.
                           data.runningSpeedChange += 9000.0f / 300.0f;
                            if (data.runningSpeed + data.runningSpeedChange > Constants.MIN_RUNNING_SPEED)
                            {
                                data.runningSpeedChange = Constants.MIN_RUNNING_SPEED - data.runningSpeed;
                            }
                        }
                    }
                }
            }
           // A hard floor on posture time, applied to runningSpeed itself rather than to the
           // pending change.
           if (data.runningSpeed < 100.0f)
            {
                data.runningSpeed = 100.0f;
            }
            return null;
        }

        /// <summary>
        /// Gives the fraction of the interval already passed: 0 at previousTime and 1 at nextTime,
        /// capped above but not below. Example: 1000, 1300 and 1150 give 0.5.
        /// </summary>
        protected double Readiness( double previousTime, double nextTime, double currentTime)
        {
            double readiness = 1-(nextTime - currentTime) / (nextTime - previousTime);
            if (readiness > 1)
            {
                readiness = 1;
            }
            return readiness;
        }
        public override void PreDraw(GameTime originalGameTime)
        {
            TimeManager time = TimeManager.GetInstance();
            StateManager state = StateManager.GetInstance();

            DataManager data = DataManager.GetInstance();


            // On the first frame the run starts from the waiting posture and blends into the
            // left-foot-middle posture over runningSpeed ms.
            if (data.previousPosture == null)
            {
                data.previousPosture = data.thrower.waiting1;
                data.previousPostureTime = time.GetTime().TotalGameTime.TotalMilliseconds;

                data.nextPosture = data.thrower.runningLeftFootMiddle;
                data.nextPostureTime = time.GetTime().TotalGameTime.TotalMilliseconds + data.runningSpeed;
                data.thrower.Animate(data.previousPosture, data.nextPosture,
                                                    data.previousPostureTime, data.nextPostureTime,
                                                    time.GetTime().TotalGameTime.TotalMilliseconds);
                // Transforming before reading the shoe offset makes previousX the left shoe's
                // on-screen starting X.
                data.thrower.TransformWithoutZoom(null);
                data.previousX = data.thrower.shoeLeft.GetTransformedOffset().X;
            }
            data.thrower.TransformWithoutZoom(null);
            data.track.TransformWithoutZoom(null);
            double readiness = data.thrower.Animate(data.previousPosture, data.nextPosture,
                                                data.previousPostureTime, data.nextPostureTime,
                                                time.GetTime().TotalGameTime.TotalMilliseconds);
            // When a posture is complete, the next end time is scheduled with the current speed
            // before the pending change is added. A tap therefore takes effect one interval later.
            if (readiness >= 1.0)
            {
                data.previousPosture = data.nextPosture;
                data.previousPostureTime = data.nextPostureTime;
                data.nextPostureTime = data.previousPostureTime + data.runningSpeed;
                
                data.runningSpeed += data.runningSpeedChange;

                data.runningSpeedChange = 0;

                // Keeping only the overshoot beyond 1 lets the flight arc below start near 0 in
                // the new interval.
                readiness--;
                // The cycle runs from left foot front to left middle, left behind, right front,
                // right middle, right behind, and back to left front. Each foot-front landing
                // opens the tap window, plays a footstep and records the planted shoe's X.
                if (data.previousPosture == data.thrower.runningLeftFootFront)
                {
                    EnabledTap(time.GetTime());
                    SoundManager.GetInstance().Play(SoundManager.GetInstance().footStep);
                    data.nextPosture = data.thrower.runningLeftFootMiddle;
                    data.previousX = data.thrower.shoeLeft.GetTransformedOffset().X;
                    data.AdjustPreviousX();
                }
                else if (data.previousPosture == data.thrower.runningLeftFootMiddle)
                {
                    data.nextPosture = data.thrower.runningLeftFootBehind;
                    data.previousX = data.thrower.shoeLeft.GetTransformedOffset().X;
                }
                else if (data.previousPosture == data.thrower.runningLeftFootBehind)
                {
                    data.nextPosture = data.thrower.runningRightFootFront;
                    // Checked once per stride: past LINE_00_POS - 2500 = 3000 world units, the
                    // steps state is requested.
                    if (data.thrower.world.offset.X > Constants.LINE_00_POS - 2500)
                    {
                        state.nextState = state.stepsState;
                    }
                }
                else if (data.previousPosture == data.thrower.runningRightFootFront)
                {
                    EnabledTap(time.GetTime());
                    SoundManager.GetInstance().Play(SoundManager.GetInstance().footStep);
                    data.nextPosture = data.thrower.runningRightFootMiddle;
                    data.previousX = data.thrower.shoeRight.GetTransformedOffset().X;
                    data.AdjustPreviousX();
                }
                else if (data.previousPosture == data.thrower.runningRightFootMiddle)
                {
                    data.nextPosture = data.thrower.runningRightFootBehind;
                    data.previousX = data.thrower.shoeRight.GetTransformedOffset().X;
                }
                else if (data.previousPosture == data.thrower.runningRightFootBehind)
                {
                    data.nextPosture = data.thrower.runningLeftFootFront;
                }
            }

            float zoom = 0.5f;
            data.thrower.SetPosture(data.thrower.currentPosture);
            // While a foot is planted, the world moves back by however far that shoe drifted from
            // previousX, so the shoe stays fixed on screen and the body moves forward.
            if (data.previousPosture == data.thrower.waiting1 || data.previousPosture == data.thrower.runningLeftFootFront || data.previousPosture == data.thrower.runningLeftFootMiddle)
            {
                float adjust = data.thrower.shoeLeft.GetTransformedOffset().X - data.previousX;
                data.thrower.world.offset.X -= adjust;
            }
            else if (data.previousPosture == data.thrower.runningRightFootFront || data.previousPosture == data.thrower.runningRightFootMiddle)
            {
                float adjust = data.thrower.shoeRight.GetTransformedOffset().X - data.previousX;
                data.thrower.world.offset.X -= adjust;
            }
            else if (data.previousPosture == data.thrower.runningLeftFootBehind || data.previousPosture == data.thrower.runningRightFootBehind)
            {
                // In the flight postures the world moves in proportion to frame time and inversely
                // to posture time. Example: a runningSpeed of 300 over a 33 ms frame moves 3750 /
                // 300 = 12.5 units.
                data.thrower.world.offset.X += 3750.0f / data.runningSpeed * (float)time.GetTime().ElapsedGameTime.TotalMilliseconds / 33.0f;
            }


            if (data.previousPosture == data.thrower.runningLeftFootFront
                || data.previousPosture == data.thrower.runningLeftFootMiddle)
            {
                // Pins the planted shoe to the ground line at 5 m times 160 times the 0.5 zoom,
                // which is 400 pixels.
                data.adjustY = Constants.PIXELS_PER_M * 5 * zoom - data.thrower.shoeLeft.GetTransformedOffset().Y;
                data.thrower.abdomen.AdjustTransformedY(data.adjustY);
            }
            else if (data.previousPosture == data.thrower.runningRightFootFront
                || data.previousPosture == data.thrower.runningRightFootMiddle)
            {
                data.adjustY = Constants.PIXELS_PER_M * 5 * zoom - data.thrower.shoeRight.GetTransformedOffset().Y;
                data.thrower.abdomen.AdjustTransformedY(data.adjustY);
            }
            else if (data.previousPosture == data.thrower.runningRightFootBehind
                || data.previousPosture == data.thrower.runningLeftFootBehind)
            {
                // In flight the last planted offset is reused, plus a small drift and a sine arc
                // that reaches 20 pixels at readiness 0.5.
                data.thrower.abdomen.AdjustTransformedY(
                    data.adjustY   +   (float)(3.68777 * readiness) - (float)(Math.Sin(Math.PI * readiness) * 20) );      
            }
            else if (data.previousPosture == data.thrower.waiting1)
            {
                data.adjustY = Constants.PIXELS_PER_M * 5 * zoom - data.thrower.shoeLeft.GetTransformedOffset().Y;
                data.thrower.abdomen.AdjustTransformedY(data.adjustY);
            }
        }
        protected void DrawStepMeter(ElviviaSpriteBatch spriteBatch)
        {
            SpriteManager sprite = SpriteManager.GetInstance();
            DataManager data = DataManager.GetInstance();

            int leftOffset = sprite.GetLeftOffset();
            // A translucent 460-pixel bar is drawn, and a fill of 460 times tapSpeedEffect is
            // shown on it only while the window is open, shrinking to nothing over one second.
            spriteBatch.Draw(sprite.pixel, new Rectangle(leftOffset + 10, 60, 460, 45), new Color(0, 0, 0, 85));
            if (data.tapState == TAP_STATES.ENABLED)
            {
                spriteBatch.Draw(sprite.pixel, new Rectangle(leftOffset + 10, 60, (int)(460 * data.tapSpeedEffect), 45), ACTIVE_METER);
            }
        }
        public override void Draw(GameTime originalGameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            TimeManager time = TimeManager.GetInstance();
            SpriteManager sprite = SpriteManager.GetInstance();
            DataManager data = DataManager.GetInstance();
            float zoom = 0.5f;
            sprite.DrawSky(spriteBatch, game.GraphicsDevice, 0, 0, 0);

            game.DrawCrowd(zoom, GetCenter());
            
            data.track.Draw(spriteBatch, zoom, GetCenter());

            sprite.DrawShadows(spriteBatch, zoom, GetCenter(), new Vector2(0, 0));
            data.thrower.Draw(spriteBatch, zoom, GetCenter());

            if (data.tapState == TAP_STATES.ENABLED)
            {
                // The tap prompt is centered on x = 240 with its bottom edge at y = 710.
                spriteBatch.Draw(sprite.oneTap, new Vector2(
                    240.0f - sprite.GetSize(sprite.oneTap).X / 2.0f,
                    710.0f - sprite.GetSize(sprite.oneTap).Y), Color.White);
            }
            DrawRunningMeter(spriteBatch);
            DrawStepMeter(spriteBatch);



            if (data.tapState == TAP_STATES.ENABLED)
            {
                // If the tap window has been open for more than 2 seconds without a tap, the
                // instruction image is shown centered across the screen width.
                if (time.GetTime().TotalGameTime.TotalMilliseconds - data.tapEnabledTime > 2000)
                {

                    float X = (SpriteManager.GFX_WIDTH - sprite.GetSize(sprite.instruction1).X) / 2.0f;
                    spriteBatch.Draw(sprite.instruction1, new Vector2(
                        X, 130.0f), Color.White);
                }
            }
            // The pause overlay is drawn last so it sits on top of everything else.
            DrawPaused(spriteBatch, touches);
        }
    }
}
