/*
 * Hosts the game's single XNA Game instance: it keeps the shared subsystems, textures and render
 * targets in public static fields, sets up graphics, loads startup content, then runs every frame
 * through GameUpdate and GameDraw. Until the Loader reports okToContinue, update and draw service
 * only the loader and the Printf output. After that, GameState chooses whether the menu, gameplay,
 * credits or other screens are updated and drawn. Gameplay runs its subsystems in a fixed order
 * each frame, and ReviveChars tops up player health when a character pass finds no enemy left.
 * Invite and sign-in events are hooked up only after loading is complete.
 */
using System;
using IxdaRo.hud.practice;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using IxdaRo.chars;
using IxdaRo.world;
using IxdaRo.debug;
using IxdaRo.maps;
using IxdaRo.sprites;
using xCharEdit;
using IxdaRo.gameRender;
using IxdaRo.levels;
using IxdaRo.hud;
using SceneEdit.scene;
using yMapEdit.segdef;
using IxdaRo.guidestuff;
using IxdaRo.director;
using IxdaRo.physics;
using IxdaRo.arcade;
using IxdaRo.solo;
using IxdaRo.worldmap;
using IxdaRo.loader;
using IxdaRo.eightbit;
using Welnovo_XBLA.presence;
using IxdaRo.player.beads;
using IxdaRo.menu;
using IxdaRo.player;
using IxdaRo.menu.levels.moveslist;
using IxdaRo.audio;
using IxdaRo.credits;
using IxdaRo.netplay;
using IxdaRo.storage;
using IxdaRo.localization;
using IxdaRo.leaderboards;
using IxdaRo.pet;

namespace IxdaRo
{
    /// <summary>
    /// Static fields let any class reach the running game's state without passing references. Only
    /// a few are assigned in this class: graphics, the render targets, a handful of textures,
    /// sceneMgr, worldMapMgr, loader, active, mainPlayer and the invite fields.
    /// </summary>
    public class Game1 : Game
    {
        public static GraphicsDeviceManager graphics;
        public static CharDef[] charDef;
        public static chars.Character[] character;
        public static CharMeta[] charMeta;
        public static SpriteManager spriteMan;
        public static GameMap gameMap;
        public static Arcade arcade;
        public static Texture2D[] mapsTex;
        public static Texture2D colTex;
        public static Texture2D spritesTex;
        public static Texture2D nullTex;
        public static Texture2D hGradTex;
        public static Texture2D vGradTex;
        public static Texture2D[] bgTex;
        public static Texture2D waterTex;
        public static Texture2D magicTex;
        public static Texture2D controllerTex;
        public static Practice practice;
        public static CharBloodStains charBloodStains;
        public static LeaderBoard leaderBoard;
        public static RumbleManager rumbleManager;
        public static Texture2D comicText;
        public static Texture2D comicTextBlur;
        public static SpriteFont jpTextTex;
        public static SpriteFont chTextTex;
        /// <summary>
        /// Copied from IsActive at the start of each GameUpdate. A false value during play can
        /// trigger the automatic pause.
        /// </summary>
        public static bool active;
        public static Texture2D spookyText;
        public static Texture2D hatchText;
        public static Texture2D environText;
        public static NeighborManager neighborMgr;
        public static SignedInGamerMgr signedInGamerMgr;
        public static PetPlayerMgr petPlayerMgr;
        public static CharTexture[] headTexMeta;
        public static CharTexture[] legsTexMeta;
        public static CharTexture[] torsoTexMeta;
        public static CharTexture[] weaponTexMeta;
        public static CharTexture[] auxTexMeta;
        public static Texture2D[] headTex;
        public static Texture2D[] legsTex;
        public static Texture2D[] torsoTex;
        public static Texture2D[] weaponTex;
        public static Texture2D itemsTex;
        public static Texture2D buyTex;
        public static Credits credits;
        public static Texture2D bubbleTex;
        public static Texture2D blockText;
        public static Texture2D eightBitTex;
        public static bool playMode = true;
        public static LevelManager levelMgr;
        public static TransitionManager transMgr;
        public static SpawnManager spawnMgr;
        public static RenderTarget2D bgRefractTarg;
        public static RenderTarget2D waterTarg;
        public static Texture2D waterTargTex;
        public static bool waterReady;
        public static RenderTarget2D fogTarg;
        public static Texture2D fogTex;
        public static bool fogReady;
        public static RenderTarget2D mainTarg;
        public static RenderTarget2D mapTarg;
        public static RenderTarget2D auxTarg;
        public static RenderTarget2D threshTarg;
        public static RenderTarget2D mapBackTarg;
        public static RenderTarget2D menuTarg;
        public static RenderTarget2D refractTarg;
        public static RenderTarget2D postGlowTarg;
        public static Texture2D postGlowTex;
        public static bool postGlowReady;
        public static RenderTarget2D[] feedbackTarg;
        public static RenderTarget2D[] threeDeeTarg;
        public static Texture2D releaseTex;
        public static Texture2D xblaTex;
        public static Texture2D skaTex;
        public static Texture2D loadingTex;
        public static Texture2D worldMapTex;
        public static Texture2D worldSpritesTex;
        public static KillManager killManager;
        public static SegDefManager segDefMgr;
        public static Texture2D portraitsTex;
        public static SpriteFont font;
        public static MainPlayer player;
        public static StorageMgr storageMgr;
        public static IxdaRo.achievements.AchievementMgr achievementMgr;
        public static IxdaRo.eightbit.EightBitGame eightBitGame;
        public static MenuManager menuMgr;
        public static GamePlayerManager gamePlayerMgr;
        public static BeadMgr beadMgr;
        public static PresenceMgr presenceMgr;
        public static IxdaRo.hud.HUD hud;
        public static MovesListCatalog movesListCatalog;
        public static SceneMgr sceneMgr;
        public static int curWorld;
        /// <summary>
        /// Controller index for each of the two local player slots. Each gameplay frame copies it
        /// into charKeys.idx of characters 0 and 1, and FinishHandleInvite rewrites slot 0 to the
        /// invited gamer's controller.
        /// </summary>
        public static int[] mainPlayer = new int[]{0, 1};
        /// <summary>
        /// Accumulates frame time in GameUpdate and stops growing once it reaches 1.
        /// </summary>
        private float loadTime = 0f;
        private GamePadState pgs;
        public static CamManager camMgr;
        public static Texture2D[] upgradeTex;
        private IxdaRo.physics.Rope rope;
        public static InvCatalog invCatalog;
        public static WorldMapMgr worldMapMgr;
        public static Loader loader;
        public static SoloMgr soloMgr;
        public static NetSession netSession;
        /// <summary>
        /// Polled at the top of GameUpdate; setting it makes the next update call Exit.
        /// </summary>
        public static bool mustExit = false;
        /// <summary>
        /// Trial state seen on the previous update. Starting at false means a game that launches
        /// already unlocked never calls Unlock.
        /// </summary>
        private bool pTrialMode = false;
        public static LocString locs;
        /// <summary>
        /// Set once the invite and sign-in handlers are attached in GameUpdate, so they are
        /// attached only once.
        /// </summary>
        private bool inviteHandled = false;
        /// <summary>
        /// Countdown toward processing an accepted invite. It is set to 2 by HandleInvite and
        /// reduced by FMan.realTime each update. Zero means no invite is pending.
        /// </summary>
        public static float handlingInvite = 0f;
        public static InviteAcceptedEventArgs inviteArgs;
        
        /// <summary>
        /// Does not act on the invite at once. It stores the arguments and starts the countdown,
        /// and GameUpdate finishes the work later from the game loop.
        /// </summary>
        public void HandleInvite(object sender, EventArgs e)
        {
            handlingInvite = 2f;
            inviteArgs = ((InviteAcceptedEventArgs)(e));
        }
        
        /// <summary>
        /// Forwards controller sign-ins to signedInGamerMgr. It is attached only after loading
        /// completes, so sign-ins before then raise no call here.
        /// </summary>
        public void SignedIn(object sender, SignedInEventArgs e)
        {
            signedInGamerMgr.ProcessSignIn(e.Gamer);
        }
        
        public void SignedOut(object sender, SignedOutEventArgs e)
        {
            signedInGamerMgr.ProcessSignOut(e.Gamer);
        }
        
        /// <summary>
        /// Adding GamerServicesComponent is what lets Guide, SignedInGamer and the network session
        /// APIs used later work.
        /// </summary>
        public Game1()
        {
            Game1.graphics = new GraphicsDeviceManager(this);
            this.Content.RootDirectory = "Content";
            this.Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            this.IsFixedTimeStep = true;
            // TimeSpan ticks are 100 ns, so 333333 ticks is about 33.3 ms, roughly 30 updates a
            // second. GameUpdate overwrites this with 1/60 s on its first run.
            this.TargetElapsedTime = new System.TimeSpan(333333L);
        }
        
        /// <summary>
        /// The sound system is disposed after the base game has released its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IxdaRo.audio.Sound.Dispose();
        }
        
        /// <summary>
        /// Graphics settings are applied here, before base.Initialize, which in XNA initializes
        /// components and then calls LoadContent. That way content and render targets are created
        /// on the configured device.
        /// </summary>
        protected override void Initialize()
        {
            this.rope = new IxdaRo.physics.Rope(20, 20f);
            Game1.graphics.PreferMultiSampling = false;
            melvelinPort.InitVideo(this, Game1.graphics);
            // Commits PreferMultiSampling and whatever InitVideo changed, so the device matches
            // them before any content loads.
            Game1.graphics.ApplyChanges();
            base.Initialize();
        }
        
        /// <summary>
        /// Shorthand for the non-local count, which ignores any network session.
        /// </summary>
        public static int GetPlayers()
        {
            return Game1.GetPlayers(false);
        }
        
        /// <summary>
        /// Decides the player count from game mode in priority order. The menu's count is the base,
        /// arcade mode overrides it with arcade.players, DishChallenge forces 1, and the co-op
        /// campaign track forces 2. For example, in Menu state with arcadeMode Arcade and
        /// arcade.players 3, the result is 3 whatever the menu reports.
        /// </summary>
        public static int GetPlayers(bool local)
        {
            int progPlayers = 1;
            // Outside the menu the base value stays at 1 unless a mode below changes it.
            if ((GameState.state == GameState.State.Menu))
            {
                progPlayers = Game1.menuMgr.GetPlayers();
            }
            if ((Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade))
            {
                progPlayers = Game1.arcade.players;
            }
            else
            {
                if ((Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.DishChallenge))
                {
                    progPlayers = 1;
                }
                else
                {
                    // The track check only runs when the mode is neither Arcade nor DishChallenge.
                    if ((Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN))
                    {
                        progPlayers = 2;
                    }
                }
            }
            // With local true, any hosted or joined network session counts as one local player,
            // since the other player is on another machine.
            if (local)
            {
                if ((Game1.netSession.IsClient() || Game1.netSession.IsHost()))
                {
                    progPlayers = 1;
                }
            }
            return progPlayers;
        }
        
        /// <summary>
        /// Order matters here. SpriteTools must exist before anything draws. sceneMgr is created
        /// before CreateTargs because CreateTargs writes sceneMgr.comicTarg and sceneMgr.maskTarg.
        /// The Loader is created last.
        /// </summary>
        protected override void LoadContent()
        {
            SpriteTools.Init(this.GraphicsDevice);
            Rand.rand = new System.Random();
            // Fixed 256x256 targets, separate from the screen-sized ones that CreateTargs makes.
            Game1.waterTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, 256, 256);
            Game1.fogTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, 256, 256);
            Game1.sceneMgr = new SceneMgr(this.Content);
            Game1.CreateTargs();
            IxdaRo.gameRender.GameRender.Init(Game1.graphics, this.Content);
            Game1.sceneMgr.addMgr = new AddMgr(Game1.graphics.GraphicsDevice);
            Game1.worldMapMgr = new WorldMapMgr(Game1.graphics.GraphicsDevice);
            // These few textures are loaded directly here rather than through the Loader.
            Game1.skaTex = this.Content.Load<Texture2D>("gfx/ixmelio");
            Game1.releaseTex = this.Content.Load<Texture2D>("gfx/esrb");
            Game1.xblaTex = this.Content.Load<Texture2D>("gfx/xbla");
            Game1.loadingTex = this.Content.Load<Texture2D>("gfx/loading");
            Game1.nullTex = this.Content.Load<Texture2D>("gfx/1x1");
            Game1.magicTex = this.Content.Load<Texture2D>("gfx/magic");
            Game1.loader = new Loader(this.Content);
            // Runs the loader's synchronous part. GameUpdate then keeps calling loader.Update
            // until okToContinue is set.
            Game1.loader.SynchronousLoad();
        }
        
        protected override void UnloadContent()
        {
        }
        
        /// <summary>
        /// Input is refreshed before GameUpdate so this frame's logic sees current pad, key and
        /// mouse state.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            melvelinPort.UpdateInput(this.IsActive);
            this.GameUpdate(gameTime);
            base.Update(gameTime);
        }
        
        /// <summary>
        /// Scroll values are refreshed before drawing, and the mouse is drawn after everything else
        /// so it stays on top.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            global::director.ScrollManager.UpdateCannedValues();
            this.GameDraw(gameTime);
            base.Draw(gameTime);
            melvelinPort.DrawMouse();
        }
        
        /// <summary>
        /// Runs one frame of game logic. It returns early while no loader exists or the loader has
        /// not reached okToContinue. Otherwise it handles invites, trial state and debug options,
        /// updates the shared services, then dispatches on GameState. Pending on-screen messages
        /// block all state updates.
        /// </summary>
        private void GameUpdate(GameTime gameTime)
        {
            if (Game1.mustExit)
            {
                this.Exit();
            }
            Game1.active = this.IsActive;
            // Sets the fixed step to 1/60 s, which replaces the 30 Hz value from the constructor.
            this.TargetElapsedTime = System.TimeSpan.FromSeconds(0.016666666666666666);
            if ((Game1.loader == null))
            {
                base.Update(gameTime);
                return;
            }
            IxdaRo.guidestuff.GuideStuff.Update();
            // Loading phase: frame time is set by hand here because FMan.Update has not run yet.
            // Audio updates start only once music is loaded.
            if ((Game1.loader.okToContinue == false))
            {
                // Milliseconds is the whole-millisecond part of the elapsed time. A 16.67 ms frame
                // therefore gives 16, and frameTime becomes 0.016.
                FMan.frameTime = ((float)(((gameTime.ElapsedGameTime.Milliseconds / 1000f))));
                Game1.loader.Update();
                IxdaRo.hud.Printf.Update();
                if ((Game1.loader.musicLoaded == true))
                {
                    IxdaRo.audio.Sound.Update();
                }
                base.Update(gameTime);
                return;
            }
            // okToContinue can be true while loading still runs in the background. The loader
            // animation frame keeps advancing during that time.
            if ((Game1.loader.complete == false))
            {
                Game1.sceneMgr.loaderFrame += FMan.frameTime;
            }
            if ((Game1.menuMgr.SavingActive() == true))
            {
                Game1.menuMgr.UpdateSaving();
            }
            
            if ((Game1.loader.complete == true))
            {
                // Event handlers are attached only once loading is complete, and only the first
                // time this is reached.
                if ((this.inviteHandled == false))
                {
                    NetworkSession.InviteAccepted += HandleInvite;
                    this.inviteHandled = true;
                    Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedIn += SignedIn;
                    Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedOut += SignedOut;
                }
                // When the countdown expires it is reset to 0.1, so the invite is tried again
                // every 0.1 until it is taken or cleared. While the Guide is visible nothing else
                // happens.
                if ((Game1.handlingInvite > 0f))
                {
                    Game1.handlingInvite -= FMan.realTime;
                    if ((Game1.handlingInvite <= 0f))
                    {
                        Game1.handlingInvite = 0.1f;
                        if ((Microsoft.Xna.Framework.GamerServices.Guide.IsVisible == false))
                        {
                            // During play the game is paused into the menu and the
                            // join-confirmation screen is shown. The invite is not joined yet, and
                            // later retries find pauseMode set.
                            if ((GameState.state == GameState.State.Playing))
                            {
                                GameState.state = GameState.State.Menu;
                                Game1.menuMgr.pauseMode = true;
                                Game1.menuMgr.SetLevel(MenuManager.LevelTitle.EndGameJoinInvitedYouSure);
                            }
                            else
                            {
                                // While paused, the retries only make sure the confirmation screen
                                // stays up. Clearing the invite is left to DitchInvite or to
                                // leaving pause.
                                if ((Game1.menuMgr.pauseMode == true))
                                {
                                    if ((Game1.menuMgr.levels[(int)MenuManager.LevelTitle.EndGameJoinInvitedYouSure].active == false))
                                    {
                                        Game1.menuMgr.SetLevel(MenuManager.LevelTitle.EndGameJoinInvitedYouSure);
                                    }
                                }
                                else
                                {
                                    // The countdown is cleared before joining, so a failed join is
                                    // not retried. Any exception from the join is swallowed.
                                    Game1.handlingInvite = 0f;
                                    try
                                    {
                                        this.FinishHandleInvite();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
             // guide
            bool isTrial = IxdaRo.guidestuff.GuideStuff.GetTrial();
            
            // Unlock runs only on a change from trial to full, seen between two updates.
            if ((((isTrial == false) && (this.pTrialMode == true))))
            {
                this.Unlock();
            }
            this.pTrialMode = isTrial;
            
            // Debug rope: its origin follows the mouse each frame, and a left click replaces it
            // with a new Rope(6, 7f).
            if ((IxdaRo.debug.DebugManager.ropeTest == true))
            {
                this.rope.fac = 1f;
                this.rope.SetOrig(new Microsoft.Xna.Framework.Vector2(((float)(Microsoft.Xna.Framework.Input.Mouse.GetState().X)), ((float)(Microsoft.Xna.Framework.Input.Mouse.GetState().Y))));
                this.rope.Update();
                if ((Microsoft.Xna.Framework.Input.Mouse.GetState().LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed))
                {
                    this.rope = new IxdaRo.physics.Rope(6, 7f);
                }
            }
            
            // Debug unlock: the phase values are forced and character 0's mp is refilled to mmp on
            // every frame, not just once.
            if ((IxdaRo.debug.DebugManager.unlockAll == true))
            {
                Game1.player.welnovoPhase = 12;
                Game1.player.dishPhase = 7;
                Game1.character[0].charUpdate.mp = Game1.character[0].charUpdate.mmp;
            }
            
            // Advances the frame timers. The step-mode check below runs after this so it can zero
            // frameTime for the current frame.
            FMan.Update(gameTime);
            
            // arcade
            if ((((Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade) && ((GameState.state == GameState.State.Playing) && (Game1.hud.arcadeIn.IsActive() == false)))))
            {
                // Arcade logic pauses while not playing or while the HUD's arcade intro is active.
                Game1.arcade.Update();
            }
            IxdaRo.debug.DebugManager.Update();
            // Step mode freezes time by zeroing frameTime. Each canStep request lets one frame
            // through and is then used up.
            if ((IxdaRo.debug.DebugManager.playMode == IxdaRo.debug.DebugManager.PlayMode.Step))
            {
                if ((IxdaRo.debug.DebugManager.canStep == true))
                {
                    IxdaRo.debug.DebugManager.canStep = false;
                }
                else
                {
                    FMan.frameTime = 0;
                }
            }
            if ((this.loadTime < 1f))
            {
                this.loadTime += FMan.frameTime;
            }
            
            // Cleared each frame before any subsystem updates.
            Game1.gameMap.updating = false;
            IxdaRo.audio.Sound.Update();
            Game1.presenceMgr.Update();
            Game1.leaderBoard.Update();
            Game1.achievementMgr.Update();
            Game1.netSession.Update();
            if ((Game1.menuMgr.achievable.frame > 0f))
            {
                Game1.menuMgr.achievable.Update();
            }
            Game1.rumbleManager.Update();
            Game1.signedInGamerMgr.Update();
            // Reset each frame after the service updates have run.
            IxdaRo.guidestuff.GuideStuff.toast = 0;
            int x;
            int y;
            int h;
            bool spriteUpdate;
            int z;
            // An active message is modal: it takes all input, and no menu, gameplay or credits
            // update runs beneath it.
            if ((Game1.menuMgr.GetMessageActive() == true))
            {
                Game1.menuMgr.UpdateMessages();
            }
            else
            {
                // The sprite thread frame is held at zero whenever gameplay is not running.
                if ((GameState.state != GameState.State.Playing))
                {
                    Game1.spriteMan.spriteThreadFrame = 0f;
                }
                switch (GameState.state)
                {
                    case GameState.State.Menu:
                        Game1.menuMgr.Update();
                        break;
                    case GameState.State.Playing:
                        // Losing focus pauses play only if the game is not already paused and
                        // PauseOnLostFocus is 0.
                        if (((Game1.active == false) && ((Game1.menuMgr.pauseMode == false) && (melvelinPort.PauseOnLostFocus == 0))))
                        {
                            Game1.menuMgr.Pause(0);
                        }
                        // When the eight-bit game is enabled it replaces all normal gameplay
                        // updates.
                        if ((IxdaRo.eightbit.EightBitGame.enabled == true))
                        {
                            Game1.eightBitGame.Update();
                        }
                        else
                        {
                            // While gameplay content loads, only the loader animation advances.
                            if ((Game1.loader.loadingStuff == true))
                            {
                                Game1.sceneMgr.loaderFrame += FMan.frameTime;
                            }
                            else
                            {
                                // Once uberDyingFrame passes 1, the menu takes over from the level
                                // manager. The HUD and other systems below still update.
                                if ((MainPlayer.uberDyingFrame > 1f))
                                {
                                    Game1.menuMgr.Update();
                                }
                                else
                                {
                                    Game1.levelMgr.Update();
                                }
                                Game1.hud.Update();
                                Game1.gamePlayerMgr.Update();
                                Game1.killManager.Update();
                                IxdaRo.director.QuakeManager.Update();
                                Game1.petPlayerMgr.Update();
                                // Only the first two characters take controller indices from
                                // mainPlayer. The null check skips slots that have no key handler.
                                for (x = 0; ((x < 2)); x = ((x + 1)))
                                {
                                    if ((Game1.character[x].charKeys != null))
                                    {
                                        Game1.character[x].charKeys.idx = Game1.mainPlayer[x];
                                    }
                                }
                                // The camera holds still while pickups or the inventory are open.
                                if (((Game1.hud.PickupsActive() == false) && (Game1.hud.invMgr.IsActive() == false)))
                                {
                                    Game1.camMgr.Update(Game1.character, Game1.gameMap, Game1.levelMgr, Game1.killManager);
                                }
                                // During a scene, tutorial or pickup display, only input and the
                                // scene run, and characters are not simulated. The map updates
                                // only for overlay scenes or tutorials.
                                if (((Game1.sceneMgr.playing == true) || (Game1.hud.GetIsTutActive() == true) || (Game1.hud.PickupsActive() == true)))
                                {
                                    // Input for the first four characters is updated if they exist
                                    // and have a controller index of 0 or higher. Index -1 marks a
                                    // slot with no controller.
                                    for (y = 0; ((y < 4)); y = ((y + 1)))
                                    {
                                        if (((Game1.character[y].exists == true) && (Game1.character[y].charKeys.idx > -1)))
                                        {
                                            Game1.character[y].charKeys.Update(Game1.character[y].ai, Game1.character, Game1.character[y]);
                                        }
                                    }
                                    // The scene does not advance once the level has ended.
                                    if (((Game1.sceneMgr.playing == true) && (Game1.hud.IsEndLevel() == false)))
                                    {
                                        Game1.sceneMgr.Update();
                                    }
                                    if (((Game1.sceneMgr.overlay == true) || (Game1.hud.GetIsTutActive() == true)))
                                    {
                                        Game1.gameMap.Update();
                                    }
                                }
                                else
                                {
                                    // Normal play: the map updates unless the inventory is open.
                                    if ((Game1.hud.invMgr.IsActive() == false))
                                    {
                                        Game1.gameMap.Update();
                                    }
                                }
                                // Characters are simulated only when no scene plays or the scene
                                // is an overlay.
                                if (((Game1.sceneMgr.playing == false) || (Game1.sceneMgr.overlay == true)))
                                {
                                    if ((Game1.hud.invMgr.IsActive() == true))
                                    {
                                        // In two-player games, input still updates for each player
                                        // whose own inventory is closed. The index h serves both
                                        // the inventory array and the character array.
                                        if ((Game1.GetPlayers() == 2))
                                        {
                                            for (h = 0; ((h < Game1.hud.invMgr.inv.Length)); h = ((h + 1)))
                                            {
                                                if ((Game1.hud.invMgr.inv[h].active == false))
                                                {
                                                    Game1.character[h].charKeys.Update(null, Game1.character, Game1.character[h]);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Boss toasts, pickups and tutorials freeze all character
                                        // simulation.
                                        if (((Game1.camMgr.bossToast.IsActive() == false) && ((Game1.hud.PickupsActive() == false) && (Game1.hud.GetIsTutActive() == false))))
                                        {
                                            if ((Game1.soloMgr.active == true))
                                            {
                                                Game1.soloMgr.Update();
                                            }
                                            spriteUpdate = false;
                                            // If character 0 no longer exists, the level manager's
                                            // Continue is called before characters update.
                                            if ((Game1.character[0].exists == false))
                                            {
                                                Game1.levelMgr.Continue();
                                            }
                                            // spriteUpdate records whether any enemy still exists.
                                            // If none does, ReviveChars runs after the loop.
                                            for (z = 0; ((z < Game1.character.Length)); z = ((z + 1)))
                                            {
                                                if ((Game1.character[z].exists == true))
                                                {
                                                    if ((Game1.character[z].team == IxdaRo.chars.Character.Team.BadGuys))
                                                    {
                                                        spriteUpdate = true;
                                                    }
                                                    Game1.character[z].Update(Game1.gameMap.CurMap(), Game1.spriteMan, Game1.character);
                                                    // Once dying passes 2, the first four characters are
                                                    // held at 2 and stay in their dying state. Any later
                                                    // character is removed.
                                                    if ((Game1.character[z].charUpdate.dyingFrame > 2f))
                                                    {
                                                        if ((z < 4))
                                                        {
                                                            Game1.character[z].charUpdate.dyingFrame = 2f;
                                                        }
                                                        else
                                                        {
                                                            Game1.character[z].exists = false;
                                                            // Kill credit goes to lastHitBy only if it is a
                                                            // valid gamePlayer index and that player is active.
                                                            // For example, -1 or an index past the array gives
                                                            // no credit.
                                                            if (((((Game1.character[z].charUpdate.lastHitBy > -1) && (Game1.character[z].charUpdate.lastHitBy < Game1.gamePlayerMgr.gamePlayer.Length)) && (Game1.gamePlayerMgr.gamePlayer[Game1.character[z].charUpdate.lastHitBy].active == true))))
                                                            {
                                                                Game1.gamePlayerMgr.gamePlayer[Game1.character[z].charUpdate.lastHitBy].DoKill();
                                                            }
                                                            // A removed character must not stay as the kill
                                                            // manager's victim, so the victim is reset to -1.
                                                            if ((Game1.killManager.victim == z))
                                                            {
                                                                Game1.killManager.victim = -1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if ((spriteUpdate == false))
                                            {
                                                Game1.ReviveChars();
                                            }
                                        }
                                    }
                                }
                                // The same overlays that freeze characters also hold the sprite
                                // thread at frame zero.
                                if (((Game1.camMgr.bossToast.IsActive() == true) || (Game1.hud.PickupsActive() == true) || (Game1.hud.invMgr.IsActive() == true)))
                                {
                                    Game1.spriteMan.spriteThreadFrame = 0f;
                                }
                                else
                                {
                                    Game1.spriteMan.Update(Game1.character, Game1.gameMap.CurMap());
                                }
                                // Layer zoom and transitions run every gameplay frame, whatever
                                // the overlays are.
                                Game1.gameMap.CurMap().UpdateLayerZoom();
                                Game1.transMgr.Update(Game1.gameMap, Game1.neighborMgr);
                            }
                        }
                        break;
                    case GameState.State.Credits:
                        Game1.credits.Update();
                        break;
                }
            }
            // Printf runs on every frame that passes the loader checks, whatever the state or
            // messages.
            IxdaRo.hud.Printf.Update();
        }
        
        /// <summary>
        /// Joins only invites to a different session. It also requires the gamer at the invite's
        /// controller index to have the same gamertag as the invited gamer. The countdown is
        /// cleared in every case, so a rejected invite is dropped.
        /// </summary>
        private void FinishHandleInvite()
        {
            if ((Game1.inviteArgs.IsCurrentSession == false))
            {
                SignedInGamer invitedGamer = Game1.inviteArgs.Gamer;
                SignedInGamer indexGamer = IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex(((int)(invitedGamer.PlayerIndex)));
                if (((invitedGamer != null) && (indexGamer != null) && (invitedGamer.Gamertag == indexGamer.Gamertag)))
                {
                    // The invited controller becomes local player slot 0, and the menu is reset to
                    // the lobby before the join starts.
                    Game1.mainPlayer[0] = ((int)(Game1.inviteArgs.Gamer.PlayerIndex));
                    Game1.menuMgr.MenuReset();
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.Lobby);
                    Game1.netSession.JoinInvite(Game1.inviteArgs);
                }
            }
            Game1.handlingInvite = 0f;
        }
        
        /// <summary>
        /// Runs when the trial-to-full change is seen, passing the purchase on to achievements.
        /// </summary>
        private void Unlock()
        {
            Game1.achievementMgr.PurchaseUnlock();
        }
        
        /// <summary>
        /// Raises each existing player character's hp to a floor of mhp times a difficulty factor;
        /// hp above the floor is left alone. For example, at difficulty 3 with mhp 100 the floor is
        /// 33, so hp 20 becomes 33 and hp 50 stays. The call does nothing during uber dying or
        /// DishChallenge.
        /// </summary>
        public static void ReviveChars()
        {
            if ((MainPlayer.uberDyingFrame > 0f))
            {
                return;
            }
            if ((Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.DishChallenge))
            {
                return;
            }
            float modifier = 1f;
            // Difficulties 0 and 1, and any value not listed, use the full mhp. Note that 5 gives
            // 0.5, which is higher than 3 or 4.
            switch (IxdaRo.player.GameSettings.difficulty)
            {
                case 0:
                case 1:
                    modifier = 1f;
                    break;
                case 2:
                    modifier = 0.66f;
                    break;
                case 3:
                    modifier = 0.33f;
                    break;
                case 4:
                    modifier = 0.25f;
                    break;
                case 5:
                    modifier = 0.5f;
                    break;
            }
            // Only the first four character slots are player characters here.
            for (int i = 0; i < 4; i++)
            {
                if (Game1.character[i].exists && (Game1.character[i].charUpdate.hp < (Game1.character[i].charUpdate.mhp * modifier)))
                {
                    Game1.character[i].charUpdate.hp = (Game1.character[i].charUpdate.mhp * modifier);
                }
            }
            // Combo state is passed on for every active game player, whether or not anyone was
            // healed.
            for (int i = 0; i < Game1.gamePlayerMgr.gamePlayer.Length; i++)
            {
                if (Game1.gamePlayerMgr.gamePlayer[i].active)
                {
                    Game1.gamePlayerMgr.gamePlayer[i].PushCombo();
                }
            }
        }
        
        /// <summary>
        /// Mirrors GameUpdate's gating: black screen without a loader, the loader view until
        /// okToContinue, then drawing by state. Achievement, message, saving and Printf overlays
        /// are drawn afterward in that order, so the later ones sit on top.
        /// </summary>
        private void GameDraw(GameTime gameTime)
        {
            // Counts rendered frames only while the FPS display is on.
            if ((IxdaRo.debug.DebugManager.showFPS != 0))
            {
                IxdaRo.debug.DebugManager.framesRendered++;
            }
            if ((Game1.loader == null))
            {
                Game1.graphics.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
                base.Draw(gameTime);
                return;
            }
            if ((Game1.loader.okToContinue == false))
            {
                Game1.graphics.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
                Game1.loader.Draw();
                IxdaRo.hud.Printf.Draw(SpriteTools.sprite, Game1.font);
                base.Draw(gameTime);
                return;
            }
            Game1.graphics.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
            switch (GameState.state)
            {
                case GameState.State.Credits:
                    Game1.credits.Draw(Game1.graphics, SpriteTools.sprite);
                    break;
                case GameState.State.Menu:
                    Game1.menuMgr.Draw(Game1.graphics, SpriteTools.sprite);
                    // The menu can show while background loading continues, so the loader
                    // animation is drawn over it until loading completes.
                    if ((Game1.loader.complete == false))
                    {
                        Game1.sceneMgr.DrawLoader(SpriteTools.sprite);
                    }
                    break;
                case GameState.State.Playing:
                    if ((IxdaRo.eightbit.EightBitGame.enabled == true))
                    {
                        Game1.eightBitGame.Draw(SpriteTools.sprite, Game1.eightBitTex, Game1.graphics.GraphicsDevice, Game1.mainTarg);
                    }
                    else
                    {
                        // A full-screen scene replaces the game render. Overlay scenes draw
                        // through GameRender instead.
                        if (((Game1.sceneMgr.playing == true) && (Game1.sceneMgr.overlay == false)))
                        {
                            Game1.sceneMgr.Draw(Game1.graphics, SpriteTools.sprite, true);
                        }
                        else
                        {
                            IxdaRo.gameRender.GameRender.Draw(Game1.graphics, Game1.character, Game1.gameMap, SpriteTools.sprite, Game1.spriteMan, Game1.spritesTex, Game1.graphics);
                        }
                    }
                    break;
                // Draws the world named "main" and a red 100x100 square, by stretching the 1x1
                // texture with a red tint.
                case GameState.State.DrawWorldMode:
                    IxdaRo.world.WorldManager.DrawWorld(SpriteTools.sprite, "main", 0, 0, 50, 50);
                    SpriteTools.BeginAlpha();
                    SpriteTools.sprite.Draw(Game1.nullTex, new Microsoft.Xna.Framework.Rectangle(0, 0, 100, 100), Microsoft.Xna.Framework.Color.Red);
                    SpriteTools.End();
                    break;
                // Upsell shows only the black clear here.
                case GameState.State.Upsell:
                    
                    break;
            }
            if ((IxdaRo.debug.DebugManager.ropeTest == true))
            {
                this.rope.Draw(SpriteTools.sprite);
            }
            
            // The achievement popup is drawn whenever its frame is positive, the same test
            // GameUpdate uses to update it.
            if ((Game1.menuMgr.achievable.frame > 0f))
            {
                SpriteTools.BeginAlpha();
                Game1.menuMgr.DrawAchievable(SpriteTools.sprite);
                SpriteTools.End();
            }
            if ((Game1.menuMgr.GetMessageActive() == true))
            {
                SpriteTools.BeginAlpha();
                Game1.menuMgr.DrawMessages(SpriteTools.sprite);
                SpriteTools.End();
            }
            if ((Game1.menuMgr.SavingActive() == true))
            {
                Game1.menuMgr.DrawSaving(SpriteTools.sprite);
            }
            // Printf output is drawn last, above every other layer.
            IxdaRo.hud.Printf.Draw(SpriteTools.sprite, Game1.font);
        }
        
        /// <summary>
        /// Clears a pending invite so the GameUpdate retries stop.
        /// </summary>
        internal static void DitchInvite()
        {
            Game1.handlingInvite = 0f;
        }
        
        /// <summary>
        /// Creates every screen-sized render target from ScrollManager.screenSize. It must run
        /// after sceneMgr exists, since it writes sceneMgr's comic and mask targets.
        /// </summary>
        public static void CreateTargs()
        {
            Game1.refractTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.mainTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.mapTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.auxTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.threshTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            // Quarter resolution in each axis. For example, a 1280x720 screen gives 320x180.
            Game1.mapBackTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, (((int)(global::director.ScrollManager.screenSize.X)) / 4), (((int)(global::director.ScrollManager.screenSize.Y)) / 4));
            Game1.menuTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            // Fixed 64x64 target, independent of screen size.
            Game1.postGlowTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, 64, 64);
            Game1.bgRefractTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            // Two feedback targets and two 3D targets, each pair the size of the screen.
            RenderTarget2D[] feedTarg = new RenderTarget2D[2];
            feedTarg[0] = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            feedTarg[1] = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.feedbackTarg = feedTarg;
            
            RenderTarget2D[] tdTarg = new RenderTarget2D[2];
            tdTarg[0] = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            tdTarg[1] = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.threeDeeTarg = tdTarg;
            
            Game1.sceneMgr.comicTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            Game1.sceneMgr.maskTarg = new RenderTarget2D(Game1.graphics.GraphicsDevice, ((int)(global::director.ScrollManager.screenSize.X)), ((int)(global::director.ScrollManager.screenSize.Y)));
            
            // Bloom targets are rebuilt only when a bloom component exists.
            if ((IxdaRo.gameRender.GameRender.bloomComponent != null))
            {
                IxdaRo.gameRender.GameRender.bloomComponent.CreateTargs(Game1.graphics.GraphicsDevice);
            }
        }
    }
}
