/*
 * Draws an image button that shares a list of controls with other check buttons. The constructor
 * takes the button's size from its image. Draw picks an enlarged, full-colour or greyed rendering
 * from the selected and down flags. Press clears selected on every other member of the shared list
 * before marking this button. Subclasses change the look by overriding GetImage, Draw or
 * DrawHighlight.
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
    public class CheckButton : Control
    {
        protected string text;
        protected SpriteFont font;
        protected Color color = Color.Black;
        protected Color bgTint = new Color( 255, 255, 255 );

        public Texture2D buttonImage;
        protected List<Control> checkButtonGroup;
        public bool selected;

        /// <summary>
        /// Leaves the font, image and group unset, so a subclass using it must assign them in its
        /// own constructor.
        /// </summary>
        public CheckButton()
        {
        }

        /// <summary>
        /// The size is the image's pixel size, so the hit area checked by IsInside matches the
        /// texture; buttonImage must not be null here.
        /// </summary>
        public CheckButton( GraphicsDevice device, Texture2D buttonImage, List<Control> group )
        {
            var spriteManager = SpriteManager.GetInstance();
            this.font = spriteManager.scoreFontBig;
            this.device = device;
            this.checkButtonGroup = group;
            this.buttonImage = buttonImage;
            size.X = buttonImage.Width;
            size.Y = buttonImage.Height;
            Text = null;
        }

        public virtual string Text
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

        protected virtual Texture2D GetImage()
        {
            return buttonImage;
        }

        /// <summary>
        /// By default the highlight looks the same as Draw; StatisticsButton overrides it with its
        /// own enlarged look.
        /// </summary>
        public virtual void DrawHighlight( ElviviaSpriteBatch spriteBatch, Vector2 offset )
        {
            Draw( spriteBatch, offset );
        }

        public override void Draw( ElviviaSpriteBatch spriteBatch, Vector2 offset )
        {
            Texture2D image = GetImage();

            // A selected button is stretched 5 pixels past every edge, e.g. a 100x40 image at
            // (20,20) fills the rectangle (15,15,110,50).
            if( selected )
            {
                spriteBatch.Draw( image, new Rectangle( (int)(position.X + offset.X) - 5, (int)(position.Y + offset.Y) - 5, (int)size.X + 10, (int)size.Y + 10 ), Color.White  );
            }
            else if( down || selected )
            {
                spriteBatch.Draw( image, position + offset, Color.White );
            }
            else
            {
                // An idle button is tinted by 192/255 per channel, darkening it to about three
                // quarters brightness.
                spriteBatch.Draw( image, position + offset, new Color( 192, 192, 192, 255 ) );
            }
        }

        public override void Draw( ElviviaSpriteBatch spriteBatch )
        {
            Draw( spriteBatch, Vector2.Zero );
        }

        /// <summary>
        /// Every member of the group must be a CheckButton, or the cast in the foreach throws.
        /// Removing and re-adding this button keeps it out of the clearing loop and moves it to the
        /// end of the list.
        /// </summary>
        public void Press()
        {
            checkButtonGroup.Remove( this );

            foreach( CheckButton button in checkButtonGroup )
            {
                button.selected = false;
            }

            selected = true;
            checkButtonGroup.Add( this );
        }
    }


}
