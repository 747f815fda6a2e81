using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980.Controls
{
	/// <summary>
	/// A name button that shows a text cursor after the name while it is being typed.
	/// </summary>
	internal class NameButtonWithCursor : NameButton
	{
		/// <summary>
		/// Set while the keyboard is up for this button.
		/// </summary>
		public bool editorMode;

		public NameButtonWithCursor(GraphicsDevice device, string text, Vector2 size, float textCenter)
			: base(device, text, size, textCenter)
		{
		}

		/// <summary>
		/// The postfix is drawn right of the name without shifting it.
		/// </summary>
		public override string GetPostfix()
		{
			return editorMode ? "_" : "";
		}
	}
}
