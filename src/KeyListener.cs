/*
 * Android key listener that passes every key event to the StateManager's current state through
 * OnKeyDown and returns true, so Android treats each key as handled by the game.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using SovietChallengeJavelin1980;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Data;
using Java.Lang;

namespace SovietChallengeJavelin1980 {
	public class KeyListener : Java.Lang.Object, View.IOnKeyListener {
		public bool OnKey(View v, Keycode keyCode, KeyEvent e) {
			StateManager stateManager = StateManager.GetInstance();
			stateManager.currentState.OnKeyDown(e.KeyCode, e);
		    return true;
		}
	}
}
