/*
 * Drives one menu screen. Update fades the screen and each row in or out, eases shared menuMgr
 * scroll, ink and glow values toward this screen's goals, and, once mostly visible, reads pad and
 * mouse input to move selected, change a row's xSel choice and call the virtual Click and Cancel
 * hooks. Draw stacks heading, messages and rows down a running y offset and renders them with
 * shadows and edge fades. Boolean mode flags pick the branches, and movesList and howToPlay need
 * the matching subclass because the code casts this. Draw writes selY, and Update reads it next
 * frame to scroll that row into view.
 */
namespace IxdaRo.menu.levels
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.GamerServices;
    using System;
    using System.Text;
    using global::director;
    using IxdaRo;

    /// <summary>
    /// Subclasses override Click, Cancel and DrawHeading. Update keeps running after active turns
    /// false, so alpha and every item alpha can fade back to zero.
    /// </summary>
    public class MenuLevel
    {
        /// <summary>
        /// Title drawn above the rows. When it is null, Draw skips it but still reserves the 40
        /// units of y it would have taken.
        /// </summary>
        public StringBuilder heading;
        /// <summary>
        /// Optional lines shown between the heading and the rows. Each takes 36 units of y, with 10
        /// more above and below the whole block.
        /// </summary>
        public StringBuilder[] message;
        /// <summary>
        /// The rows of this screen. Update and Draw read item.Length without a null check, so it
        /// must be set before the first call of either.
        /// </summary>
        public MenuItem[] item;
        /// <summary>
        /// When true, the screen fades in and takes input. When false, Update only fades it and its
        /// rows out.
        /// </summary>
        public bool active;
        /// <summary>
        /// Screen fade from 0 to 1. Input is read only above 0.6, and Draw's text fade also starts
        /// at 0.6.
        /// </summary>
        public float alpha;
        /// <summary>
        /// Index of the highlighted row in item. On a leaderboard screen it indexes board rows
        /// instead. The accept and left/right checks ignore -1.
        /// </summary>
        public int selected;
        /// <summary>
        /// Layout anchor for the heading and first row. Draw may replace it for pause, controls,
        /// demo-end and press-start cases, and DrawSelectPlayers overwrites the field itself.
        /// </summary>
        public Vector2 orig;
        /// <summary>
        /// Controls screen: the heading is hidden, the layout is centred lower, and DrawControls
        /// shows the layout chosen by item[0].xSel.
        /// </summary>
        public bool controls;
        public bool video;
        /// <summary>
        /// Draw shows the two-slot player list and returns without drawing rows.
        /// </summary>
        public bool selectPlayers;
        /// <summary>
        /// Navigation and drawing go to Game1.leaderBoard, and Draw returns before the normal rows.
        /// </summary>
        public bool leaderboard;
        /// <summary>
        /// Narrows the scroll window and edge fades, and makes Draw recompute each row's enabled
        /// flag from saved scores every frame.
        /// </summary>
        public bool arcadeScores;
        /// <summary>
        /// Draw hands the whole body to Game1.menuMgr.buy and hides the heading.
        /// </summary>
        public bool buy;
        /// <summary>
        /// Draw casts this to HowToPlay, so this flag must only be set on that subclass. Rows are
        /// pushed 400 units down.
        /// </summary>
        public bool howToPlay;
        public bool searching;
        /// <summary>
        /// Every row except the last two is drawn left-aligned.
        /// </summary>
        public bool listGames;
        /// <summary>
        /// The first two rows show Game1.netSession gamer tags instead of item text.
        /// </summary>
        public bool lobby;
        /// <summary>
        /// Copied into Game1.menuMgr.sceneLoc on every active Update.
        /// </summary>
        public SceneLoc sceneLoc;
        /// <summary>
        /// Target that Game1.menuMgr.curScroll eases toward while this screen is active.
        /// </summary>
        public Vector2 mapScrollGoal;
        /// <summary>
        /// Target that Game1.menuMgr.glow eases toward, closing a share of the gap equal to
        /// FMan.realTime each update.
        /// </summary>
        public Vector2 glowGoal;
        /// <summary>
        /// Once alpha passes 0.5, Draw shows the world map instead of rows. Update limits selection
        /// to reachable levels and lets left/right move it.
        /// </summary>
        public bool worldmap;
        /// <summary>
        /// Enables scrollVal. When false, Draw resets scrollVal to 0 on every call.
        /// </summary>
        public bool scrolling;
        /// <summary>
        /// Vertical offset subtracted from most drawn y positions, so a larger value shifts content
        /// up.
        /// </summary>
        public float scrollVal;
        /// <summary>
        /// Update casts this to MovesList, so this flag must only be set on that subclass. The list
        /// scrolls freely and can jump between its scrollIdx stops.
        /// </summary>
        public bool movesList;
        /// <summary>
        /// scrollVal wraps within 0 to 90 and drifts forward on its own, and Game1.credits draws
        /// the list.
        /// </summary>
        public bool credits;
        /// <summary>
        /// Single-choice rows draw near the bottom centre, blips are not updated, and every pad's
        /// input is enabled.
        /// </summary>
        public bool pressStartScreen;
        /// <summary>
        /// Layout y of the highlighted row, or of the last row on a moves list. Draw writes it and
        /// the next Update reads it to keep that row on screen.
        /// </summary>
        private float selY;
        /// <summary>
        /// Draw darkens the screen, shows loadingTex and calls DrawHeading instead of drawing rows.
        /// </summary>
        public bool demoEnd;
        /// <summary>
        /// Enables player two's input as well as player one's.
        /// </summary>
        public bool coopLev;
        /// <summary>
        /// True while a moves-list jump toward a smaller stop is running. It clears on reaching a
        /// stop or 0.
        /// </summary>
        private bool skippingUp;
        /// <summary>
        /// True while a moves-list jump toward a larger stop is running. It clears on reaching a
        /// stop or the last entry of scrollIdx.
        /// </summary>
        private bool skippingDown;
        /// <summary>
        /// When Go, left/right and up/down are ignored, multi-choice rows draw without arrows, and
        /// single-choice rows are hidden.
        /// </summary>
        public CoopReadyState coopReadyState;
        /// <summary>
        /// Blocks mouse hover selection and all navigation, but not accept or cancel.
        /// </summary>
        public bool moveLocked;

        /// <summary>
        /// Called once per frame. The active branch fades in and eases shared values, and reads
        /// input only when alpha is above 0.6 and menuMgr.transMode is 0. The inactive branch only
        /// fades out.
        /// </summary>
        public virtual void Update()
        {
            if (active)
            {
                // Fade-in completes once the FMan.realTime values added here sum to 1. The
                // fade-out further down runs at 0.5, so it takes twice as long.
                if (alpha < 1f)
                {
                    alpha += FMan.realTime * 1f;
                    if (alpha > 1f)
                    {
                        alpha = 1f;
                    }
                }
                // Each row fades at its own rate fac, independent of the screen alpha.
                for (int i = 0; i < item.Length; i++)
                {
                    if (item[i].alpha < 1f)
                    {
                        item[i].alpha += FMan.realTime * item[i].fac;
                        if (item[i].alpha > 1f)
                        {
                            item[i].alpha = 1f;
                        }
                    }
                }
                Game1.menuMgr.sceneLoc = sceneLoc;
                if (movesList)
                {
                    // Once mostly visible, a moves list pulls orig.Y - scrollVal down toward 330
                    // (0x14a) at 220 plus the excess per unit realTime; an excess of 50 adds
                    // realTime * 270. The second check lowers scrollVal so the last row's screen
                    // y, from selY, stays at or above 500.
                    if (alpha > 0.9f)
                    {
                        if (orig.Y - scrollVal > 0x14a)
                        {
                            scrollVal += FMan.realTime * (220f + ((orig.Y - scrollVal) - 330f));
                        }
                        if ((selY + orig.Y) - scrollVal < 500f)
                        {
                            scrollVal -= FMan.realTime * (220f + (500f - ((selY + orig.Y) - scrollVal)));
                        }
                    }
                }
                else if (scrolling)
                {
                    // Screen y of the highlighted row from the last Draw. In pause mode the base
                    // is a fixed 100, matching the y Draw uses for the pause anchor.
                    float offset = (selY + orig.Y) - scrollVal;
                    if (Game1.menuMgr.pauseMode)
                    {
                        offset = (selY + 100f) - scrollVal;
                    }
                    // The row is kept between minOffset and maxOffset by moving scrollVal at 8
                    // times the overshoot per unit realTime. An offset of 600 with a max of 550
                    // adds realTime * 400.
                    float maxOffset = 550f;
                    float minOffset = 170f;
                    if (arcadeScores)
                    {
                        maxOffset = 300f;
                        minOffset = 200f;
                    }
                    // Credits ignore the highlighted row. scrollVal wraps, so dropping below 0
                    // jumps to 90 and passing 90 jumps to 0, which loops the steady drift added in
                    // the input section.
                    if (credits)
                    {
                        maxOffset = 90f;
                        if (scrollVal < 0f)
                        {
                            scrollVal = maxOffset;
                        }
                        if (scrollVal > maxOffset)
                        {
                            scrollVal = 0f;
                        }
                    }
                    else
                    {
                        if (offset > maxOffset)
                        {
                            scrollVal += (FMan.realTime * 8f) * (offset - maxOffset);
                        }
                        if (offset < minOffset)
                        {
                            scrollVal -= (FMan.realTime * 8f) * (minOffset - offset);
                        }
                    }
                }
                // Each shared menuMgr value closes a share of its remaining gap proportional to
                // FMan.realTime: 0.2 for scrollGoalOffsetAdd, 2 for curScroll and 1 for glow.
                Game1.menuMgr.scrollGoalOffsetAdd += ((Game1.menuMgr.scrollGoalOffset - Game1.menuMgr.scrollGoalOffsetAdd) * FMan.realTime) * 0.2f;
                // The exact step applied to curScroll is also passed to BumpInk, so both see the
                // same movement.
                Vector2 scrollStep = ((mapScrollGoal - Game1.menuMgr.curScroll) * FMan.realTime) * 2f;
                Game1.menuMgr.curScroll += scrollStep;
                Game1.menuMgr.BumpInk(scrollStep);
                Game1.menuMgr.glow += (glowGoal - Game1.menuMgr.glow) * FMan.realTime;
                if ((alpha > 0.6f) && (((int) Game1.menuMgr.transMode) == 0))
                {
                    int unlock;
                    // While menu level 0x16 is inactive and GetTrial is true, a GetUnlock result
                    // from 0 to 3 calls ShowUpsell. This check repeats on every frame that meets
                    // these conditions.
                    if (!Game1.menuMgr.levels[0x16].active && IxdaRo.guidestuff.GuideStuff.GetTrial())
                    {
                        unlock = Game1.menuMgr.GetUnlock();
                        if ((unlock > -1) && (unlock < 4))
                        {
                            IxdaRo.guidestuff.GuideStuff.ShowUpsell(unlock);
                        }
                    }
                    if (movesList)
                    {
                        // Holding up or down scrolls at 250 per unit realTime. Each unit of mouse
                        // wheel delta moves scrollVal 0.2 the opposite way.
                        if (Game1.menuMgr.GetHeldUp())
                        {
                            scrollVal -= FMan.realTime * 250f;
                        }
                        if (Game1.menuMgr.GetHeldDown())
                        {
                            scrollVal += FMan.realTime * 250f;
                        }
                        if (melvelinPort.MouseScrollDelta != 0)
                        {
                            scrollVal += melvelinPort.MouseScrollDelta * -0.2f;
                        }
                        // A skip starts only when the other direction is not running, so at most
                        // one runs. If both are pressed on the same frame, up wins.
                        if (!skippingDown && Game1.menuMgr.GetSkipUp())
                        {
                            this.skippingUp = true;
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "swing");
                        }
                        if (!skippingUp && Game1.menuMgr.GetSkipDown())
                        {
                            this.skippingDown = true;
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "swing");
                        }
                        if (skippingDown || skippingUp)
                        {
                            // The cast throws InvalidCastException unless this is a MovesList.
                            // With no stops or a single stop there is nothing to jump between, so
                            // both flags are cleared.
                            MovesList list = (MovesList) this;
                            if (list.scrollIdx == null)
                            {
                                skippingDown = skippingUp = false;
                            }
                            else if (list.scrollIdx.Length < 2)
                            {
                                skippingDown = skippingUp = false;
                            }
                            else
                            {
                                // prevScroll lets the loops below find any stop that this frame's
                                // 2000-per-unit-realTime jump passed, and snap onto it.
                                float prevScroll = scrollVal;
                                if (skippingUp)
                                {
                                    // The upward jump ends at 0 if it gets there. Crossing a stop
                                    // (previous value above it, new value at or below it) snaps to
                                    // that stop, ends the skip and plays a hit. With stops {0,
                                    // 400, 900}, a prev of 950 and a new value of 880, scrollVal
                                    // becomes 900.
                                    scrollVal -= FMan.realTime * 2000f;
                                    if (scrollVal < 0f)
                                    {
                                        this.skippingUp = false;
                                        scrollVal = 0f;
                                    }
                                    for (int j = 0; j < list.scrollIdx.Length; j++)
                                    {
                                        if ((prevScroll > list.scrollIdx[j]) && (scrollVal <= list.scrollIdx[j]))
                                        {
                                            scrollVal = list.scrollIdx[j];
                                            this.skippingUp = false;
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "hit");
                                        }
                                    }
                                }
                                if (skippingDown)
                                {
                                    // The last entry of scrollIdx is the ceiling for a downward
                                    // jump. Crossing a stop snaps to it the same way: a prev of
                                    // 380 and a new value of 420 with a stop at 400 ends at 400.
                                    scrollVal += FMan.realTime * 2000f;
                                    if (scrollVal > list.scrollIdx[list.scrollIdx.Length - 1])
                                    {
                                        this.skippingDown = false;
                                        scrollVal = list.scrollIdx[list.scrollIdx.Length - 1];
                                    }
                                    for (int k = 0; k < list.scrollIdx.Length; k++)
                                    {
                                        if ((prevScroll < list.scrollIdx[k]) && (scrollVal >= list.scrollIdx[k]))
                                        {
                                            scrollVal = list.scrollIdx[k];
                                            this.skippingDown = false;
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "hit");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (credits)
                    {
                        // Credits drift forward at 2 per unit realTime. Holding down adds 5 more,
                        // and holding up subtracts 5, giving a net 3 backwards.
                        if (Game1.menuMgr.GetHeldUp())
                        {
                            scrollVal -= FMan.realTime * 5f;
                        }
                        if (Game1.menuMgr.GetHeldDown())
                        {
                            scrollVal += FMan.realTime * 5f;
                        }
                        scrollVal += FMan.realTime * 2f;
                    }
                    else if (!moveLocked)
                    {
                        // A hovered mouse row overrides the pad selection on every frame it is
                        // reported.
                        if (melvelinPort.MouseHoverItem > -1)
                        {
                            selected = melvelinPort.MouseHoverItem;
                        }
                        if (coopReadyState != CoopReadyState.Go)
                        {
                            // These flags carry a left or right press into the up/down step below,
                            // where on the world map they move the selection.
                            bool leftPressed = false;
                            bool rightPressed = false;
                            // Only a selected index inside item can change its choice.
                            if (selected < item.Length)
                            {
                                if (Game1.menuMgr.GetLeft() || melvelinPort.MouseClickLeft)
                                {
                                    if (selected > -1)
                                    {
                                        // Left lowers xSel by one and right raises it by one, and
                                        // the guards stop at both ends, so the modulo never wraps.
                                        // With three choices and xSel 0, left does nothing and
                                        // right gives 1, then 2, then stops.
                                        if (((item[selected].text != null) && (item[selected].text.Length > 1)) && (item[selected].xSel > 0))
                                        {
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "swing");
                                            item[selected].xSel = (item[selected].xSel + (item[selected].text.Length - 1)) % item[selected].text.Length;
                                        }
                                        if (worldmap)
                                        {
                                            leftPressed = true;
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "swing");
                                        }
                                    }
                                }
                                if (Game1.menuMgr.GetRight() || melvelinPort.MouseClickRight)
                                {
                                    if (selected > -1)
                                    {
                                        if (((item[selected].text != null) && (item[selected].text.Length > 1)) && (item[selected].xSel < (item[selected].text.Length - 1)))
                                        {
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "throw");
                                            item[selected].xSel = (item[selected].xSel + 1) % item[selected].text.Length;
                                        }
                                        if (worldmap)
                                        {
                                            rightPressed = true;
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "throw");
                                        }
                                    }
                                }
                            }
                            if (item != null)
                            {
                                int count = item.Length;
                                // For non-clients on the world map, count is the number of
                                // reachable rows. It stops at the first level on the current track
                                // and difficulty with no recorded time, and includes that level.
                                // Times {12.5, 30, 0, 0} break at n 2, so count is 3. unlockAll or
                                // running past levelData leaves count at item.Length, and GetTrial
                                // forces it to 1.
                                if (worldmap && !Game1.netSession.IsClient())
                                {
                                    for (int n = 0; n < item.Length; n++)
                                    {
                                        count = n + 1;
                                        IxdaRo.storage.PlayerLevelData.LevelTrack trackFromDifficulty = IxdaRo.storage.PlayerLevelData.GetTrackFromDifficulty(Game1.levelMgr.currentTrack, IxdaRo.player.GameSettings.difficulty);
                                        if (((n > -1) && (n < Game1.storageMgr.playerData[0].levelData[(int) trackFromDifficulty].levelData.Length)) && ((Game1.storageMgr.playerData[0].levelData[(int) trackFromDifficulty].levelData[n].time <= 0f) && !IxdaRo.debug.DebugManager.unlockAll))
                                        {
                                            break;
                                        }
                                    }

                                    if (IxdaRo.guidestuff.GuideStuff.GetTrial())
                                    {
                                        count = 1;
                                    }
                                }
                                if (leaderboard)
                                {
                                    // Up, down or the wheel moves selected over the board's
                                    // entryCount rows. Moving past the first or last row turns a
                                    // page when the board allows it, and otherwise clamps to that
                                    // row.
                                    int entryCount = Game1.leaderBoard.entryCount;
                                    if (Game1.menuMgr.GetUp(this) || (melvelinPort.MouseScrollDelta > 0))
                                    {
                                        selected--;
                                        if (selected < 0)
                                        {
                                            if (Game1.leaderBoard.CanPageUp())
                                            {
                                                Game1.leaderBoard.PageUp();
                                            }
                                            else
                                            {
                                                selected = 0;
                                            }
                                        }
                                    }
                                    if (Game1.menuMgr.GetDown(this) || (melvelinPort.MouseScrollDelta < 0))
                                    {
                                        selected++;
                                        if (selected >= entryCount)
                                        {
                                            if (Game1.leaderBoard.CanPageDown())
                                            {
                                                Game1.leaderBoard.PageDown();
                                            }
                                            else
                                            {
                                                selected = entryCount - 1;
                                            }
                                        }
                                    }
                                    // The remaining buttons are passed to the board as they are.
                                    // Accept sends the owning pad and the selected row.
                                    if (Game1.menuMgr.GetYOption())
                                    {
                                        Game1.leaderBoard.ToggleYOption();
                                    }
                                    if (Game1.menuMgr.GetLS())
                                    {
                                        Game1.leaderBoard.LeftFilter();
                                    }
                                    if (Game1.menuMgr.GetRS())
                                    {
                                        Game1.leaderBoard.RightFilter();
                                    }
                                    if (Game1.menuMgr.GetLeft())
                                    {
                                        Game1.leaderBoard.Left();
                                    }
                                    if (Game1.menuMgr.GetRight())
                                    {
                                        Game1.leaderBoard.Right();
                                    }
                                    if (Game1.menuMgr.GetAccept())
                                    {
                                        Game1.leaderBoard.Accept(Game1.menuMgr.GetOwner(), selected);
                                    }
                                }
                                else
                                {
                                    // Ordinary rows wrap within count, and adding count - 1 steps
                                    // back one without going negative: count 4 with selected 0
                                    // gives 3. A row whose str is null, which Draw shows as a
                                    // separator, is stepped over once more.
                                    if ((Game1.menuMgr.GetUp(this) || leftPressed) || (melvelinPort.MouseScrollDelta > 0))
                                    {
                                        selected = (selected + (count - 1)) % count;
                                        if ((item[selected].str == null) && !leaderboard)
                                        {
                                            selected = (selected + (count - 1)) % count;
                                        }
                                    }
                                    if ((Game1.menuMgr.GetDown(this) || rightPressed) || (melvelinPort.MouseScrollDelta < 0))
                                    {
                                        selected = (selected + 1) % count;
                                        if ((item[selected].str == null) && !leaderboard)
                                        {
                                            selected = (selected + 1) % count;
                                        }
                                    }
                                }
                                // Pulls selected back to count - 1 when count is smaller than the
                                // old selection, such as when GetTrial forces count to 1.
                                if ((count > 0) && (selected >= count))
                                {
                                    selected = count - 1;
                                }
                            }
                        }
                    }
                    // Accept or a mouse row click runs Click for an enabled in-range row and plays
                    // a thud for a disabled one. An out-of-range selected does nothing here.
                    if (Game1.menuMgr.GetAccept() || melvelinPort.MouseClickItem)
                    {
                        if ((selected > -1) && (selected < item.Length))
                        {
                            if (item[selected].enabled)
                            {
                                Click();
                            }
                            else
                            {
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "thud");
                            }
                        }
                    }
                    else if (((melvelinPort.MouseClickItem && !melvelinPort.MouseClickLeft) && !melvelinPort.MouseClickRight) && (melvelinPort.MouseHoverItem < item.Length))
                    {
                        if (item[melvelinPort.MouseHoverItem].enabled)
                        {
                            selected = melvelinPort.MouseHoverItem;
                            Click();
                        }
                        else
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "thud");
                        }
                    }
                    // Cancel is checked after accept, so both can run on the same frame.
                    if (Game1.menuMgr.GetCancel())
                    {
                        Cancel();
                    }
                    // Input enabling is refreshed on every active input frame: player one always,
                    // player two on co-op levels, and every pad on the press-start screen.
                    Game1.menuMgr.EnablePlayerOne();
                    if (coopLev)
                    {
                        Game1.menuMgr.EnablePlayerTwo();
                    }
                    if (pressStartScreen)
                    {
                        Game1.menuMgr.EnableAll();
                    }
                }
            }
            else
            {
                // When inactive, rows fade out at their own rates and call SetFac on reaching 0,
                // before any later fade-in. The screen alpha falls at 0.5 per unit realTime.
                for (int m = 0; m < item.Length; m++)
                {
                    if (item[m].alpha > 0f)
                    {
                        item[m].alpha -= FMan.realTime * item[m].fac;
                        if (item[m].alpha < 0f)
                        {
                            item[m].alpha = 0f;
                            item[m].SetFac();
                        }
                    }
                }
                if (alpha > 0f)
                {
                    alpha -= FMan.realTime * 0.5f;
                    if (alpha < 0f)
                    {
                        alpha = 0f;
                    }
                }
            }
        }

        /// <summary>
        /// The default accept action only plays a sound, and subclasses override it to act on
        /// selected.
        /// </summary>
        public virtual void Click()
        {
            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "sword1");
        }

        /// <summary>
        /// The default cancel action only plays a sound, and subclasses override it.
        /// </summary>
        public virtual void Cancel()
        {
            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "block");
        }

        /// <summary>
        /// Empty hook that Draw calls only on the demo-end screen.
        /// </summary>
        public virtual void DrawHeading(SpriteBatch sprite)
        {
        }

        /// <summary>
        /// threedee sets a 1-unit horizontal shift: 0 shifts right, 1 shifts left, and other values
        /// do not shift. Mouse hit areas are registered only when it is 0 or below, so a pair of
        /// calls with 0 and 1 registers them once.
        /// </summary>
        public virtual void Draw(SpriteBatch sprite, int threedee)
        {
            // Screens that don't scroll always draw at scrollVal 0, which also drops any value
            // Update gave them.
            if (!scrolling)
            {
                scrollVal = 0f;
            }
            // A fully faded screen draws nothing, including its mouse areas.
            if (alpha <= 0f)
            {
                return;
            }

            // y is the running layout offset below pos. Each block adds its height, so the next
            // one starts below it.
            float y = 0f;
            // Text fade maps alpha 0.6 to 1 onto 0 to 1, so alpha 0.8 gives 0.5. Below 0.6 it is
            // negative, and the heading and rows are skipped.
            float fade = (alpha - 0.6f) * 2.5f;
            Vector2 pos = orig;
            // In pause mode, while uberDyingFrame is below 1, the anchor moves to 57% of screen
            // width at y 100. Controls and demo-end screens override this with screen centre x at
            // 69% of height.
            if ((MainPlayer.uberDyingFrame < 1f) && Game1.menuMgr.pauseMode)
            {
                pos = new Vector2(ScrollManager.screenSize.X * 0.57f, 100f);
            }
            if (controls || demoEnd)
            {
                pos = new Vector2(ScrollManager.screenSize.X * 0.5f, ScrollManager.screenSize.Y * 0.69f);
            }
            switch (threedee)
            {
                case 0:
                    pos.X += 1f;
                    break;

                case 1:
                    pos.X -= 1f;
                    break;
            }
            float ptA = fade;
            // Near the scroll window edges the heading fades over 50 units: full at top, zero at
            // top - 50. With top 120 and headY 95, ptA is scaled by 0.5, and the bottom edge
            // mirrors this. DrawHowToPlay and DrawWorldMap receive this scaled ptA.
            if (((fade > 0f) && !controls) && (!demoEnd && (!buy && (!howToPlay && (heading != null)))))
            {
                if (scrolling)
                {
                    float headY = (pos.Y + y) - scrollVal;
                    float bottom = 600f;
                    float top = 120f;
                    if (arcadeScores)
                    {
                        bottom = 350f;
                        top = 140f;
                    }
                    if (headY < top)
                    {
                        ptA *= (headY - (top - 50f)) / 50f;
                    }
                    if (headY > bottom)
                    {
                        ptA *= ((bottom + 50f) - headY) / 50f;
                    }
                }
                if (leaderboard)
                {
                    Game1.leaderBoard.DrawHeader(sprite, ptA, pos);
                }
                else
                {
                    // Text is drawn twice: a black copy at 40% alpha offset by (2, 2), then the
                    // coloured copy. Most text below follows the same pattern.
                    Text.DrawCText(sprite, pos + new Vector2(2f, 2f - scrollVal) + new Vector2(0f, -5f), heading, new Color(0f, 0f, 0f, ptA * 0.4f), 0.9f, 1, true);
                    Text.DrawCText(sprite, pos + new Vector2(0f, -5f - scrollVal), heading, new Color(0.9f, 0.8f, 0.7f, ptA), 0.9f, 1, true);
                }
            }
            // Room for the heading is reserved even when it was not drawn.
            y += 40f;
            if (message != null)
            {
                y += 10f;
                for (int i = 0; i < message.Length; i++)
                {
                    Text.DrawCText(sprite, pos + new Vector2(0f, y - scrollVal) + new Vector2(2f, 2f), message[i], new Color(0f, 0f, 0f, fade * 0.4f), 0.9f, 1, true);
                    Text.DrawCText(sprite, pos + new Vector2(0f, y - scrollVal), message[i], new Color(1f, 0.9f, 0.9f, fade * 1f), 0.9f, 1, true);
                    y += 36f;
                }
                y += 10f;
            }
            if (demoEnd)
            {
                // Demo end draws a black overlay at the text fade, then loadingTex's 800x776
                // region centred on screen at 1.4 scale, then DrawHeading. No rows are drawn.
                sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int) ScrollManager.screenSize.X, (int) ScrollManager.screenSize.Y), new Color(0f, 0f, 0f, fade));
                sprite.Draw(Game1.loadingTex, ScrollManager.screenSize / 2f, new Rectangle(0, 0, 800, 0x308), new Color(0.45f, 0.45f, 0.45f, fade), 0f, new Vector2(800f, 776f) / 2f, 1.4f, SpriteEffects.None, 1f);
                DrawHeading(sprite);
            }
            else if (buy)
            {
                Game1.menuMgr.buy.Draw(sprite, alpha);
            }
            else
            {
                if (worldmap)
                {
                    // During the first half of the fade only a darkening overlay shows, and the
                    // map scroll resets to (512, 512). Past 0.5 the map replaces the row list and
                    // Draw returns early.
                    if ((alpha > 0f) && (alpha <= 0.5f))
                    {
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int) ScrollManager.screenSize.X, (int) ScrollManager.screenSize.Y), new Color(0f, 0f, 0f, alpha * 2f));
                        Game1.worldMapMgr.scroll = new Vector2(512f, 512f);
                    }
                    else if (alpha > 0.5f)
                    {
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int) ScrollManager.screenSize.X, (int) ScrollManager.screenSize.Y), new Color(0f, 0f, 0f, alpha * 2f));
                        DrawWorldMap(sprite, fade, ptA, threedee);
                        return;
                    }
                }
                if (controls)
                {
                    // The controller picture is drawn, and the rows are still laid out below it.
                    DrawControls(sprite, fade);
                }
                if (howToPlay)
                {
                    DrawHowToPlay(sprite, ptA);
                    // Rows on a how-to-play screen start 400 units lower to leave room for its
                    // content.
                    pos.Y += 400f;
                }
                // Select-players and leaderboard screens return here, so this method draws no rows
                // or score cards for them.
                if (selectPlayers)
                {
                    DrawSelectPlayers(sprite, fade);
                    return;
                }
                if (leaderboard && (alpha > 0f))
                {
                    Game1.leaderBoard.Draw(sprite, selected, alpha, threedee);
                    return;
                }
                if (credits)
                {
                    Game1.credits.DrawListOnly(sprite, scrollVal, alpha);
                }
                // ForceNoMenuString stays true for the row loop, except on the press-start screen,
                // and is reset after the loop.
                melvelinPort.ForceNoMenuString = !pressStartScreen;
                for (int j = 0; j < item.Length; j++)
                {
                    if (fade > 0f)
                    {
                        // Each row's alpha is the text fade times the row's own alpha, then scaled
                        // by the same 50-unit edge ramps as the heading.
                        ptA = fade * item[j].alpha;
                        if (scrolling)
                        {
                            float itemY = (pos.Y + y) - scrollVal;
                            float itemBottom = 600f;
                            float itemTop = 120f;
                            if (arcadeScores)
                            {
                                itemBottom = 350f;
                                itemTop = 140f;
                            }
                            if (itemY < itemTop)
                            {
                                ptA *= (itemY - (itemTop - 50f)) / 50f;
                            }
                            if (itemY > itemBottom)
                            {
                                ptA *= ((itemBottom + 50f) - itemY) / 50f;
                            }
                        }
                        // Disabled rows are grey. The highlighted row is red, or dark red when
                        // disabled.
                        Color itemColor = new Color(1f, 1f, 1f, ptA);
                        if (!item[j].enabled)
                        {
                            itemColor = new Color(0.4f, 0.4f, 0.4f, ptA);
                        }
                        // A row is highlighted when it is selected and no mouse row click is
                        // reported, except on moves lists and credits. On a frame with
                        // MouseClickItem set and neither left nor right, every row is highlighted.
                        if (((melvelinPort.MouseClickItem && !melvelinPort.MouseClickLeft) && !melvelinPort.MouseClickRight) || (!melvelinPort.MouseClickItem && (selected == j) && !movesList && !credits))
                        {
                            itemColor = new Color(1f, 0f, 0f, ptA);
                            if (!item[j].enabled)
                            {
                                itemColor = new Color(0.4f, 0f, 0f, ptA);
                            }
                            // selY records this row's layout y for Update's scrolling. On an
                            // active ordinary screen the blips follow the row, set lower for
                            // weapon and portrait rows by the same 140 or 320 those rows add to y,
                            // and sized to the width of the choice shown.
                            selY = y;
                            if (!pressStartScreen && ((active && !movesList) && !credits))
                            {
                                Vector2 position = pos;
                                position = position + new Vector2(0f, y - scrollVal);
                                switch (item[j].itemflag)
                                {
                                    case MenuItem.ItemFlag.WelnovoWeapons:
                                    case MenuItem.ItemFlag.DishWeapons:
                                        position.Y += 140f;
                                        break;

                                    case MenuItem.ItemFlag.SinglePortrait:
                                    case MenuItem.ItemFlag.CoopPortrait:
                                    case MenuItem.ItemFlag.CampaignPortrait:
                                        position.Y += 320f;
                                        break;
                                }
                                float stringSpace = 0f;
                                if (item[j].text.Length > 1)
                                {
                                    stringSpace = Text.GetStringSpace(item[j].text[item[j].xSel]);
                                }
                                else
                                {
                                    stringSpace = Text.GetStringSpace(item[j].text[0]);
                                }
                                Game1.menuMgr.UpdateBlips(position, stringSpace);
                            }
                        }
                        // Moves-list rows use their own fade window, full between screen y 100 and
                        // 600 and falling to 0 at 50 and 650, and this replaces any highlight
                        // colour. The last row's y goes to selY.
                        if (movesList)
                        {
                            float listY = (pos.Y + y) - scrollVal;
                            float listFade = 1f;
                            if (listY < 100f)
                            {
                                listFade = (listY - 50f) / 50f;
                            }
                            if (listY > 600f)
                            {
                                listFade = (650f - listY) / 50f;
                            }
                            itemColor = new Color(1f, 1f, 1f, fade * listFade);
                            if (j == (item.Length - 1))
                            {
                                selY = y;
                            }
                        }
                        // Portrait and weapon rows draw five or two faint rotating sprites behind
                        // the picture. Sprite k turns at menuMgr.frame times -1, +1, -2, +2, -3
                        // for k = 0 to 4. The picture's source column is xSel times 384 (0x180),
                        // and the row then adds its height to y.
                        if (item[j].itemflag == MenuItem.ItemFlag.SinglePortrait)
                        {
                            for (int k = 0; k < 5; k++)
                            {
                                sprite.Draw(Game1.spritesTex, new Vector2(720f, 360f), new Rectangle(0x180 + (k * 0x40), 320, 0x40, 0x40), new Color(1f, 1f, 1f, fade * 0.2f), Game1.menuMgr.frame * (((k % 2) == 0) ? -1f : 1f) * ((k / 2) + 1), new Vector2(32f, 32f), 10f, SpriteEffects.None, 1f);
                            }
                            sprite.Draw(Game1.portraitsTex, new Vector2(720f, 360f), new Rectangle(item[j].xSel * 0x180, 0, 0x180, 640), new Color(1f, 1f, 1f, fade), 0f, new Vector2(192f, 320f), new Vector2(1f, 1f), SpriteEffects.None, 1f);
                            y += 320f;
                        }
                        else if ((item[j].itemflag == MenuItem.ItemFlag.WelnovoWeapons) || (item[j].itemflag == MenuItem.ItemFlag.DishWeapons))
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                sprite.Draw(Game1.spritesTex, pos + new Vector2(0f, 70f + y), new Rectangle(0x180 + (k * 0x40), 320, 0x40, 0x40), new Color(1f, 1f, 1f, fade * 0.2f), Game1.menuMgr.frame * (((k % 2) == 0) ? -1f : 1f) * ((k / 2) + 1), new Vector2(32f, 32f), 4f, SpriteEffects.None, 1f);
                            }
                            // The icon rect comes from invCatalog for the name
                            // ItemNameFromDishChallenge returns, with 0 for WelnovoWeapons, 1 for
                            // DishWeapons, and xSel as the second argument.
                            sprite.Draw(Game1.itemsTex, pos + new Vector2(0f, 70f + y), new Rectangle?(Game1.invCatalog.GetInvitemRect(item[j].itemflag == MenuItem.ItemFlag.WelnovoWeapons ? DishChallenge.ItemNameFromDishChallenge(0, item[j].xSel) : DishChallenge.ItemNameFromDishChallenge(1, item[j].xSel))), new Color(1f, 1f, 1f, fade), 0f, new Vector2(64f, 64f) * 2f, 0.5f, SpriteEffects.None, 1f);
                            y += 140f;
                        }
                        else if (item[j].itemflag == MenuItem.ItemFlag.CampaignPortrait)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                sprite.Draw(Game1.spritesTex, pos + new Vector2(0f, 140f + y), new Rectangle(0x180 + (k * 0x40), 320, 0x40, 0x40), new Color(1f, 1f, 1f, fade * 0.2f), Game1.menuMgr.frame * (((k % 2) == 0) ? -1f : 1f) * ((k / 2) + 1), new Vector2(32f, 32f), 6f, SpriteEffects.None, 1f);
                            }
                            // Campaign portraits read column 1 - xSel, so the two choices map to
                            // the columns in reverse order.
                            sprite.Draw(Game1.portraitsTex, pos + new Vector2(0f, 140f + y), new Rectangle((1 - item[j].xSel) * 0x180, 0, 0x180, 640), new Color(1f, 1f, 1f, fade), 0f, new Vector2(192f, 320f), 0.57f, SpriteEffects.None, 1f);
                            y += 320f;
                        }
                        else if (item[j].itemflag == MenuItem.ItemFlag.CoopPortrait)
                        {
                            for (int k = 0; k < 5; k++)
                            {
                                sprite.Draw(Game1.spritesTex, pos + new Vector2(0f, 130f + y), new Rectangle(0x180 + (k * 0x40), 320, 0x40, 0x40), new Color(1f, 1f, 1f, fade * 0.2f), Game1.menuMgr.frame * (((k % 2) == 0) ? -1f : 1f) * ((k / 2) + 1), new Vector2(32f, 32f), 6f, SpriteEffects.None, 1f);
                            }
                            sprite.Draw(Game1.portraitsTex, pos + new Vector2(0f, 130f + y), new Rectangle(item[j].xSel * 0x180, 0, 0x180, 640), new Color(1f, 1f, 1f, fade), 0f, new Vector2(192f, 320f), 0.6f, SpriteEffects.None, 1f);
                            y += 320f;
                        }
                        // A row whose str is null draws a separator graphic and takes only 18
                        // units, and Update steps over such rows when navigating.
                        if (item[j].str == null)
                        {
                            sprite.Draw(Game1.spritesTex, pos + new Vector2(0f, (7f + y) - scrollVal), new Rectangle(0x80, 0, 0x80, 0x20), itemColor, 0f, new Vector2(64f, 16f), 0.6f, SpriteEffects.None, 1f);
                            y += 18f;
                        }
                        else
                        {
                            // Each row wobbles on an 11 by 7 ellipse with phase j plus swimFrame,
                            // so neighbouring rows move out of step. While a row is still fading
                            // in, it is pushed a further (1 - alpha) * 20 along angle j: 10 units
                            // at alpha 0.5.
                            Vector2 wobble = new Vector2();
                            wobble += new Vector2((float) Math.Cos((double) (((float) j) + Game1.menuMgr.swimFrame)), (float) Math.Sin((double) (((float) j) + Game1.menuMgr.swimFrame))) * new Vector2(11f, 7f);
                            if (item[j].alpha < 1f)
                            {
                                wobble += new Vector2((float) Math.Cos((double) ((float) j)), (float) Math.Sin((double) ((float) j))) * ((1f - item[j].alpha) * 20f);
                            }
                            // The mouse hit area follows the wobbled shadow position and the width
                            // of the shown choice, with a height of 36.
                            if (threedee <= 0)
                            {
                                melvelinPort.SetMouseMenuItem(j, ((pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f)) + wobble, Text.GetStringSpace(item[j].text[item[j].xSel]), 36f, null);
                            }
                            // Multi-choice rows register again with an extra 20 and draw
                            // text[xSel]. Unless coopReadyState is Go, the selected row gets left
                            // and right arrows that dim to 20% at the first or last choice and
                            // turn red while the mouse holds that side. Only the Go branch swaps
                            // in ltext for disabled rows.
                            if (item[j].text.Length > 1)
                            {
                                if (threedee <= 0)
                                {
                                    melvelinPort.SetMouseMenuItem(j, ((pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f)) + wobble, Text.GetStringSpace(item[j].text[item[j].xSel]), 36f, new float?(20f));
                                }
                                if (coopReadyState == CoopReadyState.Go)
                                {
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].enabled ? item[j].text[item[j].xSel] : item[j].ltext[item[j].xSel], new Color(0f, 0f, 0f, fade * 0.4f), 1f, 1, true);
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].enabled ? item[j].text[item[j].xSel] : item[j].ltext[item[j].xSel], itemColor, 1f, 1, true);
                                }
                                else
                                {
                                    if (j == selected)
                                    {
                                        bool leftHeld = (melvelinPort.MouseHoverItem == j) && melvelinPort.MouseClickLeft;
                                        sprite.Draw(Game1.spritesTex, (pos + new Vector2(0f, y - scrollVal)) + new Vector2((Text.GetStringSpace(item[j].text[item[j].xSel]) * -0.5f) - 20f, 0f) + wobble, new Rectangle(0x180, 0x240, 0x40, 0x40), new Color(1f, leftHeld ? 0f : 1f, leftHeld ? 0f : 1f, fade * ((item[j].xSel > 0) ? 1f : 0.2f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
                                        bool rightHeld = (melvelinPort.MouseHoverItem == j) && melvelinPort.MouseClickRight;
                                        sprite.Draw(Game1.spritesTex, (pos + new Vector2(0f, y - scrollVal)) + new Vector2((Text.GetStringSpace(item[j].text[item[j].xSel]) * 0.5f) + 20f, 0f) + wobble, new Rectangle(0x1c0, 0x240, 0x40, 0x40), new Color(1f, rightHeld ? 0f : 1f, rightHeld ? 0f : 1f, fade * ((item[j].xSel < (item[j].text.Length - 1)) ? 1f : 0.2f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
                                    }
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].text[item[j].xSel], new Color(0f, 0f, 0f, fade * 0.4f), 1f, 1, true);
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].text[item[j].xSel], itemColor, 1f, 1, true);
                                }
                                // Every multi-choice row takes 37 units, whichever branch drew it.
                                y += 37f;
                            }
                            else if (coopReadyState != CoopReadyState.Go)
                            {
                                if (pressStartScreen)
                                {
                                    // The press-start row moves to the lower centre, and pos stays
                                    // changed for any later rows in this loop.
                                    pos = new Vector2(ScrollManager.screenSize.X / 2f, ScrollManager.screenSize.Y * 0.8f);
                                    if (threedee <= 0)
                                    {
                                        melvelinPort.SetMouseMenuItem(j, ((pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f)) + wobble, Text.GetStringSpace(item[j].text[item[j].xSel]), 36f, null);
                                    }
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], new Color(0f, 0f, 0f, fade * 0.4f), 1f, 1, true);
                                    Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], new Color(1f, 1f, 1f, fade), 1f, 1, true);
                                }
                                else if (item[j].move)
                                {
                                    if (fade > 0f)
                                    {
                                        Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], new Color(0f, 0f, 0f, fade * 0.4f), 0.75f, 1, true);
                                        Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], itemColor, 0.75f, 1, true);
                                    }
                                    y += 30f;
                                }
                                else
                                {
                                    // Arcade rows are re-enabled on every frame. A row between the
                                    // first and last needs a positive saved score on level j - 1
                                    // of track 18, or 19 when networked or with two arcade
                                    // players, unless unlockAll is set; row 3 checks level index
                                    // 2. In trial only row 0 stays enabled, and the last row is
                                    // always enabled.
                                    if (arcadeScores)
                                    {
                                        if ((j > 0) && (j < (item.Length - 1)))
                                        {
                                            int levelTrack = 18;
                                            if ((Game1.netSession.IsHost() || Game1.netSession.IsClient()) || (Game1.arcade.players == 2))
                                            {
                                                levelTrack = 19;
                                            }
                                            if ((Game1.storageMgr.playerData[0].levelData[levelTrack].levelData[j - 1].score > 0L) || IxdaRo.debug.DebugManager.unlockAll)
                                            {
                                                item[j].enabled = true;
                                            }
                                            else
                                            {
                                                item[j].enabled = false;
                                            }
                                        }
                                        if (IxdaRo.guidestuff.GuideStuff.GetTrial())
                                        {
                                            if (j == 0)
                                            {
                                                item[j].enabled = true;
                                            }
                                            else
                                            {
                                                item[j].enabled = false;
                                            }
                                        }
                                        if (j == (item.Length - 1))
                                        {
                                            item[j].enabled = true;
                                        }
                                    }
                                    // Game lists draw every row except the last two left-aligned.
                                    if (listGames && (j < (item.Length - 2)))
                                    {
                                        Text.DrawLCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], new Color(0f, 0f, 0f, ptA * 0.4f), 1f, 1, true);
                                        Text.DrawLCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], itemColor, 1f, 1, true);
                                    }
                                    else if (lobby && (j < 2))
                                    {
                                        if ((Game1.netSession.gamerTag[0] == null) && (Game1.netSession.gamerTag[1] == null))
                                        {
                                            if (j == 0)
                                            {
                                                Text.DrawLCText(sprite, (pos + new Vector2(-200f, (y + 16f) - scrollVal)) + new Vector2(2f, 2f) + wobble, Game1.menuMgr.connectingStr, new Color(0f, 0f, 0f, ptA * 0.4f), 1f, 0, true);
                                                Text.DrawLCText(sprite, (pos + new Vector2(-200f, (y + 16f) - scrollVal)) + wobble, Game1.menuMgr.connectingStr, itemColor, 1f, 0, true);
                                            }
                                        }
                                        else if (Game1.netSession.gamerTag[j] == null)
                                        {
                                            Text.DrawLCText(sprite, (pos + new Vector2(-200f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, Game1.netSession.nullString, new Color(0f, 0f, 0f, ptA * 0.4f), 1f, 0, true);
                                            Text.DrawLCText(sprite, (pos + new Vector2(-200f, y - scrollVal)) + wobble, Game1.netSession.nullString, itemColor, 1f, 0, true);
                                        }
                                        else
                                        {
                                            Text.DrawLCText(sprite, (pos + new Vector2(-200f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, Game1.netSession.gamerTag[j], new Color(0f, 0f, 0f, ptA * 0.4f), 1f, 0, true);
                                            Text.DrawLCText(sprite, (pos + new Vector2(-200f, y - scrollVal)) + wobble, Game1.netSession.gamerTag[j], itemColor, 1f, 0, true);
                                        }
                                    }
                                    else
                                    {
                                        Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], new Color(0f, 0f, 0f, ptA * 0.4f), 1f, 1, true);
                                        Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].enabled ? item[j].text[0] : item[j].ltext[0], itemColor, 1f, 1, true);
                                        // Description lines follow the title: a 12-unit gap, then
                                        // 25 units per line at 0.75 scale in light grey, then 5
                                        // more.
                                        if (item[j].desc != null)
                                        {
                                            y += 12f;
                                            for (int d = 0; d < item[j].desc.Length; d++)
                                            {
                                                y += 25f;
                                                Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + new Vector2(2f, 2f) + wobble, item[j].desc[d], new Color(0f, 0f, 0f, ptA * 0.4f), 0.75f, 1, true);
                                                Text.DrawCText(sprite, (pos + new Vector2(0f, y - scrollVal)) + wobble, item[j].desc[d], new Color(0.8f, 0.8f, 0.8f, ptA), 0.75f, 1, true);
                                            }
                                            y += 5f;
                                        }
                                    }
                                    // Standard rows take 37 units plus any description height.
                                    y += 37f;
                                }
                            }
                        }
                    }
                }
                melvelinPort.ForceNoMenuString = false;
                // Any non-client draws playerData[0]'s card at the bottom left, plus
                // playerData[1]'s at the bottom right when there are two arcade players and it is
                // not host. A client draws only playerData[1]'s card. Both use the networked or
                // two-player check above to choose the coop track.
                if (arcadeScores)
                {
                    int arcadeTrack = (int) IxdaRo.storage.PlayerLevelData.LevelTrack.Arcade;
                    if (Game1.netSession.IsHost() || Game1.netSession.IsClient() || (Game1.arcade.players == 2))
                    {
                        arcadeTrack = (int) IxdaRo.storage.PlayerLevelData.LevelTrack.ArcadeCoop;
                    }
                    if (!Game1.netSession.IsClient())
                    {
                        Game1.storageMgr.playerData[0].DrawScoreCard(sprite, arcadeTrack, selected, new Vector2(100f, ScrollManager.screenSize.Y - 320f), alpha, threedee);
                        if (!Game1.netSession.IsHost() && (Game1.arcade.players == 2))
                        {
                            Game1.storageMgr.playerData[1].DrawScoreCard(sprite, arcadeTrack, selected, new Vector2(ScrollManager.screenSize.X - 100f - 384f, ScrollManager.screenSize.Y - 320f), alpha, threedee);
                        }
                    }
                    else
                    {
                        Game1.storageMgr.playerData[1].DrawScoreCard(sprite, arcadeTrack, selected, new Vector2(ScrollManager.screenSize.X - 100f - 384f, ScrollManager.screenSize.Y - 320f), alpha, threedee);
                    }
                }
            }
        }

        /// <summary>
        /// The heading is drawn at orig, ignoring the threedee shift and pause repositioning. The
        /// cast then requires this to be a HowToPlay.
        /// </summary>
        private void DrawHowToPlay(SpriteBatch sprite, float ptA)
        {
            Text.DrawCText(sprite, (orig + new Vector2(2f, 2f - scrollVal)) + new Vector2(0f, -5f), heading, new Color(0f, 0f, 0f, ptA * 0.4f), 0.9f, 1, true);
            Text.DrawCText(sprite, orig + new Vector2(0f, -5f - scrollVal), heading, new Color(0.9f, 0.8f, 0.7f, ptA), 0.9f, 1, true);
            HowToPlay play = (HowToPlay) this;
            play.Draw(sprite, ptA);
        }

        /// <summary>
        /// The map's fade restarts over the second half of alpha as (alpha - 0.5) * 2, so alpha
        /// 0.75 gives 0.5. With a valid selection, the selected level's name sits on a dark bar at
        /// y 100, scaled in x by (text width + 16) / 246, over a faint copy at scale 5. Score cards
        /// follow for the track GetTrackFromDifficulty returns.
        /// </summary>
        private void DrawWorldMap(SpriteBatch sprite, float tA, float ptA, int threedee)
        {
            Game1.worldMapMgr.Draw(sprite, IxdaRo.worldmap.WorldMapMgr.WorldDrawMode.Menu, (alpha - 0.5f) * 2f, selected, threedee);
            if ((item.Length > selected) && (selected > -1))
            {
                sprite.Draw(Game1.spritesTex, new Vector2(ScrollManager.screenSize.X / 2f, 100f), new Rectangle(640, 0x180, 0x100, 0x40), new Color(0f, 0f, 0f, 0.5f), 0f, new Vector2(128f, 16f), new Vector2((Text.GetStringSpace(item[selected].enabled ? item[selected].text[0] : item[selected].ltext[0]) + 16f) / 246f, 1f), SpriteEffects.None, 1f);
                Text.DrawJText(sprite, new Vector2(ScrollManager.screenSize.X / 2f, -20f) + new Vector2(2f, 2f), item[selected].enabled ? item[selected].text[0] : item[selected].ltext[0], new Color(0f, 0f, 0f, tA * 0.1f), 5f, 1);
                Text.DrawCText(sprite, new Vector2(ScrollManager.screenSize.X / 2f, 100f) + new Vector2(2f, 2f), item[selected].enabled ? item[selected].text[0] : item[selected].ltext[0], new Color(0f, 0f, 0f, tA * 0.4f), 1f, 1, true);
                Text.DrawCText(sprite, new Vector2(ScrollManager.screenSize.X / 2f, 100f), item[selected].enabled ? item[selected].text[0] : item[selected].ltext[0], new Color(1f, 1f, 1f, ptA), 1f, 1, true);
                if (!Game1.netSession.IsClient())
                {
                    Game1.storageMgr.playerData[0].DrawScoreCard(sprite, (int) IxdaRo.storage.PlayerLevelData.GetTrackFromDifficulty(Game1.levelMgr.currentTrack, IxdaRo.player.GameSettings.difficulty), selected, new Vector2(100f, 400f), tA, threedee);
                    // Here the second card depends on Game1.GetPlayers() instead of
                    // arcade.players. A client again draws only playerData[1]'s card.
                    if ((Game1.GetPlayers() == 2) && !Game1.netSession.IsHost())
                    {
                        Game1.storageMgr.playerData[1].DrawScoreCard(sprite, (int) IxdaRo.storage.PlayerLevelData.GetTrackFromDifficulty(Game1.levelMgr.currentTrack, IxdaRo.player.GameSettings.difficulty), selected, new Vector2(ScrollManager.screenSize.X - 100f - 384f, ScrollManager.screenSize.Y - 320f), tA, threedee);
                    }
                }
                else
                {
                    Game1.storageMgr.playerData[1].DrawScoreCard(sprite, (int) IxdaRo.storage.PlayerLevelData.GetTrackFromDifficulty(Game1.levelMgr.currentTrack, IxdaRo.player.GameSettings.difficulty), selected, new Vector2(ScrollManager.screenSize.X - 100f - 384f, ScrollManager.screenSize.Y - 320f), tA, threedee);
                }
            }
        }

        private void DrawControls(SpriteBatch sprite)
        {
        }

        /// <summary>
        /// The 500x500 controller image is centred on screen, over a shadow offset by 10 at 1.05
        /// scale. Labels are placed from the image's top-left corner and come from the layout that
        /// item[0].xSel picks, so the first row's choice switches layout. Right-hand labels pass 0
        /// and left-hand labels pass 2 as the last argument.
        /// </summary>
        private void DrawControls(SpriteBatch sprite, float tA)
        {
            sprite.Draw(Game1.controllerTex, ScrollManager.screenSize / 2f + new Vector2(10f, 10f), new Rectangle(0, 0, 500, 500), new Color(0f, 0f, 0f, tA * 0.4f), 0f, new Vector2(500f, 500f) / 2f, 1.05f, SpriteEffects.None, 1f);
            sprite.Draw(Game1.controllerTex, ScrollManager.screenSize / 2f, new Rectangle(0, 0, 500, 500), new Color(1f, 1f, 1f, tA), 0f, new Vector2(500f, 500f) / 2f, 1f, SpriteEffects.None, 1f);
            Vector2 position = (ScrollManager.screenSize / 2f) + new Vector2(-250f, -250f);
            int xSel = item[0].xSel;
            Text.DrawCText(sprite, position + new Vector2(471f, 62f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].RightTriggerString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(32f, 59f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].LeftTriggerString, new Color(1f, 1f, 1f, tA), 0.8f, 2);
            Text.DrawCText(sprite, position + new Vector2(467f, 100f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].RightShoulderString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(30f, 100f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].LeftShoulderString, new Color(1f, 1f, 1f, tA), 0.8f, 2);
            Text.DrawCText(sprite, position + new Vector2(472f, 176f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].StartString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(33f, 193f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].BackString, new Color(1f, 1f, 1f, tA), 0.8f, 2);
            Text.DrawCText(sprite, position + new Vector2(30f, 259f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].LeftStickString, new Color(1f, 1f, 1f, tA), 0.8f, 2);
            Text.DrawCText(sprite, position + new Vector2(469f, 206f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].XString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(467f, 239f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].YString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(467f, 263f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].BString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(469f, 286f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].AString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
            Text.DrawCText(sprite, position + new Vector2(469f, 316f), Game1.menuMgr.controlsStrings.controlLayouts[xSel].RightStickString, new Color(1f, 1f, 1f, tA), 0.8f, 0);
        }

        /// <summary>
        /// Overwrites orig on every call, so this screen's anchor is fixed. Drawing happens only
        /// while active and visible, for two slots.
        /// </summary>
        private void DrawSelectPlayers(SpriteBatch sprite, float tA)
        {
            orig = new Vector2(600f, 180f);
            Vector2 playerListLoc = orig + new Vector2(-80f, 80f);
            if (active && (alpha > 0f))
            {
                for (int j = 0; j < 2; j++)
                {
                    if (Game1.gamePlayerMgr.gamePlayer[j].nameStr == null)
                    {
                        // For a slot with a pad but no name, the name becomes the signed-in
                        // gamertag, or "Player N" when there is none. An exception leaves it null,
                        // so the lookup repeats next frame.
                        if (Game1.mainPlayer[j] > -1)
                        {
                            try
                            {
                                SignedInGamer gamer = IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[j]);

                                if (gamer == null)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[j].nameStr = new StringBuilder("Player " + (j + 1).ToString());
                                }
                                else
                                {
                                    Game1.gamePlayerMgr.gamePlayer[j].nameStr = new StringBuilder(gamer.Gamertag);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The prompt item[0].text[0] still shows on the frame the name is looked
                        // up, because this branch was chosen before the lookup. The shadow uses
                        // 0.4 alpha, the white copy 1, both times 0.8, and the white copy sits 3
                        // units up and left.
                        for (int i = 0; i < 2; i++)
                        {
                            float shade = (i == 0) ? 0f : 1f;
                            float shadeAlpha = (((i == 0) ? 0.4f : 1f) * tA) * 0.8f;
                            Text.DrawCText(sprite, (playerListLoc + new Vector2(60f, (j * 80f) - scrollVal)) - (new Vector2(3f, 3f) * ((float) i)), item[0].text[0], new Color(shade, shade, shade, shadeAlpha), 1f, 0, true);
                        }
                    }
                    else if (Game1.mainPlayer[j] > -1)
                    {
                        // A named slot with a pad shows an icon from comicText, with the column
                        // picked by the pad index, followed by the name at 1.4 scale.
                        for (int k = 0; k < 2; k++)
                        {
                            float shade = (k == 0) ? 0f : 1f;
                            float shadeAlpha = ((k == 0) ? 0.4f : 1f) * tA;
                            sprite.Draw(Game1.comicText, (playerListLoc + new Vector2(0f, (j * 80f) - scrollVal)) - (new Vector2(3f, 3f) * ((float) k)), new Rectangle?(new Rectangle((Game1.mainPlayer[j] * 0x40) + 0xc0, 0x1c0, 0x40, 0x40)), new Color(shade, shade, shade, shadeAlpha), 0f, new Vector2(), 0.9f, SpriteEffects.None, 1f);
                            Text.DrawLCText(sprite, (playerListLoc + new Vector2(60f, (j * 80f) - scrollVal)) - (new Vector2(3f, 3f) * ((float) k)), Game1.gamePlayerMgr.gamePlayer[j].nameStr, new Color(shade, shade, shade, shadeAlpha), 1.4f, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Go blocks navigation in Update and changes how Draw shows rows.
        /// </summary>
        public enum CoopReadyState
        {
            Normal,
            Back,
            Go
        }

        /// <summary>
        /// Value that Update passes on to Game1.menuMgr through sceneLoc.
        /// </summary>
        public enum SceneLoc
        {
            Water,
            Moon,
            Guys,
            Smile,
            Demons
        }
    }
}
