/*
 * Keeps a queue of modal dialogs that are drawn over the game. ShowMessageBox lays out wrapped
 * title and body lines and a column of buttons into a Box and appends it. ProcessMessageBox feeds
 * each update's touches to the first box and reports whether the game may go on. DrawMessageBox
 * paints that first box over a dark overlay. All three share the static list under one lock, so
 * boxes shown from other threads or from a callback queue behind the current one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Data;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace SovietChallengeJavelin1980.Controls
{
	/// <summary>
	/// Pairs a button label with the result handed to the callback when that button is released.
	/// </summary>
	public class MessageBoxButton {
		public string text;
		public MessageBoxResult result;

		public MessageBoxButton (string text, MessageBoxResult result)
		{
			this.text = text;
			this.result = result;
		}
	}

	/// <summary>
	/// Custom replacement for Android MessageBox
	/// </summary>
	public class MessageBox
	{
		protected MessageBox ()
		{
		}

		protected bool IsVisible ()
		{
			return boxes.Count > 0;
		}

		/// <summary>
		/// Only the first entry is shown and takes input; later ones wait until it is removed.
		/// </summary>
		protected static List<Box> boxes = new List<Box> ();

		protected static object lockObject = new object ();

		public class Box {
			public List<MenuButton> buttons;
			public List<string> title;
			public float height;
			public float offset;
			public MessageBoxResultCallback callback;

			/// <summary>
			/// Stays false until an update arrives with no touches, so a finger still down from the
			/// touch that opened the box cannot press one of its buttons.
			/// </summary>
			public bool readyToTakeTouches;

			public delegate void MessageBoxResultCallback (MessageBoxResult result);
		}

		public static void ShowMessageBox (Game game, string _title, string _text, MessageBoxButton[] _buttons, Box.MessageBoxResultCallback _callback)
		{
			lock (lockObject) {
				SpriteManager spm = SpriteManager.GetInstance ();
				int LeftPadding = spm.GetLeftOffset ();
				Box b = new Box ();
				MessageBox.boxes.Add (b);

				b.callback = _callback;
				// The title is upper-cased, and both title and body are wrapped to 440 pixels with
				// an empty line after each, so the buttons start one blank line below the body.
				b.title = spm.SplitString (spm.scoreFontBig, _title.ToUpper (), 440);
				b.title.Add ("");
				b.title.AddRange (spm.SplitString (spm.scoreFontBig, _text, 440));
				b.title.Add ("");
				// The line height is the height of a sample string with tall and descending
				// glyphs. For example, 5 lines of height 40 give 220, so the first button sits at
				// y 220, the second at 368, and height ends at 516.
				float iy = spm.scoreFontBig.MeasureString ("XXYYjjgg__").Y * b.title.Count + 20;
				b.buttons = new List<MenuButton> ();
				foreach (MessageBoxButton mb in _buttons) {
					MenuButton button = new MenuButton (game.GraphicsDevice, mb.text);
						
					
					button.position = new Vector2 (LeftPadding, iy);
					iy += 148;

					// The tag keeps the MessageBoxButton so that the release handler can recover
					// its result.
					button.tag = mb;
					b.buttons.Add (button);
				}
				b.height = iy;
				b.offset = (SpriteManager.GFX_HEIGHT - iy) / 2;
				b.readyToTakeTouches = false;
			}
		}

		/// <returns>False if a message box is above and other stuff should not be executed</returns>
		public static bool ProcessMessageBox (TouchCollection touches, bool backButtonDown)
		{
			lock (lockObject) {
				if (MessageBox.boxes.Count == 0) {
					return true;
				} else {
					Box box = MessageBox.boxes [0];

					if (touches.Count == 0) {
						box.readyToTakeTouches = true;
					}

					// Until the box is ready, true is returned and the game keeps updating under
					// it.
					if (!box.readyToTakeTouches) {
						return true;
					}

					// Back dismisses the box without calling its callback.
					if (backButtonDown) {
						MessageBox.boxes.Remove (box);
						return false;
					}

					// The pressed flags are rebuilt from scratch on each call, so a button shows
					// as pressed only while a touch is inside it.
					foreach (MenuButton button in box.buttons) {
						button.down = false;
					}

					foreach (TouchLocation touchLocation in touches) {
						
						
						foreach (MenuButton button in box.buttons) {
							if (button.IsInside (touchLocation.Position)) {
								button.down = true;

								// Only a release inside a button counts. The callback runs inside
								// the lock; because C# locks are reentrant, it may show another
								// box, which is appended before this one is removed by reference.
								if ((touchLocation.State == TouchLocationState.Released)) {
									// kallback MB znova vytvori, takze nemame problem. restargin TouchCollectionu sme vyriesili
									
									if (box.callback != null) {
										box.callback ((button.tag as MessageBoxButton).result);
									}
									MessageBox.boxes.Remove (box);
								}
							}
						}
					}

				}
					
				return false;
			}
		}

		public static void DrawMessageBox (ElviviaSpriteBatch spriteBatch)
		{
			lock (lockObject) {
				if (MessageBox.boxes.Count > 0) {
					Box b = MessageBox.boxes [0];
					SpriteManager spm = SpriteManager.GetInstance ();
					int LeftOffset = spm.GetLeftOffset ();

					// 90% opaque black covers the whole logical screen.
					spriteBatch.Draw (spm.pixel, new Rectangle (0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.9f);

					float y = 20;
					foreach (string line in b.title) {
						spriteBatch.DrawString (spm.scoreFontBig, line, new Vector2 (LeftOffset + 20, y), Color.White);
						y += spm.scoreFontBig.MeasureString ("XXYYjjgg__").Y;
					}

					foreach (MenuButton mb in b.buttons) {
						// Buttons draw at the positions laid out by ShowMessageBox.
						mb.Draw (spriteBatch);

						y += 148;
					}
				}
			}
		}
	}
}
