/*
 * A bar-shaped button of caller-chosen size whose text is centred on a chosen x and may carry an
 * icon to its left. Subclasses customise it through the virtual postfix, background colour and
 * placeholder text. Draw trims the text to fit and lays out the text and icon. It then paints
 * either a white pressed face or the coloured face with white top and bottom edges.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.Controls
{
	internal class NameButton : MenuButton
	{
		/// <summary>
		/// Horizontal centre of the text, measured from the button's left edge.
		/// </summary>
		float textCenter;
		public NameButton(GraphicsDevice device, string text, Vector2 size, float textCenter)
			: base()
		{
			SpriteManager sm = SpriteManager.GetInstance ();
			font = sm.scoreFontBig;

			this.device = device;
			this.size.X = size.X;
			this.size.Y = size.Y;
			// Any negative value means centred: a 400-wide button gets 200.
			if (textCenter >= 0) {
				this.textCenter = textCenter;
			} else {
				this.textCenter = this.size.X / 2;
			}
			Text = text;
			this.buttonImage = null;
		}

		public virtual string GetPostfix ()
		{
			return "";
		}

		public virtual Color GetBackgroundColor()
		{
			return Color.CornflowerBlue;
		}

		public virtual string GetPlaceHolderText()
		{
		return "";
		}

		public override void Draw (ElviviaSpriteBatch spriteBatch, Vector2 offset)
		{
			Vector2 position = this.position + offset;
			SpriteManager spm = SpriteManager.GetInstance ();

			string text2Draw = null;
			Vector2 textPos = Vector2.Zero;

			Vector2 imagePos = Vector2.Zero;
			
			if (this.text != null) {
				// The text is trimmed to 300 pixels; when nothing is left, the placeholder text is
				// shown instead.
				text2Draw = SpriteManager.GetInstance().TrimString(this.text,
					this.font, 300);
				if (text2Draw.Length == 0)
				
				{
				text2Draw = GetPlaceHolderText();
				}
			}
			if (text2Draw != null) {
				Vector2 textSize = this.font.MeasureString (text2Draw);
				textPos = new Vector2 (position.X + textCenter - textSize.X / 2, position.Y + (size.Y - textSize.Y) / 2);

				// The postfix is appended after measuring, so the centring uses only the trimmed
				// text and the postfix extends to the right.
				text2Draw += GetPostfix ();
			}
			if (this.buttonImage != null) {
				// The icon is centred between the button's left edge and the text's left edge:
				// with the button at 0, text at 150 and a 40-wide icon, x = (150 + 0 - 40) / 2 =
				// 55.
				imagePos = new Vector2 ((textPos.X + position.X - spm.GetSize (buttonImage).X) / 2, position.Y + this.size.Y / 2 - spm.GetSize (buttonImage).Y / 2);
			}

			if (down) {
				spriteBatch.Draw (spm.pixel, new Rectangle ((int)position.X, (int)position.Y, (int)(this.size.X), (int)(this.size.Y)), Color.White);
				// While pressed, the icon is drawn only when there is no text, and it is drawn in
				// black.
				if (text2Draw != null) {
					spriteBatch.DrawString (spm.scoreFontBig, text2Draw, textPos, Color.Black);
				} else if (buttonImage != null) {
					spriteBatch.Draw (this.buttonImage, imagePos, Color.Black);
				}
			} else {
				spriteBatch.Draw (spm.pixel, new Rectangle ((int)position.X, (int)position.Y, (int)(this.size.X), (int)(this.size.Y)), GetBackgroundColor());
				// One-pixel white lines mark the top and bottom edges.
				spriteBatch.Draw (spm.pixel, new Rectangle ((int)position.X, (int)position.Y, (int)(this.size.X), 1), Color.White);
				spriteBatch.Draw (spm.pixel, new Rectangle ((int)position.X, (int)(position.Y + this.size.Y) - 1, (int)(this.size.X), 1), Color.White);
				if (text2Draw != null)
				{
					spriteBatch.DrawString (spm.scoreFontBig, text2Draw, textPos, Color.White);
				}
				if (buttonImage != null) {
					spriteBatch.Draw (buttonImage, imagePos, Color.White);
				}
			}
		}
	}
}
