using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.player;

namespace IxdaRo.sprites.items
{
    /// <summary>
    /// The item that a monster tagged by the script's pickup/gpickup leaves where it dies: flags is
    /// the item, owner the co-op partner's item or -1 (Character.Reward.Pickup). It drops to the floor
    /// and waits; a player who walks into it gets it through the HUD's pickup screen.
    /// </summary>
    public class Pickup : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.flags = flags;
            p.owner = owner;
            p.frame = 1f;
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Only Y is ever moved. Any X in traj is kept but never applied, so the item falls
            // straight down.
            p.traj.Y += FMan.frameTime * 1600f;
            Vector2 loc = p.loc;
            p.loc.Y += p.traj.Y * FMan.frameTime;
            // A floor hit undoes the step and stops the fall, so the item rests on top of the
            // floor.
            if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.loc = loc;
                p.traj.Y = 0f;
            }

            for (int i = 0; i < 2; i++)
            {
                if (!Game1.character[i].exists)
                    continue;

                Vector2 toChar = Game1.character[i].charUpdate.loc - p.loc;
                // Uses the same pickup box as Gold: 30 to either side, from 100 above the
                // character's loc to 10 below.
                if (toChar.X < 30f && toChar.X > -30f && toChar.Y < 100f && toChar.Y > -10f)
                {
                    // An owner of -1 means there is no partner item, so the one-argument DoPickups
                    // is called.
                    if (p.owner > -1)
                        Game1.hud.DoPickups(p.flags, p.owner);
                    else
                        Game1.hud.DoPickups(p.flags);
                    p.frame = -1f;
                    // Returns at once, so a second player cannot take the same item in the same
                    // update.
                    return;
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Drawn from the items texture, not spritesTex, at a quarter of cannedDepth.
            sprite.Draw(Game1.itemsTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                Game1.invCatalog.GetInvitemRect((InvCatalog.InvItemName)p.flags),
                new Color(1f, 1f, 1f, 1f),
                0f,
                new Vector2(128, 256),
                ScrollManager.cannedDepth[0] * 0.25f,
                SpriteEffects.None,
                1f);
        }
    }
}
