using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980.Loaders
{
	/// <summary>
	/// Loads one font and stores it under its asset name.
	/// </summary>
	internal class FontLoader : Loader
	{
		private ContentManager content;
		private Dictionary<String, SpriteFont> loaded;
		private String textureName;

		public FontLoader(ContentManager content, Dictionary<String, SpriteFont> loaded, String textureName)
		{
			this.content = content;
			this.loaded = loaded;
			this.textureName = textureName;
		}

		public override void Load()
		{
			// Dictionary.Add throws if this name is already loaded, so each font must be queued
			// once.
			loaded.Add(textureName, content.Load<SpriteFont>( textureName ) );
		}
	}
}
