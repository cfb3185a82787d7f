/*
 * Simulates and draws one pooled gore particle that carries a character's head, torso, legs and
 * weapon textures, animations and trail points. One Init overload launches it airborne with a
 * velocity. The other Init, or SetFromInstance fed by GetInstance, places an already landed body.
 * Each Update applies gravity and map collision, counts down the frame lifetime, writes trail
 * points into two 16-slot ring buffers that share one write index, and steps the key frames. The
 * draw methods walk the ring from the newest point backwards, then draw the current animation
 * frame part by part. The exists flag tells the owning manager whether the slot is live.
 */
using IxdaRo.sprites.goreInstance;
using Microsoft.Xna.Framework;
using IxdaRo.maps;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.player;
using IxdaRo.chars;
using IxdaRo.gameRender;
using IxdaRo.audio;
using IxdaRo.director;
using global::director;
using xCharEdit.Character;

namespace IxdaRo.sprites.gibs
{
    /// <summary>
    /// Constructed once per pool slot with its ID and reused: every Init overwrites the state, and
    /// Update or the draw methods clear exists or gibletCount when the particle is spent.
    /// </summary>
    public class Gib
    {
        /// <summary>
        /// Values for gibType. HEAD attaches its trail 21 units above loc and the other body types
        /// 30 above. NULL, SMOKE and DARKSMOKE skip the animation lookup, never spawn sprite 8 and
        /// never play the wet landing sound.
        /// </summary>
        public const int GIBTYPE_HEAD = 0;
        public const int GIBTYPE_TORSO = 1;
        public const int GIBTYPE_LEGS = 2;
        public const int GIBTYPE_BODY = 3;
        public const int GIBTYPE_NULL = 4;
        public const int GIBTYPE_SMOKE = 5;
        public const int GIBTYPE_DARKSMOKE = 6;

        /// <summary>
        /// Set by Init and cleared by Update when the particle leaves the map, runs out of frame,
        /// lands as a robot, and in the other removal cases.
        /// </summary>
        public bool exists;
        public int type;
        public Vector2 loc;
        public Vector2 traj;
        public Vector2 scaling;

        public float rotation;
        /// <summary>
        /// Lifetime counter that starts at 60 and falls by the owner's adjusted frame step on each
        /// Update. Crossings of fixed fractions of it time the sparks, trail points and splats.
        /// </summary>
        public float frame;
        public float size;

        public float r, g, b;
        public bool alpha;
        public bool thresh;
        public int flags;
        public bool hitter;

        /// <summary>
        /// Indices into the Game1 head, torso, legs and weapon texture arrays used by Draw.
        /// </summary>
        private int headTex;
        private int torsoTex;
        private int legsTex;
        private int weaponTex;
        private int charDef;
        /// <summary>
        /// flyAnim and landAnim are indices into the character definition's animation array,
        /// resolved from names in Init.
        /// </summary>
        private int flyAnim;
        private int landAnim;
        /// <summary>
        /// Time spent in the current key frame, in units of 30 per adjusted frame step, compared
        /// against the key frame's duration.
        /// </summary>
        private float animFrame;
        private int anim;
        /// <summary>
        /// Index of the current key frame within anim; Draw skips the particle while it is
        /// negative.
        /// </summary>
        private int key;
        /// <summary>
        /// 0 mirrors the drawn parts horizontally and negates their rotation.
        /// </summary>
        private int face;
        private Map map;
        public bool grounded;
        /// <summary>
        /// False right after Init, so a particle spawned inside solid map moves without collision
        /// until its first free position; after that it collides on each axis.
        /// </summary>
        private bool wallFree;
        private bool noAnim;
        /// <summary>
        /// Set from the sparks argument of the airborne Init. Robots get no trail points, explode
        /// on landing and draw a smoke trail. Cyborgs emit sparks while airborne.
        /// </summary>
        private bool isRobot, isCyborg;
        /// <summary>
        /// Selects the time scale through FMan.AdjustedFrame. Owners 0 and 1 also index
        /// Game1.character when a mask particle clears its slow-down.
        /// </summary>
        public int owner = -1;
        /// <summary>
        /// Two parallel 16-slot rings written at the same curGiblet slot. giblet holds the trail
        /// used by most draw methods, and riblet starts each point at the same place with a wider
        /// random horizontal speed.
        /// </summary>
        private Giblet[] giblet;
        private Giblet[] riblet;
        /// <summary>
        /// Number of slots written, capped at the ring length. A draw method sets it back to 0 once
        /// none of the walked points is live.
        /// </summary>
        private int gibletCount;
        /// <summary>
        /// Slot of the newest point. It is advanced before each write and is never reset by Init,
        /// so a reused particle continues around the ring.
        /// </summary>
        private int curGiblet;
        public bool gooey;
        public bool isDragon;
        public bool isMask;
        /// <summary>
        /// Only values 0 to 3 make the airborne particle spawn sprite 98, and only after hitGrace
        /// runs out.
        /// </summary>
        public int hitOwner;
        /// <summary>
        /// Delay before sprite 98 spawning starts, reduced by FMan.frameTime on each airborne
        /// Update.
        /// </summary>
        private float hitGrace;
        public int ID;
        public int gibType;

        /// <summary>
        /// Allocates all 32 ring entries up front so that later Init and AddGiblet calls only
        /// reposition them. The particle stays inactive until an Init.
        /// </summary>
        public Gib(int ID)
        {
            this.exists = false;

            this.giblet = new Giblet[16];
            for (int a = 0; a < this.giblet.Length; a++)
            {
                this.giblet[a] = new Giblet();
            }

            this.riblet = new Giblet[16];
            for (int a = 0; a < this.riblet.Length; a++)
            {
                this.riblet[a] = new Giblet();
            }

            this.ID = ID;
        }

        /// <summary>
        /// Rewinds the animation cursor and clears the robot flag. Both Init overloads call it
        /// first; it leaves the trail rings and curGiblet untouched.
        /// </summary>
        public void Reset()
        {
            this.key = 0;
            this.anim = 0;
            this.animFrame = 0.0f;
            this.isRobot = false;
        }

        /// <summary>
        /// Captures what SetFromInstance needs to rebuild a landed body. landAnim is stored as an
        /// index, and velocity, gib type and flags are not kept.
        /// </summary>
        public GoreInstance.GibInstance GetInstance()
        {
            GoreInstance.GibInstance g;

            g.charDef = this.charDef;
            g.face = this.face;
            g.headTex = this.headTex;
            g.key = this.key;
            g.landAnim = this.landAnim;
            g.legsTex = this.legsTex;
            g.loc = this.loc;
            g.owner = this.owner;
            g.size = this.size;
            g.torsoTex = this.torsoTex;
            g.weaponTex = this.weaponTex;

            return g;
        }

        /// <summary>
        /// Turns the saved landAnim index back into its name because Init resolves animations by
        /// name. The result is always a grounded BODY particle.
        /// </summary>
        public void SetFromInstance(GoreInstance.GibInstance g, Map map)
        {
            this.Init(g.loc, g.face, g.headTex, g.torsoTex, g.legsTex, g.weaponTex, g.charDef, Game1.charDef[g.charDef].GetAnimation(g.landAnim).name, g.key, g.size, map, g.owner);
        }

        /// <summary>
        /// Launches an airborne particle. The sparks argument selects robot or cyborg behaviour,
        /// and the animation names are resolved to indices. The trail is restarted with one fresh
        /// point.
        /// </summary>
        public void Init(Vector2 loc, Vector2 traj, int face, int headTex, int torsoTex, int legsTex, int weaponTex, int charDef, string flyAnim, string landAnim, float size, Map map, int gibType, int sparks, int owner, int hitOwner)
        {
            this.Reset();
            this.hitOwner = hitOwner;
            this.loc = loc;
            this.traj = traj;
            this.size = size;
            this.face = face;
            this.map = map;
            this.isDragon = false;
            this.isMask = false;
            this.wallFree = false;
            this.owner = owner;
            this.gibType = gibType;
            this.isRobot = false;
            this.isCyborg = false;

            // Any sparks value other than these two leaves both flags false, which gives the plain
            // gore behaviour.
            if (sparks == CharMeta.SPARKS_FULL)
            {
                this.isRobot = true;
            }
            else if (sparks == CharMeta.SPARKS_CYBLOOD)
            {
                isCyborg = true;
            }

            this.headTex = headTex;
            this.legsTex = legsTex;
            this.weaponTex = weaponTex;
            this.torsoTex = torsoTex;

            // Gives a short window after launch before sprite 98 starts spawning.
            this.hitGrace = 0.05f;

            this.charDef = charDef;
            this.noAnim = false;

            // For these types flyAnim and landAnim keep whatever values the slot held before.
            // Update never reads them because noAnim is set, and Draw returns before using them
            // for all three types.
            if (gibType == Gib.GIBTYPE_NULL || gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE)
            {
                this.noAnim = true;
            } else
            {
                Animation[] animA = Game1.charDef[this.charDef].GetAnimationArray();
                // Matches by exact name. If several animations share a name the last match wins;
                // if none match, the old index stays.
                for (int a = 0; a < animA.Length; a++)
                {
                    if (animA[a] != null)
                    {
                        if (animA[a].name == flyAnim)
                        {
                            this.flyAnim = a;
                        }
                        if (animA[a].name == landAnim)
                        {
                            this.landAnim = a;
                        }
                    }
                }
            }

            this.grounded = false;
            this.anim = this.flyAnim;
            // Lifetime starts at 60. NULL particles expire below 56 and add trail points only
            // above 58.
            this.frame = 60.0f;
            this.exists = true;
            // The count is zeroed before AddGiblet so the trail restarts with a single point.
            // Older ring entries are still advanced by Update until their own frame runs out.
            this.gibletCount = 0;
            this.AddGiblet();

            // Always true after this Init. While gooey, DrawTrail draws the gore trail; when it is
            // cleared, Draw uses DrawAlphaTrail instead.
            this.gooey = true;
        }

        /// <summary>
        /// Records a trail point at the current position and, for body types, spawns sprite 8.
        /// Robots add nothing, so their rings stay empty and their trails never draw.
        /// </summary>
        private void AddGiblet()
        {
            if (!isRobot)
            {
                Vector2 l = this.loc;
                // Random velocity within ±60 on each axis. It is doubled to ±120 for every type
                // but NULL and DARKSMOKE.
                Vector2 traj = Rand.GetRandomVec2(-60, 60, -60, 60);
                if (gibType != Gib.GIBTYPE_NULL && gibType != Gib.GIBTYPE_DARKSMOKE)
                {
                    traj *= 2;
                }

                switch (gibType)
                {
                    case GIBTYPE_HEAD:
                        l += new Vector2(0, -21);
                        break;
                    case GIBTYPE_SMOKE:
                    case GIBTYPE_DARKSMOKE:
                        // Every bound of this extra push is zero or negative, so smoke points
                        // never gain a positive component from it.
                        traj += Rand.GetRandomVec2(-300, -100, -100, 0);
                        break;
                    default:
                        l += new Vector2(0, -30);
                        break;
                }

                switch (gibType)
                {
                    case GIBTYPE_HEAD:
                    case GIBTYPE_TORSO:
                    case GIBTYPE_LEGS:
                    case GIBTYPE_BODY:
                        // Spawned at loc rather than the offset point l, with a tenth of the trail
                        // velocity. For example, a trail velocity of (100, -80) gives (10, -8).
                        Game1.spriteMan.AddSprite(8, this.loc, traj * 0.1f, 1.0f, -1, owner);
                        break;
                }

                // Advances before writing, so curGiblet always names the newest point. From slot
                // 15 it wraps to 0 and overwrites the oldest point.
                this.curGiblet = (this.curGiblet + 1) % this.giblet.Length;
                giblet[curGiblet].Snap(l, traj);
                // Same origin as the giblet point, but with horizontal bounds of ±260 against ±60
                // for the vertical.
                riblet[curGiblet].Snap(l, Rand.GetRandomVec2(-260, 260, -60, 60));
                if (this.gibletCount < this.giblet.Length)
                {
                    this.gibletCount++;
                }
            }
        }

        /// <summary>
        /// Places a body that is already on the ground and never moves. grounded skips the physics,
        /// noAnim holds the given key on landAnim, and gibletCount 0 means no trail is drawn.
        /// </summary>
        public void Init(Vector2 loc, int face, int headTex, int torsoTex, int legsTex, int weaponTex, int charDef, string landAnim, int key, float size, Map map, int owner)
        {
            this.Reset();

            this.gibletCount = 0;
            this.loc = loc;
            this.size = size;
            this.face = face;
            this.map = map;
            this.key = key;
            this.gibType = GIBTYPE_BODY;
            this.isDragon = false;
            this.isMask = false;
            this.owner = owner;

            this.headTex = headTex;
            this.legsTex = legsTex;
            this.weaponTex = weaponTex;
            this.torsoTex = torsoTex;

            this.charDef = charDef;
            this.wallFree = false;

            // Same name lookup as the airborne Init. If nothing matches, landAnim keeps the slot's
            // previous index.
            Animation[] animA = Game1.charDef[this.charDef].GetAnimationArray();
            for (int a = 0; a < animA.Length; a++)
            {
                if (animA[a] != null)
                {
                    if (animA[a].name == landAnim)
                    {
                        this.landAnim = a;
                    }
                }
            }

            this.grounded = true;
            this.anim = this.landAnim;
            this.noAnim = true;
            this.frame = 60.0f;
            this.exists = true;
        }

        /// <summary>
        /// Per-frame step, in this order: bounds check, airborne physics or grounded checks,
        /// lifetime countdown, sparks, trail point updates and spawning, then animation. Clearing
        /// exists does not stop the rest of the method from running.
        /// </summary>
        public void Update(SpriteManager spriteMan)
        {
            // Bounds come from the map's xSize and ySize scaled by 64, read from Game1.gameMap
            // rather than the map stored by Init.
            if (this.loc.X < 0 || this.loc.Y < 0 || this.loc.X > Game1.gameMap.CurMap().xSize * 64 || this.loc.Y > Game1.gameMap.CurMap().ySize * 64)
            {
                this.exists = false;
            }

            if (!this.grounded)
            {
                // Gravity: adds 1200 times the owner's adjusted frame step to the downward
                // velocity, before the velocity is applied below.
                this.traj.Y += FMan.AdjustedFrame(this.owner) * 1200;
                if (hitGrace > 0)
                {
                    hitGrace -= FMan.frameTime;
                }
                else if (hitOwner > -1 && hitOwner < 4)
                {
                    switch (this.gibType)
                    {
                        case GIBTYPE_HEAD:
                        case GIBTYPE_TORSO:
                        case GIBTYPE_LEGS:
                        case GIBTYPE_BODY:
                            spriteMan.AddSprite(98, loc, traj, 0, ID, hitOwner);
                            break;
                    }
                }

                // Moves one axis at a time so that a hit on one axis does not cancel motion on the
                // other. A wall hit restores X and reverses the speed with 10% to 90% of its size
                // kept.
                if (this.wallFree)
                {
                    Vector2 locT = this.loc;
                    this.loc.X += this.traj.X * FMan.AdjustedFrame(this.owner);
                    if (this.map.TestCol(this.loc))
                    {
                        this.loc = locT;
                        this.traj.X *= -Rand.GetRandomFloat(0.1f, 0.9f);
                    }
                    locT = this.loc;
                    this.loc.Y += this.traj.Y * FMan.AdjustedFrame(this.owner);

                    // Mask particles slow the game clock on every moving Update. They also clear
                    // the character slow value for owners 0 and 1.
                    if (isMask)
                    {
                        FMan.Slow(0.1f);
                        if (owner > -1 && owner < 2 && Game1.character[owner].charUpdate.slow > 0)
                        {
                            Game1.character[owner].charUpdate.slow = 0;
                        }
                    }

                    if (this.map.TestCol(this.loc))
                    {
                        // Falling fast enough bounces instead of landing. For example, traj.Y of
                        // 1100 bounces back up at -500 and leaves a splat at head height, while
                        // traj.Y of 800 lands.
                        if (this.traj.Y > 0)
                        {
                            if (this.traj.Y > 1000)
                            {
                                if (gibType != Gib.GIBTYPE_NULL && gibType != Gib.GIBTYPE_SMOKE && gibType != Gib.GIBTYPE_DARKSMOKE)
                                {
                                    Sound.PlaySnd(Sound.Category.FX, "wetdrop");
                                }
                                this.traj.Y = -500;
                                this.loc.Y = locT.Y;
                                WallSplat(isRobot, loc + new Vector2(0, -21), spriteMan);
                            }
                            else
                            {
                                this.grounded = true;
                                // Snaps to the ground surface reported by the map. The land
                                // animation then starts from key 0.
                                this.loc.Y = this.map.GetMinY(this.loc);
                                this.anim = this.landAnim;
                                this.key = 0;
                                this.animFrame = 0;

                                // Dragon particles shake the screen, slow time, play three sounds
                                // and spawn five sprite 18 effects on landing. isDragon is cleared
                                // when the land animation ends.
                                if (isDragon)
                                {
                                    QuakeManager.SetQuake(0.5f);
                                    FMan.Slow(0.01f);
                                    Sound.PlaySnd(Sound.Category.FX, "bass");
                                    Sound.PlaySnd(Sound.Category.FX, "crush");
                                    Sound.PlaySnd(Sound.Category.FX, "crunch");
                                    for (int a = 0; a < 5; a++)
                                    {
                                        spriteMan.AddSprite(18, this.loc + Rand.GetRandomVec2(-100, 100, 0, 0), Rand.GetRandomVec2(-50, 50, -100, 0), Rand.GetRandomFloat(1, 2), 0, 0);
                                    }
                                }

                                if (isRobot)
                                {
                                    this.exists = false;
                                    spriteMan.MakeExplosion(loc, owner, 1, false);
                                }
                                else if (gibType != Gib.GIBTYPE_NULL && gibType != Gib.GIBTYPE_SMOKE && gibType != Gib.GIBTYPE_DARKSMOKE)
                                {
                                    Sound.PlaySnd(Sound.Category.FX, "wetdrop");
                                }

                                // With the ThreeDee bead theme, landed particles are removed at
                                // once.
                                if (Game1.gameMap.beadTheme == GameMap.BeadTheme.ThreeDee)
                                {
                                    this.exists = false;
                                }
                            }
                        }
                        else
                        {
                            // Moving up into solid restores Y and stops vertical motion, so
                            // gravity brings the particle back down.
                            this.loc = locT;
                            this.traj.Y = 0;
                        }
                    }
                }
                else
                {
                    // Before the first free position there is no collision response at all. This
                    // lets a particle spawned inside geometry pass out of it.
                    this.loc.X += this.traj.X * FMan.AdjustedFrame(this.owner);
                    this.loc.Y += this.traj.Y * FMan.AdjustedFrame(this.owner);
                    if (!this.map.TestCol(this.loc))
                    {
                        this.wallFree = true;
                    }
                }
            }
            else
            {
                if (gibType == GIBTYPE_SMOKE || gibType == GIBTYPE_DARKSMOKE)
                {
                    // Smoke lasts until a draw method has found no live trail point and zeroed
                    // gibletCount.
                    if (gibletCount <= 0)
                    {
                        exists = false;
                    }
                }
                // Removed once the map reports no collision 24 units below it.
                if (!Game1.gameMap.CurMap().TestCol(loc + new Vector2(0, 24), false, false, true))
                {
                    exists = false;
                }
                if (Game1.gameMap.goryoAlpha > 0)
                {
                    exists = false;
                }
            }

            // Keeps the previous value so that crossings can be detected. (int)(frame*20) changes
            // each time frame passes a multiple of 0.05; for example, 59.96 to 59.94 gives 1199
            // then 1198, which emits one cyborg spark.
            float preframe = this.frame;
            this.frame -= FMan.AdjustedFrame(this.owner);

            // Any value strictly between 10 and 20 is bumped to 30. With small steps, frame passes
            // from about 20.01 to 19.99 and returns to 30. It gets below 10 only when one step
            // jumps over that band.
            if (this.frame > 10 && this.frame < 20)
            {
                this.frame = 30;
            }

            if (!this.grounded && isCyborg && (int)(preframe * 20) != (int)(this.frame * 20))
            {
                spriteMan.AddSprite((int)SpriteManager.Index.Spark, this.loc, Rand.GetRandomVec2(-400, 400, -400, 400), 1, (int)Sprite.Color.White, owner);
            }

            // Throttles by live sprite count: 3 normally, then 2 above 300, 1 above 600, 50%
            // chance above 900 and 25% above 1200. Only frameInc > 0 is tested below, so 1, 2 and
            // 3 behave the same.
            int frameInc = 3;
            if (spriteMan.totalSprites > 300)
            {
                frameInc = 2;
            }
            if (spriteMan.totalSprites > 600)
            {
                frameInc = 1;
            }
            if (spriteMan.totalSprites > 900)
            {
                frameInc = (Rand.CoinToss(0.5f)) ? 1 : 0;
            }
            if (spriteMan.totalSprites > 1200)
            {
                frameInc = (Rand.CoinToss(0.25f)) ? 1 : 0;
            }

            if (this.gibletCount > 0)
            {
                for (int a = 0; a < this.giblet.Length; a++)
                {
                    if (this.giblet[a].frame > 0)
                    {
                        // Smoke points get -300 and rise, while the others get 700. Each point is
                        // linked to the next newer point, or to the particle itself for the newest
                        // one.
                        this.giblet[a].Update((gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE) ? -300 : 700, this.owner, 1.5f, this.GetNext(this.giblet, a));
                    }
                    if (this.riblet[a].frame > 0)
                    {
                        this.riblet[a].Update((gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE) ? -300 : 700, this.owner, 1.5f, this.GetNextRiblet(this.riblet, a));
                    }
                }
            }

            if (this.isDragon && (int)(this.frame * 20) != (int)(preframe * 20))
            {
                spriteMan.AddSprite(43, this.loc + Rand.GetRandomVec2(-20, 20, -20, 20), Rand.GetRandomVec2(-50, 50, -50, 50), Rand.GetRandomFloat(1, 2), 0, 0);
            }

            // NULL particles live only 4 units of frame, from 60 down to 56.
            if (this.gibType == Gib.GIBTYPE_NULL && this.frame < 56)
            {
                this.exists = false;
            }

            // Generate moar gibs
            if (!this.grounded && frameInc > 0)
            {
                switch (gibType)
                {
                    case GIBTYPE_SMOKE:
                    case GIBTYPE_DARKSMOKE:
                        // Smoke adds a point each time frame crosses a multiple of 1/6, and the
                        // other types each multiple of 1/10. For NULL, the inner test lets points
                        // through only while frame is above 58.
                        if ((int)(preframe * 6) != (int)(this.frame * 6))
                        {
                            if (this.gibType != Gib.GIBTYPE_NULL || this.frame > 58)
                            {
                                this.AddGiblet();
                            }
                        }
                        break;
                    default:
                        if ((int)(preframe * 10) != (int)(this.frame * 10))
                        {
                            if (this.gibType != Gib.GIBTYPE_NULL || this.frame > 58)
                            {
                                this.AddGiblet();
                            }
                        }
                        break;
                }

                switch (gibType)
                {
                    case GIBTYPE_SMOKE:
                    case GIBTYPE_DARKSMOKE:
                        break;
                    default:
                        // Tested at each 1/30 crossing. Robots always pass the gate, but WallSplat
                        // returns at once for them, so only non-robots leave blood, at a 10%
                        // chance per crossing. BODY and NULL add no splats.
                        if ((int)(preframe * 30) != (int)(this.frame * 30))
                        {
                            if (isRobot || Rand.CoinToss(0.1f))
                            {

                                switch (this.gibType)
                                {
                                    case GIBTYPE_HEAD:
                                        WallSplat(isRobot, loc + new Vector2(0, -21), spriteMan);
                                        break;
                                    case GIBTYPE_TORSO:
                                    case GIBTYPE_LEGS:
                                        WallSplat(isRobot, loc + new Vector2(0, -30), spriteMan);
                                        break;
                                }
                            }
                        }
                        break;
                }
            }

            if (!this.noAnim)
            {
                // Advances 30 animFrame units per adjusted frame step and moves to the next key
                // once the current key frame's duration is exceeded.
                this.animFrame += FMan.AdjustedFrame(this.owner) * 30.0f;
                Animation a = Game1.charDef[this.charDef].GetAnimation(this.anim);
                if (a == null)
                {
                    // A missing animation returns here, which also skips the frame < 0 removal at
                    // the end.
                    return;
                }
                xCharEdit.Character.KeyFrame[] key = a.getKeyFrameArray();

                if (this.key < 0) { this.key = 0; }

                if (this.animFrame > key[this.key].duration)
                {
                    this.key++;
                    this.animFrame = 0;
                    // A null entry marks the end of the key list. The land animation holds its
                    // last key and fires the dragon and mask endings; any other animation loops
                    // back to key 0.
                    if (key[this.key] == null)
                    {
                        if (this.anim == this.landAnim)
                        {
                            this.key--;

                            if (isDragon)
                            {
                                isDragon = false;
                            }
                            if (isMask)
                            {
                                // When a mask particle finishes landing, it sets the script flag
                                // "mask" and cancels any pending script wait.
                                Game1.gameMap.CurMap().scriptMgr.SetFlag("mask");
                                if (Game1.gameMap.CurMap().scriptMgr.wait > 0)
                                {
                                    Game1.gameMap.CurMap().scriptMgr.wait = 0;
                                }
                            }
                        }
                        else
                        {
                            this.key = 0;
                        }
                    }
                }
            }

            // Final lifetime removal. It is reached only while the animation lookup above found an
            // animation or noAnim skipped it.
            if (this.frame < 0)
            {
                this.exists = false;
            }
        }

        /// <summary>
        /// The ring is written forward, so slot i+1 is the next newer point. For example, with
        /// curGiblet 3, slot 2 follows slot 3, slot 3 follows the particle's own loc, and slot 4,
        /// the oldest, follows slot 5.
        /// </summary>
        private Vector2 GetNext(Giblet[] giblet, int i)
        {
            if (i == this.curGiblet)
            {
                return this.loc;
            } else
            {
                return giblet[(i + 1) % giblet.Length].loc;
            }
        }

        /// <summary>
        /// Same linking for the riblet ring, which shares curGiblet with giblet because both are
        /// written in the same AddGiblet call.
        /// </summary>
        private Vector2 GetNextRiblet(Giblet[] riblet, int i)
        {
            if (i == this.curGiblet)
            {
                return this.loc;
            }
            else
            {
                return riblet[(i + 1) % riblet.Length].loc;
            }
        }

        /// <summary>
        /// Leaves wall blood at the given point for anything that is not a robot.
        /// </summary>
        private void WallSplat(bool isRobot, Vector2 loc, SpriteManager spriteMan)
        {
            if (isRobot)
            {
                return;
            }
            spriteMan.AddWallblood(loc);
        }

        /// <summary>
        /// Draws the giblet trail as stretched dark red strips, one per pair of neighbouring
        /// points. Each strip sits at the midpoint, is turned by the point's rotation, and has a
        /// width of distance/120 of its 128-unit source. Alpha is the point's frame times 6.
        /// </summary>
        public void DrawAlphaTrail(SpriteBatch sprite, Texture2D spritesTex)
        {
            if (gibletCount <= 0)
            {
                return;
            }

            if (gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE)
            {
                return;
            }

            if (isRobot)
            {
                return;
            }

            // The first segment runs from the particle's head or body point to the newest trail
            // point, then each later one to the next older point.
            int index = this.curGiblet;
            Vector2 locT = this.loc;
            switch (this.gibType)
            {
                case GIBTYPE_HEAD:
                    locT += new Vector2(0, -21);
                    break;
                default:
                    locT += new Vector2(0, -30);
                    break;
            }
            Vector2 l1 = global::director.ScrollManager.GetScreenLoc(locT, 1);
            Vector2 l2 = l1;
            int inUse = 0;
            float step = 0.5f;
            if (gibType == Gib.GIBTYPE_NULL)
            {
                step = 0.2f;
            }
            // Stops at the first dead point, because older points were written earlier and their
            // frames run out first.
            for (int a = 0; a < gibletCount; a++)
            {
                if (!(this.giblet[index].frame > 0))
                {
                    break;
                }

                inUse++;
                l2 = global::director.ScrollManager.GetScreenLoc(this.giblet[index].loc, 1);
                sprite.Draw(
                    spritesTex,
                    (l1 + l2) / 2,
                    new Rectangle?(new Rectangle((index % 4) * 128, 960, 128, 64)),
                    new Color(0.1f, 0, 0, this.giblet[index].frame * 6),
                    this.giblet[index].rotation,
                    new Vector2(64, 32),
                    new Vector2((l1 - l2).Length() / 120, step * global::director.ScrollManager.cannedDepth[0] * 1.5f),
                    SpriteEffects.None,
                    1
                );

                // Steps back one slot. Adding the length first keeps the result non-negative, so
                // slot 0 goes to 15.
                index = (index + this.giblet.Length - 1) % this.giblet.Length;
                l1 = l2;
            }

            // When no point was live, the count is zeroed so that later draws return early and
            // grounded smoke can expire in Update.
            if (inUse == 0)
            {
                gibletCount = 0;
            }
        }

        /// <summary>
        /// Same walk as DrawAlphaTrail but over the riblet ring, in cyan with alpha equal to the
        /// point's frame times 10.
        /// </summary>
        public void DrawSubTrail(SpriteBatch sprite, Texture2D spritesTex)
        {
            if (gibletCount <= 0)
            {
                return;
            }

            if (gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE)
            {
                return;
            }

            if (isRobot)
            {
                return;
            }

            int index = this.curGiblet;
            Vector2 locT = this.loc;
            switch (this.gibType)
            {
                case GIBTYPE_HEAD:
                    locT += new Vector2(0, -21);
                    break;
                default:
                    locT += new Vector2(0, -30);
                    break;
            }
            Vector2 l1 = global::director.ScrollManager.GetScreenLoc(locT, 1);
            Vector2 l2 = l1;
            int inUse = 0;
            float step = 0.5f;
            if (gibType == Gib.GIBTYPE_NULL)
            {
                step = 0.2f;
            }
            for (int a = 0; a < gibletCount; a++)
            {
                if (!(this.riblet[index].frame > 0))
                {
                    break;
                }

                inUse++;
                l2 = global::director.ScrollManager.GetScreenLoc(this.riblet[index].loc, 1);
                sprite.Draw(
                    spritesTex,
                    (l1 + l2) / 2,
                    new Rectangle?(new Rectangle((index % 4) * 128, 960, 128, 64)),
                    new Color(0f, 1f, 1f, this.riblet[index].frame * 10),
                    this.riblet[index].rotation,
                    new Vector2(64, 32),
                    new Vector2((l1 - l2).Length() / 120, step * global::director.ScrollManager.cannedDepth[0] * 1.5f),
                    SpriteEffects.None,
                    1
                );

                index = (index + this.riblet.Length - 1) % this.riblet.Length;
                l1 = l2;
            }

            if (inUse == 0)
            {
                gibletCount = 0;
            }
        }

        /// <summary>
        /// Main gore trail, drawn only for gooey, non-robot, non-mask, non-smoke particles. Each
        /// point is also passed to the threshold renderer. The step height is 0.5 × 1.5 = 0.75, or
        /// 0.3 for NULL.
        /// </summary>
        public void DrawTrail(SpriteBatch sprite, Texture2D spritesTex)
        {
            if (!gooey)
            {
                return;
            }

            if (gibletCount <= 0)
            {
                return;
            }

            if (gibType == Gib.GIBTYPE_SMOKE || gibType == Gib.GIBTYPE_DARKSMOKE)
            {
                return;
            }

            if (isRobot)
            {
                return;
            }

            if (isMask)
            {
                return;
            }

            int index = this.curGiblet;
            Vector2 locT = this.loc;
            switch (this.gibType)
            {
                case GIBTYPE_HEAD:
                    locT += new Vector2(0, -21);
                    break;
                default:
                    locT += new Vector2(0, -30);
                    break;
            }
            Vector2 l1 = global::director.ScrollManager.GetScreenLoc(locT, 1);
            Vector2 l2 = l1;
            int inUse = 0;
            float step = 0.5f;
            if (gibType == Gib.GIBTYPE_NULL)
            {
                step = 0.2f;
            }

            // div stays 1, so the divisions below leave positions and scales unchanged.
            float div = 1;
            step *= 1.5f;

            for (int a = 0; a < gibletCount; a++)
            {
                if (!(this.giblet[index].frame > 0))
                {
                    break;
                }

                inUse++;
                l2 = global::director.ScrollManager.GetScreenLoc(this.giblet[index].loc, 1);

                GameRender.threshRender.AddPoint(l2, 10);

                // Three looks: the PRETTYPRINCESS difficulty uses a 62×30 region of
                // Game1.spritesTex stretched by distance/50, a positive goryoAlpha uses a fixed
                // 128×64 region at distance/110, and otherwise 96-unit strips of the given texture
                // at distance/80. For example, points 160 apart stretch a 96-unit strip to twice
                // its width.
                if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
                {
                    sprite.Draw(
                        Game1.spritesTex,
                        (l1 + l2) / div / 2,
                        new Rectangle?(new Rectangle(1025, 961 - (index % 3) * 32, 62, 30)),
                        new Color(1f, 1f, 1f, this.giblet[index].frame * 0.8f),
                        this.giblet[index].rotation,
                        new Vector2(31, 15),
                        new Vector2((l1 - l2).Length() / 50, step * global::director.ScrollManager.cannedDepth[0]) / div,
                        SpriteEffects.None,
                        1
                    );
                }
                else if (Game1.gameMap.goryoAlpha > 0.0f)
                {
                    sprite.Draw(
                        Game1.spritesTex,
                        (l1 + l2) / div / 2,
                        new Rectangle?(new Rectangle(512, 960, 128, 64)),
                        new Color(1f, 1f, 1f, this.giblet[index].frame * 0.8f), 
                        this.giblet[index].rotation,
                        new Vector2(64, 32),
                        new Vector2((l1 - l2).Length() / 110, step * global::director.ScrollManager.cannedDepth[0] * 0.85f) / div,
                        SpriteEffects.None,
                        1
                    );
                }
                else
                {
                    sprite.Draw(
                        spritesTex,
                        (l1 + l2) / div / 2,
                        new Rectangle?(new Rectangle((index % 4) * 96, 960, 96, 64)),
                        new Color(0.5f, 0, 0, this.giblet[index].frame * ((this.gibType == Gib.GIBTYPE_NULL) ? 1.0f : 1.0f)),
                        this.giblet[index].rotation,
                        new Vector2(48, 32),
                        new Vector2((l1 - l2).Length() / 80, step * global::director.ScrollManager.cannedDepth[0]) / div,
                        SpriteEffects.None,
                        1
                    );
                }

                index = (index + this.giblet.Length - 1) % this.giblet.Length;
                l1 = l2;
            }

            if (inUse == 0)
            {
                gibletCount = 0;
            }
        }

        /// <summary>
        /// Draws the giblet trail as black strips starting from loc with no head offset, with alpha
        /// equal to the point's frame times 2. Strip height grows as the point ages: (0.4 + (1 -
        /// frame)) times depth, so frame 1 gives 0.4 and frame 0.5 gives 0.9.
        /// </summary>
        public void DrawSmokeTrail(SpriteBatch sprite, Texture2D spritesTex)
        {
            if (gibletCount <= 0)
            {
                return;
            }

            int index = this.curGiblet;
            Vector2 locT = this.loc;
            Vector2 l1 = global::director.ScrollManager.GetScreenLoc(locT, 1);
            Vector2 l2 = l1;
            int inUse = 0;
            for (int a = 0; a < gibletCount; a++)
            {
                if (!(this.giblet[index].frame > 0))
                {
                    break;
                }

                inUse++;
                l2 = global::director.ScrollManager.GetScreenLoc(this.giblet[index].loc, 1);
                sprite.Draw(
                    spritesTex,
                    (l1 + l2) / 2,
                    new Rectangle?(new Rectangle(512 + (index % 4) * 128, 960, 128, 64)),
                    new Color(0, 0, 0, this.giblet[index].frame * 2),
                    this.giblet[index].rotation,
                    new Vector2(64, 32),
                    new Vector2((l1 - l2).Length() / 120, (0.4f + (1 - giblet[index].frame)) * global::director.ScrollManager.cannedDepth[0]) * 1,
                    SpriteEffects.None,
                    1
                );

                index = (index + this.giblet.Length - 1) % this.giblet.Length;
                l1 = l2;
            }

            if (inUse == 0)
            {
                gibletCount = 0;
            }
        }

        /// <summary>
        /// NULL particles are invisible, and smoke types draw only their trail, plus a glow for
        /// SMOKE. Robots draw a smoke trail and non-gooey particles an alpha trail before the body
        /// parts. The gooey trail is drawn separately through DrawTrail.
        /// </summary>
        public void Draw(SpriteBatch sprite, Texture2D spritesTex)
        {
            if (this.key < 0)
            {
                return;
            }

            if (this.gibType == Gib.GIBTYPE_NULL)
            {
                return;
            }

            if (gibType == Gib.GIBTYPE_SMOKE)
            {
                float a = 1;
                // The glow fades in the particle's last unit of frame; for example, frame 0.5
                // halves the random glow size and strength.
                if (this.frame < 1)
                {
                    a = this.frame;
                }
                PostGlowMgr.AddGlow(global::director.ScrollManager.GetScreenLoc(loc, 1), 1, 0.4f, 1, Rand.GetRandomFloat(0.5f, 2) * a, Rand.GetRandomFloat(0.05f, 0.25f) * a, 1);
                this.DrawSmokeTrail(sprite, spritesTex);
                return;
            }
            else if (gibType == Gib.GIBTYPE_DARKSMOKE)
            {
                this.DrawSmokeTrail(sprite, spritesTex);
                return;
            }
            else
            {
                if (isRobot)
                {
                    this.DrawSmokeTrail(sprite, spritesTex);
                }
                else if (!gooey)
                {
                    this.DrawAlphaTrail(sprite, spritesTex);
                }
            }

            // Body parts are placed relative to the particle's screen position and scaled by the
            // depth factor times size.
            Vector2 l1 = global::director.ScrollManager.GetScreenLoc(this.loc, 1);
            float scale = (global::director.ScrollManager.cannedDepth[0] * size);
            Animation animation = Game1.charDef[this.charDef].GetAnimation(this.anim);
            xCharEdit.Character.KeyFrame[] key = animation.getKeyFrameArray();
            // A key that points at a null entry falls back to the first key frame.
            if (key[this.key] == null)
            {
                this.key = 0;
            }

            xCharEdit.Character.Frame frame = Game1.charDef[this.charDef].GetFrame(key[this.key].frameRef);
            Rectangle r = new Rectangle();

            for (int b = 0; b < frame.GetPartArray().Length; b++)
            {
                xCharEdit.Character.Frame.Part part = frame.GetPart(b);
                // idx -1 marks an empty part. Values 0 to 999 are texture parts; idx/64 selects
                // the sheet, and the remainder within that band is passed to GetRect. For example,
                // idx 70 gives the torso rect 6 and idx 200 gives the weapon rect 8. Any value
                // from 256 to 999 finds no texture and is skipped.
                if (part.idx > -1)
                {
                    float rot = part.rotation;
                    Vector2 rLoc = part.location * scale + l1;
                    Vector2 sc = part.scaling * scale;
                    // Mirrors around the particle: rotation is negated and the X offset reflected.
                    // For example, location.X 10 at scale 1 ends up at l1.X - 10.
                    if (this.face == 0)
                    {
                        rot = -rot;
                        rLoc.X -= part.location.X * scale * 2;
                    }
                    if (part.idx < 2000)
                    {
                        if (part.idx < 1000)
                        {
                            Texture2D t;
                            int index = -1;
                            // Above a goryoAlpha of 0.5, head, torso and legs switch to one of
                            // three fixed alternate texture slots, chosen by tvFrame. Head rects
                            // are also forced to row 0.
                            if (Game1.gameMap.goryoAlpha > 0.5f && Game1.gameMap.goryoAlpha > 0.5f)
                            {
                                index = (int)(Game1.gameMap.tvFrame * 800) % 3;
                            }

                            switch (part.idx / 64)
                            {
                                case 0:
                                    t = Game1.headTex[this.headTex];
                                    r = Game1.headTexMeta[this.headTex].GetRect(part.idx);
                                    if (index > -1)
                                    {
                                        t = Game1.headTex[55 + index];
                                        r = Game1.headTexMeta[55 + index].GetRect(part.idx);
                                        r.Y = 0;
                                    }
                                    break;
                                case 1:
                                    t = Game1.torsoTex[this.torsoTex];
                                    r = Game1.torsoTexMeta[this.torsoTex].GetRect(part.idx - 64);
                                    if (index > -1)
                                    {
                                        t = Game1.torsoTex[44 + index];
                                        r = Game1.torsoTexMeta[44 + index].GetRect(part.idx - 64);
                                    }
                                    break;
                                case 2:
                                    t = Game1.legsTex[this.legsTex];
                                    r = Game1.legsTexMeta[this.legsTex].GetRect(part.idx - 128);
                                    if (index > -1)
                                    {
                                        t = Game1.legsTex[34 + index];
                                        r = Game1.legsTexMeta[34 + index].GetRect(part.idx - 128);
                                    }
                                    break;
                                case 3:
                                    t = Game1.weaponTex[this.weaponTex];
                                    r = Game1.weaponTexMeta[this.weaponTex].GetRect(part.idx - 192);
                                    break;
                                default:
                                    t = null; break;
                            }

                            // Grey tint, nearly opaque once grounded. In the last unit of frame,
                            // alpha fades to 0.7 times frame.
                            Color col = new Color(0.6f, 0.6f, 0.6f, 1);
                            if (grounded)
                            {
                                col = new Color(.6f, 0.6f, 0.6f, 0.99f);
                            }

                            if (this.frame < 1)
                            {
                                col = new Color(.6f, 0.6f, 0.6f, 0.7f * this.frame);
                            }

                            // Parts are drawn as stored only when face and part.flip differ. For
                            // example, face 1 with flip 0 is unflipped, while face 1 with flip 1
                            // is drawn mirrored.
                            bool flipit = false;
                            if ((this.face == 1 && part.flip == 0) || (this.face == 0 && part.flip == 1))
                            {
                                flipit = true;
                            }
                            if (t != null)
                            {
                                // The origin is the center of the source rect, so rotation and
                                // scaling pivot about each part's center.
                                sprite.Draw(
                                    t,
                                    rLoc,
                                    new Rectangle?(r),
                                    col,
                                    rot,
                                    new Vector2(r.Width / 2f, r.Height / 2f),
                                    sc,
                                    flipit ? SpriteEffects.None : SpriteEffects.FlipHorizontally,
                                    1
                                );
                            }
                        }
                    }
                }
            }
        }
    }
}
