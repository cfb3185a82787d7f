/*
 * Draws a fading lightning bolt from p.loc to p.loc + p.traj as a chain of stretched texture
 * segments. The chain bows sideways along a sine curve and jitters randomly. Init stores the
 * bolt's length and a random bow direction. Update only fades the bolt out. Draw rebuilds the
 * jagged path on every frame and makes two passes with different jitter and thickness. It tints
 * the bolt green for isDish owners and red otherwise.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;
using IxdaRo.sprites;
using IxdaRo.gameRender;

namespace IxdaRo.sprites.magic
{
   public class MagicLightning : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.alpha = true;

            p.loc = loc;
            p.traj = traj;
            // The rDir field holds the bolt's length here and is not used as a spin rate.
            p.rDir = Trig.GetDist(new Vector2(0, 0), traj);
            // The life of .5 also serves as alpha, so the bolt starts half transparent and fades
            // out over half a second.
            p.frame = .5f;
            // A random value from -1 to 1 in r and g sets the direction and strength of the
            // sideways bow.
            p.r = Rand.GetRandomFloat(-1, 1);
            p.g = Rand.GetRandomFloat(-1, 1);
            p.owner = owner;
            
            if (Game1.character[p.owner].GetMeta().isDish == true)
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
            // The base Update is not called; the bolt only loses life here.
            p.frame -= FMan.frameTime;

        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 ray = p.loc + p.traj;

            // There is one segment per 30 units of length, so a length of 300 gives 10 segments. A
            // bolt shorter than 30 gives 0 segments, and the inner loop draws nothing.
            int numParts = (int)(p.rDir / 30);

            // The bow grows with the segment count: 10 segments with r = .5 shift up to 400 units
            // in X.
            Vector2 traje = new Vector2(p.r, p.g) * numParts * 80;
            // The first pass jitters up to 30 units and is drawn thin. The second jitters up to
            // 15, is drawn twice as thick and uses a bluer tint.
            for (int i = 0; i < 2; i++)
            {

                Vector2 prev = ScrollManager.GetScreenLoc(p.loc);
                for (int j = 1; j < numParts + 1; j++)
                {
                    Vector2 curLoc = ScrollManager.GetScreenLoc(p.loc + ((ray - p.loc) / numParts * j));
                    // The bow follows sin(j / numParts * 3.14), which is about zero at both ends
                    // and largest at the middle.
                    curLoc += (float)Math.Sin((float)j / numParts * 3.14f) * traje;

                    float depthMod = 30;
                    if (i == 1)
                    {
                        depthMod = 15;
                    }

                    // The final point is not jittered, so the bolt ends at its target.
                    if (j != numParts)
                    {
                        curLoc += Rand.GetRandomVec2(-depthMod, depthMod, -depthMod, depthMod)* ScrollManager.cannedDepth[0];
                    }

                    // Each segment is anchored at its previous point with origin (0, 32). It is
                    // rotated between the two points and stretched in X by distance / 96 to cover
                    // the 96-pixel-wide source. A random one of four source cells is picked on
                    // each draw.
                    sprite.Draw(spritesTex, prev, new Rectangle(Rand.GetRandomInt(0, 4) * 128 + 16 + 512, 960, 96, 64),p.wallFree == true ?   new Color(.2f, 1, (i == 1 ? .8f : .2f), p.frame):   new Color(1,.2f, (i == 1 ? .8f : .2f), p.frame), Trig.GetAngle(curLoc, prev), new Vector2(0, 32), new Vector2(Trig.GetDist(curLoc, prev)/96, ScrollManager.cannedDepth[0] * (i == 0 ? .2f : .4f)), 0, 1);
                    prev = curLoc;


                    // Each segment has a 5% chance per draw to add a post glow tinted to match the
                    // bolt.
                    if (Rand.CoinToss(.05f) == true)
                    {
                        PostGlowMgr.AddGlow(prev, p.wallFree == true ? .1f : 1, p.wallFree == true ? 1 : .1f, .1f, 1, 1, 1);
                    }

                }
            }

        }




    }
}
