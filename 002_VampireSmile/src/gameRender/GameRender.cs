/*
 * Renders one gameplay frame through a chain of render targets and shader passes, and also has a
 * plain path that draws straight to the current target. Init builds the shared renderer objects
 * once. Draw then shows one of four things: the loader screen, a stereo frame made by calling
 * DrawAll once per eye with the scroll nudged sideways, a boss toast, or a single DrawAll. DrawAll
 * fills side targets (water, faded background, background refraction, threshold, map), paints the
 * backdrop via DrawBack and the actors into mainTarg, then filters and blooms the result and
 * layers water, burst, HUD, fade and DrawOverlay on top. Each pass reads targets written by
 * earlier ones, so the order of steps matters, and static fields carry state between frames such
 * as the blood tint, the feedback index and the fading-background mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using director;
using IxdaRo.chars;
using IxdaRo.debug;
using IxdaRo.director;
using IxdaRo.sprites;
using IxdaRo.maps;
using IxdaRo.player;
using IxdaRo.eightbit;
using IxdaRo.gameRender.bloom;
using Microsoft.Xna.Framework.Media;

namespace IxdaRo.gameRender
{
    /// <summary>
    /// All members are static, so the game has one renderer state; Init must run before any Draw
    /// method because the renderer fields start null.
    /// </summary>
    class GameRender
    {
        public static float redVal = 0;

        /// <summary>
        /// Chooses how the rear of the scene is built. In DrawBack, None and the MidLevels values
        /// draw map span 0–2 after the backdrop, LowLevels draws span 0–1, and BGOnly has no case
        /// and leaves the backdrop alone; DrawAll pre-renders into mapBackTarg whenever the value
        /// is not None.
        /// </summary>
        public enum FadingBackgroundMode
        {
            None,
            BGOnly,
            LowLevels,
            MidLevels,
            MidLevelsHeavy
        }

        private const float XOFF_DEF = -9;
        private const float XEYE_DEF = 6;
        static bool canDrawFeedback;
        /// <summary>
        /// Blood tint channels, recomputed on every DrawAll pass from difficulty and map state;
        /// these starting values equal the ordinary dark red set there.
        /// </summary>
        public static float bloodR = 0.3f;
        public static float bloodG = 0;
        public static float bloodB = 0;

        public static RefractRender refractRender;
        public static BloomRender bloomRender;
        public static FilterRender filterRender;
        public static FadeRender fadeRender;
        public static ThreshRender threshRender;
        public static MapCompositor mapCompositor;
        public static BGRefractCompositor bgRefractCompositor;
        public static BloomComponent bloomComponent;
        public static FogRender fogRender;
        public static WaterRender waterRender;
        static bool needsEnd; 
        public static float fadingBackgroundContrast = 1;
        public static float fadingBackgroundBrite = 0;
        public static FadingBackgroundMode fadingBackgroundMode = FadingBackgroundMode.None;

        /// <summary>
        /// When set, DrawAll keeps a fading trail of past frames by ping-ponging between the two
        /// feedbackTarg targets.
        /// </summary>
        public static bool feedbackMode;
        public static bool feedbackReady;
        /// <summary>
        /// Alternates 0, 1, 0, … once per DrawAll in feedback mode: the target at feedbackIdx is
        /// written this frame and the other still holds the previous frame.
        /// </summary>
        public static int feedbackIdx;
        public static ThreeDeeRender threedeeRender;


        /// <summary>
        /// Creates every shared renderer; most load their assets from Content, and the bloom
        /// component also needs the graphics device, so this must run after the device exists.
        /// </summary>
        public static void Init(GraphicsDeviceManager graphics, ContentManager Content)
        {
            fadeRender = new FadeRender(Content);
            bloomRender = new BloomRender(Content);
            filterRender = new FilterRender(Content);
            mapCompositor = new MapCompositor(Content);
            threshRender = new ThreshRender(Content);
            refractRender = new RefractRender();
            bgRefractCompositor = new BGRefractCompositor(Content);
            threedeeRender = new ThreeDeeRender(Content);
            fogRender = new FogRender();
            waterRender = new WaterRender();
            BurstRender.Initialize(Content); 
            ToastRender.Initialize(Content);
            bloomComponent = new BloomComponent(graphics.GraphicsDevice, Content);
        }

        /// <summary>
        /// Draws the frame without render-target passes, in this order: map span 0–3, rear gibs,
        /// characters, sprites, front gibs, additive sprites, map span 3–5, post glow, then the
        /// kill vignette. Nothing is drawn while the eight-bit mode is enabled.
        /// </summary>
        public static void DrawNoShaders(GraphicsDeviceManager dev, Character[] c,
            GameMap gameMap, SpriteBatch sprite, SpriteManager spriteMan, Texture2D spritesTex)
        {
            if (EightBitGame.enabled)
                return;


            // The integer pair selects a span of map drawing: span 0–3 goes beneath the actors and
            // span 3–5 is drawn later, over them.
            gameMap.CurMap().Draw(sprite, 0, 3, false, gameMap,
                Game1.nullTex, Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, 1);
            SpriteTools.BeginAlpha();

            spriteMan.DrawGibs(sprite, spritesTex, true);

            // Only characters whose exists flag is set are drawn, since the array can hold
            // inactive slots.
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i].exists)
                    c[i].Draw(sprite, false);
            }

            spriteMan.Draw(sprite, spritesTex);
            spriteMan.DrawGibs(sprite, spritesTex, false);
            SpriteTools.End();

            SpriteTools.BeginAdditive();
            spriteMan.DrawAlpha(sprite, spritesTex);
            SpriteTools.End();

            gameMap.CurMap().Draw(sprite, 3, 5, false, gameMap,
               Game1.nullTex, Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, 1);
            SpriteTools.BeginAdditive();
            PostGlowMgr.Draw(sprite, spritesTex);
            SpriteTools.End();

            SpriteTools.BeginAlpha();
            // While killManager.bits is positive, 64 dark smudges are scattered on an ellipse
            // around the screen centre with radii of 0.468 of the width and 0.555 of the height,
            // each pushed out by a random 0.8–1.5 factor. Example: on a 1280-wide screen at angle
            // 0 the base point is 599 px right of centre, so a smudge lands 479–899 px out, often
            // past the edge.
            if (Game1.killManager.bits > 0)
            {
                for (int i = 0; i < 64; i++)
                {
                    float angle = Rand.GetRandomFloat(0, 6.28f);

                    Vector2 otherLoc = ScrollManager.screenSize / 2 +
                        new Vector2((float)Math.Cos(angle) * (ScrollManager.screenSize.X * 0.468f),
                        (float)Math.Sin(angle) * (ScrollManager.screenSize.Y * 0.555f)) * Rand.GetRandomFloat(0.8f, 1.5f);

                    // Alpha is 5 × bits, so bits of 0.2 or more already give full opacity. The
                    // rotation equals the angle, so each smudge lines up with its direction from
                    // the centre, and the origin (64,32) is the middle of the bottom edge of the
                    // 128×32 source cell.
                    sprite.Draw(spritesTex, otherLoc, new Rectangle(4 * 32, 0, 4 * 32, 1 * 32), new Color(new Vector4(0, 0, 0, 5 * Game1.killManager.bits)), angle,
                        new Vector2(2 * 32, 1 * 32), //origin 
                        Rand.GetRandomFloat(0.5f, 2f), SpriteEffects.None, 1);
                }
            }
            SpriteTools.End();
        }

        /// <summary>
        /// Paints the backdrop at the given scale, then the Escape streaks and the rear map spans
        /// chosen by fadingBackgroundMode. DrawAll passes scale 1 for mainTarg and 0.25 for its
        /// mapBackTarg pre-pass, and fill rectangles are sized as screenSize × scale.
        /// </summary>
        private static void DrawBack(SpriteBatch sprite, GameMap gameMap, float scale)
        {
            SpriteTools.BeginAlpha();

            int theme = gameMap.theme.GetBackground();
            // Pretty-princess difficulty replaces every themed backdrop with a flat fill, black
            // for backgrounds 0 and 4 and pink-purple for the rest, and draws no environment art.
            if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                if (theme == 0 || theme == 4)
                    sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), Color.Black);
                else
                    sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), new Color(0.5f, 0.2f, 0.4f, 1));
            }
            else
            {
                // Each background index picks a fill colour through theme.ColorKBG or a bgTex
                // image; an index with no case draws nothing here and leaves the cleared target
                // showing.
                switch (theme)
                {
                    case 6:
                        // The dark blue-green fill dims as goryoAlpha rises and reaches zero at
                        // goryoAlpha 1.
                        float alpha = 1 - Game1.gameMap.goryoAlpha;
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(0, 0.03f * alpha, 0.05f * alpha));
                        break;

                    case 9:
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(0.2f, 0.25f, 0.3f));
                        break;

                    case 7:
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(0.3f, 0.25f, 0.25f));
                        break;

                    case 0:
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), Color.Black);
                        break;
                    case 4:
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(0.2f, 0.15f, 0.10f));
                        break;
                    case 8:
                        float alpha2 = 1;
                        if (Game1.gameMap.CrazyTransitionInFrame > 0)
                        {
                            alpha2 = (5 - Game1.gameMap.CrazyTransitionInFrame) / 5;
                        }
                        sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(0.2f * alpha2, 0.15f * alpha2, 0.10f * alpha2));
                        gameMap.DrawEnviron(sprite);
                        break;
                    case 1:
                    case 2:
                        // Once redLightval reaches 1 the backdrop is plain black, and the images,
                        // environment and lift band below are all skipped.
                        if (gameMap.redLightval >= 1)
                        {
                            sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), Color.Black);
                            break;
                        }
                        else
                        {
                            // Brightness c starts at 1, loses redLightval when that is positive,
                            // and loses a further 0.4 on background 2. Example: redLightval 0.25
                            // on background 2 gives c = 1 − 0.25 − 0.4 = 0.35.
                            float c = 1;
                            if (gameMap.redLightval > 0)
                            {
                                c -= gameMap.redLightval;
                            }
                            if (theme == 2)
                            {
                                c -= 0.4f;
                            }
                            gameMap.theme.ColorKBG(c, c, c);
                            if (theme == 2)
                            {
                                gameMap.theme.ColorKBG(0.8f, 0.8f, 0.8f);
                            }

                            // Parallax offset: scroll as a fraction of the map's pixel size,
                            // recentred on 0 and scaled to ±64. Example: a 20×10-tile map is
                            // 1280×640, so scroll (640,320) gives 0, while scroll (0,0) gives
                            // (−64,−64) and the overlays move 64 px right and down.
                            Vector2 off = new Vector2(gameMap.CurMap().xSize * 64, gameMap.CurMap().ySize * 64);
                            off = ScrollManager.scroll / off;
                            off -= new Vector2(0.5f, 0.5f);
                            off *= 128;

                            // Background 2 uses bgTex[1] and background 1 uses bgTex[0], both
                            // tinted by c.
                            sprite.Draw(Game1.bgTex[theme == 2 ? 1 : 0], new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), gameMap.theme.ColorKBG(c, c, c));

                            if (theme == 2)
                            {
                                // Two large overlays turn by environ.alpha and environ.beta,
                                // anchored 360 right and 110 below the screen centre minus the
                                // parallax offset; the first is drawn at scale 4 and the second at
                                // 5.
                                for (int i = 0; i < 2; i++)
                                {
                                    sprite.Draw(Game1.environText,
                                        (new Vector2(ScrollManager.screenSize.X, ScrollManager.screenSize.Y) / 2 - off + new Vector2(360, 110)) * (scale),
                                        new Rectangle(320, 64 + i * 192, 192, 192), new Color(1, 1, 1, 0.5f),
                                        i == 0 ? gameMap.environ.alpha : gameMap.environ.beta,
                                        new Vector2(96, 96), (4 + i) * scale, SpriteEffects.None, 1);
                                }
                            }
                            else if (theme == 1)
                            {
                                // Background 1 draws two 128-px cells at twice (460,82) minus the
                                // offset, scaled 2.2 and 2.6 and tinted by c at 0.6 alpha.
                                for (int i = 0; i < 2; i++)
                                {
                                    sprite.Draw(Game1.environText, (new Vector2(460, 82) * 2 - off) * (scale), new Rectangle(i * 128, 64, 128, 128), new Color(c, c, c, 0.6f),
                                        i == 0 ? gameMap.environ.alpha : gameMap.environ.beta,
                                        new Vector2(64, 64), (2.2f + i * 0.4f) * scale, SpriteEffects.None, 1);
                                }
                            }

                            gameMap.DrawEnviron(sprite);

                            // With the lift on and liftBlack set, the screen is blacked out from
                            // the top down to the screen height of world Y liftBlackFrame / 4. The
                            // band is clamped to the screen height and skipped while that point is
                            // above the top edge.
                            if (gameMap.liftOn && gameMap.liftBlack)
                            {
                                Vector2 loc = ScrollManager.GetScreenLoc(new Vector2(0, gameMap.liftBlackFrame / 4), 1);
                                if (loc.Y > 0)
                                {
                                    if (loc.Y > ScrollManager.screenSize.Y)
                                        loc.Y = ScrollManager.screenSize.Y;
                                    sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)loc.Y), Color.Black);
                                }
                            }

                            break;
                        }
                    case 3:
                    case 10:
                        // Backgrounds 3 and 10 share bgTex[2], with a white tint for 3 and 0.65
                        // grey for 10; background 10 never draws environment art.
                        Color col = gameMap.theme.ColorKBG(1, 1, 1);
                        if (theme == 10) col = gameMap.theme.ColorKBG(0.65f, 0.65f, 0.65f);
                        bool noEnv = false;

                        // In the Descent theme the tint becomes (25 − descentFrame)/10 from frame
                        // 15, and from frame 25 on the backdrop is black and the environment is
                        // skipped.
                        if (gameMap.theme.theme == Themes.ThemeType.Descent)
                        {
                            if (gameMap.descentFrame >= 15)
                            {

                                if (gameMap.descentFrame < 25)
                                {
                                    float val = (25 - gameMap.descentFrame) / 10;
                                    col = gameMap.theme.ColorKBG(val, val, val);
                                }
                                else
                                {
                                    col = Color.Black;
                                    noEnv = true;
                                }
                            }
                        }

                        sprite.Draw(Game1.bgTex[2], new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)),
                            col);

                        if (!noEnv)
                        {
                            if (theme != 10)
                                gameMap.DrawEnviron(sprite);
                        }
                        break;

                    case 5:
                        // Background 5 shows bgTex[3] untinted.
                        sprite.Draw(Game1.bgTex[3], new Rectangle(0, 0, (int)(ScrollManager.screenSize.X * scale), (int)(ScrollManager.screenSize.Y * scale)), Color.White);
                        break;
                }
            }

            // Closes the batch opened at the top; each pass below opens and closes its own.
            sprite.End();

            // Escape and EscapeOut add 128 faint additive streaks at random screen points, each
            // 64-px cell stretched 20× wide, re-scattered on every frame.
            if (gameMap.theme.theme == Themes.ThemeType.Escape || Game1.gameMap.theme.theme == Themes.ThemeType.EscapeOut)
            {
                SpriteTools.BeginAdditive();
                for (int i = 0; i < 128; i++)
                {
                    sprite.Draw(Game1.spritesTex, Rand.GetRandomVec2(0, ScrollManager.screenSize.X, 0, ScrollManager.screenSize.Y) * scale,
                        new Rectangle(256 + Rand.GetRandomInt(0, 3) * 64, 192, 64, 64), new Color(1, 1, 1, 0.1f), 0,
                        new Vector2(32, 32), new Vector2(20, 1) * scale, SpriteEffects.None, 1);
                }
                sprite.End();
            }

            // Which rear map spans follow the backdrop depends on fadingBackgroundMode; BGOnly has
            // no case here.
            switch (fadingBackgroundMode)
            {
                case FadingBackgroundMode.None:
                    // With background refraction on, the scene already drawn into bgRefractTarg is
                    // composited in place of drawing the rear spans directly.
                    if ((gameMap.bgRefractMode))
                    {
                        bgRefractCompositor.Draw(Game1.bgRefractTarg, sprite);

                        // only if we drew refraction in bg
                        if (gameMap.CurMap().drewBGRefract && gameMap.CurMap().bgRefractEndIdx > -1)
                            gameMap.CurMap().DrawPostBGRefract(sprite, Game1.mapsTex);
                    }
                    else
                    {
                        // Without refraction, span 0–2 is drawn at the backdrop's scale, and
                        // Aquarium maps add their aquarium layer after it.
                        gameMap.CurMap().Draw(sprite, 0, 2, false, gameMap, Game1.nullTex,
                           Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, scale);

                        if (gameMap.theme.theme == Themes.ThemeType.Aquarium)
                        {
                            gameMap.environ.DrawAquarium(sprite);
                        }
                    }
                    break;

                case FadingBackgroundMode.LowLevels:
                    // LowLevels stops at span 0–1, so DrawAll can draw span 1–2 over the faded
                    // image.
                    gameMap.CurMap().Draw(sprite, 0, 1, false, gameMap, Game1.nullTex,
                           Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, scale);
                    break;

                case FadingBackgroundMode.MidLevels:
                case FadingBackgroundMode.MidLevelsHeavy:
                    gameMap.CurMap().Draw(sprite, 0, 2, false, gameMap, Game1.nullTex,
                           Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, scale);

                    if (gameMap.theme.theme == Themes.ThemeType.Aquarium)
                    {
                        gameMap.environ.DrawAquarium(sprite);
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry point for a frame. screenOffsetX is zeroed first. While the loader is busy only
        /// the loader is shown, and the method returns before QuakeManager.flashBack is cleared.
        /// </summary>
        public static void Draw(GraphicsDeviceManager dev, Character[] c, GameMap gameMap, SpriteBatch sprite, SpriteManager spriteMan, Texture2D spritesTex, GraphicsDeviceManager graphics)
        {
            ScrollManager.screenOffsetX = 0;
            if (Game1.loader.loadingStuff)
            {
                dev.GraphicsDevice.Clear(Color.Black);
                Game1.sceneMgr.DrawLoader(sprite);
                return;
            }
            else if (gameMap.beadTheme == GameMap.BeadTheme.ThreeDee)
            {
                //left eye
                Vector2 oldScroll = ScrollManager.scroll;
                // The scroll moves 5 units left for the left eye and 5 right for the right eye,
                // then is restored so later code sees the original value.
                ScrollManager.scroll = oldScroll + new Vector2(-5, 0);


                // threedee 0 and 1 send each eye's bloom output to threeDeeTarg[0] and [1];
                // ThreeDeeRender then merges both onto the back buffer.
                DrawAll(dev, c, gameMap, sprite, spriteMan, spritesTex, 0, graphics);

                //right eye
                ScrollManager.scroll = oldScroll + new Vector2(5, 0);
                DrawAll(dev, c, gameMap, sprite, spriteMan, spritesTex, 1, graphics);

                ScrollManager.scroll = oldScroll;

                dev.GraphicsDevice.SetRenderTarget(null);
                dev.GraphicsDevice.Clear(Color.Black);

                threedeeRender.Draw(dev, Game1.threeDeeTarg[0], Game1.threeDeeTarg[1],  sprite);
            }
            else
            {
                // When the boss toast asks for an imprint, one full scene pass with threedee 0
                // runs before the toast is drawn, and the flag is cleared so this happens on that
                // frame only.
                if (Game1.camMgr.bossToast.needsImprint)
                {
                    DrawAll(dev, c, gameMap, sprite, spriteMan, spritesTex, 0, graphics);
                    Game1.camMgr.bossToast.needsImprint = false;
                }

                // While the toast is active it replaces the scene pass entirely.
                if (Game1.camMgr.bossToast.IsActive())
                    DrawBossToast(dev, sprite, false);
                else
                    DrawAll(dev, c, gameMap, sprite, spriteMan, spritesTex, -1, graphics);
            }
            // flashBack lasts one frame: DrawAll lays a white veil while it is set, and it is
            // cleared after each rendered frame.
            QuakeManager.flashBack = false;
        }

        /// <summary>
        /// Draws black plus a collapsing-picture effect driven by alpha = 5 − psychoTVFrame,
        /// centred on the fixed point 640,360. Only black shows until alpha falls below 0.3.
        /// </summary>
        private static void DrawTVClose(SpriteBatch sprite)
        {
            SpriteTools.BeginAlpha();

            sprite.Draw(Game1.nullTex, new Rectangle(0, 0,
                (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), Color.Black);

            float alpha = 5 - Game1.gameMap.psychoTVFrame;

            // Below 0.2, a 128×32 sprite grows with scale (0.2 − alpha) × 250, giving 25 at alpha
            // 0.1 and 50 at alpha 0.
            if (alpha < 0.2f)
            {
                sprite.Draw(Game1.spritesTex, new Vector2(640, 360), new Rectangle(448, 32, 128, 32), Color.White,
                    0, new Vector2(64, 16), (0.2f - alpha) * 250, SpriteEffects.None, 1);
            }

            // Below 0.1, a white panel spans the full width, inset alpha × 3580 from top and
            // bottom. At alpha 0.05 the inset is 179 px on each side, and it shrinks to zero at
            // alpha 0.
            if (alpha < 0.1f)
            {
                sprite.Draw(Game1.nullTex, new Rectangle(
                    0,
                    (int)(alpha * 3580),
                    (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y - (int)(alpha * 3580) * 2),
                    new Color(1, 1, 1, Rand.GetRandomFloat(0.9f, 1)));
            }
            else if (alpha < 0.2f)
            {
                // Between 0.1 and 0.2, a 4-px line at y 358 is inset (alpha − 0.1) × 6400 from
                // each side, so 320 px at alpha 0.15, while a 128-px glow shrinks with scale
                // (alpha − 0.1) × 10.
                sprite.Draw(Game1.nullTex, new Rectangle(
                    (int)((alpha - 0.1f) * 6400), 358,
                    (int)ScrollManager.screenSize.X - (int)((alpha - 0.1f) * 6400) * 2,
                    4), new Color(1, 1, 1, Rand.GetRandomFloat(0.9f, 1)));

                sprite.Draw(Game1.spritesTex, new Vector2(640, 360),
                    new Rectangle(320, 0, 128, 128), new Color(1, 1, 1, Rand.GetRandomFloat(0.9f, 1)), 0,
                    new Vector2(64, 64), (alpha - 0.1f) * 10, SpriteEffects.None, 1);
            }
            else if (alpha < 0.3f)
            {
                // Between 0.2 and 0.3 the glow stays at scale 1 and fades in as alpha falls, with
                // opacity (0.3 − alpha) × 10, e.g. 0.5 at alpha 0.25, jittered by a random 0.9–1
                // factor.
                sprite.Draw(Game1.spritesTex, new Vector2(640, 360),
                    new Rectangle(320, 0, 128, 128), new Color(1, 1, 1, (0.3f - alpha) * 10 * Rand.GetRandomFloat(0.9f, 1)), 0,
                    new Vector2(64, 64), 1, SpriteEffects.None, 1);
            }

            SpriteTools.End();
        }

        /// <summary>
        /// Clears either the right-eye target or the back buffer to black and lets ToastRender draw
        /// there; Draw calls it only with threedee false.
        /// </summary>
        private static void DrawBossToast(GraphicsDeviceManager dev, SpriteBatch sprite, bool threedee)
        {
            if (threedee)
                dev.GraphicsDevice.SetRenderTarget(Game1.threeDeeTarg[1]);
            else
                dev.GraphicsDevice.SetRenderTarget(null);
            dev.GraphicsDevice.Clear(Color.Black);

            ToastRender.Draw(sprite);
        }

        /// <summary>
        /// Renders the full shaded frame. threedee is −1 for a normal frame or 0/1 for an eye, and
        /// it decides where bloom and burst output land and whether fog is drawn. Side targets are
        /// filled first because later passes read them: mapTarg and threshTarg are laid onto
        /// mainTarg, refractTarg and mainTarg are filtered into mapTarg, and bloom turns mapTarg
        /// into the output.
        /// </summary>
        public static void DrawAll(GraphicsDeviceManager dev, Character[] c, GameMap gameMap, SpriteBatch sprite,
            SpriteManager spriteMan, Texture2D spritesTex, int threedee, GraphicsDeviceManager graphics)
        {
            // Start time for the DebugManager timing snapshots 0–9 taken through the pass and
            // closed by PerfFinish.
            long startTicks = DateTime.UtcNow.Ticks;


            // Water maps first draw the water layer into waterTarg over a dark green clear.
            if (Game1.gameMap.water)
            {
                dev.GraphicsDevice.SetRenderTarget(Game1.waterTarg);
                dev.GraphicsDevice.Clear(new Color(new Vector4(0, 0.2f, 0f, 1)));
                waterRender.Draw(sprite);
            }
            DebugManager.PerfSnap(0, DateTime.UtcNow.Ticks);

            // A non-None fading mode pre-renders the backdrop at quarter scale into mapBackTarg,
            // which fadeRender reads.
            if (fadingBackgroundMode != FadingBackgroundMode.None)
            {
                dev.GraphicsDevice.SetRenderTarget(Game1.mapBackTarg);
                dev.GraphicsDevice.Clear(Color.Black);
                DrawBack(sprite, gameMap, 0.25f);
            }
            else if (gameMap.bgRefractMode)
            {
                dev.GraphicsDevice.SetRenderTarget(Game1.bgRefractTarg);
                dev.GraphicsDevice.Clear(new Color(0, 0, 1, 1));
                // drewBGRefract is reset before the refraction draw so DrawBack's later check
                // reflects only this frame.
                gameMap.CurMap().drewBGRefract = false;
                gameMap.CurMap().Draw(sprite, 0, 2, true, gameMap, Game1.nullTex,
                    Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);
            }

            threshRender.canDraw = true;
            if (threshRender.canDraw)
            {
                // Sprites for the threshold effect go into threshTarg over opaque black;
                // threshRender later lays that target over mainTarg.
                dev.GraphicsDevice.SetRenderTarget(Game1.threshTarg);
                dev.GraphicsDevice.Clear(new Color(new Vector4(0, 0, 0, 1)));
                SpriteTools.BeginAlpha();
                spriteMan.DrawThresh(sprite, spritesTex);
                SpriteTools.End();
            }

            if (Game1.gameMap.beadTheme != GameMap.BeadTheme.ThreeDee)
            {
                // Outside 3D, map span 2–3 plus additive wall blood goes into mapTarg over a blue
                // clear, and mapCompositor later lays it onto mainTarg with optional haze. In 3D
                // that span is drawn directly onto mainTarg instead.
                dev.GraphicsDevice.SetRenderTarget(Game1.mapTarg);
                dev.GraphicsDevice.Clear(new Color(new Vector4(0, 0, 1, 1)));
                gameMap.CurMap().Draw(sprite, 2, 3, true, gameMap, Game1.nullTex,
                    Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);

                SpriteTools.BeginAdditive();
                spriteMan.DrawWallBlood(sprite, spritesTex);
                SpriteTools.End();

                DebugManager.PerfSnap(1, DateTime.UtcNow.Ticks);

                // The static image is prepared in menuTarg here, outside the main batch, and is
                // overlaid on the scene after the rear gibs.
                if (gameMap.psychoTVAlpha > 0)
                {
                    Game1.eightBitGame.DrawStatic(sprite, dev.GraphicsDevice, Game1.menuTarg);
                }
            }



            // Every threedee value uses mainTarg as the scene target, so both eyes share it and
            // are separated only at the bloom step.
            switch (threedee)
            {
                case -1:
                case 0:
                case 1:
                    dev.GraphicsDevice.SetRenderTarget(Game1.mainTarg);
                    break;
            }
                dev.GraphicsDevice.Clear(Color.Black);
                fadingBackgroundMode = FadingBackgroundMode.None;

                switch (fadingBackgroundMode)
                {
                    case FadingBackgroundMode.None:
                        DrawBack(sprite, gameMap, 1);
                        break;
                    case FadingBackgroundMode.BGOnly:
                        fadeRender.Draw(sprite, Game1.mapBackTarg);
                        gameMap.CurMap().Draw(sprite, 0, 2, false, gameMap, Game1.nullTex,
                             Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);
                        break;
                    case FadingBackgroundMode.LowLevels:
                        fadeRender.Draw(sprite, Game1.mapBackTarg);
                        gameMap.CurMap().Draw(sprite, 1, 2, false, gameMap, Game1.nullTex,
                            Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);
                        break;
                    default:
                        fadeRender.Draw(sprite, Game1.mapBackTarg);
                        break;
                }

            mapCompositor.hazeVal = 0;
            if (Game1.gameMap.beadTheme == GameMap.BeadTheme.ThreeDee)
            {
                gameMap.CurMap().Draw(sprite, 2, 3, false, gameMap, Game1.nullTex,
                    Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);
            }
            else
            {
                if (Game1.gameMap.haze || gameMap.lichFreakoutMode)
                {
                    if (gameMap.haze || gameMap.lichFreakoutMode)
                    {
                        // Haze starts at 0.65. While the lift runs past frame 5 it is scaled by
                        // (30 − liftFrame)/25, and after frame 30 it drops to 0, which leaves
                        // mapCompositor.hazeVal at 0.
                        float hazeVal = 0.65f;
                        if (gameMap.liftOn && gameMap.liftFrame > 5)
                        {
                            if (gameMap.liftFrame > 30)
                                hazeVal = 0;
                            else
                                hazeVal *= (30 - gameMap.liftFrame) / 25;
                        }

                        if (hazeVal > 0)
                            mapCompositor.hazeVal = hazeVal;
                    }
                }

                mapCompositor.Draw(Game1.mapTarg, sprite);
            }

            SpriteTools.BeginAlpha();

            spriteMan.DrawGibs(sprite, spritesTex, true);

            if (gameMap.psychoTVAlpha > 0)
            {
                SpriteTools.End();
                Game1.eightBitGame.DrawStaticOverlay(sprite, Game1.menuTarg, gameMap.psychoTVAlpha);
                SpriteTools.BeginAlpha();
            }


            // Only the first two character slots can show magic, so c needs at least two entries.
            // The batch switches to additive once, for the first caster found, and goes back to
            // alpha after the loop.
            bool beganMagic = false;
            //sparkles
            for (int i = 0; i < 2; i++)
            {
                if (c[i].exists && c[i].charUpdate.magic > 0)
                {
                    // The magic value advances by frame time inside the draw, so rendering also
                    // moves the effect forward.
                    c[i].charUpdate.magic += FMan.frameTime;

                    if (!beganMagic)
                    {
                        SpriteTools.End();
                        SpriteTools.BeginAdditive();
                        beganMagic = true;
                    }

                    c[i].charRender.DrawMagic(c[i], c[i].charUpdate.magic, c[i].charUpdate.magicOut, sprite);

                    // Past 0.9 with no magicOut, a screen burst grows with the overshoot. Magic
                    // 1.2 gives factor 0.3, strength 0.6 and a random offset up to ±120 by ±60
                    // around a point 50 above the character.
                    if (c[i].charUpdate.magic > 0.9f && c[i].charUpdate.magicOut <= 0)
                    {
                        float factor = c[i].charUpdate.magic - 0.9f;

                        QuakeManager.SetBurst(factor * 2, ScrollManager.GetScreenLoc(c[i].charUpdate.loc + new Vector2(0, -50)
                            + Rand.GetRandomVec2(-200, 200, -100, 100) * factor * 2, 1));
                    }
                }
            }

            if (beganMagic)
            {
                SpriteTools.End();
                SpriteTools.BeginAlpha();
            }

            //shadows
            for (int i = 0; i < c.Length; i++)
            {
                // Shadows are computed for every visible character before any are drawn, so each
                // draw uses the finished set; characters with positive thermop are skipped in both
                // loops.
                if (c[i].exists && c[i].charUpdate.thermop <= 0)
                    c[i].CalculateShadows();
            }

            for (int i = 0; i < c.Length; i++)
            {
                if (c[i].exists && c[i].charUpdate.thermop <= 0)
                    c[i].DrawShadows(sprite);
            }


            if (gameMap.engied)
            {
                // engiedFrame is used directly as the alpha of a white full-screen overlay.
                sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                    new Color(1, 1, 1, gameMap.engiedFrame));
            }

            if (QuakeManager.flashBack)
            {
                sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
              new Color(1, 1, 1, 0.4f));
            }

            // For each of the first two characters, probes downward in 16-unit steps until TestCol
            // hits, snaps to GetMinY there and draws a flattened additive glow. The search stops
            // at the map bottom (ySize × 64). Example: from y 100 it tests 100, 116, 132, … until
            // one collides.
            if (Game1.gameMap.goryoAlpha > 0)
            {
                SpriteTools.End();
                SpriteTools.BeginAdditive();
                for (int i = 0; i < 2; i++)
                {
                    if (c[i].exists)
                    {
                        Vector2 loc = c[i].charUpdate.loc;
                        bool done = false;
                        while (!done)
                        {
                            if (Game1.gameMap.CurMap().TestCol(loc, false, true))
                            {
                                loc.Y = Game1.gameMap.CurMap().GetMinY(loc);
                                sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(loc, 1), new Rectangle(10 * 32, 0, 4 * 32, 4 * 32),
                                    new Color(1, 1, 1, 0.25f * Game1.gameMap.goryoAlpha), 0, new Vector2(64f, 64), ScrollManager.cannedDepth[0] * new Vector2(2, 0.5f), SpriteEffects.None, 1);
                                break;
                            }
                            else
                            {
                                loc += new Vector2(0, 16);
                            }

                            if (loc.Y > Game1.gameMap.CurMap().ySize * 64)
                            {
                                break;
                            }
                        }
                    }
                }
                SpriteTools.End();
                SpriteTools.BeginAlpha(); 
            }

            // Giants are drawn before the others so normal-size characters appear over them. A
            // non-giant with positive thermop is drawn, with the flag true, only while
            // grabbedByChar is above −1. Giants with positive thermop are never drawn.
            lock (c)
            {
                for (int i = 0; i < c.Length; i++)
                {
                    if (c[i].exists && c[i].GetMeta().isGiant && c[i].charUpdate.thermop <= 0)
                    {
                        c[i].Draw(sprite, false);
                    }
                }
                
                for (int i = 0; i < c.Length; i++)
                {
                    if (c[i].exists && !c[i].GetMeta().isGiant)
                    {
                        if (c[i].charUpdate.thermop <= 0)
                            c[i].Draw(sprite, false);
                        else if (c[i].charUpdate.charGrab.grabbedByChar > -1)
                            c[i].Draw(sprite, true);
                    }
                }
            }

            DebugManager.PerfSnap(2, DateTime.UtcNow.Ticks);

            SpriteTools.End();

            // Subtractive sprites darken what is already in mainTarg, so they must come after the
            // characters.
            SpriteTools.BeginSubtractive();
            spriteMan.DrawSub(sprite, spritesTex);
            SpriteTools.End();

            SpriteTools.BeginAlpha();

            spriteMan.DrawGibs(sprite, spritesTex, false);
            spriteMan.Draw(sprite, spritesTex);
            DebugManager.PerfSnap(3, DateTime.UtcNow.Ticks);

            //flies
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum || Game1.gameMap.lichFreakoutMode)
            {
                // Asylum or lich freakout mode adds 50 dark motes whose maximum opacity grows with
                // distance from the centre (len / 2000, so 0.32 at 640 px), and 5 long thin dark
                // streaks turned 90 degrees along the screen's middle row.
                for (int i = 0; i < 50; i++)
                {
                    Vector2 loc = Rand.GetRandomVec2(0, ScrollManager.screenSize.X, 0, ScrollManager.screenSize.Y);
                    Vector2 delt = loc - ScrollManager.screenSize / 2;
                    float len = delt.Length();
                    sprite.Draw(spritesTex, loc, new Rectangle(384 + Rand.GetRandomInt(0, 6) * 64, 320, 64, 64),
                        new Color(new Vector4(0f, 0, 0, Rand.GetRandomFloat(0, len / 2000f))), Rand.GetRandomFloat(0, 6.28f), new Vector2(32, 32),
                        Rand.GetRandomFloat(0.2f, 1f), SpriteEffects.None, 1);
                }

                for (int i = 0; i < 5; i++)
                {
                    sprite.Draw(spritesTex, Rand.GetRandomVec2(0, ScrollManager.screenSize.X, ScrollManager.screenSize.Y / 2f, ScrollManager.screenSize.Y / 2f),
                        new Rectangle(160 + Rand.GetRandomInt(0, 32), Rand.GetRandomInt(0, 3) * 32, 32, 32), new Color(0, 0, 0, Rand.GetRandomFloat(0, 0.5f)), 1.57f, new Vector2(16, 16),
                        new Vector2(100, 0.1f), Rand.CoinToss(0.5f) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 1);
                }
            }

            sprite.End();

            // The threshold target filled earlier is now laid over the scene in mainTarg.
            threshRender.Draw( Game1.threshTarg, sprite);

            // The blood tint rules run in order and later rules win. Pretty-princess is pink.
            // Otherwise the base is dark red, goryo turns it white, and killVal adds 0.1 red per
            // unit. Lich freakout zeroes all channels, and Contrast then sets red to 1.
            if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                bloodR = 1;
                bloodG = 0.5f;
                bloodB = 0.7f;
            }
            else
            {
                bloodR = 0.3f;
                bloodG = 0;
                bloodB = 0;

                if (Game1.gameMap.goryoAlpha > 0)
                {
                    bloodR = 1;
                    bloodG = 1;
                    bloodB = 1;
                }
                if (Game1.killManager.killVal > 0)
                {
                    // Example: killVal 2 on the base tint gives red 0.3 + 0.2 = 0.5, or 1.2 when
                    // goryo has already set white.
                    bloodR += Game1.killManager.killVal * 0.1f;
                }

                if (Game1.gameMap.lichFreakoutMode)
                {
                    bloodB = bloodG = bloodR = 0;
                }
                if (Game1.gameMap.beadTheme == GameMap.BeadTheme.Contrast)
                {
                    bloodR = 1;
                }

                // CurrentBlood of 1 zeroes all three channels and overrides every earlier rule.
                if (melvelinPort.CurrentBlood == 1)
                {
                    bloodR = bloodG = bloodB = 0;
                }
            }

            SpriteTools.BeginAdditive();
            spriteMan.DrawAlpha(sprite, spritesTex);
            SpriteTools.End();

            DebugManager.PerfSnap(4, DateTime.UtcNow.Ticks);

            gameMap.CurMap().Draw(sprite, 3, 5, false, gameMap, Game1.nullTex,
                     Game1.vGradTex, Game1.hGradTex, Game1.mapsTex);

            DebugManager.PerfSnap(5, DateTime.UtcNow.Ticks);

            SpriteTools.BeginAdditive();
            PostGlowMgr.Draw(sprite, spritesTex);

            // Fog is drawn only on normal frames, never for stereo eyes.
            if (gameMap.fog && threedee == -1)
                fogRender.Draw(sprite);

            SpriteTools.End();

            DebugManager.PerfSnap(6, DateTime.UtcNow.Ticks);

            SpriteTools.BeginAlpha();
            spriteMan.DrawAlphaCamsplats(sprite, threedee);

            // This is the same ellipse vignette as in DrawNoShaders, but with 128 smudges at alpha
            // 0.5 × bits and the origin at the middle of the source's height.
            if (Game1.killManager.bits > 0)
            {
                for (int i = 0; i < 128; i++)
                {
                    float angle = Rand.GetRandomFloat(0, 6.28f);

                    Vector2 otherLoc = ScrollManager.screenSize / 2 +
                        new Vector2((float)Math.Cos(angle) * ScrollManager.screenSize.X * 0.468f,
                        (float)Math.Sin(angle) * ScrollManager.screenSize.Y * 0.555f) * Rand.GetRandomFloat(0.8f, 1.5f);

                    //set loc to the border of the screen where angle intersects
                    sprite.Draw(spritesTex, otherLoc, new Rectangle(4 * 32, 0, 4 * 32, 1 * 32), new Color(new Vector4(0, 0, 0, 0.5f * Game1.killManager.bits)), angle,
                        new Vector2(2 * 32, 0.5f * 32), Rand.GetRandomFloat(0.5f, 2), SpriteEffects.None, 1);
                }
            }

            sprite.End();

            // In the Blackout phase the collapsing-picture screen is drawn over the finished scene
            // in mainTarg.
            if (gameMap.invalidPhase == GameMap.InvalidPhase.Blackout)
            {
                DrawTVClose(sprite);
            }

            // Refraction is prepared before the filter pass, which reads refractTarg.
            refractRender.Prepare(sprite, dev, threedee);

            // Burst state is read once and reused both for choosing the bloom target and for the
            // final burst draw.
            var bursting = BurstRender.IsActive();
            if (feedbackMode)
            {
                // Each frame the fresh target receives the older one at 0.9 brightness, then a
                // faint additive copy of mainTarg, so older content dims step by step. Example:
                // with idx moving from 0 to 1, target 1 is built from target 0.
                feedbackIdx = (feedbackIdx + 1) % 2;

                dev.GraphicsDevice.SetRenderTarget(Game1.feedbackTarg[feedbackIdx]);
                dev.GraphicsDevice.Clear(new Color(0, 0, 0, 1));

                SpriteTools.BeginOpaque();
                SpriteTools.sprite.Draw(Game1.feedbackTarg[(feedbackIdx + 1) % 2],
                    new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                    new Color(0.9f, 0.9f, 0.9f, 1));
                SpriteTools.End();

                SpriteTools.BeginAdditive();
                SpriteTools.sprite.Draw(Game1.mainTarg,
                 new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                 new Color(1, 1, 1, 0.05f));
                SpriteTools.End();
            }

            // mapTarg was already laid onto mainTarg, so it is reused as the filter output. Normal
            // frames clear it first, while eye passes draw over it without clearing.
            switch (threedee)
            {
                case -1:
                    dev.GraphicsDevice.SetRenderTarget(Game1.mapTarg);
                    dev.GraphicsDevice.Clear(Color.Black);
                    break;
                case 0:
                case 1:
                    dev.GraphicsDevice.SetRenderTarget(Game1.mapTarg);
                    break;
            }




            DebugManager.PerfSnap(7, DateTime.UtcNow.Ticks);

            Game1.gameMap.theme.UpdateColors();

            float inFrame = 0;
            // inFrame takes inFrame when that leads, otherwise 1 − outFrame. Example: inFrame 0.3
            // with outFrame 0 gives 0.3, and inFrame 0 with outFrame 0.4 gives 0.6.
            if (Game1.transMgr.inFrame > 0 || Game1.transMgr.outFrame > 0)
            {
                inFrame = Game1.transMgr.inFrame > Game1.transMgr.outFrame ? Game1.transMgr.inFrame : 1 - Game1.transMgr.outFrame;
                // In a network session as host or client, a leading inFrame is tripled, so 0.3
                // becomes 0.9.
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                {
                    if (Game1.transMgr.inFrame > Game1.transMgr.outFrame)
                        inFrame = Game1.transMgr.inFrame * 3;
                }
            }

            // Any exception from the filter pass or the feedback blend is caught and dropped, and
            // the frame continues to bloom.
            try
            {
                // The filter reads refractTarg and mainTarg and writes into mapTarg, the target
                // set just above.
                filterRender.Draw(dev, Game1.refractTarg, Game1.mainTarg, sprite);

                if (feedbackMode)
                {
                    SpriteTools.BeginAdditive();
                    SpriteTools.sprite.Draw(Game1.feedbackTarg[feedbackIdx],
                     new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                     new Color(1, 1, 1, 0.5f));
                    SpriteTools.End();
                }
            }
            catch { }

            DebugManager.PerfSnap(8, DateTime.UtcNow.Ticks);

            RenderTarget2D auxRender = null;
            // Eye passes bloom into their own threeDeeTarg, and a burst sends bloom to auxTarg. A
            // plain normal frame passes a null auxRender.
            if (threedee > -1)
            {
                if (bursting)
                    auxRender = Game1.auxTarg;
                else
                    auxRender = Game1.threeDeeTarg[threedee];
            }
            else if (bursting)
                auxRender = Game1.auxTarg;

            // Every bead theme calls bloom the same way, from mapTarg into auxRender.
            switch (Game1.gameMap.beadTheme)
            {
                case GameMap.BeadTheme.Contrast:
                case GameMap.BeadTheme.Zune:
                case GameMap.BeadTheme.ThreeDee:
                    bloomComponent.Draw(auxRender, Game1.mapTarg);
                        break;
                default:
                    bloomComponent.Draw(auxRender, Game1.mapTarg);
                    break;
            }


            if (gameMap.water)
            {
                // waterHeight is the screen Y of the water level. Gradients are drawn 64 px above
                // it and flipped 64 px below it.
                float waterHeight = ScrollManager.GetScreenLoc(new Vector2(0, gameMap.waterLev), 1).Y;

                // The Dish theme also darkens everything below the surface with 50% black, while
                // other themes add glowlets instead.
                if (gameMap.theme.theme == Themes.ThemeType.Dish)
                {
                    SpriteTools.BeginAlpha();
                    sprite.Draw(Game1.hGradTex, new Rectangle(0, (int)waterHeight - 64, (int)ScrollManager.screenSize.X, 64), Color.White);
                    sprite.Draw(Game1.hGradTex, new Rectangle(0, (int)waterHeight, (int)ScrollManager.screenSize.X, 64),
                        new Rectangle(0, 0, 4, 32), Color.White, 0, new Vector2(), SpriteEffects.FlipVertically, 1);
                    sprite.Draw(Game1.nullTex, new Rectangle(0, (int)waterHeight, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y - (int)waterHeight),
                        new Color(0, 0, 0, 0.5f));
                    SpriteTools.End();
                }
                else
                {
                    SpriteTools.BeginAlpha();
                    sprite.Draw(Game1.hGradTex, new Rectangle(0, (int)waterHeight - 64, (int)ScrollManager.screenSize.X, 64), Color.White);
                    sprite.Draw(Game1.hGradTex, new Rectangle(0, (int)waterHeight, (int)ScrollManager.screenSize.X, 64),
                        new Rectangle(0, 0, 4, 32), Color.White, 0, new Vector2(), SpriteEffects.FlipVertically, 1);
                    SpriteTools.End();

                    waterRender.DrawGlowlets(sprite);
                }


            }

            // Level-in and pause-resume fades replace inFrame only when larger, so the strongest
            // fade wins.
            if (Game1.transMgr.levelInFrame > 0 && Game1.transMgr.levelInFrame > inFrame)
            {
                inFrame = Game1.transMgr.levelInFrame;
            }

            if (Game1.transMgr.pauseResumeFrame > 0 && Game1.transMgr.pauseResumeFrame > inFrame)
            {
                inFrame = Game1.transMgr.pauseResumeFrame;
            }

            // With a burst active, the bloomed image in auxTarg is redrawn by BurstRender onto the
            // back buffer or the eye target.
            if (bursting)
            {
                switch (threedee)
                {
                    case -1:
                        dev.GraphicsDevice.SetRenderTarget(null);
                        dev.GraphicsDevice.Clear(Color.Black);
                        BurstRender.Draw(sprite, Game1.auxTarg);
                        break;
                    case 0:
                    case 1:
                        dev.GraphicsDevice.SetRenderTarget(Game1.threeDeeTarg[threedee]);
                        dev.GraphicsDevice.Clear(Color.Black);
                        BurstRender.Draw(sprite, Game1.auxTarg);
                        break;
                }
            }

            // The HUD is drawn only while uberDyingFrame is at most 1; past that, DrawOverlay
            // shows the death menu instead.
            if (MainPlayer.uberDyingFrame <= 1)
            {
                SpriteTools.BeginAlpha();
                Game1.hud.Draw(sprite, threedee);
                SpriteTools.End();
            }

            // inFrame is the alpha of a full-screen black cover drawn over the HUD.
            if (inFrame > 0)
            {
                SpriteTools.BeginAlpha();
                sprite.Draw(Game1.nullTex, new Rectangle(0, 0,
                    (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Color(new Vector4(0, 0, 0,
                        inFrame)));
                SpriteTools.End();
            }

            DebugManager.PerfSnap(9, DateTime.UtcNow.Ticks);
            // Closes the timing started at the top of the pass.
            DebugManager.PerfFinish(startTicks);


            DrawOverlay(sprite, graphics, threedee);
        }


        /// <summary>
        /// Draws UI layers over the finished frame in a fixed order: loader, death menu, end-level
        /// screen, arcade intro, solo manager, then scene overlay, so later layers appear on top.
        /// </summary>
        internal static void DrawOverlay(SpriteBatch spriteBatch, GraphicsDeviceManager graphics, int threedee)
        {
            //overlay for loader things
            if (Game1.sceneMgr.playing && Game1.sceneMgr.reading)
                Game1.sceneMgr.DrawLoader(spriteBatch);

            //on screen when player dies
            if (MainPlayer.uberDyingFrame > 1)
            {
                // The death menu takes the HUD's place once uberDyingFrame passes 1, matching the
                // test in DrawAll.
                Game1.menuMgr.Draw(graphics, spriteBatch);
            }

            if (Game1.hud.IsEndLevel())
                Game1.hud.DrawEndLevel(spriteBatch, threedee);

            if (Game1.hud.arcadeIn.active)
                Game1.hud.DrawArcadeIn(spriteBatch, threedee);

            if (Game1.soloMgr.active)
                Game1.soloMgr.Draw(spriteBatch, threedee);

            if (Game1.sceneMgr.playing && Game1.sceneMgr.overlay)
            {
                Game1.sceneMgr.DrawOverlay(spriteBatch, threedee);
            }
        }
    }
}
