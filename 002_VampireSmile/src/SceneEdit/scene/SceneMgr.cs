using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.hud;
using ScrollManager = global::director.ScrollManager;

namespace SceneEdit.scene
{
    /// <summary>
    /// Shows the cutscenes and the animated pictures behind the menus: a Video read from
    /// scene/data/*.zcx (the format is at the top of Scene), one of whose scenes (curScene) shows
    /// at a time while video.time runs.
    ///
    /// Menus read a video with its pictures at once (Read(path, true)), pick the scene and draw it.
    /// A map script plays a cutscene: Play shows it full screen instead of the game, TransPlay over
    /// the game (overlay), fading in (transInFrame) while the players wait. A played video first loads
    /// its pictures, one a frame, with the loader turning (reading); then each scene runs to its last
    /// keyframe or until a player presses jump (SceneClick; the host passes the click on to the
    /// client), and after the last scene playing ends.
    ///
    /// The full-screen picture is drawn into comicTarg and from there onto the screen through
    /// comicEffect; a scene over the game goes straight onto the game's picture through creepTVEffect.
    /// </summary>
    public class SceneMgr
    {
        public Effect comicEffect;
        public Effect creepEffect;
        public Effect creepTVEffect;

        public AddMgr addMgr;

        /// <summary>
        /// Never null, since the constructor makes an empty Video, so Update and Draw work before
        /// any Read.
        /// </summary>
        public Video video;
        /// <summary>
        /// An index into video.scenes. Update and the draw calls check its range and do nothing, or
        /// draw black, outside it.
        /// </summary>
        public int curScene;

        public bool playing;
        public bool overlay;
        public bool reading;

        /// <summary>
        /// Seconds of fade-in left for an overlay. TransPlay sets it to 1, and until it reaches 0
        /// clicks are ignored and the scene cannot end.
        /// </summary>
        public float transInFrame;
        /// <summary>
        /// Only turns the loader. It is never reset.
        /// </summary>
        public float loaderFrame;

        public RenderTarget2D comicTarg;
        public RenderTarget2D maskTarg;

        ContentManager content;
        /// <summary>
        /// Loaded pictures by name. They are kept across videos and Reset, so a picture shared by
        /// several videos loads only once.
        /// </summary>
        Dictionary<string, Texture2D> textures;
        /// <summary>
        /// Pictures still to load, each name only once.
        /// </summary>
        List<string> toLoad;

        public SceneMgr(ContentManager content)
        {
            this.content = content;
            textures = new Dictionary<string, Texture2D>();
            toLoad = new List<string>();
            video = new Video();
        }

        /// <param name="loadNow">
        ///     True: load the pictures before returning. False: leave them to Update, one a frame, with reading set.
        /// </param>
        public void Read(string path, bool loadNow)
        {
            // The whole file is read into a new Video first. A read that throws leaves the current
            // video, scene and queue as they were.
            BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
            Video v = new Video();
            v.Read(reader);
            reader.Close();

            toLoad.Clear();
            for (int s = 0; s < v.scenes.Count; s++)
            {
                for (int i = 0; i < v.scenes[s].layer.Count; i++)
                {
                    Layer l = v.scenes[s].layer[i];
                    for (int k = 0; k < l.keyframe.Count; k++)
                    {
                        string tex = l.keyframe[k].texture;
                        // Skips keyframes without a picture, names already loaded and names
                        // already queued.
                        if (tex != null && tex != "" && tex != "master" && !textures.ContainsKey(tex) && !toLoad.Contains(tex))
                            toLoad.Add(tex);
                    }
                }
            }

            if (loadNow)
            {
                for (int i = 0; i < toLoad.Count; i++)
                {
                    LoadTexture(toLoad[i]);
                }
                toLoad.Clear();
            }

            // Only now is the video replaced, with time and scene back at the start.
            video = v;
            video.time = 0;
            curScene = 0;
            // With loadNow, or when every picture was already loaded, there is no loading phase.
            reading = toLoad.Count > 0;
        }

        void LoadTexture(string name)
        {
            textures[name] = content.Load<Texture2D>("gfx/scene/" + name);
        }

        public void Play(string path)
        {
            Start(path, false);
        }

        public void TransPlay(string path)
        {
            Start(path, true);
        }

        void Start(string path, bool overlay)
        {
            Read(path, false);
            this.overlay = overlay;
            // An overlay fades in over one second. A full-screen scene shows at once.
            transInFrame = overlay ? 1f : 0f;
            video.playing = true;
            playing = true;
        }

        /// <summary>
        /// Stops playback and drops the pictures still queued. The loaded pictures and the video
        /// stay.
        /// </summary>
        public void Reset()
        {
            playing = false;
            overlay = false;
            reading = false;
            toLoad.Clear();
            transInFrame = 0;
            curScene = 0;
            video.playing = false;
            video.time = 0;
        }

        public void Update()
        {
            Update(1f);
        }

        /// <param name="alpha">
        ///     Fades the scene's colour (the menus fade their background with it).
        /// </param>
        public void Update(float alpha)
        {
            // While loading, nothing else happens: time stands still, the scene does not change
            // and clicks are ignored. Loading one picture a frame keeps each frame short.
            if (reading)
            {
                loaderFrame += FMan.frameTime;
                if (toLoad.Count > 0)
                {
                    LoadTexture(toLoad[0]);
                    toLoad.RemoveAt(0);
                }
                reading = toLoad.Count > 0;
                return;
            }

            if (curScene < 0 || curScene >= video.scenes.Count)
                return;

            Scene scene = video.scenes[curScene];
            // Time runs even when nothing is playing, so menu backgrounds animate. Only a played
            // video moves on to the next scene.
            video.time += FMan.frameTime;

            SceneMaster.Update(video, scene);
            // This must come after SceneMaster sets the colour, or the set would undo it. Alpha 0
            // turns the scene black.
            scene.r *= alpha;
            scene.g *= alpha;
            scene.b *= alpha;
            // Unsmoothed, so the camera follows the cam layer exactly every frame.
            SceneCam.Update(video, scene, FMan.frameTime);

            if (playing)
            {
                // Fade first, then a click, then the end of the scene, so at most one of these
                // happens per frame.
                if (transInFrame > 0)
                {
                    transInFrame -= FMan.frameTime;
                    if (transInFrame < 0)
                        transInFrame = 0;
                }
                else if (Clicked())
                {
                    SceneClick(false);
                }
                else if (video.time > scene.GetDuration())
                {
                    NextScene();
                }
            }
        }

        bool Clicked()
        {
            // Checks the four character slots. A slot counts when it exists, has keys with an
            // index above -1, and jump is down.
            for (int i = 0; i < 4; i++)
            {
                if (Game1.character[i].exists && Game1.character[i].charKeys != null &&
                    Game1.character[i].charKeys.idx > -1 && Game1.character[i].charKeys.keyJump)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Skips the rest of the scene. In a net game only the host's players skip; the client
        /// skips when the host's click arrives (netInduced).
        /// </summary>
        public void SceneClick(bool netInduced)
        {
            // On the client a local click does nothing; only the host's message, with netInduced
            // true, skips.
            if (Game1.netSession.IsClient() && !netInduced)
                return;

            // The host passes the click on so that the client skips the same scene.
            if (Game1.netSession.IsHost())
                Game1.netSession.netGame.SendSceneClick(Game1.netSession.session);

            NextScene();
        }

        void NextScene()
        {
            // Each new scene starts at time 0. After the last scene, playing and overlay end and
            // curScene goes back to 0.
            curScene++;
            video.time = 0;
            if (curScene >= video.scenes.Count)
            {
                curScene = 0;
                playing = false;
                overlay = false;
                video.playing = false;
            }
        }

        /// <summary>
        /// Moves the two eyes' pictures one pixel apart: eye 0 by +1, eye 1 by -1, and no shift for
        /// -1.
        /// </summary>
        Vector2 GetThreeDeeOffset(int threedee)
        {
            switch (threedee)
            {
                case 0:
                    return new Vector2(1, 0);
                case 1:
                    return new Vector2(-1, 0);
            }
            return new Vector2();
        }

        public void Draw(GraphicsDeviceManager graphics, SpriteBatch sprite, bool showSkip)
        {
            Draw(graphics, sprite, -1, showSkip);
        }

        /// <param name="threedee">
        ///     -1: onto the screen; 0, 1: into the left or right eye's target.
        /// </param>
        /// <param name="showSkip">
        ///     A played cutscene shows the button that skips the scene.
        /// </param>
        public void Draw(GraphicsDeviceManager graphics, SpriteBatch sprite, int threedee, bool showSkip)
        {
            GraphicsDevice dev = graphics.GraphicsDevice;

            if (reading)
            {
                DrawLoader(sprite);
                return;
            }

            Scene scene = null;
            if (curScene > -1 && curScene < video.scenes.Count)
                scene = video.scenes[curScene];

            // Render changes the render target, so it must come before comicTarg is set.
            if (scene != null)
                addMgr.Render(sprite, this, scene);

            dev.SetRenderTarget(comicTarg);
            // Cleared to black, so with no scene the screen shows black.
            dev.Clear(Color.Black);

            if (scene != null)
            {
                SpriteTools.BeginAlpha();
                DrawLayers(sprite, scene, false, 1f, new Vector2(), 1f);
                SpriteTools.End();

                // The lights go on after the pictures so that they brighten them.
                addMgr.DrawRendered(sprite);
            }

            switch (threedee)
            {
                case 0:
                case 1:
                    dev.SetRenderTarget(Game1.threeDeeTarg[threedee]);
                    break;
                default:
                    dev.SetRenderTarget(null);
                    break;
            }
            dev.Clear(Color.Black);

            Vector2 off = GetThreeDeeOffset(threedee);
            // comicEffect applies only to this copy from comicTarg onto the screen or eye target.
            SpriteTools.BeginAlpha(comicEffect);
            sprite.Draw(comicTarg, new Rectangle((int)off.X, (int)off.Y, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), Color.White);
            SpriteTools.End();

            // The skip button shows only while a cutscene plays, never behind menus.
            if (showSkip && playing)
            {
                SpriteTools.BeginAlpha();
                BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Skip, 0, 1f);
                SpriteTools.End();
            }
        }

        /// <summary>
        /// A scene played over the game, drawn onto the game's finished picture, fading in.
        /// </summary>
        public void DrawOverlay(SpriteBatch sprite, int threedee)
        {
            if (reading)
                return;
            if (curScene < 0 || curScene >= video.scenes.Count)
                return;

            Scene scene = video.scenes[curScene];
            // fade goes from 0 to 1 as transInFrame falls from 1 to 0.
            float fade = 1f - transInFrame;
            Vector2 off = GetThreeDeeOffset(threedee);

            // Draws into whichever target is set, without clearing it, so the game's picture stays
            // beneath.
            SpriteTools.BeginAlpha(creepTVEffect);
            DrawLayers(sprite, scene, false, fade, off, 1f);
            SpriteTools.End();

            addMgr.Draw(sprite, this, scene, fade, off);
        }

        /// <summary>
        /// The turning magic circles that say something is loading, in the lower right corner.
        /// </summary>
        public void DrawLoader(SpriteBatch sprite)
        {
            Vector2 loc = ScrollManager.screenSize - new Vector2(100f, 100f);

            SpriteTools.BeginAlpha();
            for (int m = 0; m < 3; m++)
            {
                // Three 320-pixel frames of magicTex, side by side in the texture, drawn over each
                // other at 0.4 scale about their middles. They turn at -0.5, 1 and -1.5 radians
                // per loaderFrame second, alternating direction.
                sprite.Draw(Game1.magicTex, loc, new Rectangle(m * 320, 0, 320, 320), new Color(1f, 1f, 1f, 0.85f),
                    (m + 1) * loaderFrame * ((m & 1) == 0 ? -1 : 1) * 0.5f, new Vector2(160f, 160f), 0.4f, SpriteEffects.None, 1f);
            }
            SpriteTools.End();
        }

        /// <summary>
        /// Draws the scene's picture layers (additive false) or its light layers (additive true) as they
        /// stand at video.time, seen through the scene camera, into an open sprite batch.
        /// </summary>
        /// <param name="size">
        ///     1 for a target the size of the screen, less for a smaller one.
        /// </param>
        internal void DrawLayers(SpriteBatch sprite, Scene scene, bool additive, float fade, Vector2 offset, float size)
        {
            for (int i = 0; i < scene.layer.Count; i++)
            {
                Layer l = scene.layer[i];
                // A layer with no keyframes draws nothing. Master and cam only steer the colour
                // and the camera.
                if (l == null || l.keyframe.Count == 0)
                    continue;
                if (l.name == "master" || l.name == "cam")
                    continue;
                if (AddMgr.IsAdd(l) != additive)
                    continue;

                DrawLayer(sprite, scene, l, fade, offset, size);
            }
        }

        void DrawLayer(SpriteBatch sprite, Scene scene, Layer l, float fade, Vector2 offset, float size)
        {
            int n = 0;
            float t = 0;
            for (int k = 0; k < l.keyframe.Count; k++)
            {
                Keyframe kf = l.keyframe[k];
                // The last keyframe whose time has passed, as in SceneCam.Update; before any
                // keyframe's time comes, the first one is used.
                if (kf.time <= video.time && kf.time > t)
                {
                    n = k;
                    t = kf.time;
                }
            }

            Keyframe k1 = l.keyframe[n];
            Texture2D tex;
            // A keyframe without a picture, or with one not loaded yet, hides the layer at that
            // moment.
            if (k1.texture == null || !textures.TryGetValue(k1.texture, out tex))
                return;

            Vector3 loc = k1.loc;
            Vector2 scale = k1.scale;
            float r = k1.r, g = k1.g, b = k1.b, a = k1.a;
            float angle = k1.angle;

            // Unlike the camera, a layer moves towards the next keyframe only when the earlier
            // keyframe has tween set. Otherwise it holds until the next keyframe's time.
            if (k1.tween && n < l.keyframe.Count - 1)
            {
                Keyframe k2 = l.keyframe[n + 1];
                // With equal times there is no span to blend over, so the earlier keyframe stands.
                if (k2.time > k1.time)
                {
                    // Example: k1 at 1 s, k2 at 3 s and video.time 1.5 give x 0.25. The clamp
                    // holds x to the span.
                    float x = MathHelper.Clamp((video.time - k1.time) / (k2.time - k1.time), 0f, 1f);
                    loc = Vector3.Lerp(k1.loc, k2.loc, x);
                    scale = Vector2.Lerp(k1.scale, k2.scale, x);
                    r = MathHelper.Lerp(k1.r, k2.r, x);
                    g = MathHelper.Lerp(k1.g, k2.g, x);
                    b = MathHelper.Lerp(k1.b, k2.b, x);
                    a = MathHelper.Lerp(k1.a, k2.a, x);
                    angle = MathHelper.Lerp(k1.angle, k2.angle, x);
                }
            }

            // the camera's turn turns the whole picture about the middle of the screen
            Vector2 center = ScrollManager.screenSize / 2f;
            Vector2 pos = SceneCam.GetScreenLoc(loc) - center;
            float cos = (float)Math.Cos(-SceneCam.rotation);
            float sin = (float)Math.Sin(-SceneCam.rotation);
            pos = new Vector2(pos.X * cos - pos.Y * sin, pos.X * sin + pos.Y * cos) + center;

            // size scales position and sprite scale together, so the half-size light target gets
            // the same picture at half resolution. Depth and zoom scale the sprite as they scale
            // distances in GetScreenLoc. The scene colour tints r, g and b, while fade touches
            // only alpha.
            sprite.Draw(tex, (pos + offset) * size, null,
                new Color(r * scene.r, g * scene.g, b * scene.b, a * fade),
                angle - SceneCam.rotation, new Vector2(tex.Width, tex.Height) / 2f,
                scale * loc.Z * SceneCam.location.Z * size, SpriteEffects.None, 1f);
        }
    }
}
