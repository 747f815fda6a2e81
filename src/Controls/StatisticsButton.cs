/*
 * Draws a text-only check button as a 160x60 filled box with its caption centred, reusing the
 * group selection logic from CheckButton. Draw shows a dimmed blue box, or a full blue box while
 * down. When the button is selected, Draw hands off to DrawHighlight, which enlarges both the box
 * and the text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace SovietChallengeJavelin1980.Controls
{
    public class StatisticsButton : CheckButton
    {
        public string caption = "";
        /// <summary>
        /// Runs CheckButton's empty constructor, so the font, group and size are set here. With no
        /// image, all drawing uses SpriteManager's pixel texture stretched over a rectangle.
        /// </summary>
        public StatisticsButton( GraphicsDevice device, string text, List<Control> group )
        {
            var spriteManager = SpriteManager.GetInstance();
            this.font = spriteManager.scoreFontSmall;
            this.device = device;
            this.checkButtonGroup = group;
            this.buttonImage = null;
            this.size = new Vector2( 160, 60 );
            Text = text;
        }

        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public override void Draw( ElviviaSpriteBatch spriteBatch, Vector2 offset )
        {
            if( selected)
            {
                DrawHighlight( spriteBatch, offset );
                return;
            }

            var spriteManager = SpriteManager.GetInstance();

            // Takes three quarters of each CornflowerBlue channel and truncates the result, e.g. a
            // channel of 237 becomes 177.
            Color tint = new Color( (int)( Color.CornflowerBlue.R * 0.75 ), (int)( Color.CornflowerBlue.G * 0.75 ), (int)( Color.CornflowerBlue.B * 0.75 ) );
            if( down )
                tint = Color.CornflowerBlue;

            spriteBatch.Draw( spriteManager.pixel, new Rectangle( (int)(position.X + offset.X), (int)(position.Y + offset.Y), (int)size.X, (int)size.Y ), tint );

            var txtsize = font.MeasureString( text );
            // 80 and 30 are half of the 160x60 size, so subtracting half the measured text size
            // centres the caption in the box.
            var txtpos = new Vector2( position.X + offset.X + 80.0f - txtsize.X / 2.0f, position.Y + offset.Y + 30.0f - txtsize.Y / 2.0f );
            spriteBatch.DrawString( font, text, txtpos, new Color( 192, 192, 192 ) );
        }

        public override void DrawHighlight( ElviviaSpriteBatch spriteBatch, Vector2 offset )
        {
            var spriteManager = SpriteManager.GetInstance();

            // The box grows by 5 pixels on every side and is drawn at full CornflowerBlue.
            spriteBatch.Draw( spriteManager.pixel, new Rectangle( (int)(position.X + offset.X) - 5, (int)(position.Y + offset.Y) - 5, (int)size.X + 10, (int)size.Y + 10 ), Color.CornflowerBlue );

            var txtsize = font.MeasureString( text );
            var txtpos = new Vector2( position.X + offset.X + 80.0f, position.Y + offset.Y + 30.0f );
            // With the text's centre as origin, the text sits at the box centre and the scale
            // enlarges it around that point, not from its top-left corner.
            var orig = new Vector2( txtsize.X / 2.0f, txtsize.Y / 2.0f );
            var scale = new Vector2(1.0625f, 1.125f);
            spriteBatch.DrawString( font, text, txtpos, Color.White, 0, orig, scale, SpriteEffects.None, 0 );
        }
    }


}
