/*
 * Defines a slash that travels along its traj and hurts enemies in a box around it; it has no
 * drawing of its own. While frame is above 0.5 (its first half unit, since it starts at 1), each
 * Update moves it through the base. It then drains hp from every character in the box that exists,
 * is on another team, is not ethereal or inactive and has hp of at least 0, plays random sword
 * sounds and spawns trail sprites. After that half unit it stops moving and simply runs out. A
 * Dish owner's slash is wallFree.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.sprites.explosions;
using IxdaRo.audio;
using IxdaRo.sprites.items;
using IxdaRo.sprites.gore;
using IxdaRo.player.inventory;
using IxdaRo.player;

namespace IxdaRo.sprites.magic
{
    public class MagicSlashFarm : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            p.frame = 1;
            if (Game1.character[p.owner].GetMeta().isDish)
            {
                p.wallFree = true;
            }
            else
            {
                p.wallFree = false;
            }

            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            if (p.frame > 0.5f)
            {
                // The old frame is kept so that the 30 and 60 per-unit step crossings below can be
                // detected after base.Update ages the slash.
                float tFrame = p.frame;
                base.Update(p, spriteMan);
                for (int i = 0; i < Game1.character.Length; i++)
                {
                    if (Game1.character[i].exists &&
                       Game1.character[i].team != Game1.character[p.owner].team && !Game1.character[i].charUpdate.ethereal &&
                       Game1.character[i].charUpdate.etherealFrame <= 0 && !Game1.character[i].charUpdate.inactive &&
                       Game1.character[i].charUpdate.hp >= 0)
                    {
                        Vector2 cLoc = Game1.character[i].charUpdate.loc;
                        // The hit box spans 90 on each side horizontally and 200 up and down
                        // around the slash.
                        if (cLoc.X > p.loc.X - 90 && cLoc.X < p.loc.X + 90 &&
                           cLoc.Y < p.loc.Y + 200 && cLoc.Y > p.loc.Y - 200)
                        {
                            // Damage is a rate per unit of frame time: 500, or 10 against a magic
                            // sponge, plus 100 from a SpiderBead. At frameTime 1/60, 500 is about
                            // 8.3 hp per frame, or about 250 over the half unit if the target
                            // stays in the box.
                            float dmg = (Game1.character[i].GetMeta().isMagicSponge ? 10 : 500);
                            // The bead bonus is only looked up for owners 0 and 1.
                            if (p.owner < 2 && Game1.beadMgr.beads[p.owner].HasBead(InvCatalog.InvItemName.SpiderBead))
                            {
                                dmg += 100;
                            }
                            Game1.character[i].charUpdate.hp -= (dmg) * FMan.frameTime;
                        }
                    }
                }
                // On half of the 1/30 step crossings a sound plays: sword1 30 percent of the time,
                // and sword2 and sword3 35 percent each.
                if ((int)(tFrame * 30) != (int)(p.frame * 30))
                {
                    if (Rand.CoinToss(0.5f))
                    {
                        if (Rand.CoinToss(0.3f))
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "sword1");
                        }
                        else if (Rand.CoinToss(0.5f))
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "sword2");
                        }
                        else
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "sword3");
                        }
                    }
                }
                // At every 1/60 step crossing, a type 62 sprite and a type 12 sprite with flags 7
                // are spawned. A type 58 sprite with a random upward drift is added 20 percent of
                // the time.
                if ((int)(tFrame * 60) != (int)(p.frame * 60))
                {
                    spriteMan.AddSprite(62, p.loc, new Vector2(), 0f, 0, p.owner);
                    if (Rand.CoinToss(0.2f))
                    {
                        spriteMan.AddSprite(58, p.loc, Rand.GetRandomVec2(-10, 20, -50, 0),
                                            Rand.GetRandomFloat(1, 2), 0, p.owner);
                    }
                    spriteMan.AddSprite(12, p.loc, p.traj,
                                        0, 7, p.owner);
                }
            }
            else
            {
                // Zeroing traj stops the base from moving the slash while its remaining life runs
                // out.
                p.traj = new Vector2();
                base.Update(p, spriteMan);
            }
        }
        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
        }
    }
}
