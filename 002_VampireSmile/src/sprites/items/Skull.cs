/*
 * Defines a homing pickup that steers toward its owner character and heals it on contact. Update
 * turns the heading at a fixed rate toward a point 50 above the owner and moves at speed 200 along
 * that heading. Once frame drops below 4.5, touching the owner adds hp and mp, spawns a burst and
 * sets frame to -1. Draw stretches the pickup in at spawn and fades it out over its last half
 * unit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.menu;

namespace IxdaRo.sprites.items
{
    public class Skull : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = 5f;
            p.owner = owner;
            p.alpha = true;
            // A zero traj has no direction, so X is nudged to 0.1. Only the local copy changes,
            // and it is used for the starting rotation; p.traj stays zero.
            if (traj.X == 0 && traj.Y == 0)
            {
                traj.X = 0.1f;
            }
            // Update adds the same 3.14 offset to the goal angle, so the heading and the goal are
            // compared on the same basis.
            p.rotation = 3.14f + Trig.GetAngle(new Vector2(), traj);
            p.size = size;
            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float pFrame = p.frame;
            int owner = p.owner;
            // A pickup spawned small grows by the frame time until its size reaches 1.
            if (p.size < 1)
            {
                p.size += FMan.frameTime;
            }
            float gRotation = 3.14f + Trig.GetAngle(p.loc, (Game1.character[owner].charUpdate.loc-new Vector2(0,50)));
            while (gRotation > 6.28f)
            {
                gRotation -= 6.28f;
            }

            // The heading error is wrapped into [0, 6.28). Above 3.14 the shorter way is to
            // decrease the rotation. Example: rotation 1 and goal 6 give an error of 5, so the
            // rotation falls past 0 and wraps to about 6.28.
            float rRotation = gRotation - p.rotation;
            while (rRotation > 6.28f)
            {
                rRotation -= 6.28f;
            }
            while (rRotation < 0)
            {
                rRotation += 6.28f;
            }
            if (rRotation > 3.14f)
            {
                p.rotation -= FMan.frameTime * 4;
            }
            else
            {
                p.rotation += FMan.frameTime * 4;
            }
            while (p.rotation > 6.28f)
            {
                p.rotation -= 6.28f;
            }
            while (p.rotation < 0)
            {
                p.rotation += 6.28f;
            }
            // The speed is always 200; only the direction follows the turning heading.
            p.traj = new Vector2((float)Math.Cos(p.rotation), (float)Math.Sin(p.rotation)) * 200f;

            // frame starts at 5, so the pickup cannot be collected during its first 0.5 of frame
            // time. A squared distance of 3000 means a radius of about 54.8.
            if (p.frame < 4.5f)
            {
                if ((p.loc - (Game1.character[owner].charUpdate.loc+new Vector2(0, -50))).LengthSquared() < 3000)
                {
                    p.frame = -1;
                    // Example: hp 98 with mhp 100 becomes 103 and is capped to 100. mp only goes
                    // up by 1 while it is below mmp.
                    Game1.character[owner].charUpdate.hp += 5;
                    if (Game1.character[owner].charUpdate.hp > Game1.character[owner].charUpdate.mhp)
                    {
                        Game1.character[owner].charUpdate.hp = Game1.character[owner].charUpdate.mhp;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        spriteMan.AddSprite(76, p.loc, Rand.GetRandomVec2(-80, 80, -80, 80), 1.6f*p.size, 0, 0);
                    } 
                    if (Game1.character[owner].charUpdate.mp < Game1.character[owner].charUpdate.mmp)
                    {
                        Game1.character[owner].charUpdate.mp += 1;
                    }
                }
            }
            base.Update(p, spriteMan);
            // A refract sprite is spawned each time frame crosses a 1/60 step, and only once size
            // is above 0.1.
            if ((int)(pFrame * 60) != (int)(p.frame * 60) && (p.size > 0.1f))
            {
                spriteMan.AddRefractSprite(69, p.loc + Rand.GetRandomVec2(-40, 40, -40, 40) * p.size, Rand.GetRandomVec2(-2, 2, -10, -2),
                    Rand.GetRandomFloat(0.4f, 1) * p.size, 0, 0);
            }
        }
        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // drawFrame rises from 0 to 1 as frame goes from 5 to 4.9, then falls below frame 0.5;
            // at frame 0.25 it is 0.5.
            float drawFrame = 1;
            if (p.frame > 4.9f)
            {
                drawFrame = (5f - p.frame) * 10;
            }
            else if (p.frame < 0.5f)
            {
                drawFrame = p.frame * 2;
            }
            float xsc = 1;
            float ysc = 1;
            // At frame 4.9, ysc is 1 + 0.1*30 = 4 and xsc is 0.5. By 4.8 both are back to 1,
            // giving a tall, thin pop-in.
            if (p.frame > 4.8f)
            {
                ysc += (p.frame - 4.8f) * 30;
                xsc = (5f - p.frame) * 5;
            }
            // A random column is picked at every draw, which makes the pickup flicker between four
            // cells.
            int rInt = Rand.GetRandomInt(0, 4);
            // Two tinted glow layers are drawn at scale 1.2 with half of drawFrame as alpha. The
            // opaque layer below is drawn at 1.5.
            for (int i = 0; i < 2; i++)
            {
                sprite.Draw(Game1.spritesTex,
                    global::director.ScrollManager.GetScreenLoc(p.loc, 1f),
                    new Rectangle(896 + rInt * 32, 832 + i * 32, 32, 32),
                    i == 0 ? new Color(1, 0.5f, 0.2f, drawFrame * 0.5f) : new Color(0.5f, 1, 0.3f, drawFrame * 0.5f),
                    0,
                    new Vector2(16, 16),
                    global::director.ScrollManager.cannedDepth[0] * 1.2f * new Vector2(xsc, ysc) * p.size,
                    SpriteEffects.None,
                    1f);
            }
            sprite.Draw(Game1.spritesTex,
    global::director.ScrollManager.GetScreenLoc(p.loc, 1f),
    new Rectangle(896 + rInt * 32, 864, 32, 32),
    new Color(1.0f, 0.5f, 0.5f, 1),
    0,
    new Vector2(16, 16),
    global::director.ScrollManager.cannedDepth[0] * 1.5f * new Vector2(xsc, ysc) * p.size,
    SpriteEffects.None,
    1f);
        }
    }
}
