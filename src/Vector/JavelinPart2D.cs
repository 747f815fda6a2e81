/*
 * Javelin part whose sprites are cropped by distance. Above 64 the whole texture is drawn;
 * otherwise its width is cut by 64 minus distance pixels, with negative distances clamped to zero
 * first.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SovietChallengeJavelin1980.Vector
{
	public class JavelinPart2D : Part2D
	{
		public float distance;

		public JavelinPart2D(String name) : base(name)
		{}

		public override void Draw(ElviviaSpriteBatch batch, float zoom, Vector2 center)
		{
		    int GFX_WIDTH = SpriteManager.GFX_WIDTH;

			foreach( Sprite sprite in sprites )
			{
				Vector2 origin = new Vector2(GFX_WIDTH/2 + ((transformedOffset.X - center.X) * zoom),
											  (400) + ((transformedOffset.Y - center.Y) * zoom));
				if (distance < 0)
					distance = 0;
				if (distance > 64)
					batch.Draw(sprite.texture, origin, null, sprite.color, transformedAngle, this.origin, zoom, SpriteEffects.None, 0 );
			    else
				{
				    SpriteManager sMgr = SpriteManager.GetInstance();
					// For example, a texture 200 pixels wide with distance 20 uses a source
					// rectangle 200 - 64 + 20 = 156 pixels wide.
					batch.Draw(sprite.texture, origin, new Rectangle(0, 0, (int) (sMgr.GetSize(sprite.texture).X) - 64 + ((int) distance), (int) (sMgr.GetSize(sprite.texture).Y)), sprite.color, transformedAngle, this.origin, zoom, SpriteEffects.None, 0);
				}
			}
		}
	}
}
