using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.hud;

namespace IxdaRo.storage
{
	public class PlayerLevelData
	{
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

		private const int WELNOVO_LEVEL_COUNT = 13;

		private const int DISH_LEVEL_COUNT = 12;

		private const int COOP_LEVEL_COUNT = 12;

		private const int ARCADE_LEVEL_COUNT = 50;

		public Dictionary<int, LevelTrackData> levelData;

		public bool wonGame;

		public List<string> uberFlags;

		public PlayerLevelData()
		{
			this.levelData = new Dictionary<int, LevelTrackData>();
			this.uberFlags = new List<string>();
			this.levelData.Add(0, new LevelTrackData(13));
			this.levelData.Add(1, new LevelTrackData(13));
			this.levelData.Add(2, new LevelTrackData(13));
			this.levelData.Add(3, new LevelTrackData(13));
			this.levelData.Add(4, new LevelTrackData(13));
			this.levelData.Add(5, new LevelTrackData(13));
			this.levelData.Add(6, new LevelTrackData(12));
			this.levelData.Add(7, new LevelTrackData(12));
			this.levelData.Add(8, new LevelTrackData(12));
			this.levelData.Add(9, new LevelTrackData(12));
			this.levelData.Add(10, new LevelTrackData(12));
			this.levelData.Add(11, new LevelTrackData(12));
			this.levelData.Add(12, new LevelTrackData(12));
			this.levelData.Add(13, new LevelTrackData(12));
			this.levelData.Add(14, new LevelTrackData(12));
			this.levelData.Add(15, new LevelTrackData(12));
			this.levelData.Add(16, new LevelTrackData(12));
			this.levelData.Add(17, new LevelTrackData(12));
			this.levelData.Add(18, new LevelTrackData(50));
			this.levelData.Add(19, new LevelTrackData(50));
		}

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
				for (int i = 0; i < 2; i++)
				{
					sprite.Draw(Game1.spritesTex, loc, new Rectangle?(new Rectangle(640, 384, 256, 64)), new Color(0f, 0f, 0f, alpha * 0.5f), 0f, default(Vector2), new Vector2(1.5f, 3.4f), (i == 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 1f);
				}
				float scale = 0.7f;
				float num = 25f;
				float num2 = 40f;
				float num3 = 190f;
				float maxWidth = 140f;
				Text.DrawCText(sprite, loc + new Vector2(30f, num2 + 0f * num), EndLevel.timeStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, num2 + 1f * num), EndLevel.scoreStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, num2 + 2f * num), EndLevel.killsStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, num2 + 3f * num), EndLevel.maxComboStr, new Color(1f, 1f, 1f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(30f, num2 + 4f * num), EndLevel.damageStr, new Color(1f, 0.3f, 0.3f, alpha), scale, 0, false, maxWidth);
				Text.DrawCText(sprite, loc + new Vector2(num3, num2 + 0f * num), time, new Color(1f, 1f, 1f, alpha), scale, 0);
				Text.DrawScore((int)(loc.X + num3), (int)(loc.Y + num2 + 1f * num), score, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				Text.DrawScore((int)(loc.X + num3), (int)(loc.Y + num2 + 2f * num), (long)kills, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				Text.DrawScore((int)(loc.X + num3), (int)(loc.Y + num2 + 3f * num), (long)maxCombo, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, scale);
				Text.DrawScore((int)(loc.X + num3), (int)(loc.Y + num2 + 4f * num), (long)damage, new Color(1f, 0.3f, 0.3f, alpha), sprite, true, 0f, scale);
			}
		}

		public static PlayerLevelData.LevelTrack GetTrackFromDifficulty(int ltrack, int difficulty)
		{
			PlayerLevelData.LevelTrack result = PlayerLevelData.LevelTrack.Arcade;
			switch (ltrack)
			{
			case 0:
				switch (difficulty)
				{
				case 0:
					result = PlayerLevelData.LevelTrack.PrettyPrincessWelnovo;
					break;
				case 1:
					result = PlayerLevelData.LevelTrack.EasyWelnovo;
					break;
				case 2:
					result = PlayerLevelData.LevelTrack.NormalWelnovo;
					break;
				case 3:
					result = PlayerLevelData.LevelTrack.NinjaWelnovo;
					break;
				case 4:
					result = PlayerLevelData.LevelTrack.SamuraiWelnovo;
					break;
				case 5:
					result = PlayerLevelData.LevelTrack.TourneyWelnovo;
					break;
				}
				break;
			case 1:
				switch (difficulty)
				{
				case 0:
					result = PlayerLevelData.LevelTrack.PrettyPrincessDish;
					break;
				case 1:
					result = PlayerLevelData.LevelTrack.EasyDish;
					break;
				case 2:
					result = PlayerLevelData.LevelTrack.NormalDish;
					break;
				case 3:
					result = PlayerLevelData.LevelTrack.NinjaDish;
					break;
				case 4:
					result = PlayerLevelData.LevelTrack.SamuraiDish;
					break;
				case 5:
					result = PlayerLevelData.LevelTrack.TourneyDish;
					break;
				}
				break;
			case 2:
				switch (difficulty)
				{
				case 0:
					result = PlayerLevelData.LevelTrack.PrettyPrincessCoop;
					break;
				case 1:
					result = PlayerLevelData.LevelTrack.EasyCoop;
					break;
				case 2:
					result = PlayerLevelData.LevelTrack.NormalCoop;
					break;
				case 3:
					result = PlayerLevelData.LevelTrack.NinjaCoop;
					break;
				case 4:
					result = PlayerLevelData.LevelTrack.SamuraiCoop;
					break;
				case 5:
					result = PlayerLevelData.LevelTrack.TourneyCoop;
					break;
				}
				break;
			case 3:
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

		public void Read(BinaryReader reader, int ID)
		{
			int num = reader.ReadInt32();
			this.uberFlags.Clear();
			this.wonGame = false;
			for (int i = 0; i < num; i++)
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
			if (this.levelData[1].levelData[12].score > 0L || 
			    this.levelData[2].levelData[12].score > 0L || 
			    this.levelData[3].levelData[12].score > 0L)
			{
				this.wonGame = true;
			}
		}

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
