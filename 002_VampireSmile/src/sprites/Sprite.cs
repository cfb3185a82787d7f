/*
 * Holds the state that each sprite instance carries. The SpriteDef classes fill these fields in
 * Init and read them in Update and Draw. They use frame as a countdown of remaining life, and each
 * sprite kind gives flags its own meaning: a colour for sparks, a texture column for drops. The
 * base Update only counts frame down and moves loc along traj, both scaled by the frame time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.sprites
{
    public class Sprite
    {
        // What flags means for a spark (SpriteManager.Index.Spark): its colour
        public enum Color
        {
            White = 0,
            Blue = 1
        }

        public bool exists;
        public int type;
        public int owner = -1;
        public bool netIgnore = true;
        public Vector2 loc;
        public Vector2 traj;
        public Vector2 scaling;
        public float rotation;
        public float frame;
        public float size;
        public float z;
        public float r;
        public float g;
        public float b;
        public bool alpha;
        public bool thresh;
        public bool subtractive;
        public int flags;
        public float rDir;
        public int face;
        public bool wallFree;
        public bool hitter;
        public bool needsNetSend;

        /// <summary>
        /// frame drops by exactly the frame time, so a sprite given a frame of 2 in Init reaches
        /// zero after two units of frame time.
        /// </summary>
        public virtual void Update(SpriteManager spriteMan)
        {
            frame -= FMan.frameTime;
            loc += traj * FMan.frameTime;

        }

        public virtual Vector2 GetLoc()
        {
            return loc;
        }

        public virtual Vector2 GetTraj()
        {
            return traj;
        }

        public virtual void Draw(SpriteBatch sprite, Texture2D spritesTex)
        {
        }
    }
}
