/*
 * Sprite behaviour for a healing orb that homes in on its owner's character, leaving a trail. Init
 * gives it a random heading, no speed, and sets wallFree from the owner's meta, which Draw uses to
 * choose green or red. Update turns the heading toward a point 50 units above the owner at a fixed
 * turn rate, moves at 400 along it, and on contact restores health up to the maximum and ends the
 * orb.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.sprites;

namespace IxdaRo.sprites.magic
{
    public class MagicHealth : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.frame = 3;
            p.alpha = true;

            p.traj = new Vector2();

            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.size = size;
            p.owner = owner;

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
            // Drops a trail sprite whenever frame and frame minus frameTime fall in different 1/60
            // steps.
            float oldFrame = p.frame - FMan.frameTime; 
            if ((int)(oldFrame * 60) != (int)(p.frame * 60))
            {
                spriteMan.AddSprite(65, p.loc, Rand.GetRandomVec2(-10, 10, -50, 10), 0.4f, 0, p.owner);
            }

            int character = p.owner;
            // Adds 3.14 to the angle from GetAngle, then wraps the result so it stays at or below
            // 6.28.
            float angle = 3.14f + Trig.GetAngle(p.loc, Game1.character[character].charUpdate.loc + (new Vector2(0, -50)));
            while (angle > 3.14f * 2) angle -= (float)(6.28);
            // Normalises the heading difference to 0..6.28 and turns the shorter way; rotation 1.0
            // and target 0.5 give 5.78, above 3.14, so it turns negative.
            float wantAngle = angle - p.rotation;
            while (wantAngle > 3.14f * 2) wantAngle -= (float)(6.28);
            while (wantAngle < 0) wantAngle += (float)(6.28);

            if (wantAngle > 3.14f)
            {
                // Turns at 4 radians per unit of frameTime, then wraps rotation back into 0..6.28.
                p.rotation -= FMan.frameTime * 4f;
            }
            else
            {
                p.rotation += FMan.frameTime * 4f;
            }

            while (p.rotation > 3.14f * 2) p.rotation -= (float)(6.28);
            while (p.rotation < 0) p.rotation += (float)(6.28);

            p.traj = new Vector2((float)Math.Cos(p.rotation), (float)Math.Sin(p.rotation)) * 400;

            // A squared distance under 3000 (about 55 units) counts as a hit: the orb ends, adds 5
            // hp capped at mhp, and throws three burst sprites.
            if ((p.loc - (Game1.character[character].charUpdate.loc + new Vector2(0, -50))).LengthSquared() < 3000)
            {
                p.frame = -1;
                Game1.character[character].charUpdate.hp += 5;
                if (Game1.character[character].charUpdate.hp > Game1.character[character].charUpdate.mhp)
                {
                    Game1.character[character].charUpdate.hp = Game1.character[character].charUpdate.mhp;
                }

                for (int i = 0; i < 3; i++)
                {
                    spriteMan.AddSprite(65, Game1.character[character].charUpdate.loc + Rand.GetRandomVec2(-50, 50, -100, 0),
                        Rand.GetRandomVec2(-100, 100, -100, -90),
                        Rand.GetRandomFloat(0.4f, 0.5f), 0, p.owner);
                }
            }

            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Spins by frame times 20 and is drawn green for a dish owner and red otherwise.
            Vector2 loc = global::director.ScrollManager.GetScreenLoc(p.loc);

            Color color;
            if (p.wallFree)
            {
                color = new Color(0, 1, 0.2f, 1f);
            }
            else
            {
                color = new Color(1, 0, 0.2f, 1f);
            }

            
            sprite.Draw(spritesTex, loc,
            new Rectangle(512, 64, 128, 128), color,
            p.frame * 20, new Vector2(64, 64), global::director.ScrollManager.cannedDepth[0] * .2f, SpriteEffects.None, 1);
        }
    }
}
