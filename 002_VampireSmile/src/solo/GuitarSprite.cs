/*
 * One short-lived coloured burst for a button gem. Init gives it a random life and image variant,
 * Update moves it and uses up its life, and Draw uses the remaining life as both alpha and
 * stretch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;

namespace IxdaRo.solo
{
  public class GuitarSprite
  {
    public enum GemType
    {
      ButtonA,
      ButtonB,
      ButtonX,
      ButtonY
    }

    public Vector2 loc;

    public Vector2 traj;

    public GemType type;

    /// <summary>
    /// Remaining life in seconds, starting between 0.3 and 0.5. It also serves as the alpha.
    /// </summary>
    public float frame;

    public int idx;

    public void Init(Vector2 loc, Vector2 traj, GemType type)
    {
      this.loc = loc;
      this.traj = traj;
      this.type = type;
      frame = Rand.GetRandomFloat(0.3f, 0.5f);
      idx = Rand.GetRandomInt(0, 10);
    }

    public void Update()
    {
      loc += traj * FMan.frameTime;
      frame -= FMan.frameTime;
    }

    public void Draw(SpriteBatch sprite)
    {
      Color color = Color.White;
      // Tint per button: A green, B red, X blue, Y yellow.
      switch (type)
      {
      case GemType.ButtonA:
        color = new Color(0.4f, 1f, 0.4f, frame);
        break;
      case GemType.ButtonB:
        color = new Color(1f, 0.4f, 0.4f, frame);
        break;
      case GemType.ButtonX:
        color = new Color(0.4f, 0.4f, 1f, frame);
        break;
      case GemType.ButtonY:
        color = new Color(1f, 1f, 0.1f, frame);
        break;
      }
      Vector2 scale = new Vector2(1.4f, 1.4f);
      // Fresh gems are stretched tall and slightly narrowed. At frame 0.45, X becomes 1.4 - 0.05 =
      // 1.35 and Y becomes 1.4 + 0.05 * 35 = 3.15. Below 0.4 the scale stays at 1.4.
      if (frame > 0.4f)
      {
        scale.X -= 0.5f - frame;
        scale.Y += (0.5f - frame) * 35f;
      }
      // idx 0 and 1 are mirrored. idx % 5 picks one of five 64-pixel frames, starting at x 576.
      SpriteEffects effects = (idx / 2 == 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
      sprite.Draw(Game1.spritesTex, loc, new Rectangle?(new Rectangle(576 + idx % 5 * 64, 192, 64, 64)), color, 0f, new Vector2(32f, 32f), scale, effects, 1f);
    }
  }
}
