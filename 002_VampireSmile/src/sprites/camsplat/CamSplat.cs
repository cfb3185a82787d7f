/*
 * A short-lived splat drawn on the screen, either blood, dust or water. Init marks it as existing
 * and rolls its rotation, texture tile, size, lifetime and drift according to its type. Update
 * counts the lifetime down by the frame time, moves the splat along its drift and grows dust,
 * clearing exists once the lifetime reaches zero. Draw fades the splat over its last unit of
 * lifetime and offsets it for each eye when drawing in stereo.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.gameRender;

namespace IxdaRo.sprites.camsplat
{
    /// <summary>
    /// A splat on the camera lens: blood and dust drawn over the scene, water drawn into the refraction target.
    /// Its location is in screen space, so it does not scroll with the map.
    /// </summary>
    public class CamSplat
    {
        public enum CamSplatType
        {
            Blood,
            Dust,
            Water
        }

        public bool exists;
        public bool refract;

        public CamSplatType type;
        public Vector2 loc;
        public Vector2 traj;
        public float frame;
        public float size;
        public float rotation;
        public int idx;

        public void Init(Vector2 loc, CamSplatType type) {
            exists = true;
            this.loc = loc;
            this.type = type;
            // The rotation is a full turn in radians, and Draw turns the splat about its tile
            // center at (32, 32).
            rotation = Rand.GetRandomFloat(0, 6.28f);

            switch (type) {
                case CamSplatType.Blood:
                    refract = false;
                    idx = Rand.GetRandomInt(0, 6);
                    size = Rand.GetRandomFloat(1.5f, 3f);
                    frame = Rand.GetRandomFloat(1.5f, 2.5f);
                    // Blood runs straight down at 5 to 20 per unit of frame time. Water runs
                    // faster, at 20 to 60, and dust drifts in any direction.
                    traj = new Vector2(0, Rand.GetRandomFloat(5, 20));
                    break;
                case CamSplatType.Dust:
                    refract = false;
                    idx = Rand.GetRandomInt(0, 6);
                    size = Rand.GetRandomFloat(3f, 5f);
                    frame = Rand.GetRandomFloat(0.5f, 1f);
                    traj = Rand.GetRandomVec2(-20, 20, -20, 20);
                    break;
                case CamSplatType.Water:
                    refract = true;
                    idx = Rand.GetRandomInt(0, 4);
                    size = Rand.GetRandomFloat(0.5f, 1.5f);
                    frame = Rand.GetRandomFloat(1f, 2f);
                    traj = new Vector2(0, Rand.GetRandomFloat(20, 60));
                    break;
            }
        }

        public void Update() {
            if (!exists)
                return;

            frame -= FMan.frameTime;
            loc += traj * FMan.frameTime;

            if (type == CamSplatType.Dust)
                size += FMan.frameTime;

            if (frame <= 0)
                exists = false;
        }

        public void Draw(SpriteBatch sprite, int threedee) {
            // frame counts down the splat's life, so the splat stays opaque while frame is above 1
            // and then fades. At frame 0.5, blood draws at alpha 0.4.
            float alpha = frame;
            if (alpha > 1)
                alpha = 1;

            // on the lens, nearer than anything in the map: the eyes see it apart
            Vector2 drawLoc = loc;
            // threedee 0 and 1 are the two eyes, shifted 10 pixels in opposite directions. Any
            // other value draws with no shift.
            if (threedee == 0)
                drawLoc.X += 10;
            else if (threedee == 1)
                drawLoc.X -= 10;

            // Size is set for a 1280-wide screen, so at 1920 wide a size of 2 draws at scale 3.
            float scale = size * (ScrollManager.screenSize.X / 1280f);

            switch (type) {
                case CamSplatType.Blood:
                    // Blood and dust share a row of 64-pixel tiles starting at x 384, with blood
                    // at y 256 and dust at y 320. idx picks the column.
                    sprite.Draw(Game1.spritesTex, drawLoc, new Rectangle(384 + idx * 64, 256, 64, 64),
                        new Color(GameRender.bloodR, GameRender.bloodG, GameRender.bloodB, alpha * 0.8f), rotation,
                        new Vector2(32, 32), scale, SpriteEffects.None, 1);
                    break;
                case CamSplatType.Dust:
                    sprite.Draw(Game1.spritesTex, drawLoc, new Rectangle(384 + idx * 64, 320, 64, 64),
                        new Color(0.4f, 0.35f, 0.3f, alpha * 0.3f), rotation,
                        new Vector2(32, 32), scale, SpriteEffects.None, 1);
                    break;
                case CamSplatType.Water:
                    // Water tiles start at x 576 on row 192 and are drawn 1.3 times taller than
                    // they are wide.
                    sprite.Draw(Game1.spritesTex, drawLoc, new Rectangle(576 + idx * 64, 192, 64, 64),
                        new Color(0, 0, 1f, alpha * 0.5f), rotation,
                        new Vector2(32, 32), scale * new Vector2(1, 1.3f), SpriteEffects.None, 1);
                    break;
            }
        }
    }
}
