/*
 * A Posture is a named list of per-part angle and offset settings for Part2D parts. The copy
 * constructor creates new PartPosture entries, so a copy's angles and offsets can change without
 * touching the source, while both still refer to the same Part2D objects.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SovietChallengeJavelin1980.Vector
{
    public class Posture : List<PartPosture>
    {
        public string name;

        public Posture(String name)
        {
            this.name = name;
        }

        public Posture(Posture other)
        {
            foreach (PartPosture pp in other)
            {
                Add(new PartPosture(pp));
            }
        }
    }

    public class PartPosture
    {
        public Part2D part;

        public float angle;
        public Vector2 offset = new Vector2(0.0f, 0.0f);

        public PartPosture(Part2D part, float angle)
        {
            this.part = part;
            this.angle = angle;
        }

        public PartPosture(Part2D part, float angle, float offsetX, float offsetY)
            : this(part, angle)
        {
            offset = new Vector2(offsetX, offsetY);
        }

        /// <summary>
        /// Copies the angle and offset values but shares the part reference with the source.
        /// </summary>
        public PartPosture(PartPosture other)
        {
            part = other.part;
            angle = other.angle;
            offset = new Vector2(other.offset.X, other.offset.Y);
        }
    }
}
