using System;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using SovietChallengeJavelin1980.Managers;
using Xunit;

namespace SovietChallengeJavelin1980.Tests
{
    /// <summary>
    /// One Game1 for the whole run (MonoGame allows one Game a process), started as Activity1 starts
    /// it, and its frames pumped until the splash has loaded everything.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public Game1 Game { get; }

        public GameFixture()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string name in store.GetFileNames())
                    store.DeleteFile(name);

            Game1.Activity = new Activity1();
            Game = new Game1();
            // As the stand-in's Run does: the phone's full screen is a 480x800 window here.
            ((GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
            for (int i = 0; i < 1000 && StateManager.GetInstance().currentState == null; i++)
                Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
