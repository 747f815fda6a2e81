/*
 * Holds the game's shared state in one lazily created instance and saves it to and loads it from
 * an XML document. That state covers the competition turn and round, the run-up and throw timings,
 * the positions of the javelin, thrower, track and crowd, the records and the athlete list. Backup
 * asks ToXml to fill a new root element and passes the document to Storage. Restore reads the same
 * element names back field by field, so the two methods must change together. Other helpers pick
 * random values and fill a selection with generated AI athletes. Thrower, track, javelin, crowd
 * and postures must be assigned before saving or restoring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Linq;
using System.Globalization;
using System.Security.Cryptography;

using Microsoft.Xna.Framework;

using SovietChallengeJavelin1980.Data;

using Android.App;
using Android.Content;
using Android.Net;


namespace SovietChallengeJavelin1980.Managers
{
	/// <summary>
	/// Game states read and write these public fields directly. Only the fields named in ToXml
	/// survive a save, and Restore throws on most of those elements if they are missing.
	/// </summary>
	public class DataManager
	{
		/// <summary>
		/// Storage name shared by Backup, Restore and RestoreToString.
		/// </summary>
		protected const string FILE_NAME = "DATA_MANAGER";

		/// <summary>
		/// These short strings are the XML element names in the saved document. Renaming one means
		/// older saves lack the element, and Restore then either uses a fallback or fails,
		/// depending on the field.
		/// </summary>
		protected const string ADJUST_Y = "ady";
		protected const string BLOCKING_THROW = "blth";
		protected const string JAVELIN_FLYING = "jafl";
		protected const string JAVELIN_LANDED = "jala";
		protected const string JAVELIN_THROW_ANGLE = "jathan";
		protected const string JAVELIN_THROW_END_POS_X = "jathenpox";
		protected const string JAVELIN_THROW_END_POS_Y = "jathenpoy";
		protected const string JAVELIN_THROW_POS_X = "jathpox";
		protected const string JAVELIN_THROW_POS_Y = "jathpoy";
		protected const string JAVELIN_THROW_SPEED_X = "jathspx";
		protected const string JAVELIN_THROW_SPEED_Y = "jathspy";
		protected const string JAVELIN_THROW_TIME = "jathti";
		protected const string JAVELIN_VIEW_OFFSET_X = "javiofx";
		protected const string JAVELIN_VIEW_OFFSET_Y = "javiofy";
		protected const string JAVELIN_WORLD_X = "jawox";
		protected const string JAVELIN_WORLD_Y = "jawoy";
		protected const string JAVELIN_MAX_FLIGHT_TIME = "jamaflti";
		protected const string SECOND_HEADLINE_INDEX = "shi";
		protected const string NEW_ATHLETE_NAME = "neatne";
		protected const string NEW_ATHLETE_TEAM = "neatte";
		protected const string NEW_ATHLETE_FACE_INDEX = "neatfa";
		protected const string NEXT_POSTURE = "nepo";
		protected const string NEXT_POSTURE_TIME = "nepoti";
		protected const string PREVIOUS_POSTURE_TIME = "prpoti";
		protected const string PREVIOUS_X = "prx";
		protected const string SLOWDOWN_THROWER_X = "slthx";
		protected const string PREVIOUS_POSTURE = "prpo";
		protected const string RUNNING_SPEED = "rusp";
		protected const string RUNNING_SPEED_CHANGE = "ruspch";
		protected const string SCOREBOARD_Y = "scy";
		protected const string STATE_START_TIME = "ststti";
		protected const string TAP_ENABLED_TIME = "taenti";
		protected const string TAP_SPEED_EFFECT = "taspef";
		protected const string TAP_STATE = "tast";
		protected const string SLOWDOWN_START_TIME = "slstti";
		protected const string SLOWDOWN_END_TIME = "slenti";
		protected const string SLOWDOWN_ACCELERATE = "slacc";
		protected const string SLOWDOWN_ACTIVE = "slact";
		protected const string THROW_POWER = "thpo";
		protected const string TAP_NOW_VISIBLE = "tanovi";
		protected const string TRACK_WORLD_X = "trwox";
		protected const string TRACK_WORLD_Y = "trwoy";
		protected const string THROWER_WORLD_X = "thwox";
		protected const string THROWER_WORLD_Y = "thwoy";
		protected const string THROWER_HIDE_JAVELIN = "thhija";
		protected const string CROWD_WORLD_X = "crwox";
		protected const string CROWD_WORLD_Y = "crwoy";
		protected const string EVENT_CANCELLED = "evca";
		protected const string WORLD_RECORD = "wore";
		protected const string STADIUM_RECORD = "stre";
		protected const string RECORD_NOW = "reno";
		protected const string PHONE_GUID = "phgu";
		protected const string COMPETITION_TURN = "cotu";
		protected const string COMPETITION_ROUND = "coro";
		protected const string CITY = "city";
		/// <summary>
		/// Container element; each selected player is stored as a child element named "id".
		/// </summary>
		protected const string START_GAME_SELECTED_PLAYERS = "stgasepl";

		/// <summary>
		/// Twelve ascending snap targets for AdjustPreviousX. Zero also acts as an implicit
		/// candidate there, because the search starts from it.
		/// </summary>
		protected float[] previousXModifiers = { 393.0f, 771.0f, 1066.0f, 1449.0f, 1732.0f, 2117.0f, 2438.0f, 2784.0f, 3085.0f, 3448.0f, 3727.0f, 4065.0f };

		/// <summary>
		/// Backing field for GetInstance; null until the first call.
		/// </summary>
		protected static DataManager dataManager;

		public Result wwwWorldRecord;

		public Result[] wwwStadiumRecord = new Result[7];

		public Result worldRecord = new Result();

		/// <summary>
		/// Seven slots. ToXml writes them in index order and Restore refills them by document
		/// position.
		/// </summary>
		public Result[] stadiumRecord = { new Result(), new Result(), new Result(), new Result(), new Result(), new Result(), new Result() };

		// General object to store athlete data in - everything except highscore and game states
		public AthleteList athletes = new AthleteList();

		/// <summary>
		/// Shared by both GetRandom overloads and GetNextTeam.
		/// </summary>
		public System.Random random;

		public float slowdownThrowerX; // We save this, as it can be increased during resource load, so after run 1 we assume the value is set right

		/// <summary>
		/// Restore leaves this unchanged when the saved document has no city element.
		/// </summary>
		public int city;

		public int competitionTurn; // The current turn in the competition
		public int competitionRound; // The current round in the competition
		
		public string newAthleteName; // Used when creating an athlete
		public TEAM newAthleteTeam; // Used when creating an athlete
		public int newAthleteFaceIndex; // Used when creating an athlete

		// Javelin and timings
		public TimeSpan stateStartTime = TimeSpan.Zero;
		public double previousPostureTime;
		public double nextPostureTime;

		public TAP_STATES tapState = TAP_STATES.DISABLED;
		public float tapEnabledTime;

		public float adjustY;
		public float previousX;

		public float tapSpeedEffect;

		public Vector.Posture previousPosture;
		public Vector.Posture nextPosture;

		public float runningSpeed = Constants.START_RUNNING_SPEED;
		public float runningSpeedChange;

		public float scoreBoardY = 800f;
		public bool javelinFlying;
		public float slowDownStartTime;
		public float slowDownEndTime;
		public float slowdownAccelerate;
		public bool slowdownActive;
		public bool javelinLanded;

		public float throwPower; // The power in the throw, which the player controls

		public bool tapNowVisible;
		public bool blockingThrow;

		public Vector2 javelinViewOffset;

		public bool eventCancelled;

		public Records recordNow;
		
		/// <summary>
		/// ToXml and Restore dereference all four of these objects. If one is null, the exception
		/// ends that call at the point where it is first used.
		/// </summary>
		public Vector.Thrower thrower;
		public Vector.Track track;
		public Vector.Javelin javelin;
		public States.Crowd crowd;

		// Cloud handling
		protected object syncronizeLock = new object();
		public bool syncronizing;
		public string syncTime = "not uploaded";

		// Identifies the phone
		public string phoneGuid = "";

		// Textline driver
		public int secondHeadlineIdx = -1;

		/// <summary>
		/// Saved even when empty. An empty container makes Restore replace the list with an empty
		/// one.
		/// </summary>
		public List<Guid> startGameSelectedPlayers = new List<Guid>(); // Save list of players to select in startup screen

		/// <summary>
		/// Lookup table that Restore matches saved posture names against. Fill it before calling
		/// Restore, or the previous and next postures are not restored.
		/// </summary>
		public List<Vector.Posture> postures = new List<Vector.Posture>( );

		/// <summary>
		/// Starts true and turns false only after Restore reads a whole document without an
		/// exception. It stays true when there is no file.
		/// </summary>
		public bool restoreFailed = true;

		public Game game;

		/// <summary>
		/// This public constructor creates an instance separate from the one GetInstance returns,
		/// so state set on it is not shared.
		/// </summary>
		public DataManager()
		{
			random = new System.Random();
		}

		protected DataManager( object notUsed )
		{
			random = new System.Random();
		}

		/// <summary>
		/// Lazily creates the shared instance through the protected constructor on the first call
		/// and returns that same object afterwards.
		/// </summary>
		public static DataManager GetInstance()
		{
			if ( dataManager == null )
			{
				dataManager = new DataManager( null );
			}

			return dataManager;
		}

		/// <summary>
		/// Snaps previousX halfway toward the nearest value among zero and previousXModifiers. For
		/// example, 800 is nearest to 771 (29 away), so the result is (800 + 771) / 2 = 785.5.
		/// </summary>
		public void AdjustPreviousX()
		{
			// Works on the shared instance, not on this, so calling it on an instance made with
			// the public constructor changes the singleton.
			DataManager dataManager = DataManager.GetInstance();

			// Below is to adjust position of lines to be exactly at center
			float bestValue = 0;

			foreach ( float item in previousXModifiers )
			{
				// The comparison is strict, so on a tie the earlier candidate wins. Starting from
				// zero means any previousX below 196.5 snaps toward 0; for example, 100 becomes
				// 50.
				if ( Math.Abs( dataManager.previousX - item ) < Math.Abs( dataManager.previousX - bestValue ) )
				{
					bestValue = item;
				}
			}

			// Repeated calls converge: each call halves the remaining distance to the chosen
			// target.
			dataManager.previousX = (dataManager.previousX + bestValue) / 2; // We average with the previous position to smooth transition to this position
		}

		/// <summary>
		/// Appends every persisted field as a child of xmlRoot. Any exception stops the appending
		/// at that element and is swallowed, so the caller gets no signal and the root keeps only
		/// the elements added so far.
		/// </summary>
		public void ToXml(XElement xmlRoot)
		{
			try
			{
				// Floats and doubles are written with the invariant culture, so the decimal
				// separator does not depend on the device locale. This matches the
				// culture-independent conversions that Restore's explicit casts use.
				CultureInfo invariantCulture = CultureInfo.InvariantCulture;

				xmlRoot.Add(new XElement(PHONE_GUID, this.phoneGuid));
				xmlRoot.Add(new XElement(NEW_ATHLETE_NAME, this.newAthleteName));
				// The enum is written by its name through ToString, and Restore parses it back by
				// name.
				xmlRoot.Add(new XElement(NEW_ATHLETE_TEAM, this.newAthleteTeam));
				xmlRoot.Add(new XElement(NEW_ATHLETE_FACE_INDEX, this.newAthleteFaceIndex));
				// XElement writes a TimeSpan in XML duration form, which the (TimeSpan) cast in
				// Restore reads back.
				xmlRoot.Add(new XElement(STATE_START_TIME, this.stateStartTime));
				xmlRoot.Add(new XElement(TAP_STATE, this.tapState));
				xmlRoot.Add(new XElement(JAVELIN_FLYING, this.javelinFlying));
				xmlRoot.Add(new XElement(SLOWDOWN_ACTIVE, this.slowdownActive));
				xmlRoot.Add(new XElement(JAVELIN_LANDED, this.javelinLanded));
				xmlRoot.Add(new XElement(TAP_NOW_VISIBLE, this.tapNowVisible));
				xmlRoot.Add(new XElement(BLOCKING_THROW, this.blockingThrow));
				// This is the first use of thrower; a null thrower ends the save here.
				xmlRoot.Add(new XElement(THROWER_HIDE_JAVELIN, this.thrower.hideJavelin));
				xmlRoot.Add(new XElement(EVENT_CANCELLED, this.eventCancelled));
				xmlRoot.Add(new XElement(COMPETITION_ROUND, this.competitionRound));
				xmlRoot.Add(new XElement(COMPETITION_TURN, this.competitionTurn));
				xmlRoot.Add(new XElement(CITY, this.city));
				xmlRoot.Add(new XElement(SECOND_HEADLINE_INDEX, this.secondHeadlineIdx));
				xmlRoot.Add(new XElement(PREVIOUS_POSTURE_TIME, this.previousPostureTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(NEXT_POSTURE_TIME, this.nextPostureTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(TAP_ENABLED_TIME, this.tapEnabledTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(ADJUST_Y, this.adjustY.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(PREVIOUS_X, this.previousX.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(SLOWDOWN_THROWER_X, this.slowdownThrowerX.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(TAP_SPEED_EFFECT, this.tapSpeedEffect.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(RUNNING_SPEED, this.runningSpeed.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(RUNNING_SPEED_CHANGE, this.runningSpeedChange.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(SCOREBOARD_Y, this.scoreBoardY.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(SLOWDOWN_START_TIME, this.slowDownStartTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(SLOWDOWN_END_TIME, this.slowDownEndTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(SLOWDOWN_ACCELERATE, this.slowdownAccelerate.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(THROW_POWER, this.throwPower.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_VIEW_OFFSET_X, this.javelinViewOffset.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_VIEW_OFFSET_Y, this.javelinViewOffset.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(TRACK_WORLD_X, this.track.world.offset.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(TRACK_WORLD_Y, this.track.world.offset.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(THROWER_WORLD_X, this.thrower.world.offset.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(THROWER_WORLD_Y, this.thrower.world.offset.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_WORLD_X, this.javelin.world.offset.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_WORLD_Y, this.javelin.world.offset.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_ANGLE, this.javelin.throwAngle.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_TIME, this.javelin.throwTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_SPEED_X, this.javelin.throwSpeed.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_SPEED_Y, this.javelin.throwSpeed.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_MAX_FLIGHT_TIME, this.javelin.maxFlightTime.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_POS_X, this.javelin.throwPos.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_POS_Y, this.javelin.throwPos.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_END_POS_X, this.javelin.throwEndPos.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(JAVELIN_THROW_END_POS_Y, this.javelin.throwEndPos.Y.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(CROWD_WORLD_X, this.crowd.world.offset.X.ToString(invariantCulture)));
				xmlRoot.Add(new XElement(CROWD_WORLD_Y, this.crowd.world.offset.Y.ToString(invariantCulture)));

				xmlRoot.Add(new XElement(RECORD_NOW, this.recordNow));

				// The world record gets its own child element, and Result.ToXml fills in its
				// contents.
				XElement worldRecordPart = new XElement(WORLD_RECORD);
				xmlRoot.Add(worldRecordPart);
				this.worldRecord.ToXml(worldRecordPart, invariantCulture);

				// One sibling STADIUM_RECORD element per slot; their order in the document is the
				// slot index.
				for (int i = 0; i < this.stadiumRecord.Length; i++)
				{
					XElement stadiumRecordPart = new XElement(STADIUM_RECORD);
					xmlRoot.Add(stadiumRecordPart);
					this.stadiumRecord[i].ToXml(stadiumRecordPart, invariantCulture);
				}

				// Postures are saved by name only and are left out when null. Restore then leaves
				// the current posture as it is.
				if (this.previousPosture != null)
				{
					xmlRoot.Add(new XElement(PREVIOUS_POSTURE, this.previousPosture.name));
				}

				if (this.nextPosture != null)
				{
					xmlRoot.Add(new XElement(NEXT_POSTURE, this.nextPosture.name));
				}

				XElement selectedPlayersPart = new XElement(START_GAME_SELECTED_PLAYERS);
				xmlRoot.Add(selectedPlayersPart);
				foreach (Guid guid in this.startGameSelectedPlayers)
				{
					selectedPlayersPart.Add(new XElement("id", guid));
				}

				// The athlete data is appended directly under the root, next to these fields,
				// rather than inside a container element.
				this.athletes.ToXml(xmlRoot, invariantCulture);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds a fresh document and saves it under FILE_NAME. Because ToXml returns normally
		/// even after failing part way, whatever it produced is what gets saved.
		/// </summary>
		public void Backup()
		{
			try
			{
				XDocument xmlDocument = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
				XElement xmlRoot = new XElement("root");
				xmlDocument.Add(xmlRoot);

				this.ToXml(xmlRoot);

				Storage.Save(xmlDocument, FILE_NAME);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Opens the game's store page through an ActionView intent started from the game's
		/// activity. No exception is caught here, so a failure to start the activity reaches the
		/// caller.
		/// </summary>
		public void GoToMarketplace()
		{
			Intent intent = new Intent(Intent.ActionView);
			var uri = Android.Net.Uri.Parse("market://details?id=com.elvivia.sovietchallengejavelin1980");
			intent.SetData(uri);
			Game.Activity.StartActivity(intent);
		}

		/// <summary>
		/// Returns the SHA-256 digest of the UTF-8 bytes of input as 64 uppercase hexadecimal
		/// characters (32 bytes, two characters each).
		/// </summary>
		protected string CalculateSHAHash(string input)
		{
			// Convert the input string to a byte array and compute the hash.

			byte[] data = Encoding.UTF8.GetBytes(input);
			byte[] hash;

			using ( SHA256 sha256Hash = new SHA256Managed() )
			{
				hash = sha256Hash.ComputeHash(data);
			}

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for ( int i = 0; i < hash.Length; i++ )
			{
				// X2 always gives two digits, so a byte of 10 becomes "0A" and not "A". This keeps
				// the output at a fixed length.
				sBuilder.Append( hash[i].ToString( "X2" ) );
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>
		/// Loads the saved document and overwrites fields in order. A missing required element
		/// throws at that point; fields assigned before it keep their new values and restoreFailed
		/// stays true. A phone GUID is ensured afterwards in every case.
		/// </summary>
		public void Restore()
		{
			try
			{
				XDocument xmlDocument = Storage.Load(FILE_NAME);

				// Restore assumes that Storage.Load returns null when nothing is saved. In that
				// case no field changes.
				if (xmlDocument != null)
				{
					// GUID identifying this phone/client/user
					this.phoneGuid = xmlDocument.Root.Element(PHONE_GUID).Value;
					// Value on a missing element throws a NullReferenceException, and an explicit
					// cast of a missing element throws an ArgumentNullException. Both are caught
					// below.
					this.newAthleteName = xmlDocument.Root.Element(NEW_ATHLETE_NAME).Value;
					// Enum names are parsed case-insensitively.
					this.newAthleteTeam = (TEAM) Enum.Parse(typeof(TEAM), xmlDocument.Root.Element(NEW_ATHLETE_TEAM).Value, true);
					this.newAthleteFaceIndex = (int) xmlDocument.Root.Element(NEW_ATHLETE_FACE_INDEX);
					this.previousPostureTime = (double) xmlDocument.Root.Element(PREVIOUS_POSTURE_TIME);
					this.nextPostureTime = (double) xmlDocument.Root.Element(NEXT_POSTURE_TIME);
					this.tapEnabledTime = (float) xmlDocument.Root.Element(TAP_ENABLED_TIME);
					this.adjustY = (float) xmlDocument.Root.Element(ADJUST_Y);
					this.previousX = (float) xmlDocument.Root.Element(PREVIOUS_X);

					// This element is optional. Documents without it fall back to 4900.
					if (xmlDocument.Root.Element(SLOWDOWN_THROWER_X) != null)
					{
						this.slowdownThrowerX = (float)xmlDocument.Root.Element(SLOWDOWN_THROWER_X);
					}
					else
					{
						// Default value
						this.slowdownThrowerX = 4900.0f;
					}

					this.tapSpeedEffect = (float) xmlDocument.Root.Element(TAP_SPEED_EFFECT);
					this.stateStartTime = (TimeSpan) xmlDocument.Root.Element(STATE_START_TIME);
					this.tapState = (TAP_STATES) Enum.Parse(typeof(TAP_STATES), xmlDocument.Root.Element(TAP_STATE).Value, true);
					this.runningSpeed = (float) xmlDocument.Root.Element(RUNNING_SPEED);
					this.runningSpeedChange = (float) xmlDocument.Root.Element(RUNNING_SPEED_CHANGE);
					this.scoreBoardY = (float) xmlDocument.Root.Element(SCOREBOARD_Y);
					this.javelinFlying = (bool) xmlDocument.Root.Element(JAVELIN_FLYING);
					this.slowDownStartTime = (float) xmlDocument.Root.Element(SLOWDOWN_START_TIME);
					this.slowDownEndTime = (float) xmlDocument.Root.Element(SLOWDOWN_END_TIME);
					this.slowdownAccelerate = (float) xmlDocument.Root.Element(SLOWDOWN_ACCELERATE);
					this.slowdownActive = (bool) xmlDocument.Root.Element(SLOWDOWN_ACTIVE);
					this.javelinLanded = (bool) xmlDocument.Root.Element(JAVELIN_LANDED);
					this.throwPower = (float) xmlDocument.Root.Element(THROW_POWER);
					this.tapNowVisible = (bool) xmlDocument.Root.Element(TAP_NOW_VISIBLE);
					this.blockingThrow = (bool) xmlDocument.Root.Element(BLOCKING_THROW);
					this.javelinViewOffset.X = (float) xmlDocument.Root.Element(JAVELIN_VIEW_OFFSET_X);
					this.javelinViewOffset.Y = (float) xmlDocument.Root.Element(JAVELIN_VIEW_OFFSET_Y);
					this.competitionTurn = (int) xmlDocument.Root.Element(COMPETITION_TURN);
					this.competitionRound = (int) xmlDocument.Root.Element(COMPETITION_ROUND);

					if (xmlDocument.Root.Element(CITY) != null)
					{
						this.city = (int)xmlDocument.Root.Element(CITY);
					}

					// A nullable cast yields null for a missing element instead of throwing, so
					// the field keeps its current value (initially -1).
					int? secondHeadlineIdx = (int?)xmlDocument.Root.Element(SECOND_HEADLINE_INDEX);
					if (secondHeadlineIdx != null)
					{
						this.secondHeadlineIdx = (int)secondHeadlineIdx;
					}

					this.track.world.offset.X = (float) xmlDocument.Root.Element(TRACK_WORLD_X);
					this.track.world.offset.Y = (float) xmlDocument.Root.Element(TRACK_WORLD_Y);
					this.thrower.world.offset.X = (float) xmlDocument.Root.Element(THROWER_WORLD_X);
					this.thrower.world.offset.Y = (float) xmlDocument.Root.Element(THROWER_WORLD_Y);
					this.thrower.hideJavelin = (bool) xmlDocument.Root.Element(THROWER_HIDE_JAVELIN);
					this.javelin.world.offset.X = (float) xmlDocument.Root.Element(JAVELIN_WORLD_X);
					this.javelin.world.offset.Y = (float) xmlDocument.Root.Element(JAVELIN_WORLD_Y);
					this.javelin.throwAngle = (float) xmlDocument.Root.Element(JAVELIN_THROW_ANGLE);
					this.javelin.throwSpeed.X = (float) xmlDocument.Root.Element(JAVELIN_THROW_SPEED_X);
					this.javelin.throwSpeed.Y = (float) xmlDocument.Root.Element(JAVELIN_THROW_SPEED_Y);
					this.javelin.throwTime = (float) xmlDocument.Root.Element(JAVELIN_THROW_TIME);
					this.javelin.maxFlightTime = (float) xmlDocument.Root.Element(JAVELIN_MAX_FLIGHT_TIME);
					this.javelin.throwPos.X = (float) xmlDocument.Root.Element(JAVELIN_THROW_POS_X);
					this.javelin.throwPos.Y = (float) xmlDocument.Root.Element(JAVELIN_THROW_POS_Y);
					this.javelin.throwEndPos.X = (float) xmlDocument.Root.Element(JAVELIN_THROW_END_POS_X);
					this.javelin.throwEndPos.Y = (float) xmlDocument.Root.Element(JAVELIN_THROW_END_POS_Y);
					this.crowd.world.offset.X = (float) xmlDocument.Root.Element(CROWD_WORLD_X);
					this.crowd.world.offset.Y = (float) xmlDocument.Root.Element(CROWD_WORLD_Y);
					this.eventCancelled = (bool) xmlDocument.Root.Element(EVENT_CANCELLED);

					this.recordNow = (Records)Enum.Parse(typeof(Records), xmlDocument.Root.Element(RECORD_NOW).Value, true);

					// Replaces the world record object instead of updating it, so any other
					// reference to the old Result is not updated.
					this.worldRecord = new Result( xmlDocument.Root.Element( WORLD_RECORD ) );

					// Records are matched by position. More than seven elements throws
					// IndexOutOfRangeException and ends the restore; with fewer, the later slots
					// keep their current values.
					IEnumerable<XElement> stadiumRecordElements = xmlDocument.Root.Elements( STADIUM_RECORD );
					int i = 0;

					foreach ( XElement item in stadiumRecordElements )
					{
						this.stadiumRecord[i] = new Result( item );
						i++;
					}

					// Each saved name is matched against the current postures list. With duplicate
					// names the last match wins, and an empty list leaves both postures unchanged.
					foreach (Vector.Posture item in this.postures)
					{
						if (xmlDocument.Root.Element(PREVIOUS_POSTURE) != null && item.name == xmlDocument.Root.Element(PREVIOUS_POSTURE).Value)
						{
							this.previousPosture = item;
						}
						if (xmlDocument.Root.Element(NEXT_POSTURE) != null && item.name == xmlDocument.Root.Element(NEXT_POSTURE).Value)
						{
							this.nextPosture = item;
						}
					}

					// A file without the list leaves the current selection.
					if (xmlDocument.Root.Element(START_GAME_SELECTED_PLAYERS) != null)
					{
						// Each "id" child is converted to a Guid, and a malformed value throws and
						// ends the restore.
						this.startGameSelectedPlayers = xmlDocument.Root.Element(START_GAME_SELECTED_PLAYERS).Elements("id").Select(id => (Guid)id).ToList();
					}

					// The athletes are restored last, so any earlier failure leaves them
					// untouched.
					this.athletes.FromXml(xmlDocument.Root);
					this.restoreFailed = false;
				}
			}
			catch (Exception e)
			{
				// Only the message is kept, in the shared debug list, and the method returns
				// normally.
				Game1.debugInfo.Add(e.Message);
			}

			// This runs whether or not loading succeeded. A missing or empty phone GUID element
			// yields a newly generated GUID string.
			if (this.phoneGuid == "")
			{
				this.phoneGuid = Guid.NewGuid().ToString();
			}
		}

		/// <summary>
		/// Returns the saved file's raw text, or an empty string when one of the two caught
		/// exception types occurs. Other exceptions propagate to the caller.
		/// </summary>
		public string RestoreToString()
		{
			try
			{
				using IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication();
				using IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(FILE_NAME, System.IO.FileMode.Open);

				// Closing the reader also closes the stream; the using declarations dispose of it
				// again at the end of the block.
				StreamReader reader = new StreamReader(isoFileStream);
				string result = reader.ReadToEnd();
				reader.Close();

				return result;
			}
			catch (IsolatedStorageException) { } // No game saved, or exception, so disable load option
			catch (InvalidOperationException) { } // No game saved, or exception, so disable load option

			return "";
		}

		/// <summary>
		/// Picks a uniformly random element. An empty array makes Next return 0, and indexing then
		/// throws.
		/// </summary>
		public int GetRandom(int[] strings)
		{
			int randomIndex = this.random.Next(strings.GetLength(0)); // next is non-inclusive, so index is between 0 and length - 1
			return strings[randomIndex];
		}

		public string GetRandom( string[] strings )
		{
			int randomIndex = this.random.Next( strings.GetLength( 0 ) ); // next is non-inclusive, so index is between 0 and length - 1
			return strings[randomIndex];
		}

		/// <summary>
		/// Returns a random first name from the team's list. Names listed twice are drawn twice as
		/// often.
		/// </summary>
		public string GetAIName(TEAM team)
		{
			switch (team)
			{
				case TEAM.CCCP:
					string[] RussianNames = { "Aleksandr", "Nikolai", "Mikhail", "Otto", "Leonid", "Viktor", "Ivan", "Anatoly", "Valeri", "Sergey", "Oleg", "Igor",  "Yuri", "Yevgeny", "Vladimir", "Boris"};
					return GetRandom(RussianNames);
				// DDR and FRG share the same name list.
				case TEAM.DDR:
				case TEAM.FRG:
					string[] GermanNames = { "Uwe", "Ernst", "Thomas", "Jurgen", "Jens", "Max", "Jan", "Matthias", "Ulf", "Manfred", 
											 "Walter", "Otto", "Felix", "Erik", "Frank", "Peter", "Alex", "Michael", "Lukas", "Tobias", 
											 "Philipp", "Christian", "Hans", "Kurt", "Ralf", "Klaus", "Wolfgang", "Andreas", "Rolf", "Thomas", "Walter"};
					return GetRandom(GermanNames);
				case TEAM.FRA:
					string[] FrenchNames = { "Alain", "David", "Jean", "Andre", "Thierry", "Pierre", "Jacques", "Robert", "Philippe", "Maurice", "Christophe", "Marcel", "Serge", "Michel", "Bernard", "Bruno", "Henri"};
					return GetRandom(FrenchNames);
				case TEAM.ESP:
					string[] SpanishNames = { "Jose", "Manuel", "Luis", "Raul", "Juan", "Antonio", "Martin", "Diego", "Javier", "Jorge", "Carlos", "Arturo", "Miguel", "Benjamin"};
					return GetRandom(SpanishNames);
				case TEAM.UK:
					string[] BritishNames = { "Jim", "James", "John", "Henry", "Bob", "Robert", "William", "Daniel", "Charles", "Harry", "George", "Mark", "Derek", "Richard", "Paul", "Peter", "Brian", "Jack"};
					return GetRandom(BritishNames);
				case TEAM.USA:
					string[] USANames = { "Ray", "Larry", "Henry", "Dan", "Ed", "Mike", "Tom", "Nathan", "Phil", "Ted", "Joe", "Aaron", "Joel", "Frank", "Steve", "Burt", "Josh", "Pete", "Matt", "Bill", "Adam", "Scott"};
					return GetRandom(USANames);
				case TEAM.FIN:
					string[] FinnishNames = { "Timo", "Paavo", "Eero", "Harri", "Mikko", "Marko", "Matti", "Pentti", "Jukka", "Petri", "Heikki", "Kimmo", "Jani", "Vesa", "Ville", "Martti", "Teemu" };
					return GetRandom(FinnishNames);
				case TEAM.SWE:
					string[] SwedishNames = { "Per", "Bengt", "Sven", "Lennart", "Svante", "Anders", "Jan", "Kent", "Leif", "Arne", "Stefan", "Peter", "Rolf", "Thomas", "Ove", "Mats", "Tommy", "Erik", "Niklas", "Henrik", "Patrik", "Robert" };
					return GetRandom(SwedishNames);
				case TEAM.DK:
					string[] DanishNames = { "Jesper", "Niels", "Dennis", "Morten", "Viggo", "Anders", "Axel", "Frederik", "Oscar", "Jens", "Peter", "Lars", "Michael", "Thomas", "Hans", "Rasmus" };
					return GetRandom(DanishNames);
				case TEAM.ITA:
					string[] ItalianNames = { "Pietro", "Roberto", "Massimo", "Marco", "Giuseppe", "Stefano", "Giorgio", "Paolo", "Giovanni", "Ernesto", "Emilio", "Alberto", "Raffaello", "Carlo", "Massimo", "Angelo", "Alessandro" };
					return GetRandom(ItalianNames);
				case TEAM.NOR:
					string[] NorwegianNames = { "Roar", "Knut", "Nils", "Arne", "Olaf", "Per", "Rune", "Rolf", "Jan", "Martin", "Trond", "Carl", "Erling" };
					return GetRandom(NorwegianNames);
				case TEAM.SUI:
					string[] SwissNames = { "Rolf", "Andre", "Marco", "Roland", "Markus", "Paul", "Viktor", "Marcel", "Marc", "Marius", "Michael", "Olivier", "Franz" };
					return GetRandom(SwissNames);
				case TEAM.POL:
					string[] PolishNames = { "Jan", "Piotr", "Michal", "Jacek", "Miroslaw", "Lukasz", "Daniel", "Andrzej", "Igor", "Stanislaw", "Jakub", "Mariusz", "Jaroslaw", "Robert", "Roman", "Artur" };
					return GetRandom(PolishNames);
				case TEAM.AUT:
					string[] AustrianNames = { "Klaus", "Johann", "Gerhard", "Gregor", "Martin", "Roland", "Gunther", "Markus", "Thomas", "Rolf", "Kurt", "Manfred", "Stefan", "Werner" };
					return GetRandom(AustrianNames);
				case TEAM.AUS:
					string[] AustralianNames = { "Luke", "Ted", "Steve", "Simon", "Nigel", "Adam", "Ray", "Paul", "Dave", "Scott", "Tim", "Bruce", "Mark", "Ken", "Phil", "Craig", "Ian" };
					return GetRandom(AustralianNames);
				case TEAM.CZE:
					string[] CzechNames = { "Jan", "Frantisek", "Jiri", "Josef", "Miroslav", "Vaclav", "Petr", "Jaroslav", "Lubomir", "Lukas", "Libor", "Ladislav", "Emil", "Robert", "Ivan", "Pavel", "Tomas", "Karel" };
					return GetRandom(CzechNames);
				case TEAM.NED:
					string[] DutchNames = { "Patrick", "Rob", "Jan", "Martin", "Robert", "Rutger", "Simon", "Adam", "Adriaan", "Alex", "Andreas", "Tony", "Dirk", "Geert", "Henk", "Jaap", "Willem" };
					return GetRandom(DutchNames);
				case TEAM.BEL:
					string[] BelgianNames = { "Eddy", "Kevin", "Godfried", "Francois", "Ronald", "Walter", "Max", "Victor", "Roger", "Jonathan", "Willy", "Patrick", "Hans" };
					return GetRandom(BelgianNames);
				case TEAM.CAN:
					string[] CanadianNames = { "Douglas", "Walter", "Ed", "David", "Robert", "Gordon", "Cameron", "Donovan", "James", "Steve", "Alex", "Eric", "Mark", "Rob", "Phil", "Dave", "Todd", "Jason", "Ray", "Stephen", "Ernest", "Dean", "Jacques", "Frank", "Gary", "Colin", "Curtis" };

					return GetRandom(CanadianNames);
				default:
					// Any team without a case here, for example TEAM.NONE, gets this placeholder.
					return "unknown";
			}
		}

		/// <summary>
		/// Passes each of the three athlete lists in turn to AthleteList.ClearRobotPlayers.
		/// </summary>
		public void ClearRobotPlayers()
		{
			// First we empty out AI players from the competitors
			athletes.ClearRobotPlayers( athletes.competitors );

			// Second we empty out AI players from the overall sorted list
			athletes.ClearRobotPlayers( athletes.sortedCompetitors );

			// Third we empty out AI players from the athlete list
			athletes.ClearRobotPlayers( athletes.athletes );
		}

		/// <summary>
		/// Steps through the four AI tiers from star down to trainee, then wraps back to star.
		/// </summary>
		protected TYPE NextType(TYPE current)
		{
			switch (current)
			{
				case TYPE.AI_STAR:
					return TYPE.AI_PRO;
				case TYPE.AI_PRO:
					return TYPE.AI_AMAT;
				case TYPE.AI_AMAT:
					return TYPE.AI_TRAINEE;
				default:
					return TYPE.AI_STAR; // Could be unset or trainee. By inserting star here we will cycle through.
			}
		}

		/// <summary>
		/// Draws a team from a pool of 37 entries in which repeats act as weights. For example,
		/// CCCP and USA appear four times each (4/37), while ESP appears once (1/37). The pool is
		/// rebuilt on every call.
		/// </summary>
		protected TEAM GetNextTeam()
		{
			List<Team> teams = new List<Team>();
			teams.Add(new Team(TEAM.CCCP));
			teams.Add(new Team(TEAM.CCCP));
			teams.Add(new Team(TEAM.CCCP));
			teams.Add(new Team(TEAM.CCCP));
			teams.Add(new Team(TEAM.DDR));
			teams.Add(new Team(TEAM.DDR));
			teams.Add(new Team(TEAM.DDR));
			teams.Add(new Team(TEAM.ESP));
			teams.Add(new Team(TEAM.FIN));
			teams.Add(new Team(TEAM.FIN));
			teams.Add(new Team(TEAM.FRA));
			teams.Add(new Team(TEAM.FRA));
			teams.Add(new Team(TEAM.FRG));
			teams.Add(new Team(TEAM.FRG));
			teams.Add(new Team(TEAM.FRG));
			teams.Add(new Team(TEAM.UK));
			teams.Add(new Team(TEAM.UK));
			teams.Add(new Team(TEAM.UK));
			teams.Add(new Team(TEAM.USA));
			teams.Add(new Team(TEAM.USA));
			teams.Add(new Team(TEAM.USA));
			teams.Add(new Team(TEAM.USA));
			teams.Add(new Team(TEAM.DK));
			teams.Add(new Team(TEAM.SWE));
			teams.Add(new Team(TEAM.NOR));
			teams.Add(new Team(TEAM.ITA));
			teams.Add(new Team(TEAM.AUS));
			teams.Add(new Team(TEAM.AUT));
			teams.Add(new Team(TEAM.BEL));
			teams.Add(new Team(TEAM.CAN));
			teams.Add(new Team(TEAM.CAN));
			teams.Add(new Team(TEAM.CZE));
			teams.Add(new Team(TEAM.CZE));
			teams.Add(new Team(TEAM.NED));
			teams.Add(new Team(TEAM.POL));
			teams.Add(new Team(TEAM.POL));
			teams.Add(new Team(TEAM.SUI));

			return teams[this.random.Next(teams.Count)].team;
		}

		/// <summary>
		/// Draws a head index from the set allowed for the team's group. Every group includes 0 and
		/// 7, and an unlisted team always gets 0.
		/// </summary>
		protected int GetHead(TEAM team)
		{
			switch (team)
			{
				case TEAM.UK:
				case TEAM.USA:
				case TEAM.FRA:
				case TEAM.CAN:
				case TEAM.AUS:
					return GetRandom( new int[] { 0, 1, 2, 3, 4, 6, 7 } );
				case TEAM.FRG:
                case TEAM.SUI:
				case TEAM.BEL:
				case TEAM.NED:
					return GetRandom( new int[] { 0, 1, 2, 4, 5, 6, 7 } );
				case TEAM.DDR:
				case TEAM.DK:
				case TEAM.SWE: 
				case TEAM.NOR:
                case TEAM.AUT:   
					return GetRandom( new int[] { 0, 1, 2, 4, 5, 7 } );
				case TEAM.CCCP:
				case TEAM.FIN:
				case TEAM.POL:
                case TEAM.CZE:
					return GetRandom( new int[] { 0, 1, 5, 7 } );
				case TEAM.ESP:
				case TEAM.ITA:
					return GetRandom( new int[] { 0, 2, 4, 7 } );
				default:
					return 0;
			}
		}

		/// <summary>
		/// Uses an exact, case-sensitive string comparison across all teams, so the same first name
		/// can never appear twice in the selection, whatever team each athlete is on.
		/// </summary>
		public bool DoesNameExist(List<Athlete> selected, string name)
		{
			foreach (Athlete item in selected)
			{
				if (item.Name == name)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds generated AI athletes until selected holds 12. A list that already has 12 or more
		/// is left alone. The tier sequence restarts at star on each call, so the first robot added
		/// is always a star.
		/// </summary>
		public void AddRobotPlayers(List<Athlete> selected)
		{
			TYPE type = TYPE.AI_STAR;

			// We add new players to the selection until the number of elements are 12
			while (selected.Count < 12)
			{
				Athlete athlete = new Athlete();
				athlete.team = GetNextTeam();
				athlete.head = GetHead(athlete.team);

				// Draws again until the name is new to the selection. At most 11 names are present
				// when a robot is added, and every name list has at least 13 distinct names, so a
				// free name always exists.
				do
				{
					athlete.Name = GetAIName(athlete.team);
				}
				while(DoesNameExist(selected, athlete.Name));

				athlete.type = type;
				// The tiers cycle star, pro, amateur, trainee. For example, filling 4 empty slots
				// gives one athlete of each tier.
				type = NextType(type);
				// Each robot also goes into the master athlete list, not only into the selection
				// passed in.
				this.athletes.athletes.Add(athlete);

				selected.Add(athlete);
			}
		}

		/// <summary>
		/// Wraps a TEAM value so that GetNextTeam can build its weighted pool.
		/// </summary>
		private class Team
		{
			public TEAM team = TEAM.NONE;

			public Team(TEAM _team)
			{
				this.team = _team;
			}
		}
	}
}
