/*
 * Tracks grab state for one character and tests whether a character in the shared array can be
 * finished off by a saw, an execution or a grab attack. Each check scans the array for an existing
 * target in front of the caller, within a horizontal reach set by its location and facing. Each
 * check also applies health thresholds tied to the target's max hp and its metadata flags. The saw
 * and execution checks return false at once in arcade levels with the NomNom or CrackingSkull
 * special, and the execution check also honors the map's firstExe flag.
 */
namespace IxdaRo.chars
{
    public class CharGrab
    {
        /// <summary>
        /// Collapses the tracked Y range to one value by setting minY and maxY together.
        /// </summary>
        public void ResetYDif(float y)
        {
            this.minY = (this.maxY = y);
        }

        /// <summary>
        /// Sets grabbing when any existing character records ID as its grabber. The flag is cleared
        /// first, so it drops to false once no character does.
        /// </summary>
        public void CheckGrabbing(Character[] c, int ID)
        {
            this.grabbing = false;
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i].exists && c[i].charUpdate.charGrab.grabbedByChar > -1 && c[i].charUpdate.charGrab.grabbedByChar == ID)
                {
                    this.grabbing = true;
                }
            }
        }

        internal bool CheckSawKillable(CharUpdate charUpdate, Character[] cArray)
        {
            // Arcade levels with either of these two specials never allow a saw kill.
            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade && (Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == IxdaRo.levels.Level.ArcadeSpecial.NomNom || Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == IxdaRo.levels.Level.ArcadeSpecial.CrackingSkull))
            {
                return false;
            }
            for (int i = 0; i < cArray.Length; i++)
            {
                if (cArray[i].exists && cArray[i].charUpdate.state == CharUpdate.State.Grounded && cArray[i].GetSawable())
                {
                    // The kill threshold is a quarter of max hp, or half for sawer targets. With
                    // mhp 100, a target needs hp under 25, or under 50 if isSawer.
                    float killHp = cArray[i].charUpdate.mhp / 4f;
                    if (cArray[i].GetMeta().isSawer)
                    {
                        killHp = cArray[i].charUpdate.mhp / 2f;
                    }
                    // Face 1 searches toward larger X, and any other face value searches toward
                    // smaller X, both strictly within 150 units. Giants are excluded, and so are
                    // targets whose dyingFrame is above 0.
                    if (charUpdate.face == 1)
                    {
                        if (cArray[i].charUpdate.loc.X > charUpdate.loc.X && cArray[i].charUpdate.loc.X < charUpdate.loc.X + 150f && cArray[i].charUpdate.hp < killHp && cArray[i].charUpdate.dyingFrame <= 0f && !cArray[i].GetMeta().isGiant)
                        {
                            return true;
                        }
                    }
                    else if (cArray[i].charUpdate.loc.X < charUpdate.loc.X && cArray[i].charUpdate.loc.X > charUpdate.loc.X - 150f && cArray[i].charUpdate.hp < killHp && cArray[i].charUpdate.dyingFrame <= 0f && !cArray[i].GetMeta().isGiant)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The execution check with no extra reach.
        /// </summary>
        internal bool CheckExeKillable(CharUpdate charUpdate, Character[] cArray)
        {
            return this.CheckExeKillable(charUpdate, cArray, 0f);
        }

        internal bool CheckExeKillable(CharUpdate charUpdate, Character[] cArray, float nw)
        {
            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade && (Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == IxdaRo.levels.Level.ArcadeSpecial.NomNom || Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == IxdaRo.levels.Level.ArcadeSpecial.CrackingSkull))
            {
                return false;
            }
            for (int i = 0; i < cArray.Length; i++)
            {
                if (cArray[i].exists && cArray[i].GetExeable())
                {
                    // Reach is 150, plus 100 for giants, plus nw. A giant with nw 20 gives 270.
                    float reach = 150f;
                    if (cArray[i].GetMeta().isGiant)
                    {
                        reach += 100f;
                    }
                    reach += nw;
                    // Skips targets whose Y is at least 100 less than the caller's Y.
                    if (cArray[i].charUpdate.loc.Y > charUpdate.loc.Y - 100f)
                    {
                        if (charUpdate.face == 1)
                        {
                            // Juggernauts qualify only once hp drops below 0. Other targets
                            // qualify below a quarter of max hp while dyingFrame is not positive.
                            // When firstExe is set, any exeable target in reach qualifies.
                            if (cArray[i].charUpdate.loc.X > charUpdate.loc.X && cArray[i].charUpdate.loc.X < charUpdate.loc.X + reach && ((cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < 0f) || (!cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < cArray[i].charUpdate.mhp / 4f && cArray[i].charUpdate.dyingFrame <= 0f) || Game1.gameMap.firstExe))
                            {
                                return true;
                            }
                        }
                        else if (cArray[i].charUpdate.loc.X < charUpdate.loc.X && cArray[i].charUpdate.loc.X > charUpdate.loc.X - reach && ((cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < 0f) || (!cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < cArray[i].charUpdate.mhp / 4f && cArray[i].charUpdate.dyingFrame <= 0f) || Game1.gameMap.firstExe))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the saw and execution checks, this check has no arcade exclusion. When
        /// canGroundsplode is true, targets flagged autoGroundSplode qualify regardless of hp.
        /// </summary>
        internal bool CheckGrabKillable(CharUpdate charUpdate, Character[] cArray, bool canGroundsplode)
        {
            for (int i = 0; i < cArray.Length; i++)
            {
                if (cArray[i].exists && cArray[i].GetGrabbable())
                {
                    float reach = 150f;
                    if (cArray[i].GetMeta().isGiant)
                    {
                        reach += 100f;
                    }
                    // Grab reach is 50 shorter than execution reach: 100 normally, 200 for giants.
                    reach -= 50f;
                    float reachHeight = 80f;
                    // For giants, the vertical window grows to the tallest non-empty hit rectangle
                    // above the target's Y, minus 40. With loc.Y 500 and a rectangle at Y 300, the
                    // height is 200 and the window becomes 160. If no rectangle rises past 80, the
                    // window ends at 40.
                    if (cArray[i].GetMeta().isGiant)
                    {
                        for (int j = 0; j < cArray[i].charRect.hitRect.Length; j++)
                        {
                            Microsoft.Xna.Framework.Rectangle hitRect = cArray[i].charRect.hitRect[j];
                            if (hitRect.Width > 0)
                            {
                                float height = cArray[i].charUpdate.loc.Y - (float)hitRect.Y;
                                if (height > (float)((int)reachHeight))
                                {
                                    reachHeight = height;
                                }
                            }
                        }
                        reachHeight -= 40f;
                    }
                    // The caller's Y must be greater than the target's Y minus reachHeight and no
                    // more than the target's Y plus 80.
                    if (charUpdate.loc.Y <= cArray[i].charUpdate.loc.Y + 80f && charUpdate.loc.Y > cArray[i].charUpdate.loc.Y - reachHeight)
                    {
                        if (charUpdate.face == 1)
                        {
                            // Juggernauts also qualify while giantVulnTimer is positive.
                            if (cArray[i].charUpdate.loc.X > charUpdate.loc.X && cArray[i].charUpdate.loc.X < charUpdate.loc.X + reach && ((cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < 0f) || (!cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < cArray[i].charUpdate.mhp / 4f && cArray[i].charUpdate.dyingFrame <= 0f) || (canGroundsplode && cArray[i].GetMeta().autoGroundSplode) || (cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.giantVulnTimer > 0f)))
                            {
                                return true;
                            }
                        }
                        else if (cArray[i].charUpdate.loc.X < charUpdate.loc.X && cArray[i].charUpdate.loc.X > charUpdate.loc.X - reach && ((cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < 0f) || (!cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.hp < cArray[i].charUpdate.mhp / 4f && cArray[i].charUpdate.dyingFrame <= 0f) || (canGroundsplode && cArray[i].GetMeta().autoGroundSplode) || (cArray[i].GetMeta().isJuggernaut && cArray[i].charUpdate.giantVulnTimer > 0f)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool grabbing;

        public Microsoft.Xna.Framework.Vector2 grabberLoc;

        /// <summary>
        /// -1 means no grabber. CheckGrabbing compares other characters' values against this
        /// character's ID.
        /// </summary>
        public int grabbedByChar = -1;

        public float minY;

        public float maxY;

        public bool grabAttack;

        public bool grabChop;

        public int duelCount;
    }
}
