/*
 * A loading-screen state that collects asset loaders from SpriteManager and runs one per Draw
 * call, spreading loading over frames so the progress bar redraws between loads. The constructor
 * records the starting count in total and starts title music. Each Draw runs and removes the first
 * loader, calls Setup once the list empties, then draws the background and, while loaders remain,
 * the bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SovietChallengeJavelin1980.Loaders;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace SovietChallengeJavelin1980.States
{
	public class Splash : BaseState
	{
		List<Loader> loaders = new List<Loader>();
		int total;

		public bool IsLoading()
		{
			return loaders.Count > 0;
		}

		public Splash(Game1 game, ContentManager content)
			: base(game, content)
		{
			SpriteManager sprites = SpriteManager.GetInstance();
			sprites.AddLoaders(loaders);
			// If no loaders are added, total stays zero, but the percentage division is skipped
			// because the list is empty.
			total = loaders.Count;

			SoundManager soundManager = SoundManager.GetInstance();
			soundManager.PlayTitleMusic(SoundManager.MENU_MUSIC_VOLUME);
		}

		public override State GetStateEnum()
		{
			return State.SPLASH;
		}

		public override void InitOnRestore()
		{

		}

		protected bool jaildoorPlayed = false;
		public void DisplayLoaderStatus(ElviviaSpriteBatch spriteBatch)
		{
			SpriteManager sprites = SpriteManager.GetInstance();

			sprites.DrawMenuBg(spriteBatch, true);

			if (loaders.Count > 0)
			{
				// Integer division rounds down; with total 20 and 5 left this gives 75.
				int percentComplete = (100 * (total - loaders.Count)) / total;

				spriteBatch.Draw(sprites.pixel, new Rectangle(sprites.GetLeftOffset() + 6, 400, 480-12, 160), Color.Black);
				spriteBatch.Draw(sprites.pixel, new Rectangle(sprites.GetLeftOffset() + 7, 401, (int)((480-14) * percentComplete / 100.0f), 158), Color.CornflowerBlue);
				string progressString = "LOADING " + percentComplete + "%";
				Vector2 size = sprites.scoreFontBig.MeasureString(progressString);
                spriteBatch.DrawString(sprites.scoreFontBig, progressString, new Vector2(sprites.GetLeftOffset() + 240 - size.X / 2.0f, 480 - size.Y / 2.0f), Color.White);
			}
		}

		public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches)
		{
			SpriteManager sprites = SpriteManager.GetInstance();

			if (loaders.Count > 0)
			{
				loaders[0].Load();
				loaders.RemoveAt(0);

				// Setup runs exactly once, in the frame that finishes the last loader.
				if (loaders.Count == 0)
				{
					sprites.Setup();
				}
			}

			DisplayLoaderStatus(spriteBatch);
		}

	}
}
