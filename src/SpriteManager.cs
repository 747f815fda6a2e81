/*
 * Keeps the game's textures and fonts as one shared instance and draws a few composite screen
 * elements from them. GetInstance(content) builds the instance, and its constructor loads the menu
 * background, title, trial texture, 1x1 pixel and big score font at once. Everything else is
 * loaded in two steps. AddLoaders queues one loader per asset name, each writing into the shared
 * `loaded` or `loadedFonts` dictionary. After those loaders have run, Setup copies each entry into
 * a named field and empties both dictionaries. The drawing helpers (buttons, sky, menu background,
 * shadows) and the text helpers read those fields and the static screen size, so they need Setup
 * to have finished first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Loaders;

namespace SovietChallengeJavelin1980
{
	/// <summary>
	/// Holds every texture and font the game draws. Code elsewhere reaches it through the static
	/// GetInstance methods rather than by construction, because the constructor is protected.
	/// </summary>
	class SpriteManager
	{
		/// <summary>
		/// Multiplier applied to the horizontal skyline shift in DrawSky. At the default of 1, modx
		/// is used in pixels as given.
		/// </summary>
		public static float GFX_MUL = 1f;
		/// <summary>
		/// Current screen width in pixels. Layout assumes a 480 px wide design column, and
		/// GetLeftOffset centres that column when the screen is wider.
		/// </summary>
		public static int GFX_WIDTH = 480;
		/// <summary>
		/// Current screen height in pixels. DrawMenuBg scales against a height of 800, so at the
		/// default the menu background is drawn at scale 1.
		/// </summary>
		public static int GFX_HEIGHT = 800;

        /// <summary>
        /// Number of numbered head textures in each of the colour and bw sets. Both AddLoaders and
        /// Setup loop from 1 to this value, so the two loops must stay in step with the assets.
        /// </summary>
        public const int HEAD_COUNT = 12;
		
		/// <summary>
		/// Mid-grey built from 0.5 on each of red, green and blue.
		/// </summary>
		public static Color BG_COLOR = new Color(0.5f, 0.5f, 0.5f);
		
		/// <summary>
		/// Asset name of the get-full-version texture. It is queued last in AddLoaders and read
		/// last in Setup before the dictionaries are cleared.
		/// </summary>
		protected const string GET_FULL_VERSION = "get_full_version";
		
		/// <summary>
		/// Every constant below is an asset name passed to the content manager. Setup uses the same
		/// strings as dictionary keys, so the name a loader is given must match the key Setup
		/// reads.
		/// </summary>
		public const string PIXEL = "pixel";
		public const string MENU_BG_CCCP = "menu_bg_cccp";
		public const string MENU_BG_THUNDER = "menu_bg_thunder";
		public const string MENU_BG_USA = "menu_bg_usa";
		
		public const string MENU_TITLE = "menu_title";
		public const string MENU_TRIAL = "menu_trial";
		
		public const string TEAM_SMALL_CCCP = "team_small_cccp";
		public const string TEAM_SMALL_CCCP2 = "team_small_cccp2";
		public const string TEAM_SMALL_UK = "team_small_uk";
		public const string TEAM_SMALL_DDR = "team_small_ddr";
		public const string TEAM_SMALL_USA = "team_small_usa";
		public const string TEAM_SMALL_ESP = "team_small_esp";
		public const string TEAM_SMALL_FIN = "team_small_fin";
		public const string TEAM_SMALL_FRG = "team_small_frg";
		public const string TEAM_SMALL_FRA = "team_small_fra";
		public const string TEAM_SMALL_ITA = "team_small_ita";
		public const string TEAM_SMALL_SWE = "team_small_swe";
		public const string TEAM_SMALL_NOR = "team_small_nor";
		public const string TEAM_SMALL_DK = "team_small_dk";
		public const string TEAM_SMALL_AUS = "team_small_aus";
		public const string TEAM_SMALL_AUT = "team_small_aut";
		public const string TEAM_SMALL_BEL = "team_small_bel";
		public const string TEAM_SMALL_NED = "team_small_ned";
		public const string TEAM_SMALL_CZE = "team_small_cze";
		public const string TEAM_SMALL_POL = "team_small_pol";
		public const string TEAM_SMALL_CAN = "team_small_can";
		public const string TEAM_SMALL_SUI = "team_small_sui";

		public const string TEAM_CCCP = "team_cccp";
		public const string TEAM_UK = "team_uk";
		public const string TEAM_DDR = "team_ddr";
		public const string TEAM_USA = "team_usa";
		public const string TEAM_ESP = "team_esp";
		public const string TEAM_FIN = "team_fin";
		public const string TEAM_FRG = "team_frg";
		public const string TEAM_FRA = "team_fra";
		public const string TEAM_ITA = "team_ita";
		public const string TEAM_SWE = "team_swe";
		public const string TEAM_NOR = "team_nor";
		public const string TEAM_DK = "team_dk";
		public const string TEAM_AUS = "team_aus";
		public const string TEAM_AUT = "team_aut";
		public const string TEAM_BEL = "team_bel";
		public const string TEAM_NED = "team_ned";
		public const string TEAM_CZE = "team_cze";
		public const string TEAM_POL = "team_pol";
		public const string TEAM_CAN = "team_can";
		public const string TEAM_SUI = "team_sui";
		
		public const string BW_CHEST_LOGO_USSR = "bw_chest_logo_ussr";
        public const string BW_CHEST_LOGO_USSR2 = "bw_chest_logo_ussr2";
        public const string BW_CHEST_LOGO_UK = "bw_chest_logo_uk";
        public const string BW_CHEST_LOGO_DDR = "bw_chest_logo_ddr";
        public const string BW_CHEST_LOGO_USA = "bw_chest_logo_usa";
        public const string BW_CHEST_LOGO_ESP = "bw_chest_logo_esp";
        public const string BW_CHEST_LOGO_FIN = "bw_chest_logo_fin";
        public const string BW_CHEST_LOGO_FRG = "bw_chest_logo_frg";
        public const string BW_CHEST_LOGO_FRA = "bw_chest_logo_fra";
        public const string BW_CHEST_LOGO_ITA = "bw_chest_logo_ita";
        public const string BW_CHEST_LOGO_SWE = "bw_chest_logo_swe";
        public const string BW_CHEST_LOGO_NOR = "bw_chest_logo_nor";
        public const string BW_CHEST_LOGO_DK = "bw_chest_logo_dk";
        public const string BW_CHEST_LOGO_AUS = "bw_chest_logo_aus";
        public const string BW_CHEST_LOGO_AUT = "bw_chest_logo_aut";
        public const string BW_CHEST_LOGO_BEL = "bw_chest_logo_bel";
        public const string BW_CHEST_LOGO_NED = "bw_chest_logo_ned";
        public const string BW_CHEST_LOGO_CZE = "bw_chest_logo_cze";
        public const string BW_CHEST_LOGO_POL = "bw_chest_logo_pol";
        public const string BW_CHEST_LOGO_CAN = "bw_chest_logo_can";
        public const string BW_CHEST_LOGO_SUI = "bw_chest_logo_sui";
		
		
		public const string LOREM_IPSUM = "loremipsum";
		public const string LOREM_IPSUM2 = "loremipsum2";
		public const string FADE = "fade";
		
		public const string PLAYER_BUTTON = "player_button";
		public const string START_NEW_GAME = "string_start_new_game";
		public const string SEE_STATISTICS = "string_see_statistics";
		public const string FACE_STRING = "face_string";
		public const string TEAM_STRING = "team_string";
		public const string NAME_STRING = "name_string";
		public const string NEW_ATHLETE_STRING = "new_athlete_string";
		public const string SAVE_ATHLETE_STRING = "save_athlete_string";
		public const string SYNC_WITH_ELVIVIA_STRING = "sync_with_elvivia_string";
		public const string START_STRING = "start_string";
		
		public const string SKY = "sky";
		public const string CLOUDS = "clouds";
		
		public const string SCORE_FONT_SMALL = "ScoreFontSmall";
		
		/// <summary>
		/// Prefix for the numbered head textures. AddLoaders and Setup append 1 to HEAD_COUNT,
		/// giving "thrower_head_1" up to "thrower_head_12".
		/// </summary>
		public const string HEADS = "thrower_head_";
		public const string BW_HEADS = "bw_thrower_head_";
		
		public const string FINAL_RESULTS_HEADER = "final_results_header";
		public const string FINAL_RESULTS_ROW = "final_results_row";
		
		public const string CROWD = "crowd";
		public const string TRACK = "track";
		public const string TRACK_END = "trackend";
		
		public const string JAVELIN_SPOT_SHADOW = "javelin_spot_shadow";
		public const string THROWER_SPOT_SHADOW = "thrower_spot_shadow";
		
		public const string SLOW_MOTION = "slowmotion";
		public const string THROW_STRING = "throw";
		public const string ONE_TAP = "1tap";
		public const string TWO_TAP = "2tap";
		public const string INSTRUCTION1 = "instruction1";
		public const string INSTRUCTION2 = "instruction2";
		public const string RELOADING = "reloading";
		public const string RESUME = "string_resume";
		public const string QUIT = "string_quit";
		public const string TRIAL = "trial";
		
		public const string THROWER_ABDOMEN = "thrower_abdomen";
		public const string THROWER_CHEST = "thrower_chest";
		public const string THROWER_CHEST_OUTFIT = "thrower_chest_outfit";
		public const string THROWER_FOOT_LEFT_1 = "thrower_foot_left_1";
		public const string THROWER_FOOT_LEFT_1_OUTFIT = "thrower_foot_left_1_outfit";
		public const string THROWER_FOOT_LEFT_2 = "thrower_foot_left_2";
		public const string THROWER_FOOT_RIGHT_1 = "thrower_foot_right_1";
		public const string THROWER_FOOT_RIGHT_1_OUTFIT = "thrower_foot_right_1_outfit";
		public const string THROWER_FOOT_RIGHT_2 = "thrower_foot_right_2";
		public const string THROWER_GROIN = "thrower_groin";
		public const string THROWER_HAND_LEFT_1 = "thrower_hand_left_1";
		public const string THROWER_HAND_LEFT_2 = "thrower_hand_left_2";
		public const string THROWER_HAND_LEFT_3 = "thrower_hand_left_3";
		public const string THROWER_HAND_RIGHT_1 = "thrower_hand_right_1";
		public const string THROWER_HAND_RIGHT_2 = "thrower_hand_right_2";
		public const string THROWER_HAND_RIGHT_3 = "thrower_hand_right_3";
		public const string THROWER_SHOE = "thrower_shoe";
		
		public const string SCOREBOARD = "scoreboard";
		
		public const string GRASS_FADE = "grass_fade";
		
		public const string MENU_BG_DOWN = "menu_bg_down";
		
		public const string LINE_50 = "line_50";
		public const string LINE_60 = "line_60";
		public const string LINE_70 = "line_70";
		public const string LINE_80 = "line_80";
		public const string LINE_90 = "line_90";
		public const string LINE_100 = "line_100";
		
		public const string JAVELIN = "javelin";
		public const string BW_JAVELIN = "bw_javelin";
		public const string SHADOW_LEFT = "shadow_left";
		public const string SHADOW_RIGHT = "shadow_right";
		
		public const string MOSCOW = "moscow";
		public const string NEWYORK = "newyork";
		public const string LONDON = "london";
		public const string PARIS = "paris";
		public const string TOKYO = "tokyo";
		public const string ROME = "rome";
		
		/// <summary>
		/// Prefix for the eight nine-slice button pieces, named with the suffixes 1 to 8.
		/// DrawButton uses them through buttonShadows indices 0 to 7.
		/// </summary>
		public const string BUTTON_SHADOW_ = "button_shadow_";
		
		/// <summary>
		/// Content manager given to the first GetInstance call. The constructor, Load and every
		/// loader made in AddLoaders share it.
		/// </summary>
		private ContentManager content;

        /// <summary>
        /// Texture used as a solid fill. DrawButton tints it for the button centre, and DrawSky
        /// stretches it under the skyline.
        /// </summary>
        public Texture2D pixel;
		
		public Texture2D menuBgThunder;
		public Texture2D menuBgUsa;
		public Texture2D menuBgCccp;
		public Texture2D menuTitle;
		public Texture2D menuTrial;
		public Texture2D getFullVersion;
		
		public Texture2D teamSmallCccp;
		public Texture2D teamSmallCccp2;
		public Texture2D teamSmallUk;
		public Texture2D teamSmallDdr;
		public Texture2D teamSmallUsa;
		public Texture2D teamSmallEsp;
		public Texture2D teamSmallFin;
		public Texture2D teamSmallFra;
		public Texture2D teamSmallFrg;
		public Texture2D teamSmallIta;
		public Texture2D teamSmallDk;
		public Texture2D teamSmallSwe;
		public Texture2D teamSmallNor;
		public Texture2D teamSmallAus;
		public Texture2D teamSmallAut;
		public Texture2D teamSmallBel;
		public Texture2D teamSmallNed;
		public Texture2D teamSmallCze;
		public Texture2D teamSmallPol;
		public Texture2D teamSmallCan;
		public Texture2D teamSmallSui;
		
		public Texture2D teamCccp;
		public Texture2D teamUk;
		public Texture2D teamDdr;
		public Texture2D teamUsa;
		public Texture2D teamEsp;
		public Texture2D teamFin;
		public Texture2D teamFrg;
		public Texture2D teamFra;
		public Texture2D teamIta;
		public Texture2D teamSwe;
		public Texture2D teamNor;
		public Texture2D teamDk;
		public Texture2D teamAus;
		public Texture2D teamAut;
		public Texture2D teamBel;
		public Texture2D teamNed;
		public Texture2D teamCze;
		public Texture2D teamPol;
		public Texture2D teamCan;
		public Texture2D teamSui;
		
		public Texture2D bwChestLogoUsa;
		public Texture2D bwChestLogoDdr;
		public Texture2D bwChestLogoUk;
		public Texture2D bwChestLogoUssr;
		public Texture2D bwChestLogoUssr2;
		public Texture2D bwChestLogoEsp;
		public Texture2D bwChestLogoFin;
		public Texture2D bwChestLogoFrg;
		public Texture2D bwChestLogoFra;
		public Texture2D bwChestLogoIta;
		public Texture2D bwChestLogoSwe;
		public Texture2D bwChestLogoNor;
		public Texture2D bwChestLogoDk;
		public Texture2D bwChestLogoAus;
		public Texture2D bwChestLogoAut;
		public Texture2D bwChestLogoBel;
		public Texture2D bwChestLogoNed;
		public Texture2D bwChestLogoCze;
		public Texture2D bwChestLogoPol;
		public Texture2D bwChestLogoCan;
		public Texture2D bwChestLogoSui;
		
		public Texture2D loremIpsum;
		public Texture2D loremIpsum2;
		public Texture2D fade;
		
		public Texture2D playerButton;
		public Texture2D continueExistingGame;
		public Texture2D startNewGame;
		public Texture2D seeStatistics;
		public Texture2D faceString;
		public Texture2D teamString;
		public Texture2D nameString;
		public Texture2D newAthleteString;
		public Texture2D saveAthleteString;
		public Texture2D syncWithElviviaString;
		public Texture2D startString;
		
		public Texture2D sky;
		public Texture2D clouds;
		
		public SpriteFont scoreFontSmall;
		
		/// <summary>
		/// Colour head textures in load order. Index 0 holds "thrower_head_1", so index n holds
		/// head number n + 1.
		/// </summary>
		public List<Texture2D> heads = new List<Texture2D>();
		/// <summary>
		/// Black-and-white heads, indexed the same way as heads.
		/// </summary>
		public List<Texture2D> bwHeads = new List<Texture2D>();
		
		public Texture2D finalResultsHeader = null;
		public Texture2D finalResultsRow = null;
		
		public Texture2D crowd;
		public Texture2D track;
		public Texture2D trackEnd;
		public Texture2D javelinSpotShadow;
		public Texture2D throwerSpotShadow;
		
		public Texture2D slowmotion;
		public Texture2D throwString;
		public Texture2D oneTap;
		public Texture2D twoTap;
		public Texture2D grassFade;
		
		public Texture2D instruction1;
		public Texture2D instruction2;
		
		public Texture2D reloading;
		
		public Texture2D resume;
		public Texture2D quit;
		
		public Texture2D trial;
		
		public Texture2D throwerAbdomen;
		public Texture2D throwerChest;
		public Texture2D throwerChestOutfit;
		public Texture2D throwerFootLeft1;
		public Texture2D throwerFootLeft1Outfit;
		public Texture2D throwerFootLeft2;
		public Texture2D throwerFootRight1;
		public Texture2D throwerFootRight1Outfit;
		public Texture2D throwerFootRight2;
		public Texture2D throwerGroin;
		public Texture2D throwerHandLeft1;
		public Texture2D throwerHandLeft2;
		public Texture2D throwerHandLeft3;
		public Texture2D throwerHandRight1;
		public Texture2D throwerHandRight2;
		public Texture2D throwerHandRight3;
		public Texture2D throwerShoe;
		public Texture2D scoreboard;
		
		public Texture2D menuBgDown;
		
		public Texture2D line50;
		public Texture2D line60;
		public Texture2D line70;
		public Texture2D line80;
		public Texture2D line90;
		public Texture2D line100;
		
		public Texture2D javelin;
		public Texture2D bwJavelin;
		public Texture2D shadowLeft;
		public Texture2D shadowRight;
		/// <summary>
		/// The eight nine-slice pieces filled by Setup in suffix order 1 to 8. DrawButton treats 0
		/// to 2 as the top row, 3 and 4 as the left and right sides, and 5 to 7 as the bottom row.
		/// </summary>
		public List<Texture2D> buttonShadows = new List<Texture2D>();
		
		public Texture2D moscow;
		public Texture2D newyork;
		public Texture2D london;
		public Texture2D paris;
		public Texture2D tokyo;
		public Texture2D rome;

		public SpriteFont scoreFontBig;
		
		/// <summary>
		/// Single shared instance. It stays null until GetInstance(ContentManager) is called for
		/// the first time.
		/// </summary>
		protected static SpriteManager spriteManager = null;
		
		/// <summary>
		/// Staging dictionary that the texture loaders from AddLoaders write into. Setup reads it
		/// by asset name and then clears it, so it is empty again once setup is done.
		/// </summary>
		public Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();
		/// <summary>
		/// Font counterpart of loaded. It is filled by the FontLoader queued in AddLoaders and
		/// cleared by Setup.
		/// </summary>
		public Dictionary<string, SpriteFont> loadedFonts = new Dictionary<string, SpriteFont>();
		
		/// <summary>
		/// Loads the assets needed before the queued loaders run: the pixel, the three menu
		/// background layers, the title, the big score font and the trial texture. Each is loaded
		/// at once through the content manager. A missing asset throws here, on the first
		/// GetInstance call.
		/// </summary>
		protected SpriteManager(ContentManager content)
		{
			this.content = content;

            pixel = Load(PIXEL);
			
			menuBgCccp = Load(MENU_BG_CCCP);
			menuBgThunder = Load(MENU_BG_THUNDER);
			menuBgUsa = Load(MENU_BG_USA);
			
            menuTitle = Load(MENU_TITLE);
			scoreFontBig = content.Load<SpriteFont>("ScoreFontBig");
			menuTrial = Load(MENU_TRIAL);
		}
		
		/// <summary>
		/// Horizontal offset that centres the 480 px design column. A 480 screen gives 0, and an
		/// 800 screen gives (800 - 480) / 2 = 160. Integer division drops half pixels, so 481 also
		/// gives 0.
		/// </summary>
		public int GetLeftOffset()
		{
			return (GFX_WIDTH - 480)/2;
		}

	
		/// <summary>
		/// Returns the texture's unscaled pixel size as a vector. DrawMenuBg uses its X to centre
		/// the title.
		/// </summary>
		public Vector2 GetSize(Texture2D texture)
		{
			return new Vector2(texture.Width, texture.Height);
		}
		
		/// <summary>
		/// Copies every staged asset into its named field, then clears both staging dictionaries.
		/// It must run only after all loaders queued by AddLoaders have finished. A missing key
		/// makes the dictionary indexer throw KeyNotFoundException, and that stops setup partway.
		/// The dictionaries are emptied at the end, so a second call fails on its first lookup.
		/// </summary>
		public void Setup()
		{
			teamSmallCccp = loaded[TEAM_SMALL_CCCP];
			teamSmallCccp2 = loaded[TEAM_SMALL_CCCP2];
			teamSmallUk = loaded[TEAM_SMALL_UK];
			teamSmallDdr = loaded[TEAM_SMALL_DDR];
			teamSmallUsa = loaded[TEAM_SMALL_USA];
			teamSmallEsp = loaded[TEAM_SMALL_ESP];
			teamSmallFin = loaded[TEAM_SMALL_FIN];
			teamSmallFra = loaded[TEAM_SMALL_FRA];
			teamSmallFrg = loaded[TEAM_SMALL_FRG];
			teamSmallIta = loaded[TEAM_SMALL_ITA];
			teamSmallDk = loaded[TEAM_SMALL_DK];
			teamSmallSwe = loaded[TEAM_SMALL_SWE];
			teamSmallNor = loaded[TEAM_SMALL_NOR];
			teamSmallAus = loaded[TEAM_SMALL_AUS];
			teamSmallAut = loaded[TEAM_SMALL_AUT];
			teamSmallBel = loaded[TEAM_SMALL_BEL];
			teamSmallNed = loaded[TEAM_SMALL_NED];
			teamSmallCze = loaded[TEAM_SMALL_CZE];
			teamSmallPol = loaded[TEAM_SMALL_POL];
			teamSmallCan = loaded[TEAM_SMALL_CAN];
			teamSmallSui = loaded[TEAM_SMALL_SUI];
			
			teamCccp = loaded[TEAM_CCCP];
			teamUk = loaded[TEAM_UK];
			teamDdr = loaded[TEAM_DDR];
			teamUsa = loaded[TEAM_USA];
			teamEsp = loaded[TEAM_ESP];
			teamFin = loaded[TEAM_FIN];
			teamFrg = loaded[TEAM_FRG];
			teamFra = loaded[TEAM_FRA];
			teamIta = loaded[TEAM_ITA];
			teamSwe = loaded[TEAM_SWE];
			teamNor = loaded[TEAM_NOR];
			teamDk = loaded[TEAM_DK];
			teamAus = loaded[TEAM_AUS];
			teamAut = loaded[TEAM_AUT];
			teamBel = loaded[TEAM_BEL];
			teamNed = loaded[TEAM_NED];
			teamCze = loaded[TEAM_CZE];
			teamPol = loaded[TEAM_POL];
			teamCan = loaded[TEAM_CAN];
			teamSui = loaded[TEAM_SUI];
			
			bwChestLogoUssr = loaded[BW_CHEST_LOGO_USSR];
			bwChestLogoUssr2 = loaded[BW_CHEST_LOGO_USSR2];
			bwChestLogoUk = loaded[BW_CHEST_LOGO_UK];
			bwChestLogoDdr = loaded[BW_CHEST_LOGO_DDR];
			bwChestLogoUsa = loaded[BW_CHEST_LOGO_USA];
			bwChestLogoEsp = loaded[BW_CHEST_LOGO_ESP];
			bwChestLogoFin = loaded[BW_CHEST_LOGO_FIN];
			bwChestLogoFrg = loaded[BW_CHEST_LOGO_FRG];
			bwChestLogoFra = loaded[BW_CHEST_LOGO_FRA];
			bwChestLogoIta = loaded[BW_CHEST_LOGO_ITA];
			bwChestLogoSwe = loaded[BW_CHEST_LOGO_SWE];
			bwChestLogoNor = loaded[BW_CHEST_LOGO_NOR];
			bwChestLogoDk = loaded[BW_CHEST_LOGO_DK];
			bwChestLogoAus = loaded[BW_CHEST_LOGO_AUS];
			bwChestLogoAut = loaded[BW_CHEST_LOGO_AUT];
			bwChestLogoBel = loaded[BW_CHEST_LOGO_BEL];
			bwChestLogoNed = loaded[BW_CHEST_LOGO_NED];
			bwChestLogoCze = loaded[BW_CHEST_LOGO_CZE];
			bwChestLogoPol = loaded[BW_CHEST_LOGO_POL];
			bwChestLogoCan = loaded[BW_CHEST_LOGO_CAN];
			bwChestLogoSui = loaded[BW_CHEST_LOGO_SUI];
			
			loremIpsum = loaded[LOREM_IPSUM];
			loremIpsum2 = loaded[LOREM_IPSUM2];
			fade = loaded[FADE];
			
			playerButton = loaded[PLAYER_BUTTON];
			startNewGame = loaded[START_NEW_GAME];
			seeStatistics = loaded[SEE_STATISTICS];
			faceString = loaded[FACE_STRING];
			teamString = loaded[TEAM_STRING];
			nameString = loaded[NAME_STRING];
			newAthleteString = loaded[NEW_ATHLETE_STRING];
			saveAthleteString = loaded[SAVE_ATHLETE_STRING];
			syncWithElviviaString = loaded[SYNC_WITH_ELVIVIA_STRING];
			startString = loaded[START_STRING];
			
			
			sky = loaded[SKY];
			clouds = loaded[CLOUDS];
			
			finalResultsHeader = loaded[FINAL_RESULTS_HEADER];
			finalResultsRow = loaded[FINAL_RESULTS_ROW];
			
			crowd = loaded[CROWD];
			track = loaded[TRACK];
			trackEnd = loaded[TRACK_END];
			javelinSpotShadow = loaded[JAVELIN_SPOT_SHADOW];
			throwerSpotShadow = loaded[THROWER_SPOT_SHADOW];
			
			slowmotion = loaded[SLOW_MOTION];
			throwString = loaded[THROW_STRING];
			oneTap = loaded[ONE_TAP];
			twoTap = loaded[TWO_TAP];
			instruction1 = loaded[INSTRUCTION1];
			instruction2 = loaded[INSTRUCTION2];
			
			reloading = loaded[RELOADING];
			
			resume = loaded[RESUME];
			quit = loaded[QUIT];
			
			trial = loaded[TRIAL];
			
			scoreboard = loaded[SCOREBOARD];
			
			grassFade = loaded[GRASS_FADE];
			
			menuBgDown = loaded[MENU_BG_DOWN];
			
			// Builds heads and bwHeads in step, so the same index gives the colour and bw versions
			// of one head. It appends to the lists and does not replace them.
			for (int i = 0; i < HEAD_COUNT; i++)
			{
                heads.Add(loaded[HEADS + (i+1)]);
                bwHeads.Add(loaded[BW_HEADS + (i + 1)]);
			}
			
			// set fonts
			scoreFontSmall = loadedFonts[SCORE_FONT_SMALL];
			
			throwerAbdomen = loaded[THROWER_ABDOMEN];
			throwerChest = loaded[THROWER_CHEST];
			throwerChestOutfit = loaded[THROWER_CHEST_OUTFIT];
			throwerFootLeft1 = loaded[THROWER_FOOT_LEFT_1];
			throwerFootLeft1Outfit = loaded[THROWER_FOOT_LEFT_1_OUTFIT];
			throwerFootLeft2 = loaded[THROWER_FOOT_LEFT_2];
			throwerFootRight1 = loaded[THROWER_FOOT_RIGHT_1];
			throwerFootRight1Outfit = loaded[THROWER_FOOT_RIGHT_1_OUTFIT];
			throwerFootRight2 = loaded[THROWER_FOOT_RIGHT_2];
			throwerGroin = loaded[THROWER_GROIN];
			throwerHandLeft1 = loaded[THROWER_HAND_LEFT_1];
			throwerHandLeft2 = loaded[THROWER_HAND_LEFT_2];
			throwerHandLeft3 = loaded[THROWER_HAND_LEFT_3];
			throwerHandRight1 = loaded[THROWER_HAND_RIGHT_1];
			throwerHandRight2 = loaded[THROWER_HAND_RIGHT_2];
			throwerHandRight3 = loaded[THROWER_HAND_RIGHT_3];
			throwerShoe = loaded[THROWER_SHOE];
			
			line50 = loaded[LINE_50];
			line60 = loaded[LINE_60];
			line70 = loaded[LINE_70];
			line80 = loaded[LINE_80];
			line90 = loaded[LINE_90];
			line100 = loaded[LINE_100];
			
			javelin = loaded[JAVELIN];
			bwJavelin = loaded[BW_JAVELIN];
			shadowLeft = loaded[SHADOW_LEFT];
			shadowRight = loaded[SHADOW_RIGHT];
			
			moscow = loaded[MOSCOW];
			newyork = loaded[NEWYORK];
			london = loaded[LONDON];
			paris = loaded[PARIS];
			tokyo = loaded[TOKYO];
			rome = loaded[ROME];
			
			// Reads the eight button pieces with suffixes 1 to 8 into buttonShadows, matching the
			// loop in AddLoaders.
			for (var i = 0; i < 8; i++)
			{
				buttonShadows.Add(loaded[BUTTON_SHADOW_ + (i + 1)]);
			}

            // Must come before the Clear calls below, like every other lookup in Setup.
            getFullVersion = loaded[GET_FULL_VERSION];
			
			// free up
			loaded.Clear();
			// Only the dictionaries' references are dropped here; the assets are still held by the
			// fields assigned above.
			loadedFonts.Clear();
		}
		
		/// <summary>
		/// Appends one loader per remaining asset to the caller's list. Nothing is loaded here; the
		/// caller runs the list later and then calls Setup. Every texture loader is handed the same
		/// content manager and the loaded dictionary, and the single font loader gets loadedFonts.
		/// Each name queued here has a matching lookup in Setup, so adding an asset means changing
		/// both methods.
		/// </summary>
		public void AddLoaders(List<Loader> loaders)
		{
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_CCCP));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_CCCP2));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_UK));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_DDR));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_USA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_ESP));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_FIN));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_FRG));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_FRA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_ITA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_SWE));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_NOR));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_DK));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_AUS));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_AUT));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_BEL));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_NED));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_CZE));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_POL));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_CAN));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SMALL_SUI));
			
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_CCCP));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_UK));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_DDR));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_USA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_ESP));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_FIN));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_FRG));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_FRA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_ITA));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SWE));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_NOR));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_DK));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_AUS));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_AUT));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_BEL));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_NED));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_CZE));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_POL));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_CAN));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_SUI));
			
			loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_USSR));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_USSR2));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_UK));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_DDR));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_USA));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_ESP));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_FIN));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_FRG));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_FRA));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_ITA));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_SWE));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_NOR));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_DK));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_AUS));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_AUT));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_BEL));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_NED));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_CZE));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_POL));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_CAN));
            loaders.Add(new Texture2DLoader(content, loaded, BW_CHEST_LOGO_SUI));
			
			loaders.Add(new Texture2DLoader(content, loaded, LOREM_IPSUM));
			loaders.Add(new Texture2DLoader(content, loaded, LOREM_IPSUM2));
			loaders.Add(new Texture2DLoader(content, loaded, FADE));
			
			loaders.Add(new Texture2DLoader(content, loaded, PLAYER_BUTTON));
			loaders.Add(new Texture2DLoader(content, loaded, START_NEW_GAME));
			loaders.Add(new Texture2DLoader(content, loaded, SEE_STATISTICS));
			loaders.Add(new Texture2DLoader(content, loaded, FACE_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, TEAM_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, NAME_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, NEW_ATHLETE_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, SAVE_ATHLETE_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, SYNC_WITH_ELVIVIA_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, START_STRING));
			
			
			loaders.Add(new Texture2DLoader(content, loaded, SKY));
			loaders.Add(new Texture2DLoader(content, loaded, CLOUDS));
			
			// add fonts
			loaders.Add(new FontLoader(content, loadedFonts, SCORE_FONT_SMALL));

            // Queues colour and bw heads for numbers 1 to HEAD_COUNT, the same keys Setup's head
            // loop reads.
            for (int i = 0; i < HEAD_COUNT; i++)
            {
                loaders.Add(new Texture2DLoader(content, loaded, HEADS + (i + 1)));
                loaders.Add(new Texture2DLoader(content, loaded, BW_HEADS + (i + 1)));
            }
			
			loaders.Add(new Texture2DLoader(content, loaded, FINAL_RESULTS_HEADER));
			loaders.Add(new Texture2DLoader(content, loaded, FINAL_RESULTS_ROW));
			
			loaders.Add(new Texture2DLoader(content, loaded, CROWD));
			loaders.Add(new Texture2DLoader(content, loaded, TRACK));
			loaders.Add(new Texture2DLoader(content, loaded, TRACK_END));
			loaders.Add(new Texture2DLoader(content, loaded, JAVELIN_SPOT_SHADOW));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_SPOT_SHADOW));
			
			loaders.Add(new Texture2DLoader(content, loaded, SLOW_MOTION));
			loaders.Add(new Texture2DLoader(content, loaded, THROW_STRING));
			loaders.Add(new Texture2DLoader(content, loaded, ONE_TAP));
			loaders.Add(new Texture2DLoader(content, loaded, TWO_TAP));
			loaders.Add(new Texture2DLoader(content, loaded, INSTRUCTION1));
			loaders.Add(new Texture2DLoader(content, loaded, INSTRUCTION2));

			loaders.Add(new Texture2DLoader(content, loaded, RELOADING));
			
			loaders.Add(new Texture2DLoader(content, loaded, RESUME));
			loaders.Add(new Texture2DLoader(content, loaded, QUIT));
			
			loaders.Add(new Texture2DLoader(content, loaded, TRIAL));
			
			loaders.Add(new Texture2DLoader(content, loaded, SCOREBOARD));
			
			loaders.Add(new Texture2DLoader(content, loaded, GRASS_FADE));
			
			loaders.Add(new Texture2DLoader(content, loaded, MENU_BG_DOWN));
			
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_ABDOMEN));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_CHEST));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_CHEST_OUTFIT));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_LEFT_1));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_LEFT_1_OUTFIT));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_LEFT_2));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_RIGHT_1));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_RIGHT_1_OUTFIT));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_FOOT_RIGHT_2));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_GROIN));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_LEFT_1));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_LEFT_2));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_LEFT_3));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_RIGHT_1));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_RIGHT_2));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_HAND_RIGHT_3));
			loaders.Add(new Texture2DLoader(content, loaded, THROWER_SHOE));
			
			loaders.Add(new Texture2DLoader(content, loaded, LINE_50));
			loaders.Add(new Texture2DLoader(content, loaded, LINE_60));
			loaders.Add(new Texture2DLoader(content, loaded, LINE_70));
			loaders.Add(new Texture2DLoader(content, loaded, LINE_80));
			loaders.Add(new Texture2DLoader(content, loaded, LINE_90));
			loaders.Add(new Texture2DLoader(content, loaded, LINE_100));
			
			loaders.Add(new Texture2DLoader(content, loaded, JAVELIN));
			loaders.Add(new Texture2DLoader(content, loaded, BW_JAVELIN));
			loaders.Add(new Texture2DLoader(content, loaded, SHADOW_LEFT));
			loaders.Add(new Texture2DLoader(content, loaded, SHADOW_RIGHT));
			
			loaders.Add(new Texture2DLoader(content, loaded, MOSCOW));
			loaders.Add(new Texture2DLoader(content, loaded, NEWYORK));
			loaders.Add(new Texture2DLoader(content, loaded, LONDON));
			loaders.Add(new Texture2DLoader(content, loaded, PARIS));
			loaders.Add(new Texture2DLoader(content, loaded, TOKYO));
			loaders.Add(new Texture2DLoader(content, loaded, ROME));

			// Queues "button_shadow_1" to "button_shadow_8"; Setup reads them back in this order
			// into buttonShadows.
			for (var i = 0; i < 8; i++)
			{
				loaders.Add(new Texture2DLoader(content, loaded, BUTTON_SHADOW_ + (i+1)));	
			}
			
			// The last loader queued, matching its place as the last lookup in Setup.
			loaders.Add(new Texture2DLoader(content, loaded, GET_FULL_VERSION));  

		}
		
		/// <summary>
		/// Draws a nine-slice button whose corner and edge size is 14 px. The four corners are
		/// drawn unscaled at the box corners. The four edge strips are stretched to fill the gaps,
		/// and the centre is the pixel texture tinted with color. For x = 10, y = 20, width = 200
		/// and height = 60, the top strip covers x 24 to 196 (172 wide) and the side strips are 32
		/// tall. The centre is then 172 by 32 at (24, 34). Width and height below 28 give negative
		/// sizes for the stretched parts. Positions given as floats are truncated to int wherever a
		/// Rectangle is built.
		/// </summary>
		public void DrawButton(ElviviaSpriteBatch batch, float x, float y, int width, int height, Color color)
		{
			batch.Draw(buttonShadows[0], new Vector2(x, y), Color.White);
			batch.Draw(buttonShadows[1], new Rectangle((int)x + 14, (int)y, width - 28, 14), Color.White);
			batch.Draw(buttonShadows[2], new Vector2(x + width - 14, y), Color.White);
			
			batch.Draw(buttonShadows[3], new Rectangle((int)x, (int)y + 14, 14, height - 28), Color.White);
			batch.Draw(buttonShadows[4], new Rectangle((int)x + width - 14, (int)y + 14, 14, height - 28), Color.White);
			
			batch.Draw(buttonShadows[5], new Vector2(x, y + height - 14), Color.White);
			batch.Draw(buttonShadows[6], new Rectangle((int)x + 14, (int)y + height - 14, width - 28, 14), Color.White);
			batch.Draw(buttonShadows[7], new Vector2(x + width - 14, y + height - 14), Color.White);
			
			batch.Draw(pixel, new Rectangle((int)x + 14, (int)y + 14, width - 28, height - 28), color);
		}
		
		
		/// <summary>
		/// Draws the sky background for a given city code. The sky texture is stretched over the
		/// whole screen. The clouds are drawn at twice their size times GFX_WIDTH / 480, at half
		/// alpha from Color.White * 0.5f; a 256 px wide cloud texture on a 480 screen covers 512
		/// px. City codes 1 to 6 pick a skyline. Any other value leaves skyline null, so only the
		/// sky and clouds are drawn. modx shifts the skyline left, scaled by GFX_MUL, and mody
		/// shifts the skyline and the filled band below it down.
		/// </summary>
		public void DrawSky(ElviviaSpriteBatch spriteBatch, GraphicsDevice device, int city, int modx, int mody)
		{
			spriteBatch.Draw(sky, new Rectangle(0, 0, GFX_WIDTH, GFX_HEIGHT), Color.White);
			
			spriteBatch.Draw(clouds, new Rectangle(0, 0, (int)(clouds.Width * 2 * GFX_WIDTH/480f), (int)(clouds.Height * 2 * GFX_WIDTH/480f)), Color.White * 0.5f);
			
			Texture2D skyline = null;
			switch (city)
			{
				case 1: skyline = moscow; break;
				case 2: skyline = newyork; break;
				case 3: skyline = london; break;
				case 4: skyline = paris; break;
				case 5: skyline = tokyo; break;
				case 6: skyline = rome; break;
			}
			
			if (skyline != null)
			{
				// Fits a 512 px wide skyline to the screen width. The drawn scale is wscale * 2,
				// and height is 256 * wscale, so 2 * height is the drawn height of a 256 px tall
				// source. At GFX_WIDTH 480, wscale is 0.9375, height is 240, and the skyline top
				// is at 800 - 480 - 200 + mody = 120 + mody.
				float wscale = GFX_WIDTH/512f;
				float height =  256 * wscale;
				
				// align to bottom
				spriteBatch.Draw(skyline, new Vector2(0 - modx * GFX_MUL, GFX_HEIGHT - height * 2 - 200 + mody), null, new Color(80, 119, 190), 0f, new Vector2(0f, 0f),  wscale * 2, SpriteEffects.None, 0); 
				
				// add also bottom
				spriteBatch.Draw(pixel, new Rectangle(0, GFX_HEIGHT - 200 + mody, GFX_WIDTH, 200 - mody), new Color(80, 119, 190));
			}
		}
		
		/// <summary>
		/// Maps a team to its small flag texture. Any TEAM value without a case, including any
		/// value not listed, returns null, so callers must handle a null texture. teamSmallCccp2 is
		/// loaded but never returned from here.
		/// </summary>
		public Texture2D GetSmallFlag(TEAM team)
		{
			switch (team)
			{
				case TEAM.CCCP: return teamSmallCccp;
				case TEAM.DDR: return teamSmallDdr;
				case TEAM.UK: return teamSmallUk;
				case TEAM.USA: return teamSmallUsa;
				case TEAM.ESP: return teamSmallEsp;
				case TEAM.FIN: return teamSmallFin;
				case TEAM.FRA: return teamSmallFra;
				case TEAM.FRG: return teamSmallFrg;
				case TEAM.ITA: return teamSmallIta;
				case TEAM.SWE: return teamSmallSwe;
				case TEAM.NOR: return teamSmallNor;
				case TEAM.DK: return teamSmallDk;
				case TEAM.AUS: return teamSmallAus;
				case TEAM.AUT: return teamSmallAut;
				case TEAM.BEL: return teamSmallBel;
				case TEAM.CAN: return teamSmallCan;
				case TEAM.CZE: return teamSmallCze;
				case TEAM.NED: return teamSmallNed;
				case TEAM.POL: return teamSmallPol;
				case TEAM.SUI: return teamSmallSui;
			
			}
			
			return null;
		}
		
		/// <summary>
		/// Shortens text to fit maxWidth in the given font, adding "..." when it has to cut. Text
		/// that already fits is returned unchanged. Otherwise one trailing character is removed at
		/// a time until the shortened text plus "..." fits. For example, if "Alexander" is too wide
		/// but "Alexa..." fits, the loop stops at "Alexa". maxWidth must be at least the width of
		/// "..." alone. If it is smaller, the text shrinks to empty and the next Substring(0, -1)
		/// throws ArgumentOutOfRangeException. The string is measured again on every pass, so long
		/// text that is far too wide costs many measurements.
		/// </summary>
		public string TrimString(string text, SpriteFont font, float maxWidth)
		{
			if (font.MeasureString(text).X <= maxWidth) return text;
			
			var result = text;
			while (font.MeasureString(result + "...").X > maxWidth)
			{
				result = result.Substring(0, result.Length - 1);
			}
			
			return result + "...";
		}

        /// <summary>
        /// Creates the shared instance on the first call, which also runs the constructor's loads.
        /// Later calls ignore the argument and return the same instance.
        /// </summary>
        public static SpriteManager GetInstance(ContentManager content)
		{
			if (spriteManager == null)
			{
				spriteManager = new SpriteManager(content);
			}
			
			return spriteManager;
		}

        /// <summary>
        /// Returns the shared instance without creating it; before the first GetInstance(content)
        /// call this is null.
        /// </summary>
        public static SpriteManager GetInstance()
        {
            return spriteManager;
        }
		
		
		/// <summary>
		/// Word-wraps str into lines no wider than maxWidth. The text is split on single spaces,
		/// and each word is appended with a trailing space while the line stays within the width. A
		/// word that would overflow starts a new line. A single word wider than maxWidth is never
		/// broken and sits alone on its line. If the first word already overflows, the list begins
		/// with an empty line. The measured candidate is the line plus " " plus the word, and the
		/// line already ends in a space, so it is measured with one more space than is stored.
		/// Consecutive spaces in str produce empty words.
		/// </summary>
		public List<string> SplitString(SpriteFont font, string str, int maxWidth)
		{
			List<string> result = new List<string>();
			result.Add("");
			
			var words = str.Split(' ');
			
			foreach (var word in words)
			{
				if (font.MeasureString(result[result.Count - 1] + " " + word).X > maxWidth)
				{
					result.Add(word + " ");
				}
				else result[result.Count - 1] += word + " ";
			}
			
			return result;
		}
		
		/// <summary>
		/// Loads a texture right away through the shared content manager. The constructor uses it
		/// for the assets needed before the queued loaders run.
		/// </summary>
		public Texture2D Load(string name)
		{
			return content.Load<Texture2D>(name);
		}
		
		/// <summary>
		/// Draws the layered menu background, scaled to the screen height against an 800 px design;
		/// GFX_HEIGHT 800 gives scale 1. The layers are the cccp image at 100 px left of the
		/// centred column, the usa image 1 px right of the column's left edge, then the thunder
		/// image at the column edge. Later draws cover earlier ones. When title is true, the title
		/// is centred in the 480 px column at y 100. The title is drawn unscaled, unlike the
		/// background layers.
		/// </summary>
		public void DrawMenuBg(ElviviaSpriteBatch spriteBatch, bool title)
		{
			float scale = GFX_HEIGHT/800f;
			
			spriteBatch.Draw(menuBgCccp, new Vector2(GetLeftOffset() - 100, 0), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
			
			spriteBatch.Draw(menuBgUsa, new Vector2(GetLeftOffset() - 100 + 101, 0), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
			
			spriteBatch.Draw(menuBgThunder, new Vector2(GetLeftOffset(), 0), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
			
			if (title)
			{
				spriteBatch.Draw(menuTitle, new Vector2(GetLeftOffset() + 480/2 - GetSize(menuTitle).X/2, 100), Color.White);
			}
		}
		
		/// <summary>
		/// Draws ground shadows under the thrower and, when the javelin is separate from the
		/// thrower, under the javelin. World positions become screen positions as width / 2 plus
		/// (world minus camera centre) times zoom, with screen Y measured from 400. For example, at
		/// width 480 and zoom 1 with a tail at X 300 and javelinCenter.X 250, the left edge falls
		/// at 240 + 50 = 290. Both shadows are drawn black with alpha 51 of 255, about 20 percent.
		/// This reads the thrower, javelin and track from DataManager, so it must run after those
		/// exist.
		/// </summary>
		public void DrawShadows(ElviviaSpriteBatch spriteBatch, float zoom, Vector2 throwerCenter, Vector2 javelinCenter)
		{
			int width = SpriteManager.GFX_WIDTH;
			
			DataManager dataManager = DataManager.GetInstance();
			
			float shoeLeftX = dataManager.thrower.shoeLeft.GetTransformedOffset().X;
			float shoeRightX = dataManager.thrower.shoeRight.GetTransformedOffset().X;
			float handLeftX = dataManager.thrower.handLeft1.GetTransformedOffset().X;
			float handRightX = dataManager.thrower.handRight1.GetTransformedOffset().X;
			
			// The thrower shadow starts 60 world units left of the leftmost of both shoes and the
			// first hand bones.
			float throwerLeftX = width/2 + (Math.Min(Math.Min(Math.Min(shoeLeftX, shoeRightX), handLeftX), handRightX) - 60 - throwerCenter.X) * zoom;
			
			// The thrower shadow ends 100 units right of the rightmost of the same four points, so
			// it is wider than the body.
			float throwerRightX = width/2 + (Math.Max(Math.Max(Math.Max(shoeLeftX, shoeRightX), handLeftX), handRightX) + 100 - throwerCenter.X) * zoom;
			
			// Shadow height follows the first track part's Y plus 100, not the thrower's body, so
			// the shadow stays on the ground while the thrower moves.
			float throwerY = 400 + (dataManager.track.allParts[0].GetTransformedOffset().Y + 100 - throwerCenter.Y) * zoom;
			
			// thrower shadow
			spriteBatch.Draw(throwerSpotShadow, new Rectangle((int)throwerLeftX, (int)throwerY, (int)(throwerRightX - throwerLeftX), 30), new Color(0, 0, 0, 51));
			
			// While the thrower still holds the javelin, only the thrower shadow is drawn.
			if (!dataManager.thrower.IsJavelinHidden())
			{
				var javelinTailX = dataManager.thrower.javelinTail.GetTransformedOffset().X;
				var javelinTipX = dataManager.thrower.javelinTip.GetTransformedOffset().X;
			}
			else
			{
				// Here the javelin's own tail and ground-contact points give the shadow's
				// horizontal span.
				var javelinTailX = dataManager.javelin.javelinTail.GetTransformedOffset().X;
				var javelinTipX = dataManager.javelin.javelinGround.GetTransformedOffset().X;
			
				// javelin shadow in javelin coordinates - using landing point for X and throwEndPos for Y
				float javelinShadowY = 400 + (dataManager.javelin.throwEndPos.Y - throwerCenter.Y) * zoom;
				
				// from tail or the point we want to draw the shadow
				float javelinShadowLeftX = width/2 + (javelinTailX - javelinCenter.X) * zoom;
				
				// this is calculated because tip is not on the same point it lands at all
				// imagine longjump shadow from tail to the point it's taken
				float javelinShadowRightX = width/2 + (javelinTipX - javelinCenter.X +  5) * zoom;
				// Draws a 5 px high strip lifted 2 px so it sits roughly centred on
				// javelinShadowY. A right point left of the left point gives a negative width.
				spriteBatch.Draw(javelinSpotShadow, new Rectangle((int)javelinShadowLeftX, (int)javelinShadowY - 2, (int)(javelinShadowRightX - javelinShadowLeftX), 5), new Color(0, 0, 0, 51));
			}
		}
	}
}
