/*
 * Base type for screen controls, holding position, size and the pressed flag, plus a hit test
 * against them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace SovietChallengeJavelin1980.Controls
{
    public abstract class Control
    {
        protected GraphicsDevice device;
        public Vector2 position;
        public Vector2 size;
        public bool down;
        public Rectangle parentArea = Rectangle.Empty;

        public abstract void Draw( ElviviaSpriteBatch spriteBatch );

        public abstract void Draw( ElviviaSpriteBatch spriteBatch, Vector2 offset );

        public bool IsInside( Vector2 point )
        {
            // Dividing by GFX_MUL brings the point into the same units as position and size.
            point /= SpriteManager.GFX_MUL;
            if( parentArea != Rectangle.Empty )
            {
                if( point.X < parentArea.Left || point.Y < parentArea.Top || point.X > parentArea.Right || point.Y > parentArea.Bottom )
                    return false;
            }

            // Bounds are half-open: a control at X 10 with width 160 accepts X 10 but not X 170.
            return point.X >= position.X && point.Y >= position.Y && point.X < position.X + size.X && point.Y < position.Y + size.Y;
        }
    }


}
