/*
 * Defines a gold coin that bounces under gravity, is collected when a character comes near, then
 * floats up and fades. b is the collected marker: 0 while loose, 1 once picked up. frame starts at
 * 15 and counts down as the lifetime, and Draw uses it for fade-in and fade-out. g is a random
 * phase for the glow pulse. owner starts at 1 and becomes -1 on the first bounce.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using IxdaRo.gameRender;
using static IxdaRo.player.InvCatalog;

namespace IxdaRo.sprites.items {
	internal class Gold : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			// Jitters the throw by up to 40 on each axis.
			p.traj = traj + Rand.GetRandomVec2(-40f, 40f, -40f, 40f);
			p.frame = 15f;
			p.flags = Rand.GetRandomInt(0, 4);
			p.size = size;
			p.owner = 1;
			p.b = 0f;
			p.g = Rand.GetRandomFloat(0f, 1f);
			p.alpha = true;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan) {
			p.traj.Y += FMan.frameTime * 1600f;
			p.frame -= FMan.frameTime;
			Vector2 loc = p.loc;
			if (p.b <= 0f) {
				// Until the coin first reaches a free spot, it moves without collision; once free,
				// wallFree turns on bouncing.
				if (!p.wallFree) {
					p.loc += p.traj * FMan.frameTime;
					if (!Game1.gameMap.CurMap().TestCol(p.loc)) {
						p.wallFree = true;
					}
				} else {
					// Axes are resolved separately. A hit on X restores X and reverses it at half
					// speed. A hit on Y restores Y, keeps 20% of the X speed and bounces Y back at
					// 40%. Y moves at twice traj.Y.
					p.loc.X += p.traj.X * FMan.frameTime;
					if (Game1.gameMap.CurMap().TestCol(p.loc)) {
						p.loc.X = loc.X;
						p.traj.X *= -0.5f;
						if (p.owner > 0) {
							p.owner = -1;
						}
						p.rDir = Rand.GetRandomFloat(-10f, 10f);
					}
					p.loc.Y += p.traj.Y * FMan.frameTime * 2f;
					if (Game1.gameMap.CurMap().TestCol(p.loc)) {
						p.loc.Y = loc.Y;
						p.traj.X *= 0.2f;
						p.traj.Y *= -0.4f;
						if (p.owner > 0) {
							p.owner = -1;
						}
						p.rDir = Rand.GetRandomFloat(-10f, 10f);
					}
				}
				// Pickup is blocked for the first 0.2 of lifetime (frame 15 down to 14.8).
				if (!(p.frame < 14.8f)) {
					return;
				}
				for (int i = 0; i < 2; i++) {
					if (!Game1.character[i].exists) {
						continue;
					}
					Vector2 toChar = Game1.character[i].charUpdate.loc - p.loc;
					// A character collects the coin when its loc is less than 30 away in X and
					// between 10 above and 100 below the coin in Y, where Y grows downward like
					// gravity.
					if (!(toChar.X < 30f) || !(toChar.X > -30f) || !(toChar.Y < 100f) || !(toChar.Y > -10f)) {
						continue;
					}
					p.b = 1f;
					p.frame = 0.5f;
					Sound.PlaySnd(Sound.Category.FX, "pickup");
					spriteMan.AddRefractSprite(74, p.loc, new Vector2(0f, -800f), p.size * Rand.GetRandomFloat(1f, 2f), 0, 0);
					// The value is size, times 1.1 with the money bead, then doubled; size 1 with
					// the bead gives 2.2 gold.
					float amount = p.size;
					if (Game1.beadMgr.beads[i].HasBead(InvItemName.MoneyBead)) {
						amount *= 1.1f;
					}
					amount *= 2f;
					Game1.gamePlayerMgr.gamePlayer[i].gold += amount;
				}
			} else {
				// The collected coin rises at 500. frame is also reduced at the top of Update, so
				// here it falls twice as fast, and the 0.5 set at pickup runs out after about 0.25
				// of frame time.
				p.traj.X = 0f;
				p.traj.Y = -500f;
				p.loc += p.traj * FMan.frameTime;
				p.frame -= FMan.frameTime;
			}
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex) {
			float alpha = 1f;
			// Fades in over the first 0.1 (frame 14.95 gives alpha 0.5) and fades out below 0.5 as
			// frame×2.
			if (p.frame > 14.9f) {
				alpha = (15f - p.frame) * 10f;
			}
			if (p.frame < 0.5f) {
				alpha = p.frame * 2f;
			}
			if (p.b > 0f) {
				// Once collected, the coin stretches vertically by 1 + 50×(0.5 - frame): 1 at
				// pickup and 26 at frame 0.
				sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(640 + p.flags * 32, 576, 32, 32), new Color(1f, 1f, 1f, alpha), 0f, new Vector2(16f, 16f), global::director.ScrollManager.cannedDepth[0] * p.size * new Vector2(1f, 1f + 50f * (0.5f - p.frame)), SpriteEffects.None, 1f);
			} else {
				sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(640 + p.flags * 32, 576, 32, 32), new Color(1f, 1f, 1f, alpha), p.rotation, new Vector2(16f, 16f), global::director.ScrollManager.cannedDepth[0] * p.size, SpriteEffects.None, 1f);
			}
			// pulse is the fractional part of frame + g. Over 0 to 0.25 it raises glow alpha
			// toward 1.5, over 0.25 to 0.5 it lowers it back to 1, and the other half adds
			// nothing.
			float pulse = p.frame + p.g;
			pulse -= (int)pulse;
			if (pulse < 0.5f) {
				if (pulse > 0.25f) {
					alpha *= 1f + (0.5f - pulse) * 2f;
				} else {
					alpha *= 1f + pulse * 2f;
				}
			}
			float sizeFade = 1f;
			if (p.size < 1f) {
				// Smaller coins get a weaker glow: size 0.5 gives 0.75.
				sizeFade = p.size * 0.50f + 0.50f;
			}
			PostGlowMgr.AddGlow(global::director.ScrollManager.GetScreenLoc(p.loc), 1f, 1f, 0.1f, alpha * Rand.GetRandomFloat(1.7f, 1.8f) * sizeFade, alpha * 0.02f, 0f);
		}
	}
}
