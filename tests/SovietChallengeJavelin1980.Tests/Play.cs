using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.States;

namespace SovietChallengeJavelin1980.Tests
{
    /// <summary>
    /// Drives the running game as its loop does: frames through Game1's own Update and Draw with
    /// 1/30 s slices, each then shown, touches through MonoGame's touch panel as the window
    /// stand-in feeds them, keys through the window's Android key dispatch.
    /// </summary>
    public static class Play
    {
        static readonly MethodInfo update = typeof(Game1).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo draw = typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        static TimeSpan total;

        public static StateManager Sm => StateManager.GetInstance();
        public static DataManager Dm => DataManager.GetInstance();

        public static void Frames(Game1 game, int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                total += TimeSpan.FromTicks(333333);
                GameTime gameTime = new GameTime(total, TimeSpan.FromTicks(333333));
                update.Invoke(game, new object[] { gameTime });
                draw.Invoke(game, new object[] { gameTime });
                game.GraphicsDevice.Present();
            }
        }

        /// <summary>Steps (a frame, unless given) until the condition holds; fails after the limit.</summary>
        public static void FramesUntil(Game1 game, Func<bool> condition, int limit = 3000, Action<Game1> step = null)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == limit)
                    throw new TimeoutException("condition not reached in " + limit + " steps");
                (step ?? (g => Frames(g)))(game);
            }
        }

        static readonly MethodInfo addTouch = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        /// <summary>A finger event as the platform hands it to MonoGame; the next frame reads it.</summary>
        public static void Finger(float x, float y, TouchLocationState state, int id = 1)
        {
            addTouch.Invoke(null, new object[] { id, state, new Vector2(x, y) });
        }

        /// <summary>A finger put down, one frame held, lifted, and a frame with no finger.</summary>
        public static void Tap(Game1 game, float x, float y)
        {
            Finger(x, y, TouchLocationState.Pressed);
            Frames(game);
            Finger(x, y, TouchLocationState.Released);
            Frames(game, 2);
        }

        public static void Key(Game1 game, Keycode code, int unicodeChar = 0)
        {
            game.Window.Dispatch(new KeyEvent(KeyEventActions.Down, code, unicodeChar));
            game.Window.Dispatch(new KeyEvent(KeyEventActions.Up, code, unicodeChar));
            Frames(game, 2);
        }

        public static void Back(Game1 game) => Key(game, Keycode.Back);

        /// <summary>Goes to a state the way Game1 switches: nextState, then a frame.</summary>
        public static void GoTo(Game1 game, BaseState state)
        {
            Sm.nextState = state;
            Frames(game);
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);

        /// <summary>Taps the athlete's button on the athlete-selection screen, scrolling it into view first.</summary>
        public static void TapAthlete(Game1 game, string name)
        {
            StartGameMenu menu = Sm.startGameMenu;
            PlayerButton button = Field<List<PlayerButton>>(menu, "playerButtons").First(b => b.athlete.Name == name);
            float y = button.position.Y + 74 + Field<float>(menu, "yOffset");
            if (y > 600)
            {
                Finger(240, 500, TouchLocationState.Pressed);
                Frames(game);
                Finger(240, 500 - (y - 300), TouchLocationState.Moved);
                Frames(game);
                Finger(240, 500 - (y - 300), TouchLocationState.Released);
                Frames(game, 2);
                y = button.position.Y + 74 + Field<float>(menu, "yOffset");
            }
            Tap(game, 240, y);
        }

        /// <summary>From the title: ticks the athletes, starts, and picks Moscow.</summary>
        public static void StartEvent(Game1 game, params string[] names)
        {
            GoTo(game, Sm.startGameMenu);
            foreach (string name in names)
                TapAthlete(game, name);
            Tap(game, 240, 700);
            Tap(game, 100, 150);
        }

        /// <summary>
        /// From the prepare screen: a tap hides the scoreboard, a tap starts the run, taps in each
        /// stride's window speed it up, and two fingers throw, the second at (dx, dy) from the first.
        /// Returns when the steps state is left, or when the landed throw waits on the trial buttons.
        /// </summary>
        public static void Throw(Game1 game, float dx, float dy)
        {
            Tap(game, 240, 400);
            Tap(game, 240, 400);
            FramesUntil(game, () => Sm.currentState == Sm.stepsState || Dm.tapState == TAP_STATES.ENABLED);
            FramesUntil(game, () => Sm.currentState != Sm.runningState, step: g =>
            {
                if (Dm.tapState == TAP_STATES.ENABLED)
                    Tap(g, 240, 400);
                else
                    Frames(g);
            });
            FramesUntil(game, () => Dm.tapNowVisible && Dm.previousPosture == Dm.thrower.aboutToThrow);
            Finger(200, 500, TouchLocationState.Pressed, 1);
            Finger(200 + dx, 500 + dy, TouchLocationState.Pressed, 2);
            Frames(game);
            Finger(200, 500, TouchLocationState.Released, 1);
            Finger(200 + dx, 500 + dy, TouchLocationState.Released, 2);
            FramesUntil(game, () => Sm.currentState != Sm.stepsState || Dm.javelinFlying && Dm.javelin.GetFlightOvertime((float)TimeManager.GetInstance().GetTime().TotalGameTime.TotalMilliseconds) > 2500);
        }

        /// <summary>A fresh field of human athletes, the title current and no message box up.</summary>
        public static void Reset(Game1 game, params string[] names)
        {
            MessageBoxes.Clear();
            GoTo(game, Sm.titleMenu);
            Dm.athletes.athletes.Clear();
            Dm.startGameSelectedPlayers.Clear();
            foreach (string name in names)
                Dm.athletes.athletes.Add(new Athlete { Name = name, team = TEAM.FIN });
            TimeManager.GetInstance().SetPause(PauseStates.Running);
        }
    }

    /// <summary>Reads the game's message box queue.</summary>
    public class MessageBoxes : MessageBox
    {
        public static string Title => boxes.Count == 0 ? null : string.Join(" ", boxes[0].title.Select(line => line.Trim()).Where(line => line != ""));
        public static int Count => boxes.Count;
        public static MenuButton Button(int i) => boxes[0].buttons[i];
        public static void Clear() => boxes.Clear();
    }
}
