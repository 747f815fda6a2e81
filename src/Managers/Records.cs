/*
 * Lists kinds of record, with NONE as the default value zero.
 */
namespace SovietChallengeJavelin1980.Managers
{
    public enum Records { NONE, WORLD_RECORD, PERSONAL_BEST, SEASONS_BEST, STADIUM_RECORD };
}
