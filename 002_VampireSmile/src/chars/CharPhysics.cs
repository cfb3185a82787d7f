/*
 * Animates a set of rope chains attached to a character and draws them. Init decides from charMeta
 * whether the character gets four ropes or none. Update then takes each part of the chosen
 * animation frame whose idx lies in 0 to 63, optionally blends it toward a following frame, and
 * re-anchors every rope at fixed offsets around it through SetRope, which also steps each rope.
 * UpdateGrabberPhysics feeds parts with idx 2000 or more into the Update of the character indexed
 * by charGrab.grabbedByChar. The rope array is shared by all these methods and stays null until
 * Init picks a roped meta, so Update, ResetRope and Draw do nothing before that.
 */
using System;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.physics;
using IxdaRo.debug;

namespace IxdaRo.chars
{
    /// <summary>
    /// Each character holds its own instance, reached as charPhysics on a Character. Ropes live as
    /// long as the meta stays the same, so their simulated state carries over from call to call.
    /// </summary>
    public class CharPhysics
    {
        /// <summary>
        /// Four ropes for roped metas, null otherwise. Indices 0 to 3 are the rIdx values SetRope
        /// uses and the order Draw walks.
        /// </summary>
        public Rope[] rope;
        /// <summary>
        /// The charMeta seen by the last Init call, so Init rebuilds ropes only when the meta
        /// changes.
        /// </summary>
        int def;

        public CharPhysics()
        {
            // Starting at -1 sends the first Init with any other meta through the switch. A meta
            // of -1 would skip it, but rope is still null then anyway.
            def = -1;
        }

        /// <summary>
        /// Rebuilds the rope set for c's meta. Calling it again with an unchanged meta keeps the
        /// existing ropes and their state. A change to a roped meta builds four fresh ropes, even
        /// when the old meta was roped too.
        /// </summary>
        internal void Init(Character c)
        {
            if (c.charMeta != def)
            {
                switch (c.charMeta)
                {
                    // Both roped groups build the same set of four Rope(6, 7). They differ only in
                    // the anchor offset tables Update applies to them.
                    case 0:
                    case 2:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 22:
                    case 25:
                    case 37:
                    case 38:
                    case 39:
                    case 46:
                    case 76:
                    case 78:
                        rope = new Rope[4];
                        for (int i = 0; i < rope.Length; i++)
                        {
                            rope[i] = new Rope(6, 7);
                        }
                        break;
                    case 5:
                    case 15:
                    case 16:
                    case 24:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 92:
                    case 93:
                        rope = new Rope[4];
                        for (int i = 0; i < rope.Length; i++)
                        {
                            rope[i] = new Rope(6, 7);
                        }
                        break;
                        //No Rope
                    case 1:
                    case 3:
                    case 4:
                    case 6:
                    case 7:
                    case 12:
                    case 13:
                    case 14:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 23:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 77:
                    case 79:
                    case 85:
                    case 86:
                    // Every meta not listed in the two roped groups lands here, including the ones
                    // named above it, and drops the ropes so Update and Draw skip this character.
                    default:
                        if (rope != null)
                        {
                            rope = null;
                        }
                        break;
                }
            }

            // Recorded after the switch so the next call compares against the meta just handled.
            def = c.charMeta;
        }

        /// <summary>
        /// Runs on character c but moves the ropes of another character. For each part of c's
        /// current frame with idx 2000 or more, it computes that part's world position. It hands
        /// that position to the other character's Update, together with a facing and idx - 2000 as
        /// a frame index. It passes -1 as the next frame, so no interpolation happens there.
        /// </summary>
        public void UpdateGrabberPhysics(Character c)
        {
            // The frame comes from c's own animation state and c's character definition.
            int fIdx = c.charAnim.GetCurFrame();
            xCharEdit.Character.Frame frame = Game1.charDef[c.cDef].GetFrame(fIdx);

            for (int i = 0; i < frame.GetPartArray().Length; i++)
            {
                xCharEdit.Character.Frame.Part part = frame.GetPart(i);
                // Parts at 2000 and above are the only ones used here. Their idx minus 2000
                // becomes the frame index the other character's Update looks up in its own
                // definition.
                if (part.idx >= 2000)
                {
                    // Both branches do the same thing: pFlip starts as 1 - face and is inverted
                    // when the part is flipped. The facing passed on, 1 - pFlip, therefore equals
                    // face when part.flip is 0 and the opposite when it is 1. Example: face 1 and
                    // part.flip 1 give pFlip 0, then 1, and the call receives 0.
                    int pFlip = 1 - c.charUpdate.face;
                    if (pFlip == 1)
                    {
                        if (part.flip == 1)
                        {
                            pFlip = 1 - pFlip;
                        }
                    }
                    else
                    {
                        if (part.flip == 1)
                        {
                            pFlip = 1 - pFlip;
                        }
                    }

                    // The part's X is mirrored when facing 1, then the location is scaled by 0.35
                    // and added to c's location. Example: location (100, -40), face 1 and loc
                    // (500, 300) give (-35, -14) + (500, 300) = (465, 286).
                    Vector2 c1n = part.location;
                    if (c.charUpdate.face == 1)
                    {
                        c1n.X = c1n.X * -1;
                    }
                    // In the call below, the other character's charMeta, not c's, decides which
                    // offset table its Update applies.
                    Vector2 c1nP = c1n * 0.35f + c.charUpdate.loc;

                    //to other char with cancel val
                    Game1.character[c.charUpdate.charGrab.grabbedByChar].charPhysics.Update(
                        Game1.character[c.charUpdate.charGrab.grabbedByChar],
                        c1nP,
                        1 - pFlip,
                        part.idx - 2000,
                        -1);
                }
            }
        }

        /// <summary>
        /// Does nothing when the character has no ropes, and skips any null slot.
        /// </summary>
        public void ResetRope()
        {
            if (rope != null)
            {
                for (int i = 0; i < rope.Length; i++)
                {
                    if (rope[i] != null)
                    {
                        rope[i].Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Re-anchors and steps the ropes from frame frameIdx of c's definition, with loc as the
        /// world origin and face as the facing. When next is not negative, part positions and
        /// rotations are blended toward frame next by the share of the current key frame already
        /// played. UpdateGrabberPhysics also calls this with another character's position and a
        /// derived frame index.
        /// </summary>
        public void Update(
            Character c,
            Vector2 loc,
            int face,
            int frameIdx,
            int next)
        {
            // Without ropes the whole method is skipped, including the frame lookup.
            if (rope != null)
            {
                xCharEdit.Character.Frame frame = Game1.charDef[c.cDef].GetFrame(frameIdx);

                // charMeta selects the offset table. Metas matching no case, like the listed
                // no-rope ones, do nothing.
                switch (c.charMeta)
                {
                    case 0:
                    case 2:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 22:
                    case 25:
                    case 37:
                    case 38:
                    case 39:
                    case 46:
                    case 76:
                    case 78:
                    case 79:
                    case 85:
                    case 86:
                        for (int i = 0; i < frame.GetPartArray().Length; i++)
                        {
                            xCharEdit.Character.Frame.Part part = frame.GetPart(i);
                            // Only parts with idx 0 to 63 anchor ropes. Others, such as the
                            // 2000-and-up parts UpdateGrabberPhysics handles, are ignored.
                            if (part.idx > -1 && part.idx < 64)
                            {
                                Vector2 loc2 = part.location;
                                float rotation = part.rotation;
                                // With no next frame, the part's own location and rotation are
                                // used unchanged.
                                if (next > -1)
                                {
                                    xCharEdit.Character.Frame frame2 =
                                        Game1.charDef[c.cDef].GetFrame(next);

                                    // The blend factor is the animation's frame counter divided by
                                    // the duration of the current key frame of the current
                                    // animation.
                                    float lerpVal =
                                        c.charAnim.frame /
                                            Game1.charDef[c.cDef].GetAnimation(
                                                c.charAnim.anim).GetKeyFrame(c.charAnim.GetKey()).duration;
                                    // Blending happens only when Frame.CanLerp accepts part i in
                                    // both frames. Otherwise the unblended values from frame stay
                                    // in place.
                                    if (xCharEdit.Character.Frame.CanLerp(
                                        frame,
                                        frame2,
                                        i))
                                    {
                                        loc2 = xCharEdit.Character.Frame.LerpLoc(
                                            part.location,
                                            frame2.GetPart(i).location,
                                            lerpVal);
                                        rotation = xCharEdit.Character.Frame.LerpRotation(
                                            part.rotation,
                                            frame2.GetPart(i).rotation,
                                            lerpVal);
                                    }
                                }

                                // idx % 6 picks one of six anchor layouts. Each layout gives one
                                // offset per rope, relative to the part, before SetRope scales and
                                // rotates it. Example: idx 9 selects layout 3.
                                switch (part.idx % 6)
                                {
                                    case 0:
                                        // Each matching part re-anchors all four ropes and steps
                                        // each one once. With several matching parts in a frame,
                                        // the last one processed sets the final anchors.
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-22, 7));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-15, -10));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(16, -11));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(21, 5));
                                        break;
                                    case 1:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-31, -7));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-15, -5));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(20, 5));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(24, -2));
                                        break;
                                    case 2:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-34, -4));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-15, -10));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(21, 4));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(21, -7));
                                        break;
                                    case 3:
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(1, -9));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(22, -5));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(34, 7));
                                        // Metas 37 to 39 pull rope 0's anchor inward, to -13
                                        // instead of -33 along the part's X axis.
                                        switch (c.charMeta)
                                        {
                                            case 37:
                                            case 38:
                                            case 39:
                                                SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-13, -2));
                                                break;
                                            default:
                                                SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-33, -2));
                                                break;
                                        }
                                        break;
                                    case 4:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-34, -7));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-15, -1));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(21, -12));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(32, -1));
                                        break;
                                    case 5:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-22, 7));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-15, -10));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(16, -11));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(21, 5));
                                        break;
                                }
                            }
                        }
                        break;
                    case 5:
                    case 15:
                    case 16:
                    case 24:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 92:
                    case 93:
                        // Same part selection and blending as the first group; only the offset
                        // tables differ.
                        for (int i = 0; i < frame.GetPartArray().Length; i++)
                        {
                            xCharEdit.Character.Frame.Part part = frame.GetPart(i);
                            if (part.idx > -1 && part.idx < 64)
                            {
                                Vector2 loc2 = part.location;
                                float rotation = part.rotation;
                                if (next > -1)
                                {
                                    xCharEdit.Character.Frame frame2 =
                                        Game1.charDef[c.cDef].GetFrame(next);

                                    float lerpVal =
                                        c.charAnim.frame /
                                            Game1.charDef[c.cDef].GetAnimation(
                                                c.charAnim.anim).GetKeyFrame(c.charAnim.GetKey()).duration;
                                    if (xCharEdit.Character.Frame.CanLerp(
                                        frame,
                                        frame2,
                                        i))
                                    {
                                        loc2 = xCharEdit.Character.Frame.LerpLoc(
                                            part.location,
                                            frame2.GetPart(i).location,
                                            lerpVal);
                                        rotation = xCharEdit.Character.Frame.LerpRotation(
                                            part.rotation,
                                            frame2.GetPart(i).rotation,
                                            lerpVal);
                                    }
                                }

                                // This group has tables only for remainders 0 to 3. Parts whose
                                // idx % 6 is 4 or 5 match no case and leave the ropes untouched.
                                switch (part.idx % 6)
                                {
                                    case 0:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-31, -7));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-31, -10));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-25, -11));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(26, -5));
                                        break;
                                    case 1:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-33, -1));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-25, -5));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-16, -1));
                                        // Rope 3 in layout 1 is the only call passing a limit, -1,
                                        // which SetRope negates when the part's flip equals face.
                                        // Metas 27 to 31 also move its anchor further out, to 31
                                        // instead of 20.
                                        switch (c.charMeta)
                                        {
                                            case 27:
                                            case 28:
                                            case 29:
                                            case 30:
                                            case 31:
                                                SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(31, -2), -1);
                                                break;
                                            default:
                                                SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(20, -2), -1);
                                                break;
                                        }
                                        break;
                                    case 2:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-34, -4));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-22, -8));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-9, -8));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(1, -7));
                                        break;
                                    case 3:
                                        SetRope(0, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(-33, -2));
                                        SetRope(1, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(1, -9));
                                        SetRope(2, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(22, -5));
                                        SetRope(3, loc, face, part.flip, loc2 * 0.35f, rotation, new Vector2(34, 7));
                                        break;
                                }
                            }
                        }
                        break;
                        //No Rope
                    case 1:
                    case 3:
                    case 4:
                    case 6:
                    case 7:
                    case 12:
                    case 13:
                    case 14:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 23:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 77:
                        break;
                }
            }
        }

        /// <summary>
        /// Overload passing a limit of 0, so the rope's Update gets 0 whatever the flip.
        /// </summary>
        void SetRope(
            int rIdx,
            Vector2 orig,
            int face,
            int flip,
            Vector2 loc,
            float angle,
            Vector2 offset)
        {
            SetRope(rIdx, orig, face, flip, loc, angle, offset, 0);
        }
        /// <summary>
        /// Computes rope rIdx's anchor and steps the rope. It starts at orig, adds the part
        /// location loc with X mirrored for face 1, then adds offset rotated by angle. Finally it
        /// sets the rope's origin and calls the rope's Update with lim.
        /// </summary>
        void SetRope(
            int rIdx,
            Vector2 orig,
            int face,
            int flip,
            Vector2 loc,
            float angle,
            Vector2 offset,
            float lim)
        {
            Vector2 o = orig;

            // With face 1 the part's X counts leftward from orig. Example: orig X 500 and loc X 35
            // give 465.
            if (face == 1)
            {
                o.X -= loc.X;
            }
            else
            {
                o.X += loc.X;
            }

            o.Y += loc.Y;

            // f is -1 when the part's flip matches face and 1 otherwise. It mirrors the X
            // component of the rotated offset under the same condition that negates lim below.
            float f = (float)(flip == face ? -1 : 1);

            //direction relative to facing
            if (flip == face)
            {
                lim *= -1;
            }

            //micro hinge offset for a prettier set up
            offset *= 0.35f;
            // The offset is scaled by 0.35 and then by 1.1, 0.385 in total. Example: (-22, 7)
            // becomes about (-8.47, 2.70).
            offset *= 1.1f;

            //angles
            if (flip == 1)
            {
                // A flipped part has its rotation mirrored about the vertical axis, with 3.14
                // standing for pi. Example: angle 0.5 becomes 2.64.
                angle = 3.14f - angle;
            }

            // offset.X runs along the rotated X axis. The sine term is negated, so positive angles
            // turn the offset toward smaller screen Y. Example: angle 0 with face 0 and flip 0
            // gives f = -1, so offset X -8.47 adds +8.47 to o.X here and nothing to o.Y.
            o += new Vector2(
                (float)Math.Cos(angle) * offset.X * f,
                (float)Math.Sin(angle) * -offset.X);

            // offset.Y runs along the perpendicular axis, angle plus about pi/2. Example: at angle
            // 0, offset Y 2.70 adds about -2.70 to o.Y and almost nothing to o.X.
            o += new Vector2(
                (float)Math.Cos(angle + 1.57f) * offset.Y * f,
                (float)Math.Sin(angle + 1.57f) * -offset.Y);

            //apply origin and update
            rope[rIdx].SetOrig(o);
            // The origin is set before the rope's Update, so each step uses this call's anchor.
            rope[rIdx].Update(lim);

        }

        /// <summary>
        /// Draws each rope and, when DebugManager.ropeTest is set, a table of every node's traj
        /// values.
        /// </summary>
        public void Draw(SpriteBatch sprite)
        {
            if (rope != null)
            {
                for (int i = 0; i < rope.Length; i++)
                {
                    // Rope 0 gets 0 as the second argument, since i % 2 is 0 in this branch; ropes
                    // 1 to 3 get 2.
                    if (i > 0)
                    {
                        rope[i].DrawHair(sprite, 2);
                    }
                    else
                    {
                        rope[i].DrawHair(sprite, (i % 2));
                    }

                    // The debug table has one column per rope, 200 pixels apart starting at x 200.
                    // It has one row per node, 20 pixels apart starting at y 100, showing traj
                    // truncated to whole numbers.
                    if (DebugManager.ropeTest)
                    {
                        for (int r = 0; r < rope[i].node.Length; r++)
                        {
                            StringBuilder sb = new StringBuilder(
                                 ((int)rope[i].node[r].traj.X).ToString() + ", " + ((int)rope[i].node[r].traj.Y).ToString());
                            // A black copy one pixel down and right is drawn first, then white at
                            // the exact spot, giving a drop shadow.
                            Text.DrawCText(
                                sprite,
                                new Vector2(200f + i * 200f, 100f + r * 20f) + new Vector2(1, 1),
                                sb,
                                Color.Black,
                                0.8f,
                                0);
                            Text.DrawCText(
                                sprite,
                                new Vector2(200f + i * 200f, 100f + r * 20f),
                                sb,
                                Color.White,
                                0.8f,
                                0);
                        }
                    }
                }
            }
        }
    }
}
