/*
 * Sprays blood along a sweeping arc. This sprite is never drawn itself; while frame counts down
 * from 0.12 it spawns droplet sprites around loc on an ellipse. size is stored as the arc's
 * rotation, traj scales the ellipse's axes and flags chooses the sweep direction.
 */
using System;
using Microsoft.Xna.Framework;
using IxdaRo.audio;

namespace IxdaRo.sprites.gore {
	public class BloodArc : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			p.rotation = size;
			p.flags = flags;
			p.traj = traj;
			p.frame = 0.12f;
			p.thresh = true;
			p.owner = owner;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite part, SpriteManager spriteMan) {
			// Runs two sub-steps per update. Each sub-step subtracts the owner's adjusted frame
			// time and emits only when frame crosses a 1/60 boundary, so spray density follows
			// elapsed time rather than update rate.
			for (int i = 0; i < 2; i++) {
				float frame = part.frame;
				part.frame -= FMan.AdjustedFrame(part.owner);
				if ((int)(frame * 60f) == (int)(part.frame * 60f)) {
					continue;
				}
				for (int j = 0; j < 2; j++) {
					// With flags 1 the sweep runs from 0.08 at spawn to 0.2 at frame 0; flags 0
					// flips it to run from 0.12 down to 0. Example: flags 1 at spawn gives
					// 0.08×5×3.14 ≈ 1.26 plus 1.57 ≈ 2.83 rad, and at frame 0 it gives 3.14 + 1.57
					// ≈ 4.71.
					float sweep = 0.2f - part.frame;
					if (part.flags == 0) {
						sweep = 0.2f - sweep;
					}
					sweep = sweep * 5f * 3.14f;
					sweep += ((part.flags == 1) ? 1.57f : (-1.57f));
					sweep += Rand.GetRandomFloat(-0.05f, 0.05f);
					// Finds a point on an ellipse of radius 64 scaled by traj, then rotates it by
					// part.rotation by converting it to an angle and length and back.
					Vector2 sprayLoc = new Vector2((float)Math.Cos(sweep) * 64f * part.traj.X, (float)Math.Sin(sweep) * 64f * part.traj.Y);
					float angle = Trig.GetAngle(default(Vector2), sprayLoc);
					float len = (float)Math.Sqrt(sprayLoc.X * sprayLoc.X + sprayLoc.Y * sprayLoc.Y);
					angle += part.rotation;
					sprayLoc = new Vector2((float)Math.Cos(angle) * len, (float)Math.Sin(angle) * len);
					sprayLoc += part.loc;
					// flags 0 negates speed, so droplets move the opposite way along the tangent.
					float speed = Rand.GetRandomFloat(180f, 220f);
					if (part.flags == 0) {
						speed = 0f - speed;
					}
					if (Rand.CoinToss(0.5f)) {
						// Velocity runs along the tangent (angle + 1.57). Size grows from
						// (0.2-0.12)×5+0.2 = 0.6 at spawn to 1.2 at frame 0.
						spriteMan.AddSprite(8, sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					} else {
						spriteMan.AddSprite(9, sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed * 3f, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed * 3f), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					}
					// A gib can appear only in the sub-step where frame crosses 0.1, only for the
					// first droplet of the pair, and with a 20% chance.
					if (frame > 0.1f && part.frame <= 0.1f && j == 0 && Rand.CoinToss(0.2f)) {
						spriteMan.AddGib(sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed * 5f, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed * 5f), 0, 0, 0, 0, 0, 1, null, null, 1f, Game1.gameMap.CurMap(), 4, 0, part.owner);
					}
					// Once frame is below 0.1, the first droplet of each pair adds a type 6 or 7
					// sprite and always one more type 7.
					if (j != 0 || !(part.frame < 0.1f)) {
						continue;
					}
					if (Rand.CoinToss(0.5f)) {
						spriteMan.AddSprite(6, sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					} else {
						spriteMan.AddSprite(7, sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed * 2f, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed * 2f), (0.2f - part.frame) * 15f + 0.2f, 1, part.owner);
					}
					spriteMan.AddSprite(7, sprayLoc, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * speed * 2.5f, (float)Math.Sin(angle + 1.57) * part.traj.Y * speed * 2.5f), (0.2f - part.frame) * 15f + 0.2f, 1, part.owner);
				}
			}
		}
	}
}
