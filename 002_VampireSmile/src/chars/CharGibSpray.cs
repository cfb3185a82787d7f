/*
 * Simulates and draws a trail of linked particles for a character's spray effect. The ring holds
 * 20 particles, and the spray type picks between blood, flame and squirt-gun behaviour. Add pushes
 * a particle onto a ring buffer at curGiblet. Update moves every particle whose frame is above
 * zero, with behaviour chosen by the spray type. The three draw methods walk the ring backwards
 * from the newest particle and stretch one sprite between each pair of neighbours. While a tether
 * point is passed in on each update, the newest segment starts at that point; when tethering
 * stops, Update adds one last particle there. Init restarts the trail, and Reset marks every
 * particle dead.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;
using IxdaRo.player;
using IxdaRo.chars;
using IxdaRo.sprites.gibs;
using IxdaRo.sprites;
using IxdaRo.gameRender;


namespace IxdaRo.chars
{
    public class CharGibSpray
    {
        /// <summary>
        /// Ring buffer of particles, filled with 20 instances by the constructor; Add reuses the
        /// slots in order as it advances curGiblet.
        /// </summary>
        Giblet[] giblet;
        /// <summary>
        /// Index of the newest particle; the draw methods start here and step backwards, wrapping
        /// from 0 to the last slot.
        /// </summary>
        int curGiblet;
        /// <summary>
        /// Number of ring slots the draw methods walk, capped at the array length; Init sets it
        /// back to zero.
        /// </summary>
        int gibletCount;
        /// <summary>
        /// Screen-space start of the first drawn segment while tethered, refreshed on every
        /// tethered update.
        /// </summary>
        Vector2 tetherVec;
        /// <summary>
        /// Last tether point seen; when tethering stops, Update adds a final particle here.
        /// </summary>
        Vector2 tetherGoal;
        bool tether;
        /// <summary>
        /// Cleared at the start of each Update and set again only if some particle still has a
        /// positive frame.
        /// </summary>
        public bool active;
        public bool justUpdated;
        /// <summary>
        /// Countdown set to a random 0.04 to 0.05 by Add and reduced by the frame time in Update;
        /// blood and weapon sprays clamp it to 0.02.
        /// </summary>
        public float addFrame;
        /// <summary>
        /// Passed on to the sprites spawned by the flame and squirt-gun branches.
        /// </summary>
        public int ID;

        /// <summary>
        /// Tethered update: the head segment is drawn from the given point, and the head particle
        /// targets it.
        /// </summary>
        public void Update(Vector2 tether, CharTrigs.SprayType sprayType, Character c)
        {
            Update(true, tether, sprayType, c);
        }

        /// <summary>
        /// Untethered update; if the previous update was tethered, this one adds the release
        /// particle.
        /// </summary>
        public void Update(CharTrigs.SprayType sprayType, Character c)
        {
            Update(false, new Vector2(), sprayType, c);
        }

        void Update(bool istether, Vector2 tetherVec, CharTrigs.SprayType sprayType, Character c)
        {
            active = false;
            // Caps the remaining countdown at 0.02 for blood and weapon sprays, whatever value Add
            // set.
            if (sprayType == CharTrigs.SprayType.Blood || sprayType == CharTrigs.SprayType.WeaponSpray)
            {
                if (addFrame > 0.02f)
                {
                    addFrame = 0.02f;
                }
            }

            // Stops decrementing once the countdown is below zero, so it settles just under zero:
            // 0.01 minus a 0.016 frame gives -0.006, and it stays there.
            if (addFrame >= 0.0f)
                addFrame -= FMan.frameTime;
            //update tether
            if (istether)
            {
                // Both fields take the new point so that the draw methods and the release step
                // agree on where the tether ends.
                tether = true;
                tetherGoal = tetherVec;
                this.tetherVec = tetherVec;
            }
            else if (tether)
            {
                tether = false;
                // Release particle: placed at the last tether point and given the head particle's
                // trajectory plus a random offset of up to 100 on each axis.
                Add(tetherGoal, giblet[curGiblet].traj + Rand.GetRandomVec2(-100, 100, -100, 100));
            }
            for (int i = 0; i < giblet.Length; i++)
            {
                //update
                if (giblet[i].frame > 0)
                {
                    // Kept to detect when frame crosses a quantisation step in the dragon-flame
                    // and blood branches below.
                    float prevFrame = giblet[i].frame;
                    if (sprayType == CharTrigs.SprayType.Flame || sprayType == CharTrigs.SprayType.NullFlame || sprayType == CharTrigs.SprayType.DragonFlame ||
                        sprayType == CharTrigs.SprayType.NullDragonFlame)
                    {
                        // Null flame on a non-giant character passes -100 where the other flames
                        // pass -1200. The last argument is the tether point for the head particle
                        // while tethered, otherwise the position from GetNext.
                        if (sprayType == CharTrigs.SprayType.NullFlame && !c.GetMeta().isGiant)
                            giblet[i].Update(-100, c.ID, istether && i == curGiblet ? tetherVec : GetNext(giblet, i));
                        else
                        {
                            giblet[i].Update(-1200, c.ID, istether && i == curGiblet ? tetherVec : GetNext(giblet, i));
                        }
                        //add bounce!
                        if (Game1.gameMap.CurMap().TestCol(giblet[i].loc))
                        {
                            // On contact, vertical speed is reversed and cut to a tenth while
                            // horizontal speed keeps 80%, so a trajectory of (200, 300) becomes
                            // (160, -30).
                            giblet[i].traj.Y *= -0.1f;
                            giblet[i].traj.X *= 0.8f;
                        }
                        if (sprayType == CharTrigs.SprayType.Flame || sprayType == CharTrigs.SprayType.DragonFlame)
                        {
                            // Only particles whose frame is still above 0.4 spawn sprite 12, and
                            // it moves opposite to the particle.
                            if (giblet[i].frame > 0.4f)
                            {
                                Game1.spriteMan.AddSprite(12, giblet[i].loc, -giblet[i].traj, 0f, 86, ID);
                            }
                        }

                        // Fires each time frame crosses a multiple of 0.025, for example going
                        // from 0.51 (step 20) to 0.49 (step 19). Each crossing spawns two sprites
                        // within 50 units, with a fourth argument of (frame - 0.3) * 1.5, which is
                        // 0.3 at frame 0.5.
                        if (sprayType == CharTrigs.SprayType.DragonFlame && giblet[i].frame > 0.4 &&
                            (int)(giblet[i].frame * 40) !=
                            (int)(prevFrame * 40))
                        {
                            for (int e = 0; e < 2; e++)
                                Game1.spriteMan.AddSprite(66, giblet[i].loc + Rand.GetRandomVec2(-50, 50, -50, 50), new Vector2(0, 0),
                                    (giblet[i].frame - 0.3f) * 1.5f, Rand.GetRandomInt(0, 3), 0);
                        }
                    }

                    else if (sprayType == CharTrigs.SprayType.SquirtGun)
                    {
                        // Squirt-gun particles pass 800, where the other branches pass 1200 or
                        // -1200.
                        giblet[i].Update(800, c.ID, istether && i == curGiblet ? tetherVec : GetNext(giblet, i));
                        if (Game1.gameMap.CurMap().TestCol(giblet[i].loc))
                        {
                            // Terrain contact drains frame fifty times faster than the constant
                            // 0.4 decay below, so a particle touching the map dies within a few
                            // updates.
                            giblet[i].frame -=
                                FMan.frameTime * 20;
                        }
                        giblet[i].frame -=
                            FMan.frameTime * 0.4f;
                        if (giblet[i].frame > 0.4f)
                        {
                            Game1.spriteMan.AddSprite(12, giblet[i].loc, new Vector2(), 0, 118, ID);
                        }
                    }
                    else
                    {
                        // The remaining types use the overload that takes an extra 1.8 argument.
                        giblet[i].Update(1200, c.ID, 1.8f, istether && i == curGiblet ? tetherVec : GetNext(giblet, i));
                        if (Game1.gameMap.CurMap().TestCol(giblet[i].loc))
                        {
                            // Terrain contact drains frame at 4 per unit of frame time.
                            giblet[i].frame -=
                                FMan.frameTime * 4;
                        }

                        if (sprayType == CharTrigs.SprayType.Blood || sprayType == CharTrigs.SprayType.WeaponSpray)
                        {
                            giblet[i].frame -=
                                FMan.frameTime * 0.4f;
                        }
                        // Each live particle has a 10% chance per update to leave wall blood at
                        // its position.
                        if (Rand.CoinToss(0.1f))
                            Game1.spriteMan.AddWallblood(giblet[i].loc);

                        if (sprayType == CharTrigs.SprayType.Blood || sprayType == CharTrigs.SprayType.Giantblood)
                        {
                            // Same step test as the dragon flame, but with 30 steps per unit of
                            // frame and an extra 10% coin toss.
                            if ((int)(prevFrame * 30) !=
                                (int)(giblet[i].frame * 30) &&
                                Rand.CoinToss(0.1f))
                                Game1.spriteMan.AddSprite(7, giblet[i].loc, giblet[i].traj * 0.1f, 1, -1, c.ID);
                        }
                        // Checks character slots 0 and 1. A particle stains a character when it is
                        // within 50 of the character's X and its Y lies between 100 less than the
                        // character's Y and that Y.
                        for (int p = 0; p < 2; p++)
                        {
                            if (Game1.character[p].exists)
                            {
                                Vector2 charLoc =
                                    Game1.character[p].charUpdate.loc;
                                if (giblet[i].loc.X > charLoc.X - 50 &&
                                    giblet[i].loc.X < charLoc.X + 50 &&
                                    giblet[i].loc.Y > charLoc.Y - 100 &&
                                    giblet[i].loc.Y < charLoc.Y)
                                {
                                    Game1.character[p].charUpdate.StainBody(0);
                                }
                            }
                        }
                    }
                    active = true;
                }
            }
        }

        /// <summary>
        /// Follows array order rather than ring order: slot i gets the position of slot i+1. The
        /// last slot has no successor and gets the fixed point (-1000, -1000).
        /// </summary>
        Vector2 GetNext(Giblet[] giblet, int i)
        {
            if (i < giblet.Length - 1)
                return giblet[i + 1].loc;
            else
                return new Vector2(-1000f, -1000f);
        }

        /// <summary>
        /// Draws one stretched sprite per segment between consecutive particles, newest first.
        /// Every visited point is also passed to the thresh renderer, and thresh doubles the alpha
        /// of the default mode.
        /// </summary>
        internal void Draw(SpriteBatch sprite, CharTrigs.SprayType sprayType, bool thresh)
        {
            int start = 0;

            //draw tether string if any (in screenspace)

            Vector2 prev = ScrollManager.GetScreenLoc(giblet[curGiblet].loc, 1f);
            GameRender.threshRender.AddPoint(prev, 10.0f);

            int idx = curGiblet;
            // With a tether, the walk starts one slot past the head so the first backward step
            // lands on it, and gibletCount segments are drawn from the tether point. Without one,
            // start = 1 gives gibletCount - 1 segments. For example, with head 5 and count 3, an
            // untethered draw covers 5-4 and 4-3, and a tethered draw covers tether-5, 5-4 and
            // 4-3.
            if (tether)
            {
                idx = (idx + 1) % giblet.Length;
                prev = ScrollManager.GetScreenLoc(tetherVec, 1f);
            }
            else
                start = 1;

            //////////////

            Vector2 cur = prev;

            float scale = 1f;

            // The first statement steps idx back by one with wraparound; adding Length - 1 avoids
            // a negative modulo, so 0 becomes 19.
            for (int n = start; n < gibletCount; n++)
            {
                //loop backwards through list
                idx = (idx + (giblet.Length - 1)) % giblet.Length;

                //draw from the current "click" to the previous and on...
                cur = ScrollManager.GetScreenLoc(giblet[idx].loc, 1f);

                GameRender.threshRender.AddPoint(cur, 10.0f);

                // Blood gets a thinner, fainter band than the other types; weapon spray overrides
                // both values below.
                float height =
                    sprayType == CharTrigs.SprayType.Blood ? 1.2f :
                    2.8f;
                float alpha =
                    sprayType == CharTrigs.SprayType.Blood ? 0.4f :
                    0.6f;

                // Segment length in screen space; it drives the sprite's X scale and the ratio
                // caps below.
                float dist = (prev - cur).Length();

                int srcY = sprayType == CharTrigs.SprayType.Blood ? 1024 : 960;
                if (sprayType == CharTrigs.SprayType.WeaponSpray)
                {
                    srcY = 960;
                    height = 1;
                    alpha = 0.3f;
                }

                // Caps height * depth / dist at 0.05. With dist 40 and depth 1, height is limited
                // to 2, so giant blood's 2.8 becomes 2. The dist > 0 test keeps the division
                // defined when two points coincide.
                if (sprayType == CharTrigs.SprayType.Giantblood && dist > 0)
                {
                    var depth = ScrollManager.cannedDepth[0];
                    var ratio = height * depth / dist;

                    float maxRatio = 0.05f;
                    if (ratio > maxRatio)
                    {
                        ratio = maxRatio;
                        height = ratio * dist / depth;
                    }
                }

                // Blood uses the same 0.05 cap; at depth 1, its 1.2 height only shrinks on
                // segments shorter than 24.
                if (sprayType == CharTrigs.SprayType.Blood && dist > 0)
                {
                    var bloodDepth = ScrollManager.cannedDepth[0];
                    var bloodRatio = height * bloodDepth / dist;

                    float bloodMaxRatio = 0.05f;
                    if (bloodRatio > bloodMaxRatio)
                    {
                        bloodRatio = bloodMaxRatio;
                        height = bloodRatio * dist / bloodDepth;
                    }
                }

                // Three drawing modes, in priority order: the PRETTYPRINCESS difficulty, then a
                // positive goryoAlpha, then the default shaded mode. With scale 1, (prev + cur) /
                // 2 is the segment midpoint, and the height term grows as frame falls below 0.95.
                if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
                {
                    // Chooses one of three source rows 32 pixels apart using idx % 3; the X scale
                    // is dist / 40.
                    sprite.Draw(Game1.spritesTex, (prev + cur) / (scale * 2),
                        new Rectangle(1025, 961 - (idx % 3) * 32, 62, 30),
                        new Color(1.0f, 1.0f, 1.0f, giblet[idx].frame * alpha * 0.8f),
                        giblet[idx].rotation, new Vector2(31f, 15f),
                        new Vector2(dist / 40, height * ScrollManager.cannedDepth[0] *
                        (0.95f - giblet[idx].frame)) / scale, SpriteEffects.None, 1f);
                }
                else if (Game1.gameMap.goryoAlpha > 0)
                {
                    sprite.Draw(Game1.spritesTex, (prev + cur) / (scale * 2),
                        new Rectangle(512, 960, 128, 64),
                        new Color(1.0f, 1.0f, 1.0f, giblet[idx].frame * alpha * 0.9f),
                        giblet[idx].rotation, new Vector2(64f, 32f),
                        new Vector2(dist / 110, height * ScrollManager.cannedDepth[0] *
                        (0.95f - giblet[idx].frame) * 0.6f) / scale, SpriteEffects.None, 1f);
                }
                else
                {
                    // Default mode: shade starts at bloodR and loses whatever frame exceeds 0.5,
                    // so bloodR 0.8 at frame 0.9 gives 0.4. Segments whose shade reaches zero are
                    // skipped.
                    float shade = GameRender.bloodR;
                    //popback alpha
                    if (giblet[idx].frame > 0.5f)
                    {
                        shade -= (giblet[idx].frame - 0.5f);
                        if (shade < 0)
                            shade = 0;
                    }

                    if (shade > 0)
                    {
                        // Cycles through four 96-pixel source cells using idx % 4. Alpha is frame
                        // * alpha * 5, doubled when thresh is set; blood at frame 0.3 gives 0.6.
                        sprite.Draw(Game1.spritesTex, (prev + cur) / (scale * 2),
                            new Rectangle(idx % 4 * 96, srcY, 96, 64),
                            new Color(shade, shade, shade,
                            giblet[idx].frame * alpha * 5 * (thresh ? 2 : 1)),
                            giblet[idx].rotation, new Vector2(48f, 32f),
                            new Vector2(dist / 80, height * ScrollManager.cannedDepth[0] *
                            (0.95f - giblet[idx].frame)) / scale, SpriteEffects.None, 1f);
                    }
                }

                // The current point becomes the start of the next, older segment.
                prev = cur;
            }
        }

        /// <summary>
        /// Walks the ring exactly as Draw does but shapes each segment for a water stream; refract
        /// chooses a two-layer translucent pass over the single white pass.
        /// </summary>
        internal void DrawSquirtGun(SpriteBatch sprite, CharTrigs.SprayType sprayType, bool refract
            )
        {
            int start = 0;

            //draw tether string if any (in screenspace)
            Vector2 prev = ScrollManager.GetScreenLoc(giblet[curGiblet].loc, 1f);

            int idx = curGiblet;
            if (tether)
            {
                idx++;
                idx %= giblet.Length;
                prev = ScrollManager.GetScreenLoc(tetherVec, 1f);
            }
            else
                start = 1;

            //////////////

            Vector2 cur = prev;
            // Each loop begins with a wrapping decrement; adding Length before the modulo keeps
            // idx from going negative.
            for (int n = start; n < gibletCount; n++)
            {
                //loop backwards through list
                idx--;
                idx += giblet.Length;
                idx %= giblet.Length;

                //draw from the current "click" to the previous and on...
                cur =
                    ScrollManager.GetScreenLoc(giblet[idx].loc, 1f);

                // Brightness rises with frame: frame 0.3 gives 0, and frame 1.0 gives about 0.67.
                float shade = (giblet[idx].frame - 0.3f) * 0.95f;

                // Thickness grows as frame falls below 0.85; above 4 it folds back as 8 - height,
                // so 5 becomes 3 and 8 becomes 0.
                float height = 1f * ScrollManager.cannedDepth[0] * (0.85f - giblet[idx].frame);
                if (height > 4)
                    height = 8 - height;

                // Length is the distance divided by 120. It is tapered by frame * 4 once frame is
                // under 0.25 (frame 0.1 keeps 40%) and capped at 80.
                float length = (prev - cur).Length() / 120;
                if (giblet[idx].frame < 0.25f)
                    length *= giblet[idx].frame * 4;

                if (length > 80)
                    length = 80;

                // Keeps the sprite from being much thicker than it is long by reducing height to
                // length / 0.4; length 0.2 with height 1 gives height 0.5.
                if (length < height * 0.4f)
                {
                    height *= length / (height * 0.4f);
                }

                // Refract draws a wide faint layer and a narrow brighter core in the shade colour;
                // otherwise a single white sprite uses shade as its alpha.
                if (refract)
                {
                    sprite.Draw(Game1.spritesTex, (prev + cur) / 2,
                        new Rectangle((idx % 4) * 128 + 512, 960, 128, 64),
                        new Color(shade, shade, shade, 0.2f), giblet[idx].rotation,
                        new Vector2(64f, 32f), new Vector2(length, height * 0.5f), SpriteEffects.None, 1f);
                    sprite.Draw(Game1.spritesTex, (prev + cur) / 2,
                        new Rectangle((idx % 4) * 128 + 512, 960, 128, 64),
                        new Color(shade, shade, shade, 0.5f), giblet[idx].rotation,
                        new Vector2(64f, 32f), new Vector2(length, height * 0.15f), SpriteEffects.None, 1f);
                }
                else
                {
                    sprite.Draw(Game1.spritesTex, (prev + cur) / 2,
                        new Rectangle((idx % 4) * 128 + 512, 960, 128, 64),
                        new Color(1.0f, 1.0f, 1.0f, shade), giblet[idx].rotation,
                        new Vector2(64f, 32f), new Vector2(length, height * 0.6f), SpriteEffects.None, 1f);
                }

                prev = cur;
            }
        }

        /// <summary>
        /// Same backward walk as Draw. Each segment is tinted by its frame, and a post-glow is
        /// queued at the tether point and at hot segment midpoints.
        /// </summary>
        internal void DrawFlame(SpriteBatch sprite, CharTrigs.SprayType sprayType)
        {
            int start = 0;

            //draw tether string if any (in screenspace)
            Vector2 prev = ScrollManager.GetScreenLoc(giblet[curGiblet].loc, 1f);

            int idx = curGiblet;
            if (tether)
            {
                idx++;
                idx %= giblet.Length;
                prev = ScrollManager.GetScreenLoc(tetherVec, 1f);
                // The tether point glows on every draw, with a random 0.1 to 1.1 as the sixth
                // argument.
                PostGlowMgr.AddGlow(ScrollManager.GetScreenLoc(tetherVec, 1f),
                    1.0f, 0.8f, 0.6f, 0.3f, Rand.GetRandomFloat(0.1f, 1.1f), 0.0f);
            }
            else
                start = 1;

            //////////////

            Vector2 cur = prev;
            for (int n = start; n < gibletCount; n++)
            {
                //loop backwards through list
                idx--;
                idx += giblet.Length;
                idx %= giblet.Length;

                //draw from the current "click" to the previous and on...
                cur =
                    ScrollManager.GetScreenLoc(giblet[idx].loc, 1f);

                // Colour moves from white-hot to red as frame falls. Frame 0.8 gives r 1.2, g 1.0,
                // b 0.8; frame 0.4 gives r 0.6, g 0.2, b 0 after the clamps.
                float r = giblet[idx].frame * 1.5f;
                float g = (giblet[idx].frame - 0.3f) * 2f;
                float b = (giblet[idx].frame - 0.6f) * 4f;

                if (g < 0) g = 0;
                if (b < 0) b = 0;

                // glow is taken before the fold below, so it is positive only when 5 * depth *
                // (0.85 - frame) exceeds 4.
                float height = 5 * ScrollManager.cannedDepth[0] * (0.85f - giblet[idx].frame);
                float glow = height - 4;

                if (height > 4)
                    height = 8 - height;

                float length = (prev - cur).Length() / 120;
                if (giblet[idx].frame < 0.25f)
                    length *= giblet[idx].frame * 4;

                if (length > 80)
                    length = 80;

                if (length < height * 0.4f)
                {
                    height *= length / (height * 0.4f);
                }

                // Dragon flames swap the red and blue formulas, giving a blue-hot colour, and the
                // non-null dragon flame is 2.5 times thicker.
                if (sprayType == CharTrigs.SprayType.DragonFlame ||
                    sprayType == CharTrigs.SprayType.NullDragonFlame)
                {
                    if (sprayType == CharTrigs.SprayType.DragonFlame)
                        height *= 2.5f;

                    b = giblet[idx].frame * 1.5f;
                    g = (giblet[idx].frame - 0.3f) * 2f;
                    r = (giblet[idx].frame - 0.6f) * 4f;
                }
                Vector2 mid = (prev + cur) / 2;

                sprite.Draw(Game1.spritesTex, mid,
                    new Rectangle((idx % 4) * 128 + 512, 960, 128, 64),
                    new Color(r, g, b, 0.7f), giblet[idx].rotation,
                    new Vector2(64f, 32f), new Vector2(length, height), SpriteEffects.None, 1f);

                // Glow fades out once frame drops below 0.1 (frame 0.05 halves it) and is queued
                // only above 0.1; the null variants glow at a quarter of the strength.
                if (glow > 0)
                {
                    if (giblet[idx].frame < 0.1f)
                        glow *= giblet[idx].frame * 10;
                    if (glow > 0.1f)
                    {
                        float glowScale =
                            sprayType ==
                            CharTrigs.SprayType.NullFlame ||
                            sprayType ==
                            CharTrigs.SprayType.NullDragonFlame ?
                            0.25f : 1f;

                        PostGlowMgr.AddGlow(mid, r, g, b,
                            glow * 0.95f * glowScale, Rand.GetRandomFloat(0.1f, 1.1f), 0.0f);
                    }
                }

                prev = cur;
            }
        }

        /// <summary>
        /// Allocates all 20 particles once; ID is forwarded to the spawned sprites.
        /// </summary>
        public CharGibSpray(int ID)
        {
            this.ID = ID;

            giblet = new Giblet[20];
            for (int i = 0; i < giblet.Length; i++)
                giblet[i] = new Giblet();
        }

        /// <summary>
        /// Pushes a particle onto the ring. If the ring is not empty and the head's frame is
        /// already below 0.7, that head is killed by zeroing its frame and skipped, so the new
        /// particle lands two slots on. Example: head 3 at frame 0.5 is cleared, the old trajectory
        /// is read from slot 4, and slot 5 becomes the head.
        /// </summary>
        public void Add(Vector2 loc, Vector2 traj)
        {
            if (giblet[curGiblet].frame <
                0.7f && gibletCount > 0)
            {
                giblet[curGiblet].frame =
                    0;
                curGiblet++;
                curGiblet %= giblet.Length;
            }

            Vector2 prevTraj = giblet[curGiblet].traj;
            curGiblet++;
            curGiblet %= giblet.Length;
            // The count stops at 20; after that, the oldest slot is overwritten.
            if (gibletCount <
                giblet.Length)
            {
                gibletCount++;
            }

            // Averaging with the trajectory read from the previous slot smooths the direction:
            // (100, 0) and (0, 100) give (50, 50).
            traj = (prevTraj + traj) / 2;

            giblet[curGiblet].Snap(loc, traj);
            addFrame = Rand.GetRandomFloat(0.04f, 0.05f);
        }

        /// <summary>
        /// Restarts the trail at loc. It resets both tether points and sets the count to zero, so
        /// Add skips its kill step, then marks the spray active until the next Update recomputes
        /// it.
        /// </summary>
        public void Init(Vector2 loc, Vector2 traj)
        {
            tetherVec = tetherGoal = loc;
            gibletCount = 0;
            Add(loc, traj);
            active = true;

            addFrame = Rand.GetRandomFloat(0.04f, 0.05f);
        }

        internal void Reset()
        {
            active = false;

            // A frame of -1 fails the frame > 0 test in Update, so no particle moves or keeps the
            // spray active; gibletCount and curGiblet keep their values.
            for (int i = 0; i < giblet.Length; i++)
                giblet[i].frame = -1;
        }
    }
}
