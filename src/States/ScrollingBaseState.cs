/*
 * A base for screens that turn raw touches into hold and drag gestures using the first touch
 * point. On first contact a hold starts and its position and time are recorded. Moving more than
 * 10 pixels from that point switches to drag, and OnDrag is then called on every update until all
 * touches lift. Staying within 10 pixels for more than 1000 ms calls OnHold on each later update,
 * while it can still turn into a drag. Update itself always returns null.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SovietChallengeJavelin1980.Controls;

namespace SovietChallengeJavelin1980.States
{
    public abstract class ScrollingBaseState : BaseState
    {
        protected Gesture currentGesture = Gesture.None;
        protected double currentGestureTime = 0;
        protected Vector2 currentGesturePos = Vector2.Zero;
        protected Vector2 currentGesturePosDelta = Vector2.Zero;

        public abstract void OnHold(TouchCollection touches);
        public abstract void OnDrag(TouchCollection touches);

        public ScrollingBaseState(Game1 game, ContentManager content)
            : base(game, content)
        {
        }

        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            if (touches.Count == 0)
            {
                // Lifting every finger resets the state, so the next touch begins a fresh hold
                // with a new start time and position.
                currentGesture = Gesture.None;
            }
            else
            {
                if (currentGesture == Gesture.None)
                {
                    currentGesture = Gesture.Hold;
                    currentGestureTime = gameTime.TotalGameTime.TotalMilliseconds;
                    currentGesturePos = touches[0].Position;
                }
                else if (currentGesture == Gesture.Hold)
                {
                    double currentTime = gameTime.TotalGameTime.TotalMilliseconds;

                    // Scrolling
                    if (Vector2.Distance(currentGesturePos, touches[0].Position) > 10.0f)
                    {
                        currentGesture = Gesture.Drag;
                    }
                    else if (currentTime - currentGestureTime > 1000)
                    {
                        OnHold(touches);
                    }

                }

                if (currentGesture == Gesture.Drag)
                {
                    OnDrag(touches);
                }
            }

            return null;
        }
    }


}
