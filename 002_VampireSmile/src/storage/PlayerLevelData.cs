/*
 * Holds saved results for each level track: levelData maps each LevelTrack value to a
 * LevelTrackData with a fixed level count, and uberFlags holds free-form strings.
 * GetTrackFromDifficulty turns a campaign and difficulty into the key that callers use. Read and
 * Write use one binary layout: the flags, then every level record of tracks 0 to 19 in order, so
 * the enum, the level counts and both methods must change together. Read also works out wonGame.
 * DrawScoreCard renders one level's stats, and CopyData copies stats from another instance.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.hud;
using IxdaRo.levels;
using IxdaRo.player;

namespace IxdaRo.storage
{
	public class PlayerLevelData
	{
		/// <summary>
		/// The integer values 0 to 19 are both the dictionary keys and the save order; inserting or
		/// reordering members shifts what Read loads into each track.
		/// </summary>
		public enum LevelTrack
		{
			PrettyPrincessWelnovo,
			EasyWelnovo,
			NormalWelnovo,
			NinjaWelnovo,
			SamuraiWelnovo,
			TourneyWelnovo,
			PrettyPrincessDish,
			EasyDish,
			NormalDish,
			NinjaDish,
			SamuraiDish,
			TourneyDish,
			PrettyPrincessCoop,
			EasyCoop,
			NormalCoop,
			NinjaCoop,
			SamuraiCoop,
			TourneyCoop,
			Arcade,
			ArcadeCoop
		}

		/// <summary>
		/// Array sizes for each track; Read and Write process exactly this many records per track,
		/// so changing one changes the save layout.
		/// </summary>
		private const int WELNOVO_LEVEL_COUNT = 13;

		private const int DISH_LEVEL_COUNT = 12;

		private const int COOP_LEVEL_COUNT = 12;

		private const int ARCADE_LEVEL_COUNT = 50;

		public Dictionary<int, LevelTrackData> levelData;

		/// <summary>
		/// Set only by Read, from the last Welnovo level's scores.
		/// </summary>
		public bool wonGame;

		/// <summary>
		/// Written ahead of the level data and read back in the same order.
		/// </summary>
		public List<string> uberFlags;

		/// <summary>
		/// One entry for every enum member, keyed 0 to 19 with no gaps, which the levelData[i]
		/// loops in Read and Write need.
		/// </summary>
		public PlayerLevelData()
		{
			this.levelData = new Dictionary<int, LevelTrackData>();
			this.uberFlags = new List<string>();
			this.levelData.Add((int)PlayerLevelData.LevelTrack.PrettyPrincessWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.EasyWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NormalWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NinjaWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.SamuraiWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.TourneyWelnovo, new LevelTrackData(WELNOVO_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.PrettyPrincessDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.EasyDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NormalDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NinjaDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.SamuraiDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.TourneyDish, new LevelTrackData(DISH_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.PrettyPrincessCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.EasyCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NormalCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.NinjaCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.SamuraiCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.TourneyCoop, new LevelTrackData(COOP_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.Arcade, new LevelTrackData(ARCADE_LEVEL_COUNT));
			this.levelData.Add((int)PlayerLevelData.LevelTrack.ArcadeCoop, new LevelTrackData(ARCADE_LEVEL_COUNT));
		}

		/// <summary>
		/// Draws nothing when level is out of range or the level has no recorded time (time &lt;=
		/// 0). threedee 0 shifts the card 1 pixel right, 1 shifts it 1 left, and any other value
		/// leaves it in place.
		/// </summary>
		public void DrawScoreCard(SpriteBatch sprite, int track, int level, Vector2 loc, float alpha, int threedee)
		{
			if (level > -1 && level < this.levelData[track].levelData.Length)
			{
				if (this.levelData[track].levelData[level].time <= 0f)
				{
					return;
				}
				long score = this.levelData[track].levelData[level].score;
				System.Text.StringBuilder time = this.levelData[track].levelData[level].stime;
				float damage = this.levelData[track].levelData[level].damage;
				int maxCombo = this.levelData[track].levelData[level].maxCombo;
				int kills = this.levelData[track].levelData[level].kills;
				switch (threedee)
				{
				case 0:
					loc.X += 1f;
					break;
				case 1:
					loc.X -= 1f;
					break;
				}
				// The same backing rectangle is drawn twice, once mirrored, to form a wider
				// half-transparent black panel.
				for (int i = 0; i < 2; i++)
				{
					sprite.Draw(Game1.spritesTex, loc, new Rectangle?(new Rectangle(640, 384, 256, 64)), new Color(0f, 0f, 0f, alpha * 0.5f), 0f, default(Vector2), new Vector2(1.5f, 3.4f), (i == 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 1f);
				}
				// Labels sit at x + 30 and values at x + 190, with rows 25 apart starting at y +
				// 40; the kills row, for example, is at loc.Y + 40 + 2 * 25 = loc.Y + 90.
				float scale = 0.7f;
				float lineSpace = 25f;
				float firstLineY = 40f;
				float valueX = 190f;
				float maxWidth = 140f;
				Text.DrawCText(sprite, loc + new Vector2(30f, firstLineY + 0f * lineSpace), EndLevel.timeStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, firstLineY + 1f * lineSpace), EndLevel.scoreStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, firstLineY + 2f * lineSpace), EndLevel.killsStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, firstLineY + 3f * lineSpace), EndLevel.maxComboStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, firstLineY + 4f * lineSpace), EndLevel.damageStr, new Color(1f, 0.3f, 0.3f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(valueX, firstLineY + 0f * lineSpace), time, new Color(1f, 1f, 1f, alpha), scale, 0);
				Text.DrawScore((int)(loc.X + valueX), (int)(loc.Y + firstLineY + 1f * lineSpace), score, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				Text.DrawScore((int)(loc.X + valueX), (int)(loc.Y + firstLineY + 2f * lineSpace), (long)kills, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				Text.DrawScore((int)(loc.X + valueX), (int)(loc.Y + firstLineY + 3f * lineSpace), (long)maxCombo, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				// Damage is a float and is cut to a whole number for display.
				Text.DrawScore((int)(loc.X + valueX), (int)(loc.Y + firstLineY + 4f * lineSpace), (long)damage, new Color(1f, 0.3f, 0.3f, alpha), sprite, true, 0f, scale);
			}
		}

		/// <summary>
		/// Falls back to Arcade when the campaign or difficulty matches no case. For the arcade
		/// campaign, the choice depends on Game1.arcade.players being exactly 1.
		/// </summary>
		public static PlayerLevelData.LevelTrack GetTrackFromDifficulty(int ltrack, int difficulty)
		{
			PlayerLevelData.LevelTrack result = PlayerLevelData.LevelTrack.Arcade;
			switch (ltrack)
			{
			case LevelManager.WELNOVO_CAMPAIGN:
				switch (difficulty)
				{
				case GameSettings.DIFFICULTY_PRETTYPRINCESS:
					result = PlayerLevelData.LevelTrack.PrettyPrincessWelnovo;
					break;
				case GameSettings.DIFFICULTY_EASY:
					result = PlayerLevelData.LevelTrack.EasyWelnovo;
					break;
				case GameSettings.DIFFICULTY_NORMAL:
					result = PlayerLevelData.LevelTrack.NormalWelnovo;
					break;
				case GameSettings.DIFFICULTY_NINJA:
					result = PlayerLevelData.LevelTrack.NinjaWelnovo;
					break;
				case GameSettings.DIFFICULTY_SAMURAI:
					result = PlayerLevelData.LevelTrack.SamuraiWelnovo;
					break;
				case GameSettings.DIFFICULTY_SPEEDRUN:
					result = PlayerLevelData.LevelTrack.TourneyWelnovo;
					break;
				}
				break;
			case LevelManager.DISH_CAMPAIGN:
				switch (difficulty)
				{
				case GameSettings.DIFFICULTY_PRETTYPRINCESS:
					result = PlayerLevelData.LevelTrack.PrettyPrincessDish;
					break;
				case GameSettings.DIFFICULTY_EASY:
					result = PlayerLevelData.LevelTrack.EasyDish;
					break;
				case GameSettings.DIFFICULTY_NORMAL:
					result = PlayerLevelData.LevelTrack.NormalDish;
					break;
				case GameSettings.DIFFICULTY_NINJA:
					result = PlayerLevelData.LevelTrack.NinjaDish;
					break;
				case GameSettings.DIFFICULTY_SAMURAI:
					result = PlayerLevelData.LevelTrack.SamuraiDish;
					break;
				case GameSettings.DIFFICULTY_SPEEDRUN:
					result = PlayerLevelData.LevelTrack.TourneyDish;
					break;
				}
				break;
			case LevelManager.COOP_CAMPAIGN:
				switch (difficulty)
				{
				case GameSettings.DIFFICULTY_PRETTYPRINCESS:
					result = PlayerLevelData.LevelTrack.PrettyPrincessCoop;
					break;
				case GameSettings.DIFFICULTY_EASY:
					result = PlayerLevelData.LevelTrack.EasyCoop;
					break;
				case GameSettings.DIFFICULTY_NORMAL:
					result = PlayerLevelData.LevelTrack.NormalCoop;
					break;
				case GameSettings.DIFFICULTY_NINJA:
					result = PlayerLevelData.LevelTrack.NinjaCoop;
					break;
				case GameSettings.DIFFICULTY_SAMURAI:
					result = PlayerLevelData.LevelTrack.SamuraiCoop;
					break;
				case GameSettings.DIFFICULTY_SPEEDRUN:
					result = PlayerLevelData.LevelTrack.TourneyCoop;
					break;
				}
				break;
			case LevelManager.ARCADE:
				if (Game1.arcade.players == 1)
				{
					result = PlayerLevelData.LevelTrack.Arcade;
				} else {
					result = PlayerLevelData.LevelTrack.ArcadeCoop;
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Walks the source's keys and array lengths, so the target must have the same keys and
		/// arrays at least as long. uberFlags and wonGame are not copied.
		/// </summary>
		public void CopyData(PlayerLevelData src)
		{
            foreach(KeyValuePair<int, LevelTrackData> t in src.levelData) {
				for(int i=0;i<t.Value.levelData.Length;i++)
				{
					this.levelData[t.Key].levelData[i].damage = t.Value.levelData[i].damage;
					this.levelData[t.Key].levelData[i].kills = t.Value.levelData[i].kills;
					this.levelData[t.Key].levelData[i].maxCombo = t.Value.levelData[i].maxCombo;
					this.levelData[t.Key].levelData[i].score = t.Value.levelData[i].score;
					this.levelData[t.Key].levelData[i].stime = t.Value.levelData[i].stime;
					this.levelData[t.Key].levelData[i].time = t.Value.levelData[i].time;
				}
			}
		}

		/// <summary>
		/// Layout: an int32 flag count and that many strings, then for each track 0 to 19 and each
		/// level an int64 score, a float time (set through SetTime), an int32 maxCombo, a float
		/// damage and an int32 kills.
		/// </summary>
		public void Read(BinaryReader reader, int ID)
		{
			int flagCount = reader.ReadInt32();
			this.uberFlags.Clear();
			this.wonGame = false;
			for (int i = 0; i < flagCount; i++)
			{
				this.uberFlags.Add(reader.ReadString());
			}
			for (int i = 0; i < this.levelData.Count; i++)
			{
				for (int j = 0; j < this.levelData[i].levelData.Length; j++)
				{
					this.levelData[i].levelData[j].score = reader.ReadInt64();
					this.levelData[i].levelData[j].SetTime(reader.ReadSingle());
					this.levelData[i].levelData[j].maxCombo = reader.ReadInt32();
					this.levelData[i].levelData[j].damage = reader.ReadSingle();
					this.levelData[i].levelData[j].kills = reader.ReadInt32();
				}
			}
			// Index 12 is the last of the 13 Welnovo levels; a score there on the Easy, Normal or
			// Ninja track counts as beating the game.
			if (this.levelData[(int)PlayerLevelData.LevelTrack.EasyWelnovo].levelData[12].score > 0L || 
			    this.levelData[(int)PlayerLevelData.LevelTrack.NormalWelnovo].levelData[12].score > 0L || 
			    this.levelData[(int)PlayerLevelData.LevelTrack.NinjaWelnovo].levelData[12].score > 0L)
			{
				this.wonGame = true;
			}
		}

		/// <summary>
		/// Mirrors Read field by field and in the same track and level order; any change here must
		/// be matched there or saved files will load misaligned.
		/// </summary>
		public void Write(BinaryWriter writer, int ID)
		{
			writer.Write(this.uberFlags.Count);
			foreach (string current in this.uberFlags)
			{
				writer.Write(current);
			}
				for (int i = 0; i < this.levelData.Count; i++)
				{
					for (int j = 0; j < this.levelData[i].levelData.Length; j++)
					{
						writer.Write(this.levelData[i].levelData[j].score);
						writer.Write(this.levelData[i].levelData[j].time);
						writer.Write(this.levelData[i].levelData[j].maxCombo);
						writer.Write(this.levelData[i].levelData[j].damage);
						writer.Write(this.levelData[i].levelData[j].kills);
				}
			}
		}
	}
}
