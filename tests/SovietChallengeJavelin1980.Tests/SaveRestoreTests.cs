/*
 * Checks that the game's backup and restore bring back its athletes, records, current state,
 * postures and clock, that an unreadable save lands on a running title, and that the clock and
 * storage helpers behave as these depend on. Most tests seed the shared game through Play's Reset,
 * StartEvent or taps, call Backup, then Restart, which drops the DataManager, StateManager and
 * TimeManager singletons by reflection and rebuilds them before Restore. Assertions read the
 * rebuilt singletons, so they only mean something after Restart. The clock test puts the pause
 * state back, because every test here drives the same Game1.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.States;
using SovietChallengeJavelin1980.Vector;
using Xunit;
using static SovietChallengeJavelin1980.Tests.Play;

namespace SovietChallengeJavelin1980.Tests
{
    /// <summary>
    /// The "Game" collection stops xUnit from running these tests in parallel with the other
    /// classes that drive the same Game1 and singletons.
    /// </summary>
    [Collection("Game")]
    public class SaveRestoreTests
    {
        readonly Game1 game;

        public SaveRestoreTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        /// <summary>
        /// A restart after Activity1's backup: fresh managers, then what Game1 does once loading
        /// has finished (the world objects, the states, the title, Restore).
        /// </summary>
        void Restart()
        {
            // Nulling each static instance makes the next GetInstance build a new manager, so the
            // values checked afterwards come from Restore and not from the old objects.
            typeof(DataManager).GetField("dataManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(StateManager).GetField("manager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(TimeManager).GetField("manager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            DataManager dm = DataManager.GetInstance();
            // The thrower must exist before Restore, because restored postures are compared by
            // reference against this new thrower's fields.
            dm.thrower = new Thrower(game.Content);
            dm.track = new Track(game.Content);
            dm.javelin = new Javelin(game.Content);
            dm.crowd = new Crowd(game.Content);
            StateManager sm = StateManager.GetInstance();
            sm.CreateStates(game, game.Content);
            // Restore starts with the title current; the fallback test expects it to still be
            // current when the save cannot be read.
            sm.currentState = sm.titleMenu;
            game.Restore();
        }

        [Fact]
        public void BackupAndRestoreBringBackAthletesRecordsStateAndClock()
        {
            Reset(game, "Ann", "Bob");
            StartEvent(game, "Ann");
            // Set by hand so the restored record can be matched against exact values.
            Dm.worldRecord.distance = 91.5f;
            Dm.worldRecord.name = "Bob";
            Frames(game, 5);
            // Taken after the frames, so the restored clock must equal this value even though
            // Restart built a new TimeManager.
            TimeSpan clock = TimeManager.GetInstance().GetTime().TotalGameTime;

            game.Backup();
            Restart();

            Assert.Equal(new[] { "Ann", "Bob" }, Dm.athletes.athletes.Where(a => a.type == TYPE.HUMAN).Select(a => a.Name));
            // Only one human was ticked, yet 12 competitors must come back, so the whole
            // competitor list has to be in the save.
            Assert.Equal(12, Dm.athletes.competitors.Count);
            Assert.Equal((91.5f, "Bob"), (Dm.worldRecord.distance, Dm.worldRecord.name));
            Assert.Same(Sm.prepareState, Sm.currentState);
            // A restored event comes back paused, while the failed restore below leaves the clock
            // Running.
            Assert.Equal(PauseStates.Paused, TimeManager.GetInstance().GetPauseState());
            Assert.Equal(clock, TimeManager.GetInstance().GetTime().TotalGameTime);
        }

        [Fact]
        public void ASaveThatCannotBeReadFallsBackToAFreshTitle()
        {
            Reset(game, "Ann");
            StartEvent(game, "Ann");
            game.Backup();
            // Overwriting DATA_MANAGER after the backup leaves a save that exists but holds only
            // an empty root.
            Storage.Save(new XDocument(new XElement("root")), "DATA_MANAGER");

            Restart();

            Assert.True(Dm.restoreFailed);
            Assert.Same(Sm.titleMenu, Sm.currentState);
            Assert.Equal(PauseStates.Running, TimeManager.GetInstance().GetPauseState());
        }

        [Fact]
        public void TickedAthletesComeBackAfterARestart()
        {
            Reset(game, "Ann", "Bob", "Cid");
            GoTo(game, Sm.startGameMenu);
            TapAthlete(game, "Ann");
            TapAthlete(game, "Cid");

            game.Backup();
            Restart();

            Assert.Same(Sm.startGameMenu, Sm.currentState);
            // Two of the three athletes were ticked; the rebuilt menu can only know that from the
            // save.
            Assert.Equal(2, Sm.startGameMenu.SelectedPlayerCount());
        }

        [Fact]
        public void AResultsScreenPostureIsFoundAgain()
        {
            Reset(game);
            // These postures are backed up through Dm.Backup alone, not game.Backup.
            Dm.previousPosture = Dm.thrower.waitingResult1;
            Dm.nextPosture = Dm.thrower.waitingResult2;

            Dm.Backup();
            Restart();

            // Assert.Same requires the saved posture to be mapped back to the very object on the
            // new thrower, not an equal copy.
            Assert.Same(Dm.thrower.waitingResult1, Dm.previousPosture);
            Assert.Same(Dm.thrower.waitingResult2, Dm.nextPosture);
        }

        [Fact]
        public void TheGameClockStopsWhilePausedAndTheRealClockGoesOn()
        {
            TimeManager tm = TimeManager.GetInstance();
            PauseStates before = tm.GetPauseState();
            // The local game shadows the Game1 field and holds the game clock's total before the
            // test.
            TimeSpan game = tm.GetTime().TotalGameTime, real = tm.GetRealTime();
            // Its 30 ms elapsed time is the step fed to AddTime on each call.
            Microsoft.Xna.Framework.GameTime slice = new Microsoft.Xna.Framework.GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(30));

            tm.SetPause(PauseStates.Paused);
            // While paused, the game total stays put and its elapsed time is zero, yet the real
            // clock still gains the 30 ms.
            tm.AddTime(slice);
            Assert.Equal(game, tm.GetTime().TotalGameTime);
            Assert.Equal(TimeSpan.Zero, tm.GetTime().ElapsedGameTime);
            Assert.Equal(real + slice.ElapsedGameTime, tm.GetRealTime());

            tm.pauseState = PauseStates.Running;
            tm.AddTime(slice);
            tm.AddTime(slice);
            // Two running slices add 2 × 30 = 60 ms to the total, while the elapsed time is one
            // slice, not their sum.
            Assert.Equal(game + TimeSpan.FromMilliseconds(60), tm.GetTime().TotalGameTime);
            Assert.Equal(slice.ElapsedGameTime, tm.GetTime().ElapsedGameTime);
            // Puts back the pause state the other tests started from.
            tm.SetPause(before);
        }

        [Fact]
        public void StorageGivesBackWhatItSavedAndNullForAMissingName()
        {
            XDocument document = new XDocument(new XElement("root", new XElement("a", "1")));
            Storage.Save(document, "STORAGE_TEST");

            // XDocument has no value equality, so the saved and loaded documents are compared as
            // text.
            Assert.Equal(document.ToString(), Storage.Load("STORAGE_TEST").ToString());
            Assert.Null(Storage.Load("NO_SUCH_FILE"));
        }
    }
}
