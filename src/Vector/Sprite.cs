/*
 * Pairs a texture with a tint color, both set by the constructor and kept in public fields, with
 * no behavior of its own.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980;

namespace SovietChallengeJavelin1980.Vector 
{
    public class Sprite 
    {
        public Sprite(Texture2D texture, Color color)
        {
            this.texture = texture;
            this.color = color;
        }
        public Texture2D texture;
        public Color color;
    }
}
