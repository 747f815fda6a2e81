/*
 * Declares enums for gestures and for the program's menus and states.
 */
namespace SovietChallengeJavelin1980.States
{
    public enum Gesture { None, Hold, Drag, HoldOver };

    public enum State 
    {   CONTINUE_GAME_MENU, FINAL_RESULTS_STATE, NEW_ATHLETE_MENU, NEWSPAPER_MENU,
        PREPARE_STATE, RESULTS_STATE, RUNNING_STATE, START_GAME_MENU, STATISTICS_MENU,
        /// <summary>
        /// NULL is an ordinary member; an unset State defaults to CONTINUE_GAME_MENU.
        /// </summary>
        STEPS_STATE, TITLE_MENU, SPLASH, NULL, CITY_MENU 
    };
}
