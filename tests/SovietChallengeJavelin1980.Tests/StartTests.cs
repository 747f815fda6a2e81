using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;
using SovietChallengeJavelin1980.Managers;
using Xunit;

namespace SovietChallengeJavelin1980.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        public StartTests(GameFixture fixture) { }

        [Fact]
        public void SplashLoadsEveryAssetThenTheTitleIsCurrentWithItsMusic()
        {
            StateManager sm = StateManager.GetInstance();
            Assert.Same(sm.titleMenu, sm.currentState);

            SpriteManager spm = SpriteManager.GetInstance();
            var unset = typeof(SpriteManager).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(Texture2D) && f.GetValue(spm) == null && f.Name != "continueExistingGame")
                .Select(f => f.Name);
            Assert.Empty(unset);
            Assert.Equal(12, spm.heads.Count);
            Assert.Equal(8, spm.buttonShadows.Count);
            Assert.NotNull(spm.scoreFontSmall);

            var player = (Android.Media.MediaPlayer)typeof(SoundManager)
                .GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SoundManager.GetInstance());
            Assert.True(player.IsPlaying);
        }
    }
}
