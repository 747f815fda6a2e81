/*
 * Draws a square face-picker button that checks on or off. The face image is scaled and centred
 * inside a fixed 120×120 cell with a blue background. Draw shows the normal state and dims the
 * cell while it is not pressed. DrawHighlight draws a larger version with a blue border.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace SovietChallengeJavelin1980.Controls
{
    class FaceCheckButton : CheckButton
    {
        public int faceIndex;

        /// <summary>
        /// The face is drawn at 85% scale and centred in the cell. For a 100×100 face the scaled
        /// size is 85, so drawX = position.X + offset.X + 60 − 42.5, which the cast truncates to a
        /// 17 px inset. The integer 120 / 2 gives 60.
        /// </summary>
        public override void Draw(ElviviaSpriteBatch spriteBatch, Vector2 offset)
        {
            SpriteManager sprites = SpriteManager.GetInstance();
            float sizeRatio = .85f;
            Vector2 faceSize = sprites.GetSize(buttonImage);
            int drawX = (int)(this.position.X + offset.X + (120 / 2) - faceSize.X * sizeRatio / 2);
            int drawY = (int)(this.position.Y + offset.Y + (120 / 2) - faceSize.Y * sizeRatio / 2);

            spriteBatch.Draw(
                sprites.pixel,
                new Rectangle((int)(this.position.X + offset.X), (int)(this.position.Y + offset.Y), 120, 120),
                Color.CornflowerBlue);
            spriteBatch.Draw(buttonImage,
                new Rectangle(
                                drawX,
                                drawY,
                                (int)(buttonImage.Width * sizeRatio),
                                (int)(buttonImage.Height * sizeRatio)
                             ),
                Color.White);

            // While the button is not down, a black overlay with alpha 64 darkens the whole cell,
            // so only the pressed face shows at full brightness.
            if(down == false)
            {
                spriteBatch.Draw(sprites.pixel,
                           new Rectangle((int)(this.position.X + offset.X), (int)(this.position.Y + offset.Y), 120, 120),
                           new Color(0, 0, 0, 64));
            }
		}

        public override void DrawHighlight(ElviviaSpriteBatch spriteBatch, Vector2 offset)
        {
            SpriteManager sprites = SpriteManager.GetInstance();

            // The 132×132 square starts 6 px up and left of the cell, so it frames the 120 px cell
            // with a 6 px blue border on every side.
            spriteBatch.Draw(
                sprites.pixel,
                new Rectangle((int)(this.position.X + offset.X) - 6, (int)(this.position.Y + offset.Y) - 6, 132, 132),
                Color.CornflowerBlue);

            // The face is enlarged to 110% and centred on the same 120 px cell midpoint as in
            // Draw.
            double sizeRatio = 1.1;

            Vector2 size = SpriteManager.GetInstance().GetSize(buttonImage);

            spriteBatch.Draw(buttonImage,
                new Rectangle(
                                (int)(this.position.X + offset.X + (120 / 2) - (size.X * sizeRatio / 2)),
                                (int)(this.position.Y + offset.Y + (120 / 2) - (size.Y * sizeRatio / 2)),
                                (int)(buttonImage.Width * sizeRatio),
                                (int)(buttonImage.Height * sizeRatio)
                             ),
                Color.White);
        }

        public FaceCheckButton(GraphicsDevice device, Texture2D buttonImage, List<Control> group)
            : base(device, buttonImage, group)
        {
            // Sets the 120×120 footprint that both draw methods also use for their cells.
            this.size = new Vector2(120, 120);
            this.buttonImage = buttonImage;
        }
    }
}
