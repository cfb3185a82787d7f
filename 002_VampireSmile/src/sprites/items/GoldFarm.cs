using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.items {
	/// <summary>
	/// The gold of a kill (Character's kill rewards, which "nogold" turns off) and of a solo's score
	/// (Pickups.MakeGoldFarm): throws a coin (Gold, 67) a frame until its size is spent.
	/// </summary>
	internal class GoldFarm : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			p.traj = new Vector2();
			p.owner = owner;
			p.frame = 5f;
			p.size = size;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan) {
			base.Update(p, spriteMan);
			// Throws one size-1 coin upward each update, with random sideways speed.
			spriteMan.AddSprite(67, p.loc, new Vector2(Rand.GetRandomFloat(-200f, 200f), Rand.GetRandomFloat(-600f, -300f)), 1f, 0, p.owner);
			p.size -= 1f;
			// Size is spent 1 per update, so a size of 2.5 gives 3 coins before the farm ends.
			if (p.size <= 0f) {
				p.frame = -1f;
			}
		}
	}
}
