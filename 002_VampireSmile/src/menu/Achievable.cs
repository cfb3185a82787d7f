using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.achievements.cheevos;
using IxdaRo.audio;
using IxdaRo.player;

namespace IxdaRo.menu
{
	/// <summary>
	/// The toast shown when a player finds one of the hidden achievables (the ones that
	/// make up the "get all achievables" achievement): the achievables bead with the
	/// count found so far. Updated and drawn over everything while frame > 0.
	/// </summary>
	public class Achievable
	{
		/// <summary>
		/// Must equal the number of flags counted in GetFound, or the toast shows a wrong total.
		/// </summary>
		public const int TOTAL = 5;

		const float SHOW_TIME = 4f;
		const float FADE_TIME = 0.5f;

		public float frame;

		int found;
		StringBuilder title;
		StringBuilder countStr;

		public Achievable()
		{
			frame = 0f;
			countStr = new StringBuilder();
		}

		/// <summary>
		/// Shows the toast with the best count among the local players.
		/// </summary>
		public void Init()
		{
			found = 0;
			for (int i = 0; i < Game1.achievementMgr.playerAchievements.Length; i++)
			{
				// Slot 5 of each player's list is cast to GetAllAchievables; any other type in
				// that slot throws InvalidCastException.
				int n = GetFound((GetAllAchievables)Game1.achievementMgr.playerAchievements[i].achievementList[5]);
				if (n > found)
				{
					found = n;
				}
			}

			// Built once and kept, so Draw shows nothing until Init has run at least once.
			if (title == null)
			{
				title = new StringBuilder(WelnovoText.achievablesBead);
			}
			// The builder is cleared and refilled rather than reallocated, giving for example "3 /
			// 5".
			countStr.Length = 0;
			countStr.Append(found).Append(" / ").Append(TOTAL);

			frame = SHOW_TIME;
			Sound.PlaySnd(Sound.Category.FX, "bell");
		}

		static int GetFound(GetAllAchievables a)
		{
			int n = 0;
			if (a.openPresents) n++;
			if (a.doubleJump) n++;
			if (a.squirtgunFight) n++;
			if (a.killSquid) n++;
			if (a.watchCredits) n++;
			return n;
		}

		public void Update()
		{
			frame -= FMan.realTime;
			if (frame < 0f)
			{
				frame = 0f;
			}
		}

		public void Draw(SpriteBatch sprite)
		{
			if (frame <= 0f || title == null)
			{
				return;
			}

			float alpha = 1f;
			// Fades in over the first 0.5 and out over the last 0.5 of SHOW_TIME. With frame 3.8,
			// alpha is (4 - 3.8) / 0.5 = 0.4.
			if (frame > SHOW_TIME - FADE_TIME)
			{
				alpha = (SHOW_TIME - frame) / FADE_TIME;
			}
			else if (frame < FADE_TIME)
			{
				alpha = frame / FADE_TIME;
			}

			Vector2 loc = new Vector2(global::director.ScrollManager.screenSize.X / 2f, 90f);

			// Two copies of one backdrop; the first is flipped with its origin on its right edge,
			// so the pair mirrors around loc.
			for (int i = 0; i < 2; i++)
			{
				sprite.Draw(Game1.spritesTex, loc + new Vector2(0f, 10f), new Rectangle(640, 384, 256, 64), new Color(0f, 0f, 0f, alpha * 0.5f), 0f, (i == 0) ? new Vector2(256f, 32f) : new Vector2(0f, 32f), new Vector2(1f, 1.4f), (i == 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 1f);
			}

			sprite.Draw(Game1.itemsTex, loc + new Vector2(-160f, 10f), Game1.invCatalog.GetInvitemRect(InvCatalog.InvItemName.AchievablesBead), new Color(1f, 1f, 1f, alpha), 0f, new Vector2(128f, 128f), 0.3f, SpriteEffects.None, 1f);

			Text.DrawCText(sprite, loc + new Vector2(0f, -15f), title, new Color(1f, 1f, 1f, alpha), 0.8f, 1);
			Text.DrawCText(sprite, loc + new Vector2(0f, 15f), countStr, new Color(1f, 0.8f, 0.7f, alpha), 0.8f, 1);
		}
	}
}
