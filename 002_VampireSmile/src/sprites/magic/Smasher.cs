/*
 * Invisible one-unit effect that shakes the screen and sprays type-58 sprites upward from the
 * lower half of the view each update. It keeps its owner's character ethereal while it runs.
 * During its first half it may slam one eligible non-boss enemy at a time: the enemy gets a
 * slammed timer and is credited to the owner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;
using IxdaRo.chars;

namespace IxdaRo.sprites.magic
{
	public class Smasher : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{

			p.frame = 1.0f;
			p.owner = owner;

			base.Init(p, loc, traj, size, flags, owner);
		}


		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			float startFrame=p.frame;
			base.Update(p, spriteMan);

			// A new random value goes to killManager.doBits on every update.
			Game1.killManager.doBits(Rand.GetRandomFloat(0,1));

			director.QuakeManager.SetQuake(0.5f);

			// On each 1/30 boundary that frame crosses, two sprites spawn at random points between
			// mid-screen height and the bottom-right corner, mapped through GetRealLoc, moving up
			// at 130–350.
			if ((int)(startFrame * 30) != (int)(p.frame * 30))
			{
				Vector2 cameraTopLeft = ScrollManager.GetRealLoc(new Vector2(0, ScrollManager.screenSize.Y / 2f), 1);
				Vector2 cameraBottomRight = ScrollManager.GetRealLoc(ScrollManager.screenSize, 1);
				for (int i = 0; i < 2; i++)
					spriteMan.AddSprite(58, Rand.GetRandomVec2(cameraTopLeft.X, cameraBottomRight.X, cameraTopLeft.Y, cameraBottomRight.Y), 
            Rand.GetRandomVec2(-5, 5, -350, -130), Rand.GetRandomFloat(0.15f, 3f), 0,p.owner);
			}

			// etherealFrame is reset to 1 every update, so it only starts running down after the
			// effect ends.
			Game1.character[p.owner].charUpdate.etherealFrame=1;
			// Slam attempts happen only while frame is above 0.5, on 1/25 boundaries, with a 95%
			// chance each time.
			if (p.frame > 0.5f && (int)(startFrame * 25) != (int)(p.frame * 25) && Rand.CoinToss(0.95f))
			{
				for (int i = 0; i < Game1.character.Length; i++)
					if (Game1.character[i].exists && Game1.character[i].team == Character.Team.BadGuys)
            if (Game1.character[i].charUpdate.slammedFrame <= 0 && !Game1.character[i].GetMeta().isBoss && !Game1.character[i].charUpdate.ethereal)
            if (!Game1.character[i].charUpdate.inactive)
              if (Game1.character[i].charUpdate.etherealFrame <= 0)
                if (Game1.character[i].charAnim.CheckAnim(Game1.character[i].GetMeta().groundsplode_anim) > -1)
                  if (Rand.CoinToss(0.5f))
                  {
                    Game1.character[i].charUpdate.slammedFrame = Rand.GetRandomFloat(9, 10);
                    Game1.character[i].charUpdate.lastHitBy = p.owner;
                    Game1.killManager.DoKill(-1);
                    // Returning after the first success limits each update to one slammed enemy.
                    return;
                  }
			}
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
		}
	}
}
