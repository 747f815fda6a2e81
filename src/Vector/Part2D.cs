/*
 * Node in a 2D part hierarchy. Each part has a local offset, an attachment point on its parent
 * (parentOffset) and an angle. Transform or TransformWithoutZoom, called on a root, compute world
 * positions and angles for the whole subtree. The adjust methods shift already-transformed
 * positions afterwards. Draw maps those positions to the screen around a center point.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SovietChallengeJavelin1980.Vector
{
	public class Part2D
	{
		public List<Sprite> sprites;
		public Texture2D outline;
		public String name;
		public Vector2 origin;
		public Vector2 offset = new Vector2(0, 0);
		public Vector2 parentOffset;
		/// <summary>
		/// Stored in radians and set only through the Angle property, which takes degrees.
		/// </summary>
		protected float angle;
		protected Vector2 transformedOffset;
		protected float transformedAngle;

		public List<Part2D> children = new List<Part2D>();

		/// <summary>
		/// Local scale. Only the parent's zoom scales a child's parentOffset; transformedZoom holds
		/// this zoom times the world zoom after Transform.
		/// </summary>
		public Vector2 zoom = new Vector2(1, 1);
		public Vector2 transformedZoom = new Vector2(1, 1);

		/// <summary>
		/// Extra sprite scale applied in Draw only.
		/// </summary>
		public float multiplier = 1;

		public Part2D(String name)
		{
			this.sprites = new List<Sprite>();
			this.name = name;
		}

		/// <summary>
		/// Moves only this part, unlike AdjustTransformedX and AdjustTransformedY, which also move
		/// all descendants.
		/// </summary>
		public void AdjustTransformed(Vector2 offset)
		{
			transformedOffset.X += offset.X;
			transformedOffset.Y += offset.Y;
		}

		public Vector2 GetTransformedOffset()
		{
			return transformedOffset;
		}

		public float Angle
		{
			set
			{
				// For example, 90 degrees becomes 2π * 90 / 360 ≈ 1.571 radians.
				this.angle = (float) (2 * Math.PI * value / 360);
			}
		}

		public void TransformWithoutZoom( Part2D parent )
		{
            if (parent != null)
			{
			    this.transformedOffset = parent.transformedOffset;
			    // The attachment point, scaled by the parent's zoom and plus this part's offset,
			    // is rotated by the parent's world angle and added to the parent's position. With
			    // a parent angle of π/2, parentOffset (10, 0), zoom 1 and no offset, cos is 0 and
			    // sin is 1, so X gains 0 and Y gains 10.
			    this.transformedOffset.X += (float) (((parentOffset.X * parent.zoom.X + offset.X)) * Math.Cos(parent.transformedAngle) - 
											((parentOffset.Y * parent.zoom.Y + offset.Y)) * Math.Sin(parent.transformedAngle));
			    this.transformedOffset.Y += (float) (((parentOffset.X * parent.zoom.X + offset.X)) * Math.Sin(parent.transformedAngle) + 
											((parentOffset.Y * parent.zoom.Y + offset.Y)) * Math.Cos(parent.transformedAngle));
			    // Angles accumulate down the tree, so rotating a parent swings every descendant
			    // with it.
			    this.transformedAngle = parent.transformedAngle + angle;
			} else
			{
			    // A root uses its offsets unrotated as its world position.
			    transformedOffset.X = parentOffset.X + offset.X;
			    transformedOffset.Y = parentOffset.Y + offset.Y;
			    transformedAngle = angle;
			}

			// Children are transformed after this part because they read its transformedOffset and
			// transformedAngle.
			foreach(Part2D child in children)
			{
			    child.TransformWithoutZoom(this);
			}

			
		}

		public void Transform(Part2D parent, float worldZoom)
		{
            if (parent != null)
            {
                this.transformedOffset = parent.transformedOffset;
                // Same rotation as TransformWithoutZoom, but both the parent attachment and the
                // local offset are multiplied by worldZoom.
                this.transformedOffset.X += (float)(((parentOffset.X * parent.zoom.X * worldZoom + offset.X * worldZoom)) * Math.Cos(parent.transformedAngle) -
                                            ((parentOffset.Y * parent.zoom.Y * worldZoom + offset.Y * worldZoom)) * Math.Sin(parent.transformedAngle));
                this.transformedOffset.Y += (float)(((parentOffset.X * parent.zoom.X * worldZoom + offset.X * worldZoom)) * Math.Sin(parent.transformedAngle) +
                                            ((parentOffset.Y * parent.zoom.Y * worldZoom + offset.Y * worldZoom)) * Math.Cos(parent.transformedAngle));
                this.transformedAngle = parent.transformedAngle + angle;
            } else
            {
                transformedOffset.X = parentOffset.X * worldZoom + offset.X * worldZoom;
				transformedOffset.Y = parentOffset.Y * worldZoom + offset.Y * worldZoom;
                transformedAngle = angle;
            }

		    // Set only by Transform; TransformWithoutZoom leaves transformedZoom unchanged.
		    this.transformedZoom = this.zoom * worldZoom;

		    foreach (Part2D child in children)
                child.Transform(this, worldZoom);
		}

		public void AdjustTransformedY(float yDelta)
		{
			transformedOffset.Y += yDelta;
			foreach( Part2D child in children ) {
				child.AdjustTransformedY(yDelta);
			}
		}

		public void AdjustTransformedX(float xDelta)
		{
			transformedOffset.X += xDelta;
			foreach( Part2D child in children ) {
				child.AdjustTransformedX(xDelta);
			}
		}
		
		public virtual void Draw(ElviviaSpriteBatch batch, float zoom, Vector2 center)
		{
		    int GFX_WIDTH = SpriteManager.GFX_WIDTH;

			foreach( Sprite sprite in sprites )
			{
				// The screen position is half the graphics width plus the zoomed X distance from
				// the center, and 400 plus the zoomed Y distance. For example, 50 units right of
				// the center at zoom 2 lands 100 pixels right of the middle.
				Vector2 origin = new Vector2(GFX_WIDTH/2 + ((transformedOffset.X - center.X) * zoom),
											  (400) + ((transformedOffset.Y - center.Y) * zoom));
                if (origin.X >= GFX_WIDTH * 1.5 && (origin.X + sprite.texture.Width) * 1.5 <= 0)
                    continue;
				// Sprites scale by zoom times multiplier, while DrawOutline uses zoom alone.
				batch.Draw(sprite.texture, origin, null, sprite.color, transformedAngle, this.origin, zoom * multiplier, SpriteEffects.None, 0 );
			}
		}

		public void DrawOutline(SpriteBatch batch, float zoom, Vector2 center)
		{
		    int GFX_WIDTH = SpriteManager.GFX_WIDTH;

            // Parts without an outline texture draw nothing here.
            if (outline != null)
            {
                Vector2 origin = new Vector2(GFX_WIDTH / 2 + ((transformedOffset.X - center.X) * zoom),
                                              (400) + ((transformedOffset.Y - center.Y) * zoom));
                batch.Draw(outline, origin, null, Color.White, transformedAngle, this.origin, zoom,
                SpriteEffects.None, 0);
            }
		}
	}
}
