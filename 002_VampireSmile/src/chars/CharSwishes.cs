using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.chars
{
    /// <summary>
    /// Weapon swishes: where a weapon part moves fast, CharRender leaves a copy of it that fades
    /// away, drawn into the refraction target (RefractRender) so that the swing bends the picture behind it.
    /// </summary>
    public static class CharSwishes
    {
        const float MIN_MOVE = 12f;     // screen pixels a weapon part must move in one drawing to swish
        const float FADE = 6f;          // alpha lost each second

        struct Swish
        {
            public Vector2 loc;
            public Rectangle sRect;
            public bool isFace;
            public Vector2 scaling;
            public float rotation;
            public int weapTex;
            public float alpha;
        }

        static Swish[] swish;
        static int next;
        static Dictionary<int, Vector2> lastLoc;

        public static void Init()
        {
            swish = new Swish[256];
            next = 0;
            lastLoc = new Dictionary<int, Vector2>();
        }

        /// <summary>
        /// A weapon part drawn at screen location loc (CharRender, each drawing of a weapon cell).
        /// </summary>
        public static void Add(Vector2 loc, int idx, Rectangle sRect, bool isFace, Vector2 scaling, float rotation, int weapTex)
        {
            int key = weapTex * 256 + idx;
            Vector2 prev;
            bool moved = lastLoc.TryGetValue(key, out prev) && (loc - prev).Length() >= MIN_MOVE;
            lastLoc[key] = loc;
            if (!moved)
            {
                return;
            }

            swish[next].loc = loc;
            swish[next].sRect = sRect;
            swish[next].isFace = isFace;
            swish[next].scaling = scaling;
            swish[next].rotation = rotation;
            swish[next].weapTex = weapTex;
            swish[next].alpha = 1f;
            next = (next + 1) % swish.Length;
        }

        public static void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < swish.Length; i++)
            {
                if (swish[i].alpha > 0f)
                {
                    sprite.Draw(Game1.weaponTex[swish[i].weapTex], swish[i].loc, swish[i].sRect,
                        new Color(1f, 1f, 1f, swish[i].alpha * 0.5f), swish[i].rotation,
                        new Vector2(swish[i].sRect.Width / 2f, swish[i].sRect.Height / 2f), swish[i].scaling,
                        swish[i].isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
                    swish[i].alpha -= FMan.frameTime * FADE;
                }
            }
        }
    }
}
