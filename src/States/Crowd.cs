using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using SovietChallengeJavelin1980.Vector;

namespace SovietChallengeJavelin1980.States
{
    /// <summary>
    /// The stadium crowd behind the track, 15 tiles of the crowd texture side by side. Game1.DrawCrowd
    /// draws it at a quarter of the camera's position and twice its zoom, so the tiles from -1024
    /// to 6656 fill the view from the run-up to a flight of about 120 m even at the widest zoom.
    /// </summary>
    public class Crowd : WorldObject
    {
        /// <summary>
        /// The track begins at y 300 and the camera sits at y 200 (BaseState.GetCenter); at a
        /// quarter of that and twice the zoom, a bottom edge at y 100 meets the track's top edge.
        /// </summary>
        protected const float BOTTOM_Y = 100.0f;

        public Crowd(ContentManager content)
        {
            SpriteManager manager = SpriteManager.GetInstance();

            world = new Part2D("world");

            for (int i = 0; i < 15; i++)
            {
                Part2D part = new Part2D("crowd " + i);
                part.origin = new Vector2(0.0f, 0.0f);
                part.offset = new Vector2(-1024 + i * 512, BOTTOM_Y - manager.crowd.Height);
                part.sprites.Add(new Sprite(manager.crowd, Color.White));

                world.children.Add(part);
                allParts.Add(part);
            }
        }

        public override List<Part2D> GetDrawList()
        {
            return world.children;
        }
    }
}
