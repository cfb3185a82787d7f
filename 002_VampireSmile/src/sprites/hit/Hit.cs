/*
 * Defines a hit marker that carries attack data instead of moving: Update does nothing, and GetLoc
 * and GetTraj derive a position and push from the spawn values. The absolute components of traj
 * become scaling, its X sign sets face, and size becomes rotation. flags decides which of these
 * formulas applies.
 */
using System;
using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.hit {
	internal class Hit : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			p.scaling = traj;
			if (p.scaling.X < 0f) {
				p.scaling.X = 0f - p.scaling.X;
			}
			if (p.scaling.Y < 0f) {
				p.scaling.Y = 0f - p.scaling.Y;
			}
			p.flags = flags;
			// face is 1 only for positive traj.X; zero gives 0.
			p.face = ((traj.X > 0f) ? 1 : 0);
			p.owner = owner;
			p.frame = 1f;
			p.hitter = true;
			p.rotation = size;
			// The fallback trajectory points along X: 1 when traj.Y is negative, -1 when it is
			// zero or positive.
			p.traj = new Vector2((traj.Y < 0f) ? 1f : (-1f), 0f);
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan) {
		}

		public override Vector2 GetLoc(Sprite p) {
			switch (p.flags) {
			case 84:
			case 4:
			case 23:
			case 0:
			case 2:
			case 42:
			case 1:
			case 3:
			case 52:
			case 53:
			case 54:
			case 69:
			case 67:
			case 68:
			case 135:
			{
				// Offsets loc by 32 units along rotation, scaled per axis, and face 0 mirrors the
				// offset. Example: rotation 0, scaling (1,1) and face 1 give loc + (32,0).
				if (p.face == 1) {
					return p.loc + new Vector2((float)Math.Cos(p.rotation) * p.scaling.X * 32f, (float)Math.Sin(p.rotation) * p.scaling.Y * 32f);
				}
				return p.loc + new Vector2((float)Math.Cos(p.rotation) * p.scaling.X * -32f, (float)Math.Sin(p.rotation) * p.scaling.Y * -32f);
			}
			default:
				return p.loc;
			}
		}

		public override Vector2 GetTraj(Sprite p) {
			switch (p.flags) {
			case 126:
			case 67:
			case 128:
			case 68:
			case 108:
			case 82:
			case 117:
			case 65:
			case 5:
			case 20:
			case 64:
			case 11:
			case 6:
			case 9:
			case 21:
			case 129:
			case 66:
			case 23:
			{
				if (p.face == 1) {
					return new Vector2((float)Math.Cos(p.rotation) * p.scaling.X * 32f, (float)Math.Sin(p.rotation) * p.scaling.Y * 32f);
				}
				return new Vector2((float)Math.Cos(p.rotation) * p.scaling.X * -32f, (float)Math.Sin(p.rotation) * p.scaling.Y * -32f);
			}
			// Flag 4 ignores scaling and always gives length 32.
			case 4:
				if (p.face == 1) {
					return new Vector2((float)Math.Cos(p.rotation) * 32f, (float)Math.Sin(p.rotation) * 32f);
				}
				return new Vector2((float)Math.Cos(p.rotation) * -32f, (float)Math.Sin(p.rotation) * -32f);
			case 22:
			case 7:
			case 8:
			case 10:
			case 127:
			default:
				break;
			}
			// Every flag not listed above returns the trajectory set in Init.
			return p.traj;
		}
	}
}
