/*
 * Lists the two results a message box button can report: Ok or Cancel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SovietChallengeJavelin1980.Managers;


namespace SovietChallengeJavelin1980.Controls
{
    public enum MessageBoxResult
    {
        Ok,
        Cancel
    }
}
