/*
 * Keeps check buttons in a list of controls and offers two queries over it: DrawHighlight draws
 * the highlight of every selected button with a zero offset, and GetSelected returns the first
 * selected one, or null when none is selected. Each element is cast to CheckButton, so a group
 * holding any other control throws in both methods.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using SovietChallengeJavelin1980.Managers;
using Microsoft.Xna.Framework.Audio;
using SovietChallengeJavelin1980.Controls;


namespace SovietChallengeJavelin1980.Data
{
    class CheckButtonGroup : List<Control>
    {
        public virtual void DrawHighlight(ElviviaSpriteBatch spriteBatch)
        {
            for (int i = 0; i < Count; i++)
            {
                var cb = (CheckButton)this[i];
                if (cb.selected)
                    cb.DrawHighlight(spriteBatch, Vector2.Zero);
            }
        }

        public virtual CheckButton GetSelected()
        {
            foreach (var cb in this)
            {
                var checkButton = (CheckButton)cb;
                if (checkButton.selected)
                    return checkButton;
            }
            return null;
        }
        
    }
}
