/*
 * A background ink blot that drifts left, slowly rotates and, after leaving the screen, reappears
 * at the right edge with a new random look.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu
{
public class InkBlot
{
    public Vector2 loc;
    public float speed;
    public float size;
    public int idx;
    public bool bright;
    public float rot = 0;

    public void Update()
    {
        // Both the leftward step and the rotation scale with FMan.frameTime, so motion follows
        // elapsed frame time.
        loc.X -= speed * FMan.frameTime;
        rot += FMan.frameTime / 12f;
        // More than 100 px past the left edge, the blot respawns 100 px beyond the right edge at a
        // random height, randomized as in the constructor; rot is kept.
        if (loc.X < -100)
        {
            loc.X = global::director.ScrollManager.screenSize.X + 100;
            loc.Y = Rand.GetRandomFloat(0, global::director.ScrollManager.screenSize.Y);
            idx = Rand.GetRandomInt(0, 6);
            size = Rand.GetRandomFloat(2f, 5f);
            speed = Rand.GetRandomFloat(1, 5);
            bright = Rand.CoinToss(0.5f);
        }
    }

    public InkBlot()
    {
        loc = Rand.GetRandomVec2(0, global::director.ScrollManager.screenSize.X, 0, global::director.ScrollManager.screenSize.Y);
        idx = Rand.GetRandomInt(0, 6);
        size = Rand.GetRandomFloat(2f, 5f);
        speed = Rand.GetRandomFloat(1, 5);
        bright = Rand.CoinToss(0.5f);
    }

    public void Draw(SpriteBatch sprite)
    {
        // idx picks a 64x64 cell in the row at y 320 starting at x 384, e.g. idx 2 gives x 512;
        // origin (32, 32) rotates around the cell centre.
        sprite.Draw(Game1.spritesTex, loc, new Rectangle(384 + idx * 64, 320, 64, 64),
            (bright ? new Color(0.4f, 0.4f, 0.4f, 0.2f) : new Color(0f, 0f, 0f, 0.2f)),
            rot, new Vector2(32, 32), size, SpriteEffects.None, 1f);
    }
}
}
