/*
 * Runs a boss-introduction title card as a timed sequence that also steers the shared
 * ScrollManager camera. Init stores the title and subtitle and starts the frame clock at 0. On a
 * networked host, Init also sends an activate message for the boss; a client starts only when the
 * call comes from the network. Update, called each tick, advances the clock, plays two sounds and
 * raises needsImprint at 0.8, eases the camera toward the enemies, and ends the card at 4.8 by
 * resetting frame to -1.
 */
using System.Text;
using Microsoft.Xna.Framework;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.director;

namespace IxdaRo.director
{
	public class BossToast
	{
		/// <summary>
		/// A negative value means idle: Update returns early and IsActive is false.
		/// </summary>
		public float frame = -1;
		public StringBuilder title;
		public StringBuilder subtitle;
		/// <summary>
		/// Raised once when the clock passes 0.8; nothing in this class lowers it again.
		/// </summary>
		public bool needsImprint = false;

		public BossToast()
		{

		}

		public void Init(string title, string subtitle, int boss)
		{
			Init(title, subtitle, boss, false);
		}

		public void Init(string title, string subtitle, int boss, bool netInduced)
		{
			if (Game1.netSession.IsHost())
			{
				Game1.netSession.netGame.SendActivate(Game1.netSession.session, boss, Game1.character[boss].charMeta);
			}

			// netInduced true lets a client start the card when the call arrived over the network.
			if (Game1.netSession.IsClient() && !netInduced)
			{
				return; //if client, needs net
			}


			this.title = new StringBuilder(title);
			this.subtitle = new StringBuilder(subtitle);

			frame = 0;
		}

		public void Clear()
		{
			frame = -1f;
		}

		public void Update()
		{
			// A NaN zoom is reset to 1 on every call, even while no card is showing, so a bad
			// value from the division below cannot persist.
			if (float.IsNaN(global::director.ScrollManager.zoom))
			{
				global::director.ScrollManager.zoom = 1;
			}

			if (frame < 0)
			{
				return;
			}

			float precFrame = frame;
			frame += FMan.frameTime * 0.7f;
			if (frame >= 4.8f)
			{
				frame = -1;
				return;
			}

			

			// Comparing against the previous frame makes this fire on the single tick that crosses
			// 0.8.
			if (frame >= 0.8f && precFrame < 0.8f)
			{
				needsImprint = true;
				Sound.PlaySnd(Sound.Category.FX, "jail");
				Sound.PlaySnd(Sound.Category.FX, "bass");
			}

			// Easing fraction that ramps from 0 to 1 over the first 0.8. For example, at frame 0.4
			// it is 0.5, so the camera moves half the remaining distance that tick.
			float targFrac = 0;
			if (frame < 0.8f)
			{
				targFrac = frame / 0.8f;
			}
			else
			{
				targFrac = 1;
			}

			Vector2 topLeft = new Vector2();
			Vector2 lowerRight = new Vector2();

			// Each existing BadGuys character overwrites the box, so the last one in the array
			// decides the framing; with none, both corners stay at the origin.
			for (int a = 0; a < Game1.character.Length; a++)
			{
				Character enemy = Game1.character[a];
				if (enemy.exists && enemy.team == Character.Team.BadGuys)
				{
					topLeft = enemy.charUpdate.loc + new Vector2(-50, -120);
					lowerRight = enemy.charUpdate.loc + new Vector2(50, 20);

					if (enemy.GetMeta().introyadd > 0)
					{
						topLeft.Y += enemy.GetMeta().introyadd;
						lowerRight.Y += enemy.GetMeta().introyadd;
					}

					// For giants, the box is widened to cover every hit rectangle of nonzero
					// width, keeping 40 units of headroom above the topmost one.
					if (enemy.GetMeta().isGiant)
					{
						for (int p = 0; p < enemy.charRect.hitRect.Length; p++)
						{
							Rectangle r = enemy.charRect.hitRect[p];
							if (r.Width > 0)
							{
								if (r.X < (int)topLeft.X)
								{
									topLeft.X = r.X;
								}

								if (r.Y < (int)topLeft.Y - 40)
								{
									topLeft.Y = r.Y - 40;
								}

								if (r.Right > (int)lowerRight.X)
								{
									lowerRight.X = r.Right;
								}

								if (r.Bottom > (int)lowerRight.Y)
								{
									lowerRight.Y = r.Bottom;
								}
							}
						}
					}

					// For dragons, a fixed 1000-wide box replaces whatever was computed above.
					if (enemy.GetMeta().isDragon)
					{
						topLeft = enemy.charUpdate.loc + new Vector2(-500, -500);
						lowerRight = enemy.charUpdate.loc + new Vector2(500, 100);
					}

				}
			}

			Vector2 targPos = (topLeft + lowerRight) / 2;

			// The zoom comes from the box height. A plain enemy's box is 140 tall, so with a
			// screen height of 1080 this gives 7.71, then -5 + 7.71 × 0.2 ≈ -3.46.
			float targZoom = global::director.ScrollManager.screenSize.Y / (lowerRight.Y - topLeft.Y);
			targZoom = -5 + targZoom * 0.2f;

			targPos.X += 100 / targZoom;

			global::director.ScrollManager.scroll += (targPos - global::director.ScrollManager.scroll) * targFrac;
			global::director.ScrollManager.zoom += (targZoom - global::director.ScrollManager.zoom) * targFrac;
		}

		internal bool IsActive()
		{
			// True from the sound cue until Update resets frame after 4.8.
			if (frame >= 0.8f && frame < 4.9f)
			{
				return true;
			}
			return false;
		}
	}
}
