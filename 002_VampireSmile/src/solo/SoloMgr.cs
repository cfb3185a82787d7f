/*
 * Runs a guitar-solo sequence: it loads a named solo's song data, waits until that data reports
 * ready, then advances it each frame, drives up to two player note tracks, and turns the data's
 * event and pose rows into stage lighting, particle bursts and a spotlight. Control moves through
 * three states kept in preparing, waitingForEnd and active. Init sets preparing, Update leaves
 * preparing and starts playback once GetReady is true, and switches to waitingForEnd once GetDone
 * is true, where players are wound down and the lights fade. Finish, called separately, reports
 * hit ratios to the HUD and sets instrument characters to an empty-amp animation. Draw only reads
 * currentLights, spotLight and the song clock, so it shows the state left by the last Update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;


using GuitarEdit.guitar;

using director;

using IxdaRo.sprites;
using IxdaRo.levels;

namespace IxdaRo.solo
{
    public class SoloMgr
    {
        public GuitarMgr guitarMgr;
        /// <summary>
        /// Always exactly two slots, built with their index 0 and 1; slot 1 is switched off in
        /// single-player, and every loop below skips inactive slots.
        /// </summary>
        public PlayerSolo[] playerSolo;

        /// <summary>
        /// Set by Init and cleared by Finish or Reset; Pause and Resume do nothing while it is
        /// false.
        /// </summary>
        public bool active = false;
        /// <summary>
        /// True from Init until the song data reports ready in Update; while true, none of the play
        /// or end logic runs.
        /// </summary>
        public bool preparing = false;

        /// <summary>
        /// Goes negative (to about -0.25) while a lighting event is on, gets a small boost just
        /// after each beat, and climbs back to 0 when the lights are off; this class only adjusts
        /// it and never draws with it.
        /// </summary>
        public float brite = 0;
        /// <summary>
        /// Alpha of the spotlight beam in Draw: rises toward 1 during play and falls back during
        /// the wind-down.
        /// </summary>
        float spotLight = 0;

        /// <summary>
        /// Set once GetDone reports true; from then on Update only runs the wind-down branch until
        /// Init is called again.
        /// </summary>
        public bool waitingForEnd = false;

        public GuitarEdit.guitar.Node.Event currentLights = GuitarEdit.guitar.Node.Event.NoLights;
        public GuitarEdit.guitar.Node.Event currentPose = GuitarEdit.guitar.Node.Event.Pose1;
        /// <summary>
        /// Wall-clock ticks taken at the last Pause, read by Resume to measure how long playback
        /// was held.
        /// </summary>
        long pauseTime = 0;

        /// <summary>
        /// Update overwrites this with 0.998 on every play frame, so 0.995 holds only until the
        /// first such frame.
        /// </summary>
        public float cheeseFactor = 0.995f;

        public SoloMgr()
        {
            guitarMgr = new GuitarMgr();

            playerSolo = new PlayerSolo[2];
            for (int i = 0; i < playerSolo.Length; i++)
            {
                playerSolo[i] = new PlayerSolo(i);
            }
        }

        /// <summary>
        /// Maps a text solo name to the enum; any other string, null included, matches no case and
        /// falls back to Solo.
        /// </summary>
        public static GuitarMgr.SoloName NameFromString(string s)
        {
            switch (s)
            {
                case "solo": return GuitarMgr.SoloName.Solo;
                case "solo2": return GuitarMgr.SoloName.Solo2;
                case "solo3": return GuitarMgr.SoloName.Solo3;
                case "solo4": return GuitarMgr.SoloName.Solo4;
                case "solo5": return GuitarMgr.SoloName.Solo5;
                case "solo6": return GuitarMgr.SoloName.Solo6;
            }

            return GuitarMgr.SoloName.Solo;
        }


        /// <summary>
        /// Loads a solo and arms the preparing state; playback itself starts later in Update, not
        /// here.
        /// </summary>
        public void Init(GuitarMgr.SoloName name)
        {
            guitarMgr.Init(name);
            guitarMgr.currentTime = 0;

            currentLights = GuitarEdit.guitar.Node.Event.NoLights;
            currentPose = GuitarEdit.guitar.Node.Event.Pose1;

            string fileName;
            // Indexes the catalog by the enum's integer value, so catalog entries must be in the
            // same order as the enum; for example Solo3 reads whatever entry sits at its position.
            fileName = guitarMgr.soloCatalog[(int)name];

            // The path has to be set before Read, which loads from it.
            guitarMgr.path = "solo/data/" + fileName + ".zgx";

            guitarMgr.Read();


            preparing = true;
            active = true;
            waitingForEnd = false;
        }

        /// <summary>
        /// Starts playback and resets both light levels, so the spotlight fades in again from dark.
        /// </summary>
        public void Play()
        {
            guitarMgr.Play();

            brite = 0;
            spotLight = 0;
        }

        /// <summary>
        /// Only pauses a running song, and keeps the moment of pausing so Resume can pass on the
        /// paused span.
        /// </summary>
        public void Pause()
        {
            if (active == true)
            {
                if (guitarMgr.playing)
                {
                    pauseTime = DateTime.UtcNow.Ticks;
                    guitarMgr.Pause();
                }
            }
        }

        public void Resume()
        {
            if (active == true)
            {
                if (guitarMgr.paused)
                {
                    // DateTime ticks are 100-nanosecond units, so one second of pause gives a diff
                    // of 10,000,000.
                    long diff = DateTime.UtcNow.Ticks - pauseTime;
                    guitarMgr.Resume(diff);
                }
            }
        }

        /// <summary>
        /// Runs one frame in one of three states: preparing, winding down after the song ends, or
        /// playing.
        /// </summary>
        public void Update()
        {
            if (preparing)
            {
                if (guitarMgr.GetReady() == true)
                {
                    preparing = false;


                    // Clears playing right before Play, so Play is called with the song marked as
                    // not yet playing.
                    guitarMgr.playing = false;
                    guitarMgr.Play();

                    // With two players both tracks start; otherwise only track 0 starts and track
                    // 1 is switched off, so later loops and Draw ignore it.
                    if (Game1.GetPlayers() == 2)
                    {
                        playerSolo[0].Init();
                        playerSolo[1].Init();
                    }
                    else
                    {
                        playerSolo[0].Init();
                        playerSolo[1].active = false;
                    }
                }
            }
            else
            {
                if (waitingForEnd)
                {
                    // Each active player gets EndSolo every frame of the wind-down, not just once.
                    for (int i = 0; i < playerSolo.Length; i++)
                    {
                        if (playerSolo[i].active)
                        {
                            playerSolo[i].EndSolo(guitarMgr);
                        }
                    }

                    // Brings brite back toward 0 and the spotlight toward dark at twice its
                    // fade-in rate, with lights and pose held at their defaults.
                    if (brite < 0)
                    {
                        brite += FMan.frameTime;
                    }

                    if (spotLight > 0)
                    {
                        spotLight -= FMan.frameTime * 2;
                    }

                    currentLights = GuitarEdit.guitar.Node.Event.NoLights;
                    currentPose = GuitarEdit.guitar.Node.Event.Pose1;

                }
                else
                {
                    // Beat position before this frame's update, kept so the particle code can tell
                    // when a beat subdivision has been crossed; with currentTime 3 and bpm 120 it
                    // is 3 / 30 * 120 = 12.
                    float lastBeat = (guitarMgr.currentTime / 30) * guitarMgr.bpm;
                    cheeseFactor = 0.998f;


                    guitarMgr.Update();
                    // Shrinks the time Update produced by 0.2%, so a clock at 10.0 becomes 9.98;
                    // every beat value below is based on the shrunken time.
                    guitarMgr.currentTime *= cheeseFactor;

                    // While any lighting event is on, brite sinks by frameTime per frame until it
                    // passes -0.25; the check comes before the step, so it can end slightly below
                    // that.
                    if (currentLights != GuitarEdit.guitar.Node.Event.NoLights)
                    {
                        if (brite > -0.25f)
                        {
                            brite -= FMan.frameTime;
                        }
                    }
                    else
                    {
                        if (brite < 0)
                        {
                            brite += FMan.frameTime;
                        }
                    }

                    // The spotlight grows by a fifth of frameTime per frame, so it needs frameTime
                    // totals adding up to 5 to go from 0 to 1.
                    if (spotLight < 1)
                    {
                        spotLight += FMan.frameTime * 0.2f;
                    }

                    for (int i = 0; i < playerSolo.Length; i++)
                    {
                        if (playerSolo[i].active)
                        {
                            playerSolo[i].Update(guitarMgr, currentPose);
                        }
                    }

                    // On the frame the song ends, each active player is finished and the state
                    // moves to the wind-down.
                    if (guitarMgr.GetDone())
                    {
                        waitingForEnd = true;

                        for (int i = 0; i < playerSolo.Length; i++)
                        {
                            if (playerSolo[i].active)
                            {
                                playerSolo[i].Finish();

                                // The pass test uses player 0's ratio: 6 hits and 4 misses give
                                // 0.6 and set the flag. With no hits or misses the float division
                                // is 0/0, which is NaN, so the comparison is false and no flag is
                                // set.
                                if (((float)playerSolo[0].hitCount / ((float)playerSolo[0].hitCount + (float)playerSolo[0].missedCount)) >= 0.6f)
                                {
                                    Game1.gameMap.CurMap().scriptMgr.SetFlag("guitarpass");
                                }
                            }
                        }
                    }

                    // Beat position after this frame's update, used for event lookup, beat pulses
                    // and particle timing.
                    float beatTime = (guitarMgr.currentTime / 30) * guitarMgr.bpm;

                    // Scans every event node, and the last node in array order whose beat has
                    // already passed sets the lights; if no node has passed yet, the previous
                    // value stays.
                    for (int i = 0; i < guitarMgr.nodeRow[GuitarMgr.ROW_EVENTS].nodeCount; i++)
                    {
                        if (beatTime > guitarMgr.nodeRow[GuitarMgr.ROW_EVENTS].node[i].beats)
                        {
                            currentLights = guitarMgr.nodeRow[GuitarMgr.ROW_EVENTS].node[i].eventType;
                        }
                    }

                    // Same scan for poses, so currentPose follows the last passed pose node in
                    // array order.
                    for (int i = 0; i < guitarMgr.nodeRow[GuitarMgr.ROW_POSES].nodeCount; i++)
                    {
                        if (beatTime > guitarMgr.nodeRow[GuitarMgr.ROW_POSES].node[i].beats)
                        {
                            currentPose = guitarMgr.nodeRow[GuitarMgr.ROW_POSES].node[i].eventType;
                        }
                    }

                    if (currentLights != GuitarEdit.guitar.Node.Event.NoLights)
                    {
                        // Fractional part of the beat; during the first tenth of each beat it is
                        // added to brite, so beat 12.05 adds 0.05.
                        float fma = (beatTime - (int)beatTime);
                        if (fma < 0.1f)
                        {
                            brite += fma;
                        }
                    }

                    switch (currentLights)
                    {
                        case GuitarEdit.guitar.Node.Event.BlueSparks:
                            // Fires when the beat crosses a 1/30-beat boundary between the two
                            // readings, so it spawns about thirty bursts per beat.
                            if ((int)((lastBeat * 30)) != (int)((beatTime * 30)))
                            {
                                // The screen's top-left and bottom-right corners are passed
                                // through GetRealLoc; the bursts start at the bottom corner's Y.
                                Vector2 topCorner = ScrollManager.GetRealLoc(new Vector2(0, 0));
                                Vector2 botCorner = ScrollManager.GetRealLoc(ScrollManager.screenSize);

                                // i runs from 1 to 7, so seven sprites sit at 1/8 to 7/8 of the
                                // width between the two corners, leaving out both edges.
                                for (int i = 1; i < 8; i++)
                                {
                                    Game1.spriteMan.AddSprite(0,
                                        new Vector2((botCorner.X - topCorner.X) * i / 8 + topCorner.X, botCorner.Y),
                                        Rand.GetRandomVec2(-100, 100, -900, -600), 1.0f, 0, 0);
                                }
                            }
                            break;
                        case GuitarEdit.guitar.Node.Event.Fire:
                            // Same scheme for Fire, but on 1/20-beat boundaries, with sprite type
                            // 16, smaller and random sizes, and a narrower upward speed range.
                            if ((int)((lastBeat * 20)) != (int)((beatTime * 20)))
                            {
                                Vector2 topCorner = ScrollManager.GetRealLoc(new Vector2(0, 0));
                                Vector2 botCorner = ScrollManager.GetRealLoc(ScrollManager.screenSize);

                                for (int i = 1; i < 8; i++)
                                {
                                    Game1.spriteMan.AddSprite(16,
                                        new Vector2((botCorner.X - topCorner.X) * i / 8 + topCorner.X, botCorner.Y),
                                        Rand.GetRandomVec2(-100, 100, -800, -700), Rand.GetRandomFloat(0.5f, 0.8f), 0, 0);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the solo: reports accuracy to the HUD when the solo is active, then empties every
        /// guitar or violin character's amp whether or not it was active.
        /// </summary>
        public void Finish()
        {
            if (active)
            {
                // Clears the flag on Game1.soloMgr, not on this instance directly.
                Game1.soloMgr.active = false;
                // In the co-op campaign the host reports player 0, a client reports player 1, and
                // a game that is neither reports both ratios; every other track reports player 0
                // only. A player with no hits or misses gives 0/0, which is NaN.
                if(Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN)
                {
                    if (Game1.netSession.IsHost())
                    {
                        Game1.hud.DoGuitar((float)playerSolo[0].hitCount / (float)(playerSolo[0].hitCount + playerSolo[0].missedCount));
                    }
                    else if (Game1.netSession.IsClient())
                    {
                        Game1.hud.DoGuitar((float)playerSolo[1].hitCount / (float)(playerSolo[1].hitCount + playerSolo[1].missedCount));
                    }
                    else
                    {
                        Game1.hud.DoGuitar((float)playerSolo[0].hitCount / (float)(playerSolo[0].hitCount + playerSolo[0].missedCount),
                            (float)playerSolo[1].hitCount / (float)(playerSolo[1].hitCount + playerSolo[1].missedCount));
                    }
                }
                else
                {
                    Game1.hud.DoGuitar((float)playerSolo[0].hitCount / (float)(playerSolo[0].hitCount + playerSolo[0].missedCount));
                }
            }

            // Every existing character whose meta marks it as guitar or violin gets the same
            // "ampempty" animation.
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists)
                {
                    if (Game1.character[i].GetMeta().isGuitar)
                    {
                        Game1.character[i].charAnim.SetAnim("ampempty", Game1.character[i].charUpdate);
                    }

                    if (Game1.character[i].GetMeta().isViolin)
                    {
                        Game1.character[i].charAnim.SetAnim("ampempty", Game1.character[i].charUpdate);
                    }
                }
            }
            Game1.levelMgr.guitarEmpty = true;
        }


        /// <summary>
        /// Draws the additive light rows and spotlight under one batch, ends it, then hands over to
        /// each active player's own draw.
        /// </summary>
        public void Draw(SpriteBatch sprite, int threedee)
        {
            SpriteTools.BeginAdditive();

            // Back row of eight beams below the screen, spaced at i/7 of the width so the first
            // and last sit exactly on the left and right edges.
            switch (currentLights)
            {
                case GuitarEdit.guitar.Node.Event.Fire:
                case GuitarEdit.guitar.Node.Event.BlueSparks:
                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i)/7) * ScrollManager.screenSize.X;
                        float beat = (guitarMgr.currentTime / 30) * guitarMgr.bpm;
                        // Every quarter beat, the bright beams switch between even and odd; at
                        // beat 2.3, (int)9.2 is 9, which is odd, so the odd beams get 1.0 and the
                        // even ones 0.1.
                        float fade = ((int)(beat * 4) % 2 == i % 2) ? 1.0f : 0.1f;

                        // The rotation of -1.57 points the beam straight up, and the cosine term
                        // sways it by up to 0.3 either way, with each beam offset in phase by i.
                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 400),
                            new Rectangle(0, 256, 384, 192), new Color(fade, fade, fade, 0.6f),
                            -1.57f + (float)Math.Cos(i * 2.7f + guitarMgr.currentTime * 3) * 0.3f, new Vector2(32, 96), new Vector2(3, 1.2f),
                            SpriteEffects.None, 1);
                    }
                    break;
                case GuitarEdit.guitar.Node.Event.WhiteLights:
                case GuitarEdit.guitar.Node.Event.RedLights:
                case GuitarEdit.guitar.Node.Event.BlueLights:

                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i) / 7) * ScrollManager.screenSize.X;
                        float beat = (guitarMgr.currentTime / 30) * guitarMgr.bpm;

                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 400),
                            new Rectangle(0, 256, 384, 192), new Color(1.0f, 1.0f, 1.0f, 0.5f),
                            -1.57f + (float)Math.Cos(i * 2.7f + guitarMgr.currentTime * 2.5f) * 0.3f, new Vector2(32, 96), new Vector2(2, 1),
                            SpriteEffects.None, 1);

                    }
                    break;
            }

            // Spotlight from above and right of centre, angled at about 2.07, with a warm tint
            // whose alpha is spotLight, so it appears and fades with that value.
            sprite.Draw(Game1.spritesTex, new Vector2(ScrollManager.screenSize.X / 2 + 250, -100),
                new Rectangle(0, 256, 384, 192), new Color(1.0f, 0.9f, 0.8f, spotLight),
                1.57f + 0.5f, new Vector2(32, 96), new Vector2(3, 1.5f),
                SpriteEffects.None, 1);


            // Front row, drawn 300 units higher than the back row with a slower, different sway;
            // NoLights, or any event not listed, draws neither row.
            switch (currentLights)
            {
                case GuitarEdit.guitar.Node.Event.BlueLights:
                case GuitarEdit.guitar.Node.Event.BlueSparks:
                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i)/7) * ScrollManager.screenSize.X;

                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 100),
                            new Rectangle(0, 256, 384, 192), new Color(0.1f, 0.1f, 1.0f, 0.65f),
                            -1.57f + (float)Math.Cos(i * 1.7f + guitarMgr.currentTime * 2) * 0.3f, new Vector2(32, 96), new Vector2(3, 1.2f),
                            SpriteEffects.None, 1);
                    }
                    break;
                case GuitarEdit.guitar.Node.Event.WhiteLights:
                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i) / 7) * ScrollManager.screenSize.X;

                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 100),
                            new Rectangle(0, 256, 384, 192), new Color(1.0f, 1.0f, 1.0f, 0.5f),
                            -1.57f + (float)Math.Cos(i * 1.7f + guitarMgr.currentTime * 2) * 0.3f, new Vector2(32, 96), new Vector2(3, 1.2f),
                            SpriteEffects.None, 1);
                    }
                    break;
                // Strobe uses the same quarter-beat even/odd switch as the back row.
                case GuitarEdit.guitar.Node.Event.StrobeLights:
                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i) / 7) * ScrollManager.screenSize.X;
                        float beat = (guitarMgr.currentTime / 30) * guitarMgr.bpm;
                        float fade = ((int)(beat * 4) % 2 == i % 2) ? 1.0f : 0.1f;

                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 100),
                            new Rectangle(0, 256, 384, 192), new Color(fade, fade, fade, 0.6f),
                            -1.57f + (float)Math.Cos(i * 1.7f + guitarMgr.currentTime * 2) * 0.3f, new Vector2(32, 96), new Vector2(3, 1.2f),
                            SpriteEffects.None, 1);
                    }
                    break;
                case GuitarEdit.guitar.Node.Event.RedLights:
                case GuitarEdit.guitar.Node.Event.Fire:
                    for (int i = 0; i < 8; i++)
                    {
                        float x = ((float)(i) / 7) * ScrollManager.screenSize.X;

                        sprite.Draw(Game1.spritesTex, new Vector2(x, ScrollManager.screenSize.Y + 100),
                            new Rectangle(0, 256, 384, 192), new Color(1.0f, 0.2f, 0.0f, 0.6f),
                            -1.57f + (float)Math.Cos(i * 1.7f + guitarMgr.currentTime * 2) * 0.3f, new Vector2(32, 96), new Vector2(3, 1.2f),
                            SpriteEffects.None, 1);
                    }
                    break;

            }

            // Ends the additive batch before the player draws, which are called with the same
            // SpriteBatch.
            sprite.End();

            for (int i = 0; i < playerSolo.Length; i++)
            {
                if (playerSolo[i].active)
                {
                    playerSolo[i].Draw(sprite, guitarMgr, i, threedee);
                }
            }
        }

        /// <summary>
        /// Only clears active; the loaded song, light state and player tracks stay as they were
        /// until the next Init.
        /// </summary>
        internal void Reset()
        {
            active = false;
        }
    }
}
