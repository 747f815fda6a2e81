/*
 * Keeps the single shared registry of game states. The splash and screen objects are built once
 * into a list, and the current, next and previous states are tracked both as object references and
 * as State enum values. The enum properties find their objects through FindState, so the states
 * must be created before a value is assigned or restored. Backup writes the three enum values as
 * an XML document through Storage. Restore reads them back through the same properties, and
 * RestoreToString returns the raw saved file text.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.IO.IsolatedStorage;

using SovietChallengeJavelin1980.States;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.Managers
{
    public class StateManager
    {
        public const String FILE_NAME = "STATE_MANAGER";
        public const String CURRENT_STATE_ENUM = "cse";
        public const String NEXT_STATE_ENUM = "nse";
        public const String PREVIOUS_STATE_ENUM = "pse";

        /// <summary>
        /// Shared instance, created lazily by whichever of GetInstance or GetInstanceNoRestore runs
        /// first; later calls to either return this same object.
        /// </summary>
        protected static StateManager manager;

        /// <summary>
        /// XmlSerializer skips the state object fields below; persistence uses the State enum
        /// values that ToXml writes instead.
        /// </summary>
        [XmlIgnoreAttribute]
        public ContinueGameMenu continueGameMenu;

        [XmlIgnoreAttribute]
        public FinalResultsState finalResultsState;

        [XmlIgnoreAttribute]
        public NewAthleteMenu newAthleteMenu;

        [XmlIgnoreAttribute]
        public NewspaperMenu newspaperMenu;

        [XmlIgnoreAttribute]
        public PrepareState prepareState;

        [XmlIgnoreAttribute]
        public ResultsState resultsState;

        [XmlIgnoreAttribute]
        public RunningState runningState;

        [XmlIgnoreAttribute]
        public StartGameMenu startGameMenu;

        [XmlIgnoreAttribute]
        public StatisticsMenu statisticsMenu;

        [XmlIgnoreAttribute]
        public StepsState stepsState;

        [XmlIgnoreAttribute]
        public TitleMenu titleMenu;

        [XmlIgnoreAttribute]
        public Splash splash;

        [XmlIgnoreAttribute]
        public BaseState currentState;

        [XmlIgnoreAttribute]
        public BaseState nextState;

        [XmlIgnoreAttribute]
        public BaseState previousState;

        [XmlIgnoreAttribute]
        public CityMenu cityMenu;

        /// <summary>
        /// Every created state in creation order, with the splash first if CreateSplashState ran
        /// before CreateStates; FindState scans this list and returns the first match.
        /// </summary>
        protected List<BaseState> states = new List<BaseState>();

        /// <summary>
        /// Last enum assigned through each property; unlike the getters, these keep the value even
        /// when FindState found no matching object.
        /// </summary>
        protected State currentStateEnum = State.NULL;
        protected State nextStateEnum = State.NULL;
        protected State previousStateEnum = State.NULL;

        /// <summary>
        /// Starts true and is cleared only when Restore reaches its end without an exception.
        /// </summary>
        public bool restoreFailed = true;

        protected StateManager(Object notUsed)
        {
            // don't use
        }

        public StateManager()
        {
            // ok to use
        }

        /// <summary>
        /// Both constructors have empty bodies, so the two accessors differ only in which
        /// constructor they call; neither restores saved state by itself.
        /// </summary>
        public static StateManager GetInstance()
        {
            if (manager == null)
            {
                manager = new StateManager(null);
            }
            return manager;
        }

        public static StateManager GetInstanceNoRestore()
        {
            if (manager == null)
            {
                manager = new StateManager();
            }
            return manager;
        }

        public void CreateSplashState(Game1 game, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            splash = new Splash(game, content);
            states.Add(splash);
        }

        /// <summary>
        /// Builds each game screen with the same game and content manager and appends it to states;
        /// calling this twice adds duplicates, and FindState would then return the earlier ones.
        /// </summary>
        public void CreateStates(Game1 game, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            prepareState = new PrepareState(game, content);
            states.Add(prepareState);

            runningState = new RunningState(game, content);
            states.Add(runningState);

            stepsState = new StepsState(game, content);
            states.Add(stepsState);

            resultsState = new ResultsState(game, content);
            states.Add(resultsState);

            titleMenu = new TitleMenu(game, content);
            states.Add(titleMenu);

            continueGameMenu = new ContinueGameMenu(game, content);
            states.Add(continueGameMenu);

            startGameMenu = new StartGameMenu(game, content);
            states.Add(startGameMenu);

            newAthleteMenu = new NewAthleteMenu(game, content);
            states.Add(newAthleteMenu);

            statisticsMenu = new StatisticsMenu(game, content);
            states.Add(statisticsMenu);

            finalResultsState = new FinalResultsState(game, content);
            states.Add(finalResultsState);

            newspaperMenu = new NewspaperMenu(game, content);
            states.Add(newspaperMenu);

            cityMenu = new CityMenu(game, content);
            states.Add(cityMenu);
        }

        /// <summary>
        /// The getter reports the enum of the resolved object, not currentStateEnum, so assigning a
        /// state that is not in the list reads back as State.NULL.
        /// </summary>
        public State CurrentState
        {
            get
            {
                if (currentState != null)
                {
                    return currentState.GetStateEnum();
                }
                return State.NULL;
            }

            set
            {
                currentStateEnum = value;
                currentState = FindState(value);
            }
        }

        public State NextState
        {
            get
            {
                if (nextState != null)
                {
                    return nextState.GetStateEnum();
                }
                return State.NULL;
            }

            set
            {
                nextStateEnum = value;
                nextState = FindState(value);
            }
        }

        public State PreviousState
        {
            get
            {
                if (previousState != null)
                {
                    return previousState.GetStateEnum();
                }
                return State.NULL;
            }

            set
            {
                previousStateEnum = value;
                previousState = FindState(value);
            }
        }

        /// <summary>
        /// Each element's text is the enum name, for example a cse element holding NEWSPAPER_MENU,
        /// which Restore parses back without regard to case.
        /// </summary>
        public void ToXml(XElement xmlRoot)
        {
            xmlRoot.Add(new XElement(CURRENT_STATE_ENUM, CurrentState));
            xmlRoot.Add(new XElement(NEXT_STATE_ENUM, NextState));
            xmlRoot.Add(new XElement(PREVIOUS_STATE_ENUM, PreviousState));
        }

        public void Backup()
        {
            try
            {
                XDocument xDoc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes")
                );

                XElement xDcRoot = new XElement("root");
                xDoc.Add(xDcRoot);

                this.ToXml(xDcRoot);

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
                // A missing saved document leaves the states unchanged but still clears
                // restoreFailed below.
                if (xDoc != null)
                {
                    // The three values are assigned in order, so if a later element is missing or
                    // cannot be parsed, the earlier assignments stay in effect while restoreFailed
                    // keeps its previous value.
                    this.CurrentState = (State)System.Enum.Parse(typeof(State), xDoc.Root.Element(CURRENT_STATE_ENUM).Value, true);
                    this.NextState = (State)System.Enum.Parse(typeof(State), xDoc.Root.Element(NEXT_STATE_ENUM).Value, true);
                    this.PreviousState = (State)System.Enum.Parse(typeof(State), xDoc.Root.Element(PREVIOUS_STATE_ENUM).Value, true);
                }
                restoreFailed = false;
            }
            catch (Exception e)
            {
                // The message goes into Game1.debugInfo and the exception goes no further.
                Game1.debugInfo.Add(e.Message);
            }
        }

        /// <summary>
        /// Reads the saved file as raw text, as Backup wrote it, and returns an empty string when
        /// the store or file cannot be opened; other exception types reach the caller.
        /// </summary>
        public String RestoreToString()
        {
            try
            {
                using IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication();
                using IsolatedStorageFileStream storageStream = storageFile.OpenFile(FILE_NAME, System.IO.FileMode.Open);

                StreamReader reader = new StreamReader(storageStream);
                String content = reader.ReadToEnd();
                reader.Close();

                return content;

            }
            catch (IsolatedStorageException)
            {
                // nothing to restore yet.
            }
            catch (InvalidOperationException)
            {
                // nothing to restore yet.
            }

            return "";
        }

        /// <summary>
        /// Linear search by enum; returns null when no created state matches, for example before
        /// CreateStates has run.
        /// </summary>
        public BaseState FindState(State stateEnum)
        {
            foreach (BaseState state in states)
            {
                if (state.GetStateEnum() == stateEnum)
                {
                    return state;
                }
            }
            return null;
        }
    }
}
