/*
 * Drives the menus of the shared game by taps, key events and the Back key, and checks where each
 * one leads. The tests cover the title's closed sync and its store link, saving on exit, ticking,
 * adding and deleting athletes, and the rules for names. They also cover the city map, statistics
 * sorting and Back between screens. Message boxes are read through MessageBoxes, and private menu
 * fields by reflection through Field.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using Android.Views;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.States;
using Xunit;
using static SovietChallengeJavelin1980.Tests.Play;

namespace SovietChallengeJavelin1980.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly Game1 game;

        public MenuTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        [Fact]
        public void TitleSyncIsClosedAndFullVersionOpensTheStorePage()
        {
            Reset(game);
            // The sync button on the title only brings up an upload-failed box and leaves the
            // title in place.
            Tap(game, 240, 720);
            Assert.StartsWith("UPLOAD FAILED", MessageBoxes.Title);
            Assert.Same(Sm.titleMenu, Sm.currentState);

            MessageBoxes.Clear();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Tap(game, 340, 70);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("android.intent.action.VIEW market://details?id=", output.ToString());
            Assert.Same(Sm.titleMenu, Sm.currentState);
        }

        [Fact]
        public void BackOnTheTitleSavesAndEndsTheGame()
        {
            Reset(game, "Ann");
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                store.DeleteFile("DATA_MANAGER");
            FieldInfo shouldExit = typeof(Game1).BaseType.BaseType.GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);

            Back(game);

            Assert.True((bool)shouldExit.GetValue(game));
            // The process ends there on a device; here the run goes on without the request.
            shouldExit.SetValue(game, false);
            game.backButtonDown = false;
            Assert.Contains("Ann", Storage.Load("DATA_MANAGER").ToString());
        }

        [Fact]
        public void TickingAthletesCapsAtTwelveAndStartFillsTheField()
        {
            // Thirteen athletes: twelve ticks reach the cap, and the thirteenth is refused with a
            // box, which leaves the count at twelve.
            Reset(game, Enumerable.Range(1, 13).Select(i => "Athlete " + i).ToArray());
            GoTo(game, Sm.startGameMenu);
            for (int i = 1; i <= 12; i++)
                TapAthlete(game, "Athlete " + i);
            Assert.Equal(12, Sm.startGameMenu.SelectedPlayerCount());

            TapAthlete(game, "Athlete 13");
            Assert.StartsWith("TOO MANY PLAYERS", MessageBoxes.Title);
            Assert.Equal(12, Sm.startGameMenu.SelectedPlayerCount());
            // The refused athlete's Guid never reaches the selected list.
            Assert.DoesNotContain(Dm.athletes.athletes.Last().Guid, Dm.startGameSelectedPlayers);

            Reset(game, "Ann", "Bob");
            GoTo(game, Sm.startGameMenu);
            TapAthlete(game, "Ann");
            // Starting with only Ann ticked fills the field to twelve with Ann as its one human;
            // Bob, who is not ticked, is left out.
            Tap(game, 240, 700);
            Assert.Same(Sm.cityMenu, Sm.currentState);
            Assert.Equal(12, Dm.athletes.competitors.Count);
            Assert.Single(Dm.athletes.competitors, a => a.type == TYPE.HUMAN);
            Assert.DoesNotContain(Dm.athletes.competitors, a => a.Name == "Bob");
        }

        [Fact]
        public void HoldingAnAthleteAsksToDeleteAndYesRemovesThem()
        {
            Reset(game, "Ann", "Bob");
            GoTo(game, Sm.startGameMenu);
            // A point 74 below the Y position of Bob's button; held there for 40 frames it brings
            // up the delete box, and then the finger lifts.
            float y = Field<System.Collections.Generic.List<PlayerButton>>(Sm.startGameMenu, "playerButtons").First(b => b.athlete.Name == "Bob").position.Y + 74;
            Finger(240, y, TouchLocationState.Pressed);
            Frames(game, 40);
            Assert.StartsWith("DELETE PLAYER", MessageBoxes.Title);
            Finger(240, y, TouchLocationState.Released);
            Frames(game, 2);

            // Button 0 of the box is yes; tapping 10 inside its corner removes Bob and closes the
            // box.
            MenuButton yes = MessageBoxes.Button(0);
            Tap(game, yes.position.X + 10, yes.position.Y + 10);
            Frames(game);

            Assert.Equal(0, MessageBoxes.Count);
            Assert.Equal(new[] { "Ann" }, Dm.athletes.athletes.Select(a => a.Name));
        }

        /// <summary>
        /// Reads the menu's private name field by reflection.
        /// </summary>
        static NameButtonWithCursor NameField() => Field<NameButtonWithCursor>(Sm.newAthleteMenu, "enterNameButton");

        [Fact]
        public void NewAthleteIsTypedPickedAndSavedFirst()
        {
            Reset(game, "Bob");
            GoTo(game, Sm.startGameMenu);
            Tap(game, 240, 144);
            Assert.Same(Sm.newAthleteMenu, Sm.currentState);

            Tap(game, 240, 110);
            foreach (char c in "Annx")
                Key(game, Keycode.Unknown, c);
            Key(game, Keycode.Del);
            Assert.True(NameField().editorMode);
            // Enter closes the editor and hides the cursor, and the name is kept.
            Key(game, Keycode.Enter);
            Assert.Equal("Ann", NameField().Text);
            Assert.False(NameField().editorMode);

            // From the main mode, one tap opens the face choice; a face tap and then 240, 450 move
            // on to the team choice, and the team tap returns to the main mode.
            Tap(game, 240, 280);
            Assert.Equal(NewAthleteMenu.MenuMode.FACE, Sm.newAthleteMenu.menuMode);
            Tap(game, 180, 220);
            Tap(game, 240, 450);
            Assert.Equal(NewAthleteMenu.MenuMode.TEAM, Sm.newAthleteMenu.menuMode);
            Tap(game, 420, 100);
            Assert.Equal(NewAthleteMenu.MenuMode.MAIN, Sm.newAthleteMenu.menuMode);

            // Saving returns to the start menu with the new athlete at index 0, ahead of Bob, with
            // the face and team tapped above.
            Tap(game, 240, 700);
            Assert.Same(Sm.startGameMenu, Sm.currentState);
            Athlete first = Dm.athletes.athletes[0];
            Assert.Equal(("Ann", 5, TEAM.CCCP), (first.Name, first.head, first.team));

            // Back with the keyboard up only closes it; the next Back leaves the screen.
            Tap(game, 240, 144);
            Tap(game, 240, 110);
            Back(game);
            Assert.Same(Sm.newAthleteMenu, Sm.currentState);
            Assert.False(NameField().editorMode);
            Back(game);
            Assert.Same(Sm.startGameMenu, Sm.currentState);
        }

        /// <summary>
        /// A blank name, a name of spaces only and a name already used are each refused with a box
        /// on saving, which keeps the menu open and Bob the only athlete.
        /// </summary>
        [Theory]
        [InlineData("", "NAME NOT ENTERED")]
        [InlineData("  ", "NAME NOT ENTERED")]
        [InlineData("Bob", "DUPLICATE NAME")]
        public void NewAthleteRefusesAnEmptyOrUsedName(string name, string title)
        {
            Reset(game, "Bob");
            GoTo(game, Sm.startGameMenu);
            Tap(game, 240, 144);
            Tap(game, 240, 110);
            foreach (char c in name)
                Key(game, Keycode.Unknown, c);
            Key(game, Keycode.Enter);

            Tap(game, 240, 700);

            Assert.StartsWith(title, MessageBoxes.Title);
            Assert.Same(Sm.newAthleteMenu, Sm.currentState);
            Assert.Single(Dm.athletes.athletes);
        }

        [Fact]
        public void MoscowStartsTheEventAndOtherCitiesAreClosed()
        {
            Reset(game, "Ann");
            GoTo(game, Sm.startGameMenu);
            TapAthlete(game, "Ann");
            Tap(game, 240, 700);

            // Paris on the city map is closed with a trial-version box; Moscow at 100, 150 starts
            // the event and sets city 1.
            Tap(game, 340, 300);
            Assert.StartsWith("PARIS NOT AVAILABLE", MessageBoxes.Title);
            Assert.Contains("Paris is not available in the trial version.", MessageBoxes.Title);
            Assert.Same(Sm.cityMenu, Sm.currentState);
            MessageBoxes.Clear();

            Tap(game, 100, 150);
            Assert.Same(Sm.prepareState, Sm.currentState);
            Assert.Equal(1, Dm.city);
        }

        [Fact]
        public void StatisticsButtonsSortByTheirOwnMeasure()
        {
            Reset(game, "A", "B", "C");
            GoTo(game, Sm.statisticsMenu);
            // One setter per statistics button, in button order; the season's best is given the
            // current time as well as the distance.
            Action<Athlete, float>[] measures =
            {
                (a, v) => a.personalBest.distance = v,
                (a, v) => { Result best = a.GetSeasonsBest(); best.time = DateTime.UtcNow; best.distance = v; },
                (a, v) => a.competitions = (int)v,
                (a, v) => a.firstPlaces = (int)v,
                (a, v) => a.secondPlaces = (int)v,
                (a, v) => a.thirdPlaces = (int)v,
                (a, v) => a.stadiumBest[1].distance = v,
                (a, v) => a.stadiumBest[2].distance = v,
                (a, v) => a.stadiumBest[3].distance = v,
                (a, v) => a.stadiumBest[4].distance = v,
                (a, v) => a.stadiumBest[5].distance = v,
                (a, v) => a.stadiumBest[6].distance = v,
            };
            for (int i = 0; i < measures.Length; i++)
            {
                // Each measure ranks the three in its own order: its leader leads only here.
                for (int k = 0; k < 3; k++)
                    measures[i](Dm.athletes.athletes[k], 10 + (k + i) % 3);
                // The buttons lie in three columns at x 80, 240 and 400, in rows 60 apart from y
                // 30, so button 4 is at 240, 90.
                Tap(game, (i % 3) * 160 + 80, (i / 3) * 60 + 30);
                string leader = Dm.athletes.athletes[(5 - i % 3) % 3].Name;
                Assert.Equal(leader, Field<System.Collections.Generic.List<Athlete>>(Sm.statisticsMenu, "athletes")[0].Name);
                // Each measure is set back to zero before the next button is tried.
                for (int k = 0; k < 3; k++)
                    measures[i](Dm.athletes.athletes[k], 0);
            }
        }

        [Fact]
        public void BackStepsBetweenMenusAndClosesAMessageBox()
        {
            Reset(game, "Ann");
            GoTo(game, Sm.startGameMenu);
            // Back from the start menu returns to the title.
            Back(game);
            Assert.Same(Sm.titleMenu, Sm.currentState);

            GoTo(game, Sm.newAthleteMenu);
            // Back from the face choice only returns the new-athlete menu to its main mode; a
            // second Back leaves the menu.
            Tap(game, 240, 280);
            Back(game);
            Assert.Same(Sm.newAthleteMenu, Sm.currentState);
            Assert.Equal(NewAthleteMenu.MenuMode.MAIN, Sm.newAthleteMenu.menuMode);
            Back(game);
            Assert.Same(Sm.startGameMenu, Sm.currentState);

            GoTo(game, Sm.cityMenu);
            // A closed city opens a box; Back closes just that box, and only the next Back leaves
            // the map.
            Tap(game, 340, 150);
            Assert.Equal(1, MessageBoxes.Count);
            Back(game);
            Assert.Equal(0, MessageBoxes.Count);
            Assert.Same(Sm.cityMenu, Sm.currentState);
            Back(game);
            Assert.Same(Sm.startGameMenu, Sm.currentState);
        }
    }
}
