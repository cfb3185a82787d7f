/*
 * Runs one animated character that drifts horizontally across the foreground and deactivates once
 * it leaves the map. Init sets up the animation, facing, position and velocity, and sets exists.
 * Update then advances the animation and position each frame. Draw projects the position through
 * the scroll manager and renders, passing a next-frame reference when the current keyframe is
 * marked lerp. Because Init resets every per-use field, the same instance can be initialised again
 * after exists clears.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.chars;

namespace IxdaRo.maps.foreground {
    public class ForeGroundChar {
        public bool exists;
        public Vector2 loc;
        public float depth;
        public int charMeta;
        public CharAnim charAnim;
        public CharRender charRender;
        public int ID;
        public int charDef;
        public int face;
        /// <summary>
        /// Velocity added to loc each Update, scaled by FMan.frameTime.
        /// </summary>
        Vector2 traj;

        public ForeGroundChar() {
            exists = false;

            charRender = new CharRender();
            // ID is still its default 0 here; Init passes ID again when it re-initialises the
            // animation.
            charAnim = new CharAnim(ID);
        }

        /// <summary>
        /// Re-initialises charAnim with the new definition and switches it to anim, so a reused
        /// instance does not keep its previous animation state.
        /// </summary>
        public void Init(int def, int charMeta, Vector2 loc, int face, Vector2 traj, string anim) {
            this.charMeta = charMeta;
            this.charDef = def;
            charAnim.Init(def, charMeta, ID);
            charAnim.SetAnim(anim, null, true);
            this.face = face;
            this.loc = loc;
            this.traj = traj;
            exists = true;
        }

        public void Update() {
            charAnim.NullUpdate(Game1.charDef[charDef]);

            loc += traj * FMan.frameTime;
            // Direction decides which edge ends the character. A rightward mover leaves past
            // xSize*64 (for example, xSize 20 gives 1280). Anything else, including a traj.X of 0,
            // leaves only below x 0.
            if (traj.X > 0) {
                if (loc.X > Game1.gameMap.CurMap().xSize * 64)
                    exists = false;
            } else {
                if (loc.X < 0)
                    exists = false;
            }
        }

        public void Draw(SpriteBatch sprite) {
            CharDef cd = Game1.charDef[charDef];
            // These locals shadow the loc and depth fields, so drawing never changes the stored
            // position.
            float depth = 1.25f;
            Vector2 loc = global::director.ScrollManager.GetScreenLoc(this.loc, depth);
            // Depth now carries 1.25 times the scroll size factor times 0.35 into
            // DrawForeCharacter.
            depth *= global::director.ScrollManager.GetSize(depth) * 0.35f;
            if (cd.GetAnimation(charAnim.anim).GetKeyFrame(charAnim.GetKey()).lerp) {
                // The next key wraps to 0 when it is past the array end, null, or has a duration
                // of 0 or less. For example, key 3 in a 4-slot array gives 4, which wraps to 0.
                int nextKey = charAnim.GetKey() + 1;
                if (nextKey >= cd.GetAnimation(charAnim.anim).getKeyFrameArray().Length) {
                    nextKey = 0;
                } else if (cd.GetAnimation(charAnim.anim).GetKeyFrame(nextKey) == null) {
                    nextKey = 0;
                } else if (cd.GetAnimation(charAnim.anim).GetKeyFrame(nextKey).duration <= 0) {
                    nextKey = 0;
                }

                charRender.DrawForeCharacter(
                    sprite,
                    loc,
                    depth,
                    face,
                    charAnim.GetCurFrame(),
                    cd,
                    Game1.charMeta[charMeta],
                    charAnim,
                    cd.GetAnimation(charAnim.anim).GetKeyFrame(nextKey).frameRef
                );
            } else {
                // A non-lerp keyframe passes -1 where the next keyframe's frameRef would go.
                charRender.DrawForeCharacter(
                    sprite,
                    loc,
                    depth,
                    face,
                    charAnim.GetCurFrame(),
                    cd,
                    Game1.charMeta[charMeta],
                    charAnim, -1
                );
            }
        }
    }
}
