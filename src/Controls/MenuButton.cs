/*
 * A fixed-size 468 by 148 touch button that shows either centred text or an image. The two public
 * constructors choose which one it shows. Draw paints a flat tinted rectangle while the button is
 * pressed and the sprite manager's button frame otherwise, then draws the content on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.Controls
{
	public class MenuButton : Control
	{ 
		protected string text;
		public SpriteFont font;
		public Texture2D buttonImage;
		public object tag;
		
		protected Color color = Color.Black;
		protected Color bgTint = new Color(255, 255, 255);

		public Vector2 imageSize = Vector2.Zero;
		public Vector2 imageOffset = Vector2.Zero;

		public string Text {
			get { return text; }
			set { text = value; }
		}
		
		/// <summary>
		/// Leaves the font, size and content unset so that subclasses with their own sizing can
		/// fill them in.
		/// </summary>
		protected MenuButton()
			: base()
		{}

		public MenuButton(GraphicsDevice device, string text)
			:base()
		{
			SpriteManager sm = SpriteManager.GetInstance ();
			font = sm.scoreFontBig;

			this.device = device;
			this.size.X = 468;
			this.size.Y = 148;
			Text = text;
			this.buttonImage = null;
		}

		public MenuButton(GraphicsDevice device, Texture2D buttonImage)
			:base()
		{
			SpriteManager sm = SpriteManager.GetInstance ();
			font = sm.scoreFontBig;

			this.device = device;
			this.size.X = 468;
			this.size.Y = 148;
			this.imageSize = sm.GetSize (buttonImage);
			this.buttonImage = buttonImage;
			Text = null;
		}

		public virtual Vector2 GetImagePosition (Vector2 offset)
		{
			// The image's top-left corner sits a fixed 96 across and 64 down from the button
			// corner, shifted by imageOffset; subclasses may override this to place it
			// differently.
			return new Vector2 (position.X + offset.X + 96 + imageOffset.X, position.Y + offset.Y + 64 + imageOffset.Y);
		}

		public override void Draw (ElviviaSpriteBatch spriteBatch, Vector2 offset)
		{
			SpriteManager spm = SpriteManager.GetInstance ();
			// down is set from outside, for example by the message box touch handling, so the
			// pressed look follows the latest touch pass.
			if (down) {
				spriteBatch.Draw (spm.pixel, new Rectangle ((int)(position.X + offset.X), (int)(position.Y + offset.Y), (int)(size.X), (int)(size.Y)), bgTint);
			} else {
				spm.DrawButton (spriteBatch, position.X + offset.X, position.Y + offset.Y, (int)(size.X), (int)(size.Y), bgTint);
			}

			// An image takes precedence: when buttonImage is set, the text is not drawn even if
			// Text was assigned later.
			if (buttonImage != null) {
				spriteBatch.Draw (buttonImage, GetImagePosition (offset), bgTint);
			} else {
				if (text != null) {
					Vector2 textSize = font.MeasureString (text);
					// Centres the measured text on the button: a 200-wide string on the 468-wide
					// button gets an x offset of (468 - 200) / 2 = 134.
					Vector2 textOffset = new Vector2 ((size.X - textSize.X) / 2, (size.Y - textSize.Y) / 2);
					
					spriteBatch.DrawString (font, text, position + offset + textOffset, Color.Black);
				}
			}
		}

		/// <summary>
		/// Draws at the control's own position with no extra offset.
		/// </summary>
		public override void Draw (ElviviaSpriteBatch spriteBatch)
		{
			this.Draw (spriteBatch, Vector2.Zero);
		}
	}
}
