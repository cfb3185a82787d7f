using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static IxdaRo.player.InvCatalog;

namespace IxdaRo.sprites.items {
	// The item a map script's pickup monster leaves where it dies (Character.KillMe: flags is the item,
	// owner the second player's item or -1). It falls to the floor and waits; the first player to touch
	// it gets the pickup screen (HUD.DoPickups). On a net client it only shows: the host's pickup comes
	// through the net.
	internal class PickupItem : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc + new Vector2(0f, -40f);
			p.traj = new Vector2(0f, -300f);
			p.frame = 1f;
			p.flags = flags;
			p.owner = owner;
			p.alpha = true;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan) {
			Vector2 loc = p.loc;
			p.traj.Y += FMan.frameTime * 1600f;
			p.loc.Y += p.traj.Y * FMan.frameTime;
			if (Game1.gameMap.CurMap().TestCol(p.loc)) {
				p.loc.Y = loc.Y;
				p.traj.Y = 0f;
			}
			if (Game1.netSession.IsClient()) {
				return;
			}
			for (int i = 0; i < 2; i++) {
				if (!Game1.character[i].exists) {
					continue;
				}
				Vector2 vector = Game1.character[i].charUpdate.loc - p.loc;
				if (!(vector.X < 30f) || !(vector.X > -30f) || !(vector.Y < 100f) || !(vector.Y > -10f)) {
					continue;
				}
				p.frame = -1f;
				if (p.owner > -1) {
					Game1.hud.DoPickups(p.flags, p.owner);
				} else {
					Game1.hud.DoPickups(p.flags);
				}
				return;
			}
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex) {
			sprite.Draw(Game1.itemsTex, global::director.ScrollManager.GetScreenLoc(p.loc), Game1.invCatalog.GetInvitemRect((InvItemName)p.flags), Color.White, 0f, new Vector2(128f, 128f), global::director.ScrollManager.cannedDepth[0] * 0.25f, SpriteEffects.None, 1f);
		}
	}
}
