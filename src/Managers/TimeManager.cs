using System;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.Managers
{
    /// <summary>
    /// Two clocks built from the slices Game1.Update hands in: the real clock always advances, the
    /// game clock only while the pause state is Running. Every saved time stamp (state start,
    /// postures, throw, fades) is on the game clock.
    /// </summary>
    public class TimeManager
    {
        protected const string FILE_NAME = "TIME_MANAGER";
        protected const string GAME_TIME = "gati";

        protected static TimeManager manager;

        public PauseStates pauseState = PauseStates.Running;

        /// <summary>
        /// Stays true until a saved file has been read.
        /// </summary>
        public bool restoreFailed = true;

        protected TimeSpan realTime = TimeSpan.Zero;
        protected TimeSpan gameTime = TimeSpan.Zero;
        protected TimeSpan sliceTime = TimeSpan.Zero;

        protected TimeManager()
        {
        }

        public static TimeManager GetInstance()
        {
            if (manager == null)
            {
                manager = new TimeManager();
            }
            return manager;
        }

        /// <summary>
        /// The slice's TotalGameTime does not advance between slices of one frame, so the clocks
        /// add up ElapsedGameTime themselves.
        /// </summary>
        public void AddTime(GameTime slice)
        {
            sliceTime = slice.ElapsedGameTime;
            realTime += sliceTime;
            if (pauseState == PauseStates.Running)
            {
                gameTime += sliceTime;
            }
        }

        /// <summary>
        /// The elapsed part is zero while not running, so whatever moves by it stands still.
        /// </summary>
        public GameTime GetTime()
        {
            return new GameTime(gameTime, pauseState == PauseStates.Running ? sliceTime : TimeSpan.Zero);
        }

        public TimeSpan GetRealTime()
        {
            return realTime;
        }

        public void SetPause(PauseStates state)
        {
            pauseState = state;
        }

        public PauseStates GetPauseState()
        {
            return pauseState;
        }

        public void Backup()
        {
            try
            {
                XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
                XElement xRoot = new XElement("root");
                xDoc.Add(xRoot);
                xRoot.Add(new XElement(GAME_TIME, gameTime.Ticks));

                Storage.Save(xDoc, FILE_NAME);
            }
            catch (Exception)
            {
            }
        }

        public void Restore()
        {
            try
            {
                XDocument xDoc = Storage.Load(FILE_NAME);
                if (xDoc != null)
                {
                    gameTime = new TimeSpan((long)xDoc.Root.Element(GAME_TIME));
                    restoreFailed = false;
                }
            }
            catch (Exception e)
            {
                Game1.debugInfo.Add(e.Message);
            }
        }
    }
}
