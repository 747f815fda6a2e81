/*
 * Loads one SpriteFont through the content manager and stores it in a shared dictionary keyed by
 * the font's asset name.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980.Loaders
{
	internal class FontLoader : Loader
	{
		private ContentManager content;
		private Dictionary<String, SpriteFont> loaded;
		private String fontName;

		public FontLoader(ContentManager content, Dictionary<String, SpriteFont> loaded, String fontName)
		{
			this.content = content;
			this.loaded = loaded;
			this.fontName = fontName;
		}

		public override void Load()
		{
			// Dictionary.Add throws if this name is already present, so each font name can be
			// loaded only once per dictionary.
			loaded.Add(fontName, content.Load<SpriteFont>( fontName ) );
		}
	}
}
