/*
 * Runs the in-game heads-up display by holding its sub-managers (shop, inventory, arcade intro,
 * end-level, tutorial, pickups), two player panels and four boss health bars, and passing most
 * public calls straight through to them. Update advances the HUD's own timers each frame, works
 * out which player panels are visible and fills the boss bars from the boss characters it finds.
 * Draw relies on the totalBoss count and waveDefeatedFrame left by the latest Update. Draw takes a
 * view index that shifts everything a little sideways, and it returns early at several points, so
 * pickups, tutorials, the end-level sequence, scenes and the shop each hide everything drawn after
 * them. Most inputs are read from shared static game objects rather than stored here.
 */
using System;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.debug;
using IxdaRo.director;
using IxdaRo.gameRender;
using IxdaRo.guidestuff;
using IxdaRo.hud.pickups;
using IxdaRo.hud.tut;
using IxdaRo.levels;
using IxdaRo.maps;
using IxdaRo.player;
using IxdaRo.player.inventory;
using IxdaRo.shop;

namespace IxdaRo.hud
{
    /// <summary>
    /// In-game HUD class.
    /// </summary>
    public class HUD
    {
        /// <summary>
        /// The offset between three-dee views.
        /// </summary>
        public const float THREEDEE_OFFSET = 1f;

        /// <summary>
        /// The in-game end-level handler.
        /// </summary>
        private EndLevel endLevel;

        /// <summary>
        /// Number of boss bars filled by the latest Update, from 0 up to the length of bossBox;
        /// Draw draws exactly this many, from index 0 upward.
        /// </summary>
        private int totalBoss;

        /// <summary>
        /// The tutorial manager.
        /// </summary>
        private TutManager tutMgr;

        /// <summary>
        /// The HUD's pickup getter.
        /// </summary>
        private Pickups pickups;

        /// <summary>
        /// The shop manager.
        /// </summary>
        public ShopMgr shopMgr;

        /// <summary>
        /// The level inventory manager.
        /// </summary>
        public InvMgr invMgr;

        /// <summary>
        /// The transition direction arrow fader.
        /// </summary>
        private float transFrame;

        /// <summary>
        /// the level defeated timer.
        /// </summary>
        private float waveDefeatedFrame;

        /// <summary>
        /// the wave defeated slot thing.
        /// </summary>
        private int waveDefeatedIdx;

        /// <summary>
        /// the wave defeated ok counter-thing.
        /// </summary>
        public float waveDefeatedOkFrame;

        /// <summary>
        /// The arcade intro manager.
        /// </summary>
        public ArcadeInScreen arcadeIn;

        /// <summary>
        /// The player-bound HUDs.
        /// </summary>
        public PlayerHUD[] playerHUD = new PlayerHUD[2];

        /// <summary>
        /// Boss bars.
        /// </summary>
        private HUDBox[] bossBox = new HUDBox[4];

        /// <summary>
        /// Constructor.
        /// </summary>
        public HUD()
        {
            // Every sub-manager is built once here and kept for the HUD's lifetime. Other code
            // reaches the public shopMgr, invMgr and arcadeIn fields directly; the private ones
            // are reached only through the forwarding methods below.
            this.shopMgr = new ShopMgr();
            this.invMgr = new InvMgr();
            this.arcadeIn = new ArcadeInScreen();
            this.endLevel = new EndLevel();
            this.tutMgr = new TutManager();
            // Update and Draw index playerHUD with 0 and 1 directly, so this array must keep at
            // least two entries.
            for (int i = 0; i < this.playerHUD.Length; i++)
            {
                this.playerHUD[i] = new PlayerHUD(i);
            }
            // All four bars get the same 400 by 28 arguments; Draw centres each bar by its width
            // field and stacks the bars upward.
            for (int j = 0; j < this.bossBox.Length; j++)
            {
                this.bossBox[j] = new HUDBox(400, 28);
            }
            this.pickups = new Pickups();
        }

        /// <summary>
        /// Resets the inventory.
        /// </summary>
        public void ResetInv()
        {
            // Puts every inventory slot back to inactive, fully transparent and on the Food tab;
            // only these three fields are touched, and any other slot data stays as it is.
            for (int i = 0; i < this.invMgr.inv.Length; i++)
            {
                this.invMgr.inv[i].active = false;
                this.invMgr.inv[i].alpha = 0f;
                this.invMgr.inv[i].currentTab = Inv.InvTabSection.Food;
            }
        }

        /// <summary>
        /// Engages ye end level. Clicky clack.
        /// </summary>
        public void EndLevelServerClick()
        {
            // Only raises the handler's flag. What the click does is left to EndLevel, which
            // Update runs while the handler is active.
            this.endLevel.serverClick = true;
        }

        /// <summary>
        /// Gets the active status of ye pickups.
        /// </summary>
        /// <returns>The active status of ye pickups.</returns>
        public bool PickupsActive()
        {
            // Draw gives the pickup screen priority over everything drawn after it, so this also
            // reports whether the rest of the HUD is hidden.
            return this.pickups.IsActive();
        }

        /// <summary>
        /// Kills ye pickup getter.
        /// </summary>
        public void PickupDeath()
        {
            this.pickups.Die();
        }

        /// <summary>
        /// Resets the pickup getter kill switch.
        /// </summary>
        public void PickupDeathReset()
        {
            this.pickups.ResetDeath();
        }

        /// <summary>
        /// Does ye guitar senpai.
        /// </summary>
        /// <param name="perc">Ranging from 0 to 1.</param>
        public void DoGuitar(float perc)
        {
            // The 0 to 1 progress value is forwarded unchanged and is not clamped here.
            this.pickups.DoGuitar(perc);
        }

        /// <summary>
        /// Does ye guitar senpai.
        /// </summary>
        /// <param name="perc">Ranging from 0 to 1.</param>
        /// <param name="perc2">Ranging from 0 to 1, secondary track.</param>
        public void DoGuitar(float perc, float perc2)
        {
            // Both progress values are forwarded unchanged and are not clamped here.
            this.pickups.DoGuitar(perc, perc2);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        /// <param name="coopName">The other pickup.</param>
        public void DoPickups(int name, int coopName)
        {
            // This two-index form always counts as a local event: netInduced is passed as false.
            // The three-argument overload below lets the caller choose.
            this.pickups.DoPickup(name, coopName, false);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        public void DoPickups(int name)
        {
            this.pickups.DoPickup(name);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        public void DoPickups(string name)
        {
            // Name-based pickup, forwarded as not yet used.
            this.pickups.DoPickup(name, false);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        /// <param name="used">Has the pickup already been used?</param>
        public void DoPickups(string name, bool used)
        {
            this.pickups.DoPickup(name, used);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        /// <param name="used">Has the pickup already been used?</param>
        /// <param name="netInduced">Was this caused by the network?</param>
        public void DoPickups(int name, bool used, bool netInduced)
        {
            // Unlike the other int overloads, this one casts the index to InvCatalog.InvItemName
            // before forwarding. An enum cast does not check the value, so the caller must pass a
            // valid item index.
            this.pickups.DoPickup((InvCatalog.InvItemName)name, used, netInduced);
        }

        /// <summary>
        /// Does ye pickup getter senpai.
        /// </summary>
        /// <param name="name">The pickup.</param>
        /// <param name="coopName">The other pickup.</param>
        /// <param name="netInduced">Was this caused by the network?</param>
        public void DoPickups(int name, int coopName, bool netInduced)
        {
            this.pickups.DoPickup(name, coopName, netInduced);
        }

        /// <summary>
        /// Checks to see if a tutorial is active.
        /// </summary>
        /// <returns>Is ye tutorial active?</returns>
        public bool GetIsTutActive()
        {
            // Draw uses the same IsGoing test: a running tutorial ends the HUD draw after the
            // tutorial itself is drawn.
            return this.tutMgr.IsGoing();
        }

        /// <summary>
        /// Starts ye tutorial.
        /// </summary>
        /// <param name="tut">The tutorial to play.</param>
        public void DoTut(string tut)
        {
            this.tutMgr.DoTut(tut);
        }

        /// <summary>
        /// Start ye end level sequence.
        /// </summary>
        public void EndLevel()
        {
            // Starts the end-level sequence. While it is active, Update advances it every frame
            // and Draw stops before the markers, player panels and timers.
            this.endLevel.DoEnd();
        }

        /// <summary>
        /// Checks to see if the end level sequence is active.
        /// </summary>
        /// <returns>`true` if the the end level sequence is active, otherwise `false`.</returns>
        public bool IsEndLevel()
        {
            return this.endLevel.active;
        }

        /// <summary>
        /// Gets the HUD's alpha based on end level sequence.
        /// </summary>
        /// <returns>The appropriate alpha.</returns>
        public float GetEndLevelAlpha()
        {
            // The end-level frame is used directly as the alpha, with an upper cap of 1 and no
            // lower bound. A frame of 0.4 gives 0.4, and any frame of 1 or more, such as the 20 or
            // 22 set by the retry methods, gives 1.
            float alpha = this.endLevel.frame;
            if (alpha > 1f)
            {
                alpha = 1f;
            }
            return alpha;
        }

        /// <summary>
        /// Does ye level defeated.
        /// </summary>
        public void DefeatWave()
        {
            // Wave-cleared effects are skipped entirely in networked sessions, whether this
            // machine is the host or a client.
            if ((Game1.netSession.IsHost()) || (Game1.netSession.IsClient()))
            {
                return;
            }
            // Fires only while the window opened by ResetWaveDefeatedOkFrame is still running.
            // Update counts waveDefeatedOkFrame down by the frame time, so a call after it reaches
            // zero plays nothing.
            if (this.waveDefeatedOkFrame > 0f)
            {
                Sound.PlaySnd(Sound.Category.FX, "clear");
                // Setting the timer to 1 starts the flash-and-fade in Update and DrawWaveDefeated,
                // which lasts until the value falls to 0; WaveDefeated reports true for that whole
                // time.
                this.waveDefeatedFrame = 1f;
                FMan.Slow(0.1f);
            }
        }

        /// <summary>
        /// Does ye update senpai.
        /// </summary>
        public void Update()
        {
            // Wraps by subtracting 1 rather than resetting to 0, so the leftover time carries
            // over: 0.95 plus 0.1 becomes 0.05. DrawTransArrow uses this value for both its slide
            // and its fade.
            this.transFrame += FMan.frameTime * 2f;
            if (this.transFrame > 1f)
            {
                this.transFrame -= 1f;
            }
            // The tutorial manager updates every frame. The pickup, end-level and arcade-intro
            // parts below update only while they are active.
            this.tutMgr.Update();
            if (this.pickups.IsActive())
            {
                this.pickups.Update();
            }
            if (this.endLevel.active)
            {
                this.endLevel.Update();
            }
            if (this.arcadeIn.active)
            {
                this.arcadeIn.Update();
            }
            // Practice logic runs only on the two practice tracks; Draw uses the same test to
            // decide whether to draw the practice overlay.
            if ((Game1.levelMgr.currentTrack == LevelManager.DISH_PRACTICE) || (Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE))
            {
                Game1.practice.Update();
            }
            // Both panels are hidden first. Then panel 0 is always shown and panel 1 only when the
            // game reports two players, so visibility is worked out from scratch each frame.
            for (int i = 0; i < this.playerHUD.Length; i++)
            {
                this.playerHUD[i].visible = false;
            }
            // The window only counts down and can end slightly below zero, which every
            // greater-than-zero check treats as closed.
            if (this.waveDefeatedOkFrame > 0f)
            {
                this.waveDefeatedOkFrame -= FMan.frameTime;
            }
            // The timer runs from 1 down to 0. During its first 0.05, brightness and contrast ramp
            // up from 0: at 0.97 brightness is 0.15 and contrast 0.12, reaching 0.25 and 0.2 at
            // the 0.95 boundary.
            if (this.waveDefeatedFrame > 0f)
            {
                this.waveDefeatedFrame -= FMan.frameTime;
                if (this.waveDefeatedFrame > 0.95f)
                {
                    QuakeManager.SetBright((1f - this.waveDefeatedFrame) * 5f);
                    QuakeManager.SetContrast((1f - this.waveDefeatedFrame) * 4f);
                }
                // The burst alpha follows a three-stage envelope that DrawWaveDefeated repeats.
                // Above 0.95 it rises fast as (1 - f) * 20, so 0.96 gives 0.8. Between 0.9 and
                // 0.95 it holds at 1. Below 0.9 it fades as f / 0.9, which is exactly 1 at 0.9, so
                // the curve has no jumps.
                float alpha = 1f;
                if (this.waveDefeatedFrame > 0.95f)
                {
                    alpha = (1f - this.waveDefeatedFrame) * 20f;
                }
                else if (this.waveDefeatedFrame < 0.9f)
                {
                    alpha = this.waveDefeatedFrame * 1.1111112f;
                }
                else
                {
                    alpha = 1f;
                }
                // The screen burst is centred on the screen and uses 30 percent of the envelope
                // alpha.
                QuakeManager.SetBurst(alpha * 0.3f, ScrollManager.screenSize / 2f);
            }
            this.playerHUD[0].visible = true;
            if (Game1.GetPlayers() == 2)
            {
                this.playerHUD[1].visible = true;
            }
            for (int j = 0; j < this.playerHUD.Length; j++)
            {
                this.playerHUD[j].Update();
            }
            this.shopMgr.Update();
            this.invMgr.Update();
            // totalBoss is rebuilt every frame. In the Asylum theme no boss is counted, so Draw
            // shows no boss bars there.
            this.totalBoss = 0;
            if (Game1.gameMap.theme.theme != Themes.ThemeType.Asylum)
            {
                for (int k = 0; k < Game1.character.Length; k++)
                {
                    // A character gets a bar only if it exists, its metadata marks it as a boss,
                    // and it is neither inactive nor flagged nomusic. The last test caps the count
                    // at the bar count, so extra qualifying bosses later in the character array
                    // get no bar.
                    if ((((Game1.character[k].exists) && (Game1.character[k].GetMeta().isBoss)) && (!Game1.character[k].charUpdate.inactive)) && (!Game1.character[k].charUpdate.nomusic) && (this.totalBoss < this.bossBox.Length))
                    {
                        // Progress is hp divided by mhp, with no clamp: 150 of 600 gives 0.25.
                        this.bossBox[this.totalBoss].prog = Game1.character[k].charUpdate.hp / Game1.character[k].charUpdate.mhp;
                        this.bossBox[this.totalBoss].Update();
                        this.totalBoss++;
                    }
                }
            }
            // Bars left without a boss are still updated each frame, with progress 0, so they
            // never keep a previous boss's value.
            for (int l = this.totalBoss; l < this.bossBox.Length; l++)
            {
                this.bossBox[l].prog = 0f;
                this.bossBox[l].Update();
            }
            // Sets the shared toast flag to 1 whenever at least one boss bar is live; this class
            // never sets it back.
            if (this.totalBoss > 0)
            {
                GuideStuff.toast = 1;
            }
        }

        /// <summary>
        /// Draws ye end level senpai.
        /// </summary>
        /// <param name="sprite">Ye sprite batch.</param>
        /// <param name="threedee">Threedee mode.</param>
        public void DrawEndLevel(SpriteBatch sprite, int threedee)
        {
            this.endLevel.Draw(sprite, threedee);
        }

        /// <summary>
        /// Draws player focus markers.
        /// </summary>
        /// <param name="c">The burger flippin' char.</param>
        /// <param name="sprite">The sprite batch.</param>
        /// <param name="threedee">3-dee views.</param>
        private void DrawMarker(int c, SpriteBatch sprite, int threedee)
        {
            // Each early return hides the overhead marker in one case: the death-focus camera, the
            // character being grabbed or grabbing, the nomusic flag, the Asylum theme, the
            // prisoner phase, or the Final theme's transition-in.
            if (Game1.gameMap.welnovoDeathFocus)
            {
                return;
            }
            if (Game1.character[c].charUpdate.charGrab.grabbedByChar > -1)
            {
                return;
            }
            if (Game1.character[c].charUpdate.charGrab.grabbing)
            {
                return;
            }
            if (Game1.character[c].charUpdate.nomusic)
            {
                return;
            }
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
            {
                return;
            }
            if (Game1.player.welnovoPhase == MainPlayer.WELNOVO_PHASE_PRISONER)
            {
                return;
            }
            if ((Game1.gameMap.theme.theme == Themes.ThemeType.Final) && (Game1.gameMap.CrazyTransitionInFrame > 0f))
            {
                return;
            }
            Color markerColor = Color.White;
            Vector2 threedeeOffset;
            // The tint comes from the arcade player slot assigned to this character, not from the
            // character index. Slots 0 to 4 each have a fixed colour, and any other value keeps
            // white. Outside arcade mode, Draw rewrites these slots just before calling here.
            switch (Game1.arcade.player[c])
            {
                case 1:
                    {
                        markerColor = new Color(1f, 1f, 1f, 1f);
                        break;
                    }
                case 2:
                    {
                        markerColor = new Color(0.5f, 0.6f, 1f, 1f);
                        break;
                    }
                case 3:
                    {
                        markerColor = new Color(1f, 0.35f, 0.35f, 1f);
                        break;
                    }
                case 4:
                    {
                        markerColor = new Color(0.6f, 0.2f, 0.6f, 1f);
                        break;
                    }
                case 0:
                    {
                        markerColor = new Color(1f, 0.5f, 0.75f, 1f);
                        break;
                    }
            }
            // View 0 shifts right by one unit and view 1 shifts left; any other index leaves the
            // offset at zero. Draw, DrawCornerChars and DrawTransArrow repeat this switch, and all
            // four must stay in step.
            threedeeOffset = default;
            switch (threedee)
            {
                case 0:
                    {
                        threedeeOffset.X = 1f;
                        break;
                    }
                case 1:
                    {
                        threedeeOffset.X = -1f;
                        break;
                    }
            }
            // The marker sits 90 world units above the character, is anchored at its bottom
            // centre, and takes only 0.3 of the view shift. Its scale is 1.2 by 0.6 times (0.3 *
            // cannedDepth[0] + 0.3), so a depth of 1 gives 0.72 by 0.36.
            sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(Game1.character[c].charUpdate.loc + new Vector2(0f, -90f), 1f) + (threedeeOffset * 0.3f), new Rectangle?(new Rectangle(3 * 64, 12 * 64, 64, 64)), markerColor, 0f, new Vector2(32f, 64f), new Vector2(1.2f, 0.6f) * (ScrollManager.cannedDepth[0] * 0.3f + 0.3f), SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Draws ye HUD senpai.
        /// </summary>
        /// <param name="sprite">Ye sprite batch.</param>
        /// <param name="threedee">Threedee mode.</param>
        public void Draw(SpriteBatch sprite, int threedee)
        {
            // While any of these debug, solo, boss-toast or TV-overlay states holds, nothing at
            // all is drawn. The boss toast blocks the HUD while it needs imprinting and from the
            // moment its frame reaches 0.
            if (DebugManager.hideChars)
            {
                return;
            }
            if (DebugManager.videoRecordMode)
            {
                return;
            }
            if ((Game1.soloMgr.active))
            {
                return;
            }
            if (Game1.camMgr.bossToast.needsImprint)
            {
                return;
            }
            if (Game1.gameMap.psychoTVAlpha > 0f)
            {
                return;
            }
            if (Game1.camMgr.bossToast.frame >= 0f)
            {
                return;
            }
            Vector2 threedeeOffset;
            threedeeOffset = default;
            // Worked out once here and passed to DrawTimes; the helper methods recompute it from
            // the view index.
            switch (threedee)
            {
                case 0:
                    {
                        threedeeOffset.X = 1f;
                        break;
                    }
                case 1:
                    {
                        threedeeOffset.X = -1f;
                        break;
                    }
            }
            // Prompts, the neko toast and the inventory are drawn before the early returns below,
            // so they stay visible even while pickups or a tutorial hide the rest.
            this.DrawPrompts(sprite, threedee);
            if (Game1.gameMap.nekoToastyFrame > 0f)
            {
                Game1.gameMap.DrawNekoToasty(sprite);
            }
            if (this.invMgr.IsActive())
            {
                this.invMgr.Draw(sprite, threedee);
            }
            // The pickup screen and the tutorial each end the HUD draw after drawing themselves.
            // Pickups win when both are active.
            if (this.pickups.IsActive())
            {
                this.pickups.Draw(sprite, threedee);
                return;
            }
            if (this.tutMgr.IsGoing())
            {
                this.tutMgr.Draw(sprite, threedee);
                return;
            }
            // A running end-level sequence or a playing scene hides the rest of the HUD. The
            // end-level screen itself is drawn separately through DrawEndLevel.
            if (this.endLevel.active)
            {
                return;
            }
            if (Game1.sceneMgr.playing)
            {
                return;
            }
            // During the chase, the pulsing A prompt appears only while character 0 plays the
            // armpanic animation.
            if (Game1.gameMap.slavachase)
            {
                if ((Game1.character[0].charAnim.animName == "armpanic"))
                {
                    // time is the fractional part of tvFrame * 100, so it climbs from 0 to 1 and
                    // wraps. That gives a pulsing scale from 1.2 to 1.7 for the dark backing
                    // sprite and from 1 to 1.2 for the button. The backing cell is picked at
                    // random along one row on every draw.
                    float time = (Game1.gameMap.tvFrame * 100f) - (int)(Game1.gameMap.tvFrame * 100f);
                    sprite.Draw(Game1.spritesTex, (ScrollManager.screenSize / 2f) + new Vector2(0, 200f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(384 + (Rand.GetRandomInt(0, 6) * 64), 4 * 64, 64, 64)), new Color(0f, 0f, 0f, 1f), 0f, new Vector2(32f, 32f), 1.2f + time * 0.5f, SpriteEffects.None, 1f);
                    melvelinPort.DrawButtonAttrib('A', (ScrollManager.screenSize / 2f) + new Vector2(0, 200f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Color(1f, 1f, 1f, 1f), 0f, new Vector2(32f, 32f), 1f + time * 0.2f, SpriteEffects.None, 1f);
                }
            }
            // Same pulsing prompt, with Y. The flag is cleared after drawing, so the prompt shows
            // only on frames where chainMash has been set again since the previous draw.
            if (Game1.gameMap.chainMash)
            {
                float time = (Game1.gameMap.tvFrame * 100f) - (int)(Game1.gameMap.tvFrame * 100f);
                sprite.Draw(Game1.spritesTex, (ScrollManager.screenSize / 2f) + new Vector2(0, 200f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(384 + (Rand.GetRandomInt(0, 6) * 64), 4 * 64, 64, 64)), new Color(0f, 0f, 0f, 1f), 0f, new Vector2(32f, 32f), 1.2f + time * 0.5f, SpriteEffects.None, 1f);
                melvelinPort.DrawButtonAttrib('Y', (ScrollManager.screenSize / 2f) + new Vector2(0, 200f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Color(1f, 1f, 1f, 1f), 0f, new Vector2(32f, 32f), 1f + time * 0.2f, SpriteEffects.None, 1f);
                Game1.gameMap.chainMash = false;
            }
            // The 'u' glyph repeats on a cycle of tvFrame * 10. Its fractional part times 6 gives
            // time in 0 to 6: invisible below 2, fading in from 2 to 3, solid up to 5 and fading
            // out by 6. For example, time 2.5 gives alpha 0.5.
            if (Game1.gameMap.dentistChairMode || Game1.gameMap.bedMode)
            {
                float time = Game1.gameMap.tvFrame * 10f;
                time -= (int)time;
                time *= 6f;
                float alpha = 0f;
                if (time < 2f)
                {
                    alpha = 0f;
                }
                else if (time < 3f)
                {
                    alpha = time - 2f;
                }
                else if (time < 5f)
                {
                    alpha = 1f;
                }
                else if (time < 6f)
                {
                    alpha = 6f - time;
                }
                else
                {
                    alpha = 0f;
                }
                if (alpha > 0f)
                {
                    // Placed horizontally at the map's scriptTrigX and vertically 80 units above
                    // character 0. It rises 4 units for each unit of time through the cycle.
                    melvelinPort.DrawButtonAttrib('u', ScrollManager.GetScreenLoc(new Vector2(Game1.gameMap.scriptTrigX, Game1.character[0].charUpdate.loc.Y - 80f - (time * 4)), 1f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Color(1f, 1f, 1f, alpha), 0f, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
                }
            }
            // No overhead markers are drawn in the Asylum, Escape and EscapeOut themes, while the
            // inventory or shop is open, or in lockCharMode.
            if ((Game1.gameMap.theme.theme != Themes.ThemeType.Asylum) && (Game1.gameMap.theme.theme != Themes.ThemeType.Escape) && (Game1.gameMap.theme.theme != Themes.ThemeType.EscapeOut) && (!this.invMgr.IsActive() && (!Game1.gameMap.lockCharMode) && (!this.shopMgr.IsActive())))
            {
                // Arcade mode marks each arcade player using slots set elsewhere. Outside arcade
                // mode this code overwrites the slot table: with two or more players the slots are
                // 0 and 1; a single player gets slot 0 for a Welnovo character and slot 1
                // otherwise. The slot then picks the tint in DrawMarker.
                if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                {
                    for (int i = 0; i < Game1.arcade.players; i++)
                    {
                        this.DrawMarker(i, sprite, threedee);
                    }
                }
                else if (Game1.GetPlayers() > 1)
                {
                    Game1.arcade.player[0] = 0;
                    Game1.arcade.player[1] = 1;
                    for (int j = 0; j < Game1.GetPlayers(); j++)
                    {
                        this.DrawMarker(j, sprite, threedee);
                    }
                }
                else
                {
                    if ((Game1.character[0].GetMeta().isWelnovo))
                    {
                        Game1.arcade.player[0] = 0;
                    }
                    else
                    {
                        Game1.arcade.player[0] = 1;
                    }
                    this.DrawMarker(0, sprite, threedee);
                }
            }
            // Corner characters and the mouse HUD are drawn in every theme that gets this far;
            // DrawCornerChars makes its own theme checks.
            this.DrawCornerChars(sprite, threedee);
            melvelinPort.DrawMouseHUD(sprite, threedee);
            // Player panels, pet indicators and the shop are drawn only outside the Asylum,
            // Escape, Church and EscapeOut themes. An open shop ends the draw here, which hides
            // the boss bars, timers and debug readouts.
            if ((Game1.gameMap.theme.theme != Themes.ThemeType.Asylum) && (Game1.gameMap.theme.theme != Themes.ThemeType.Escape) && (Game1.gameMap.theme.theme != Themes.ThemeType.Church) && (Game1.gameMap.theme.theme != Themes.ThemeType.EscapeOut))
            {
                this.playerHUD[0].Draw(sprite, threedee);
                if (Game1.GetPlayers() == 2)
                {
                    this.playerHUD[1].Draw(sprite, threedee);
                }
                // Character slots 2 and 3 pair with petPlayer entries 0 and 1.
                for (int k = 2; k < 4; k++)
                {
                    if ((Game1.character[k].exists) && (Game1.petPlayerMgr.petPlayer[k - 2].IsActive()))
                    {
                        // An off-screen pet is shown by clamping its screen position into a
                        // 110-pixel margin and pointing an arrow that way: 0 at the right edge, pi
                        // at the left, pi/2 at the bottom and 3pi/2 at the top. Later checks
                        // override earlier ones, so at a corner the vertical direction wins. An
                        // angle still at -1 means the pet is on screen, and no arrow is drawn.
                        Vector2 loc = ScrollManager.GetScreenLoc(Game1.character[k].charUpdate.loc, 1f);
                        float padding = 110f;
                        float angle = -1f;
                        if (loc.X > ScrollManager.screenSize.X - padding)
                        {
                            loc.X = ScrollManager.screenSize.X - padding;
                            angle = 0f;
                        }
                        if (loc.X < padding)
                        {
                            loc.X = padding;
                            angle = 3.14f;
                        }
                        if (loc.Y > ScrollManager.screenSize.Y - padding)
                        {
                            loc.Y = ScrollManager.screenSize.Y - padding;
                            angle = 1.57f;
                        }
                        if (loc.Y < padding)
                        {
                            loc.Y = padding;
                            angle = 4.71f;
                        }
                        if (angle >= 0f)
                        {
                            sprite.Draw(Game1.spritesTex, loc + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(1 * 64, 12 * 64, 64, 64)), Color.White, angle, new Vector2(32f, 32f), 0.5f, SpriteEffects.None, 1f);
                        }

                        // Chow is shown as a row of icons, one per whole unit plus a partial one.
                        // Chow 2.5 gives three icons, the last at 0.35 * 0.5 = 0.175 scale. A
                        // whole value such as 3 draws a fourth icon at scale 0. The slot 2 pet's
                        // row starts 530 pixels left of centre and steps right by 12 pixels; the
                        // slot 3 row mirrors it.
                        float chow = Game1.petPlayerMgr.GetChow(k);
                        if (chow > 0f)
                        {
                            for (int chowI = 0; chowI < (int)(chow + 1); chowI++)
                            {
                                Rectangle chowRect = new Rectangle(896, 896, 32, 32);
                                float chowScale = 0.35f + (0f);
                                if ((chowI == (int)(chow)))
                                {
                                    chowScale *= chow - chowI;
                                }
                                Color chowCol = new Color(1f, 0f, 0f, 0.5f);
                                // Icons 2 and 6 switch to double size, another source cell and a
                                // solid colour only when they lie below the whole part of chow.
                                // For example, chow 3 makes icon 2 special.
                                if ((chowI < (int)(chow)) || (chowScale >= 0.5f))
                                {
                                    if ((chowI == 2))
                                    {
                                        chowScale *= 2f;
                                        chowRect.X = 640;
                                        chowRect.Y = 608;
                                        chowCol = new Color(1f, 0f, 1f, 1f);
                                    }
                                    if ((chowI == 6))
                                    {
                                        chowScale *= 2f;
                                        chowRect.X = 896;
                                        chowRect.Y = 864;
                                        chowCol = new Color(1f, 1f, 0f, 1f);
                                    }
                                }
                                // Each icon's source cell moves by a random multiple of 32 pixels
                                // on every draw.
                                chowRect.X += Rand.GetRandomInt(0, 4) * 32;
                                sprite.Draw(Game1.spritesTex, new Vector2((ScrollManager.screenSize.X / 2f) + (530f * ((k == 2 ? -1 : 1))) + (12f * chowI * ((k == 2 ? 1 : -1))), 500f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(chowRect), chowCol, 0f, new Vector2(16f, 16f), chowScale, SpriteEffects.None, 1f);
                            }
                        }
                    }
                }
                if (this.shopMgr.IsActive())
                {
                    this.shopMgr.Draw(sprite, threedee);
                    return;
                }
            }
            // Boss bars stack upward from 100 pixels above the bottom edge, 32 pixels apart, each
            // centred by its own width. The death-focus camera hides them.
            if (!Game1.gameMap.welnovoDeathFocus)
            {
                if (this.totalBoss > 0)
                {
                    for (int btss = 0; btss < this.totalBoss; btss++)
                    {
                        this.bossBox[btss].Draw(sprite, new Vector2((ScrollManager.screenSize.X / 2f) - (this.bossBox[btss].width / 2f), (ScrollManager.screenSize.Y - 100f) - (32f * btss)) + (threedeeOffset * HUD.THREEDEE_OFFSET), 1f, false);
                    }
                }
            }
            // Each debug counter draws a translucent backing box, a label and a number. The
            // number's X adds the view shift cast to int, because DrawScore takes integer
            // coordinates.
            if (DebugManager.showFPS != 0)
            {
                sprite.Draw(Game1.spritesTex, new Vector2(80f, 240f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(640, 384, 256, 64)), new Color(0f, 0f, 0f, 0.6f), 0f, new Vector2(), new Vector2(0.43f, 0.77f), SpriteEffects.None, 1f);
                Text.DrawCText(sprite, new Vector2(90f, 250f) + (threedeeOffset * HUD.THREEDEE_OFFSET), DebugManager.fpsString, Color.Lime, 0.7f, 0);
                Text.DrawScore(160 + (int)(threedeeOffset.X * HUD.THREEDEE_OFFSET), 250, (long)DebugManager.fps, new Color(1f, 1f, 1f, 1f), sprite, false, 0f, 0.7f);
            }
            if (DebugManager.showSprites != 0)
            {
                sprite.Draw(Game1.spritesTex, new Vector2(80f, 280f) + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(640, 384, 256, 64)), new Color(0f, 0f, 0f, 0.6f), 0f, new Vector2(), new Vector2(0.73f, 0.77f), SpriteEffects.None, 1f);
                Text.DrawCText(sprite, new Vector2(90f, 290f) + (threedeeOffset * HUD.THREEDEE_OFFSET), DebugManager.spritesString, Color.Red, 0.7f, 0);
                Text.DrawScore(250 + (int)(threedeeOffset.X * HUD.THREEDEE_OFFSET), 290, DebugManager.totalSprites, new Color(1f, 1f, 1f, 1f), sprite, false, 0f, 0.7f);
            }
            if ((Game1.levelMgr.currentTrack == LevelManager.DISH_PRACTICE) || (Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE))
            {
                Game1.practice.Draw(sprite, threedee);
            }
            // In arcade Blitz and TurboBlitz levels the blitz timer takes the place of DrawTimes;
            // other arcade levels draw no timer here.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
            {
                if ((Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Blitz) || (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.TurboBlitz))
                {
                    // The whole part of blitzFrame picks a string from timeStr, clamped to the
                    // array bounds. The fractional part drives a shake over the last 0.2 of each
                    // unit. For example, 7.9 shows timeStr[7] with alpha2 0.1: two red copies at
                    // alpha 0.3 jitter up to 10 pixels, and the white text up to 5.
                    int pIdx = (int)Game1.arcade.blitzFrame;
                    if (pIdx < 0)
                    {
                        pIdx = 0;
                    }
                    if (pIdx > HUDStrings.timeStr.Length - 1)
                    {
                        pIdx = HUDStrings.timeStr.Length - 1;
                    }
                    float ease = Game1.arcade.blitzFrame - (int)(Game1.arcade.blitzFrame);
                    float alpha2 = ease - 0.8f;
                    if (alpha2 < 0f)
                    {
                        alpha2 = 0f;
                    }
                    if (alpha2 > 0f)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, 100f)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha2 * 20f) + threedeeOffset, HUDStrings.timeStr[pIdx], new Color(1f, 0f, 0f, alpha2 * 3), 1.3f, 1);
                        }
                    }
                    Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, 100f)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha2 * 10f) + threedeeOffset, HUDStrings.timeStr[pIdx], new Color(1f, 1f, 1f, 1f), 1.3f, 1);
                }
            }
            else
            {
                this.DrawTimes(sprite, threedeeOffset);
            }
            if (this.waveDefeatedFrame > 0f)
            {
                this.DrawWaveDefeated(sprite, threedee);
            }
            // In networked sessions, a blinking icon is drawn above the centre while the net game
            // reports panic. It shows on frames where the whole part of gameMap.frame * 2 is even.
            if ((Game1.netSession.IsHost()) || (Game1.netSession.IsClient()))
            {
                if ((Game1.netSession.netGame.IsPanic()) && ((int)(Game1.gameMap.frame * 2) % 2 == 0))
                {
                    sprite.Draw(Game1.spritesTex, (ScrollManager.screenSize / 2f) + new Vector2(0, -200f), new Rectangle?(new Rectangle((int)ScrollManager.screenSize.X - (7 * 28), 864, 64, 64)), new Color(1f, 1f, 1f, 1f), 0f, new Vector2(32f, 32f), 2.0f, SpriteEffects.None, 1f);
                }
            }
            // Debug performance and history graphs are drawn last, so they sit on top of the other
            // HUD elements.
            if ((DebugManager.showPerf))
            {
                DebugManager.DrawPerf(sprite, new Vector2(84f, 450f), threedee);
            }
            if ((DebugManager.showSprites == DebugManager.StatMode.History) || (DebugManager.showFPS == DebugManager.StatMode.History))
            {
                DebugManager.DrawHistory(sprite, new Vector2(84f, 340f), threedee);
            }
        }

        /// <summary>
        /// Draws up to two stacked timers. A speedrun timer from the level's elapsed time goes at y
        /// 100. If the current map's countdown is active, its count goes below: at 130 when the
        /// speedrun timer is shown, at 100 otherwise. Both use the same clamped index, red shaking
        /// copies and white main text as the blitz timer in Draw.
        /// </summary>
        private void DrawTimes(SpriteBatch sprite, Vector2 offx)
        {
            float freeY = 100f;
            if (IxdaRo.player.GameSettings.difficulty == IxdaRo.player.GameSettings.DIFFICULTY_SPEEDRUN)
            {
                // The whole part of elapsedTime indexes timeStr, clamped between 0 and the last
                // entry, so a long run keeps showing the last string.
                int ind0 = (int)Game1.levelMgr.elapsedTime;
                if (ind0 < 0)
                {
                    ind0 = 0;
                }
                if (ind0 > HUDStrings.timeStr.Length - 1)
                {
                    ind0 = HUDStrings.timeStr.Length - 1;
                }
                float frame0 = ((Game1.levelMgr.elapsedTime) - (int)(Game1.levelMgr.elapsedTime));
                if (ind0 < HUDStrings.timeStr.Length)
                {
                    // The shake appears only over the last 0.2 of each whole unit. For example,
                    // frame0 0.85 gives alpha 0.05, so the white text jitters up to 2.5 pixels.
                    float alpha = (frame0) - 0.8f;
                    if (alpha < 0f)
                    {
                        alpha = 0f;
                    }
                    if (alpha > 0f)
                    {
                        for (int i0 = 0; i0 < 2; i0++)
                        {
                            Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, 100f)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha * 20f) + offx, HUDStrings.timeStr[ind0], new Color(1f, 0f, 0f, alpha * 3), 1.3f, 1);
                        }
                    }
                    Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, 100f)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha * 10f) + offx, HUDStrings.timeStr[ind0], new Color(1f, 1f, 1f, 1f), 1.3f, 1);
                }
                else
                {
                    Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, 100f)) + (offx), HUDStrings.nullString, new Color(1f, 1f, 1f, 1f), 1.3f, 1);
                }
                // Moves the map countdown down 30 pixels so it does not overlap the speedrun
                // timer.
                freeY += 30f;
            }
            if (Game1.gameMap.CurMap().scriptMgr.mapCountDown.GetActive())
            {
                // The countdown frame follows the same rule as the speedrun timer: whole part as a
                // clamped index, fractional part as the shake.
                float frame = Game1.gameMap.CurMap().scriptMgr.mapCountDown.countDownFrame;
                int ind = (int)frame;
                if (ind < 0)
                {
                    ind = 0;
                }
                if (ind > HUDStrings.timeStr.Length - 1)
                {
                    ind = HUDStrings.timeStr.Length - 1;
                }
                float frame2 = frame - (int)(frame);
                if (ind < HUDStrings.timeStr.Length)
                {
                    float alpha2 = frame2 - 0.8f;
                    if (alpha2 < 0f)
                    {
                        alpha2 = 0f;
                    }
                    if (alpha2 > 0f)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, freeY)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha2 * 20f) + offx, HUDStrings.timeStr[ind], new Color(1f, 0f, 0f, alpha2 * 3), 1.3f, 1);
                        }
                    }
                    Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, freeY)) + (Rand.GetRandomVec2(-5f, 5f, -5f, 5f) * alpha2 * 10f) + offx, HUDStrings.timeStr[ind], new Color(1f, 1f, 1f, 1f), 1.3f, 1);
                }
                else
                {
                    Text.DrawJText(sprite, (new Vector2(ScrollManager.screenSize.X / 2f, freeY)) + (offx), HUDStrings.nullString, new Color(1f, 1f, 1f, 1f), 1.3f, 1);
                }
            }
        }

        /// <summary>
        /// Draws character prompts. :P
        /// </summary>
        /// <param name="sprite">Ye sprite batch.</param>
        /// <param name="threedee">Threedee mode.</param>
        private void DrawPrompts(SpriteBatch sprite, int threedee)
        {
            // Prompts are drawn for character slots 0 up to the player count, so this relies on
            // player characters filling the first slots of Game1.character.
            for (int i = 0; i < Game1.GetPlayers(); i++)
            {
                Game1.character[i].charUpdate.charPrompt.Draw(Game1.character[i], sprite, threedee);
            }
        }

        /// <summary>
        /// Draws the corner chars.
        /// </summary>
        /// <param name="sprite">The sprite batch.</param>
        /// <param name="threedee">Threedee mode.</param>
        private void DrawCornerChars(SpriteBatch sprite, int threedee)
        {
            // These returns happen before charBrite is changed, so those paths need nothing
            // restored.
            if (Game1.gameMap.lichFreakoutMode)
            {
                return;
            }
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
            {
                return;
            }
            Vector2 threedeeOffset;
            threedeeOffset = default;
            switch (threedee)
            {
                case 0:
                    {
                        threedeeOffset.X = 1f;
                        break;
                    }
                case 1:
                    {
                        threedeeOffset.X = -1f;
                        break;
                    }
            }
            // charBrite is forced to 1 for the icons drawn here and restored at the end, so the
            // rest of the frame keeps the filter's previous brightness. Any return added inside
            // the loop would leave it at 1.
            float oldCharBrite = IxdaRo.gameRender.GameRender.filterRender.charBrite;
            IxdaRo.gameRender.GameRender.filterRender.charBrite = 1f;
            for (int i = 0; i < Game1.character.Length; i++)
            {
                Character c = Game1.character[i];
                if (c.exists)
                {
                    // In the coop campaign, players 0 and 1 on the good team get a transition
                    // arrow when within 64 units of a map edge, moving toward that edge and
                    // holding its direction key. The left edge uses face 0 and the right edge face
                    // 1. The map's width is xSize times 64 units.
                    if (((c.team == Character.Team.GoodGuys) && (Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN) && (i < 2)))
                    {
                        Vector2 a = c.charUpdate.loc;
                        Vector2 b = c.charUpdate.traj;
                        if (((a.X < 64f) && (b.X < 0f) && Game1.character[i].charKeys.keyLeft))
                        {
                            this.DrawTransArrow(sprite, c, 0, threedee);
                        }
                        if (((a.X > (Game1.gameMap.CurMap().xSize * 64f) - 64f) && (b.X > 0f) && Game1.character[i].charKeys.keyRight))
                        {
                            this.DrawTransArrow(sprite, c, 1, threedee);
                        }
                    }
                    // Off-screen pointers are shown only for bad-team bosses that are active, not
                    // flagged nomusic and not grabbed, and whose spawn and wait timers have run
                    // out.
                    if ((c.team == Character.Team.BadGuys) && (!((c.charUpdate.inactive)) && (!((c.charUpdate.nomusic)))) && (c.GetMeta().isBoss) && (c.charUpdate.charGrab.grabbedByChar < 0) && (c.charUpdate.spawnFrame <= 0f) && (c.charUpdate.wait <= 0f))
                    {
                        // The character object is locked while its update, animation and render
                        // data are read. The lock matters only to other code that locks the same
                        // object.
                        lock (c)
                        {
                            CharUpdate cup = c.charUpdate;
                            Vector2 screen = ScrollManager.GetScreenLoc(cup.loc, 1f);
                            Vector2 size = c.charRect.GetSize();
                            float pad = 100f;
                            // A boss counts as off-screen once its extent, taken from its rect
                            // size, goes more than 100 pixels past the left, right or top edge, or
                            // its location is more than 100 pixels below the bottom.
                            if ((((screen.X - size.X < -pad) || (screen.X + size.X > ScrollManager.screenSize.X + pad)) || (screen.Y - size.Y < -pad)) || (screen.Y > ScrollManager.screenSize.Y + pad))
                            {
                                // The arrow is rotated by the angle between the boss and the
                                // screen centre plus pi/4. It is placed at the boss's mid-height
                                // point, clamped into a 160-pixel margin.
                                float angle = Trig.GetAngle(screen, ScrollManager.screenSize / 2f) + 0.785f;
                                Vector2 offset = ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0f, size.Y / 2f * -1), 1f);
                                float paddingIcon = 160f;
                                if (offset.Y < paddingIcon)
                                {
                                    offset.Y = paddingIcon;
                                }
                                if (offset.Y > ScrollManager.screenSize.Y - paddingIcon)
                                {
                                    offset.Y = ScrollManager.screenSize.Y - paddingIcon;
                                }
                                if (offset.X < paddingIcon)
                                {
                                    offset.X = paddingIcon;
                                }
                                if (offset.X > ScrollManager.screenSize.X - paddingIcon)
                                {
                                    offset.X = ScrollManager.screenSize.X - paddingIcon;
                                }
                                sprite.Draw(Game1.spritesTex, offset + (threedeeOffset * HUD.THREEDEE_OFFSET), new Rectangle?(new Rectangle(4 * 256, 0 * 128, 128, 128)), new Color(1f, 0f, 0f, 1f), angle, new Vector2(64f, 64f), 1f, SpriteEffects.None, 1f);
                                // A small portrait of the boss is drawn 60 pixels below the arrow,
                                // scaled so its width plus height comes to about 90 pixels. For
                                // example, a 60 by 120 rect gives a scale of 0.5.
                                offset.Y += 60f;
                                float scale1 = 90f / (size.X + size.Y);
                                CharDef cdef = Game1.charDef[c.cDef];
                                CharAnim can = c.charAnim;
                                CharRender cr = c.charRender;
                                int cmta = c.charMeta;
                                // When the current keyframe is marked lerp, the next keyframe's
                                // frameRef is passed for blending. The index wraps to keyframe 0
                                // at the end of the array, at a null entry, or at an entry whose
                                // duration is not positive.
                                if (cdef.GetAnimation(can.anim).GetKeyFrame(can.GetKey()).lerp)
                                {
                                    int looka = can.GetKey() + 1;
                                    if ((looka >= cdef.GetAnimation(can.anim).getKeyFrameArray().Length))
                                    {
                                        looka = 0;
                                    }
                                    else if ((cdef.GetAnimation(can.anim).GetKeyFrame(looka) == null))
                                    {
                                        looka = 0;
                                    }
                                    else if ((cdef.GetAnimation(can.anim).GetKeyFrame(looka).duration <= 0))
                                    {
                                        looka = 0;
                                    }
                                    cr.DrawCharacter(sprite, offset + (threedeeOffset * HUD.THREEDEE_OFFSET), scale1, cup.face, can.GetCurFrame(), cdef, Game1.charMeta[cmta], null, null, cup, c, cdef.GetAnimation(can.anim).GetKeyFrame(looka).frameRef, false);
                                }
                                else
                                {
                                    cr.DrawCharacter(sprite, offset + (threedeeOffset * HUD.THREEDEE_OFFSET), scale1, cup.face, can.GetCurFrame(), cdef, Game1.charMeta[cmta], cup, c);
                                }
                            }
                        }
                    }
                }
            }
            IxdaRo.gameRender.GameRender.filterRender.charBrite = oldCharBrite;
        }

        /// <summary>
        /// Draws the wave defeated crap.
        /// </summary>
        /// <param name="sprite">The sprite batch.</param>
        /// <param name="threedee">3-dee views.</param>
        private void DrawWaveDefeated(SpriteBatch sprite, int threedee)
        {
            // Uses the same three-stage envelope as the burst in Update, so the streaks and the
            // burst fade together.
            float alpha = 1f;
            if (this.waveDefeatedFrame > 0.95f)
            {
                alpha = (1f - this.waveDefeatedFrame) * 20f;
            }
            else if (this.waveDefeatedFrame < 0.9f)
            {
                alpha = this.waveDefeatedFrame * 1.1111112f;
            }
            else
            {
                alpha = 1f;
            }
            // 32 black streaks are scattered 400 to 800 pixels from the screen centre, at new
            // random spots on every draw. Each is rotated to its own direction from the centre,
            // and its scale is random between 0.1 and 2 on each axis.
            for (int i = 0; i < 32; i++)
            {
                float angle = Rand.GetRandomFloat(0f, 6.28f);
                sprite.Draw(Game1.spritesTex, (ScrollManager.screenSize / 2f) + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * Rand.GetRandomFloat(400f, 800f), new Rectangle?(new Rectangle(128, Rand.GetRandomInt(0, 3) * 32, 128, 32)), new Color(0f, 0f, 0f, alpha), angle, new Vector2(64f, 16f), Rand.GetRandomVec2(0.1f, 2f, 0.1f, 2f), SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Draws one lens-flare piece on a line through the screen centre: p of 0.5 lands at the
        /// centre, and 0 and 1 land on opposite sides, pushed out by 0.8 + 0.3 * frame. idx 0 uses
        /// the 128-pixel cell; higher idx values step through 64-pixel cells. A non-zero off.X is
        /// moved 2 * p further in its own direction. Alpha is 0.175 of the value given, and the
        /// sprite turns by frame radians.
        /// </summary>
        private void DrawLensFlareBit(SpriteBatch sprite, float p, int idx, float alpha, float frame, float size, Vector2 off)
        {
            Rectangle bounds = new Rectangle(31 * 32, 32 * 32, 128, 128);
            if ((idx > 0))
            {
                bounds = new Rectangle(800 + (64 * (idx - 1)), 34 * 32, 64, 64);
            }
            if ((off.X > 0f))
            {
                off.X = off.X + (p * 2f);
            }
            if ((off.X < 0f))
            {
                off.X = off.X - (p * 2f);
            }
            p -= 0.5f;
            Vector2 screen = new Vector2(ScrollManager.screenSize.X * p, (ScrollManager.screenSize.Y - 80f) * p);
            screen *= 0.8f + (frame * 0.3f);
            screen += ScrollManager.screenSize / 2f;
            sprite.Draw(Game1.spritesTex, screen + off, new Rectangle?(bounds), new Color(1f, 1f, 1f, alpha * 0.175f), frame, new Vector2(bounds.Width / 2, bounds.Height / 2), size, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Draws the fancy transition arrow.
        /// </summary>
        /// <param name="sprite">The sprite batch.</param>
        /// <param name="c">The character.</param>
        /// <param name="face">The dude's face.</param>
        /// <param name="threedee">3-dee views.</param>
        private void DrawTransArrow(SpriteBatch sprite, Character c, int face, int threedee)
        {
            // The arrow starts 40 units above the character and is clamped into a 100-pixel screen
            // margin. It then slides 50 pixels over one transFrame cycle, leftward for face 0 and
            // rightward for face 1, and is centred at 0.5.
            Vector2 loc = ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0f, -40f), 1f);
            Vector2 threedeeOffset;
            threedeeOffset = default;
            switch (threedee)
            {
                case 0:
                    {
                        threedeeOffset.X = 1f;
                        break;
                    }
                case 1:
                    {
                        threedeeOffset.X = -1f;
                        break;
                    }
            }
            float padding = 100f;
            if (loc.X < padding)
            {
                loc.X = padding;
            }
            if (loc.Y < padding)
            {
                loc.Y = padding;
            }
            if (loc.X > ScrollManager.screenSize.X - padding)
            {
                loc.X = ScrollManager.screenSize.X - padding;
            }
            if (loc.Y > ScrollManager.screenSize.Y - padding)
            {
                loc.Y = ScrollManager.screenSize.Y - padding;
            }
            float off1 = ((face == 0) ? (-1f) : 1f) * 50f;
            loc.X += off1 * (this.transFrame - 0.5f);
            // Fades in over the first 0.2 of the cycle and out over the last 0.2, so both 0.1 and
            // 0.9 give 0.5. The glyph is turned pi/2 for face 0 and -pi/2 for face 1.
            float alpha = 1f;
            if (this.transFrame < 0.2f)
            {
                alpha = this.transFrame * 5f;
            }
            if (this.transFrame > 0.8f)
            {
                alpha = (1f - this.transFrame) * 5f;
            }
            melvelinPort.DrawButtonAttrib('d', loc + threedeeOffset, new Color(1f, 1f, 1f, alpha), (face == 0) ? 1.57f : -(1.57f), new Vector2(32f, 32f), 2.0f, SpriteEffects.None, 1f);
        }

        internal void DrawArcadeIn(SpriteBatch spriteBatch, int threedee)
        {
            this.arcadeIn.Draw(spriteBatch, threedee);
        }

        /// <summary>
        /// Reports the arcade intro's IsActive result, which can differ from the active field that
        /// Update checks.
        /// </summary>
        internal bool IsArcadeIn()
        {
            return this.arcadeIn.IsActive();
        }

        /// <summary>
        /// Opens the 0.5 window in which DefeatWave can fire. Update spends it at the frame time's
        /// rate, so DefeatWave must follow before it runs out.
        /// </summary>
        internal void ResetWaveDefeatedOkFrame()
        {
            this.waveDefeatedOkFrame = 0.5f;
        }

        /// <summary>
        /// How much is read depends on EndLevel.ReadEndStuff, so the sender must write the packet
        /// in the same order.
        /// </summary>
        internal void ReadEndLevelStuff(PacketReader reader)
        {
            this.endLevel.ReadEndStuff(reader);
        }

        /// <summary>
        /// Clears the active flag and readBeforeSave. Other end-level fields, such as frame and
        /// noSave, are left as they are.
        /// </summary>
        internal void ResetEndLevel()
        {
            this.endLevel.active = false;
            this.endLevel.readBeforeSave = false;
        }

        /// <summary>
        /// Jumps the end-level frame to 22, so GetEndLevelAlpha reports 1. RetryEndLevelNoSave uses
        /// 20 and also sets noSave.
        /// </summary>
        internal void RetryEndLevel()
        {
            this.endLevel.frame = 22f;
        }

        internal void RetryEndLevelNoSave()
        {
            this.endLevel.frame = 20f;
            this.endLevel.noSave = true;
        }

        internal void ReceiveServerTime(float t)
        {
            this.endLevel.ReceiveServerTime(t);
        }

        /// <summary>
        /// True for the whole flash-and-fade, from DefeatWave until Update takes the timer to 0 or
        /// below.
        /// </summary>
        internal bool WaveDefeated()
        {
            return (this.waveDefeatedFrame > 0f);
        }

        /// <summary>
        /// Hides the tutorial at once by clearing its active flag and alpha directly.
        /// </summary>
        internal void ClearTut()
        {
            this.tutMgr.active = false;
            this.tutMgr.alpha = 0f;
        }

        /// <summary>
        /// Only sets the flag; ResetEndLevel is the one place here that clears it again.
        /// </summary>
        internal void SetEndLevelReadBeforeSave()
        {
            this.endLevel.readBeforeSave = true;
        }
    }
}
