/*
 * Drives the in-game camera each frame by moving ScrollManager.scroll and ScrollManager.zoom
 * toward a goal position and goal zoom. Update first picks the followed player or players, then
 * builds a world-space bounding box and a goal zoom, called maxZoom, that later checks overwrite
 * in a fixed order: theme, locked enemies, nearby monsters and gibs, kills, grabs, magic, zaps,
 * doors, quakes and solos. The last check to run wins, so the order of the blocks matters. The
 * chosen zoom is then mapped onto ScrollManager's own zoom scale and both values are eased by a
 * fixed per-frame step. Fog and water renderers get the resulting scroll delta. CanSlowAll reads
 * the twoPlayers flag that Update leaves behind.
 */
namespace IxdaRo.director
{
    using global::director;
    using Microsoft.Xna.Framework;
    using IxdaRo;
    using IxdaRo.chars;
    using IxdaRo.debug;
    using IxdaRo.gameRender;
    using IxdaRo.levels;
    using IxdaRo.maps;
    using IxdaRo.sprites.gibs;
    using static IxdaRo.maps.Themes;

    /// <summary>
    /// Holds the camera's eased offsets and timers between frames; ScrollManager holds the shared
    /// scroll and zoom that this class writes.
    /// </summary>
    public class CamManager
    {
        /// <summary>
        /// Recomputed at the start of every non-debug Update, so between frames it says whether the
        /// last frame framed both players at once.
        /// </summary>
        public bool twoPlayers;
        /// <summary>
        /// Eased offset toward the crowd of nearby monsters, clamped to ±160 by ±100 before easing;
        /// it resets to zero on any frame with no monsters counted.
        /// </summary>
        private Vector2 monsterOffset;
        /// <summary>
        /// Stored but not read here; monster framing derives its zoom bonus from monsterOffsetFrame
        /// and the box spread instead.
        /// </summary>
        private float monsterZoom;
        /// <summary>
        /// Ramp from 0 to about 1 that fades monster framing in over one second of frame steps and
        /// back out when no monsters are counted; it may overshoot 1 or dip below 0 by up to one
        /// step.
        /// </summary>
        private float monsterOffsetFrame;
        /// <summary>
        /// offsetGoalVec, offsetVec and offsetFrame drive the small random wobble in the Dish and
        /// Final themes; both themes share these three fields.
        /// </summary>
        private Vector2 offsetGoalVec;
        private Vector2 offsetVec;
        private float offsetFrame;
        /// <summary>
        /// World point the camera holds on while the followed player is grabbed, for as long as
        /// grabFrame stays positive.
        /// </summary>
        public Vector2 grabVec;
        public float grabFrame;
        /// <summary>
        /// Updated once per non-debug camera update, after the scroll goal has been applied.
        /// </summary>
        public BossToast bossToast;

        public CamManager()
        {
            this.bossToast = new BossToast();
        }

        /// <summary>
        /// Sets grabFrame to 1, which lasts one second of 1/60 frame steps, or half a second in the
        /// Asylum theme where the step is doubled.
        /// </summary>
        public void SetGrabVec(Vector2 vec)
        {
            this.grabVec = vec;
            this.grabFrame = 1f;
        }

        /// <summary>
        /// Returns false during any network session, host or client, and otherwise only when the
        /// last Update did not frame two players.
        /// </summary>
        public bool CanSlowAll()
        {
            if (Game1.netSession.IsHost())
            {
                return false;
            }
            if (Game1.netSession.IsClient())
            {
                return false;
            }
            return !this.twoPlayers;
        }

        /// <summary>
        /// Runs once per frame. It has two modes: a free debug camera while DebugManager.hideChars
        /// is set, or the automatic follow camera.
        /// </summary>
        public void Update(Character[] character, GameMap gameMap, LevelManager levelMgr, KillManager killManager)
        {
            // Kept so the fog and water renderers get only this frame's scroll change.
            var oldScroll = ScrollManager.scroll;
            // Fixed step of 1/60 second, used as the time unit for every timer and ease below.
            float frameStep = 0.016666668f;
            // In the Asylum theme every timer and ease runs twice as fast because the step
            // doubles.
            if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum)
            {
                frameStep *= 2f;
            }
            // Free-fly debug camera, which ignores all characters.
            if (DebugManager.hideChars)
            {
                // The move stick pans 200 world units per second; Y is negated so pushing the
                // stick up moves the view up.
                ScrollManager.scroll += melvelinPort.GetInputStick(0, melvelinPort.InputAction.Move) * frameStep * new Vector2(1f, -1f) * 200f;
                // Stick Y of +1 gives a factor of 1 + 0.3/60 ≈ 1.005 per frame, so zoom changes
                // multiplicatively and can never cross zero. It is then floored at 0.2.
                float zoomFactor = melvelinPort.GetInputStick(0, melvelinPort.InputAction.WarpRoll).Y * 0.3f;
                zoomFactor = zoomFactor * frameStep + 1f;
                ScrollManager.zoom *= zoomFactor;
                if (ScrollManager.zoom < 0.2f)
                {
                    ScrollManager.zoom = 0.2f;
                }
                // Pressing Inventory leaves the debug camera on the next frame.
                if (melvelinPort.GetInputDigital(0, melvelinPort.InputAction.Inventory))
                {
                    DebugManager.hideChars = false;
                }
                // A moving lift is taken out of the delta, as in the follow mode, so fog isn't
                // dragged by the lift's own motion.
                Vector2 scrollDelta = ScrollManager.scroll - oldScroll;
                if (gameMap.liftOn)
                {
                    scrollDelta.Y -= ((gameMap.liftSpeed * frameStep) * 50f);
                }
                GameRender.fogRender.Update(scrollDelta);
            }
            else
            {
                // Set by the last active bad guy in the array that has a zap charged; it later
                // overrides the camera goal.
                bool zapCharged = false;
                Vector2 zapLoc = new Vector2();
                // Counts the grab hold down; it keeps counting after reaching zero, so it may end
                // slightly negative.
                if (this.grabFrame > 0f)
                {
                    this.grabFrame -= frameStep;
                }
                // Default framing: follow one player, index 0 unless changed below, at a base
                // maxZoom of 1.6 that later checks adjust.
                this.twoPlayers = false;
                // Goal zoom in the camera's own units, where larger means closer. Before it is
                // applied it is converted to ScrollManager's zoom scale.
                float maxZoom = 1.6f;
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish) && (Game1.gameMap.goryoAlpha <= 0f))
                {
                    maxZoom = 2.2f;
                }
                Vector2 mapTopLeft = new Vector2();
                Vector2 mapBottomRight = new Vector2();
                // A map exactly 10 cells wide, and the practice tracks below, override the Dish
                // value even when it applies, because they run later.
                if (Game1.gameMap.CurMap().xSize == 10)
                {
                    maxZoom = 1.7f;
                }
                if ((Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE) || (Game1.levelMgr.currentTrack == LevelManager.DISH_PRACTICE))
                {
                    maxZoom = 1.8f;
                }
                // Index of the player the camera follows when it isn't framing both players.
                int index = 0;
                // In local two-player, if exactly one player is dying the camera follows the
                // survivor alone. If both or neither are dying, both stay framed.
                if (Game1.GetPlayers() == 2)
                {
                    this.twoPlayers = true;
                    if ((Game1.character[0].charUpdate.dyingFrame > 0f) && (Game1.character[1].charUpdate.dyingFrame <= 0f))
                    {
                        this.twoPlayers = false;
                        index = 1;
                    }
                    if ((Game1.character[1].charUpdate.dyingFrame > 0f) && (Game1.character[0].charUpdate.dyingFrame <= 0f))
                    {
                        this.twoPlayers = false;
                        index = 0;
                    }
                }
                // Network play always follows the local player: the host is character 0 and the
                // client is character 1.
                if (Game1.netSession.IsHost())
                {
                    this.twoPlayers = false;
                    index = 0;
                }
                if (Game1.netSession.IsClient())
                {
                    this.twoPlayers = false;
                    index = 1;
                }
                // Goal is the followed player's location raised 40 units, so the view sits
                // slightly above the feet.
                Vector2 scrollGoal = character[index].GetCharUpdate().loc - new Vector2(0f, 40f);
                // Each frame the scroll moves scrollSpeed * frameStep of the remaining distance.
                // At 14 that is about 23% per frame, so a 100-unit gap closes by about 23 units.
                float scrollSpeed = 14f;
                float zoomSpeed = 2f;
                // Unsettled themes add a random jitter: a new offset of up to ±30 and a zoom bonus
                // of -0.1 to 0.3 every 0.2–0.5 seconds. Slow speeds of 0.8 and 0.3 turn these
                // jumps into a drifting sway.
                if ((((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum) || (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Escape)) || ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.PrisonOut) || gameMap.lichFreakoutMode)) || (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut))
                {
                    ScrollManager.camOffsetFrame -= frameStep;
                    if (ScrollManager.camOffsetFrame <= 0f)
                    {
                        ScrollManager.camOffsetFrame = Rand.GetRandomFloat(0.2f, 0.5f);
                        ScrollManager.camOffset = Rand.GetRandomVec2(-30f, 30f, -30f, 30f);
                    }
                    ScrollManager.camZoomFrame -= frameStep;
                    if (ScrollManager.camZoomFrame <= 0f)
                    {
                        ScrollManager.camZoomFrame = Rand.GetRandomFloat(0.2f, 0.5f);
                        ScrollManager.camZoom = Rand.GetRandomFloat(-0.1f, 0.3f);
                    }
                    scrollGoal += ScrollManager.camOffset;
                    maxZoom = 2f + ScrollManager.camZoom;
                    scrollSpeed = 0.8f;
                    zoomSpeed = 0.3f;
                    if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut)
                    {
                        maxZoom -= 0.8f;
                    }
                }
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Lobby) || (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EliteLobby))
                {
                    maxZoom = 1.4f;
                }
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.BigCloset)
                {
                    maxZoom = 1.1f;
                }
                // PrisonOut also overrides the 2.0-based zoom set just above and adds fresh
                // horizontal jitter of up to ±8 units every frame.
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.PrisonOut)
                {
                    maxZoom = 1.2f;
                    scrollGoal.X += Rand.GetRandomFloat(-8f, 8f);
                }
                // Starting box around the goal, 200 wide and 270 tall. Later steps only widen it,
                // and it sets the zoom when both players or locked enemies must fit.
                Vector2 topLeft = scrollGoal - new Vector2(100f, 150f);
                Vector2 bottomRight = scrollGoal + new Vector2(100f, 120f);
                int lockedCount = 0;
                // Two-player framing aims at the midpoint of both players' netLoc, raised 40, and
                // grows the box to hold both.
                if (this.twoPlayers)
                {
                    scrollGoal = ((character[0].GetCharUpdate().netLoc + character[1].GetCharUpdate().netLoc) / 2f) - new Vector2(0f, 40f);
                    for (int p = 0; p < 2; p++)
                    {
                        if (character[p].charUpdate.loc.X < topLeft.X)
                        {
                            topLeft.X = character[p].charUpdate.netLoc.X;
                        }
                        if (character[p].charUpdate.loc.Y < topLeft.Y)
                        {
                            topLeft.Y = character[p].charUpdate.netLoc.Y;
                        }
                        if (character[p].charUpdate.loc.X > bottomRight.X)
                        {
                            bottomRight.X = character[p].charUpdate.netLoc.X;
                        }
                        if (character[p].charUpdate.loc.Y > bottomRight.Y)
                        {
                            bottomRight.Y = character[p].charUpdate.netLoc.Y;
                        }
                    }
                    // Padding of 250 sideways and 50 vertically keeps both players away from the
                    // screen edges.
                    topLeft -= new Vector2(250f, 50f);
                    bottomRight += new Vector2(250f, 50f);
                    var size = bottomRight - topLeft;
                    // Height is scaled by 16/9 so one span value can be compared with the
                    // 1280-unit screen width. For example, a 900×400 box gives 900 versus 711, so
                    // the span is 900.
                    size.Y *= 1.7777778f;
                    float span = size.X;
                    if (size.Y > size.X)
                    {
                        span = size.Y;
                    }
                    // The zoom that just fits the span into 1280 units: a 900 span gives about
                    // 1.42. It only lowers maxZoom, never raises it.
                    float fitZoom = 1280f / span;
                    if (fitZoom < maxZoom)
                    {
                        maxZoom = fitZoom;
                    }
                }
                // Every character whose charMeta equals 0x5e takes over the goal, and each one
                // found adds welnovoDeathFrame to the zoom.
                if (Game1.gameMap.welnovoDeathFocus)
                {
                    for (int c = 0; c < character.Length; c++)
                    {
                        if (character[c].charMeta == 0x5e)
                        {
                            scrollGoal = character[c].charUpdate.loc;
                            maxZoom += Game1.gameMap.welnovoDeathFrame;
                        }
                    }
                }
                // anyLocked and lockedCount are set together, so they always agree.
                bool anyLocked = false;
                for (int i = 0; i < character.Length; i++)
                {
                    // The same active-bad-guy test is used throughout: the character exists, is on
                    // the BadGuys team, isn't playing its spawn animation and isn't inactive.
                    if ((((character[i].exists && (character[i].team == Character.Team.BadGuys)) && ((character[i].charAnim.animName != character[i].GetMeta().spawn_anim) && !character[i].charUpdate.inactive)) && (character[i].charUpdate.zapCharged > 0f)))
                    {
                        zapCharged = true;
                        zapLoc = character[i].charUpdate.loc + new Vector2(0f, -50f);
                    }
                    // Locked bad guys widen the box. Once any are locked, the box alone decides
                    // the framing further down.
                    if (((character[i].exists && (character[i].team == Character.Team.BadGuys)) && ((character[i].charAnim.animName != character[i].GetMeta().spawn_anim) && !character[i].charUpdate.inactive)) && character[i].charUpdate.locked)
                    {
                        anyLocked = true;
                        lockedCount++;
                        if (character[i].charUpdate.loc.X < topLeft.X)
                        {
                            topLeft.X = character[i].charUpdate.loc.X;
                        }
                        if (character[i].charUpdate.loc.Y < topLeft.Y)
                        {
                            topLeft.Y = character[i].charUpdate.loc.Y;
                        }
                        if (character[i].charUpdate.loc.X > bottomRight.X)
                        {
                            bottomRight.X = character[i].charUpdate.loc.X;
                        }
                        if (character[i].charUpdate.loc.Y > bottomRight.Y)
                        {
                            bottomRight.Y = character[i].charUpdate.loc.Y;
                        }
                        // For giants, each hit rectangle with positive width can raise the top of
                        // the box to its Y plus heightMinus. A positive fakeTop can raise it
                        // further, so the whole body stays in view.
                        if (character[i].GetMeta().isGiant)
                        {
                            for (int h = 0; h < character[i].charRect.hitRect.Length; h++)
                            {
                                var hitRect = character[i].charRect.hitRect[h];
                                if (hitRect.Width > 0)
                                {
                                    var top = hitRect.Y + character[i].GetMeta().heightMinus;
                                    if (top < (int)topLeft.Y)
                                    {
                                        topLeft.Y = top;
                                    }
                                }
                            }
                            // fakeTop is measured upward from the character's location.
                            if ((character[i].GetMeta().fakeTop > 0f) && ((character[i].charUpdate.loc.Y - character[i].GetMeta().fakeTop) < topLeft.Y))
                            {
                                topLeft.Y = character[i].charUpdate.loc.Y - character[i].GetMeta().fakeTop;
                            }
                        }
                    }
                }
                // Monster framing runs only with no locked enemies, a single framed player and no
                // slavachase. Otherwise monsterOffset and monsterOffsetFrame keep their values
                // from earlier frames.
                if ((lockedCount <= 0) && (!this.twoPlayers && !Game1.gameMap.slavachase))
                {
                    Vector2 monsterCenter = new Vector2();
                    float monsterCount = 0f;
                    for (int j = 0; j < character.Length; j++)
                    {
                        if (((character[j].exists && (character[j].team == Character.Team.BadGuys)) && ((character[j].charAnim.animName != character[j].GetMeta().spawn_anim) && !character[j].charUpdate.inactive)) && !character[j].GetMeta().isBox)
                        {
                            // A monster counts if it lies within 400 by 300 units of the current
                            // scroll, or if it is a boss anywhere. Boxes are never counted.
                            if ((((character[j].charUpdate.loc.X > (ScrollManager.scroll.X - 400f)) && (character[j].charUpdate.loc.X < (ScrollManager.scroll.X + 400f))) && ((character[j].charUpdate.loc.Y > (ScrollManager.scroll.Y - 300f)) && (character[j].charUpdate.loc.Y < (ScrollManager.scroll.Y + 300f)))) || character[j].GetMeta().isBoss)
                            {
                                monsterCount += 1f;
                                monsterCenter += character[j].charUpdate.loc + new Vector2(0f, -80f);
                                if (character[j].charUpdate.loc.X < topLeft.X)
                                {
                                    topLeft.X = character[j].charUpdate.loc.X;
                                }
                                if (character[j].charUpdate.loc.X > bottomRight.X)
                                {
                                    bottomRight.X = character[j].charUpdate.loc.X;
                                }
                                if (character[j].charUpdate.loc.Y < topLeft.Y)
                                {
                                    topLeft.Y = character[j].charUpdate.loc.Y;
                                }
                                if (character[j].charUpdate.loc.Y > bottomRight.Y)
                                {
                                    bottomRight.Y = character[j].charUpdate.loc.Y;
                                }
                                if (character[j].GetMeta().isDragon)
                                {
                                    maxZoom -= 0.4f;
                                }
                            }
                        }
                    }
                    // Airborne gibs also pull the framing, except null, smoke, dark smoke and body
                    // gibs, and any gib already grounded.
                    for (int k = 0; k < Game1.spriteMan.gib.Length; k++)
                    {
                        var gib = Game1.spriteMan.gib[k];
                        if (((gib.exists && !gib.grounded) && (((gib.gibType != Gib.GIBTYPE_NULL) && (gib.gibType != Gib.GIBTYPE_SMOKE)) && (gib.gibType != Gib.GIBTYPE_DARKSMOKE))) && (gib.gibType != Gib.GIBTYPE_BODY))
                        {
                            monsterCount += 1f;
                            monsterCenter += gib.loc;
                            if (gib.loc.X < topLeft.X)
                            {
                                topLeft.X = gib.loc.X;
                            }
                            if (gib.loc.X > bottomRight.X)
                            {
                                bottomRight.X = gib.loc.X;
                            }
                            if (gib.loc.Y < topLeft.Y)
                            {
                                topLeft.Y = gib.loc.Y;
                            }
                            if (gib.loc.Y > bottomRight.Y)
                            {
                                bottomRight.Y = gib.loc.Y;
                            }
                        }
                    }
                    // Averages the counted points, measures their distance from the player goal
                    // and takes 60% of it, clamped to ±160 by ±100. For example, a crowd centre
                    // 300 units right gives 180, which is clamped to 160.
                    if (monsterCount > 0f)
                    {
                        monsterCenter /= monsterCount;
                        maxZoom += 0.2f;
                        float maxOffsetX = 160f;
                        float maxOffsetY = 100f;
                        monsterCenter -= scrollGoal;
                        monsterCenter *= 0.6f;
                        if (monsterCenter.X < -maxOffsetX)
                        {
                            monsterCenter.X = -maxOffsetX;
                        }
                        if (monsterCenter.X > maxOffsetX)
                        {
                            monsterCenter.X = maxOffsetX;
                        }
                        if (monsterCenter.Y < -maxOffsetY)
                        {
                            monsterCenter.Y = -maxOffsetY;
                        }
                        if (monsterCenter.Y > maxOffsetY)
                        {
                            monsterCenter.Y = maxOffsetY;
                        }
                        // Eases monsterOffset toward that target at 5 per second, about 8% of the
                        // gap per frame.
                        this.monsterOffset += ((monsterCenter - this.monsterOffset) * frameStep) * 5f;
                        // Scaling by monsterOffsetFrame fades the shift in over about one second,
                        // so the camera doesn't jump the moment monsters appear.
                        scrollGoal += this.monsterOffset * this.monsterOffsetFrame;
                        // Above a 300-unit spread the extra zoom is 0.5 − min((spread − 300)/800,
                        // 0.5). A 500 spread gives 0.25, and a spread of 700 or more gives 0. It
                        // is also scaled by the fade ramp.
                        var size = bottomRight - topLeft;
                        size.Y *= 1.7777778f;
                        float spread = (size.Y > size.X) ? size.Y : size.X;
                        if (spread > 300f)
                        {
                            spread = (spread - 300f) / 800f;
                            if (spread > 0.5f)
                            {
                                spread = 0.5f;
                            }
                            spread = 0.5f - spread;
                        }
                        maxZoom += this.monsterOffsetFrame * spread;
                        if (this.monsterOffsetFrame < 1f)
                        {
                            this.monsterOffsetFrame += frameStep;
                        }
                    }
                    else
                    {
                        // With nothing counted the offset drops to zero at once, and only the fade
                        // ramp winds down.
                        this.monsterOffset = new Vector2();
                        if (this.monsterOffsetFrame > 0f)
                        {
                            this.monsterOffsetFrame -= frameStep;
                        }
                    }
                }
                // Locked enemies override every earlier zoom. The padded box is centred and the
                // zoom fits its span: a 1000×300 padded box gives a span of 1000 and a zoom of
                // 1.28.
                if (lockedCount > 0)
                {
                    topLeft -= new Vector2(90f, 50f);
                    bottomRight += new Vector2(90f, 50f);
                    Vector2 center = (topLeft + bottomRight) / 2f;
                    Vector2 size = bottomRight - topLeft;
                    size.Y *= 1.7777778f;
                    float span = size.X;
                    if (size.Y > size.X)
                    {
                        span = size.Y;
                    }
                    maxZoom = 1280f / span;
                    scrollGoal = center;
                }
                // Only character 0 is checked for the lie animation, whichever player is followed.
                if (character[0].charAnim.animName == "lie")
                {
                    maxZoom = 2.4f;
                }
                // All framing inside this block is skipped while both players are framed.
                if (!this.twoPlayers)
                {
                    if (!Game1.netSession.IsHost() && !Game1.netSession.IsClient())
                    {
                        for (int l = 0; l < character.Length; l++)
                        {
                            // Offline only: the last existing character in the array playing
                            // groundsawed takes a close-up at zoom 2.4.
                            if (character[l].exists && (character[l].charAnim.animName == "groundsawed"))
                            {
                                scrollGoal = character[l].charUpdate.loc - new Vector2(0f, 30f);
                                maxZoom = 2.4f;
                            }
                        }
                        if ((character[index].charUpdate.airJuggleFrame > 0f) && ((lockedCount > 0) && !anyLocked))
                        {
                            maxZoom = 2.4f;
                            scrollGoal = character[index].GetCharUpdate().loc - new Vector2(0f, 40f);
                        }
                    }
                    // During a kill the zoom is redrawn from 3 to 3.8 every frame, and the goal
                    // shakes by up to ±30 scaled by killFrame.
                    if (killManager.killFrame > 0f)
                    {
                        scrollSpeed = 12f;
                        if (killManager.victim >= 0)
                        {
                            // Goal moves to halfway between the current goal and the victim's
                            // location, minus 20 on Y because the 40-unit lift is halved.
                            scrollGoal = ((scrollGoal + character[killManager.victim].GetCharUpdate().loc) - new Vector2(0f, 40f)) / 2f;
                            scrollGoal += Rand.GetRandomVec2(-30f, 30f, -30f, 30f) * killManager.killFrame;
                            // For a giant victim every good guy becomes ethereal, and the goal Y
                            // goes to the smallest Y among the victim's location and the bottom
                            // edges of its hit rectangles with positive width.
                            if (character[killManager.victim].GetMeta().isGiant)
                            {
                                for (int c = 0; c < character.Length; c++)
                                {
                                    if (character[c].team == Character.Team.GoodGuys)
                                    {
                                        character[c].charUpdate.etherealFrame = 1f;
                                    }
                                }
                                int y = (int)character[killManager.victim].charUpdate.loc.Y;
                                for (int m = 0; m < character[killManager.victim].charRect.hitRect.Length; m++)
                                {
                                    var hitRect = character[killManager.victim].charRect.hitRect[m];
                                    if (hitRect.Width > 0)
                                    {
                                        if (hitRect.Bottom < y)
                                        {
                                            y = hitRect.Bottom;
                                        }
                                    }
                                }
                                scrollGoal.Y = y;
                            }
                            // On about 10% of kill frames the screen flashes and
                            // ScrollManager.zoom jumps by 0.1 directly, bypassing the ease, while
                            // it is below 3.
                            if (Rand.CoinToss(0.1f))
                            {
                                QuakeManager.SetBright(0.1f);
                                if ((frameStep > 0f) && (ScrollManager.zoom < 3f))
                                {
                                    ScrollManager.zoom += 0.1f;
                                }
                            }
                        }
                        maxZoom = Rand.GetRandomFloat(3f, 3.8f);
                        // During an invalid phase, with psychoTVFrame strictly between 0 and 3,
                        // the kill close-up gets tighter at 4.6–5.5, drops 30 units and flashes at
                        // random.
                        if ((gameMap.invalidPhase != GameMap.InvalidPhase.None) && ((gameMap.psychoTVFrame > 0f) && (gameMap.psychoTVFrame < 3f)))
                        {
                            maxZoom = Rand.GetRandomFloat(4.6f, 5.5f);
                            scrollGoal.Y += 30f;
                            QuakeManager.SetBright(Rand.GetRandomFloat(0f, 0.4f));
                        }
                    }
                    // While the followed player grabs, the camera frames whichever character it
                    // holds. Every character with grabbedByChar equal to index is visited, and the
                    // last one wins.
                    if (character[index].charUpdate.charGrab.grabbing)
                    {
                        scrollSpeed = 12f;
                        maxZoom = 2.4f;
                        bool grabbingGiant = false;
                        for (int n = 0; n < character.Length; n++)
                        {
                            if (character[n].exists && (character[n].charUpdate.charGrab.grabbedByChar == index))
                            {
                                if (Game1.charMeta[character[n].charMeta].isGiant)
                                {
                                    // For a giant the goal is (3 × grabberLoc + giant location) /
                                    // 4, raised 40, so it sits three quarters of the way toward
                                    // the grab point.
                                    scrollGoal = (((((character[n].charAnim.charTrigs.grabberLoc - new Vector2(0f, 40f)) * 3f) + character[n].charUpdate.loc) - new Vector2(0f, 40f)) / 4f);
                                    grabbingGiant = true;
                                }
                                else
                                {
                                    scrollGoal = character[n].charUpdate.loc - new Vector2(0f, 40f);
                                }
                                // Kill blending applies only to non-giant holds; the jitter of up
                                // to ±40 scaled by killFrame applies to both.
                                if (killManager.killFrame > 0f)
                                {
                                    if ((killManager.victim > -1) && !Game1.charMeta[character[n].charMeta].isGiant)
                                    {
                                        scrollGoal = ((scrollGoal + character[killManager.victim].GetCharUpdate().loc) - new Vector2(0f, 40f)) / 2f;
                                    }
                                    scrollGoal += (Rand.GetRandomVec2(-40f, 40f, -40f, 40f) * killManager.killFrame);
                                }
                            }
                        }
                        // Without a giant held the zoom is 4, even if no held character was found.
                        if (!grabbingGiant)
                        {
                            maxZoom = 4f;
                        }
                    }
                    else if ((character[index].charUpdate.charGrab.grabbedByChar > -1) && (this.grabFrame > 0f))
                    {
                        // Being grabbed holds the camera on the point given to SetGrabVec until
                        // grabFrame runs out.
                        scrollGoal = this.grabVec + new Vector2(0f, -40f);
                    }
                    // Only characters 0 and 1 are checked for magic; player 1 wins if both cast.
                    for (int p = 0; p < 2; p++)
                    {
                        if (character[p].exists && (character[p].charUpdate.magic > 0f))
                        {
                            scrollGoal = character[p].charUpdate.loc - new Vector2(0f, 40f);
                            maxZoom = 4f;
                            if (character[p].charUpdate.magicOut > 0f)
                            {
                                maxZoom = Rand.GetRandomFloat(3f, 4f);
                                // While magicOut is set the goal leans 200 × (face − 0.5)
                                // sideways: a face of 1 gives +100 and a face of 0 gives −100.
                                scrollGoal.X += (character[p].charUpdate.face - 0.5f) * 200f;
                                scrollGoal += Rand.GetRandomVec2(-50f, 50f, -50f, 50f);
                            }
                        }
                    }
                }
                // A charged zap overrides the player framing above and pulls the camera fast, at a
                // speed of 20, to 50 units above the charging bad guy.
                if (zapCharged)
                {
                    scrollGoal = zapLoc;
                    scrollSpeed = 20f;
                    maxZoom = Rand.GetRandomFloat(2f, 3f);
                }
                // Dragon and mask gibs override the goal, and each existing one doubles zoomSpeed,
                // so two such gibs make it four times faster.
                for (int g = 0; g < Game1.spriteMan.gib.Length; g++)
                {
                    if (Game1.spriteMan.gib[g].exists)
                    {
                        if (Game1.spriteMan.gib[g].isDragon)
                        {
                            scrollGoal = Game1.spriteMan.gib[g].loc + Rand.GetRandomVec2(-50f, 50f, -100f, 0f);
                            zoomSpeed *= 2f;
                            maxZoom = Rand.GetRandomFloat(1.5f, 2.5f);
                        }
                        else if (Game1.spriteMan.gib[g].isMask)
                        {
                            scrollGoal = Game1.spriteMan.gib[g].loc + new Vector2(0f, -20f);
                            zoomSpeed *= 2f;
                            maxZoom = Rand.GetRandomFloat(3.5f, 4.5f);
                        }
                    }
                }
                // Dish slows both eases to 30%: a speed of 14 becomes 4.2.
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish)
                {
                    zoomSpeed *= 0.3f;
                    scrollSpeed *= 0.3f;
                }
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum) && Game1.gameMap.slavachase)
                {
                    maxZoom = Rand.GetRandomFloat(2.5f, 4.5f);
                }
                // An open shop panel pushes the goal away from its side by up to 150 at full
                // alpha, but only while the other panel is hidden.
                if ((Game1.hud.shopMgr.shop[0].alpha > 0f) && (Game1.hud.shopMgr.shop[1].alpha <= 0f))
                {
                    scrollGoal.X -= Game1.hud.shopMgr.shop[0].alpha * 150f;
                }
                if ((Game1.hud.shopMgr.shop[1].alpha > 0f) && (Game1.hud.shopMgr.shop[0].alpha <= 0f))
                {
                    scrollGoal.X += Game1.hud.shopMgr.shop[1].alpha * 150f;
                }
                // Door focus overrides the goal with the centre of the segment with that index in
                // layer 2 of the current map.
                if (gameMap.DoorFocus() > -1)
                {
                    var rect = gameMap.CurMap().layer[2].segment[gameMap.DoorFocus()].rect;
                    scrollGoal = new Vector2((float)rect.Center.X, (float)rect.Center.Y);
                    maxZoom = 1.9f;
                    scrollSpeed = 10f;
                }
                // Quake shake is added after the overrides above, so it still applies to door and
                // grab goals.
                scrollGoal += QuakeManager.QuakeVec();
                // A guitar solo adds 0.95 to the zoom. White, red and blue lights add 0.2 more;
                // sparks, strobe and fire add 0.4 more with small shakes.
                if (Game1.soloMgr.active)
                {
                    maxZoom += 0.95f;
                    switch (Game1.soloMgr.currentLights)
                    {
                        case GuitarEdit.guitar.Node.Event.WhiteLights:
                        case GuitarEdit.guitar.Node.Event.RedLights:
                        case GuitarEdit.guitar.Node.Event.BlueLights:
                            maxZoom += 0.2f;
                            break;

                        case GuitarEdit.guitar.Node.Event.BlueSparks:
                        case GuitarEdit.guitar.Node.Event.StrobeLights:
                            maxZoom += 0.4f;
                            scrollGoal += Rand.GetRandomVec2(-4f, 4f, -4f, 4f);
                            break;

                        case GuitarEdit.guitar.Node.Event.Fire:
                            scrollGoal += Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                            maxZoom += 0.4f;
                            break;
                    }
                }
                // Converts maxZoom to ScrollManager's scale as −6 + 0.2 × maxZoom. Below 1 it
                // subtracts another 10 × (1 − maxZoom): 1.6 maps to −5.68, and 0.5 maps to −5.9 −
                // 5 = −10.9.
                maxZoom = (-6f + (maxZoom * 0.2f)) + ((maxZoom < 1f) ? ((1f - maxZoom) * -10f) : 0f);
                // Any result below −6 is pushed out by twice its distance past −6: −10.9 becomes
                // −10.9 + 2 × (−4.9) = −20.7.
                if (maxZoom < -6f)
                {
                    maxZoom += (((maxZoom - -6f) * 2f));
                }
                // When the target is below the current zoom, the ease runs twice as fast.
                if (maxZoom < ScrollManager.zoom)
                {
                    zoomSpeed *= 2f;
                }
                // In the Final theme's crazy transition the zoom grows by 0.7 per second until it
                // reaches the target, which ends the transition with a bright flash. Meanwhile the
                // goal jumps by up to ±100 every frame.
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Final) && (gameMap.CrazyTransitionInFrame > 0f))
                {
                    if (ScrollManager.zoom < maxZoom)
                    {
                        ScrollManager.zoom *= 1f + (0.7f * frameStep);
                    }
                    else
                    {
                        gameMap.CrazyTransitionInFrame = 0f;
                        QuakeManager.SetBright(0.8f);
                    }
                    scrollGoal += Rand.GetRandomVec2(-100f, 100f, -100f, 100f);
                }
                else
                {
                    // Ordinary ease: zoom moves zoomSpeed × frameStep of the gap each frame, about
                    // 3.3% at a speed of 2.
                    ScrollManager.zoom += ((maxZoom - ScrollManager.zoom) * frameStep) * zoomSpeed;
                    // While a transition fades in, the zoom is set straight to the target.
                    if (Game1.transMgr.inFrame > 0f)
                    {
                        ScrollManager.zoom = maxZoom;
                    }
                }
                // With one framed player the goal is pushed inward by however far a map edge,
                // found through GetScreenLoc at factor 1, shows inside the screen. The bottom edge
                // allows 100 units of slack.
                if (!this.twoPlayers)
                {
                    mapTopLeft = ScrollManager.GetScreenLoc(new Vector2(), 1f);
                    mapBottomRight = ScrollManager.GetScreenLoc(new Vector2(gameMap.CurMap().xSize * Map.FCELL, gameMap.CurMap().ySize * Map.FCELL), 1f);
                    if (mapTopLeft.X > 0f)
                    {
                        scrollGoal.X += mapTopLeft.X;
                    }
                    if (mapBottomRight.X < ScrollManager.screenSize.X)
                    {
                        scrollGoal.X += mapBottomRight.X - (ScrollManager.screenSize.X);
                    }
                    if (mapTopLeft.Y > 0f)
                    {
                        scrollGoal.Y += mapTopLeft.Y;
                    }
                    if (mapBottomRight.Y < ScrollManager.screenSize.Y - 100f)
                    {
                        scrollGoal.Y += mapBottomRight.Y - (ScrollManager.screenSize.Y - 100f);
                    }
                }
                // The scroll eases toward the final goal; it is the only place where the goal is
                // applied.
                ScrollManager.scroll += ((scrollGoal - ScrollManager.scroll) * frameStep) * scrollSpeed;
                // Dish and Final add a slow wobble: every 0.2–0.5 s a new target of up to ±10 is
                // picked, offsetVec eases toward it at 1 per second, and the scroll drifts by up
                // to about 3.3 units per frame.
                if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish)
                {
                    this.offsetFrame -= frameStep;
                    if (this.offsetFrame < 0f)
                    {
                        this.offsetFrame += Rand.GetRandomFloat(0.2f, 0.5f);
                        this.offsetGoalVec = Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                    }
                    this.offsetVec += (this.offsetGoalVec - this.offsetVec) * frameStep;
                    ScrollManager.scroll += (this.offsetVec * frameStep) * 20f;
                }
                if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Final)
                {
                    this.offsetFrame -= frameStep;
                    if (this.offsetFrame < 0f)
                    {
                        this.offsetFrame += Rand.GetRandomFloat(0.2f, 0.5f);
                        this.offsetGoalVec = Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                    }
                    this.offsetVec += (this.offsetGoalVec - this.offsetVec) * frameStep;
                    ScrollManager.scroll += (this.offsetVec * frameStep) * 20f;
                }
                // With both players framed, map edges are corrected gently afterwards, not in the
                // goal. Any edge inside a 100-unit margin of the 1280-wide screen nudges the
                // scroll, scaled by 10 per second and divided by GetSize(1f).
                if (this.twoPlayers)
                {
                    mapTopLeft = ScrollManager.GetScreenLoc(new Vector2(), 1f);
                    mapBottomRight = ScrollManager.GetScreenLoc(new Vector2(gameMap.CurMap().xSize * Map.FCELL, gameMap.CurMap().ySize * Map.FCELL), 1f);
                    float margin = 100f;
                    if (mapTopLeft.X > margin)
                    {
                        ScrollManager.scroll.X += ((mapTopLeft.X - margin) / ScrollManager.GetSize(1f)) * frameStep * 10f;
                    }
                    if (mapBottomRight.X < (1280f - margin))
                    {
                        ScrollManager.scroll.X -= ((((1280f - margin) - mapBottomRight.X)) / ScrollManager.GetSize(1f)) * frameStep * 10f;
                    }
                }
                this.bossToast.Update();
                // Fog is skipped in the ThreeDee bead theme. A moving lift is subtracted so only
                // camera motion moves the fog.
                if (gameMap.fog && (Game1.gameMap.beadTheme != IxdaRo.maps.GameMap.BeadTheme.ThreeDee))
                {
                    Vector2 scrollDelta = ScrollManager.scroll - oldScroll;
                    if (gameMap.liftOn)
                    {
                        scrollDelta.Y -= ((gameMap.liftSpeed * frameStep) * 50f);
                    }
                    GameRender.fogRender.Update(scrollDelta);
                }
                // Water gets the raw scroll delta, without the lift correction.
                if (gameMap.water)
                {
                    GameRender.waterRender.Update(ScrollManager.scroll - oldScroll);
                }
            }
        }
    }
}
