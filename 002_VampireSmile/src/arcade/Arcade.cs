/*
 * Holds arcade-mode state and applies each arcade level's special rule once per frame. The
 * constructor fills a static table that maps each special to a title followed by description
 * lines. Update reads the special of the current arcade level and then changes shared game state
 * for that rule. It drains player health for Vampire, slows the frame time for Slow, runs a
 * countdown that kills the players for Blitz and TurboBlitz, and advances per-player timers for
 * HotPotato. Init resets the Blitz and HotPotato timers that Update later counts down or up.
 */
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
		/// <summary>
		/// Off means no arcade rules are in play; GetArcadeCoop only reports co-op when this is
		/// Arcade.
		/// </summary>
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

		/// <summary>
		/// Number of players in the arcade run; GetArcadeCoop treats 2 as co-op.
		/// </summary>
		public int players;

		/// <summary>
		/// Has two slots, one per player.
		/// </summary>
		public int[] player;

		public Arcade.ArcadeMode arcadeMode;

		/// <summary>
		/// Internal clock advanced by the unscaled frame time and wrapped into the range 0 to 100.
		/// </summary>
		private float frame;

		/// <summary>
		/// Blitz countdown; Init starts it at 120, and while bad guys exist it drops by the frame
		/// time until it passes zero.
		/// </summary>
		public float blitzFrame;

		/// <summary>
		/// Indexed [player, slot] for the first two characters; slot 0 counts up and slot 1 counts
		/// down toward zero during HotPotato.
		/// </summary>
		public float[,] hotPotatoFrame = new float[2, 2];

		/// <summary>
		/// Divisor applied to FMan.frameTime on Slow levels, kept between 1 and 2.
		/// </summary>
		public float slowVal = 3f;

		/// <summary>
		/// Static, so each new Arcade replaces the table. Index 0 of each array is the title and
		/// later entries are description lines.
		/// </summary>
		public static Dictionary<Level.ArcadeSpecial, StringBuilder[]> arcadeStrings;

		public Arcade()
		{
			player = new int[2];
			arcadeStrings = new Dictionary<Level.ArcadeSpecial, StringBuilder[]>();
			StringBuilder[] aerialsStrings = new StringBuilder[3];
			aerialsStrings[0] = new StringBuilder(WelnovoText.aerials);
			aerialsStrings[1] = new StringBuilder(WelnovoText.aerials_desc1);
			aerialsStrings[2] = new StringBuilder(WelnovoText.aerials_desc2);
			arcadeStrings.Add(Level.ArcadeSpecial.Aerials, aerialsStrings);
			StringBuilder[] blitzStrings = new StringBuilder[5];
			blitzStrings[0] = new StringBuilder(WelnovoText.blitz);
			blitzStrings[1] = new StringBuilder(WelnovoText.blitz_desc1);
			blitzStrings[2] = new StringBuilder(WelnovoText.blitz_desc2);
			blitzStrings[3] = new StringBuilder(WelnovoText.blitz_desc3);
			blitzStrings[4] = new StringBuilder(WelnovoText.blitz_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.Blitz, blitzStrings);
			// TurboBlitz reuses the Blitz title and its last two lines, and swaps in its own first
			// two lines.
			StringBuilder[] turboBlitzStrings = new StringBuilder[5];
			turboBlitzStrings[0] = new StringBuilder(WelnovoText.blitz);
			turboBlitzStrings[1] = new StringBuilder(WelnovoText.blitz_desc1a);
			turboBlitzStrings[2] = new StringBuilder(WelnovoText.blitz_desc2a);
			turboBlitzStrings[3] = new StringBuilder(WelnovoText.blitz_desc3);
			turboBlitzStrings[4] = new StringBuilder(WelnovoText.blitz_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.TurboBlitz, turboBlitzStrings);
			StringBuilder[] colorKeysStrings = new StringBuilder[4];
			colorKeysStrings[0] = new StringBuilder(WelnovoText.colorKeys);
			colorKeysStrings[1] = new StringBuilder(WelnovoText.colorKeys_desc1);
			colorKeysStrings[2] = new StringBuilder(WelnovoText.colorKeys_desc2);
			colorKeysStrings[3] = new StringBuilder(WelnovoText.colorKeys_desc3);
			arcadeStrings.Add(Level.ArcadeSpecial.ColorKeys, colorKeysStrings);
			StringBuilder[] hotPotatoStrings = new StringBuilder[4];
			hotPotatoStrings[0] = new StringBuilder(WelnovoText.hotPotato);
			hotPotatoStrings[1] = new StringBuilder(WelnovoText.hotPotato_desc1);
			hotPotatoStrings[2] = new StringBuilder(WelnovoText.hotPotato_desc2);
			hotPotatoStrings[3] = new StringBuilder(WelnovoText.hotPotato_desc3);
			arcadeStrings.Add(Level.ArcadeSpecial.HotPotato, hotPotatoStrings);
			StringBuilder[] instakillStrings = new StringBuilder[4];
			instakillStrings[0] = new StringBuilder(WelnovoText.instakill);
			instakillStrings[1] = new StringBuilder(WelnovoText.instakill_desc1);
			instakillStrings[2] = new StringBuilder(WelnovoText.instakill_desc2);
			instakillStrings[3] = new StringBuilder(WelnovoText.instakill_desc3);
			arcadeStrings.Add(Level.ArcadeSpecial.Instakill, instakillStrings);
			StringBuilder[] powerPlayerStrings = new StringBuilder[6];
			powerPlayerStrings[0] = new StringBuilder(WelnovoText.powerPlayer);
			powerPlayerStrings[1] = new StringBuilder(WelnovoText.powerPlayer_desc1);
			powerPlayerStrings[2] = new StringBuilder(WelnovoText.powerPlayer_desc2);
			powerPlayerStrings[4] = new StringBuilder(WelnovoText.powerPlayer_desc3);
			powerPlayerStrings[5] = new StringBuilder(WelnovoText.powerPlayer_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.PowerPlayer, powerPlayerStrings);
			StringBuilder[] bulletTimeStrings = new StringBuilder[4];
			bulletTimeStrings[0] = new StringBuilder(WelnovoText.bulletTime);
			bulletTimeStrings[1] = new StringBuilder(WelnovoText.bulletTime_desc1);
			bulletTimeStrings[2] = new StringBuilder(WelnovoText.bulletTime_desc2);
			bulletTimeStrings[3] = new StringBuilder(WelnovoText.bulletTime_desc3);
			arcadeStrings.Add(Level.ArcadeSpecial.Slow, bulletTimeStrings);
			StringBuilder[] splitAerialsStrings = new StringBuilder[6];
			splitAerialsStrings[0] = new StringBuilder(WelnovoText.splitAerials);
			splitAerialsStrings[1] = new StringBuilder(WelnovoText.splitAerials_desc1);
			splitAerialsStrings[2] = new StringBuilder(WelnovoText.splitAerials_desc2);
			splitAerialsStrings[4] = new StringBuilder(WelnovoText.splitAerials_desc3);
			splitAerialsStrings[5] = new StringBuilder(WelnovoText.splitAerials_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.SplitAerials, splitAerialsStrings);
			StringBuilder[] nomNomStrings = new StringBuilder[4];
			nomNomStrings[0] = new StringBuilder(WelnovoText.omNomNom);
			nomNomStrings[1] = new StringBuilder(WelnovoText.omNomNom_desc1);
			nomNomStrings[2] = new StringBuilder(WelnovoText.omNomNom_desc2);
			nomNomStrings[3] = new StringBuilder(WelnovoText.omNomNom_desc3);
			arcadeStrings.Add(Level.ArcadeSpecial.NomNom, nomNomStrings);
			StringBuilder[] crackingSkullStrings = new StringBuilder[5];
			crackingSkullStrings[0] = new StringBuilder(WelnovoText.crackingSkulls);
			crackingSkullStrings[1] = new StringBuilder(WelnovoText.crackingSkulls_desc1);
			crackingSkullStrings[2] = new StringBuilder(WelnovoText.crackingSkulls_desc2);
			crackingSkullStrings[3] = new StringBuilder(WelnovoText.crackingSkulls_desc3);
			crackingSkullStrings[4] = new StringBuilder(WelnovoText.crackingSkulls_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.CrackingSkull, crackingSkullStrings);
			StringBuilder[] vampireStrings = new StringBuilder[5];
			vampireStrings[0] = new StringBuilder(WelnovoText.vampire);
			vampireStrings[1] = new StringBuilder(WelnovoText.vampire_desc1);
			vampireStrings[2] = new StringBuilder(WelnovoText.vampire_desc2);
			vampireStrings[3] = new StringBuilder(WelnovoText.vampire_desc3);
			vampireStrings[4] = new StringBuilder(WelnovoText.vampire_desc4);
			arcadeStrings.Add(Level.ArcadeSpecial.Vampire, vampireStrings);
		}

		public bool GetArcadeCoop()
		{
			// Co-op needs both Arcade mode and exactly two players, so a two-player DishChallenge
			// returns false.
			if (arcadeMode == Arcade.ArcadeMode.Arcade)
			{
				return players == 2;
			}
			return false;
		}

		public void Update()
		{
			// This adds the frame time before any Slow scaling below, so this clock does not slow
			// down.
			frame += FMan.frameTime;
			if (frame > 100f)
			{
				frame -= 100f;
			}
			switch (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial)
			{
			case Level.ArcadeSpecial.Vampire:
			{
				// Only characters 0 and 1 are treated as players here.
				for (int j = 0; j < 2; j++)
				{
					if (Game1.character[j].exists)
					{
						// Health drains at twice the frame time and stops at 2, so it never falls
						// below 2. Health already at or below 2 is left alone. For example, hp 2.5
						// with frameTime 0.5 drops to 1.5 and is clamped to 2.
						if (Game1.character[j].charUpdate.hp > 2f)
						{
							Game1.character[j].charUpdate.hp -= FMan.frameTime * 2f;
							if (Game1.character[j].charUpdate.hp < 2f)
							{
								Game1.character[j].charUpdate.hp = 2f;
							}
						}
						// This is cleared every frame, so kills never build up toward health on
						// this level.
						Game1.character[j].charUpdate.killsToHealth = 0;
					}
				}
				break;
			}
			case Level.ArcadeSpecial.Slow:
			{
				// Reset every frame so the slowdown ends as soon as no combo is running.
				slowVal = 1f;
				long topCombo = 0L;
				for (int i = 0; i < 2; i++)
				{
					// Only active players whose combo is still live, with comboFrame above zero,
					// count toward the top combo.
					if (Game1.gamePlayerMgr.gamePlayer[i].active && Game1.gamePlayerMgr.gamePlayer[i].comboFrame > 0f && Game1.gamePlayerMgr.gamePlayer[i].comboCount > topCombo)
					{
						topCombo = Game1.gamePlayerMgr.gamePlayer[i].comboCount;
					}
				}
				if (topCombo > 5)
				{
					// Slowdown starts above 5 hits and grows by 1/30 per extra hit. A combo of 20
					// gives 1 + 15/30 = 1.5, and 35 or more reaches the cap of 2.
					slowVal = 1f + (float)(topCombo - 5) / 30f;
					if (slowVal > 2f)
					{
						slowVal = 2f;
					}
				}
				// This scales the shared frame time, so later reads of FMan.frameTime in this
				// frame see the slowed value.
				FMan.frameTime /= slowVal;
				break;
			}
			case Level.ArcadeSpecial.Blitz:
			case Level.ArcadeSpecial.TurboBlitz:
				// TurboBlitz caps the countdown at 60 every frame, half the 120 that Init sets.
				if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.TurboBlitz && blitzFrame > 60f)
				{
					blitzFrame = 60f;
				}
				if (GameState.state == GameState.State.Playing)
				{
					// The break after the first matching character makes the countdown tick once
					// per frame while any bad guy exists, not once per bad guy.
					for (int k = 0; k < Game1.character.Length; k++)
					{
						if (Game1.character[k].exists && Game1.character[k].team == Character.Team.BadGuys)
						{
							blitzFrame -= FMan.frameTime;
							if (blitzFrame < 0f)
							{
								for (int l = 0; l < 2; l++)
								{
									// The hp >= 0 check applies the kill once per player, even
									// though an expired countdown keeps this branch running on
									// every later frame.
									if (Game1.character[l].exists && Game1.character[l].charUpdate.hp >= 0f)
									{
										// Negative health with an upward launch and airborne state
										// shows the death hit.
										Game1.character[l].charUpdate.hp = -10f;
										Game1.character[l].charAnim.SetAnim("jhit", Game1.character[l].charUpdate);
										Game1.character[l].charUpdate.traj = new Microsoft.Xna.Framework.Vector2(0f, -300f);
										Game1.character[l].charUpdate.state = CharUpdate.State.Airborne;
									}
								}
								// Starting uberDyingFrame at 1 keeps the dead menu from being set
								// again on later frames. Its alpha starts at 0.
								if (MainPlayer.uberDyingFrame < 1f)
								{
									MainPlayer.uberDyingFrame = 1f;
									Game1.menuMgr.SetLevel(MenuManager.LevelTitle.ArcadeYouAreDead);
									Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeYouAreDead].alpha = 0f;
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
						// Slot 0 rises at half the frame time for each living player. Slot 1
						// counts down only while it is above zero, so it can end just below zero.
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
			// Starting value of the Blitz countdown; TurboBlitz lowers it to 60 on its first
			// Update.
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
