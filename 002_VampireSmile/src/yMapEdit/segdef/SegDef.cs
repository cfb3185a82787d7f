/*
 * Holds a map segment's texture source rectangle and placement. origLoc is lockLoc shifted by the
 * rectangle's top-left corner.
 */
using Microsoft.Xna.Framework;
namespace yMapEdit.segdef
{
    public class SegDef
    {
        public void UpdateOrigLoc()
        {
            this.origLoc = this.lockLoc + new Vector2((float)this.sRect.X, (float)this.sRect.Y);
        }

        public int texIdx;

        public Rectangle sRect;

        public string name;

        public Vector2 lockLoc;

        public Vector2 origLoc;

        public int flags;

        public int material;
    }
}
