/*
 * Draws a fixed 234 by 148 city selection button in two looks. Pressed, it fills the area with a
 * flat tinted rectangle and stretches the city image across the bottom 117 pixels. Released, it
 * uses SpriteManager's framed button drawing and insets a smaller image 14 pixels from the sides
 * and the bottom. The city image is always tinted with the color given at construction, and any
 * label is centered horizontally 10 pixels below the top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;

using SovietChallengeJavelin1980.Managers;


namespace SovietChallengeJavelin1980.Controls
{
    public class CityButton : MenuButton
    {
        private Color cityColor = Color.CornflowerBlue;
        public CityButton(GraphicsDevice device, Texture2D buttonImage, Color cityColor)
            : base(device, buttonImage)
        {
            // These replace whatever size the base set; Draw hard-codes the same 234 by 148, so
            // the two must change together.
            size.X = 234;
            size.Y = 148;
            this.cityColor = cityColor;
        }
        public override void  Draw(ElviviaSpriteBatch spriteBatch, Vector2 offset)
        {
            SpriteManager sprite = SpriteManager.GetInstance();
            if (down)
            {
                spriteBatch.Draw(sprite.pixel, new Rectangle(
                    (int)(position.X + offset.X),
                    (int)(position.Y + offset.Y),
                    234,
                    148), bgTint);
            }
            else
            {
                sprite.DrawButton(spriteBatch, position.X + offset.X, position.Y + offset.Y, 234, 148, bgTint);
            }

            if (buttonImage != null)
            {
                if (down)
                {
                    spriteBatch.Draw(buttonImage, new Rectangle(
                        (int)(position.X + offset.X),
                        (int)(position.Y + offset.Y + 148 - 117), 234, 117), cityColor);
                }
                else
                {
                    // Inset example: x starts at left + 14 and ends 14 short of the right edge (14
                    // + 206 = 220 = 234 - 14); y starts at top + 148 - 14 - 103 = top + 31, so the
                    // image ends 14 pixels above the bottom.
                    spriteBatch.Draw(buttonImage, new Rectangle(
                        (int)(position.X + offset.X + 14),
                        (int)(position.Y + offset.Y + 148 - 14 - 103), 206, 103), cityColor);
                }
            }

            if (text != null)
            {
               Vector2 stringSize = font.MeasureString(text);
               // Centering uses size.X rather than the hard-coded 234, so it only lines up while
               // both hold the same width.
               Vector2 textOffset = new Vector2((size.X - stringSize.X) / 2.0f, 10.0f);
               spriteBatch.DrawString(font, text, position + offset + textOffset, Color.Black);
            }
        }
    }
}
