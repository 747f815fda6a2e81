/*
 * Checks that ElviviaSpriteBatch multiplies both rectangle and position destinations by
 * SpriteManager.GFX_MUL, by drawing at a factor of 2 into a 16×16 render target cleared to black
 * and reading its pixels back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace SovietChallengeJavelin1980.Tests
{
    [Collection("Game")]
    public class SpriteBatchTests
    {
        readonly Game1 game;

        public SpriteBatchTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        [Fact]
        public void DestinationsAreScaledByGfxMul()
        {
            GraphicsDevice device = game.GraphicsDevice;
            ElviviaSpriteBatch batch = new ElviviaSpriteBatch(device);
            Texture2D pixel = SpriteManager.GetInstance().pixel;
            Color[] data = new Color[16 * 16];
            using (RenderTarget2D target = new RenderTarget2D(device, 16, 16))
            {
                // GFX_MUL is static, so the finally block sets it back to 1 before any other test
                // draws.
                SpriteManager.GFX_MUL = 2;
                try
                {
                    device.SetRenderTarget(target);
                    device.Clear(Color.Black);
                    batch.batch.Begin();
                    // The rectangle (1,1,2,2) doubles to (2,2,4,4), covering pixels 2 to 5 on each
                    // axis: white at (2,2) and (5,5), black at (1,1) and (6,6).
                    batch.Draw(pixel, new Rectangle(1, 1, 2, 2), Color.White);
                    // The position (6,1) doubles to (12,2); red at (12,2) and (13,3) with black at
                    // (14,2) means a 2×2 square covering x 12 and 13.
                    batch.Draw(pixel, new Vector2(6, 1), Color.Red);
                    batch.batch.End();
                    // The back buffer is bound again before GetData reads the finished target.
                    device.SetRenderTarget(null);
                    target.GetData(data);
                }
                finally
                {
                    SpriteManager.GFX_MUL = 1;
                }
            }
            Color At(int x, int y) => data[y * 16 + x];

            Assert.Equal(Color.White, At(2, 2));
            Assert.Equal(Color.White, At(5, 5));
            Assert.Equal(Color.Black, At(6, 6));
            Assert.Equal(Color.Black, At(1, 1));
            Assert.Equal(Color.Red, At(12, 2));
            Assert.Equal(Color.Red, At(13, 3));
            Assert.Equal(Color.Black, At(14, 2));
        }
    }
}
