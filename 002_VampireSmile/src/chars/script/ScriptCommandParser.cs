using System;
using System.Collections.Generic;

namespace IxdaRo.chars.script
{
    /// <summary>
    /// Turns a line of a key frame's script (as the character editor stores it in a CharDef) into a
    /// ScriptCommand that CharScript runs when the key frame is reached.
    ///
    /// A line is a command name and at most one parameter, separated by white space:
    ///     play swish1     setanim idle     gotoframe 4     quake 5     slow 50
    /// The name is the Command value in lower case (case does not matter when reading). The parameter
    /// stays as text in sParam (an animation, a sound, a voice) and, where it is a whole number, is
    /// also read into iParam (a key frame to go to, a speed, a force, an amount).
    /// A line whose name is no command gives null.
    /// </summary>
    public class ScriptCommandParser
    {
        public enum Command
        {
            Play,
            Quake,
            BossKill,
            CleanKilled,
            RendKilled,
            SmashKilled,
            SlasherKilled,
            BlastKilled,
            DeHealthify,
            JoyJump,
            SetAnim,
            GotoFrame,
            JudgeRise,
            JoyTurn,
            KillInactives,
            GroundCheck,
            IfDuelFailGoto,
            Engied,
            TargFace,
            GroundWarp,
            SpecialStain,
            DeInit,
            LiftStop,
            LiftFree,
            LiftSmash,
            CeilingSmash,
            ShoulderWarp,
            RandomShoulderWarp,
            BreakJuggle,
            IfNoSawGoto,
            IfDyingGoto,
            IfCloseGoto,
            IfNotDyingGoto,
            SetRunStartAnim,
            SetAltRunStart,
            SetNAltRunStart,
            CryptRocks,
            MoonRocks,
            IfEdgeGoto,
            IfHealthyGoto,
            IfR25Goto,
            IfR50Goto,
            IfR75Goto,
            IfFallGoto,
            JuggleStick,
            AboutFace,
            IfUpGoto,
            IfDownGoto,
            ClearGotos,
            Float,
            Unfloat,
            WCharge,
            SetJump,
            SetFall,
            SetGrabGoto,
            SetJumpGoto,
            SetAnyGoto,
            SetAtkGoto,
            SetLowerGoto,
            SetUpperGoto,
            SetSawAnyGoto,
            SetStrongAnyGoto,
            SetSawUpperGoto,
            SetStrongUpperGoto,
            SetSawLowerGoto,
            SetStrongLowerGoto,
            SetSecAnyGoto,
            SetSecUpperGoto,
            SetSecLowerGoto,
            Slide,
            Backup,
            SetGrabber,
            SetGroundedGrabber,
            RSetGrabber,
            SetAirGrabber,
            ShowGrabber,
            ShowGrabberHit,
            ShowAirGrabber,
            Ethereal,
            Solid,
            GetKnife,
            StabbedEnd,
            RavenEnd,
            KillMe,
            Quirk,
            KillMeNow,
            CheckSec,
            OverSec,
            SetSawSpecial,
            SetGunSpecial,
            WallJump,
            SetLandAnim,
            DeathCheck,
            CloudCharge,
            Decharge,
            SpeedFac,
            GunIdle,
            GunFly,
            KillMonsters,
            Killfx,
            Hitfx,
            Slow,
            ZoomBump,
            KeyTurn,
            Vox,
            GVox,
            CanCancel,
            NoBlock,
            AllBlock,
            GetsExeGrab,
            GetsAllGrab,
            Reload,
            WelnovoDies,
            WaitIfNotAlone,
            HypnoGrabbed,
            WelnovoDeath,
            SetKatPhase,
            HealthSap
        }

        static Dictionary<string, Command> commandByName;

        /// <summary>
        /// Builds the table of command names; called once by the loader before any CharDef is read.
        /// </summary>
        public static void Init()
        {
            commandByName = new Dictionary<string, Command>();
            foreach (Command command in Enum.GetValues(typeof(Command)))
            {
                commandByName.Add(command.ToString().ToLowerInvariant(), command);
            }
        }

        public static ScriptCommand Parse(string line)
        {
            string[] split = line.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0)
                return null;

            Command command;
            if (!commandByName.TryGetValue(split[0].ToLowerInvariant(), out command))
                return null;

            string sParam = null;
            int iParam = 0;
            if (split.Length > 1)
            {
                sParam = split[1].Trim();
                int.TryParse(sParam, out iParam);
            }

            return new ScriptCommand(command, iParam, sParam);
        }
    }
}
