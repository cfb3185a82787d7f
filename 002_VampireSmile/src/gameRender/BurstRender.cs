using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.director;
using director;

namespace IxdaRo.gameRender
{
    /// <summary>
    /// The burst pass: while QuakeManager has a burst going, the finished frame is drawn into
    /// the aux target and this pass draws it to the screen blown out from the burst's center.
    /// </summary>
    public class BurstRender
    {
        public static Effect burstEffect;

        public static void Initialize(ContentManager Content)
        {
            burstEffect = Content.Load<Effect>("fx/burst");
        }

        public static bool IsActive()
        {
            return QuakeManager.burst > 0;
        }

        public static void Draw(SpriteBatch sprite, RenderTarget2D auxTarg)
        {
            // IsActive reports any positive burst, but the effect never gets more than 1.
            float burst = QuakeManager.burst;
            if (burst > 1)
                burst = 1;

            burstEffect.Parameters["burst"].SetValue(burst);
            burstEffect.Parameters["center"].SetValue(QuakeManager.burstVec);

            // Opaque: the aux copy replaces everything in the target. The caller must therefore
            // have finished the whole frame into auxTarg before this runs.
            SpriteTools.BeginOpaque(burstEffect);
            sprite.Draw(auxTarg,
                new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                Color.White);
            SpriteTools.End();
        }
    }
}
