/*
 * Drives a background shark that swims toward random goal points around the visible area and draws
 * it as a black silhouette from a character definition. The constructor picks the first goal. Each
 * Update eases the velocity toward that goal, moves the shark, starts a turn animation when it
 * changes direction, and advances keyframes. Draw reads the same `anim` and `key` state, so it
 * shows whatever Update last chose.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.chars;
using xCharEdit;
using xCharEdit.Character;
using Character = xCharEdit.Character;




namespace IxdaRo.maps.environ
{
    //=============================================================================================//
    public class Shark
    {
        const int IDLE_ANIM = 0;
        const int TURN_ANIM = 1;

        /// <summary>
        /// Index into both `Game1.headTex` and `Game1.headTexMeta`, so the texture and its part
        /// rectangles must stay paired.
        /// </summary>
        const int TEXTURE = 39;

        const float size = 0.35f;

        // primary attributes
        public Vector2 loc;
        /// <summary>
        /// 1 while heading left (negative `traj.X`) and 0 while heading right.
        /// </summary>
        public int face;
        public Vector2 traj;

        // secondary attributes
        public Vector2 goalVec; // general heading

        float frame;
        int anim;
        int key;

        /// <summary>
        /// Parallax layer: it scales goal placement, movement speed and draw position.
        /// </summary>
        float layer = 0.7f;

        public Shark()
        {
            GetRandomGoal();
        }

        void GetRandomGoal()
        {
            // The screen corners are converted to world space at this layer, then widened by 500
            // horizontally and 100 vertically, so goals can fall offscreen.
            Vector2 min = global::director.ScrollManager.GetRealLoc(new Vector2(0, 0), layer);
            Vector2 max = global::director.ScrollManager.GetRealLoc(global::director.ScrollManager.screenSize, layer);
            goalVec = Rand.GetRandomVec2(min.X - 500, max.X + 500, min.Y - 100, max.Y + 100);
        }

        //-------------------------------------------------------------------------//
        public void Update()
        {
            CharDef def = Game1.charDef[24];
            Vector2 vec = goalVec - loc;
            // Eases `traj` toward the goal offset. With the goal 1000 units to the right, `traj` 0
            // and a 1/60 second frame, X grows by about 6.7 that frame.
            traj += ((vec - traj) * FMan.frameTime * 0.4f);

            // Caps speed at ±200 horizontally and ±50 vertically, so turning is gradual and climbs
            // stay shallow.
            if (traj.X > 200)
                traj.X = 200;
            if (traj.Y > 50)
                traj.Y = 50;
            if (traj.Y < -50)
                traj.Y = -50;
            if (traj.X < -200)
                traj.X = -200;

            // At the cap, X moves 200 × 0.7 = 140 units per second.
            loc += traj * FMan.frameTime * layer;

            // No new turn starts until the current turn finishes, so `face` cannot flip-flop
            // mid-turn.
            if (anim != TURN_ANIM)
            {
                if (traj.X > 0 && face == 1)
                {
                    face = 0;
                    anim = TURN_ANIM;
                    key = 0;
                    frame = 0;
                }

                if (traj.X < 0 && face == 0)
                {
                    face = 1;
                    anim = TURN_ANIM;
                    key = 0;
                    frame = 0;
                }
            }

            // Either axis being within 50 units is enough, so lining up horizontally or vertically
            // alone picks a new goal.
            if ((loc.X > goalVec.X-50 && loc.X < goalVec.X+50) || 
                (loc.Y > goalVec.Y-50 && loc.Y < goalVec.Y+50))
            {
                GetRandomGoal();
            }

            // Advances at 30 units per second, measured against each keyframe's duration.
            frame += FMan.frameTime * 30;
            Animation animation = def.GetAnimation(anim);
            Character.KeyFrame[] keys = animation.getKeyFrameArray();
            if (frame > keys[this.key].duration)
            {
                this.key++;
                frame = 0;
                // A null entry marks the end of the sequence: a turn hands over to idle, and idle
                // loops.
                if (keys[this.key] == null)
                {
                    if (anim == TURN_ANIM)
                    {
                        this.key = 0;
                        anim = IDLE_ANIM;
                    }
                    else
                        this.key = 0;
                }
            }

        }

        //-------------------------------------------------------------------------//
        public void Draw(SpriteBatch sprite)
        {
            CharDef def = Game1.charDef[24];
            
            float fade = 0.25f;

            // The 0.25 factor also shrinks the on-screen position toward the origin, not just the
            // size.
            Vector2 screenLoc = global::director.ScrollManager.GetScreenLoc(loc, layer) * fade;
            float fillScale = global::director.ScrollManager.cannedDepth[0] * size * layer * fade;

            Animation animation = def.GetAnimation(anim);

            Character.KeyFrame[] key = animation.getKeyFrameArray();
            if (key[this.key] == null)
                this.key = 0;
            
            Character.Frame frame = def.GetFrame(key[this.key].frameRef);

            Rectangle rect = new Rectangle();

            float xFade;
            xFade = screenLoc.X - 1280f / 2;
            if (xFade < 0)
                xFade = -xFade;
            xFade = (1280f / 2 - xFade) / (1280f / 2);

            for (int a = 0; a < frame.GetPartArray().Length; a++)
            {
                Character.Frame.Part part = frame.GetPart(a);
                if (part.idx > -1)
                {
                    // Every part is drawn opaque black, giving a silhouette.
                    Color colr = new Color(0.0f, 0.0f, 0.0f, 1.0f);

                    float rot = part.rotation;

                    Vector2 loc = part.location * fillScale + screenLoc;
                    Vector2 scale = part.scaling * fillScale;

                    if (face == 0)
                    {
                        rot = -rot;
                        // This leaves the part at `screenLoc.X - part.location.X * fillScale`,
                        // mirroring it about the shark's anchor.
                        loc.X = loc.X - part.location.X * fillScale * 2;
                    }

                    bool xFlip = false;
                    // Part and facing flips cancel out when both are set. The draw call applies
                    // FlipHorizontally when this is false.
                    if ((face == 1 && part.flip == 0) || (face == 0 && part.flip == 1))
                        xFlip = true;

                    Texture2D tex = Game1.headTex[TEXTURE];
                    rect = Game1.headTexMeta[TEXTURE].GetRect(part.idx);

                    if (tex != null)
                    {
                        // The source rectangle is halved and the scale doubled, so a 64×64
                        // metadata rect samples 32×32 texels but draws at the same size.
                        rect.X = rect.X / 2;
                        rect.Y = rect.Y / 2;
                        rect.Width = rect.Width / 2;
                        rect.Height = rect.Height / 2;

                        scale *= 2;

                        sprite.Draw(tex, loc, rect, colr, rot,
                                new Vector2(rect.Width / 2f, rect.Height / 2f), scale, xFlip ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1);
                    }

                }
            }
        }
    }
}
