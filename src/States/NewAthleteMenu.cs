/*
 * Builds the screen where a player creates an athlete: a name typed through the Android soft
 * keyboard, a face picker, a team picker and a save button that adds the athlete to DataManager's
 * list. The screen has three modes. Draw rebuilds the shared controls list every frame for the
 * current mode, and Update hit-tests touches against the list the latest Draw built. Choices are
 * copied into DataManager's newAthlete fields as they are made, so InitOnRestore can rebuild the
 * screen, while Init resets both the buttons and those fields. Keyboard visibility moves through
 * three states so that the tap which closes the keyboard never also presses a button.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Android.OS;
using System.Collections.Generic;
using SovietChallengeJavelin1980.Controls;
using SovietChallengeJavelin1980.Managers;
using Microsoft.Xna.Framework.Audio;
using Android.Views;
using Android.Content;
using Android.Views.InputMethods;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.States
{
    public class NewAthleteMenu : BaseState
    {
        public static float SAVE_Y { get { return SpriteManager.GFX_HEIGHT - 152; } }
		/// <summary>
		/// Empty name; ControlTapped refuses to save while the field holds this or only whitespace.
		/// </summary>
		protected const string NO_NAME = "";
        /// <summary>
        /// Starting label of both change buttons; in MAIN mode Draw swaps their image for the
        /// selected face or flag.
        /// </summary>
        protected const string SELECT_FACE = "<TAP TO CHANGE>";
        /// <summary>
        /// Each section header bar is 32 high and its button sits directly under it, so the face
        /// button's top is 188 + 32 = 220.
        /// </summary>
        protected const float HEADER_HEIGHT = 32f;
        protected const float BUTTON_HEIGHT = 120f;
        /// <summary>
        /// MARGIN + HEADER_HEIGHT = 50 is the top of the first grid row in face and team modes, the
        /// same y = 50 used for the first row of team buttons.
        /// </summary>
        protected const float MARGIN = 18f;
        protected const float NAME_ENTRY_Y = 18f;
        protected const float FACE_SELECTION_Y = 188f;
        protected const float TEAM_SELECTION_Y = 358f;
        
        /// <summary>
        /// MAIN shows the name, face and team summary; FACE and TEAM replace it with the matching
        /// grid, and tapping a grid button returns to MAIN.
        /// </summary>
        public enum MenuMode { MAIN, TEAM, FACE };
        public MenuMode menuMode = MenuMode.MAIN;

        /// <summary>
        /// Stays true from Init until the first Update with no touches, so a finger still down from
        /// the previous screen presses nothing here.
        /// </summary>
        bool justEntered = true;

        // Controls
        NameButtonWithCursor enterNameButton;
        NameButton changeFaceButton, changeTeamButton;
        MenuButton saveAthlete;
        
        /// <summary>
        /// Draw's MAIN branch and the save path read GetSelected() without a null check, so each
        /// group must keep one button selected.
        /// </summary>
        CheckButtonGroup teamGroup, faceGroup;

        /// <summary>
        /// First team button (USA) and first face; Init presses these, and the DataManager defaults
        /// it writes match them.
        /// </summary>
        CheckButton defaultTeam, defaultFace;

        private InputMethodManager imm;

        /// <summary>
        /// Visible after ShowKeyboard; any touch moves it to ReadyToHide, and the next Update with
        /// no touches hides the keyboard, which sets Hidden.
        /// </summary>
        public enum KeyboardVisible { Visible, Hidden, ReadyToHide };
        protected KeyboardVisible keyboardVisible = KeyboardVisible.Hidden;

        /// <summary>
        /// Creates every control once; all x positions add the screen's left offset, so the
        /// 480-wide layout shifts as one block.
        /// </summary>
        public NewAthleteMenu(Game1 game, Microsoft.Xna.Framework.Content.ContentManager content)
            :base(game, content)
        {
            var sm = SpriteManager.GetInstance();
            var leftOffset = sm.GetLeftOffset();

            // editorMode on this button is switched on by ShowKeyboard and off by HideKeyboard.
            enterNameButton = new NameButtonWithCursor(game.GraphicsDevice, NO_NAME, new Vector2(480f, BUTTON_HEIGHT), -1);
            enterNameButton.position = new Vector2(leftOffset, NAME_ENTRY_Y + HEADER_HEIGHT);
            enterNameButton.Text = NO_NAME;
            
            changeFaceButton = new NameButton(game.GraphicsDevice, SELECT_FACE, new Vector2(480f, BUTTON_HEIGHT), 300);
            changeFaceButton.position = new Vector2(leftOffset, FACE_SELECTION_Y + HEADER_HEIGHT);

            changeTeamButton = new NameButton(game.GraphicsDevice, SELECT_FACE, new Vector2(480f, BUTTON_HEIGHT), 300);
            changeTeamButton.position = new Vector2(leftOffset, TEAM_SELECTION_Y + HEADER_HEIGHT);

            saveAthlete = new MenuButton(game.GraphicsDevice, sm.saveAthleteString);
            saveAthlete.position = new Vector2(leftOffset + 6, SAVE_Y);

            teamGroup = new CheckButtonGroup();
            faceGroup = new CheckButtonGroup();

            TeamCheckButton cb;

            // Team buttons form a 4-column grid with a 120 px pitch: x offsets 0, 120, 240 and
            // 360, and rows at y = 50, 170, 290, 410 and 530. The first one added, USA, becomes
            // the default.
            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamUsa, teamGroup);
            cb.position = new Vector2(leftOffset, 50f);
            cb.team = TEAM.USA;
            teamGroup.Add(cb);
            
            defaultTeam = cb;

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamUk, teamGroup);
            cb.position = new Vector2(leftOffset + 120, 50f);
            cb.team = TEAM.UK;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamDdr, teamGroup);
            cb.position = new Vector2(leftOffset + 240, 50f);
            cb.team = TEAM.DDR;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamCccp, teamGroup);
            cb.position = new Vector2(leftOffset + 360, 50f);
            cb.team = TEAM.CCCP;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamEsp, teamGroup);
            cb.position = new Vector2(leftOffset + 0, 170f);
            cb.team = TEAM.ESP;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamFra, teamGroup);
            cb.position = new Vector2(leftOffset + 120, 170f);
            cb.team = TEAM.FRA;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamFrg, teamGroup);
            cb.position = new Vector2(leftOffset + 240, 170f);
            cb.team = TEAM.FRG;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamIta, teamGroup);
            cb.position = new Vector2(leftOffset + 360, 170f);
            cb.team = TEAM.ITA;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamFin, teamGroup);
            cb.position = new Vector2(leftOffset + 0, 290f);
            cb.team = TEAM.FIN;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamSwe, teamGroup);
            cb.position = new Vector2(leftOffset + 120, 290f);
            cb.team = TEAM.SWE;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamDk, teamGroup);
            cb.position = new Vector2(leftOffset + 240, 290f);
            cb.team = TEAM.DK;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamNor, teamGroup);
            cb.position = new Vector2(leftOffset + 360, 290f);
            cb.team = TEAM.NOR;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamPol, teamGroup);
            cb.position = new Vector2(leftOffset + 0, 410f);
            cb.team = TEAM.POL;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamCze, teamGroup);
            cb.position = new Vector2(leftOffset + 120, 410f);
            cb.team = TEAM.CZE;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamCan, teamGroup);
            cb.position = new Vector2(leftOffset + 240, 410f);
            cb.team = TEAM.CAN;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamAus, teamGroup);
            cb.position = new Vector2(leftOffset + 360, 410f);
            cb.team = TEAM.AUS;
            teamGroup.Add(cb);


            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamAut, teamGroup);
            cb.position = new Vector2(leftOffset + 0, 530f);
            cb.team = TEAM.AUT;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamSui, teamGroup);
            cb.position = new Vector2(leftOffset + 120, 530f);
            cb.team = TEAM.SUI;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamBel, teamGroup);
            cb.position = new Vector2(leftOffset + 240, 530f);
            cb.team = TEAM.BEL;
            teamGroup.Add(cb);

            cb = new TeamCheckButton(game.GraphicsDevice, sm.teamNed, teamGroup);
            cb.position = new Vector2(leftOffset + 360, 530f);
            cb.team = TEAM.NED;
            teamGroup.Add(cb);

            // Faces use the same 4-column grid, derived from the index: face 5 goes to column 5 %
            // 4 = 1 and row 5 / 4 = 1, at x = leftOffset + 120 and y = 18 + 120 + 32 = 170.
            for (int i = 0; i < SpriteManager.HEAD_COUNT; i++)
            {
                var fb = new FaceCheckButton(game.GraphicsDevice, sm.heads[i], faceGroup);
                fb.position = new Vector2(leftOffset + (i % 4) * 120, MARGIN + (i / 4) * BUTTON_HEIGHT + HEADER_HEIGHT);
                fb.faceIndex = i;
                faceGroup.Add(fb);
            }
            // Index 0 in each group is pressed here and again in Init, so each group has a
            // selection before the first Draw.
            defaultFace = (CheckButton)faceGroup[0];
            ((CheckButton)faceGroup[0]).Press();
            ((CheckButton)teamGroup[0]).Press();
			
			
        }
        
        public override State GetStateEnum()
        {
            return State.NEW_ATHLETE_MENU;
        }

       

        /// <summary>
        /// Resets to MAIN before the base cleanup, so the next Draw starts from the summary view.
        /// </summary>
        public override void Uninit()
        {
            menuMode = MenuMode.MAIN;
            
            base.Uninit();
        }

        /// <summary>
        /// Selects only the button whose team equals newAthleteTeam, setting selected directly
        /// instead of pressing. A value no button carries, such as NONE, leaves no button selected.
        /// </summary>
        public void RestoreTeam(){
            foreach (TeamCheckButton cb in teamGroup) {
                cb.selected = false;
                if (cb.team == DataManager.GetInstance().newAthleteTeam)
                {
                    cb.selected = true;
                }
            }
        }

        /// <summary>
        /// Same as RestoreTeam for faces, matching faceIndex against newAthleteFaceIndex.
        /// </summary>
        public void RestoreFace(){
            foreach (FaceCheckButton cb in faceGroup) {
                cb.selected = false;
                if(cb.faceIndex == DataManager.GetInstance().newAthleteFaceIndex)
                {
                    cb.selected = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the screen from the DataManager fields instead of resetting, so the name, face
        /// and team chosen earlier reappear.
        /// </summary>
        public override void InitOnRestore()
        {
            enterNameButton.Text = DataManager.GetInstance().newAthleteName;
            RestoreTeam();
            RestoreFace();
        }

        /// <summary>
        /// Resets the buttons, the name and the DataManager fields together; USA and 0 match
        /// defaultTeam and defaultFace, so a later InitOnRestore selects the same buttons.
        /// </summary>
        public override void Init()
        {
            base.Init();
            
            defaultFace.Press();
            defaultTeam.Press();
            
			enterNameButton.Text = NO_NAME;
			
            justEntered = true;

            var dm = DataManager.GetInstance();
            dm.newAthleteName = NO_NAME;
            dm.newAthleteTeam = TEAM.USA;
            dm.newAthleteFaceIndex = 0;
        }

        /// <summary>
        /// Completes a Guide keyboard request. A null result leaves the current name alone; any
        /// other result goes to both the button and DataManager.
        /// </summary>
        private void GetText(IAsyncResult result)
        {
            string val = Microsoft.Xna.Framework.GamerServices.Guide.EndShowKeyboardInput(result);
            if (val != null)
            {
                enterNameButton.Text = val;
                DataManager.GetInstance().newAthleteName = val;
            }
        }

        /// <summary>
        /// Only ends the Guide message box request; its result is discarded.
        /// </summary>
        private void CloseMessageBox(IAsyncResult result)
        {
            Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(result);
        }
		
		// For text input
		public class MyResultReceiver : ResultReceiver {
			private NewAthleteMenu menu;

			public MyResultReceiver(NewAthleteMenu menu) : base (null ){
				this.menu = menu;
			}

			/// <summary>
			/// Passes the result to the base class without reading it.
			/// </summary>
			protected override void OnReceiveResult (int resultCode, Bundle resultData){
				base.OnReceiveResult (resultCode, resultData);
			}
		}

		/// <summary>
		/// Back while the keyboard is Visible or ReadyToHide only hides it and reports the key as
		/// handled; otherwise the base class decides.
		/// </summary>
		public override bool OnBackPressed()
		{
			if (keyboardVisible != KeyboardVisible.Hidden)
			{
				HideKeyboard();
				return true;
			}
			return base.OnBackPressed();
		}
		
		/// <summary>
		/// Copies the typed text into DataManager before leaving edit mode, because OnKeyDown
		/// changes only the button's Text. Then it hides the soft input for the game window.
		/// </summary>
		public void HideKeyboard(){
			DataManager.GetInstance().newAthleteName = enterNameButton.Text;
            enterNameButton.editorMode = false;
			var imm = (InputMethodManager) Game.Activity.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(game.Window.WindowToken, 0);
			
			keyboardVisible = KeyboardVisible.Hidden;
		}
		
		/// <summary>
		/// While the keyboard is shown, any key release that arrives before the input method closes
		/// the keyboard and consumes the key.
		/// </summary>
		public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e){
			if (keyboardVisible != KeyboardVisible.Hidden && e.Action == KeyEventActions.Up) {
                HideKeyboard();
                return true;
			}
			return false;
		}
		
		/// <summary>
		/// Puts the name button in edit mode, keeps the InputMethodManager in the field and
		/// requests the soft keyboard twice, the second time with a MyResultReceiver. Setting
		/// Visible last makes Update swallow the next touch.
		/// </summary>
		public void ShowKeyboard()
        {
            enterNameButton.editorMode = true;
			imm = (InputMethodManager) Game.Activity.GetSystemService(Context.InputMethodService);
			imm.ShowSoftInput(game.Window, ShowFlags.Implicit);
			ResultReceiver myResultReceiver = new MyResultReceiver(this);

			imm.ShowSoftInput (game.Window, ShowFlags.Implicit, myResultReceiver);
			
			keyboardVisible = KeyboardVisible.Visible;
        }
		
		/// <summary>
		/// Builds the name from raw key-down events. Enter hides the keyboard, Del trims one
		/// character and any key with a Unicode value is appended; each of these returns true. Back
		/// hides the keyboard but still returns false, as do keys with no character.
		/// </summary>
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (e.Action == KeyEventActions.Down) {
				if (e.KeyCode == Keycode.Back) {
					HideKeyboard();
				}
				else if (e.KeyCode == Keycode.Enter) {
					HideKeyboard();
					return true;
				}
				else if (e.KeyCode == Keycode.Del) {
					// Del on an empty name changes nothing but is still reported as handled.
					if(enterNameButton.Text.Length > 0)
					{
                        enterNameButton.Text = enterNameButton.Text.Substring(0, enterNameButton.Text.Length - 1);
					}
					return true;
				}
				else if(e.UnicodeChar > 0)
				{
					// ConvertFromUtf32 turns the code point into a string, so UnicodeChar 0x41
					// appends A.
					enterNameButton.Text += System.Char.ConvertFromUtf32(e.UnicodeChar);
					return true;
				}

			}

			return false;
		}
		
        /// <summary>
        /// Tests each control in list order. A hit on a change button, save or the name field ends
        /// the loop; a hit grid button is pressed and the loop goes on. Only a successful save
        /// returns a state.
        /// </summary>
        public BaseState ControlTapped(Vector2 touch, List<Control> controls)
        {
            var state = StateManager.GetInstance();
            foreach (var c in controls)
            {
                if (c.IsInside(touch))
                {
                    if (c == changeFaceButton)
                    {
                        // The grid appears on the next Draw, which refills controls for FACE mode.
                        menuMode = MenuMode.FACE;
                        return null;
                    }
                    if (c == changeTeamButton)
                    {
                        menuMode = MenuMode.TEAM;
                        return null;
                    }
                    if (c == saveAthlete)
                    {
                        var dm = DataManager.GetInstance();

						// A name of only spaces fails too, because it trims to length 0.
						if (enterNameButton.Text == NO_NAME ||
							enterNameButton.Text.Trim().Length == 0)
						{
                        	MessageBox.ShowMessageBox(
                        	    game,
                        	    "NAME NOT ENTERED",
                        	    "Please enter a name for your athlete.",
                        	    new MessageBoxButton[] {
                        	        new MessageBoxButton("OK", MessageBoxResult.Ok) 
                        	    },
                        	    null
                        	);
							return null;
						}

						// Checked after the empty test. Either failure shows a one-button box and
						// keeps this screen open.
						if (dm.athletes.Contains(enterNameButton.Text))
                        {
                        	MessageBox.ShowMessageBox(
                        	    game,
                        	    "DUPLICATE NAME",
                        	    "Name " + enterNameButton.Text + " is already in use. Please enter another name for your athlete.",
                        	    new MessageBoxButton[] {
                        	        new MessageBoxButton("OK", MessageBoxResult.Ok) 
                        	    },
                        	    null
                        	);
							return null;
						}
						
						// Face and team come from the groups' selected buttons, not from the
						// DataManager fields; creation time and last-active time share one UTC
						// reading.
						var na = new Athlete();
						
                        na.Name = enterNameButton.Text;
						na.head = ((FaceCheckButton)faceGroup.GetSelected()).faceIndex;
                        na.team = ((TeamCheckButton)teamGroup.GetSelected()).team;
						
						na.lastActive = System.DateTime.UtcNow;
						na.creationTime = na.lastActive;

                        // Inserting at index 0 puts the new athlete ahead of all existing ones.
                        dm.athletes.athletes.Insert(0, na);

                        return state.startGameMenu;
                    }
                    if (c == enterNameButton)
                    {
						// If ShowKeyboard throws, the exception is discarded and the loop
						// continues; because keyboardVisible is set last, it stays Hidden.
						try {
						    ShowKeyboard();
						    return null;
                       	}
                       	catch (Exception) { }
                    }
                    // Pressing a grid button also records the choice in DataManager for
                    // InitOnRestore, then returns to MAIN.
                    if (c is CheckButton && teamGroup.Contains(c))
                    {
                        ((CheckButton)c).Press();
                        DataManager.GetInstance().newAthleteTeam = ((TeamCheckButton)c).team;
                        menuMode = MenuMode.MAIN;
                    }
                    if (c is CheckButton && faceGroup.Contains(c))
                    {
                        ((CheckButton)c).Press();
						DataManager.GetInstance().newAthleteFaceIndex = ((FaceCheckButton)c).faceIndex;
                        menuMode = MenuMode.MAIN;
                    }
                }
            }
            return null;
        }
		
        /// <summary>
        /// The order of steps matters: keyboard dismissal comes first and swallows touches, then
        /// the justEntered guard, then hit-testing against the controls the last Draw built.
        /// </summary>
        public override BaseState Update(GameTime gameTime, TouchCollection touches)
        {
            ClearControlDown();

            if (touches.Count > 0 && keyboardVisible != KeyboardVisible.Hidden)
            {
                keyboardVisible = KeyboardVisible.ReadyToHide;
                return null;
            }
           
            if (keyboardVisible == KeyboardVisible.ReadyToHide)
            {
                HideKeyboard();
            }
          
            if (justEntered && touches.Count > 0)
            {
                return null;                
            }
        
            justEntered = false;

            foreach (TouchLocation touch in touches)
            {
                // All three modes test the same controls list, which Draw has already filled with
                // that mode's buttons.
                switch (menuMode)
                {
                    case MenuMode.MAIN:
                       DetectControlDown(touch,controls);
                        break;
                    case MenuMode.FACE:
                        DetectControlDown(touch, controls);
                        break;
                    case MenuMode.TEAM:
                        DetectControlDown(touch, controls);
                        break;

                }
                
                // A tap acts on release; the first touch that yields a state ends the update.
                if (touch.State == TouchLocationState.Released)
                {
                    BaseState newState = null;
                    switch (menuMode)
                    {
                        case MenuMode.MAIN:
                            newState = ControlTapped(touch.Position, controls);
                            
                            break;
                        case MenuMode.FACE:
                            newState = ControlTapped(touch.Position, controls);
                            break;
                        case MenuMode.TEAM:
                            newState = ControlTapped(touch.Position, controls);
                            break;
                    }
                    if (newState != null)
                        return newState;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds controls from scratch every frame, so the buttons Update can hit are exactly
        /// the ones drawn for the current mode.
        /// </summary>
        public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
        {
            var sm = SpriteManager.GetInstance();
            var leftOffset = sm.GetLeftOffset();

            controls.Clear();

            sm.DrawMenuBg(spriteBatch, false);
            // Half-transparent black over the menu background dims it behind the form.
            spriteBatch.Draw(sm.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.5f);
            switch (menuMode)
            {
                case MenuMode.MAIN:
                    

                    // Each header is a 240-wide white bar with its label centred at leftOffset +
                    // 120 - width / 2, so a 100 px label starts at leftOffset + 70.
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, (int)NAME_ENTRY_Y, 240, (int)HEADER_HEIGHT), Color.White);
                    spriteBatch.Draw(sm.nameString, new Vector2(leftOffset + 120 - sm.GetSize(sm.nameString).X / 2, NAME_ENTRY_Y + 2), Color.Black);

                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, (int)TEAM_SELECTION_Y, 240, (int)HEADER_HEIGHT), Color.White);
                    spriteBatch.Draw(sm.teamString, new Vector2(leftOffset + 120 - sm.GetSize(sm.teamString).X / 2, TEAM_SELECTION_Y + 2), Color.Black);
                    
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, (int)FACE_SELECTION_Y, 240, (int)HEADER_HEIGHT), Color.White);
                    spriteBatch.Draw(sm.faceString, new Vector2(leftOffset + 120 - sm.GetSize(sm.faceString).X / 2, FACE_SELECTION_Y + 2), Color.Black);
                    
					// A 1 px line and the lower background image sit just above the save button at
					// SAVE_Y.
					spriteBatch.Draw(sm.pixel, new Rectangle(0, SpriteManager.GFX_HEIGHT - 161, SpriteManager.GFX_WIDTH, 1), Color.White);
                    spriteBatch.Draw(sm.menuBgDown, new Vector2(leftOffset - 100, SpriteManager.GFX_HEIGHT - 160), Color.White);					
                    
                    
                    controls.Add(enterNameButton);
                    controls.Add(changeFaceButton);
                    controls.Add(changeTeamButton);
                    controls.Add(saveAthlete);
                    
                    break;
                case MenuMode.FACE:
                    // The grid modes put their title in the name header's slot at the top.
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, (int)NAME_ENTRY_Y, 240, (int)HEADER_HEIGHT), Color.White);
                    spriteBatch.Draw(sm.faceString, new Vector2(leftOffset + 120 - sm.GetSize(sm.faceString).X / 2, NAME_ENTRY_Y + 2), Color.Black);                    
                    
                    foreach (Control c in faceGroup)
                        controls.Add(c);
                    break;
                case MenuMode.TEAM:
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, (int)NAME_ENTRY_Y, 240, (int)HEADER_HEIGHT), Color.White);
                    spriteBatch.Draw(sm.teamString, new Vector2(leftOffset + 120 - sm.GetSize(sm.teamString).X / 2, NAME_ENTRY_Y + 2), Color.Black);                    
                    
                    foreach (Control c in teamGroup)
                        controls.Add(c);
                    break;
            }

            switch (menuMode)
            {
                case MenuMode.MAIN:

                    // Each frame the change buttons take the images of the selected buttons, so
                    // they show the current face and flag.
                    changeFaceButton.buttonImage = faceGroup.GetSelected().buttonImage;
                    changeTeamButton.buttonImage = teamGroup.GetSelected().buttonImage;

                    foreach (Control c in controls)
                        c.Draw(spriteBatch);

                    // While the keyboard is up, a second dim layer covers everything, and the name
                    // button is drawn again on top of it.
                    if (keyboardVisible != KeyboardVisible.Hidden)
                    {
                        spriteBatch.Draw(sm.pixel, new Rectangle(0, 0, SpriteManager.GFX_WIDTH, SpriteManager.GFX_HEIGHT), Color.Black * 0.5f);
                        enterNameButton.Draw(spriteBatch);
                    }
                    
                    break;
                case MenuMode.FACE:
                    // White backing behind the grid: 362 high covers three face rows, 602 covers
                    // five team rows.
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, 49, 480, 362), Color.White);
                    foreach (Control c in controls)
                        c.Draw(spriteBatch);
                    // The highlight is drawn after the buttons so that it lies over the selected
                    // button's image.
                    faceGroup.DrawHighlight(spriteBatch);
                    break;
                case MenuMode.TEAM:
                    spriteBatch.Draw(sm.pixel, new Rectangle(leftOffset, 49, 480, 602), Color.White);
                    foreach (Control c in controls)
                        c.Draw(spriteBatch);
                    teamGroup.DrawHighlight(spriteBatch);
                    break;
            }

            
        }
    }
}
