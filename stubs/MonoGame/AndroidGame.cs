// Stand-in for the members that MonoGame's Android build has and DesktopGL has not. This Game
// derives from the real DesktopGL one (MG::, see the project file); a type in source wins over the
// imported one of the same name (warning CS0436), so Game1 : Game gets it with no change to src.
// See ../README.md.
extern alias MG;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
	public class Game : MG::Microsoft.Xna.Framework.Game
	{
		public static Android.App.Activity Activity { get; set; }

		AndroidGameWindow window;

		public new AndroidGameWindow Window => window ??= new AndroidGameWindow(this, base.Window);

		/// <summary>
		/// A phone's full screen is this window here, at the size the game asked for.
		/// </summary>
		public new void Run()
		{
			((GraphicsDeviceManager)Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
			base.Run();
		}

		/// <summary>Android asks this first for every key; true means it is handled.</summary>
		public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
		{
			return false;
		}
	}

	public class AndroidGameActivity : Android.App.Activity { }

	/// <summary>
	/// The game's window as an Android view. Desktop keys become Android key events (Escape is
	/// Back, Enter is Enter, Backspace is Del, a typed character is its UnicodeChar), each a Down
	/// then an Up, dispatched as Android does (see Dispatch). The mouse is the finger; a
	/// right-click puts a second finger down, the next one lifts it.
	/// </summary>
	public class AndroidGameWindow : View
	{
		static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent",
			BindingFlags.NonPublic | BindingFlags.Static, null,
			new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

		readonly Game game;
		readonly GameWindow window;
		const int SDL_MOUSEMOTION = 0x400, SDL_MOUSEBUTTONDOWN = 0x401, SDL_MOUSEBUTTONUP = 0x402;
		const byte SDL_BUTTON_LEFT = 1, SDL_BUTTON_RIGHT = 3;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int SdlEventFilter(IntPtr userData, IntPtr sdlEvent);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void SdlAddEventWatch(SdlEventFilter filter, IntPtr userData);

		readonly SdlEventFilter eventWatch;
		bool secondFinger;

		public AndroidGameWindow(Game game, GameWindow window)
		{
			this.game = game;
			this.window = window;
			window.KeyDown += (sender, e) => OnDesktopKey(e.Key, KeyEventActions.Down);
			window.KeyUp += (sender, e) => OnDesktopKey(e.Key, KeyEventActions.Up);
			window.TextInput += (sender, e) =>
			{
				if (char.IsControl(e.Character))
					return;
				Dispatch(new KeyEvent(KeyEventActions.Down, Keycode.Unknown, e.Character));
				Dispatch(new KeyEvent(KeyEventActions.Up, Keycode.Unknown, e.Character));
			};
			// The SDL library MonoGame loaded, whichever file that was.
			IntPtr sdl = (IntPtr)typeof(GameWindow).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
			eventWatch = OnSdlEvent;
			Marshal.GetDelegateForFunctionPointer<SdlAddEventWatch>(NativeLibrary.GetExport(sdl, "SDL_AddEventWatch"))(eventWatch, IntPtr.Zero);
		}

		public object WindowToken => window.Handle;

		void OnDesktopKey(Keys key, KeyEventActions action)
		{
			Keycode code = key switch
			{
				Keys.Escape => Keycode.Back,
				Keys.Enter => Keycode.Enter,
				Keys.Back => Keycode.Del,
				_ => Keycode.Unknown,
			};
			if (code != Keycode.Unknown)
				Dispatch(new KeyEvent(action, code));
		}

		/// <summary>
		/// Back is a hardware key: first Game.OnKeyPreIme, and only if that returns false the key
		/// listener; while the on-screen keyboard is shown, the input method takes its key-down.
		/// Letters, Enter and Del come from the on-screen keyboard, after the input method: straight
		/// to the key listener.
		/// </summary>
		public void Dispatch(KeyEvent e)
		{
			if (e.KeyCode == Keycode.Back)
			{
				var imm = (InputMethodManager)Game.Activity.GetSystemService(Context.InputMethodService);
				if (e.Action == KeyEventActions.Down && imm.IsAcceptingText || game.OnKeyPreIme(e.KeyCode, e))
					return;
			}
			keyListener?.OnKey(this, e.KeyCode, e);
		}

		/// <summary>
		/// SDL reports each mouse event as it arrives (a quick click is pressed and released
		/// between two frames), so the touches are fed from an SDL event watch.
		/// </summary>
		int OnSdlEvent(IntPtr userData, IntPtr sdlEvent)
		{
			int type = Marshal.ReadInt32(sdlEvent);
			if (type < SDL_MOUSEMOTION || type > SDL_MOUSEBUTTONUP)
				return 1;
			Vector2 position = new Vector2(Marshal.ReadInt32(sdlEvent, 20), Marshal.ReadInt32(sdlEvent, 24));
			if (type == SDL_MOUSEMOTION)
			{
				if ((Marshal.ReadInt32(sdlEvent, 16) & 1) != 0)
					AddTouch(1, TouchLocationState.Moved, position);
				return 1;
			}
			byte button = Marshal.ReadByte(sdlEvent, 16);
			if (button == SDL_BUTTON_LEFT)
				AddTouch(1, type == SDL_MOUSEBUTTONDOWN ? TouchLocationState.Pressed : TouchLocationState.Released, position);
			else if (button == SDL_BUTTON_RIGHT && type == SDL_MOUSEBUTTONDOWN)
			{
				secondFinger = !secondFinger;
				AddTouch(2, secondFinger ? TouchLocationState.Pressed : TouchLocationState.Released, position);
			}
			return 1;
		}

		static void AddTouch(int id, TouchLocationState state, Vector2 position)
		{
			addTouchEvent.Invoke(null, new object[] { id, state, position });
		}
	}
}

namespace Microsoft.Xna.Framework.GamerServices
{
	/// <summary>MonoGame for Android's Guide: each End call takes the task its Begin call gave.</summary>
	public static class Guide
	{
		public static string EndShowKeyboardInput(IAsyncResult result)
		{
			return ((System.Threading.Tasks.Task<string>)result).Result;
		}

		public static int? EndShowMessageBox(IAsyncResult result)
		{
			return ((System.Threading.Tasks.Task<int?>)result).Result;
		}
	}
}
