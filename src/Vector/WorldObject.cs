/*
 * Poses and draws a figure built from Part2D pieces: SetPosture writes each posture entry's angle
 * and offset onto its part, TransformWithoutZoom passes the parent to the world part,
 * AdjustTransformed shifts every part in allParts by one offset, and Draw renders the parts that
 * GetDrawList returns.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SovietChallengeJavelin1980.Vector
{
    public class WorldObject
    {
        public Part2D world;
        public List<Part2D> allParts;
    
        public WorldObject()
        {
            allParts = new List<Part2D>();
        }
        public void SetPosture(Posture posture)
        {
            foreach (var partPosture in posture)
            {
                partPosture.part.Angle = partPosture.angle;
                partPosture.part.offset = partPosture.offset;
            }
        }

        public void TransformWithoutZoom(Part2D parent)
        {
            world.TransformWithoutZoom(parent);
        }

        public void AdjustTransformed(Vector2 offset)
        {
            foreach (Part2D part in allParts)
                part.AdjustTransformed(offset);
        }

        /// <summary>
        /// This base version returns null, so Draw draws nothing unless a subclass overrides it to
        /// supply the parts and their order.
        /// </summary>
        public virtual List<Part2D> GetDrawList()
        {
            return null;
        }

        public virtual void Draw(ElviviaSpriteBatch spriteBatch, float zoom, Vector2 center)
        {
            List<Part2D> drawList = GetDrawList();

            if (drawList != null)
                foreach (var part in drawList)
                    part.Draw(spriteBatch, zoom, center);
        }

    }
}
