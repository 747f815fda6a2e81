using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SovietChallengeJavelin1980.Loaders
{
	/// <summary>
	/// Loads one texture and stores it under its asset name.
	/// </summary>
	internal class Texture2DLoader : Loader
	{
		private ContentManager content;
		private Dictionary<String, Texture2D> loaded;
		private String textureName;

		public Texture2DLoader(ContentManager content, Dictionary<String, Texture2D> loaded, String textureName)
		{
			this.content = content;
			this.loaded = loaded;
			this.textureName = textureName;
		}

		public override void Load()
		{
			// Dictionary.Add throws if this name is already loaded, so each texture must be queued
			// once.
			loaded.Add(textureName, content.Load<Texture2D>( textureName ) );
		}
	}
}
