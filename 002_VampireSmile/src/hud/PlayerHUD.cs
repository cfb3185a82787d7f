/*
 * Draws one player's heads-up display: the health bar, gamertag, ammo strip, magic pips, score,
 * the weapon loadout wheel, and the combo and combo-cash popups. Update runs each frame before
 * Draw. It fades the HUD alpha toward a target and advances the timers that Draw reads, including
 * the ring spin and the weapon-switch and loadout-switch countdowns. It also copies progress
 * values from the matching gamePlayer into the boxes. SwitchWeaps and SwitchLoadouts only set a
 * countdown to 1, and Update then runs it down to 0 while Draw animates from it. The ID selects
 * the player slot, and ID 1 draws mirrored on the right edge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using IxdaRo.arcade;
using IxdaRo.levels;
using IxdaRo.maps;
namespace IxdaRo.hud
{
    public class PlayerHUD
    {

        /// <summary>
        /// These values follow the slot order that Update fills in bonusBox: clean, slasher, smash,
        /// rend, blast.
        /// </summary>
        public const int BONUS_CLEAN = 0;
        public const int BONUS_SLASHER = 1;
        public const int BONUS_SMASH = 2;
        public const int BONUS_RENDER = 3;
        public const int BONUS_BLASTER = 4;

        HUDBox healthBox;
        BonusBox[] bonusBox;
        HUDBox comboBox;
        /// <summary>
        /// Overall HUD opacity, eased by Update toward 1 or 0.15 while visible and down to 0 when
        /// hidden; every draw multiplies its colour alpha by it.
        /// </summary>
        float alpha;
        float weaponAlpha;
        public bool visible;
        public int ID;
        float comboAlpha;
        /// <summary>
        /// Weapon-switch countdown from 1 to 0, reduced by nine times frameTime per update;
        /// DrawLoadout adds it as half turns to rotate the pair of weapons.
        /// </summary>
        float weapSwitchFrame;
        float loadoutSwitchFrame;
        /// <summary>
        /// Angle in radians that wraps at 6.28, used to spin the rings behind weapon icons in
        /// opposite directions.
        /// </summary>
        float secondaryFrame;

        public void SwitchWeaps()
        {
            weapSwitchFrame = 1;
        }

        public void SwitchLoadouts()
        {
            loadoutSwitchFrame = 1;
        }

        public PlayerHUD(int ID)
        {
            // Draw overwrites healthBox.width each frame with twice the character's max HP, so
            // this constructor width only lasts until the first draw.
            healthBox = new HUDBox(200, 64);
            bonusBox = new BonusBox[5];
            bonusBox[0] = new BonusBox(0);
            bonusBox[1] = new BonusBox(4);
            bonusBox[2] = new BonusBox(3);
            bonusBox[3] = new BonusBox(1);
            bonusBox[4] = new BonusBox(2);
            comboBox = new HUDBox(150, 16);
            this.ID = ID;

        }

        private void DrawAmmo(SpriteBatch sprite, Vector2 loc, int ammo, bool flip)
        {
            // Pass 0 draws a black shadow offset by (3,3) at 0.4 alpha, and pass 1 draws the white
            // strip on top at 0.8 alpha.
            for (int a = 0; a < 2; a++)
            {
                Vector2 virtLoc = loc;
                Color col = new Color(1, 1, 1, alpha * 0.8f);
                if (a == 0)
                {
                    virtLoc += new Vector2(3, 3);
                    col = new Color(0, 0, 0, alpha * 0.4f);
                }
                if (!flip)
                {
                    // The source rectangle keeps its right edge fixed at x = 848 and widens to the
                    // left with ammo. For example, 10 ammo gives x = 768 and width 80, which
                    // appears 40 pixels wide at 0.5 horizontal scale.
                    sprite.Draw(Game1.spritesTex, virtLoc, new Rectangle(512 + (42 - ammo) * 8, 544, ammo * 8, 16), col, 0, new Vector2(0, 0), new Vector2(0.5f, 0.7f), SpriteEffects.None, 1);
                }
                else
                {
                    // Rotating by about pi around origin (0,16) and also flipping vertically
                    // mirrors the strip horizontally, so on the right-hand HUD it grows leftward
                    // from loc.
                    sprite.Draw(Game1.spritesTex, virtLoc, new Rectangle(512 + (42 - ammo) * 8, 544, ammo * 8, 16), col, 3.14f, new Vector2(0, 16), new Vector2(0.5f, 0.7f), SpriteEffects.FlipVertically, 1);

                }
            }
        }

        void DrawLoadout(Vector2 centerVec, int loadIdx, SpriteBatch sprite, float lAlpha)
        {
            // In a network session the host draws the wheel only for ID 0 and the client only for
            // ID 1, so each machine shows only its own player's wheel.
            if (Game1.netSession.IsHost() && ID != 0)
            {
                return;
            }
            if (Game1.netSession.IsClient() && ID != 1)
            {
                return;
            }

            var loadout = Game1.gamePlayerMgr.gamePlayer[ID].loadOut[loadIdx];
            // Weapon a = 1 is drawn first so that weapon a = 0, the one at weapIdx, lands on top.
            for (int a = 1; a >= 0; a--)
            {
                // Each weapon sits at angle a times pi on a radius-30 circle, and a switch adds up
                // to another half turn. Scale is 0.3, rising toward 0.6 as the angle nears 0 or
                // passes 5.28. At rest, a = 0 gives angle 0, scale 0.6 and, after the shift of 1
                // radian, position about (16, -25). a = 1 gives 3.14, scale 0.3 and about (-16,
                // 25).
                float frm = a * 3.14f;
                if (weapSwitchFrame > 0)
                {
                    frm += weapSwitchFrame * 3.14f;
                }
                float scale = 0.3f;
                if (frm < 1)
                {
                    scale += (1 - frm) * 0.3f;
                }
                if (frm > 5.28f)
                {
                    scale += (frm - 5.28f) * 0.3f;
                }
                // Shifting by one radian tilts the whole layout, so the front weapon sits up and
                // to the side instead of level with the centre.
                frm--;
                Vector2 wVec = centerVec + new Vector2((float)Math.Cos(frm), (float)Math.Sin(frm)) * 30;
                DrawWeapon(loadout.weapon[(a + Game1.character[ID].weapIdx) % 2], sprite, wVec, weaponAlpha * lAlpha, scale, loadIdx);
            }

        }

        private void DrawWeapon(IxdaRo.player.InvCatalog.InvItemName idx, SpriteBatch sprite,
                Vector2 loc, float alpha, float scale, int loadout)
        {
            if (idx == IxdaRo.player.InvCatalog.InvItemName.None)
            {
                return;
            }

            // Loadout 0 tints the ring red and loadout 1 tints it blue, at half the passed alpha.
            Color col = loadout == 0 ? new Color(1.0f, 0.4f, 0.4f, 0.5f * alpha) : new Color(0.4f, 0.4f, 1.0f, 0.5f * alpha);
            // Two ring sprites turn in opposite directions with secondaryFrame, and adding loc.Y
            // times 0.1 puts weapons at different heights out of phase. A black ring at three
            // times the scale sits under a tinted ring at four times.
            sprite.Draw(Game1.spritesTex, loc, new Rectangle(832, 192, 64, 64), new Color(0.0f, 0.0f, 0.0f, 0.8f * alpha), secondaryFrame + loc.Y * 0.1f, new Vector2(32, 32), scale * 3, SpriteEffects.None, 1);
            sprite.Draw(Game1.spritesTex, loc, new Rectangle(832, 192, 64, 64), col, -secondaryFrame + loc.Y * 0.1f, new Vector2(32, 32), scale * 4, SpriteEffects.FlipHorizontally, 1);
            int itemIDx = Game1.invCatalog.catalog[(int)idx].idx;
            // The item icon is centred with origin (128,128) and drawn at half the wheel scale, so
            // the front weapon's 0.6 becomes 0.3.
            sprite.Draw(Game1.itemsTex, loc, Game1.invCatalog.GetInvitemRect(idx), new Color(1, 1, 1, alpha), 0, new Vector2(64, 64) * 2, scale / 2, SpriteEffects.None, 1);

        }

        internal void Draw(SpriteBatch sprite, int threedee)
        {

            // Nothing is drawn while characters are locked, or during the final theme's
            // transition-in.
            if (Game1.gameMap.lockCharMode)
            {
                return;
            }
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Final && Game1.gameMap.CrazyTransitionInFrame > 0)
            {
                return;
            }
            bool flip = false;
            float fX = 100;
            float scaler = 1;
            int charIdx = ID;
            int fontScale = 0;
            // Player 1 sits on the right, and a MirrorBead swaps a player's side. The mirrored
            // side anchors 100 pixels in from the right edge, negates horizontal offsets through
            // scaler, and passes 2 where the text calls take the same 0/2 value the gamertag draw
            // uses for flip.
            if (ID == 1)
            {
                flip = true;
            }
            if (Game1.beadMgr.beads[ID].HasBead(IxdaRo.player.InvCatalog.InvItemName.MirrorBead))
            {
                flip = !flip;
            }

            if (flip)
            {
                fX = global::director.ScrollManager.screenSize.X - 100;
                scaler = -1;
                fontScale = 2;
            }
            // A threedee value of 0 or 1 nudges the whole HUD one pixel right or left; any other
            // value leaves it in place.
            switch (threedee)
            {
                case 0: fX++; break;
                case 1: fX--; break;
            }

            bool skipAmmoInfo = false;
            bool skipMagicInfo = false;
            bool skipComboInfo = false;

            // Outside arcade modes the character's meta decides which panels show, and the Gown
            // and Prison metas return at once so no HUD is drawn at all.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off)
            {
                switch (Game1.character[charIdx].charMeta)
                {
                    case chars.CharMeta.Dish:
                    case chars.CharMeta.Dish_Hammer:
                    case chars.CharMeta.Dish_Cleaver:
                    case chars.CharMeta.Dish_Scissor:
                    case chars.CharMeta.Dish_Toaster:
                        skipAmmoInfo = false;
                        skipComboInfo = true;
                        // For Dish characters the current dishPhase hides magic for the blade,
                        // cleaver, hammer and gun phases. Reaching the electric-magic phase at any
                        // time brings magic back, and the flag assignment after the switch leaves
                        // ammo shown in every phase.
                        switch (Game1.player.dishPhase)
                        {
                            case MainPlayer.DISH_PHASE_SHIFT_BLADE: skipAmmoInfo = true; skipMagicInfo = true; break;
                            case MainPlayer.DISH_PHASE_CLEAVERS: skipAmmoInfo = false; skipMagicInfo = true; break;
                            case MainPlayer.DISH_PHASE_HAMMER: skipAmmoInfo = false; skipMagicInfo = true; break;
                            case MainPlayer.DISH_PHASE_GUN: skipMagicInfo = true; break;
                            default: skipMagicInfo = false; break;
                        }
                        if (Game1.gamePlayerMgr.gamePlayer[ID].highestDishPhase >= MainPlayer.DISH_PHASE_ELECTRIC_MAGIC)
                        {
                            skipMagicInfo = false;
                        }
                        skipAmmoInfo = false;
                        break;
                    case chars.CharMeta.Welnovo_Claws:
                        skipAmmoInfo = true;
                        skipComboInfo = false;
                        skipMagicInfo = true;
                        break;
                    case chars.CharMeta.Welnovo_Katana:
                    case chars.CharMeta.Welnovo_Kama:
                    case chars.CharMeta.Welnovo_Cloud:
                    case chars.CharMeta.Welnovo_Syringe:
                        // Ammo stays hidden until the highest Welnovo phase reaches the gun phase.
                        // Highest phases 0 and 2 to 5 show the loadout wheel but not magic. Phases
                        // 6 to 8 hide both. Phase 1, 9 and above show magic.
                        if (Game1.gamePlayerMgr.gamePlayer[ID].highestWelnovoPhase < MainPlayer.WELNOVO_PHASE_GUN)
                        {
                            skipAmmoInfo = true;
                        }
                        skipComboInfo = true;
                        switch (Game1.gamePlayerMgr.gamePlayer[ID].highestWelnovoPhase)
                        {
                            case 0: case 2: case 3: case 4: case 5: skipComboInfo = false; skipMagicInfo = true; break;
                            case 6: case 7: case 8: skipMagicInfo = true; break;
                            default: skipMagicInfo = false; break;
                        }
                        if (Game1.player.welnovoPhase >= 6 && Game1.gamePlayerMgr.gamePlayer[ID].highestWelnovoPhase >= 9)
                        {
                            skipMagicInfo = false;
                        }
                        break;
                    case chars.CharMeta.Gown_Crawl:
                    case chars.CharMeta.Gown_Chair:
                    case chars.CharMeta.Gown_Walk:
                    case chars.CharMeta.Prison:
                    case chars.CharMeta.Gown_Arm:
                        return;
                    default:
                        break;
                }
            }
            else
            {
                // In any arcade mode ammo shows and skipComboInfo is set, which draws the loadout
                // wheel further down.
                skipAmmoInfo = false;
                skipComboInfo = true;
            }
            // An arcade level whose magic is 0 hides the magic pips.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].magic == 0)
            {
                skipMagicInfo = true;
            }
            // Practice tracks skip the health, gamertag, ammo and magic block.
            if (Game1.levelMgr.currentTrack != LevelManager.DISH_PRACTICE && Game1.levelMgr.currentTrack != LevelManager.WELNOVO_PRACTICE)
            {
                // The bar is two pixels per point of max HP, so a max HP of 50 gives a width of
                // 100.
                healthBox.width = (int)((float)(2 * Game1.character[charIdx].charUpdate.mhp));
                healthBox.Draw(sprite, new Vector2(fX, 100), alpha, flip);
                // The gamertag is drawn twice, first as a half-alpha black shadow and then in
                // white, and only in two-player games where a tag is set.
                if (Game1.GetPlayers() == 2 && Game1.gamePlayerMgr.gamePlayer[ID].gamerTag != null)
                {
                    Vector2 gtLoc = new Vector2(fX, 90);
                    Text.DrawLCText(sprite, gtLoc, Game1.gamePlayerMgr.gamePlayer[ID].gamerTag, new Color(0, 0, 0, alpha * 0.5f), 0.7f, flip ? 2 : 0, true);
                    Text.DrawLCText(sprite, gtLoc, Game1.gamePlayerMgr.gamePlayer[ID].gamerTag, new Color(1, 1, 1, alpha), 0.7f, flip ? 2 : 0);
                }
                if (!skipAmmoInfo)
                {
                    int ammo = Game1.character[charIdx].charUpdate.ammo;
                    DrawAmmo(sprite, new Vector2(fX + 3 * scaler, 147), ammo, flip);
                }
                if (!skipMagicInfo)
                {
                    int magic = Game1.character[charIdx].charUpdate.mp;
                    int maxMagic = Game1.character[charIdx].charUpdate.mmp;
                    DrawMagic(sprite, new Vector2(fX + 3 * scaler, 160), magic, maxMagic, flip, Game1.character[ID].GetMeta().isDish);
                }
            }
            float comboLoc = 500;
            var thisGameP = Game1.gamePlayerMgr.gamePlayer[charIdx];
            // An active inventory screen stops the draw here, so score, loadout wheel and combo
            // popups are hidden behind it.
            if (Game1.hud.invMgr.IsActive())
            {
                return;
            }
            if (thisGameP.score > 0)
            {
                Text.DrawScore((int)fX, 190, Game1.gamePlayerMgr.gamePlayer[ID].score, new Color(1, 1, 1, alpha), sprite, !flip, thisGameP.scoreFrame, 0.65f);
            }

            // When skipComboInfo is true the weapon loadout wheel is drawn; the combo popup below
            // does not read this flag. An open shop forces the wheel off.
            if (Game1.hud.shopMgr.IsActive()) skipComboInfo = false;
            if (skipComboInfo)
            {

                Vector2 wLoc = new Vector2(fX + 30 * scaler, global::director.ScrollManager.screenSize.Y - 120);
                // In an arcade hot-potato level the wheel shakes once the player's hotPotatoFrame
                // passes 5, by up to (frame - 5) times 10 pixels on each axis. A frame value of 6
                // gives up to 10 pixels.
                if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.HotPotato && Game1.arcade.hotPotatoFrame[ID, 0] > 5)
                {
                    wLoc += Rand.GetRandomVec2(-1, 1, -1, 1) * (Game1.arcade.hotPotatoFrame[ID, 0] - 5f) * 10;
                }
                // During a loadout switch both loadouts crossfade. The current one slides in from
                // an offset of (50,50) as loadoutSwitchFrame falls from 1 to 0, and the other
                // slides out to it and fades. At 0.5 both sit at (25,25) at half alpha.
                if (loadoutSwitchFrame > 0)
                {
                    if (Game1.character[ID].loadOut == 1)
                    {
                        DrawLoadout(wLoc + new Vector2(50, 50) * (1 - loadoutSwitchFrame), 0, sprite, loadoutSwitchFrame);
                        DrawLoadout(wLoc + new Vector2(50, 50) * loadoutSwitchFrame, 1, sprite, 1 - loadoutSwitchFrame);
                    }
                    else
                    {
                        DrawLoadout(wLoc + new Vector2(50, 50) * (1 - loadoutSwitchFrame), 1, sprite, loadoutSwitchFrame);
                        DrawLoadout(wLoc + new Vector2(50, 50) * loadoutSwitchFrame, 0, sprite, 1 - loadoutSwitchFrame);
                    }
                }
                else
                {
                    DrawLoadout(wLoc, Game1.character[ID].loadOut, sprite, 1);
                }
            }
            // The combo popup needs a positive comboAlpha, combo score and combo count, and is
            // drawn whatever the skip flags say.
            if (comboAlpha > 0 && thisGameP.comboScore > 0 && thisGameP.comboCount > 0)
            {
                comboLoc = 210;
                float cFrm = 1;
                float cFrml = 0;
                if (thisGameP.comboFrame > 2.7f)
                {
                    cFrm += thisGameP.comboFrame - 2.7f * 4;
                    cFrml = thisGameP.comboFrame - 2.7f * 4;
                }
                // Four red tiles step 40 pixels outward and 20 down, with jitter from cFrm. Their
                // red channel runs from (6 - a) times 0.3, giving 1.8 down to 0.9.
                for (int a = 0; a < 4; a++)
                {
                    sprite.Draw(Game1.spritesTex, new Vector2(fX + a * 40 * scaler, comboLoc + a * 20) + Rand.GetRandomVec2(-cFrm, cFrm, -cFrm, cFrm) * 0.5f, new Rectangle(384 + a * 64, 320, 64, 64), new Color((6 - a) * 0.3f, 0, 0, comboAlpha * 0.4f * alpha), 0, new Vector2(32, 32), 2.5f, SpriteEffects.None, 1);
                }
                comboBox.Draw(sprite, new Vector2(fX, comboLoc + 22), alpha * comboAlpha, flip);
                Text.DrawScore((int)fX, (int)comboLoc + 40, thisGameP.comboScore, new Color(1f, 1f, 1f, comboAlpha * alpha), sprite, !flip, cFrml, 0.7f);

                Text.DrawJText(sprite, new Vector2(fX, comboLoc) + new Vector2(5 * scaler, 5) + Rand.GetRandomVec2(-cFrm, cFrm, -cFrm, cFrm), HUDStrings.comboStr, new Color(0.0f, 0.0f, 0.0f, comboAlpha * 0.25f * alpha), 1.2f, fontScale);
                // The hit count is clamped to the last entry of hitsStr. With 100 entries, a count
                // of 250 shows entry 99.
                long visibleCounter = thisGameP.comboCount;
                if (visibleCounter >= HUDStrings.hitsStr.Length)
                {
                    visibleCounter = HUDStrings.hitsStr.Length - 1;
                }
                // The red and white copies get separate random jitter, so a red fringe flickers
                // around the white hit text.
                Text.DrawJText(sprite, new Vector2(fX, comboLoc) + Rand.GetRandomVec2(-cFrm, cFrm, -cFrm, cFrm) * 0.5f, HUDStrings.hitsStr[visibleCounter], new Color(1f, 0f, 0f, comboAlpha * 0.95f * alpha), 1f, fontScale);
                Text.DrawJText(sprite, new Vector2(fX, comboLoc) + Rand.GetRandomVec2(-cFrm, cFrm, -cFrm, cFrm) * 0.5f, HUDStrings.hitsStr[visibleCounter], new Color(1f, 1f, 1f, comboAlpha * alpha), 1f, fontScale);
            }
            if (thisGameP.comboCashFrame > 0)
            {
                comboLoc = 250;
                float cFrml = 0;
                float cashFrm = thisGameP.comboCashFrame;
                // cashFrm is comboCashFrame capped at 1 and drives the fade of the red layers,
                // while the white figure below uses the raw value. Once the frame passes 2.5, the
                // excess goes to DrawScore.
                if (cashFrm > 1)
                {
                    cashFrm = 1;
                }
                if (thisGameP.comboCashFrame > 2.5f)
                {
                    cFrml = thisGameP.comboCashFrame - 2.5f;
                }
                // Ten tiles rotated by a radians cycle through six source tiles (a mod 6). Their
                // scale shrinks from 1.5 at a = 0 to 0.6 at a = 9.
                for (int a = 0; a < 10; a++)
                {
                    sprite.Draw(Game1.spritesTex, new Vector2(fX + scaler * a * 32, comboLoc + 96), 
                        new Rectangle(384 + a % 6 * 64, 320, 64, 64),
                        new Color(1, 0, 0, cashFrm * 0.5f * alpha), a, new Vector2(16, 32), 0.5f + (10 - a) * 0.1f, SpriteEffects.None, 1);
                }
                // A black and a red copy jump randomly by up to 5 pixels each frame behind the
                // steady white figure.
                Text.DrawScore((int)fX + Rand.GetRandomInt(-5, 5), (int)comboLoc + 70 + Rand.GetRandomInt(-5, 5), thisGameP.comboCash, new Color(0f, 0f, 0f, cashFrm * 0.4f * alpha), sprite, !flip, cFrml, 1.5f);
                Text.DrawScore((int)fX + Rand.GetRandomInt(-5, 5), (int)comboLoc + 70 + Rand.GetRandomInt(-5, 5), thisGameP.comboCash, new Color(1f, 0f, 0f, cashFrm * 0.4f * alpha), sprite, !flip, cFrml, 1.5f);
                Text.DrawScore((int)fX, (int)comboLoc + 70, thisGameP.comboCash, new Color(1f, 1f, 1f, thisGameP.comboCashFrame * alpha), sprite, !flip, cFrml, 1.5f);
            }
        }

        /// <summary>
        /// Draws one pip per point of max magic. A filled pip gets a bright core, and each pip gets
        /// an outline, drawn at half scale when empty. Each tile is picked at random from four
        /// frames, so the pips flicker. Green is for Dish and red for others.
        /// </summary>
        void DrawMagic(SpriteBatch sprite, Vector2 loc, int magic, int maxMagic, bool flip, bool isDish)
        {
            float fm = flip ? -1 : 1;
            // The row starts 16 pixels in from loc, on the HUD's inward side, and 10 pixels down.
            loc.X += fm * 16;
            loc.Y += 10;
            float scale = 0.9f;
            float vAlpha = 0.7f * alpha;
            for (int a = 0; a < maxMagic; a++)
            {
                if (magic > a)
                {
                    sprite.Draw(Game1.spritesTex, loc + new Vector2(a * fm, 0), new Rectangle(896 + Rand.GetRandomInt(0, 4) * 32, 832, 32, 32), isDish ? new Color(0.25f, 1f, 0.25f, vAlpha) : new Color(1f, 0.5f, 0.5f, vAlpha), 0, new Vector2(16, 16), scale, SpriteEffects.None, 1);
                }
                float scale2 = scale;
                if (magic <= a)
                {
                    scale2 *= 0.5f;
                }
                sprite.Draw(Game1.spritesTex, loc + new Vector2(a * fm, 0), new Rectangle(896 + Rand.GetRandomInt(0, 4) * 32, 864, 32, 32), isDish ? new Color(0f, 1f, 0f, vAlpha) : new Color(1, 0, 0, vAlpha), 0, new Vector2(16, 16), scale2, SpriteEffects.None, 1);

                // With the extra a times fm offset in the draw calls, pip a ends up 25 times a
                // pixels from the start. For example, pip 2 lands at 50.
                loc.X += fm * 24;

            }

        }

        internal void Update()
        {
            if (visible)
            {
                // The HUD drops to 0.15 alpha while any existing character is on screen in its
                // corner. For ID 0 that is x below 500 and y below 400. For other IDs it is within
                // 500 pixels of the right edge and y below 400.
                float targAlpha = 1f;
                for (int a = 0; a < 2; a++)
                {
                    if (Game1.character[a].exists)
                    {
                        Vector2 cLoc = global::director.ScrollManager.GetScreenLoc(Game1.character[a].charUpdate.loc);
                        if (ID == 0)
                        {
                            if (cLoc.X < 500 && cLoc.Y < 400)
                            {
                                targAlpha = 0.15f;
                            }
                        }
                        else
                        {
                            if (cLoc.X > global::director.ScrollManager.screenSize.X - 500 &&
                                cLoc.Y < 400)
                            {
                                targAlpha = 0.15f;
                            }
                        }
                    }
                }
                // Alpha eases toward the target at four times frameTime per update, clamped so it
                // never overshoots.
                if (alpha < targAlpha)
                {
                    alpha += FMan.frameTime * 4;
                    if (alpha > targAlpha)
                    {
                        alpha = targAlpha;
                    }
                }
                if (alpha > targAlpha)
                {
                    alpha -= FMan.frameTime * 4;
                    if (alpha < targAlpha)
                    {
                        alpha = targAlpha;
                    }
                }
                if (weaponAlpha < 1)
                {
                    weaponAlpha += FMan.frameTime * 4;
                    if (weaponAlpha > 1)
                    {
                        weaponAlpha = 1;
                    }
                }
            }
            else
            {
                // When hidden, the HUD fades at frameTime per update and the weapon wheel five
                // times faster.
                if (alpha > 0)
                {
                    alpha -= FMan.frameTime;
                    if (alpha < 0)
                    {
                        alpha = 0;
                    }
                }
                if (weaponAlpha > 0)
                {
                    weaponAlpha -= FMan.frameTime * 5;
                    if (weaponAlpha < 0)
                    {
                        weaponAlpha = 0;
                    }
                }
            }
            secondaryFrame += FMan.frameTime;
            if (secondaryFrame > 6.28f)
            {
                secondaryFrame -= 6.28f;
            }
            if (weapSwitchFrame > 0)
            {
                weapSwitchFrame -= FMan.frameTime * 9;
                if (weapSwitchFrame < 0)
                {
                    weapSwitchFrame = 0;
                }
            }
            if (loadoutSwitchFrame > 0)
            {
                loadoutSwitchFrame -= FMan.frameTime * 9;
                if (loadoutSwitchFrame < 0)
                {
                    loadoutSwitchFrame = 0;
                }
            }


            // Each kill timer divided by 20 becomes that bonus box's progress, and comboFrame
            // divided by 3 becomes the combo box's progress. A comboFrame of 1.5 gives 0.5.
            bonusBox[0].prog = Game1.gamePlayerMgr.gamePlayer[ID].cleanKillFrame / 20f;
            bonusBox[1].prog = Game1.gamePlayerMgr.gamePlayer[ID].slasherKillFrame / 20f;
            bonusBox[2].prog = Game1.gamePlayerMgr.gamePlayer[ID].smashKillFrame / 20f;
            bonusBox[3].prog = Game1.gamePlayerMgr.gamePlayer[ID].rendKillFrame / 20f;
            bonusBox[4].prog = Game1.gamePlayerMgr.gamePlayer[ID].blastKillFrame / 20f;
            comboBox.prog = Game1.gamePlayerMgr.gamePlayer[ID].comboFrame / 3f;

            if (Game1.gamePlayerMgr.gamePlayer[ID].comboFrame > 0)
            {
                // The combo popup fades in at five times frameTime while comboFrame is positive,
                // and fades out at frameTime once it reaches 0.
                if (comboAlpha < 1)
                {
                    comboAlpha += FMan.frameTime * 5;
                }
                if (comboAlpha > 1)
                {
                    comboAlpha = 1;
                }
            }
            else
            {
                if (comboAlpha > 0)
                {
                    comboAlpha -= FMan.frameTime;
                }
                if (comboAlpha < 0)
                {
                    comboAlpha = 0;
                }
            }
            for (int a = 0; a < bonusBox.Length; a++)
            {
                bonusBox[a].Update();
            }
            // Health progress is the current HP divided by max HP, taken from the gamePlayer entry
            // for this ID.
            healthBox.prog = Game1.gamePlayerMgr.gamePlayer[ID].hp / Game1.gamePlayerMgr.gamePlayer[ID].mhp;
            healthBox.Update();
            for (int a = 0; a < bonusBox.Length; a++)
            {
                bonusBox[a].Update();
            }
            comboBox.Update();
        }
    }
}
