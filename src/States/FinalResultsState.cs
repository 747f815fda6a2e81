/*
 * Final standings screen. Init fades the applause and stops sounds, then, when music is possible,
 * plays an anthem chosen by the winning athlete's team; InitOnRestore restarts the audience sound
 * first. Draw derives a scale from zero to one from the time since the state started and passes it
 * to DrawScoreboard, which stretches the header and every competitor row horizontally out from the
 * screen centre. A released touch stops the music, advances the newspaper's second headline index
 * and moves on to the newspaper screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SovietChallengeJavelin1980;
using SovietChallengeJavelin1980.Data;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.States {
	public class FinalResultsState : BaseState {
		public FinalResultsState(Game1 game, ContentManager content)
			: base(game, content) {
		}

		public override State GetStateEnum() {
			return State.FINAL_RESULTS_STATE;
		}

		/// <summary>
		/// Used when resuming from saved state: the audience loop is set to its standard volume and
		/// played before the usual Init.
		/// </summary>
		public override void InitOnRestore() {
			SoundManager soundManager = SoundManager.GetInstance();
			if (soundManager.audience != null) {
				soundManager.audience.instance.Volume = SoundManager.AUDIENCE_VOLUME;
			}
			soundManager.Play(soundManager.audience);
			Init();
		}

		public override void Init() {
			base.Init();
			AthleteList competitors = DataManager.GetInstance().athletes;
			// sortedCompetitors[0] is treated as the winner, and the anthem below follows this
			// athlete's team.
			Athlete athlete = competitors.sortedCompetitors[0];
			SoundManager soundManager = SoundManager.GetInstance();
			DataManager data = DataManager.GetInstance();
			TimeManager timeManager = TimeManager.GetInstance();

			data.thrower.Init();

			if (soundManager.applause != null) {
				// Fades the applause from its current volume to zero, starting at the current game
				// time, with a duration argument of 1000.
				soundManager.AddFade(soundManager.applause, soundManager.applause.instance.Volume, 0f, timeManager.GetTime().TotalGameTime, 1000);
			}
			soundManager.StopSounds();
			if (soundManager.IsMusicPossible()) {
                float musicVol = 0.45f;
                // A team without a case starts no anthem, and AUS shares the UK track.
                switch(athlete.team) {
                    case TEAM.CCCP:
                        soundManager.PlayMusic(Resource.Raw.ussr_anthem_fast, musicVol, false);
                        break;
                    case TEAM.DDR:
                        soundManager.PlayMusic(Resource.Raw.ddr_anthem_fast, musicVol, false);
                        break;
                    case TEAM.UK:
                        soundManager.PlayMusic(Resource.Raw.uk_anthem_fast, musicVol, false);
                        break;
                    case TEAM.USA:
                        soundManager.PlayMusic(Resource.Raw.usa_anthem_fast, musicVol, false);
                        break;
                    case TEAM.ESP:
                        soundManager.PlayMusic(Resource.Raw.esp_anthem_fast, musicVol, false);
                        break;
                    case TEAM.FIN:
                        soundManager.PlayMusic(Resource.Raw.fin_anthem_fast, musicVol, false);
                        break;
                    case TEAM.FRA:
                        soundManager.PlayMusic(Resource.Raw.fra_anthem_fast, musicVol, false);
                        break;
                    case TEAM.FRG:
                        soundManager.PlayMusic(Resource.Raw.frg_anthem_fast, musicVol, false);
                        break;
                    case TEAM.ITA:
                        soundManager.PlayMusic(Resource.Raw.italy_anthem, musicVol, false);
                        break;
                    case TEAM.SWE:
                        soundManager.PlayMusic(Resource.Raw.sweden_anthem, musicVol, false);
                        break;
                    case TEAM.NOR:
                        soundManager.PlayMusic(Resource.Raw.norway_anthem, musicVol, false);
                        break;
                    case TEAM.DK:
                        soundManager.PlayMusic(Resource.Raw.denmark_anthem, musicVol, false);
                        break;
                    case TEAM.AUS:
                        soundManager.PlayMusic(Resource.Raw.uk_anthem_fast, musicVol, false);
                        break;
                    case TEAM.AUT:
                        soundManager.PlayMusic(Resource.Raw.aut_anthem, musicVol, false);
                        break;
                    case TEAM.BEL:
                        soundManager.PlayMusic(Resource.Raw.bel_anthem, musicVol, false);
                        break;
                    case TEAM.CAN:
                        soundManager.PlayMusic(Resource.Raw.can_anthem, musicVol, false);
                        break;
                    case TEAM.CZE:
                        soundManager.PlayMusic(Resource.Raw.cze_anthem, musicVol, false);
                        break;
                    case TEAM.NED:
                        soundManager.PlayMusic(Resource.Raw.ned_anthem, musicVol, false);
                        break;
                    case TEAM.POL:
                        soundManager.PlayMusic(Resource.Raw.pol_anthem, musicVol, false);
                        break;
                    case TEAM.SUI:
                        soundManager.PlayMusic(Resource.Raw.sui_anthem, musicVol, false);
                        break;
                }
				
				// Set after PlayMusic, so the anthem plays once at full player volume; musicVol is
				// passed to PlayMusic separately.
				MediaPlayer.IsRepeating = false;
				MediaPlayer.Volume = 1f;
			}
		}

		/// <summary>
		/// Maps an x position to where it sits at the given horizontal scale around the screen
		/// centre: scale 1 returns endPosition, scale 0 returns the centre, and scale 0.5 returns
		/// the point halfway between.
		/// </summary>
		protected float GetScaled(float endPosition, float scale) {
			int gfxWidth = SpriteManager.GFX_WIDTH;
			return (endPosition * scale) + (gfxWidth / 2) * (1f - scale);
		}

		public void DrawScoreboard(ElviviaSpriteBatch spriteBatch, float scale) {
			int gfxWidth = SpriteManager.GFX_WIDTH;
			SpriteManager spriteManager = SpriteManager.GetInstance();
			int leftOffset = spriteManager.GetLeftOffset();
			AthleteList competitors = DataManager.GetInstance().athletes;

			Vector2 layoutOffset = new Vector2((gfxWidth / 2), 0);
			// Centres the title vertically on y 30 using half its measured text height.
			Vector2 strOffset = new Vector2(0, 30 - spriteManager.scoreFontBig.MeasureString("FINAL STANDINGS").Y / 2);

			// An origin at half the texture width keeps the header centred; only the x scale
			// grows, while the height stays at 1.
			spriteBatch.Draw(spriteManager.finalResultsHeader, layoutOffset, null, Color.White, 0f, new Vector2(spriteManager.GetSize(spriteManager.finalResultsHeader).X / 2, 0f), new Vector2(scale, 1f), SpriteEffects.None, 0f);
			spriteBatch.DrawString(spriteManager.scoreFontBig, "FINAL STANDINGS", strOffset + layoutOffset, Color.White, 0f, new Vector2(spriteManager.scoreFontBig.MeasureString("FINAL STANDINGS").X / 2, 0f), new Vector2(scale, 1f), SpriteEffects.None, 0f);

			int idx = 0;
			foreach (Athlete athlete in competitors.sortedCompetitors) {
				Texture2D flag = spriteManager.GetSmallFlag(athlete.Team);
				// Rank comes from list order, so idx 0 gives "1."; results use two decimals, so
				// 85.4 becomes 85.40.
				string pos = (idx + 1).ToString() + ".";
				string result = string.Format("{0:0.00}", athlete.GetBestResult());
				// A negative best result is shown as dashes instead of a number.
				if (athlete.GetBestResult() < 0) {
					result = "---";
				}

				// Rows stack below the header: row idx starts at the header height plus idx row
				// heights.
				Vector2 rowOffset = new Vector2(0, spriteManager.GetSize(spriteManager.finalResultsHeader).Y + spriteManager.GetSize(spriteManager.finalResultsRow).Y * idx);
				// Centres the text vertically within the row, using the height of the athlete's
				// name.
				Vector2 strRowOffset = new Vector2(0, spriteManager.GetSize(spriteManager.finalResultsRow).Y / 2 - spriteManager.scoreFontSmall.MeasureString(athlete.Name).Y / 2);

				// Columns are in unscaled layout units from leftOffset: the rank is right-aligned
				// to end at 75, the name starts at 85, the flag at 327, and the result is
				// right-aligned to end at 475. GetScaled pulls each one toward the centre while
				// the board grows.
				Vector2 posOffset = new Vector2(GetScaled(leftOffset + 80 - 5 - spriteManager.scoreFontSmall.MeasureString(pos).X, scale), 0);
				Vector2 nameOffset = new Vector2(GetScaled(leftOffset + 80 + 5, scale), 0);
				Vector2 flagOffset = new Vector2(GetScaled(leftOffset + 480 - 160 + 7, scale), 5) + rowOffset;
				Vector2 valueOffset = new Vector2(GetScaled(leftOffset + 480 - 5 - spriteManager.scoreFontSmall.MeasureString(result).X, scale), 0);
				spriteBatch.Draw(spriteManager.finalResultsRow, rowOffset + layoutOffset, null, Color.White, 0f, new Vector2(spriteManager.GetSize(spriteManager.finalResultsRow).X / 2, 0f), new Vector2(scale, 1f), SpriteEffects.None, 0f);
				// Human athletes are drawn in solid black and others in half-transparent black.
				Color color = Color.Black * 0.5f;
				if (athlete.type == TYPE.HUMAN) {
					color = Color.Black;
				}
				spriteBatch.DrawString(spriteManager.scoreFontSmall, pos, rowOffset + posOffset + strRowOffset, color, 0f, Vector2.Zero, new Vector2(scale, 1f), SpriteEffects.None, 0f);
				spriteBatch.DrawString(spriteManager.scoreFontSmall, spriteManager.TrimString(athlete.Name, spriteManager.scoreFontSmall, 230), rowOffset + nameOffset + strRowOffset, color, 0f, Vector2.Zero, new Vector2(scale, 1f), SpriteEffects.None, 0f);
				spriteBatch.DrawString(spriteManager.scoreFontSmall, result, rowOffset + valueOffset + strRowOffset, color, 0f, Vector2.Zero, new Vector2(scale, 1f), SpriteEffects.None, 0f);
				spriteBatch.Draw(flag, flagOffset, null, Color.White, 0f, Vector2.Zero, new Vector2(scale * 0.84f, 0.84f), SpriteEffects.None, 0f);

				// From the ninth row onward, the pixel texture is stretched into a strip one unit
				// high along the row's top edge, as long as the scaled row width.
				if (idx > 7) {
					spriteBatch.Draw(spriteManager.pixel, rowOffset + layoutOffset, null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(scale * spriteManager.GetSize(spriteManager.finalResultsRow).X, 1f), SpriteEffects.None, 0f);
				}
				idx++;
			}
		}

		/// <summary>
		/// Returns the newspaper screen on the first released touch, or null when no touch was
		/// released.
		/// </summary>
		public override BaseState Update(GameTime gameTime, TouchCollection touches) {
			StateManager stateManager = StateManager.GetInstance();
			foreach (TouchLocation touch in touches) {
				if (touch.State == TouchLocationState.Released) {
					if (SoundManager.GetInstance().IsMusicPossible()) {
						MediaPlayer.Stop();
					}
					// Advancing this index changes the newspaper's second headline on each visit;
					// NewspaperMenu wraps it back to 0 when it goes out of range.
					DataManager.GetInstance().secondHeadlineIdx++;
					return stateManager.newspaperMenu;
				}
			}
			return null;
		}

		public override void Draw(GameTime gameTime, ElviviaSpriteBatch spriteBatch, TouchCollection touches) {
			base.Draw(gameTime, spriteBatch, touches);
			SpriteManager spriteManager = SpriteManager.GetInstance();
			DataManager data = DataManager.GetInstance();
			TimeManager timeManager = TimeManager.GetInstance();

			// Milliseconds since data.stateStartTime divided by 1000 and capped at 1: 250 ms in
			// gives 0.25, so the board widens over the first second.
			float scale = (float)(timeManager.GetTime().TotalGameTime.TotalMilliseconds - data.stateStartTime.TotalMilliseconds) / 1000;
			if (scale > 1f) {
				scale = 1f;
			}

			spriteManager.DrawSky(spriteBatch, game.GraphicsDevice, 0, 0, 0);
			DrawScoreboard(spriteBatch, scale);
		}
	}
}
