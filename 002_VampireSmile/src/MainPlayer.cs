/*
 * Tracks progress through two campaigns as ordered integer phases and keeps per-save string flags.
 * InitPlayer fills the static name-to-phase dictionaries. SetWelnovoPhase and SetDishPhase only
 * ever raise the current phase, and they also raise each game player's highest recorded phase.
 * Raising the Welnovo phase to certain values rewrites player 0's weapon loadouts. Flag calls are
 * routed by the active campaign track and, in co-op, by network role, so for a given role a read
 * consults the same store that a write updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.gameRender;
using IxdaRo.levels;

namespace IxdaRo
{
    public class MainPlayer
    {
        /// <summary>
        /// Numeric order is the progress order: SetWelnovoPhase only moves to a larger value, and
        /// its switch matches the plain literals 2, 4, 6 and 7 to CLAWS, KATANA, SAW and CLOUD.
        /// </summary>
        public const int WELNOVO_PHASE_DISHINTRO = 0;
        public const int WELNOVO_PHASE_PRISONER = 1;
        public const int WELNOVO_PHASE_CLAWS = 2;
        public const int WELNOVO_PHASE_WARP = 3;
        public const int WELNOVO_PHASE_KATANA = 4;
        public const int WELNOVO_PHASE_NEKO = 5;
        public const int WELNOVO_PHASE_SAW = 6;
        public const int WELNOVO_PHASE_CLOUD = 7;
        public const int WELNOVO_PHASE_GUN = 8;
        public const int WELNOVO_PHASE_ELECTRIC_MAGIC = 9;
        public const int WELNOVO_PHASE_KAMAKAZI = 10;
        public const int WELNOVO_PHASE_STEEL_MAGIC = 11;
        public const int WELNOVO_PHASE_SYRINGE = 12;
        public const int WELNOVO_PHASE_DEVOURING_MAGIC = 13;
        public const int WELNOVO_PHASE_SHOTTY = 14;
        public const int WELNOVO_PHASE_HOLY_MAGIC = 15;

        public Level.LevelType levelType;

        /// <summary>
        /// The same rising-only ordering applies here through SetDishPhase.
        /// </summary>
        public const int DISH_PHASE_SHIFT_BLADE = 0;
        public const int DISH_PHASE_CLEAVERS = 1;
        public const int DISH_PHASE_HAMMER = 2;
        public const int DISH_PHASE_GUN = 3;
        public const int DISH_PHASE_ELECTRIC_MAGIC = 4;
        public const int DISH_PHASE_SCISSORS = 5;
        public const int DISH_PHASE_STEEL_MAGIC = 6;
        public const int DISH_PHASE_TOASTER = 7;
        public const int DISH_PHASE_DEVOURING_MAGIC = 8;
        public const int DISH_PHASE_SHOTTY = 9;
        public const int DISH_PHASE_HOLY_MAGIC = 10;

        /// <summary>
        /// Starts at KATANA (4), so requests for phases 0 to 4 only touch the highest-phase
        /// bookkeeping; for example SetWelnovoPhase(2) leaves this at 4 and changes no loadout.
        /// </summary>
        public int welnovoPhase = WELNOVO_PHASE_KATANA;
        public int dishPhase = 0;

        public static float uberDyingFrame = 0f;

        /// <summary>
        /// Filled only by InitPlayer; the string overloads ignore names that were never added.
        /// </summary>
        public static Dictionary<string, int> stringToWelnovoPhase = new Dictionary<string, int>();
        public static Dictionary<string, int> stringToDishPhase = new Dictionary<string, int>();

        /// <summary>
        /// Empties only player 0's saved flag list; the global and player 1 stores are left as they
        /// are.
        /// </summary>
        public static void ClearUberFlags()
        {
            Game1.storageMgr.playerData[0].uberFlags.Clear();
        }

        /// <summary>
        /// On the two single-player campaign tracks the flag goes into player 0's list. In co-op
        /// the host stores it globally and in player 0's list, a client only in player 1's list,
        /// and a session that is neither host nor client in both lists. Any other track stores
        /// nothing.
        /// </summary>
        public static void SetUberFlag(string s)
        {
            if (Game1.levelMgr.currentTrack == LevelManager.DISH_CAMPAIGN || Game1.levelMgr.currentTrack == LevelManager.WELNOVO_CAMPAIGN)
            {
                SetUberFlag(Game1.storageMgr.playerData[0].uberFlags, s);
            }
            else if (Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN)
            {
                if (Game1.netSession.IsHost())
                {
                    Game1.levelMgr.SetGlobalFlag(s);
                    SetUberFlag(Game1.storageMgr.playerData[0].uberFlags, s);
                }
                else if (Game1.netSession.IsClient())
                {
                    SetUberFlag(Game1.storageMgr.playerData[1].uberFlags, s);
                }
                else
                {
                    SetUberFlag(Game1.storageMgr.playerData[0].uberFlags, s);
                    SetUberFlag(Game1.storageMgr.playerData[1].uberFlags, s);
                }
            }
        }

        /// <summary>
        /// Adds s only once, so the list never holds duplicates.
        /// </summary>
        static void SetUberFlag(List<string> uberFlags, string s)
        {
            if (!uberFlags.Contains(s))
            {
                uberFlags.Add(s);
            }
        }

        /// <summary>
        /// Mirrors SetUberFlag's routing: the host reads only the global flag, a client only player
        /// 1's list, and local co-op accepts either list. Any other track returns false.
        /// </summary>
        public static bool GetUberFlag(string s)
        {
            if (Game1.levelMgr.currentTrack == LevelManager.DISH_CAMPAIGN || Game1.levelMgr.currentTrack==LevelManager.WELNOVO_CAMPAIGN)
            {
                return Game1.storageMgr.playerData[0].uberFlags.Contains(s);
            }
            else if (Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN)
            {
                if (Game1.netSession.IsHost())
                {
                    return Game1.levelMgr.GetGlobalFlag(s);
                }
                else if (Game1.netSession.IsClient())
                {
                    return Game1.storageMgr.playerData[1].uberFlags.Contains(s);
                }
                else
                {
                    return Game1.storageMgr.playerData[0].uberFlags.Contains(s) || Game1.storageMgr.playerData[1].uberFlags.Contains(s);
                }
            }
            return false;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on an existing key, so this must run exactly
        /// once, before any string phase lookup.
        /// </summary>
        public static void InitPlayer()
        {
            stringToWelnovoPhase.Add("dishintro", WELNOVO_PHASE_DISHINTRO);
            stringToWelnovoPhase.Add("prisoner", WELNOVO_PHASE_PRISONER);
            stringToWelnovoPhase.Add("claws", WELNOVO_PHASE_CLAWS);
            stringToWelnovoPhase.Add("katana", WELNOVO_PHASE_KATANA);
            stringToWelnovoPhase.Add("warp", WELNOVO_PHASE_WARP);
            stringToWelnovoPhase.Add("kama", WELNOVO_PHASE_KAMAKAZI);
            stringToWelnovoPhase.Add("saw", WELNOVO_PHASE_SAW);
            stringToWelnovoPhase.Add("gun", WELNOVO_PHASE_GUN);
            stringToWelnovoPhase.Add("neko", WELNOVO_PHASE_NEKO);
            stringToWelnovoPhase.Add("cloud", WELNOVO_PHASE_CLOUD);
            stringToWelnovoPhase.Add("syringe", WELNOVO_PHASE_SYRINGE);
            stringToWelnovoPhase.Add("electricmagic", WELNOVO_PHASE_ELECTRIC_MAGIC);
            stringToWelnovoPhase.Add("steelmagic", WELNOVO_PHASE_STEEL_MAGIC);
            stringToWelnovoPhase.Add("devouringmagic", WELNOVO_PHASE_DEVOURING_MAGIC);
            stringToWelnovoPhase.Add("shotty", WELNOVO_PHASE_SHOTTY);
            stringToWelnovoPhase.Add("holymagic", WELNOVO_PHASE_HOLY_MAGIC);

            stringToDishPhase.Add("shiftblade", DISH_PHASE_SHIFT_BLADE);
            stringToDishPhase.Add("cleavers", DISH_PHASE_CLEAVERS);
            stringToDishPhase.Add("hammer", DISH_PHASE_HAMMER);
            stringToDishPhase.Add("gun", DISH_PHASE_GUN);
            // The key is singular while the constant is plural, so level data must use this exact
            // spelling.
            stringToDishPhase.Add("scissor", DISH_PHASE_SCISSORS);
            stringToDishPhase.Add("toaster", DISH_PHASE_TOASTER);
            stringToDishPhase.Add("electricmagic", DISH_PHASE_ELECTRIC_MAGIC);
            stringToDishPhase.Add("steelmagic", DISH_PHASE_STEEL_MAGIC);
            stringToDishPhase.Add("devouringmagic", DISH_PHASE_DEVOURING_MAGIC);
            stringToDishPhase.Add("shotty", DISH_PHASE_SHOTTY);
            stringToDishPhase.Add("holymagic", DISH_PHASE_HOLY_MAGIC);
        }

        /// <summary>
        /// An unknown name is dropped without an error.
        /// </summary>
        public void SetWelnovoPhase(string phase)
        {
            if (stringToWelnovoPhase.ContainsKey(phase))
            {
                SetWelnovoPhase(stringToWelnovoPhase[phase]);
            }
        }

        public void SetWelnovoPhase(int phase)
        {
            // Both players' highest phases are raised before the current-phase check and
            // independently of it, so they advance even when welnovoPhase does not.
            for(int i = 0; i < 2; i++)
            {
                if (phase > Game1.gamePlayerMgr.gamePlayer[i].highestWelnovoPhase)
                {
                    Game1.gamePlayerMgr.gamePlayer[i].highestWelnovoPhase = phase;
                }
            }

            // The switch runs only for the target value itself, so jumping from 4 straight to 7
            // applies the CLOUD change but skips SAW's Claws-to-Conviction swap.
            if (phase > welnovoPhase)
            {
                welnovoPhase = phase;

                switch (welnovoPhase)
                {
                    case 2:

                        // p indexes player 0's two loadouts; each gets Claws in slot 0 and an
                        // empty slot 1.
                        for (int p = 0; p < 2; p++)
                        {
                            Game1.gamePlayerMgr.gamePlayer[0].loadOut[p].weapon[0] = player.InvCatalog.InvItemName.Claws;
                            Game1.gamePlayerMgr.gamePlayer[0].loadOut[p].weapon[1] = player.InvCatalog.InvItemName.None;
                        }

                        break;
                    case 4:
                        //Start with Conviction

                        for (int p = 0; p < 2; p++)
                        {
                            Game1.gamePlayerMgr.gamePlayer[0].loadOut[p].weapon[0] = player.InvCatalog.InvItemName.Conviction;
                        }
                        break;
                    case 6:

                        // Any Claws left in the saved Welnovo loadouts become Conviction, and then
                        // every saved slot is copied over the matching active slot.
                        for (int p = 0; p < 2; p++)
                        {
                            for (int q = 0; q < 2; q++)
                            {
                                if (Game1.gamePlayerMgr.gamePlayer[0].welnovoLoadOut[p].weapon[q] == player.InvCatalog.InvItemName.Claws)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[0].welnovoLoadOut[p].weapon[q] = player.InvCatalog.InvItemName.Conviction;
                                }
                                Game1.gamePlayerMgr.gamePlayer[0].loadOut[p].weapon[q] = Game1.gamePlayerMgr.gamePlayer[0].welnovoLoadOut[p].weapon[q];
                            }
                        }

                        break;
                    case 7:

                        for (int p = 0; p < 2; p++)
                        {
                            // Only an empty second slot receives the CloudSword, so a weapon the
                            // player already placed there is kept.
                            if (Game1.gamePlayerMgr.gamePlayer[0].loadOut[p].weapon[1] == player.InvCatalog.InvItemName.None)
                            {
                                Game1.gamePlayerMgr.gamePlayer[0].SetLoadout(p, 1, player.InvCatalog.InvItemName.CloudSword, 0);
                            }
                        }
                        break;

                    
                    default:

                        break;
                }
            }
        }

        /// <summary>
        /// Unknown names do nothing, and no loadout is touched; both the current and the recorded
        /// highest dish phase can only rise.
        /// </summary>
        public void SetDishPhase(string sphase)
        {
            if (stringToDishPhase.ContainsKey(sphase))
            {
                int phase = stringToDishPhase[sphase];

                if (phase > dishPhase)
                {
                    dishPhase = phase;
                    
                }

                for (int i = 0; i < 2; i++)
                {
                    if (phase > Game1.gamePlayerMgr.gamePlayer[i].highestDishPhase)
                    {
                        Game1.gamePlayerMgr.gamePlayer[i].highestDishPhase = phase;
                    }
                }
            }
        }
    }
}
