/*
 * Difficulty values are ordered integers from 0 to 5, and difficulty is a single static field, so
 * every reader shares one current setting.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.player
{
    public class GameSettings
    {
        public const int DIFFICULTY_PRETTYPRINCESS = 0;
        public const int DIFFICULTY_EASY = 1;
        public const int DIFFICULTY_NORMAL = 2;
        public const int DIFFICULTY_NINJA = 3;
        public const int DIFFICULTY_SAMURAI = 4;
        public const int DIFFICULTY_SPEEDRUN = 5;

        public static int difficulty;
    }
}
