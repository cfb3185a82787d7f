/*
 * Static fields holding the game's top-level state plus demo and level settings, readable and
 * writable by any code; nothing here guards or orders changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using IxdaRo.debug;

namespace IxdaRo
{
	public class GameState
	{
		/// <summary>
		/// Until assigned, this is Menu, the first enum member.
		/// </summary>
		public static State state;
		public static bool paxDemoMode = false;
		public static bool longDemoMode = false;
		public static float flowerFrame;
		public static int paxLevel = 0;
		
		public enum State
		{
			Menu,
			Playing,
			DrawWorldMode,
			Credits,
			Upsell
		}
	}
}
