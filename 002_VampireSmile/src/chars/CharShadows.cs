/*
 * Computes small ground shadows for a character's body parts and draws them as dark ellipses.
 * CalculateShadows takes each visible part of the current animation frame, optionally blended
 * toward the next frame, and finds the ground beneath it. It stores one shadow per part slot in
 * charShadow. DrawShadows later renders those slots. Both methods lock the same array, so a draw
 * never runs in the middle of a recalculation. Parts with an index of 2000 or more recurse into a
 * second character definition, reusing the same array.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using xCharEdit.Character;
using System.Runtime.CompilerServices;
using IxdaRo.hud;
using director;
using IxdaRo.maps;
using IxdaRo.storage;


namespace IxdaRo.chars
{
    public class CharShadows
    {
        /// <summary>
        /// One shadow slot; an alpha of 0 marks the slot as empty, and the draw loop skips it.
        /// </summary>
        public struct CharShadow
        {
            public Vector2 loc;
            public Vector2 size;
            public float alpha;
        }

        /// <summary>
        /// Indexed by frame part number, so only parts 0 to 15 can hold a shadow.
        /// </summary>
        public CharShadows.CharShadow[] charShadow;
        /// <summary>
        /// Set once any calculation has finished; until then DrawShadows does nothing.
        /// </summary>
        public bool vis;

        public CharShadows()
        {
            this.charShadow = new CharShadows.CharShadow[16];
        }

        public void CalculateShadows(Vector2 loc, int face, int frameIdx, CharDef cDef, CharMeta cMeta, CharDef actorDef, CharMeta actorMeta, CharUpdate charUpdate, Character c, int next)
        {
            // Leaves early without clearing the slots, so shadows from the previous call stay as
            // they were.
            if (Game1.gameMap.psychoTVAlpha > 0f || Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
            {
                if (cMeta.isCrow || cMeta.isNeko)
                    return;
            }
            // After this inversion a caller's face of 1 becomes 0, which is the case that mirrors
            // parts below.
            face = 1 - face;
            Rectangle partRect = default(Rectangle);
            if (cDef == null)
            {
                return;
            }
            Frame frame = cDef.GetFrame(frameIdx);
            if (next > -1)
            {
                Frame next2 = cDef.GetFrame(next);
            }
            // Shrinks part offsets and scales to 0.35 of their frame values.
            float s2pl = 0.35f;
            int shadowIdx = 0;
            // Every alpha is zeroed first, so slots for parts that find no ground this call are
            // not drawn.
            lock (this.charShadow)
            {
                while (shadowIdx < this.charShadow.Length)
                {
                    this.charShadow[shadowIdx].alpha = 0f;
                    shadowIdx++;
                }
                for (int i = 0; i < frame.GetPartArray().Length; i++)
                {
                    Frame.Part part = frame.GetPart(i);
                    if (part.idx > -1)
                    {
                        float rotation = part.rotation;
                        Vector2 location = part.location * s2pl + loc;
                        Vector2 partScale = part.scaling * s2pl;
                        // Mirroring: with loc.X 500 and part X 100, location.X goes from 535 to
                        // 465, reflecting the part about loc.
                        if (face == 0)
                        {
                            rotation = -rotation;
                            location.X -= part.location.X * s2pl * 2f;
                        }
                        if (next > -1)
                        {
                            Frame nextFrame = cDef.GetFrame(next);
                            if (Frame.CanLerp(frame, nextFrame, i))
                            {
                                Frame.Part nextPart = nextFrame.GetPart(i);
                                Animation animation = cDef.GetAnimation(c.charAnim.anim);
                                KeyFrame keyFrame = animation.GetKeyFrame(c.charAnim.GetKey());
                                // Blend weight is how far the current key frame has run, for
                                // example frame 3 of duration 6 gives 0.5.
                                float lerpAmount = c.charAnim.frame / (float)keyFrame.duration;
                                Vector2 from = part.location * s2pl + loc;
                                Vector2 to = nextPart.location * s2pl + loc;
                                float fromRot = part.rotation;
                                float toRot = nextPart.rotation;
                                if (face == 0)
                                {
                                    fromRot = -fromRot;
                                    toRot = -toRot;
                                    from.X -= part.location.X * 2f * s2pl;
                                    to.X -= nextPart.location.X * 2f * s2pl;
                                }
                                location = Frame.LerpLoc(from, to, lerpAmount);
                                rotation = Frame.LerpRotation(fromRot, toRot, lerpAmount);
                                // Scales are blended before the 0.35 factor is applied, matching
                                // the unblended path.
                                partScale = Frame.LerpScale(part.scaling, nextPart.scaling, lerpAmount) * s2pl;
                            }
                        }
                        bool noShadow = false;
                        // Indices of 2000 or more refer to a frame of the other character's
                        // definition, offset by 2000.
                        if (part.idx >= 2000)
                        {
                            if (actorDef != null)
                            {
                                // Starts opposite to this call's face, and a part flip of 1
                                // inverts it again; the recursive call then inverts it once more.
                                int actorFace = 1 - face;
                                if (actorFace == 1)
                                {
                                    if (part.flip == 1)
                                    {
                                        actorFace = 1 - actorFace;
                                    }
                                }
                                else if (part.flip == 1)
                                {
                                    actorFace = 1 - actorFace;
                                }
                                this.CalculateShadows(location, actorFace, part.idx - 2000, actorDef, actorMeta, null, null, null, Game1.character[c.charUpdate.charGrab.grabbedByChar], -1);
                            }
                        }
                        else
                        {
                            // Any index of 1000 or more is skipped here, which already covers
                            // 1030.
                            if (part.idx - 1000 == 30 || part.idx >= 1000)
                            {
                                continue;
                            }
                            // Each group of 64 indices selects a texture sheet (head, torso,
                            // legs), and the group base is subtracted before the rectangle lookup;
                            // group 3 casts no shadow.
                            switch (part.idx / 64)
                            {
                                case 0:
                                    partRect = Game1.headTexMeta[(int)cMeta.headTex].GetRect(part.idx);
                                    break;
                                case 1:
                                    partRect = Game1.torsoTexMeta[(int)cMeta.torsoTex].GetRect(part.idx - 64);
                                    break;
                                case 2:
                                    partRect = Game1.legsTexMeta[(int)cMeta.legsTex].GetRect(part.idx - 128);
                                    break;
                                case 3:
                                    noShadow = true;
                                    break;
                            }
                            if (!noShadow)
                            {
                                Vector2 start = location;
                                Vector2 position = location;
                                position.Y = Game1.gameMap.CurMap().GetMaxY(start);
                                bool foundGround = false;
                                noShadow = false;
                                // Steps downward in 24 pixel increments up to 20 times, 480 pixels
                                // in all, until a collision marks ground.
                                for (int j = 0; j < 20; j++)
                                {
                                    position.Y += 24f;
                                    if (Game1.gameMap.CurMap().TestCol(position, false, true))
                                    {
                                        position.Y = Game1.gameMap.CurMap().GetMinY(position);
                                        foundGround = true;
                                        // If there is also collision 32 pixels above the ground
                                        // line, the spot is covered and no shadow is placed.
                                        if (!Game1.gameMap.CurMap().TestCol(position + new Vector2(0f, -32f)))
                                        {
                                            break;
                                        }
                                        noShadow = true;
                                        break;
                                    }
                                }
                                if (foundGround && !noShadow)
                                {
                                    float dropHeight = position.Y - start.Y;
                                    if (dropHeight < 200f)
                                    {
                                        float shadowAlpha = 1f;
                                        // Full strength up to a drop of 150, then a linear fade: a
                                        // drop of 175 gives (200 - 175) / 50 = 0.5, and 200 or
                                        // more gives no shadow.
                                        if (dropHeight > 150f)
                                        {
                                            shadowAlpha = (200f - dropHeight) / 50f;
                                        }
                                        // A part index of 16 or more falls outside the array; the
                                        // exception is logged and that part simply gets no shadow.
                                        try
                                        {
                                            this.charShadow[i].loc = position;
                                            // Size grows with rectangle width plus height and with
                                            // the summed scale, flattened to four times wider than
                                            // tall: a 64 by 64 part at scale 0.35 gives 128 × 0.7
                                            // × 0.015 = 1.344, so 0.269 by 0.067.
                                            this.charShadow[i].size = ((float)partRect.Width + (float)partRect.Height) * (partScale.X + partScale.Y) * new Vector2(0.2f, 0.05f) * 0.015f;
                                            this.charShadow[i].alpha = shadowAlpha;
                                        }
                                        catch (Exception ex)
                                        {
                                            Printf.WriteLine(ex.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.vis = true;
        }

        /// <summary>
        /// Draws each slot with positive alpha from the shared sprite sheet, centred on its ground
        /// point.
        /// </summary>
        public void DrawShadows(SpriteBatch spriteBatch)
        {
            if (!this.vis)
            {
                return;
            }
            lock (this.charShadow)
            {
                for (int i = 0; i < this.charShadow.Length; i++)
                {
                    if (this.charShadow[i].alpha > 0f)
                    {
                        // Source x alternates between 0 and 192 for each pair of parts, and every
                        // third part is flipped, so neighbouring parts show different shapes;
                        // opacity is 0.3 times the slot alpha.
                        spriteBatch.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(this.charShadow[i].loc, 1f), new Microsoft.Xna.Framework.Rectangle?(new Rectangle((i / 2) % 2 * 192, 448, 192, 192)), new Color(0f, 0f, 0f, 0.3f * this.charShadow[i].alpha), 0f, new Vector2(96f, 96f), this.charShadow[i].size * ScrollManager.cannedDepth[0], (i % 3 == 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 1f);
                    }
                }
            }
        }
    }
}
