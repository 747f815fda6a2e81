/*
 * A check button that shows a team image centred on a fixed 120x120 square. Draw fills the square,
 * centres the image using SpriteManager.GetSize, then dims everything with translucent black while
 * down is false. DrawHighlight instead draws a 132x132 border square six pixels outside the button
 * and the image scaled by 1.1 around the same centre.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Data;
using Microsoft.Xna.Framework.Input;

namespace SovietChallengeJavelin1980.Controls
{
	class TeamCheckButton : CheckButton
	{
		/// <summary>
		/// Defaults to TEAM.NONE; nothing in this class reads or changes it afterwards.
		/// </summary>
		public TEAM team = TEAM.NONE;
		public TeamCheckButton(GraphicsDevice device, Texture2D buttonImage, List<Control> group) : base(device, buttonImage, group) { 
			// Matches the 120 pixel square hard-coded in both drawing methods.
			size = new Vector2(120, 120);
			this.buttonImage = buttonImage;
		}

		public override void Draw(ElviviaSpriteBatch spriteBatch, Vector2 offset)
		{
			SpriteManager spriteManager = SpriteManager.GetInstance();

			spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)(position.X + offset.X), (int)(position.Y + offset.Y), 120, 120), Color.CornflowerBlue);

			// 60 is half of 120, so an 80-pixel-wide image starts 20 pixels in and sits centred.
			spriteBatch.Draw(buttonImage, new Vector2(position.X + offset.X + 60 - spriteManager.GetSize(buttonImage).X / 2,
				position.Y + offset.Y + 60 - spriteManager.GetSize(buttonImage).Y / 2), Color.White);

			if (!down)
			{
				spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)(position.X + offset.X), (int)(position.Y + offset.Y), 120, 120), new Color(0, 0, 0, 64));
			}
		}

		public override void DrawHighlight(ElviviaSpriteBatch spriteBatch, Vector2 offset)
		{
			SpriteManager spriteManager = SpriteManager.GetInstance();

			spriteBatch.Draw(spriteManager.pixel, new Rectangle((int)(position.X + offset.X)-6, (int)(position.Y + offset.Y)-6, 120+12, 120+12), Color.CornflowerBlue);

			Vector2 buttonSize = spriteManager.GetSize(buttonImage);

			double sizeRatio = 1.1;
			// With the 1.1 ratio a 100-pixel image becomes 110 wide and starts 5 pixels in.
			double OffsetX = position.X + offset.X + 60 - buttonSize.X*sizeRatio / 2;
			double OffsetY = position.Y + offset.Y + 60 - buttonSize.Y * sizeRatio / 2;
			double imageWidth = buttonImage.Width * sizeRatio;
			double imageHeight = buttonImage.Height * sizeRatio;
			spriteBatch.Draw(buttonImage, new Rectangle((int)(OffsetX), (int)(OffsetY), (int)(imageWidth), (int)(imageHeight)), Color.White);
			spriteBatch.Draw(buttonImage, new Rectangle((int)(OffsetX), (int)(OffsetY), (int)(imageWidth), (int)(imageHeight)), Color.White);
		}
	}
}
