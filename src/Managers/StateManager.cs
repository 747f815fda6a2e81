using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using SovietChallengeJavelin1980.States;
using SovietChallengeJavelin1980.Data;


namespace SovietChallengeJavelin1980.Managers {
	/// <summary>
	/// Owns one instance of every screen, all built once in InitStates. Switching screens reuses
	/// these objects, so a screen keeps its fields between visits.
	/// </summary>
	public class StateManager {
		public BaseState currentState;

		/// <summary>
		/// History used by State.BACK. The last entry is the one read when going back.
		/// </summary>
		public List<BaseState> previousStates;

		// Forced game states
		public LogoState logoState;
		public TitleMenu titleMenu;

		public MainMenu mainMenu;
        public NewspaperMenu newspaperMenu;
        /// <summary>
        /// A second NewspaperMenu instance, separate from newspaperMenu, so the two keep their own
        /// fields.
        /// </summary>
        public NewspaperMenu introMenu;
		public CreditsMenu creditsMenu;
		public HighScoreState highScoreState;
		public TestMenu testMenu;
        public PauseState pauseState;

		public InfoState infoState;
		public InstructionState instructionState;
		public CountrySelectMenu countrySelectMenu;
		public TrainingState trainingState;
		public RankingsState rankingsState;
		public CompetitionState leagueState;
		public CompetitionState finalState;
        public FinalResultsState finalResultsState;

        public BackgroundState backgroundState;
        
        public StateManager() {
		}

		/// <summary>
		/// Must run before any SetState, Update or Draw, because previousStates and every screen
		/// are created here. It ends by showing the logo screen.
		/// </summary>
		public void InitStates(Game1 game, ContentManager content) {
			currentState = null;
			previousStates = new List<BaseState>();

            logoState = new LogoState(game, content);
            titleMenu = new TitleMenu(game, content);
            mainMenu = new MainMenu(game, content);
            newspaperMenu = new NewspaperMenu(game, content);
            introMenu = new NewspaperMenu(game, content);
			highScoreState = new HighScoreState(game, content);
			creditsMenu = new CreditsMenu(game, content);
            testMenu = new TestMenu(game, content);
            pauseState = new PauseState(game, content);

            backgroundState = new BackgroundState(game, content);
            
            infoState = new InfoState(game, content);
			instructionState = new InstructionState(game, content);
			countrySelectMenu = new CountrySelectMenu(game, content);
			trainingState = new TrainingState(game, content);
			rankingsState = new RankingsState(game, content);
			leagueState = new CompetitionState(game, content, State.LEAGUE_STATE);
			finalState = new CompetitionState(game, content, State.FINAL_STATE);
            finalResultsState = new FinalResultsState(game, content);

            // currentState is still null here. Null is not a LogoState, so this first call adds a
            // null entry to the history.
            SetState(logoState);
		}

		public void SetState(State stateEnum) {
			// Going back requires a non-empty history, because Last() throws
			// InvalidOperationException on an empty list.
			if (stateEnum == State.BACK) {
				SetState(previousStates.Last());
				previousStates.RemoveAt(previousStates.Count - 1);
			} else {
				BaseState gameState = null;
				// Any enum value not listed below leaves gameState null, and SetState then fails
				// on OnShown.
				switch (stateEnum) {
					case State.LOGO:
						gameState = logoState;
						break;
					case State.TITLE_MENU:
						gameState = titleMenu;
						break;
					case State.MAIN_MENU:
						gameState = mainMenu;
						break;
                    case State.NEWSPAPER_MENU:
                        gameState = newspaperMenu;
                        break;
                    case State.INTRO_MENU:
                        gameState = introMenu;
                        break;
                    case State.HIGH_SCORE_MENU:
						gameState = highScoreState;
						break;
					case State.CREDITS_MENU:
						gameState = creditsMenu;
						break;
                    case State.TEST_MENU:
                        gameState = testMenu;
                        break;
                    case State.PAUSE_STATE:
                        gameState = pauseState;
                        break;
                    case State.BACKGROUND_STATE:
                        gameState = backgroundState;
                        break;
                    case State.INFO_STATE:
						gameState = infoState;
						break;
					case State.INSTRUCTION_STATE:
						gameState = instructionState;
						break;
					case State.COUNTRY_SELECT_MENU:
						gameState = countrySelectMenu;
						break;
					case State.TRAINING_STATE:
						gameState = trainingState;
						break;
					case State.RANKINGS_STATE:
						gameState = rankingsState;
						break;
					case State.LEAGUE_STATE:
						gameState = leagueState;
						break;
					case State.FINAL_STATE:
						gameState = finalState;
						break;
                    case State.FINAL_RESULTS_STATE:
                        gameState = finalResultsState;
                        break;
                }
				SetState(gameState);
			}
		}

		public void SetState(BaseState state) {
            this.SetState(state, false);
        }

        /// <summary>
        /// fromSave is passed on to OnShown. The logo screen is never put into the history, so BACK
        /// can never return to it.
        /// </summary>
        public void SetState(BaseState state, bool fromSave) {
			// Don't add current state if it was just the intro
			if (!(currentState is LogoState)) {
				previousStates.Add(currentState);
			}
			currentState = state;
			currentState.OnShown(fromSave);
		}

		public void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches) {
			currentState.Draw(gameTime, spriteBatch, touches);
		}

		public void Update(GameTime gameTime, TouchCollection touches) {
			// A screen returns the next screen to switch to, or null to stay where it is.
			BaseState state = currentState.Update(gameTime, touches);
			if (state != null) {
				SetState(state);
			}
		}

		static StateManager instance;
		/// <summary>
		/// Created on first use and shared by every screen and by KeyListener.
		/// </summary>
		public static StateManager GetInstance() {
			if (instance == null) {
				instance = new StateManager();
			}
			return instance;
		}
	}
}
