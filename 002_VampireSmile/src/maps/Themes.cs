/*
 * Turns the current map's theme and the live game state into the look and music of a frame.
 * GetBackground maps the theme to one of the BG_ ids, and the map's lichFreakoutMode overrides it.
 * UpdateColors reads transition frames, the character array, kill brightness, map flags, arcade
 * mode and difficulty. It writes shared static settings: GameRender filter, bloom and
 * fading-background values, the five layer colors of the current map, QuakeManager and
 * Music.track. It works in stages (resets, a per-theme switch, then overrides), so a later stage
 * wins over an earlier one. The ColorK helpers scale a base RGB by a brightness factor, and three
 * of them ease that factor for layers 0 to 2.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.gameRender;
using IxdaRo.audio;
using IxdaRo.director;
using IxdaRo.maps;
using IxdaRo;
using IxdaRo.arcade;
using IxdaRo.levels;
using IxdaRo.player;
using IxdaRo.chars;
using IxdaRo.eightbit;

namespace IxdaRo.maps
{
    /// <summary>
    /// Both methods switch on theme. One check in UpdateColors reads Game1.gameMap.theme.theme
    /// instead of this.theme, so the two agree only when this object is the map's own theme
    /// instance.
    /// </summary>
    public class Themes
    {
        /// <summary>
        /// Every value except Ascent has a case in the UpdateColors switch. Under Ascent the switch
        /// writes nothing, so music, the t and b offsets, bloom val and alpha, and layer colors get
        /// no theme values before the later overrides. In GetBackground, Marble, BigCloset, Ascent,
        /// Lift and Judge have no case and fall to BG_NORMAL.
        /// </summary>
        public enum ThemeType { Marble, Asylum, Prison, Escape, Moon, Moondoors, MarbleMoon, Lobby, LobbyChute, Closet, PrisonOut, BigCloset, Crypt, MoonDark, Dark, Descent, Ascent, Swamp, Tank, Elite, EliteLobby, Lift, EliteDark, Aquarium, EliteDarkQuiet, Rush, GearCloset, Dish, Final, MapRoom, Cache, TankBrite, FishlessAquarium, Terror, Church, Judge, EscapeOut };
        /// <summary>
        /// Background ids returned by GetBackground. The numbers do not follow declaration order
        /// (BG_NORMAL is 1, BG_ORBITING is 2), so compare them by name rather than by position.
        /// </summary>
        public const int BG_BLACK = 0, BG_ORBITING = 2, BG_NORMAL = 1, BG_HAZY = 3, BG_DARK = 4, BG_SWAMP = 5, BG_AQUARIUM = 6, BG_GRAY = 7, BG_FINAL = 8, BG_BRIGHT = 9, BG_HAZY_DARK = 10;

        /// <summary>
        /// theme picks the branch in both switches below; nothing in this class assigns it.
        /// </summary>
        public ThemeType theme, pTheme;
        /// <summary>
        /// Cleared at the start of every UpdateColors call, menu or gameplay. It is set true when
        /// any existing bad-guy character's meta has nomusic, even an inactive one. It is also set
        /// under the Prison theme when there is no alert and the scene manager is not playing or is
        /// showing an overlay. UpdateColors does not read it after setting it.
        /// </summary>
        public bool quiet;

        /// <summary>
        /// Returns a BG_ id for the current theme. The map's lichFreakoutMode is checked first and
        /// yields BG_SWAMP whatever the theme is. For example, Tank gives BG_HAZY_DARK (10), Cache
        /// and Church give BG_BLACK (0), and a theme without a case gives BG_NORMAL (1).
        /// </summary>
        public int GetBackground()
        {
            if (Game1.gameMap.lichFreakoutMode)
                return BG_SWAMP;

            switch (theme)
            {
                // Cache and Church return the same BG_BLACK as the larger group further down, so
                // listing them in their own case does not change the result.
                case ThemeType.Cache:
                case ThemeType.Church:
                    return BG_BLACK;
                case ThemeType.MapRoom:
                    return BG_BRIGHT;
                case ThemeType.Aquarium:
                case ThemeType.FishlessAquarium:
                    return BG_AQUARIUM;
                case ThemeType.Asylum:
                case ThemeType.Moondoors:
                case ThemeType.Lobby:
                case ThemeType.LobbyChute:
                case ThemeType.Closet:
                case ThemeType.MoonDark:
                case ThemeType.Elite:
                case ThemeType.EliteLobby:
                case ThemeType.EliteDark:
                case ThemeType.EliteDarkQuiet:
                case ThemeType.Rush:
                case ThemeType.Dish:
                    return BG_BLACK;
                case ThemeType.Final:
                    return BG_FINAL;
                case ThemeType.GearCloset:
                case ThemeType.Terror:
                    return BG_GRAY;
                case ThemeType.Crypt:
                    return BG_DARK;
                case ThemeType.Prison:
                case ThemeType.Escape:
                case ThemeType.PrisonOut:
                case ThemeType.EscapeOut:
                    return BG_ORBITING;
                case ThemeType.Moon:
                case ThemeType.MarbleMoon:
                case ThemeType.Dark:
                case ThemeType.Descent:
                case ThemeType.TankBrite:
                    return BG_HAZY;
                case ThemeType.Tank:
                    return BG_HAZY_DARK;
                case ThemeType.Swamp:
                    return BG_SWAMP;
                // Reached by Marble, BigCloset, Ascent, Lift and Judge.
                default:
                    return BG_NORMAL;
            }
        }
        /// <summary>
        /// Multiplies each channel by k and forces alpha to 1, with no remapping of k. UpdateColors
        /// uses it for layers 3 and 4, so a k of 0.5 halves them: a base of 0.05 becomes 0.025. The
        /// difficulty block, the Prison alert and the Dish blue light also use it for layers 0 to
        /// 2, which bypasses the easing the other helpers apply.
        /// </summary>
        public Color ColorK(float r, float g, float b, float k)
        {
            return new Color(r * k, g * k, b * k, 1);
        }
        /// <summary>
        /// Same scaling as ColorK, but k comes straight from the kill manager's adjusted
        /// brightness. That is the value UpdateColors starts useBright from, before applying its
        /// magic and transition dimming.
        /// </summary>
        public Color ColorKBG(float r, float g, float b)
        {
            float k = Game1.killManager.GetAdjustedKillBrite();
            return new Color(r * k, g * k, b * k, 1);
        }
        /// <summary>
        /// Same arithmetic as ColorK: every channel times k, alpha 1, and k used as given.
        /// </summary>
        public Color ColorK3(float r, float g, float b, float k)
        {

            return new Color(r * k, g * k, b * k, 1);
        }
        /// <summary>
        /// Remaps k from 0..1 onto 0.25..1 before scaling, so the color never drops below a quarter
        /// of its base. With k 0, a base of 0.6 gives 0.15. With k 0.5 the factor is 0.625, and 0.6
        /// becomes 0.375. UpdateColors uses it for layer 0.
        /// </summary>
        public Color ColorK2(float r, float g, float b, float k)
        {
            k = 0.25f + k * 0.75f;
            return new Color(r * k, g * k, b * k, 1);
        }

        /// <summary>
        /// Remaps k onto 0.5..1. With k 0 the base is halved; with k 0.5 the factor is 0.75, so a
        /// base of 0.8 becomes 0.6. UpdateColors uses it for layer 1, which therefore dims less
        /// than layer 0 and more than layer 2 when useBright falls.
        /// </summary>
        public Color ColorK1(float r, float g, float b, float k)
        {
            k = 0.5f + k * 0.5f;
            return new Color(r * k, g * k, b * k, 1);
        }

        /// <summary>
        /// Remaps k onto 0.75..1. With k 0 three quarters of the base remain; with k 0.5 the factor
        /// is 0.875, so a base of 1 becomes 0.875. UpdateColors uses it for layer 2, the eased
        /// layer that loses least when useBright drops.
        /// </summary>
        public Color ColorK0(float r, float g, float b, float k)
        {
            k = 0.75f + k * 0.25f;
            return new Color(r * k, g * k, b * k, 1);
        }

        /// <summary>
        /// First it detects enemies and bosses, then exits early in the menu, then applies the
        /// per-theme presets. After that come overrides for dying, crazy transitions, background
        /// refraction, bead theme, zombies, bosses, eight-bit mode, arcade, slow motion, magic
        /// tint, lich mode, difficulty, red light and transition bloom. Each later step overwrites
        /// or adds to what earlier ones wrote, so moving a block changes which setting wins. It
        /// indexes Game1.character[0] and [1], so the array needs at least two entries.
        /// </summary>
        public void UpdateColors()
        {

            quiet = false;

            // kf is a transition factor from the transition manager. It is 0 when neither frame is
            // positive. Otherwise it is inFrame when inFrame exceeds outFrame, or else 1 minus
            // outFrame. For example, inFrame 0.3 with outFrame 0 gives 0.3, and inFrame 0 with
            // outFrame 0.2 gives 0.8. It feeds the gray adjustment near the end.
            float kf = 0;
            if (Game1.transMgr.inFrame > 0 || Game1.transMgr.outFrame > 0)
            {
                kf = Game1.transMgr.inFrame > Game1.transMgr.outFrame ? Game1.transMgr.inFrame : (1 - Game1.transMgr.outFrame);
            }


            // One pass over all characters sets two flags. enemyExists needs an existing BadGuys
            // member that is not inactive, not flagged nomusic in its update state, and not a box.
            // bossExists also needs meta isBoss with neither nobossmusic nor nomusic set. Any
            // existing bad guy whose meta has nomusic raises quiet, whether or not it counts as an
            // enemy.
            bool enemyExists = false, bossExists = false;
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists && Game1.character[i].team == Character.Team.BadGuys)
                {
                    if (!Game1.character[i].charUpdate.inactive && !Game1.character[i].charUpdate.nomusic && !Game1.character[i].GetMeta().isBox)
                    {
                        enemyExists = true;

                        if (Game1.character[i].GetMeta().isBoss && !Game1.character[i].GetMeta().nobossmusic && !Game1.character[i].GetMeta().nomusic && !Game1.character[i].charUpdate.nomusic)
                        {
                            bossExists = true;
                        }
                    }

                    if (Game1.character[i].GetMeta().nomusic)
                    {
                        quiet = true;
                    }

                }
            }

            // After this point nothing sets enemyExists back to true. Bucket-kill mode therefore
            // makes the theme switch pick its no-enemy track and makes arcade modes use
            // MUSIC_PULSE.
            if (Game1.gameMap.bucketKillMode)
                enemyExists = false;


            // Outside arcade mode, a positive red-light value or the redlights flag also clears
            // enemyExists. In arcade modes the red lights leave it alone, which matters for the
            // arcade track choice later.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off)
            {
                if (Game1.gameMap.redLightval > 0 || Game1.gameMap.redlights)
                    enemyExists = false;
            }

            // brite starts each call at 0, so themes that do not set it, such as Prison, Asylum or
            // Swamp, begin from a neutral value. The slow-motion and red-light steps later add to
            // it.
            GameRender.filterRender.brite = 0;
            // The two practice tracks named here also clear enemyExists, so their themes stay on
            // the calm track.
            if (Game1.levelMgr.currentTrack == LevelManager.DISH_PRACTICE || Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE)
                enemyExists = false;


            // In the menu the method sets a fixed muted filter with a slightly random gray and
            // bloom, then returns. It skips the layer colors, character brightness and every later
            // override. While the menu is paused Music.track is left unchanged, so the running
            // track keeps playing; otherwise the track becomes MUSIC_DARK.
            if (GameState.state == GameState.State.Menu)
            {
                if (Game1.menuMgr.pauseMode == false)
                    Music.track = Music.MUSIC_DARK;

                GameRender.filterRender.tR = -0.1f;
                GameRender.filterRender.tG = -0.1f;
                GameRender.filterRender.tB = -0.2f;

                GameRender.filterRender.bR = 0;
                GameRender.filterRender.bG = -0.1f;
                GameRender.filterRender.bB = 0;

                GameRender.filterRender.burn = 0.5f;
                GameRender.filterRender.gray = Rand.GetRandomFloat(0, 0.1f);

                GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                return;
            }

            // Gameplay baseline before the theme switch. Every theme case sets burn again. sat
            // stays 0.1 unless Moondoors, Dark, Terror, Descent or Swamp assign it, or the dying
            // step scales it. charBrite is reassigned from the kill value a few steps later.
            GameRender.filterRender.charBrite = 0.8f;
            GameRender.filterRender.burn = 0.1f;

            GameRender.bloomRender.sat = 0.1f;


            // useBright starts from the kill manager's adjusted brightness. It is the k passed to
            // the layer color helpers below, so dimming it darkens every map layer at once.
            float useBright = Game1.killManager.GetAdjustedKillBrite();
            bool useBlueScale = false;
            float colorScaleAdd = 0;
            // Checks the first two character slots for active magic. val is 1 minus magic, floored
            // at 0.3. While magicOut is positive, val is raised by 1 minus magicOut and capped at
            // 1. Example: magic 0.9 gives 0.1, floored to 0.3; magicOut 0.6 adds 0.4 for 0.7.
            // useBright is then multiplied by 0.7 and colorScaleAdd becomes 0.3. Both slots
            // multiply useBright, but colorScaleAdd keeps the last magic slot's value.
            for (int i=0;i<2;i++)
            {
                if (Game1.character[i].exists && Game1.character[i].charUpdate.magic > 0)
                {
                    float val = Game1.character[i].charUpdate.magic;

                    val = 1 - val;
                    if (val < 0.3f)
                        val = 0.3f;

                    if (Game1.character[i].charUpdate.magicOut > 0)
                    {
                        val += 1 - Game1.character[i].charUpdate.magicOut;
                        if (val > 1)
                            val = 1;
                    }

                    useBright *= val;

                    colorScaleAdd = 1 - val;
                    // A Dish meta on a magic slot makes the late magic tint add to bG instead of
                    // bR.
                    if (Game1.character[i].GetMeta().isDish)
                    {
                        useBlueScale = true;
                    }
                }
            }


            // The fading-background settings are reset on every gameplay call. A theme that does
            // not set them gets mode None, contrast 1 and brite 0.
            GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.None;
            GameRender.fadingBackgroundContrast = 1;
            GameRender.fadingBackgroundBrite = 0;


            // Character brightness rises with the kill value. Cache, Rush, Final, Crypt, Moon,
            // MoonDark, Terror, Tank and TankBrite replace it with a fixed number, and Aquarium
            // lowers it further as goryoAlpha rises.
            GameRender.filterRender.charBrite = 0.85f + Game1.killManager.killVal;

            // Feedback mode is off unless Final, Dish, EscapeOut or the DIFFICULTY_PRETTYPRINCESS
            // block turns it on. The Contrast bead theme turns it back off, but the difficulty
            // block runs later and wins.
            GameRender.feedbackMode = false;
            // Most cases follow one pattern. They pick a track (usually MUSIC_PULSE, upgraded when
            // enemyExists is true), then set the t and b channel offsets, burn, gray and bloom,
            // then the layer colors. Layer 0 usually goes through ColorK2, layer 1 through
            // ColorK1, layer 2 through ColorK0, and layers 3 and 4 through plain ColorK, so a
            // lower useBright hits layer 0 hardest of the three eased layers. The small Rand
            // ranges make these values jitter slightly on every call.
            switch (theme)
            {
                case ThemeType.Lobby:
                case ThemeType.LobbyChute:

                    // The Lobby themes switch to MUSIC_STEADY rather than MUSIC_MONSTER when an
                    // enemy is present, which keeps them out of the later zombie-track swap.
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_STEADY;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = 0.0f;

                    GameRender.filterRender.bR = 0.1f;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = 0.1f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;

                    break;

                case ThemeType.Church:

                    // Church uses the same calm and enemy tracks as the lobby, with a warmer t
                    // offset and a stronger bloom val than the lobby preset.
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_STEADY;

                    GameRender.filterRender.tR = 0.2f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.3f;

                    // Church turns on fog, glows and ashes on the map. Elsewhere in this method,
                    // only the DIFFICULTY_PRETTYPRINCESS block touches those flags: it clears fog
                    // and ashes and sets glows.
                    Game1.gameMap.fog = true;
                    Game1.gameMap.glows = true;
                    Game1.gameMap.ashes = true;

                    GameRender.filterRender.bR = 0.0f;
                    GameRender.filterRender.bG = -0.2f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.015f, 0.016f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;

                case ThemeType.Elite:
                case ThemeType.EliteLobby:
                    // Elite and EliteLobby share the lobby's layer bases and b offsets, but they
                    // use MUSIC_MONSTER with enemies and a blue-leaning t offset.
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = 0.1f;

                    GameRender.filterRender.bR = 0.1f;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = 0.1f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);


                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;


                    break;

                // MapRoom keeps the lobby layer bases with a magenta-leaning t offset and a green
                // b offset; GetBackground pairs it with BG_BRIGHT.
                case ThemeType.MapRoom:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0.1f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = 0.1f;

                    GameRender.filterRender.bR = 0.0f;
                    GameRender.filterRender.bG = 0.1f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;


                    break;
                // Cache gives layers 0 to 2 the same 0.6 base, so they differ only through the
                // ColorK2, ColorK1 and ColorK0 easing when useBright is below 1. It also raises
                // fading contrast to 1.5 and fixes charBrite at 0.7.
                case ThemeType.Cache:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0.2f;
                    GameRender.filterRender.tG = 0.3f;
                    GameRender.filterRender.tB = 0.25f;

                    GameRender.filterRender.bR = -0.3f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = -0.1f;


                    GameRender.filterRender.burn = 0.75f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.006f, 0.007f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    GameRender.fadingBackgroundContrast = 1.5f;
                    GameRender.fadingBackgroundBrite = 0.1f;
                    GameRender.filterRender.charBrite = 0.7f;


                    break;
                // Rush darkens the layer bases to 0.2, 0.4 and 0.8, lifts the global brite to 0.1
                // and fixes charBrite at 0.5, so the background sits dark while the frame stays
                // lifted.
                case ThemeType.Rush:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0.18f;
                    GameRender.filterRender.tG = 0.1f;
                    GameRender.filterRender.tB = 0.1f;

                    GameRender.filterRender.bR = 0.1f;
                    GameRender.filterRender.bG = 0.1f;
                    GameRender.filterRender.bB = 0.15f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.2f, 0.2f, 0.2f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.4f, 0.4f, 0.4f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0.1f;
                    GameRender.filterRender.charBrite = 0.5f;

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    break;
                case ThemeType.Final:

                    // Final ignores enemyExists and plays MUSIC_FINAL, falling back to MUSIC_PULSE
                    // while MainPlayer.uberDyingFrame is positive. The boss override later skips
                    // Final, so a boss here does not switch the track to MUSIC_BOSS.
                    Music.track = Music.MUSIC_FINAL;
                    if (MainPlayer.uberDyingFrame > 0)
                        Music.track = Music.MUSIC_PULSE;

                    GameRender.feedbackMode = true;
                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.4f;
                    GameRender.filterRender.tB = -0.5f;

                    GameRender.filterRender.bR = 0.5f;
                    GameRender.filterRender.bG = 0.1f;
                    GameRender.filterRender.bB = 0.1f;

                    GameRender.filterRender.burn = 0.85f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.0075f, 0.0076f);
                    // Bloom alpha starts at 0 here, so in Final any bloom comes from the later
                    // additive steps, such as the crazy transitions.
                    GameRender.bloomRender.alpha = 0;

                    // During the crazy in-transition, useBright is scaled by five minus the frame,
                    // over five. The b offsets move in proportion to the frame; at frame 5 they
                    // reach 0, 0 and 0.2, and useBright reaches 0. The scaled useBright also
                    // reaches the layer colors set later by the lich and difficulty blocks in this
                    // call.
                    if (Game1.gameMap.CrazyTransitionInFrame > 0)
                    {
                        useBright *= (5 - Game1.gameMap.CrazyTransitionInFrame) / 5;

                        GameRender.filterRender.bR -= 0.5f * Game1.gameMap.CrazyTransitionInFrame / 5;
                        GameRender.filterRender.bG -= 0.1f * Game1.gameMap.CrazyTransitionInFrame / 5;
                        GameRender.filterRender.bB += 0.1f * Game1.gameMap.CrazyTransitionInFrame / 5;
                    }

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.2f, 0.2f, 0.2f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.4f, 0.4f, 0.4f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;
                    // charBrite is fixed at 0.85 here, ignoring the kill value. During the
                    // in-transition it fades by the same five-minus-frame-over-five factor as
                    // useBright.
                    GameRender.filterRender.charBrite = 0.85f;
                    if (Game1.gameMap.CrazyTransitionInFrame > 0)
                        GameRender.filterRender.charBrite *= (5 - Game1.gameMap.CrazyTransitionInFrame) / 5;

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;


                    break;
                // EliteDark and EliteDarkQuiet share one preset with dark layer bases of 0.1, 0.2
                // and 0.6; nothing in this method treats the two differently.
                case ThemeType.EliteDark:
                case ThemeType.EliteDarkQuiet:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = 0.0f;

                    GameRender.filterRender.bR = 0.0f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0.0f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.1f, 0.1f, 0.1f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.2f, 0.2f, 0.2f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;



                    break;
                case ThemeType.Lift:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    // amt ramps the lift effect from 0 to 1 as liftFrame goes from 0 to 40, and
                    // holds at 1 beyond that. At amt 0, tB and bB sit at -0.1 and layer 2's base
                    // is 0.5. At amt 1 both offsets reach 0 and the base reaches 1.
                    float amt = Game1.gameMap.liftFrame / 40;
                    if (amt > 1)
                        amt = 1;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.1f + amt * 0.1f;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = -0.1f + amt * 0.1f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.5f + amt * 0.5f, 0.5f + amt * 0.5f, 0.5f + amt * 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0;
                    // Lift uses the LowLevels fading background with a slight contrast of 1.2 and
                    // brite 0.1 instead of the MidLevelsHeavy mode most themes use.
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.LowLevels;
                    GameRender.fadingBackgroundBrite = 0.1f;
                    GameRender.fadingBackgroundContrast = 1.2f;

                    break;


                // MarbleMoon lowers brite to -0.2, darkening the whole frame on top of mid-gray
                // layer bases of 0.5, 0.7 and 0.8.
                case ThemeType.MarbleMoon:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = 0.0f;
                    GameRender.filterRender.bG = -0.05f;
                    GameRender.filterRender.bB = -0.1f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);



                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.5f, 0.5f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = -0.2f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;

                // Crypt tints layers 0 and 1 slightly green (the green base is 0.05 above red and
                // blue). It lowers brite to -0.15, fixes charBrite at 0.8 and uses a heavier bloom
                // val.
                case ThemeType.Crypt:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0.1f;
                    GameRender.filterRender.tB = 0;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = 0.1f;


                    GameRender.filterRender.burn = 0.65f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.008f, 0.009f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.5f, 0.51f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.3f, 0.35f, 0.3f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.55f, 0.6f, 0.55f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = -0.15f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    GameRender.fadingBackgroundBrite = 0.1f;
                    GameRender.fadingBackgroundContrast = 1.2f;

                    GameRender.filterRender.charBrite = 0.8f;



                    break;

                case ThemeType.Aquarium:
                case ThemeType.FishlessAquarium:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0.05f;
                    GameRender.filterRender.tB = 0.1f;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = 0.05f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.008f, 0.009f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.5f, 0.51f);

                    // inv is 1 minus goryoAlpha and scales layers 0 to 2 toward black as
                    // goryoAlpha rises, while the offsets lift and burn and charBrite drop. At
                    // goryoAlpha 0.5, layer 1's base becomes 0.275, 0.3 and 0.425, and burn falls
                    // from 0.5 to 0.45. At 1 the three eased layers are black. With goryoAlpha 0,
                    // inv is 1 and the block is skipped.
                    float inv = 1 - Game1.gameMap.goryoAlpha;
                    if (Game1.gameMap.goryoAlpha > 0)
                    {
                        GameRender.filterRender.tR += Game1.gameMap.goryoAlpha * 0.02f;
                        GameRender.filterRender.tG += Game1.gameMap.goryoAlpha * 0.02f;
                        GameRender.filterRender.tB += Game1.gameMap.goryoAlpha * 0.02f;

                        GameRender.filterRender.bR += Game1.gameMap.goryoAlpha * 0.12f;
                        GameRender.filterRender.bG += Game1.gameMap.goryoAlpha * 0.02f;
                        GameRender.filterRender.bB += Game1.gameMap.goryoAlpha * 0.02f;

                        GameRender.filterRender.burn -= Game1.gameMap.goryoAlpha * 0.1f;

                        GameRender.filterRender.charBrite -= Game1.gameMap.goryoAlpha * 0.2f;

                    }
                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.3f * inv, 0.35f * inv, 0.3f * inv, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.55f * inv, 0.6f * inv, 0.85f * inv, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.7f * inv, 0.75f * inv, 0.75f * inv, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0.1f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;





                    break;

                // Closet and BigCloset share a preset with near-neutral layer bases, stronger burn
                // 0.7, weaker bloom alpha and brite 0.1.
                case ThemeType.Closet:
                case ThemeType.BigCloset:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.15f;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = 0.05f;
                    GameRender.filterRender.bB = 0;



                    GameRender.filterRender.burn = 0.7f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.3f, 0.31f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.59f, 0.58f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = 0.1f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;
                // Dish plays MUSIC_DISTURBY whatever the enemy state and starts with burn 1 and
                // bloom alpha 0. goryoAlpha works as in Aquarium but more strongly: all six
                // offsets rise by 0.2 times it, and burn falls by half of it.
                case ThemeType.Dish:
                    GameRender.feedbackMode = true;
                    Music.track = Music.MUSIC_DISTURBY;
                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.15f;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;



                    GameRender.filterRender.burn = 1;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.009f, 0.01f);
                    GameRender.bloomRender.alpha = 0;

                    float inv2 = 1 - Game1.gameMap.goryoAlpha;
                    if (Game1.gameMap.goryoAlpha > 0)
                    {
                        GameRender.filterRender.tR += Game1.gameMap.goryoAlpha * 0.2f;
                        GameRender.filterRender.tG += Game1.gameMap.goryoAlpha * 0.2f;
                        GameRender.filterRender.tB += Game1.gameMap.goryoAlpha * 0.2f;

                        GameRender.filterRender.bR += Game1.gameMap.goryoAlpha * 0.2f;
                        GameRender.filterRender.bG += Game1.gameMap.goryoAlpha * 0.2f;
                        GameRender.filterRender.bB += Game1.gameMap.goryoAlpha * 0.2f;

                        GameRender.filterRender.burn -= Game1.gameMap.goryoAlpha * 0.5f;
                        GameRender.filterRender.gray = 5;

                    }

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f * inv2, 0.59f * inv2, 0.58f * inv2, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.6f * inv2, 0.58f * inv2, 0.56f * inv2, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1f * inv2, 0.975f * inv2, 0.95f * inv2, useBright);
                    // Layers 3 and 4 are also multiplied by goryoAlpha. With goryoAlpha 0 they are
                    // black, and at 1 they match the other themes, the reverse of how inv2 fades
                    // layers 0 to 2.
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright * Game1.gameMap.goryoAlpha);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright * Game1.gameMap.goryoAlpha);

                    GameRender.filterRender.brite = 0;
                    // In puppeteer mode this method advances the map's puppeteerFrame by
                    // FMan.frameTime and caps it at 1. The value grows with each call made while
                    // Dish is the theme. tR gains up to 0.4 from it.
                    if (Game1.gameMap.isPuppeteer)
                    {
                        if (Game1.gameMap.puppeteerFrame < 1)
                        {
                            Game1.gameMap.puppeteerFrame += FMan.frameTime;
                            if (Game1.gameMap.puppeteerFrame > 1)
                                Game1.gameMap.puppeteerFrame = 1;

                        }

                        GameRender.filterRender.tR += Game1.gameMap.puppeteerFrame * 0.4f;

                        // A positive actuallyBlueLightval shifts the t offsets toward blue. It
                        // also replaces layer 1 with an unremapped ColorK from a base reduced by
                        // the light value. At 0.2 the base is 0.4, 0.38 and 0.36, tR drops by 0.08
                        // and tB rises by 0.08.
                        if (Game1.gameMap.actuallyBlueLightval > 0)
                        {
                            GameRender.filterRender.tR -= Game1.gameMap.actuallyBlueLightval * 0.4f;
                            GameRender.filterRender.tG += Game1.gameMap.actuallyBlueLightval * 0.1f;
                            GameRender.filterRender.tB += Game1.gameMap.actuallyBlueLightval * 0.4f;

                            Game1.gameMap.CurMap().layer[1].color = ColorK(0.6f - Game1.gameMap.actuallyBlueLightval, 0.58f - Game1.gameMap.actuallyBlueLightval, 0.56f - Game1.gameMap.actuallyBlueLightval, useBright);
                        }
                    }
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;
                // GearCloset keeps layers 0 and 2 bright but drops layer 1 to a 0.1 base, with
                // burn 0.8 and brite -0.1.
                case ThemeType.GearCloset:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.15f;

                    GameRender.filterRender.bR = 0;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;

                    GameRender.filterRender.burn = 0.8f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.4f, 0.41f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.59f, 0.58f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.1f, 0.1f, 0.1f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1f, 0.975f, 0.95f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = -0.1f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    break;
                // Marble and Judge use the LowLevels fading background with contrast 2 and brite
                // 0.125, and they lower the global brite slightly to -0.05.
                case ThemeType.Marble:
                case ThemeType.Judge:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = -0.2f;

                    GameRender.filterRender.bR = 0.1f;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = 0.1f;


                    GameRender.filterRender.burn = 0.5f;
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.8f, 0.81f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.5f, 0.5f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.brite = -0.05f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.LowLevels;
                    GameRender.fadingBackgroundContrast = 2;
                    GameRender.fadingBackgroundBrite = 0.125f;
                    break;
                // Asylum plays MUSIC_ASYLUM regardless of enemies, uses burn above 1 with faint
                // bloom, and is skipped by the boss override, so its track holds during boss
                // fights.
                case ThemeType.Asylum:

                    Music.track = Music.MUSIC_ASYLUM;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = -0.1f;
                    GameRender.filterRender.tB = 0.0f;

                    GameRender.filterRender.bR = -0.1f;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = -0.1f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(1.2f, 1.21f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(0.1f, 0.11f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.01f, 0.011f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.06f, 0.07f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.5f, 0.5f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.65f, 0.65f, 0.65f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    // Requests a quake burst on each call at a point circling the screen centre.
                    // The offset is the cosine and sine of 30 times tvFrame, scaled by 50, so at
                    // tvFrame 0 the point is 50 units right of the centre.
                    QuakeManager.SetBurst(0.2f, global::director.ScrollManager.screenSize / 2 + new Vector2((float)Math.Cos(30 * Game1.gameMap.tvFrame), (float)Math.Sin(30 * Game1.gameMap.tvFrame)) * 50);
                    break;
                case ThemeType.Prison:

                    // In Prison an alert switches the track to MUSIC_JUNGLE. Without an alert,
                    // quiet is raised while the scene manager is not playing or shows an overlay,
                    // and the track stays MUSIC_PULSE. enemyExists plays no part here.
                    Music.track = Music.MUSIC_PULSE;

                    if (Game1.gameMap.alert)
                        Music.track = Music.MUSIC_JUNGLE;
                    else if (!Game1.sceneMgr.playing || Game1.sceneMgr.overlay)
                        quiet = true;

                    GameRender.filterRender.tR = -0.2f;
                    GameRender.filterRender.tG = -0.2f;
                    GameRender.filterRender.tB = -0.3f;

                    GameRender.filterRender.bR = -0.1f;
                    GameRender.filterRender.bG = -0.2f;
                    GameRender.filterRender.bB = -0.2f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.8f, 0.81f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.65f, 0.651f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.5f, 0.5f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 0.99f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    // During an alert, layer 2 becomes an unremapped red that pulses between 0.5
                    // and 0.7 at ten cycles per unit of tvFrame, since 6.28 approximates two pi.
                    // Bloom alpha gains 0 to 0.2 at twice that rate, and all six offsets rise by
                    // 0.1.
                    if (Game1.gameMap.alert)
                    {
                        Game1.gameMap.CurMap().layer[2].color = ColorK((float)Math.Sin(Game1.gameMap.tvFrame * 6.28f * 10) * 0.1f + 0.6f, 0.5f, 0.5f, useBright);
                        GameRender.bloomRender.alpha += (float)Math.Sin(Game1.gameMap.tvFrame * 6.28f * 20 + 1.57f) * 0.1f + 0.1f;

                        GameRender.filterRender.tR += 0.1f;
                        GameRender.filterRender.tG += 0.1f;
                        GameRender.filterRender.tB += 0.1f;

                        GameRender.filterRender.bR += 0.1f;
                        GameRender.filterRender.bG += 0.1f;
                        GameRender.filterRender.bB += 0.1f;

                    }
                    else
                    {
                        // Without an alert, layer 2 ends at a dimmer 0.7, 0.7, 0.69 base, while
                        // layers 0 and 1 keep the same values as above.
                        Game1.gameMap.CurMap().layer[0].color = ColorK2(0.5f, 0.5f, 0.5f, useBright);
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                        Game1.gameMap.CurMap().layer[2].color = ColorK0(0.7f, 0.7f, 0.69f, useBright);
                    }

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;
                // PrisonOut shares Prison's offsets but uses warmer layer bases and a larger bloom
                // val. It does not raise quiet, and it reacts to an alert only through the track.
                case ThemeType.PrisonOut:

                    Music.track = Music.MUSIC_PULSE;
                    if (Game1.gameMap.alert)
                        Music.track = Music.MUSIC_JUNGLE;

                    GameRender.filterRender.tR = -0.2f;
                    GameRender.filterRender.tG = -0.2f;
                    GameRender.filterRender.tB = -0.3f;

                    GameRender.filterRender.bR = -0.1f;
                    GameRender.filterRender.bG = -0.2f;
                    GameRender.filterRender.bB = -0.2f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.8f, 0.81f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.011f, 0.012f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.55f, 0.551f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.55f, 0.4f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.7f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 0.99f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0.05f, 0.05f, 0.05f, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    break;
                case ThemeType.EscapeOut:
                case ThemeType.Escape:

                    // Escape and EscapeOut play MUSIC_ASYLUM whatever the enemy state and request
                    // a 0.1 quake on every call.
                    Music.track = Music.MUSIC_ASYLUM;

                    GameRender.filterRender.tR = -0.2f;
                    GameRender.filterRender.tG = -0.2f;
                    GameRender.filterRender.tB = -0.3f;

                    GameRender.filterRender.bR = -0.1f;
                    GameRender.filterRender.bG = -0.2f;
                    GameRender.filterRender.bB = -0.2f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.8f, 0.81f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.65f, 0.651f);

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.55f, 0.4f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.8f, 0.7f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 0.99f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);


                    QuakeManager.SetQuake(0.1f);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    // EscapeOut also turns on feedback mode and replaces layer 2 with about half
                    // its Escape base.
                    if (theme == ThemeType.EscapeOut)
                    {
                        GameRender.feedbackMode = true;
                        Game1.gameMap.CurMap().layer[2].color = ColorK0(0.5f, 0.5f, 0.49f, useBright);
                    }

                    break;
                // Moon and MoonDark differ only in layer 0's base (1 versus 0.125). Both set brite
                // to 0.2, fix charBrite at 0.7 and use the LowLevels fading background.
                case ThemeType.Moon:
                case ThemeType.MoonDark:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.3f;
                    GameRender.filterRender.tG = -0.3f;
                    GameRender.filterRender.tB = -0.4f;

                    GameRender.filterRender.bR = -0.3f;
                    GameRender.filterRender.bG = -0.3f;
                    GameRender.filterRender.bB = -0.2f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.7f, 0.71f);

                    GameRender.filterRender.brite = 0.2f;

                    if (theme == ThemeType.MoonDark)
                    {
                        Game1.gameMap.CurMap().layer[0].color = ColorK2(0.125f, 0.125f, 0.125f, useBright);
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(0.35f, 0.35f, 0.35f, useBright);
                    }
                    else
                    {
                        Game1.gameMap.CurMap().layer[0].color = ColorK2(1, 1, 1, useBright);
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(0.35f, 0.35f, 0.35f, useBright);
                    }

                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.5f, 0.5f, 0.5f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.charBrite = 0.7f;

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.LowLevels;

                    break;

                // Moondoors keeps bright layer bases of 1, 0.85 and 0.8 with blue-leaning b
                // offsets; its sat assignment repeats the 0.1 baseline.
                case ThemeType.Moondoors:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;


                    GameRender.filterRender.tR = -0.2f;
                    GameRender.filterRender.tG = -0.2f;
                    GameRender.filterRender.tB = -0.3f;

                    GameRender.filterRender.bR = -0.3f;
                    GameRender.filterRender.bG = -0.15f;
                    GameRender.filterRender.bB = 0.0f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.bloomRender.sat = 0.1f;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.85f, 0.85f, 0.85f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.8f, 0.8f, 0.8f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;



                    break;

                // Dark sets bloom sat to 1 and raises fading contrast to 2 with brite 0.1, keeping
                // bright layer bases.
                case ThemeType.Dark:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0.1f;
                    GameRender.filterRender.tB = 0;

                    GameRender.filterRender.bR = -0.1f;
                    GameRender.filterRender.bG = 0;
                    GameRender.filterRender.bB = 0.1f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.4f, 0.41f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.bloomRender.sat = 1;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    GameRender.fadingBackgroundContrast = 2;
                    GameRender.fadingBackgroundBrite = 0.1f;

                    break;
                // Terror matches Dark's track, burn and bloom, but uses different offsets, a 0.6
                // base for layer 2 and charBrite 0.8.
                case ThemeType.Terror:
                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = -0.2f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.4f, 0.41f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.bloomRender.sat = 1;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.filterRender.charBrite = 0.8f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                    break;

                case ThemeType.Descent:

                    // The second assignment leaves Descent on MUSIC_JUNGLE whether or not enemies
                    // exist.
                    Music.track = Music.MUSIC_PULSE;
                    Music.track = Music.MUSIC_JUNGLE;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = -0.2f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.4f, 0.41f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.bloomRender.sat = 1;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    // descentFrame crossfades layers 1 and 2. Below 20 both bases are 0.7, and
                    // from 30 on they are 0.3 and 1. In between, the formulas give 0.7 for both at
                    // frame 20, matching the earlier range, and at frame 30 they give the 0.3 and
                    // 1 used beyond.
                    if (Game1.gameMap.descentFrame < 20)
                    {
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                        Game1.gameMap.CurMap().layer[2].color = ColorK0(0.7f, 0.7f, 0.7f, useBright);
                    }
                    else if (Game1.gameMap.descentFrame < 30)
                    {
                        float vv = (30 - Game1.gameMap.descentFrame) / 10 * 0.4f + 0.3f;
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(vv, vv, vv, useBright);

                        vv = (Game1.gameMap.descentFrame - 20) / 10 * 0.3f + 0.7f;
                        Game1.gameMap.CurMap().layer[2].color = ColorK0(vv, vv, vv, useBright);
                    }
                    else
                    {
                        Game1.gameMap.CurMap().layer[1].color = ColorK1(0.3f, 0.3f, 0.3f, useBright);
                        Game1.gameMap.CurMap().layer[2].color = ColorK0(1f, 1f, 1f, useBright);
                    }
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.LowLevels;
                    // Fading contrast grows with descentFrame without a cap: frame 0 gives 1 and
                    // frame 30 gives 31.
                    GameRender.fadingBackgroundContrast = 1 + Game1.gameMap.descentFrame;
                    GameRender.fadingBackgroundBrite = 0.25f;

                    break;
                // Swamp uses a stronger bloom val of 0.015 to 0.016. Its brite of -0.2 is set
                // after the lich check below, not in this case.
                case ThemeType.Swamp:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = -0.2f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.4f, 0.41f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.015f, 0.016f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.bloomRender.sat = 1;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;


                    break;

                // Tank keeps layer 0 at full base with reddish-gray layers 1 and 2. It fixes
                // charBrite at 0.6 and requests a light 0.04 quake while the map's descentSpeed
                // exceeds 0.1.
                case ThemeType.Tank:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = 0.1f;

                    GameRender.filterRender.bR = 0.15f;
                    GameRender.filterRender.bG = 0.075f;
                    GameRender.filterRender.bB = 0.0f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.6f, 0.61f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.9f, 0.91f);
                    GameRender.filterRender.brite = 0.1f;
                    GameRender.filterRender.charBrite = 0.6f;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.35f, 0.32f, 0.32f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.55f, 0.50f, 0.50f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    if (Game1.gameMap.descentSpeed > 0.1f)
                    {
                        QuakeManager.SetQuake(0.04f);
                    }

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    break;

                // TankBrite uses strongly negative b offsets (-0.5, -0.35, -0.2) with brighter
                // layer bases than Tank and charBrite 0.7.
                case ThemeType.TankBrite:

                    Music.track = Music.MUSIC_PULSE;
                    if (enemyExists)
                        Music.track = Music.MUSIC_MONSTER;

                    GameRender.filterRender.tR = 0;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = -0.5f;
                    GameRender.filterRender.bG = -0.35f;
                    GameRender.filterRender.bB = -0.2f;


                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.4f, 0.41f);
                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.005f, 0.006f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.7f, 0.71f);
                    GameRender.filterRender.charBrite = 0.7f;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.85f, 0.85f, 0.85f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);

                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;
                    break;
            }

            // redVal resets each call and grows while MainPlayer.uberDyingFrame exceeds 1. val is
            // the frame minus 1, capped at 1. redVal is 0.8 times val, and bloom sat is scaled by
            // 1 minus val. At frame 2 or above, val is 1, giving redVal 0.8 and sat 0.
            GameRender.redVal = 0;
            if (MainPlayer.uberDyingFrame > 1)
            {
                float val = MainPlayer.uberDyingFrame - 1;
                val *= 1;
                if (val > 1) val = 1;

                GameRender.redVal = 0.8f * val;

                GameRender.bloomRender.sat *= 1 - val;
            }

            // Asylum adds random bloom alpha of 0 to 0.2 on each call. Other themes add the
            // crazy-transition amount instead.
            if (Game1.gameMap.theme.theme == ThemeType.Asylum)
            {
                GameRender.bloomRender.alpha += Rand.GetRandomFloat(0, 0.2f);
            }
            else
            {

                float amt = 0;
                // amt is 1 minus the in-frame while that frame is strictly between 0 and 1; a
                // positive out-frame replaces it. With an in-frame of 0.25 and no out-frame, amt
                // is 0.75 and bloom alpha rises by 0.75.
                if (Game1.gameMap.CrazyTransitionInFrame > 0 && (Game1.gameMap.CrazyTransitionInFrame < 1))
                    amt = 1 - Game1.gameMap.CrazyTransitionInFrame;

                if (Game1.gameMap.CrazyTransitionOutFrame > 0)
                    amt = Game1.gameMap.CrazyTransitionOutFrame;

                if (amt > 0)
                    GameRender.bloomRender.alpha += amt;

            }

            // Background refraction mode turns off the fading background whatever the theme chose.
            if (Game1.gameMap.bgRefractMode)
                GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.None;

            // The Contrast bead theme sets QuakeManager contrast and brightness, turns bloom alpha
            // and feedback off, and later blocks the red-light tint. ThreeDee zeroes all six
            // offsets and burn and sets a 0.1 brightness. Other bead values change nothing here.
            switch (Game1.gameMap.beadTheme)
            {
                case GameMap.BeadTheme.Contrast:
                    QuakeManager.contrast = 2;
                    QuakeManager.bright = 1;
                    GameRender.filterRender.gray = 2;
                    GameRender.bloomRender.alpha = 0;

                    GameRender.feedbackMode = false;
                    break;
                case GameMap.BeadTheme.ThreeDee:
                    QuakeManager.SetBright(0.1f);
                    GameRender.filterRender.tR = 0; GameRender.filterRender.tG = 0; GameRender.filterRender.tB = 0;
                    GameRender.filterRender.bR = 0; GameRender.filterRender.bG = 0; GameRender.filterRender.bB = 0;
                    GameRender.filterRender.burn = 0;
                    break;
            }

            // When the map's script manager reports zombies, the enemy track MUSIC_MONSTER becomes
            // MUSIC_DOOM. Themes that use other enemy tracks, such as the lobby's MUSIC_STEADY,
            // are not swapped.
            if (Music.track == Music.MUSIC_MONSTER && Game1.gameMap.CurMap().scriptMgr.mapHasZombiesInIt)
            {
                Music.track = Music.MUSIC_DOOM;
            }
            // A boss switches the track to MUSIC_BOSS, replacing MUSIC_DOOM as well, except under
            // Asylum, Dish and Final. When the map's welnovoDeathFocus is set, the track drops
            // back to MUSIC_PULSE.
            if (bossExists)
            {
                switch (theme)
                {
                    case Themes.ThemeType.Asylum:
                    case Themes.ThemeType.Dish:
                    case Themes.ThemeType.Final:
                        break;
                    default:
                        Music.track = Music.MUSIC_BOSS;
                        if (Game1.gameMap.welnovoDeathFocus)
                            Music.track = Music.MUSIC_PULSE;
                        break;
                }
            }

            // Eight-bit mode replaces whatever track was chosen with MUSIC_NEURO; only the arcade
            // check below can change it again.
            if (EightBitGame.enabled)
                Music.track = Music.MUSIC_NEURO;

            // In Arcade and DishChallenge modes, the arcade level table picks the track whenever
            // an enemy exists, and MUSIC_PULSE is used otherwise. This overrides the theme, boss
            // and eight-bit choices above. Game1.levelMgr.currentLevel must be a valid index into
            // the ARCADE level list.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade || Game1.arcade.arcadeMode == Arcade.ArcadeMode.DishChallenge)
            {
                if (enemyExists)
                {
                    Music.track = Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].track;
                }
                else
                {
                    Music.track = Music.MUSIC_PULSE;
                }
            }

            // For arcade levels marked Slow, q is slowVal minus 1 and shifts bloom and the
            // offsets. At slowVal 1.5, q is 0.5: bloom val gains 0.0025 and alpha 0.35, tR and tG
            // drop by 0.1, tB rises by 0.1, and brite drops by 0.05. At slowVal 1 nothing changes,
            // and values below 1 reverse the shifts.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Slow)
            {
                float q = Game1.arcade.slowVal - 1;
                GameRender.bloomRender.val += q * 0.005f;
                GameRender.bloomRender.alpha += q * 0.7f;
                GameRender.filterRender.tR -= q * 0.2f;
                GameRender.filterRender.tG -= q * 0.2f;
                GameRender.filterRender.tB += q * 0.2f;

                GameRender.filterRender.bR -= q * 0.2f;
                GameRender.filterRender.bG += q * 0.2f;
                GameRender.filterRender.bB -= q * 0.2f;
                GameRender.filterRender.brite -= q * 0.1f;


            }

            // The magic tint adds a third of colorScaleAdd to tB and to either bG (Dish magic) or
            // bR. With colorScaleAdd 0.3 each gains 0.1, and with no active magic it adds nothing.
            if (useBlueScale)
            {
                GameRender.filterRender.bG += colorScaleAdd / 3;
                GameRender.filterRender.tB += colorScaleAdd / 3;
            }
            else
            {
                GameRender.filterRender.bR += colorScaleAdd / 3;
                GameRender.filterRender.tB += colorScaleAdd / 3;
            }

            {
                // Lich freakout mode replaces the offsets, sat, layer colors, bloom, burn and
                // brite, discarding the magic and slow-motion offset changes made above. bR and bG
                // are assigned twice, ending at 0.3 and 0.2. The layer colors still use the
                // useBright dimmed by magic or the Final transition.
                if (Game1.gameMap.lichFreakoutMode)
                {
                    GameRender.filterRender.tR = -0.1f;
                    GameRender.filterRender.tG = 0;
                    GameRender.filterRender.tB = -0.1f;

                    GameRender.filterRender.bR = -0.2f;
                    GameRender.filterRender.bG = -0.1f;
                    GameRender.filterRender.bB = 0;

                    GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);



                    GameRender.bloomRender.sat = 1;

                    Game1.gameMap.CurMap().layer[0].color = ColorK2(0.6f, 0.6f, 0.6f, useBright);
                    Game1.gameMap.CurMap().layer[1].color = ColorK1(0.7f, 0.7f, 0.7f, useBright);
                    Game1.gameMap.CurMap().layer[2].color = ColorK0(1, 1, 1, useBright);
                    Game1.gameMap.CurMap().layer[3].color = ColorK(0, 0, 0, useBright);
                    Game1.gameMap.CurMap().layer[4].color = ColorK(0, 0, 0, useBright);


                    GameRender.bloomRender.val = Rand.GetRandomFloat(0.025f, 0.036f);
                    GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.6f, 0.7f);
                    GameRender.filterRender.burn = Rand.GetRandomFloat(0.7f, 0.81f);
                    GameRender.filterRender.bR = 0.3f;
                    GameRender.filterRender.bG = 0.2f;

                    GameRender.fadingBackgroundBrite = 0.1f;
                    GameRender.filterRender.brite = 0.1f;
                    GameRender.fadingBackgroundMode = GameRender.FadingBackgroundMode.MidLevelsHeavy;

                }
                else if (theme == ThemeType.Swamp)
                {
                    // Swamp's brite of -0.2 replaces the 0 set before the switch and any
                    // slow-motion change to brite.
                    GameRender.filterRender.brite = -0.2f;
                }
            }

            // The DIFFICULTY_PRETTYPRINCESS setting overrides every earlier theme, lich and bead
            // choice for the offsets, burn, brite and bloom. It recolors layers 0 to 2 with
            // unremapped ColorK, leaving layers 3 and 4 as the theme set them. It also switches
            // the map's particle flags and turns feedback on.
            if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                GameRender.filterRender.tR = 0.1f;
                GameRender.filterRender.tG = -0.1f;
                GameRender.filterRender.tB = 0.05f;

                GameRender.filterRender.bR = -0.1f;
                GameRender.filterRender.bG = -0.1f;
                GameRender.filterRender.bB = 0.1f;

                GameRender.filterRender.burn = Rand.GetRandomFloat(0.1f, 0.11f);
                GameRender.filterRender.gray = Rand.GetRandomFloat(1, 1.1f);

                GameRender.filterRender.brite = 0;

                GameRender.bloomRender.val = Rand.GetRandomFloat(0.015f, 0.016f);
                GameRender.bloomRender.alpha = Rand.GetRandomFloat(0.3f, 0.31f);
                GameRender.bloomRender.sat = 0.1f;

                Game1.gameMap.CurMap().layer[0].color = ColorK(0.4f, 0.6f, 1f, useBright);
                Game1.gameMap.CurMap().layer[1].color = ColorK(0.4f, 0.5f, 0.8f, useBright);
                Game1.gameMap.CurMap().layer[2].color = ColorK(0.7f, 0.5f, 0.6f, useBright);

                Game1.gameMap.glows = true;
                Game1.gameMap.drips = false;
                Game1.gameMap.fog = false;
                Game1.gameMap.haze = false;
                Game1.gameMap.halfhaze = false;
                Game1.gameMap.ashes = false;
                Game1.gameMap.rain = false;

                GameRender.feedbackMode = true;

            }

            // A positive red-light value shifts the offsets toward red and raises brite and bloom
            // in proportion, unless the Contrast bead theme is active. At redLightval 1, tR gains
            // 0.1, bR gains 0.3, the other four offsets drop by 0.1 and brite rises by 0.15. It
            // also sets QuakeManager contrast to 0.
            if (Game1.gameMap.redLightval > 0 && Game1.gameMap.beadTheme != GameMap.BeadTheme.Contrast)
            {
                GameRender.filterRender.tR += Game1.gameMap.redLightval * 0.1f;
                GameRender.filterRender.bR += Game1.gameMap.redLightval * 0.3f;
                GameRender.filterRender.tG -= Game1.gameMap.redLightval * 0.1f;
                GameRender.filterRender.tB -= Game1.gameMap.redLightval * 0.1f;
                GameRender.filterRender.bG -= Game1.gameMap.redLightval * 0.1f;
                GameRender.filterRender.bB -= Game1.gameMap.redLightval * 0.1f;
                GameRender.filterRender.brite += Game1.gameMap.redLightval * 0.15f;
                GameRender.bloomRender.val += Game1.gameMap.redLightval * 0.01f;
                GameRender.bloomRender.alpha += Game1.gameMap.redLightval * 0.1f;

                QuakeManager.contrast = 0;
            }

            // Adds a random burn jitter of up to 0.005 times killVal on each call.
            GameRender.filterRender.burn += Game1.killManager.killVal * Rand.GetRandomFloat(0, 0.005f);
            GameRender.filterRender.gray += kf * 4;
            if (GameRender.filterRender.gray > 1)
                GameRender.filterRender.gray = 1;

            GameRender.filterRender.gray = 0.1f;

            // Adds bloom for the crazy transitions on top of the amount added above, and this part
            // applies under Asylum too. With an in-frame of 0.5 and no out-frame, a non-Asylum
            // theme gains 0.5 earlier, plus 0.5 and 2 here, for 3 in all, and val gains 0.005. An
            // out-frame of 0.5 adds 0.5 earlier and 2 here.
            if (Game1.gameMap.CrazyTransitionInFrame > 0 && Game1.gameMap.CrazyTransitionInFrame < 1)
            {
                GameRender.bloomRender.alpha += 1 - Game1.gameMap.CrazyTransitionInFrame;
                GameRender.bloomRender.val += (1 - Game1.gameMap.CrazyTransitionInFrame) * 0.01f;
            }


            if (Game1.gameMap.CrazyTransitionOutFrame > 0)
            {
                GameRender.bloomRender.alpha += Game1.gameMap.CrazyTransitionOutFrame * 4;
            }

            if (Game1.gameMap.CrazyTransitionInFrame > 0 && Game1.gameMap.CrazyTransitionInFrame < 1)
            {
                GameRender.bloomRender.alpha += (1 - Game1.gameMap.CrazyTransitionInFrame) * 4;
            }
        }
    }
}
