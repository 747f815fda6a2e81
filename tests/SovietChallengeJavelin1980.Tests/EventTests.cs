/*
 * Plays javelin events on the game shared by the Game collection. It checks the screen each step
 * reaches, how a throw's distance is scored and stored, how athletes rank, and that the pause menu
 * freezes the game clock.
 */
using System;
using System.Linq;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using Xunit;
using static SovietChallengeJavelin1980.Tests.Play;

namespace SovietChallengeJavelin1980.Tests
{
    [Collection("Game")]
    public class EventTests
    {
        readonly Game1 game;

        public EventTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        /// <summary>
        /// Looks Ann up in the current field each time it is read, as the field is emptied at the
        /// end of an event (see the title check below).
        /// </summary>
        static Athlete Ann => Dm.athletes.competitors.First(a => a.Name == "Ann");

        [Fact]
        public void ThrowsAreStoredComputersThrowAndOnlyTheTopEightGoOnToTheFinalResults()
        {
            Reset(game, "Ann");
            StartEvent(game, "Ann");
            Assert.Same(Sm.prepareState, Sm.currentState);

            // Three rounds, each a throw by Ann, 70 frames on the results screen and a tap onward.
            for (int round = 0; round < 3; round++)
            {
                Throw(game, 200, 200);
                Assert.Same(Sm.resultsState, Sm.currentState);
                Frames(game, 70);
                Assert.Equal(round + 1, Ann.GetResultCount());
                float distance = Ann.GetResult(round);
                Assert.InRange(distance, 1, 40);
                // The distance is the javelin's end X less 5500, divided by 160 and rounded to two
                // places: an end X of 9500 gives 4000 / 160 = 25 m.
                Assert.Equal(Math.Round((Dm.javelin.throwEndPos.X - 5500) / 160, 2), distance, 2);

                // Counts the results of everyone but Ann before the tap that moves on, to compare
                // with the count after it.
                int computerThrows = Dm.athletes.competitors.Sum(a => a.GetResultCount()) - Ann.GetResultCount();
                Tap(game, 240, 400);
                if (round < 2)
                {
                    Assert.Same(Sm.prepareState, Sm.currentState);
                    Assert.Equal(round + 1, Dm.athletes.GetCurrentRound());
                    // Between Ann's turns each of the eleven other competitors throws once, so
                    // their results grow by 11.
                    Assert.Equal(computerThrows + 11, Dm.athletes.competitors.Sum(a => a.GetResultCount()) - Ann.GetResultCount());
                }
            }

            // Ann's short throws leave her among the last four, who get no more turns.
            Assert.Same(Sm.finalResultsState, Sm.currentState);
            Assert.True(Dm.athletes.IsCompetitionCompleted());
            Assert.Equal(1, Ann.competitions);
            Assert.Contains(Ann, Dm.athletes.sortedCompetitors.Skip(8));
            // The top eight have six results each: the three rounds everyone throws, plus three
            // more that only they get.
            Assert.All(Dm.athletes.sortedCompetitors.Take(8), a => Assert.Equal(6, a.GetResultCount()));

            Tap(game, 240, 400);
            Assert.Same(Sm.newspaperMenu, Sm.currentState);
            Tap(game, 240, 400);
            Assert.Same(Sm.titleMenu, Sm.currentState);
            // Leaving through the newspaper to the title empties the field.
            Assert.Empty(Dm.athletes.competitors);
        }

        [Fact]
        public void AthletesRankByTheirThrowsInTurnAndEqualThrowsRankEqual()
        {
            // Of builds an athlete from sorted throws alone; CompareTo gives -1 when the athlete
            // it is called on ranks ahead.
            Athlete Of(params float[] throws) => new Athlete { sortedResults = throws.ToList() };
            Athlete first = Of(80, 70), same = Of(80, 70), fewer = Of(80), none = Of();

            // Equal best throws fall to the next one, so 80, 75 ranks ahead of 80, 70.
            Assert.Equal(-1, Of(80, 75).CompareTo(first));
            Assert.Equal((0, 0), (first.CompareTo(first), first.CompareTo(same)));
            // Over equal throws, the athlete with more throws ranks ahead, and one with none ranks
            // behind one with any.
            Assert.Equal((-1, 1), (first.CompareTo(fewer), fewer.CompareTo(first)));
            Assert.Equal((1, -1), (none.CompareTo(fewer), fewer.CompareTo(none)));
        }

        [Fact]
        public void AThrowPastTheTrialDistanceShowsTheTrialScreen()
        {
            Reset(game, "Ann");
            StartEvent(game, "Ann");

            // A throw past the trial distance leads to the trial screen, and no result is stored
            // until that screen is tapped away.
            Throw(game, 200, -200);

            Assert.Same(Sm.stepsState, Sm.currentState);
            Assert.True((Dm.javelin.throwEndPos.X - 5500) / 160 > Constants.TRIAL_DISTANCE);
            Assert.Empty(Ann.GetResultCache());

            Tap(game, 240, 524);
            Assert.Same(Sm.resultsState, Sm.currentState);
            Frames(game, 70);
            // The throw then goes in as -1, not as its distance.
            Assert.Equal(-1, Ann.GetResult(0));
        }

        [Fact]
        public void BackPausesTheEventResumeCountsDownAndQuitLeavesIt()
        {
            Reset(game, "Ann");
            StartEvent(game, "Ann");
            // Two taps take the event from preparing to the run-up.
            Tap(game, 240, 400);
            Tap(game, 240, 400);
            Assert.Same(Sm.runningState, Sm.currentState);
            TimeManager tm = TimeManager.GetInstance();

            Back(game);
            Assert.Equal(PauseStates.Paused, tm.GetPauseState());
            // The game clock only advances while the state is Running, so ten paused frames leave
            // its total unchanged.
            TimeSpan paused = tm.GetTime().TotalGameTime;
            Frames(game, 10);
            Assert.Equal(paused, tm.GetTime().TotalGameTime);

            // This tap sets Continue, which counts down and turns back to Running within 70
            // frames; only after that does the clock move.
            Tap(game, 240, 544);
            Assert.Equal(PauseStates.Continue, tm.GetPauseState());
            FramesUntil(game, () => tm.GetPauseState() == PauseStates.Running, 70);
            Frames(game, 10);
            Assert.True(tm.GetTime().TotalGameTime > paused);
            Assert.Same(Sm.runningState, Sm.currentState);

            Back(game);
            Tap(game, 240, 694);
            Assert.Same(Sm.newspaperMenu, Sm.currentState);
            Assert.True(Dm.eventCancelled);
            // Quitting leaves the pause state Running again, so the game clock advances in the
            // next event.
            Assert.Equal(PauseStates.Running, tm.GetPauseState());
        }
    }
}
