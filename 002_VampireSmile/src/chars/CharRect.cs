/*
 * Builds up to sixteen square hit boxes for an animated character from the parts of its current
 * animation frame, and lets other code test points against them, measure them and draw them. An
 * UpdateRects overload first zeroes every box width. It then turns each frame part with an index
 * from 0 to 999 into a square, sized from that part's source rectangle in a texture sheet and
 * centred on the part's pivot. The seven-argument overload can also interpolate each part toward a
 * following frame. CheckHit and GetSize only look at boxes whose width is above zero, so
 * rebuilding before querying keeps them current.
 */
using Microsoft.Xna.Framework;
using IxdaRo;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using director;
using xCharEdit;
using xCharEdit.Character;
using IxdaRo.eightbit;
using IxdaRo.chars.update;
using Microsoft.Xna.Framework.GamerServices;
using IxdaRo.maps;


namespace IxdaRo.chars
{
    public class CharRect
    {

        public enum RectHitType
        {
            None = 0,
            Normal = 1,
            MetalLegs = 2
        }


        /// <summary>
        /// Slot i holds the box for frame part i; a width of zero marks the slot as unused.
        /// </summary>
        public Rectangle[] hitRect;
        /// <summary>
        /// Holds the texture sheet number (part index divided by 64) that produced each slot's box.
        /// CheckHit returns this value, not a RectHitType value.
        /// </summary>
        public int[] rectType;

        /// <summary>
        /// Width and height of all active boxes, measured by the first rebuild that finds
        /// baseSize.X at or below zero, and left unchanged after that.
        /// </summary>
        public Vector2 baseSize;

        public CharRect()
        {
            // Rectangle is a struct, so every slot starts at zero size and counts as inactive
            // until a rebuild fills it.
            hitRect = new Rectangle[16];
            for (int i = 0; i < hitRect.Length; i++)
            {
                hitRect[i] = new Rectangle();
            }
            rectType = new int[16];
        }

        /// <summary>
        /// Draws each active box as a half-transparent red square by stretching the 1x1 nullTex.
        /// The world corner goes through ScrollManager.GetScreenLoc, and the size is multiplied by
        /// cannedDepth[0].
        /// </summary>
        public void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < hitRect.Length; i++)
            {
                if (hitRect[i].Width > 0)
                {
                    sprite.Draw(Game1.nullTex, ScrollManager.GetScreenLoc(
                        new Vector2(hitRect[i].X, hitRect[i].Y),1), new Rectangle(0, 0, 1, 1), new Color(1, 0, 0, 0.5f), 0f, new Vector2(0, 0), (new Vector2(hitRect[i].Width, hitRect[i].Height))*ScrollManager.cannedDepth[0], SpriteEffects.None, 1);

                }
            }
        }

        /// <summary>
        /// Returns the width and height of the bounding box around the boxes, with min and max
        /// seeded from slot 0. For example, boxes at (0,0,10,10) and (20,5,10,10) give min (0,0),
        /// max (30,15) and a result of (30,15).
        /// </summary>
        public Vector2 GetSize()
        {
            Vector2 min = new Vector2(hitRect[0].X, hitRect[0].Y);
            Vector2 max = new Vector2(hitRect[0].Right, hitRect[0].Bottom);
            for (int i = 0; i < hitRect.Length; i++)
            {
                if (hitRect[i].Width > 0)
                {
                    if (hitRect[i].Left < min.X)
                    {
                        min.X = hitRect[i].Left;
                    }
                    if (hitRect[i].Right > max.X)
                    {
                        max.X = hitRect[i].Right;
                    }

                    if (hitRect[i].Top < min.Y)
                    {
                        min.Y = hitRect[i].Top;
                    }
                    if(hitRect[i].Bottom > max.Y)
                    {
                        max.Y = hitRect[i].Bottom;
                    }
                }
            }
            return new Vector2(max.X - min.X, max.Y - min.Y);
        }





        //non-pixel specific rect detection
        public int CheckHit(Vector2 loc, bool wide)
        {
            // Same test with no extra player width added to the buffer.
            return CheckHit(loc, wide, 0);
        }
        public int CheckHit(Vector2 loc, bool wide, int playercol)
        {
            int x = (int)loc.X;
            int y = (int)loc.Y;

            // The buffer widens boxes only horizontally, on both sides: wide adds 50 and playercol
            // adds more. For example, a box with X=100 and width 20, with wide true and playercol
            // 10, accepts x strictly between 40 and 180. The vertical edges stay strict.
            int buffer = wide == true ? 50 : 0 ; 
            buffer += playercol;
            for (int i = 0; i < hitRect.Length; i++)
            {
                if (hitRect[i].Width > 0)
                {
                    // Comparisons are strict, so a point exactly on an edge misses. Where boxes
                    // overlap, the lowest slot wins.
                    if (x > hitRect[i].X - buffer && y > hitRect[i].Y && x < hitRect[i].Right + buffer && y < hitRect[i].Bottom)
                    {
                        return rectType[i];
                    }
                }
            }


            return -1; //none
        } //end CheckHit()

        /// <summary>
        /// Rebuilds the boxes for frame frameIdx. When next is above -1, it blends each part that
        /// can be interpolated toward the same part in frame next, using the character's progress
        /// through its current key frame. For a puppeteer it also records finger positions on the
        /// game map.
        /// </summary>
        public void UpdateRects(Vector2 loc, float scale, int face, int frameIdx, Character c, int ID, int next)
        {
            // When the definition is null, the method returns before clearing, so the previous
            // boxes stay in place.
            CharDef d = Game1.charDef[c.cDef];
            int fingerIdx = 0;

            // After this flip, face 0 means the character is drawn mirrored.
            face = 1 - face;

            Rectangle fRect = new Rectangle();

            if (d == null)
            {
                return;
            }
            xCharEdit.Character.Frame f = d.GetFrame(frameIdx);
            // Clearing every slot first leaves slots past the part count, or slots of skipped
            // parts, inactive.
            for (int i = 0; i < hitRect.Length; i++)
            {
                hitRect[i].Width = 0;
            }

            for (int i = 0; i < f.GetPartArray().Length; i++)
            {
                xCharEdit.Character.Frame.Part part = f.GetPart(i);
                if (part.idx > -1 && part.idx < 1000)
                {
                    fRect.Width = 0;

                    float rot = part.rotation;
                    Vector2 piv = part.location * scale + loc;
                    Vector2 scaling = part.scaling * scale;
                    // Mirrors the pivot about loc. For example, loc.X 100, location.X 10 and scale
                    // 2 give 120, and the subtraction turns that into 80.
                    if (face == 0)
                    {
                        rot = -rot;
                        piv.X -= part.location.X * scale * 2;
                    }

                    if(next > -1)
                    {
                        //need to lerp if possible
                        xCharEdit.Character.Frame next_frame = d.GetFrame(next);
                        if(xCharEdit.Character.Frame.CanLerp(f, next_frame, i))
                        {
                            var nextpart = next_frame.GetPart(i);

                            //lerping it is then.
                            Animation curAnim = d.GetAnimation(c.charAnim.anim);
                            xCharEdit.Character.KeyFrame curKey = curAnim.GetKeyFrame(c.charAnim.GetKey());
                            // Fraction of the current key frame that has elapsed; for example,
                            // frame 3 of a 6-frame key gives 0.5.
                            float lerped_time = c.charAnim.frame / curKey.duration;

                            if(MainPlayer.uberDyingFrame >= 1f && Game1.gameMap.lichFreakoutMode == true)
                            {
                                //nullify floating point error during dying lich fight to prevent hitrect desync
                                float nulled_time = (int)(lerped_time * curKey.duration);
                                lerped_time = nulled_time / curKey.duration;
                            }

                            Vector2 oldLoc = part.location;
                            Vector2 newLoc = nextpart.location;

                            float oldRot = part.rotation;
                            float newRot = nextpart.rotation;
                            if(face == 0)
                            {
                                oldRot = -oldRot;
                                newRot = -newRot;

                                // Here the locations are mirrored unscaled, and scale is applied
                                // after the blend, so both frames flip around the same origin as
                                // the non-interpolated path.
                                oldLoc.X -= (part.location.X * 2);
                                newLoc.X -= (nextpart.location.X * 2);
                            }

                            piv = (xCharEdit.Character.Frame.LerpLoc(oldLoc, newLoc, lerped_time) * scale) + loc;
                            rot = xCharEdit.Character.Frame.LerpRotation(oldRot, newRot, lerped_time);
                            // The blended scaling replaces the one computed above, so the box size
                            // follows the interpolation too.
                            scaling = xCharEdit.Character.Frame.LerpScale(part.scaling, nextpart.scaling, lerped_time) * scale;
                        }
                    }

                    // Odd part indices in the 128–191 range store their pivots in fingerVec, in
                    // part order. fingerIdx restarts at zero on every call, and at most four are
                    // kept.
                    if (c.GetMeta().isPuppeteer)
                    {
                        Game1.gameMap.isPuppeteer = true;
                        if(part.idx / 64 == 2 && (part.idx %2 == 1))
                        {
                            if(fingerIdx < 4)
                            {
                                Game1.gameMap.fingerVec[fingerIdx] = piv;
                                fingerIdx++;
                            }
                        }
                    }

                    // Every 64 indices select one sheet, and subtracting the sheet's base gives
                    // the rectangle index within it. For example, part index 130 gives sheet 2 and
                    // local rectangle 2.
                    int texIdx = part.idx / 64;
                    var meta = c.GetMeta();
                    switch (texIdx)
                    {
                        case 0:
                            {
                                fRect = Game1.headTexMeta[meta.headTex].GetRect(part.idx);
                                break;
                            }
                        case 1:
                            {
                                fRect = Game1.torsoTexMeta[meta.torsoTex].GetRect(part.idx - 64);
                                break;
                            }
                        case 2:
                            {
                                fRect = Game1.legsTexMeta[meta.legsTex].GetRect(part.idx - 128);
                                break;
                            }
                        case 3:
                            {
                                fRect = Game1.weaponTexMeta[meta.weapTex].GetRect(part.idx - 192);
                                break;
                            }
                        case 4:
                            {
                                fRect = Game1.auxTexMeta[meta.weapTex].GetRect(part.idx - 256);
                                break;
                            }
                    }

                    // The box is a square whose side is the mean of the source width and height,
                    // times 0.7 of the mean part scale. For example, a 40x20 source at scaling
                    // (1,1) gives (30 * 0.7) = 21. X is then piv.X minus 10, because 21/2
                    // truncates to 10.
                    float averageScale = (scaling.X + scaling.Y) / 2;

                    hitRect[i] = fRect;
                    hitRect[i].Width = (hitRect[i].Width + hitRect[i].Height) / 2;
                    averageScale *= 0.7f;
                    hitRect[i].Width = (int)(hitRect[i].Width * averageScale);
                    hitRect[i].Height = hitRect[i].Width;
                    hitRect[i].X = (int)(piv.X) - hitRect[i].Width / 2;
                    hitRect[i].Y = (int)(piv.Y) - hitRect[i].Height / 2;
                    rectType[i] = texIdx;
                    // Characters flagged isNoLegs keep their leg parts on screen but get no leg
                    // hit boxes.
                    if (texIdx == 2 && meta.isNoLegs == true)
                    {
                        hitRect[i].Width = 0;
                    }
                }
            }

            if(baseSize.X <= 0)
            {
                baseSize = GetSize();
            }


        }



        /// <summary>
        /// Same rebuild as the overload above, but with no interpolation toward a following frame
        /// and no puppeteer finger tracking.
        /// </summary>
        public void UpdateRects(Vector2 loc, float scale, int face, int frameIdx, Character c, int ID)
        {
            CharDef d = Game1.charDef[c.cDef];

            // After this flip, face 0 means mirrored, matching the other overload.
            face = 1 - face;

            Rectangle fRect = new Rectangle();

            if (d == null)
            {
                return;
            }
            xCharEdit.Character.Frame f = d.GetFrame(frameIdx);
            // Zero every width so unused or skipped slots drop out of CheckHit and GetSize.
            for (int i = 0; i < hitRect.Length; i++)
            {
                hitRect[i].Width = 0;
            }

            for (int i = 0; i < f.GetPartArray().Length; i++)
            {
                xCharEdit.Character.Frame.Part part = f.GetPart(i);
                if (part.idx > -1 && part.idx < 1000)
                {
                    fRect.Width = 0;

                    float rot = part.rotation;
                    Vector2 piv = part.location * scale + loc;
                    Vector2 scaling = part.scaling * scale;
                    if (face == 0)
                    {
                        rot = -rot;
                        piv.X -= part.location.X * scale * 2;
                    }

                    int texIdx = part.idx / 64;
                    var meta = c.GetMeta();
                    switch (texIdx)
                    {
                        case 0:
                            {
                                fRect = Game1.headTexMeta[meta.headTex].GetRect(part.idx);
                                break;
                            }
                        case 1:
                            {
                                fRect = Game1.torsoTexMeta[meta.torsoTex].GetRect(part.idx - 64);
                                break;
                            }
                        case 2:
                            {
                                fRect = Game1.legsTexMeta[meta.legsTex].GetRect(part.idx - 128);
                                break;
                            }
                        case 3:
                            {
                                fRect = Game1.weaponTexMeta[meta.weapTex].GetRect(part.idx - 192);
                                break;
                            }
                        case 4:
                            {
                                fRect = Game1.auxTexMeta[meta.weapTex].GetRect(part.idx - 256);
                                break;
                            }
                    }

                    float averageScale = (scaling.X + scaling.Y) / 2;

                    // Same square sizing as the other overload: the mean of the source sides,
                    // times 0.7 of the mean scale, centred on the pivot.
                    hitRect[i] = fRect;
                    hitRect[i].Width = (hitRect[i].Width + hitRect[i].Height) / 2; 
                    averageScale *= 0.7f;
                    hitRect[i].Width = (int)(hitRect[i].Width * averageScale);
                    hitRect[i].Height = hitRect[i].Width;
                    hitRect[i].X = (int)(piv.X) - hitRect[i].Width / 2;
                    hitRect[i].Y = (int)(piv.Y) - hitRect[i].Height / 2;
                    rectType[i] = texIdx;
                    // Leg boxes are disabled for characters without legs.
                    if (texIdx == 2 && meta.isNoLegs == true)
                    {
                        hitRect[i].Width = 0;
                    }
                }
            }

            // Captures the size only on the first rebuild after baseSize.X is at or below zero.
            if (baseSize.X <= 0)
            {
                baseSize = GetSize();
            }
        }



    }
}
