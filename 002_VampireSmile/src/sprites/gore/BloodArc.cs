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
			for (int i = 0; i < 2; i++) {
				float frame = part.frame;
				part.frame -= FMan.AdjustedFrame(part.owner);
				if ((int)(frame * 60f) == (int)(part.frame * 60f)) {
					continue;
				}
				for (int j = 0; j < 2; j++) {
					float num = 0.2f - part.frame;
					if (part.flags == 0) {
						num = 0.2f - num;
					}
					num = num * 5f * 3.14f;
					num += ((part.flags == 1) ? 1.57f : (-1.57f));
					num += Rand.GetRandomFloat(-0.05f, 0.05f);
					Vector2 vector = new Vector2((float)Math.Cos(num) * 64f * part.traj.X, (float)Math.Sin(num) * 64f * part.traj.Y);
					float angle = Trig.GetAngle(default(Vector2), vector);
					float num2 = (float)Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
					angle += part.rotation;
					vector = new Vector2((float)Math.Cos(angle) * num2, (float)Math.Sin(angle) * num2);
					vector += part.loc;
					float randomFloat = Rand.GetRandomFloat(180f, 220f);
					if (part.flags == 0) {
						randomFloat = 0f - randomFloat;
					}
					if (Rand.CointToss(0.5f)) {
						spriteMan.AddSprite(8, vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					} else {
						spriteMan.AddSprite(9, vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat * 3f, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat * 3f), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					}
					if (frame > 0.1f && part.frame <= 0.1f && j == 0 && Rand.CointToss(0.2f)) {
						spriteMan.AddGib(vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat * 5f, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat * 5f), 0, 0, 0, 0, 0, 1, null, null, 1f, Game1.gameMap.CurMap(), 4, 0, part.owner);
					}
					if (j != 0 || !(part.frame < 0.1f)) {
						continue;
					}
					if (Rand.CointToss(0.5f)) {
						spriteMan.AddSprite(6, vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat), (0.2f - part.frame) * 5f + 0.2f, 0, part.owner);
					} else {
						spriteMan.AddSprite(7, vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat * 2f, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat * 2f), (0.2f - part.frame) * 15f + 0.2f, 1, part.owner);
					}
					spriteMan.AddSprite(7, vector, new Vector2((float)Math.Cos(angle + 1.57) * part.traj.X * randomFloat * 2.5f, (float)Math.Sin(angle + 1.57) * part.traj.Y * randomFloat * 2.5f), (0.2f - part.frame) * 15f + 0.2f, 1, part.owner);
				}
			}
		}
	}
}
