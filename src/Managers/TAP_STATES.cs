/*
 * Defines two tap states; ENABLED comes first, so it is the default.
 */
namespace SovietChallengeJavelin1980.Managers
{
    public enum TAP_STATES { ENABLED, DISABLED };
}
