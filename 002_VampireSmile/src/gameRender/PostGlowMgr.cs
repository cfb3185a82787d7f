/*
 * Fixed pools of glow objects: effects are queued during a frame with AddGlow and AddCharGlow, and
 * Draw renders each queued one once and then empties both queues. Init must run before anything is
 * queued.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.player;
using IxdaRo.gameRender;
namespace IxdaRo.gameRender
{
	public class PostGlowMgr
	{
		private static PostGlow[] postGlow;
		private static CharGlow[] charGlow;
		public static int charGlowCount;
		
		public static int totalPostGlows;
		public static bool drawAble = false;
		
		public static void Init()
		{
			postGlow = new PostGlow[64];
			charGlow = new CharGlow[16];
			
			for(int i=0; i<postGlow.Length; i++)
			{
				postGlow[i] = new PostGlow();
			}
			for(int i=0; i<charGlow.Length; i++)
			{
				charGlow[i] = new CharGlow();
			}
		}
		
		public static void AddGlow(Vector2 loc, float r, float g, float b, float mag, float brite, float bursts)
		{
			// Requests beyond 64 are silently dropped.
			if(totalPostGlows < postGlow.Length)
			{
				postGlow[totalPostGlows].Init(loc, r, g, b, mag, brite, bursts);
				drawAble = true;
				totalPostGlows ++;
			}
		}
		
		public static void AddCharGlow(Vector2 loc, float r, float g, float b, float size)
		{
			// This is set even when all 16 slots are full and the glow is dropped.
			drawAble = true;
			if(charGlowCount < charGlow.Length)
			{
				charGlow[charGlowCount].Init(loc, r, g, b, size);
				charGlowCount ++;
			}
		}
		
		public static void Draw(SpriteBatch spriteBatch, Texture2D spritesTex)
		{
			if(!drawAble)
			{
				return;
			}
			
			for(int i=0; i<totalPostGlows; i++)
			{
				postGlow[i].Draw(spriteBatch, spritesTex);
				
				postGlow[i].exists = false;
			}
			
			for(int i=0; i<charGlowCount; i++)
			{
				charGlow[i].Draw(spriteBatch);
			}
			
			// Resetting the counts makes the next frame start with empty queues and reuse the same
			// objects.
			totalPostGlows = 0;
			charGlowCount = 0;
			drawAble = false;
		}
	}

}
