/*
 * Builds two world objects for the throwing field. Track lays out 13 tiles of 512 pixels next to
 * the zero line and, when drawn, overlays a yellow opponent or black personal-best marker plus
 * white lines with labels every 10 m from 50 to 100 m. Javelin models a parabolic flight in
 * seconds: horizontal distance grows linearly, altitude changes under a constant 9.81 * 160
 * acceleration, the landing time comes from a quadratic, and the angle comes from the slope
 * between two sampled points.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;


namespace SovietChallengeJavelin1980.Vector
{
    public class Track : WorldObject
    {
        
        /// <summary>
        /// Label textures for 50 through 100 m, indexed by i - 5 in Draw.
        /// </summary>
        private List<Texture2D> lines;
        /// <summary>
        /// Both default to 100; Draw shows nextOpponent while it is positive and falls back to
        /// personalBest otherwise.
        /// </summary>
        private float personalBest = 100.0f;
        private float nextOpponent = 100.0f;

        public void SetPersonalBest(float personalBest)
        {
            this.personalBest = personalBest;
        }

        public void SetNextOpponent(float nextOpponent)
        {
            this.nextOpponent = nextOpponent;
        }

        public Track(ContentManager content)
        {


            SpriteManager manager = SpriteManager.GetInstance();


            world = new Part2D("world");

            for (int i = 0; i < 13; i++)
            {
                Part2D part = new Part2D("track " + i);
                part.Angle = 0.0f;
                part.origin = new Vector2(0.0f, 0.0f);
                // Tile i sits at LINE_00_POS - (i + 1) * 512; for example, tile 0 is at
                // LINE_00_POS - 512 and tile 12 at LINE_00_POS - 6656.
                part.offset = new Vector2(Constants.LINE_00_POS - (i+1) * 512, 300);
                part.outline = null;
                part.parentOffset = new Vector2(0.0f, 0.0f);
                // The tile next to the zero line uses the end texture; the others repeat the plain
                // track texture.
                if (i == 0)
                {
                    part.sprites.Add(new Sprite(manager.trackEnd, Color.White));			
                }
                else
	            {
                    part.sprites.Add(new Sprite(manager.track, Color.White));			
	            }


                world.children.Add(part);
                allParts.Add(part);
            }

            lines = new List<Texture2D>();
            lines.Clear();
            lines.Add(manager.line50);
            lines.Add(manager.line60);
            lines.Add(manager.line70);
            lines.Add(manager.line80);
            lines.Add(manager.line90);
            lines.Add(manager.line100);

        }

        public override List<Part2D> GetDrawList()
        {
            List<Part2D> parts = new List<Part2D>();
            foreach (Part2D p in world.children)
            {
                parts.Add(p);
            }
            return parts;
        }

        public override void Draw(ElviviaSpriteBatch spriteBatch, float zoom, Vector2 center)
        {
            base.Draw(spriteBatch, zoom, center);

            if (nextOpponent > 0)
            {
                // Converts metres to world pixels, then to screen x as 240 + (x - center.X) *
                // zoom, so world x equal to center.X lands at screen column 240.
                float x = Constants.LINE_00_POS + nextOpponent * Constants.PIXELS_PER_M;
                float pos = 240 + (x - center.X) * zoom;
                spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle((int)pos, 0, 2, SpriteManager.GFX_HEIGHT), Color.Yellow);
            }
            else if (personalBest > 0)
            {
                float x = Constants.LINE_00_POS + personalBest * Constants.PIXELS_PER_M;
                float pos = 240 + (x - center.X) * zoom;
                spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle((int)pos, 0, 2, SpriteManager.GFX_HEIGHT), Color.Black);
            }

            // i runs 5 to 10, giving lines at 50, 60, and so on up to 100 m, each with its label
            // 10 pixels to the right and 10 down.
            for (int i = 5; i < 11; i++)
            {
                float x = Constants.LINE_00_POS + i * 10 * Constants.PIXELS_PER_M;
                float pos = 240 + (x - center.X) * zoom;
                spriteBatch.Draw(SpriteManager.GetInstance().pixel, new Rectangle((int)pos, 0, 2, SpriteManager.GFX_HEIGHT), Color.White);
                spriteBatch.Draw(lines[i-5], new Vector2(pos + 10, 10), Color.White);
            }

            
        }
    }

    public class Javelin : WorldObject
    {
        public JavelinPart2D javelin;
        public Part2D javelinTip;
        public Part2D javelinTail;
        public Part2D javelinGround;

        public Vector2 throwSpeed;
        public float throwTime;
        public float throwAngle;
        public Vector2 throwPos;

        public float maxFlightTime;

        public Vector2 throwEndPos = Vector2.Zero;

        /// <summary>
        /// Clears the throw parameters before a new throw; throwEndPos is left unchanged.
        /// </summary>
        public void Init()
        {
            throwSpeed = new Vector2();
            throwTime = 0;
            throwAngle = 0;
            throwPos = new Vector2();

            maxFlightTime = 0;
        }


        public float GetCurrentAngle(float currentTime)
        {

            // The samples are symmetric about the current flight time, and x is linear while y is
            // quadratic in time, so this secant has exactly the tangent slope whatever the step.
            // The angle is in degrees plus 90, so level flight gives 90.
            float distanceBack = GetCurrentDistance(currentTime, -50);
            float altitudeBack = GetCurrentAltitude(currentTime, -50);
            float distanceForward = GetCurrentDistance(currentTime, 50);
            float altitudeForward = GetCurrentAltitude(currentTime, 50);

            float angle = (float)(Math.Atan2(altitudeForward - altitudeBack, distanceForward - distanceBack) * 180 / Math.PI + 90.0);
            return angle;
        }

        public void CountFlightTime()
        {
            double a = 9.81f * 160;
            double bb = throwSpeed.Y;
            double c = 576;

            // Solves (a / 2)t² + bb·t = c for the positive root, the time when altitude has grown
            // by 576 from throwPos.Y; with bb = 0, t = sqrt(2 * 1569.6 * 576) / 1569.6 ≈ 0.857 s.
            double duration = (-2 * bb + Math.Sqrt((4 * bb * bb) + (8 * a * c))) / (2 * a);
            this.maxFlightTime = (float)duration;
        }

        public float GetCurrentFlightTime(float currentTime)
        {
            // throwTime and currentTime are in milliseconds; the result is in seconds and is
            // clamped to maxFlightTime, so every later time gives the landing pose.
            float flightTime = (currentTime - throwTime) / 1000;
            if (flightTime > maxFlightTime)
            {
                flightTime = maxFlightTime;
            }
            return flightTime;
        }

        public float GetFlightOvertime(float currentTime)
        {
            // Milliseconds past the computed landing time; negative while the javelin is still in
            // flight.
            return currentTime - (throwTime + maxFlightTime*1000);
        }

        public float GetCurrentDistance(float currentTime, float modifier)
        {
            float flightTime = GetCurrentFlightTime(currentTime) + modifier;
            float throwerSpeed = throwSpeed.X;
            float oldPos = throwPos.X;

            return flightTime*throwerSpeed+oldPos;
        }

        public float GetCurrentAltitude(float currentTime, float modifier)
        {
            float flightTime = GetCurrentFlightTime(currentTime) + modifier;
            float startSpeed = throwSpeed.Y;
            // Using the average of the start and end speeds makes the result throwPos.Y + v0·t +
            // (1569.6 / 2)·t².
            float endSpeed = throwSpeed.Y + 9.81f * 160 * flightTime;
            float averageSpeed = (startSpeed + endSpeed) / 2;

            return throwPos.Y + averageSpeed * flightTime;
        }

        public Javelin(ContentManager content)
        {


            SpriteManager manager = SpriteManager.GetInstance();


            world = new Part2D("world");

            javelin = new JavelinPart2D("javelin");
            javelinTip = new Part2D("javelin tip");
            javelinTail = new Part2D("javelin tail");
            javelinGround = new Part2D("javelin ground");


            javelin.sprites.Add(new Sprite(manager.javelin, Color.White));

            // The children hang at fixed offsets along the shaft from this pivot: the tip 289
            // ahead, the tail 290 behind, and the ground point 63 short of the tip.
            javelin.origin = new Vector2(290, 8);
            javelin.parentOffset = new Vector2(0, 0);
            javelin.Angle = 0.0f;

            javelinTip.origin = new Vector2(0, 0);
            javelinTip.parentOffset = new Vector2(289, 8.5f);
            javelinTip.Angle = 0.0f;

            javelinGround.origin = new Vector2(0, 0);
            javelinGround.parentOffset = new Vector2(290 - 63, 8.5f);
            javelinGround.Angle = 0.0f;

            javelinTail.origin = new Vector2(0, 0);
            javelinTail.parentOffset = new Vector2(-290, 8.5f);
            javelinTail.Angle = 0.0f;

            world.children.Add(javelin);
            javelin.children.Add(javelinTip);
            javelin.children.Add(javelinTail);
            javelin.children.Add(javelinGround);
        }

        /// <summary>
        /// Only the shaft and the ground point are drawn; the tip and tail are reference points.
        /// </summary>
        public override List<Part2D> GetDrawList()
        {
            List<Part2D> parts = new List<Part2D>();
            parts.Add(javelin);
            parts.Add(javelinGround);
            return parts;
        }

        public void SetThrowEndPosition(GameTime currentTime)
        {
            // The sample time lies maxFlightTime past now, and flight time is clamped, so the pose
            // set below is meant to be the landing pose.
            float futureTime = (float)currentTime.TotalGameTime.TotalMilliseconds + maxFlightTime*1000;

            world.offset.X = GetCurrentDistance(futureTime, 0);
            world.offset.Y = GetCurrentAltitude(futureTime * 1000, 0);
            world.Angle = GetCurrentAngle(futureTime * 1000) - 90.0f;

            // Transforms run before the ground point's transformed offset is read, so that offset
            // reflects the world offset and angle just set.
            TransformWithoutZoom(null);

            throwEndPos = javelinGround.GetTransformedOffset();
        }
    }
}
