/*
 * Checks what the fixture's startup leaves behind: the title current, every public Texture2D field
 * of SpriteManager loaded apart from continueExistingGame, 12 heads and 8 button shadows, and
 * title music playing. It then checks that an anthem replaces the title track and that
 * PlayTitleMusic brings the menu track back.
 */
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
        /// <summary>
        /// Taking the fixture makes xUnit start the shared game before the test runs; nothing from
        /// it is kept.
        /// </summary>
        public StartTests(GameFixture fixture) { }

        [Fact]
        public void SplashLoadsEveryAssetThenTheTitleIsCurrentWithItsMusic()
        {
            StateManager sm = StateManager.GetInstance();
            Assert.Same(sm.titleMenu, sm.currentState);

            SpriteManager spm = SpriteManager.GetInstance();
            // Fields are found by reflection, so a texture field added later is checked without
            // changing the test.
            var unset = typeof(SpriteManager).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(Texture2D) && f.GetValue(spm) == null && f.Name != "continueExistingGame")
                .Select(f => f.Name);
            Assert.Empty(unset);
            Assert.Equal(12, spm.heads.Count);
            Assert.Equal(8, spm.buttonShadows.Count);
            Assert.NotNull(spm.scoreFontSmall);

            SoundManager sound = SoundManager.GetInstance();
            FieldInfo player = typeof(SoundManager).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo playId = typeof(SoundManager).GetField("playId", BindingFlags.NonPublic | BindingFlags.Instance);
            // The private player is Android's MediaPlayer; IsPlaying shows the title music really
            // started.
            Assert.True(((Android.Media.MediaPlayer)player.GetValue(sound)).IsPlaying);

            // An anthem asked for while the title's track plays takes its place.
            sound.PlayMusic(Resource.Raw.fin_anthem_fast, 0.45f);
            // playId holds the raw resource id of the track now asked for.
            Assert.Equal(Resource.Raw.fin_anthem_fast, playId.GetValue(sound));
            sound.PlayTitleMusic(0.45f);
            Assert.Equal(Resource.Raw.menu, playId.GetValue(sound));
        }
    }
}
