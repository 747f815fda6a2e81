/*
 * Declares the pause states Running, Paused and Continue as an enum.
 */
namespace SovietChallengeJavelin1980.Managers
{
    public enum PauseStates { Running, Paused, Continue }
}
