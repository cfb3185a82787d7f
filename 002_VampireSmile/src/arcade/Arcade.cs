using System.Collections.Generic;
using System.Text;
using IxdaRo.ai;
using IxdaRo.chars;
using IxdaRo.levels;
using IxdaRo.menu;

namespace IxdaRo.arcade
{
	public class Arcade
	{
		public enum ArcadeMode
		{
			Off,
			Arcade,
			DishChallenge
		}

		public const int ARCADE_PLAYER_WELNOVO = 0;

		public const int ARCADE_PLAYER_DISHWASHER = 1;

		public const int ARCADE_PLAYER_LOїC = 2;

		public const int ARCADE_PLAYER_HARGREAVES = 3;

		public const int ARCADE_PLAYER_MARA = 4;

		public int players;

		public int[] player;

		public Arcade.ArcadeMode arcadeMode;

		private float frame;

		public float blitzFrame;

		public float[,] hotPotatoFrame = new float[2, 2];

		public float slowVal = 3f;

		public static Dictionary<Level.ArcadeSpecial, StringBuilder[]> arcadeStrings;

		public Arcade()
		{
			player = new int[2];
			arcadeStrings = new Dictionary<Level.ArcadeSpecial, StringBuilder[]>();
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary = arcadeStrings;
			Level.ArcadeSpecial key = Level.ArcadeSpecial.Aerials;
			StringBuilder[] array = new StringBuilder[3];
			array[0] = new StringBuilder(WelnovoText.aerials);
			array[1] = new StringBuilder(WelnovoText.aerials_desc1);
			array[2] = new StringBuilder(WelnovoText.aerials_desc2);
			dictionary.Add(key, array);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary2 = arcadeStrings;
			Level.ArcadeSpecial key2 = Level.ArcadeSpecial.Blitz;
			StringBuilder[] obj = new StringBuilder[5];
			obj[0] = new StringBuilder(WelnovoText.blitz);
			obj[1] = new StringBuilder(WelnovoText.blitz_desc1);
			obj[2] = new StringBuilder(WelnovoText.blitz_desc2);
			obj[3] = new StringBuilder(WelnovoText.blitz_desc3);
			obj[4] = new StringBuilder(WelnovoText.blitz_desc4);
			dictionary2.Add(key2, obj);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary3 = arcadeStrings;
			Level.ArcadeSpecial key3 = Level.ArcadeSpecial.TurboBlitz;
			StringBuilder[] obj2 = new StringBuilder[5];
			obj2[0] = new StringBuilder(WelnovoText.blitz);
			obj2[1] = new StringBuilder(WelnovoText.blitz_desc1a);
			obj2[2] = new StringBuilder(WelnovoText.blitz_desc2a);
			obj2[3] = new StringBuilder(WelnovoText.blitz_desc3);
			obj2[4] = new StringBuilder(WelnovoText.blitz_desc4);
			dictionary3.Add(key3, obj2);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary4 = arcadeStrings;
			Level.ArcadeSpecial key4 = Level.ArcadeSpecial.ColorKeys;
			StringBuilder[] obj3 = new StringBuilder[4];
			obj3[0] = new StringBuilder(WelnovoText.colorKeys);
			obj3[1] = new StringBuilder(WelnovoText.colorKeys_desc1);
			obj3[2] = new StringBuilder(WelnovoText.colorKeys_desc2);
			obj3[3] = new StringBuilder(WelnovoText.colorKeys_desc3);
			dictionary4.Add(key4, obj3);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary5 = arcadeStrings;
			Level.ArcadeSpecial key5 = Level.ArcadeSpecial.HotPotato;
			StringBuilder[] obj4 = new StringBuilder[4];
			obj4[0] = new StringBuilder(WelnovoText.hotPotato);
			obj4[1] = new StringBuilder(WelnovoText.hotPotato_desc1);
			obj4[2] = new StringBuilder(WelnovoText.hotPotato_desc2);
			obj4[3] = new StringBuilder(WelnovoText.hotPotato_desc3);
			dictionary5.Add(key5, obj4);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary6 = arcadeStrings;
			Level.ArcadeSpecial key6 = Level.ArcadeSpecial.Instakill;
			StringBuilder[] obj5 = new StringBuilder[4];
			obj5[0] = new StringBuilder(WelnovoText.instakill);
			obj5[1] = new StringBuilder(WelnovoText.instakill_desc1);
			obj5[2] = new StringBuilder(WelnovoText.instakill_desc2);
			obj5[3] = new StringBuilder(WelnovoText.instakill_desc3);
			dictionary6.Add(key6, obj5);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary7 = arcadeStrings;
			Level.ArcadeSpecial key7 = Level.ArcadeSpecial.PowerPlayer;
			StringBuilder[] obj6 = new StringBuilder[6];
			obj6[0] = new StringBuilder(WelnovoText.powerPlayer);
			obj6[1] = new StringBuilder(WelnovoText.powerPlayer_desc1);
			obj6[2] = new StringBuilder(WelnovoText.powerPlayer_desc2);
			obj6[4] = new StringBuilder(WelnovoText.powerPlayer_desc3);
			obj6[5] = new StringBuilder(WelnovoText.powerPlayer_desc4);
			dictionary7.Add(key7, obj6);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary8 = arcadeStrings;
			Level.ArcadeSpecial key8 = Level.ArcadeSpecial.Slow;
			StringBuilder[] obj7 = new StringBuilder[4];
			obj7[0] = new StringBuilder(WelnovoText.bulletTime);
			obj7[1] = new StringBuilder(WelnovoText.bulletTime_desc1);
			obj7[2] = new StringBuilder(WelnovoText.bulletTime_desc2);
			obj7[3] = new StringBuilder(WelnovoText.bulletTime_desc3);
			dictionary8.Add(key8, obj7);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary9 = arcadeStrings;
			Level.ArcadeSpecial key9 = Level.ArcadeSpecial.SplitAerials;
			StringBuilder[] obj8 = new StringBuilder[6];
			obj8[0] = new StringBuilder(WelnovoText.splitAerials);
			obj8[1] = new StringBuilder(WelnovoText.splitAerials_desc1);
			obj8[2] = new StringBuilder(WelnovoText.splitAerials_desc2);
			obj8[4] = new StringBuilder(WelnovoText.splitAerials_desc3);
			obj8[5] = new StringBuilder(WelnovoText.splitAerials_desc4);
			dictionary9.Add(key9, obj8);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary10 = arcadeStrings;
			Level.ArcadeSpecial key10 = Level.ArcadeSpecial.NomNom;
			StringBuilder[] obj9 = new StringBuilder[4];
			obj9[0] = new StringBuilder(WelnovoText.omNomNom);
			obj9[1] = new StringBuilder(WelnovoText.omNomNom_desc1);
			obj9[2] = new StringBuilder(WelnovoText.omNomNom_desc2);
			obj9[3] = new StringBuilder(WelnovoText.omNomNom_desc3);
			dictionary10.Add(key10, obj9);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary11 = arcadeStrings;
			Level.ArcadeSpecial key11 = Level.ArcadeSpecial.CrackingSkull;
			StringBuilder[] obj10 = new StringBuilder[5];
			obj10[0] = new StringBuilder(WelnovoText.crackingSkulls);
			obj10[1] = new StringBuilder(WelnovoText.crackingSkulls_desc1);
			obj10[2] = new StringBuilder(WelnovoText.crackingSkulls_desc2);
			obj10[3] = new StringBuilder(WelnovoText.crackingSkulls_desc3);
			obj10[4] = new StringBuilder(WelnovoText.crackingSkulls_desc4);
			dictionary11.Add(key11, obj10);
			Dictionary<Level.ArcadeSpecial, StringBuilder[]> dictionary12 = arcadeStrings;
			Level.ArcadeSpecial key12 = Level.ArcadeSpecial.Vampire;
			StringBuilder[] obj11 = new StringBuilder[5];
			obj11[0] = new StringBuilder(WelnovoText.vampire);
			obj11[1] = new StringBuilder(WelnovoText.vampire_desc1);
			obj11[2] = new StringBuilder(WelnovoText.vampire_desc2);
			obj11[3] = new StringBuilder(WelnovoText.vampire_desc3);
			obj11[4] = new StringBuilder(WelnovoText.vampire_desc4);
			dictionary12.Add(key12, obj11);
		}

		public bool GetArcadeCoop()
		{
			if (arcadeMode == Arcade.ArcadeMode.Arcade)
			{
				return players == 2;
			}
			return false;
		}

		public void Update()
		{
			frame += FMan.frameTime;
			if (frame > 100f)
			{
				frame -= 100f;
			}
			switch (Game1.levelMgr.levels[3][Game1.levelMgr.currentLevel].arcadeSpecial)
			{
			case Level.ArcadeSpecial.Vampire:
			{
				for (int j = 0; j < 2; j++)
				{
					if (Game1.character[j].exists)
					{
						if (Game1.character[j].charUpdate.hp > 2f)
						{
							Game1.character[j].charUpdate.hp -= FMan.frameTime * 2f;
							if (Game1.character[j].charUpdate.hp < 2f)
							{
								Game1.character[j].charUpdate.hp = 2f;
							}
						}
						Game1.character[j].charUpdate.killsToHealth = 0;
					}
				}
				break;
			}
			case Level.ArcadeSpecial.Slow:
			{
				slowVal = 1f;
				long num = 0L;
				for (int i = 0; i < 2; i++)
				{
					if (Game1.gamePlayerMgr.gamePlayer[i].active && Game1.gamePlayerMgr.gamePlayer[i].comboFrame > 0f && Game1.gamePlayerMgr.gamePlayer[i].comboCount > num)
					{
						num = Game1.gamePlayerMgr.gamePlayer[i].comboCount;
					}
				}
				if (num > 5)
				{
					slowVal = 1f + (float)(num - 5) / 30f;
					if (slowVal > 2f)
					{
						slowVal = 2f;
					}
				}
				FMan.frameTime /= slowVal;
				break;
			}
			case Level.ArcadeSpecial.Blitz:
			case Level.ArcadeSpecial.TurboBlitz:
				if (Game1.levelMgr.levels[3][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.TurboBlitz && blitzFrame > 60f)
				{
					blitzFrame = 60f;
				}
				if (GameState.state == GameState.State.Playing)
				{
					for (int k = 0; k < Game1.character.Length; k++)
					{
						if (Game1.character[k].exists && Game1.character[k].team == Character.Team.BadGuys)
						{
							blitzFrame -= FMan.frameTime;
							if (blitzFrame < 0f)
							{
								for (int l = 0; l < 2; l++)
								{
									if (Game1.character[l].exists && Game1.character[l].charUpdate.hp >= 0f)
									{
										Game1.character[l].charUpdate.hp = -10f;
										Game1.character[l].charAnim.SetAnim("jhit", Game1.character[l].charUpdate);
										Game1.character[l].charUpdate.traj = new Microsoft.Xna.Framework.Vector2(0f, -300f);
										Game1.character[l].charUpdate.state = CharUpdate.State.Airborne;
									}
								}
								if (MainPlayer.uberDyingFrame < 1f)
								{
									MainPlayer.uberDyingFrame = 1f;
									Game1.menuMgr.SetLevel(MenuManager.LevelTitle.ArcadeYouAreDead);
									Game1.menuMgr.levels[16].alpha = 0f;
								}
							}
							break;
						}
					}
				}
				break;
			case Level.ArcadeSpecial.HotPotato:
				for (int i = 0; i < 2; i++)
				{
					if (Game1.character[i].exists && Game1.character[i].charUpdate.hp >= 0f)
					{
						hotPotatoFrame[i, 0] += FMan.frameTime * 0.5f;
						if (hotPotatoFrame[i, 1] > 0f)
						{
							hotPotatoFrame[i, 1] -= FMan.frameTime;
						}
					}
				}
				break;
			}
		}

		internal void Init()
		{
			blitzFrame = 120f;
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					hotPotatoFrame[i, j] = 0f;
				}
			}
		}
	}
}
