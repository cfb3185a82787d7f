/*
 * Holds the one shared SpriteBatch and opens it in one of four blend modes (straight alpha,
 * additive, opaque, subtractive), each optionally with an effect. Init must run before any Begin,
 * because it creates both the batch and the subtractive state. Every Begin must be closed by End
 * before the batch can begin again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo
{
    public class SpriteTools
    {
        // the one SpriteBatch every draw call goes through
        public static SpriteBatch sprite;

        // dest - src * alpha, dest alpha kept
        private static BlendState subtractive;

        public static void Init(GraphicsDevice device)
        {
            sprite = new SpriteBatch(device);
            // Subtractive is built once and reused. For example, a destination red of 0.8 under a
            // source red of 0.5 with alpha 0.6 becomes 0.8 - 0.5 * 0.6 = 0.5.
            subtractive = new BlendState();
            subtractive.ColorSourceBlend = Blend.SourceAlpha;
            subtractive.ColorDestinationBlend = Blend.One;
            subtractive.ColorBlendFunction = BlendFunction.ReverseSubtract;
            subtractive.AlphaSourceBlend = Blend.Zero;
            subtractive.AlphaDestinationBlend = Blend.One;
            subtractive.AlphaBlendFunction = BlendFunction.Add;
        }

        // colors are given straight (new Color(1f, 1f, 1f, alpha) fades), so alpha blending is not premultiplied
        public static void BeginAlpha()
        {
            BeginAlpha(null);
        }

        public static void BeginAlpha(Effect effect)
        {
            Begin(BlendState.NonPremultiplied, effect);
        }

        public static void BeginAdditive()
        {
            BeginAdditive(null);
        }

        public static void BeginAdditive(Effect effect)
        {
            Begin(BlendState.Additive, effect);
        }

        public static void BeginOpaque()
        {
            BeginOpaque(null);
        }

        public static void BeginOpaque(Effect effect)
        {
            Begin(BlendState.Opaque, effect);
        }

        public static void BeginSubtractive()
        {
            Begin(subtractive, null);
        }

        /// <summary>
        /// Closing the batch is what draws the queued sprites.
        /// </summary>
        public static void End()
        {
            sprite.End();
        }

        private static void Begin(BlendState blend, Effect effect)
        {
            // Each batch sorts deferred, so sprites land in the order they were drawn. It samples
            // with linear filtering clamped at the edges, so texture borders do not wrap. It
            // writes no depth and culls nothing.
            sprite.Begin(SpriteSortMode.Deferred, blend, SamplerState.LinearClamp,
                DepthStencilState.None, RasterizerState.CullNone, effect);
        }
    }
}
