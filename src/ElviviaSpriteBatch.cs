using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980
{
	/// <summary>
	/// The screens draw in a logical layout 480 wide and SpriteManager.GFX_HEIGHT tall, and
	/// touches are divided by GFX_MUL (Controls/Control.cs); this batch is the other half. Each
	/// destination position, rectangle and scale is multiplied by GFX_MUL before it reaches the
	/// real SpriteBatch; source rectangles, origins, colours, rotation, effects and depth pass
	/// unchanged.
	/// </summary>
	public class ElviviaSpriteBatch
	{
		public SpriteBatch batch;

		public ElviviaSpriteBatch(GraphicsDevice device)
		{
			batch = new SpriteBatch(device);
		}

		protected static Rectangle Scale(Rectangle rectangle)
		{
			float mul = SpriteManager.GFX_MUL;
			return new Rectangle((int)(rectangle.X * mul), (int)(rectangle.Y * mul), (int)(rectangle.Width * mul), (int)(rectangle.Height * mul));
		}

		public void Draw(Texture2D texture, Vector2 position, Color color)
		{
			Draw(texture, position, null, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
		}

		public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
		{
			batch.Draw(texture, Scale(destinationRectangle), color);
		}

		public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
		{
			batch.Draw(texture, position * SpriteManager.GFX_MUL, sourceRectangle, color, rotation, origin, scale * SpriteManager.GFX_MUL, effects, layerDepth);
		}

		public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
		{
			batch.Draw(texture, position * SpriteManager.GFX_MUL, sourceRectangle, color, rotation, origin, scale * SpriteManager.GFX_MUL, effects, layerDepth);
		}

		public void DrawString(SpriteFont font, string text, Vector2 position, Color color)
		{
			DrawString(font, text, position, color, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0f);
		}

		public void DrawString(SpriteFont font, string text, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
		{
			batch.DrawString(font, text, position * SpriteManager.GFX_MUL, color, rotation, origin, scale * SpriteManager.GFX_MUL, effects, layerDepth);
		}
	}
}
