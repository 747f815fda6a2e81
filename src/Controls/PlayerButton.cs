/*
 * Draws a fixed 468 by 148 tile for one athlete: the head is scaled into a square area on the
 * left, and the trimmed name and a "PB / SB" line are centred in the column to its right. The
 * tile's colours swap depending on whether it is pressed or selected. A companion comparer orders
 * such tiles by the athlete's last-active value, newest first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980.Controls
{
    public class PlayerButton : Control
    {
        /// <summary>
        /// Draw returns without drawing anything while this is null, but the comparer below reads
        /// it with no null check.
        /// </summary>
        public Data.Athlete athlete;

        protected const float FACE_AREA_SIZE = 120.0f;
        protected const float BUTTON_MARGIN = 14.0f;

        SpriteFont font;
        SpriteFont statsFont;

        /// <summary>
        /// Combined with the pressed state by XOR in Draw, so pressing an already selected tile
        /// shows it in the unselected colours.
        /// </summary>
        public bool selected = false;

        public PlayerButton(GraphicsDevice device, Data.Athlete athlete)
        {
            SpriteManager manager = SpriteManager.GetInstance();
            font =  manager.scoreFontBig;
            statsFont = manager.scoreFontSmall;
            this.device = device;
            // The layout arithmetic in Draw is built around these fixed dimensions.
            size.X = 468;
            size.Y = 148;
            this.athlete = athlete;
        }

        public override void Draw(ElviviaSpriteBatch spriteBatch)
        {
            Draw(spriteBatch, Vector2.Zero);
        }

        public override void Draw(ElviviaSpriteBatch spriteBatch, Vector2 offset)
        {
            SpriteManager manager = SpriteManager.GetInstance();

            if (athlete == null)
            {
                return;
            }
            // The name goes through TrimString with a 300 pixel width before it is measured, so
            // the centring below uses the trimmed text.
            string name = manager.TrimString(athlete.Name, font, 300);

            Texture2D athleteHead = manager.heads[athlete.head];
            // The face is 10 pixels shorter than the tile (138), and its width keeps the texture's
            // aspect ratio; for example, a 100x200 head becomes 69x138.
            Vector2 faceSize = new Vector2(((size.Y - 10) / manager.GetSize(athleteHead).Y) * manager.GetSize(athleteHead).X, size.Y - 10);
            // Centres the face in a 120 pixel square inset by the 14 pixel margin; for a 69 wide
            // face, x = position.X + 60 - 34.5 + 14 = position.X + 39.5.
            Vector2 facePos = new Vector2(position.X + FACE_AREA_SIZE / 2.0f - faceSize.X / 2.0f + BUTTON_MARGIN, position.Y + FACE_AREA_SIZE / 2.0f - faceSize.Y / 2.0f + BUTTON_MARGIN);
            // The text column is 468 - 120 - 28 - 2 = 318 wide and starts 136 pixels in, so the
            // name's centre sits at x + 295; its vertical centre is 14 + 30 + 8 = 52 below the
            // top.
            Vector2 namePos = new Vector2(position.X + FACE_AREA_SIZE + BUTTON_MARGIN + 2 + ((int)size.X - (int)FACE_AREA_SIZE - 2 * (int)BUTTON_MARGIN - 2) / 2.0f - font.MeasureString(name).X / 2.0f,
                position.Y + BUTTON_MARGIN + 30 - font.MeasureString(name).Y/2.0f + 8);

            string pbString = "---";
            // A distance of zero or less counts as no record and is shown as "---".
            if (athlete.personalBest.distance > 0)
            {
                pbString = String.Format("{0:0.00}", athlete.personalBest.distance);
            }
            string sbString = "---";
            if (athlete.GetSeasonsBest().distance > 0)
            {
                sbString = String.Format("{0:0.00}", athlete.GetSeasonsBest().distance);
            }

            String stats = "PB: " + pbString + " SB: " + sbString;
            // Uses the same horizontal centre as the name, with its vertical centre at 14 + 30 +
            // 60 - 8 = 96 below the top.
            Vector2 statsPos = new Vector2(position.X + FACE_AREA_SIZE + BUTTON_MARGIN + 2 + ((int)size.X - (int)FACE_AREA_SIZE - 2 * (int)BUTTON_MARGIN - 2) / 2.0f - statsFont.MeasureString(stats).X / 2.0f,
                position.Y + BUTTON_MARGIN + 30 - statsFont.MeasureString(stats).Y / 2.0f + 60 - 8);

            // The positions above are relative to position; the caller's offset is added only when
            // drawing.
            Vector2 tempFacePos = facePos + offset;

            // With exactly one of pressed or selected, the tile uses white background and black
            // text; with neither or both, it gets a CornflowerBlue tint, a grey face and white
            // text.
            if (down ^ selected)
            {
                spriteBatch.Draw(manager.playerButton, position + offset, Color.White);
                // The scale is faceSize divided by the texture size, so the head is drawn at
                // exactly faceSize.
                spriteBatch.Draw(athleteHead, tempFacePos, null, Color.White, 0.0f, Vector2.Zero , new Vector2(faceSize.X / manager.GetSize(athleteHead).X, faceSize.Y / manager.GetSize(athleteHead).Y), SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(font, name, namePos + offset, Color.Black);
                spriteBatch.DrawString(statsFont, stats, statsPos + offset, Color.Black * 0.5f);
            }
            else
            {
                spriteBatch.Draw(manager.playerButton, position + offset, Color.CornflowerBlue);
                spriteBatch.Draw(athleteHead, tempFacePos, null, Color.Gray, 0.0f, Vector2.Zero , new Vector2(faceSize.X / manager.GetSize(athleteHead).X, faceSize.Y / manager.GetSize(athleteHead).Y), SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(font, name, namePos + offset, Color.White);
                spriteBatch.DrawString(statsFont, stats, statsPos + offset, Color.White * 0.5f);
            }
        }
    }

    /// <summary>
    /// Sorts descending by lastActive; equal values compare as 0, so List.Sort places the most
    /// recently active athlete first.
    /// </summary>
    public class OrderPlayerButtonsByActiveTime : IComparer<PlayerButton>
    {
        public int Compare(PlayerButton player1, PlayerButton player2)
        {
            if (player1.athlete.lastActive > player2.athlete.lastActive)
            {
                return -1;
            }
            else if (player1.athlete.lastActive < player2.athlete.lastActive)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
