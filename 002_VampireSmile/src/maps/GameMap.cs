/*
 * Keeps a cache of loaded maps by name and tracks which one is current, then drives a large set of
 * per-frame timers for map-wide effects such as lighting, quakes, scrolling scenery, particle
 * spawns, timed transitions and scripted sequences. SetMap switches and resets the current map,
 * and CurMap is the single lookup the rest of the class uses; while lich freakout mode is on,
 * CurMap returns the "lichworld" map instead. Update is meant to run once per frame after a map
 * has been set, since it reads CurMap() many times without a null check. Most timers count against
 * FMan.frameTime, so an earlier step that rescales frameTime slows every later step in the same
 * frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.maps;
using IxdaRo.achievements;
using IxdaRo.achievements.cheevos;
using IxdaRo.director;
using System.Net.Sockets;
using IxdaRo.world;
using IxdaRo.maps.script;
using IxdaRo.sprites.camsplat;
using IxdaRo.audio;
using IxdaRo.maps.foreground;
using IxdaRo.eightbit;
using IxdaRo.player;
using IxdaRo.chars;
using IxdaRo.sprites;
using ScrollManager = global::director.ScrollManager;

namespace IxdaRo.maps
	{
	public class GameMap
		{
		/// <summary>
		/// Stages of the sequence that Update drives. Intro watches the player's distance to
		/// characters marked invalid; Cem, Text and Dishes flicker the TV overlay until
		/// psychoTVFrame runs out; Blackout waits out psychoTVFrame and then starts the eight-bit
		/// game; None zeroes psychoTVAlpha.
		/// </summary>
		public enum InvalidPhase
			{
			None = 0,
			Intro,
			Cem,
			Text,
			Dishes,
			Blackout
			};
		public enum BeadTheme
			{
			None = 0,
			Contrast,
			Zune,
			ThreeDee,
			};
		/// <summary>
		/// Entries are added by CacheMap and SetMap and are never removed in this class, so a map
		/// object and its state persist across visits.
		/// </summary>
		public Dictionary<string, Map> mapMap;
		public string curMap;
		/// <summary>
		/// Cached result of mapMap[curMap]; SetMap assigns it directly and CurMap fills it in if it
		/// is still null.
		/// </summary>
		public Map curMapPointer;
		/// <summary>
		/// Filled from mapMap["lichworld"] the first time CurMap runs in lich freakout mode and
		/// kept afterwards, so later freakouts reuse the same map object.
		/// </summary>
		public Map lichMapPointer;
		public Environ environ;
		public script.Bucket bucket;
		public bool updating;
		public float fakeCeiling;
		public Themes theme;
		public bool fog;
		public bool haze;
		public bool halfhaze;
		public bool rain;
		public float xmax;
		public float xmin;
		public bool drips;
		public bool ashes;
		public bool glows;
		public bool wallBlood;
		public bool strobe;
		public bool water;
		public float waterLev;
		public float goresploded;
		public bool lichFreakoutMode;
		public int lichFreakoutSpeedyMode;
		public float lichFreakoutSpeedyFrame;
		public bool bgRefractMode;
		public float trapWarpFrame;
		public int hypnograbbed;
		public bool warpTrap;
		public int warpTrapX;
		public bool slippyWalls;
		float treadFrame;
		public bool fadingblackscreen;
		public bool blackscreen;
		public bool skullFarm;
		public bool lockCharMode;
		public float tvFrame;
		public float bigTvFrame;
		public float tankFrame;
		public float frame;
		public bool bedMode;
		public bool dentistChairMode;
		public bool zapchairmode;
		public bool chairScreamMode;
		/// <summary>
		/// DoorFocus reports this index only while doorFocusFrame is above 0.3.
		/// </summary>
		public int doorFocus;
		public float doorFocusFrame;
		public int scriptTrigX;
		public string scriptDestMap;
		public string scriptDestWorld;
		public bool bankerSplashed;
		public bool generalSplashed;
		public bool judgeSplashed;
		public bool welnovoDeathFocus;
		public float welnovoDeathFrame;
		public bool firstExe;
		public bool alert;
		public bool moaner;
		public float moanframe;
		public bool arrowsOff;
		public bool slavachase;
		public bool chainMash;
		public bool liftOn;
		public float liftFrame;
		public float liftSpeed;
		public float dishTransOutFrame;
		public string dishTransOutDest;
		public float electricInFrame;
		public bool nosplatter;
		public BeadTheme beadTheme;
		public bool engied;
		public float engiedFrame;
		public bool dragonReady;
		public float goryoAlpha;
		public bool goryoMode;
		public bool nekoToasty;
		public float nekoToastyFrame;
		public bool liftBlack;
		public float liftBlackFrame;
		public bool musicRamp;
		public int musicRampMin;
		public int musicRampMax;
		public bool bucketKillMode;
		public float CrazyTransitionOutFrame;
		public float CrazyTransitionInFrame;
		public bool noprize;
		public bool redlights;
		public float redLightval;
		public bool actuallyBlueLights;
		public float actuallyBlueLightval;
		public float forceX;
		public float forceY;
		public float forceFrame;
		public float descentFrame;
		public float descentSpeed;
		public bool rightgreensensors;
		public bool leftgreensensors;
		public bool liftStopMode;
		public float liftStopVal;
		public float psychoTVAlpha;
		public float psychoTVFrame;
		/// <summary>
		/// Random point that mapMonitorLoc drifts toward; Update picks a new one every 2 to 4
		/// seconds.
		/// </summary>
		Vector2 mapMonitorTarg;
		public Vector2 mapMonitorLoc;
		float mapMonitorFrame;
		public float puppeteerFrame;
		public float tankStopFrame;
		public foreground.ForeGroundMgr foregroundMgr;
		public Vector2[] fingerVec;
		public bool isPuppeteer;
		public InvalidPhase invalidPhase;
		public bool slavapounce;

		/// <summary>
		/// Creates every helper that Update and the draw calls dereference without null checks. The
		/// monitor location starts equal to its target, but mapMonitorFrame starts at zero, so the
		/// first Update picks a new target at once.
		/// </summary>
		public GameMap()
			{
			fingerVec = new Vector2[]
				{
				new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0)
				};
			mapMonitorTarg = new Vector2(64, 64);
			mapMonitorLoc = new Vector2(64, 64);
			mapMap = new Dictionary<string, Map>();
			environ = new Environ();
			bucket = new Bucket();
			theme = new Themes();
			foregroundMgr = new ForeGroundMgr();
			}

		/// <summary>
		/// Update lowers doorFocusFrame by frame time. If the frame is set to 1.0, the focused
		/// index is reported for about 0.7 seconds, and -1 after that.
		/// </summary>
		public int DoorFocus()
			{
			if (doorFocusFrame > 0.3f)
				{
				return doorFocus;
				}
			return -1;
			}

		/// <summary>
		/// Applies only on the welnovo, dish and co-op campaign tracks. Codes 64, 65 and 66 each
		/// mark one painting at most once, guarded by a flag this class never clears. Each player's
		/// achievement entry 6 must be a BloodyPaintings, because it is cast directly before the
		/// flag is set and Unlock(false) is called.
		/// </summary>
		public void SplashPortrait(int def)
			{
			if (Game1.levelMgr.currentTrack != levels.LevelManager.WELNOVO_CAMPAIGN && Game1.levelMgr.currentTrack != levels.LevelManager.DISH_CAMPAIGN && Game1.levelMgr.currentTrack != levels.LevelManager.COOP_CAMPAIGN)
				{
				return;
				}
			switch (def)
				{
				case 64:
					if (!bankerSplashed)
						{
						bankerSplashed = true;
							{
							for (int i = 0; i < Game1.GetPlayers(); i++)
							{
							BloodyPaintings bp = (BloodyPaintings)(Game1.achievementMgr.playerAchievements[i].achievementList[6]);
							bp.bankerPainting = true;
							bp.Unlock(false);
							}
							}
						break;
						}
					return;
				case 65:
					if (!generalSplashed)
						{
						generalSplashed = true;
							{
							for (int i = 0; i < Game1.GetPlayers(); i++)
							{
							BloodyPaintings bp = (BloodyPaintings)(Game1.achievementMgr.playerAchievements[i].achievementList[6]);
							bp.generalPainting = true;
							bp.Unlock(false);
							}
							}
						break;
						}
					return;
				case 66:
					if (!judgeSplashed)
						{
						judgeSplashed = true;
							{
							for (int i = 0; i < Game1.GetPlayers(); i++)
							{
							BloodyPaintings bp = (BloodyPaintings)(Game1.achievementMgr.playerAchievements[i].achievementList[6]);
							bp.judgePainting = true;
							bp.Unlock(false);
							}
							}
						break;
						}
					return;
				default:
					return;
				}
			}

		/// <summary>
		/// Skips names that are already cached, so a repeated call does not build the Map a second
		/// time.
		/// </summary>
		public void CacheMap(string map)
			{
			if (mapMap.ContainsKey(map))
				{
				return;
				}
			mapMap.Add(map, new Map(map));
			}

		/// <summary>
		/// The order matters: gore instances are stored while the outgoing map is still current,
		/// any pending entry map is cleared, and then the target map is fetched or built. After
		/// that, neighbours, map state, bead theme and ships are refreshed against the new map. A
		/// cached map is re-read only when its script manager asks for it.
		/// </summary>
		public void SetMap(string map)
			{
			// Skipped on the first call, when no map has been current yet.
			if (curMap != null && curMap != "")
				{
				Game1.spriteMan.goreInstanceMgr.SetInstances();
				}
			if (Game1.transMgr.enterMap != null)
				{
				Game1.transMgr.enterMap = null;
				}
			if (mapMap.ContainsKey(map))
				{
				curMap = map;
				// Only a cached map can need this. A map built in the else branch is freshly
				// constructed.
				if (mapMap[curMap].scriptMgr.resetNecessary)
					{
					mapMap[curMap].Read();
					}
				curMapPointer = mapMap[curMap];
				}
			else
				{
				mapMap.Add(map, new Map(map));
				curMap = map;
				curMapPointer = mapMap[curMap];
				}
			Game1.neighborMgr.Refresh(WorldManager.GetWorld(), curMapPointer);
			curMapPointer.Reset();
			Game1.beadMgr.UpdateMapTheme();
			environ.ResetShips();
			// Goes through CurMap() rather than curMapPointer, so while lich freakout mode is on,
			// the hashtag and the client processing apply to the lich map.
			CurMap().scriptMgr.SetHashTag();
			if (Game1.netSession.IsClient())
				{
				CurMap().scriptMgr.ClientProcess();
				}
			}

		/// <summary>
		/// Smashes every unsmashed window segment (segment def flags 53) on layer 1 whose vertical
		/// span strictly contains loc.Y. X is not checked. A segment at Y=100 with a height of 200
		/// matches for loc.Y=250, because 100 &lt; 250 and 300 &gt; 250. Each smash spawns 160
		/// sprites (40 rounds of three type-55 and one type-56), plays three sounds and sets a 0.5
		/// quake. The lift code in Update clears the smashed flag when it recycles a segment.
		/// </summary>
		public void SmashWindow(Vector2 loc)
			{
			Map map = CurMap();
			Layer layer = map.layer[1];
			for (int i = 0; i < layer.segment.Length; i++)
				{
				if (layer.segment[i] != null && layer.segment[i].idx > -1 && Game1.segDefMgr.segDef[layer.segment[i].idx].flags == 53 && layer.segment[i].loc.Y < loc.Y && (int)layer.segment[i].loc.Y + Game1.segDefMgr.segDef[layer.segment[i].idx].sRect.Height > (int)loc.Y && !layer.segment[i].smashed)
					{
					layer.segment[i].smashed = true;
					for (int j = 0; j < 40; j++)
						{
						for (int k = 0; k < 3; k++)
							{
							Game1.spriteMan.AddSprite(55, Rand.GetRandomVec2(loc.X - 10f, loc.X + 60f, loc.Y - 400f, loc.Y), Rand.GetRandomVec2(-1600, 0, -300, 400), Rand.GetRandomFloat(1f, 5), 0, 0);
							}
						Vector2 smokeLoc = Rand.GetRandomVec2(loc.X - 10f, loc.X + 60f, loc.Y - 400f, loc.Y);
						Game1.spriteMan.AddSprite(56, smokeLoc, Rand.GetRandomVec2(-400, 0, 0, 100), Rand.GetRandomFloat(1f, 5), 0, 0);
						}
					Sound.PlaySnd(Sound.Category.FX, "glass");
					Sound.PlaySnd(Sound.Category.FX, "bass");
					Sound.PlaySnd(Sound.Category.FX, "hit");
					QuakeManager.SetQuake(0.5f);
					}
				}
			}

		/// <summary>
		/// Runs once per frame. The boss-toast early return near the end skips only the ambient
		/// particle spawns, because every timer above it has already advanced.
		/// </summary>
		public void Update()
			{
			updating = true;
			bucket.Update();
			CurMap().scriptMgr.Update();
			if (doorFocusFrame > 0)
				{
				doorFocusFrame -= FMan.frameTime;
				}
			environ.aquarium.active = theme.theme == Themes.ThemeType.Aquarium;
			environ.Update(this);
			if (forceFrame > 0)
				{
				forceFrame -= FMan.frameTime;
				}
			// Uses realTime rather than frameTime, so the toast keeps its pace even when frameTime
			// is scaled down later in this method.
			if (nekoToastyFrame > 0)
				{
				nekoToastyFrame -= FMan.realTime;
				}
			// Moves 70 units per second on each axis toward the target minus 2. Both checks can
			// fire in one frame, so the monitor ends up jittering around that point instead of
			// stopping.
			mapMonitorFrame = mapMonitorFrame - FMan.frameTime;
			if (mapMonitorFrame < 0)
				{
				mapMonitorTarg = Rand.GetRandomVec2(64, 408, 64, 192);
				mapMonitorFrame = Rand.GetRandomFloat(2, 4);
				}
			if (mapMonitorLoc.X < mapMonitorTarg.X - 2)
				{
				mapMonitorLoc.X += FMan.frameTime * 70;
				}
			if (mapMonitorLoc.X > mapMonitorTarg.X - 2)
				{
				mapMonitorLoc.X -= FMan.frameTime * 70;
				}
			if (mapMonitorLoc.Y < mapMonitorTarg.Y - 2)
				{
				mapMonitorLoc.Y += FMan.frameTime * 70;
				}
			if (mapMonitorLoc.Y > mapMonitorTarg.Y - 2)
				{
				mapMonitorLoc.Y -= FMan.frameTime * 70;
				}
			foregroundMgr.Update();
			// The freakout ends once the main player's uber-dying frame reaches 1, and every
			// existing ghost character is removed along with it.
			if (lichFreakoutMode && MainPlayer.uberDyingFrame >= 1f)
				{
				lichFreakoutMode = false;
				for (int i = 0; i < Game1.character.Length; i++)
					{
					if (Game1.character[i].exists && Game1.character[i].GetMeta().isGhost)
						{
						Game1.character[i].exists = false;
						}
					}
				}
			// Comparing (int)(prev*N) with (int)(cur*N) fires once each time the value crosses a
			// 1/N step. This gives about N events per second at any frame rate, but at most one
			// per frame. Here, each spark starts 400 units from player 0 in a random direction,
			// with velocity offset*2, so it heads toward and past the player.
			if (electricInFrame > 0)
				{
				float prevElectricInFrame = electricInFrame;
				electricInFrame -= FMan.frameTime;
				if ((int)(prevElectricInFrame * 30) != (int)(electricInFrame * 30))
					{
					float angle = Rand.GetRandomFloat(0, 6.28f);
					Vector2 offset = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * 400f;
					Game1.spriteMan.AddSprite(59, Game1.character[0].charUpdate.loc - offset, offset * 2f, 1f, 0, 0);
					}
				}
			// Fades goryoAlpha toward 1 while goryo mode is on and toward 0 when it is off, taking
			// one second for a full fade.
			if (goryoMode)
				{
				if (goryoAlpha < 1f)
					{
					goryoAlpha += FMan.frameTime;
					if (goryoAlpha > 1f)
						{
						goryoAlpha = 1f;
						}
					}
				}
			else if (goryoAlpha > 0f)
				{
				goryoAlpha -= FMan.frameTime;
				if (goryoAlpha < 0f)
					{
					goryoAlpha = 0f;
					}
				}
			// Rising at 0.07 per second, the frame takes about 14.3 seconds to go from 0 to 1. The
			// < 1 guard makes the "yukideath" flag fire only once.
			if (welnovoDeathFocus && welnovoDeathFrame < 1f)
				{
				welnovoDeathFrame += FMan.frameTime * 0.07f;
				if (welnovoDeathFrame >= 1f)
					{
					Game1.gameMap.CurMap().scriptMgr.SetFlag("yukideath");
					}
				}
			// When the flower countdown crosses zero, characters 0 and 1 that exist, have hp >= 0
			// and carry the FlowerBead gain 0.25 hp, clamped to mhp.
			if (GameState.flowerFrame > 0)
				{
				GameState.flowerFrame -= FMan.frameTime;
				if (GameState.flowerFrame <= 0)
					{
					for (int i = 0; i < 2; i++)
						{
						if (Game1.character[i].exists && Game1.character[i].charUpdate.hp >= 0 && Game1.beadMgr.beads[i].HasBead(player.InvCatalog.InvItemName.FlowerBead))
							{
							Game1.character[i].charUpdate.hp += 0.25f;
							if (Game1.character[i].charUpdate.hp > Game1.character[i].charUpdate.mhp)
								{
								Game1.character[i].charUpdate.hp = Game1.character[i].charUpdate.mhp;
								}
							}
						}
					}
				}
			switch (invalidPhase)
				{
				case InvalidPhase.Intro:
					{
					if (invalidPhase != InvalidPhase.Intro)
						{
						break;
						}
					for (int i = 0; i < Game1.character.Length; i++)
						{
						if (!Game1.character[i].exists || !Game1.character[i].GetMeta().isInvalid)
							{
							continue;
							}
						// Only the horizontal distance to player 0 counts. Below 300 the phase
						// jumps to Blackout with a 5-second psychoTVFrame, but the rest of this
						// loop body still runs for that character in this frame.
						Vector2 distance = Game1.character[0].charUpdate.loc - Game1.character[i].charUpdate.loc;
						distance.X = Math.Abs(distance.X);
						if (distance.X < 300)
							{
							invalidPhase = InvalidPhase.Blackout;
							psychoTVFrame = 5f;
							Sound.PlaySnd(Sound.Category.FX, "clickoff");
							}
						// After subtracting 600, the remaining checks cover real distances under
						// 1200. At 900, tvAlpha = 1 - 300/600 = 0.5, and at 600 or less it is 1.
						distance.X -= 600;
						if (distance.X < 600)
							{
							float tvAlpha = distance.X / 600f;
							if (tvAlpha < 0f)
								{
								tvAlpha = 0f;
								}
							tvAlpha = 1f - tvAlpha;
							psychoTVAlpha = tvAlpha;
							if (distance.X < 500)
								{
								// Applies below a real distance of 1100. timeScale = max(0, (d -
								// 800) / 300) * 0.75 + 0.25. At d=950 this gives 0.625, at 800 or
								// less the floor of 0.25, and at 1100 it reaches 1.0, so the scale
								// has no jump at the boundary. Each invalid character in range
								// multiplies frameTime again.
								float timeScale = (distance.X - 200) / 300f;
								if (timeScale < 0f)
									{
									timeScale = 0f;
									}
								timeScale = timeScale * 0.75f + 0.25f;
								FMan.frameTime *= timeScale;
								}
							}
						else
							{
							// Beyond 1200 the overlay stays faintly present instead of vanishing.
							psychoTVAlpha = 0.01f;
							}
						// The static timer ticks once per invalid character in the loop, so two
						// such characters make it run twice as fast. Sounds play about 30%
						// static1, 35% static2 and 35% static3.
						Game1.eightBitGame.staticFrame -= FMan.realTime;
						if (Game1.eightBitGame.staticFrame <= 0f)
							{
							Game1.eightBitGame.staticFrame = 0.5f;
							if (Rand.CoinToss(0.3f))
								{
								Sound.PlaySnd(Sound.Category.FX, "static1");
								}
							else if (Rand.CoinToss(0.5f))
								{
								Sound.PlaySnd(Sound.Category.FX, "static2");
								}
							else
								{
								Sound.PlaySnd(Sound.Category.FX, "static3");
								}
							}
						}
					break;
					}
				case InvalidPhase.Cem:
				case InvalidPhase.Text:
				case InvalidPhase.Dishes:
					// While the countdown runs, the overlay alpha is re-rolled every frame and
					// screenFrame cycles from 0 to 10 at 4 per second. Each frame also has a 10%
					// chance of running DoKill(0).
					psychoTVAlpha = Rand.GetRandomFloat(0.1f, 0.65f);
					psychoTVFrame -= FMan.frameTime;
					Game1.eightBitGame.screenFrame += FMan.frameTime * 4f;
					if (Game1.eightBitGame.screenFrame > 10f)
						{
						Game1.eightBitGame.screenFrame -= 10f;
						}
					if (psychoTVFrame < 0f)
						{
						// On expiry, Cem starts eight-bit mode 2 and Text starts mode 1. Dishes
						// plays the "ikill" animation on player 0 and returns the phase to None.
						switch (invalidPhase)
							{
							case InvalidPhase.Cem:
								Game1.eightBitGame.Init(2);
								EightBitGame.enabled = true;
								break;
							case InvalidPhase.Text:
								Game1.eightBitGame.Init(1);
								EightBitGame.enabled = true;
								break;
							case InvalidPhase.Dishes:
								Game1.character[0].charAnim.SetAnim("ikill", Game1.character[0].charUpdate, true);
								invalidPhase = InvalidPhase.None;
								break;
							default:
								break;
							}
						}
					else if (Rand.CoinToss(0.1f))
						{
						Game1.killManager.DoKill(0);
						}
					break;
				case InvalidPhase.Blackout:
					psychoTVFrame -= FMan.frameTime;
					if (psychoTVFrame <= 0f)
						{
						Game1.eightBitGame.Init(0);
						EightBitGame.enabled = true;
						}
					break;
				default:
					psychoTVAlpha = 0;
					break;
				}
			// Once set above zero, goresploded climbs by 0.1 per second. At the moment it crosses
			// 1, auto-splode characters are removed, sprites are cleared and the scroll is jolted
			// by 100 to 120 units in Y. From 1 to 2 it rains gibs. Once it is capped at 2, each
			// frame's increase is clamped straight back, so the else branch never runs again and
			// the rain stops.
			if (goresploded > 0f)
				{
				float prevGoresploded = goresploded;
				goresploded += FMan.frameTime / 10;
				if (prevGoresploded < 1f && goresploded >= 1f)
					{
					for (int i = 0; i < Game1.character.Length; i++)
						{
						if (Game1.character[i].GetMeta().autoGroundSplode)
							{
							Game1.character[i].exists = false;
							}
						}
					Game1.spriteMan.Reset();
					QuakeManager.SetQuake(0.2f);
					Sound.PlaySnd(Sound.Category.FX, "wetdrop");
					Sound.PlaySnd(Sound.Category.FX, "splat");
					FMan.slowFrame = 0f;
					ScrollManager.scroll += Rand.GetRandomVec2(-30, 30, 100, 120);
					}
				if (goresploded > 2f)
					{
					goresploded = 2f;
					}
				else if (goresploded >= 1f && (int)(prevGoresploded * 40) != (int)(goresploded * 40) && Rand.CoinToss(0.8f))
					{
					Vector2 fallLoc = new Vector2(Rand.GetRandomFloat(ScrollManager.GetRealLoc(default(Vector2), 1f).X, ScrollManager.GetRealLoc(new Vector2(ScrollManager.screenSize.X, 0), 1f).X), ScrollManager.GetRealLoc(default(Vector2), 1f).Y);
					if (Rand.CoinToss(0.5f))
						{
						Game1.spriteMan.AddGib(fallLoc, Rand.GetRandomVec2(-50f, 50f, 0f, 100f), Rand.GetRandomInt(0, 2), Game1.charMeta[CharMeta.Zombie].headTex, Game1.charMeta[CharMeta.Zombie].torsoTex, Game1.charMeta[CharMeta.Zombie].legsTex, Game1.charMeta[CharMeta.Zombie].weapTex, 1, "headfall", "headland", 0.35f, CurMap(), 0, 0, -1, -1);
						}
					else
						{
						Game1.spriteMan.AddGib(fallLoc, Rand.GetRandomVec2(-50f, 50f, 0f, 100f), Rand.GetRandomInt(0, 2), Game1.charMeta[CharMeta.Zombie].headTex, Game1.charMeta[CharMeta.Zombie].torsoTex, Game1.charMeta[CharMeta.Zombie].legsTex, Game1.charMeta[CharMeta.Zombie].weapTex, 1, "armfall", "armland", 0.35f, CurMap(), 0, 0, -1, -1);
						}
					}
				}
			tvFrame += FMan.frameTime * 0.05f;
			if (tvFrame > 1f)
				{
				tvFrame -= 1f;
				}
			bigTvFrame += FMan.frameTime;
			if (bigTvFrame > 22f)
				{
				bigTvFrame = 0;
				}
			// prevFrame is kept for the crossing tests further down. When frame wraps from above
			// 100 to 0, each of those tests fires once extra.
			float prevFrame = frame;
			frame += FMan.frameTime;
			if (frame > 100f)
				{
				frame = 0;
				}
			// Plays the engine flame sound five times per second on the PrisonOut theme.
			if (theme.theme == Themes.ThemeType.PrisonOut && (int)(prevFrame * 5) != (int)(frame * 5))
				{
				Sound.PlaySnd(Sound.Category.FX, "engineflame");
				}
			// The landing sounds play once, when the countdown crosses 1. Smoke sprites spawn
			// about 60 times per second while the countdown is above 0.9, and the quake strength
			// each frame equals the time remaining.
			if (tankStopFrame > 0)
				{
				float prevTankStopFrame = tankStopFrame;
				tankStopFrame -= FMan.frameTime;
				if (prevTankStopFrame >= 1 && tankStopFrame < 1)
					{
					Sound.PlaySnd(Sound.Category.FX, "bass");
					Sound.PlaySnd(Sound.Category.FX, "tankland");
					Sound.PlaySnd(Sound.Category.FX, "robodie");
					}
				if (tankStopFrame > 0.9f && (int)(prevTankStopFrame * 60) != (int)(tankStopFrame * 60))
					{
					Game1.spriteMan.AddSprite(89, Rand.GetRandomVec2(0f, 500f, 1000f, 1200f), Rand.GetRandomVec2(100f, 1000f, -100f, 0f), Rand.GetRandomFloat(15f, 25f), 0, 0);
					}
				QuakeManager.SetQuake(tankStopFrame);
				}
			// Quake and brightness rise as the countdown falls. At zero the map switches to
			// dishTransOutDest with a 5-second crazy transition in, and then characters and scroll
			// are placed at X=640, shifted in Y according to the destination.
			if (dishTransOutFrame > 0)
				{
				QuakeManager.SetQuake(1f - dishTransOutFrame);
				QuakeManager.SetBright(1f - dishTransOutFrame);
				dishTransOutFrame -= FMan.frameTime;
				if (dishTransOutFrame <= 0)
					{
					Game1.gameMap.CrazyTransitionInFrame = 5f;
					Sound.PlaySnd(Sound.Category.FX, "lieend");
					Game1.gameMap.SetMap(dishTransOutDest);
					float yShift = 0f;
					string key;
					if ((key = dishTransOutDest) != null)
						{
						if (!(key == "final"))
							{
							// For "judge", the shift is -512 and there is no crazy transition.
							// Bad-guy characters from index 4 onward that are in a grabbed
							// animation are moved to its end animation.
							if (key == "judge")
								{
								yShift = -512f;
								Game1.gameMap.CrazyTransitionInFrame = 0f;
								for (int l = 4; l < Game1.character.Length; l++)
									{
									if (!Game1.character[l].exists || Game1.character[l].team != Character.Team.BadGuys)
										{
										continue;
										}
									string animName;
									if ((animName = Game1.character[l].charAnim.animName) != null)
										{
										switch (animName)
											{
											case "dishgrabbed2":
												Game1.character[l].charAnim.SetAnim("dishgrabbed2end", Game1.character[l].charUpdate);
												break;
											case "yukigrabbed2":
												Game1.character[l].charAnim.SetAnim("yukigrabbed2end", Game1.character[l].charUpdate);
												break;
											default:
												break;
											}
										}
									}
								}
							}
						else
							{
							// For "final", the shift is -128 and the zoom is pushed almost to
							// zero. Any other destination gets no Y shift.
							yShift = -128f;
							ScrollManager.zoom = 0.01f;
							}
						}
					for (int m = 0; m < Game1.character.Length; m++)
						{
						if (Game1.character[m].exists)
							{
							Game1.character[m].charUpdate.loc.Y += yShift;
							Game1.character[m].charUpdate.loc.X = 640f;
							}
						}
					Game1.spriteMan.Reset();
					ScrollManager.scroll.Y += yShift;
					ScrollManager.scroll.X = 640f;
					QuakeManager.SetBright(1f);
					// The new position of player 0, after the move, becomes the transition entry
					// point.
					Game1.transMgr.enterVec = Game1.character[0].charUpdate.loc;
					}
				}
			// Ramps engiedFrame to 1 over four seconds and holds it there.
			if (engied)
				{
				engiedFrame += FMan.frameTime * 0.25f;
				if (engiedFrame > 1f)
					{
					engiedFrame = 1f;
					}
				}
			if (theme.theme == Themes.ThemeType.GearCloset)
				{
				QuakeManager.SetQuake(0.02f);
				}
			// The red lights fade in over two seconds and out in a third of a second. moaner is
			// switched on while they are lit, and switched off only during the fade-out.
			if (redlights)
				{
				moaner = true;
				if (redLightval < 1f)
					{
					redLightval += FMan.frameTime * 0.5f;
					if (redLightval > 1f)
						{
						redLightval = 1f;
						}
					}
				}
			else if (redLightval > 0f)
				{
				moaner = false;
				redLightval -= FMan.frameTime * 3f;
				if (redLightval < 0f)
					{
					redLightval = 0f;
					}
				}
			if (actuallyBlueLights)
				{
				if (actuallyBlueLightval < 1f)
					{
					actuallyBlueLightval += FMan.frameTime * 0.5f;
					if (actuallyBlueLightval > 1f)
						{
						actuallyBlueLightval = 1f;
						}
					}
				// About 50 checks per second, each with a 15% chance, once the blue light value
				// passes 0.5. The burst size is (value - 0.5) * 25, truncated, so a value of 1
				// gives 12 sparks and 0.52 gives 0. A burst of 0 sparks does nothing, including no
				// flash.
				if (actuallyBlueLightval > 0.5f && (int)(prevFrame * 50) != (int)(frame * 50) && Rand.CoinToss(0.15f))
					{
					Vector2 spawnTopLeft = ScrollManager.GetRealLoc(new Vector2(0, -100), 1);
					Vector2 spawnBottomRight = ScrollManager.GetRealLoc(new Vector2(ScrollManager.screenSize.X, ScrollManager.screenSize.Y / 2), 1);
					Vector2 spawnLoc = Rand.GetRandomVec2(spawnTopLeft.X, spawnBottomRight.X, spawnTopLeft.Y, spawnBottomRight.Y);
					int count = (int)((actuallyBlueLightval - 0.5f) * 25f);
					if (count > 0)
						{
						for (int n = 0; n < count; n++)
							{
							Game1.spriteMan.AddSprite((int)SpriteManager.Index.Spark, spawnLoc, Rand.GetRandomVec2(-600, 600, -600, 600), 0f, (int)Sprite.Color.White, 0);
							}
						QuakeManager.SetBright(0.125f);
						}
					}
				}
			// The trap fires once, when player 0 moves left of warpTrapX. The flash and contrast
			// decay begins on the next frame through the else branch.
			if (warpTrap)
				{
				if (Game1.character[0].charUpdate.loc.X < warpTrapX)
					{
					warpTrap = false;
					trapWarpFrame = 0.16f;
					Game1.character[0].charUpdate.ForceWarp();
					QuakeManager.SetQuake(0.2f);
					Sound.PlaySnd(Sound.Category.FX, "slam");
					Sound.PlaySnd(Sound.Category.FX, "zbomb");
					Sound.PlaySnd(Sound.Category.FX, "gitwarp");
					Sound.PlaySnd(Sound.Category.FX, "crush");
					}
				}
			else if (trapWarpFrame > 0f)
				{
				// Starting at 0.16, the brightness falls from 1.0 to 0 over the first 0.02
				// seconds, while the contrast falls from 0.8 to 0 over the whole 0.16.
				if (trapWarpFrame > 0.14f)
					{
					QuakeManager.bright = (trapWarpFrame - 0.14f) * 50f;
					}
				else
					{
					QuakeManager.bright = 0f;
					}
				QuakeManager.contrast = trapWarpFrame * 5f;
				trapWarpFrame -= FMan.frameTime;
				}
			// Layers 0, 1 and 4 scroll left at 60 * descentSpeed units per second and wrap by
			// +3000 once past X=-700. Layers 2 and 3 stay put. During a warp transition, the speed
			// is scaled by outFrame, or by 1 - 2*inFrame; for example, inFrame 0.25 halves it.
			if (theme.theme == Themes.ThemeType.Tank || theme.theme == Themes.ThemeType.TankBrite)
				{
				fog = false;
				Map map = CurMap();
				descentSpeed = 1f;
				if (Game1.transMgr.outFrame > 0 && Game1.transMgr.direction == TransitionManager.TransitionDirection.Warp)
					{
					descentSpeed *= Game1.transMgr.outFrame;
					if (descentSpeed < 0)
						{
						descentSpeed = 0f;
						}
					}
				if (Game1.transMgr.inFrame > 0f && Game1.transMgr.direction == TransitionManager.TransitionDirection.Warp)
					{
					descentSpeed *= 1f - Game1.transMgr.inFrame * 2f;
					if (descentSpeed < 0)
						{
						descentSpeed = 0f;
						}
					}
				tankFrame += FMan.frameTime * 0.05f * descentSpeed;
				if (tankFrame > 1f)
					{
					tankFrame -= 1f;
					}
				for (int layerIdx = 0; layerIdx < 5; layerIdx++)
					{
					if (layerIdx == 2 || layerIdx == 3)
						{
						continue;
						}
					Layer layer2 = map.layer[layerIdx];
					for (int segIdx = 0; segIdx < layer2.segment.Length; segIdx++)
						{
						Segment segment = layer2.segment[segIdx];
						if (segment != null && segment.idx > -1)
							{
							segment.loc -= new Vector2(30, 0) * descentSpeed * FMan.frameTime * 2;
							if (segment.loc.X < -700f)
								{
								segment.loc += new Vector2(3000, 0);
								}
							}
						}
					}
				treadFrame -= FMan.frameTime;
				// The tread sound repeats every three seconds, but only at full speed. This shares
				// treadFrame and descentSpeed with the Descent theme below.
				if (treadFrame < 0f && descentSpeed >= 1)
					{
					treadFrame += 3;
					Sound.PlaySnd(Sound.Category.FX, "treads");
					}
				}
			// Speed is 0 for the first five seconds, rises linearly to 5 at ten seconds (7.5 s
			// gives 2.5) and then holds. Any outgoing transition overrides it with 5*outFrame. The
			// engine sound starts after four seconds and repeats every half second.
			if (theme.theme == Themes.ThemeType.Descent)
				{
				descentFrame += FMan.frameTime;
				if (descentFrame > 4f)
					{
					treadFrame -= FMan.frameTime;
					if (treadFrame < 0f)
						{
						Sound.PlaySnd(Sound.Category.FX, "shuttleengine");
						treadFrame += 0.5f;
						}
					}
				else
					{
					treadFrame = 0f;
					}
				descentSpeed = 0f;
				if (!(descentFrame < 5))
					{
					if (descentFrame < 10f)
						{
						descentSpeed = descentFrame - 5f;
						}
					else
						{
						descentSpeed = 5f;
						}
					}
				if (Game1.transMgr.outFrame > 0)
					{
					descentSpeed = 5f * Game1.transMgr.outFrame;
					}
				// Sets a quake floor proportional to speed; at full speed it is 5/121, about
				// 0.041.
				if (QuakeManager.quake < descentSpeed / 121f)
					{
					QuakeManager.quake = descentSpeed / 121f;
					}
				Map map = CurMap();

				for (int layerIdx = 0; layerIdx < 5; layerIdx++)
					{
					if (layerIdx != 2 && layerIdx != 3)
						{
						Layer layer3 = map.layer[layerIdx];
						for (int segIdx = 0; segIdx < layer3.segment.Length; segIdx++)
							{
							Segment segment = layer3.segment[segIdx];
							if (segment != null && segment.idx > -1)
								{
								// Layers 0, 1 and 4 drift by (-60, -10) * speed per second and
								// wrap by (3000, 500) once past X=-1000. Layer 2 segments with
								// flags 41 spin at speed radians per second.
								segment.loc -= new Vector2(30, 5) * descentSpeed * FMan.frameTime * 2f;
								if (segment.loc.X < -1000f)
									{
									segment.loc += new Vector2(3000, 500);
									}
								}
							}
						}
					if (layerIdx == 2)
						{
						Layer layer4 = map.layer[layerIdx];
						for (int segIdx = 0; segIdx < layer4.segment.Length; segIdx++)
							{
							Segment segment = layer4.segment[segIdx];
							if (segment != null && segment.idx > -1 && Game1.segDefMgr.segDef[segment.idx].flags == 41)
								{
								segment.rotation += descentSpeed * FMan.frameTime;
								if (segment.rotation > 6.28f)
									{
									segment.rotation -= 6.28f;
									}
								}
							}
						}
					}
				}
			// The lift speed ramp matches the descent ramp above. After 15 seconds the fog is
			// turned off, and after 30 the haze. liftStopVal reaches 1 in a quarter second while
			// stop mode is on and decays over five seconds otherwise, and the speed is scaled by 1
			// - liftStopVal.
			if (liftOn)
				{
				liftFrame += FMan.frameTime;
				if (liftFrame > 15f)
					{
					fog = false;
					}
				if (liftFrame > 30)
					{
					haze = false;
					}
				liftSpeed = 0f;
				if (!(liftFrame < 5))
					{
					if (liftFrame < 10)
						{
						liftSpeed = liftFrame - 5f;
						}
					else
						{
						liftSpeed = 5f;
						}
					}
				if (liftStopMode)
					{
					liftStopVal += FMan.frameTime * 4f;
					if (liftStopVal > 1)
						{
						liftStopVal = 1f;
						}
					}
				else
					{
					liftStopVal -= FMan.frameTime * 0.2f;
					if (liftStopVal < 0)
						{
						liftStopVal = 0f;
						}
					}
				if (liftStopVal > 0)
					{
					liftSpeed *= 1f - liftStopVal;
					}
				if (Game1.transMgr.outFrame > 0)
					{
					liftSpeed = 5f * Game1.transMgr.outFrame;
					}
				if (QuakeManager.quake < liftSpeed / 121f)
					{
					QuakeManager.quake = liftSpeed / 121f;
					}
				Map map = CurMap();
				bool passedFlag8Segment = false;
				if (liftBlack)
					{
					liftBlackFrame += 50f * liftSpeed * FMan.frameTime * 2;
					}

				// Every layer's segments, except those with flags 52, move down by 100 * liftSpeed
				// per second. Past ySize*32 + 1200 (1840 for ySize 20), a segment is lifted by
				// 2140 and un-smashed. Recycled segments on layers 0 and 2 are deleted. On layer 3
				// a segment is kept if it has flags 8 or comes after a flags-8 segment seen
				// earlier on that layer in this frame.
				for (int layerIdx = 0; layerIdx < 5; layerIdx++)
					{
					Layer layer5 = map.layer[layerIdx];
					for (int segIdx = 0; segIdx < layer5.segment.Length; segIdx++)
						{
						Segment segment = layer5.segment[segIdx];
						if (segment != null && segment.idx > -1 && Game1.segDefMgr.segDef[segment.idx].flags != 52)
							{
							if (layerIdx == 3 && Game1.segDefMgr.segDef[segment.idx].flags == 8)
								{
								passedFlag8Segment = true;
								}
							segment.loc += new Vector2(0, 50) * liftSpeed * FMan.frameTime * 2f;
							if (segment.loc.Y > map.ySize * 64f * 0.5f + 1200f)
								{
								segment.loc -= new Vector2(0, 2140);
								segment.smashed = false;
								// A recycled flags-54 segment spawns the locked monster only while
								// dragonReady is set, which limits it to one spawn per arming.
								if (Game1.segDefMgr.segDef[segment.idx].flags == 54 && dragonReady)
									{
									Game1.spawnMgr.SpawnLockedMonster(new Vector2(825, 1150), 30, "");
									dragonReady = false;
									}
								if (layerIdx == 2 || layerIdx == 0 || layerIdx == 3)
									{
									if (layerIdx == 3)
										{
										if (Game1.segDefMgr.segDef[segment.idx].flags != 8 && !passedFlag8Segment)
											{
											layer5.segment[segIdx] = null;
											}
										}
									else
										{
										layer5.segment[segIdx] = null;
										}
									}
								}
							}
						}
					}
				}
			// The view corners in world coordinates are taken once here and reused by the ambient
			// spawns at the end.
			Vector2 viewTopLeft = ScrollManager.GetRealLoc(default(Vector2), 1);
			Vector2 viewBottomRight = ScrollManager.GetRealLoc(ScrollManager.screenSize, 1);
			Layer layer6 = CurMap().layer[2];
			for (int segIdx = 0; segIdx < layer6.segment.Length; segIdx++)
				{
				if (layer6.segment[segIdx] != null)
					{
					layer6.segment[segIdx].Update();
					}
				}
			// At 0.7 per second, a crazy transition in set to 5 lasts about 7.1 seconds. The
			// transition out falls at 4 per second.
			if (CrazyTransitionInFrame > 0)
				{
				CrazyTransitionInFrame -= FMan.frameTime * 0.7f;
				}
			if (CrazyTransitionOutFrame > 0)
				{
				CrazyTransitionOutFrame -= FMan.frameTime * 4f;
				}
			// The first moan plays as soon as moaner turns on with an expired timer, and the moan
			// then repeats every 18 seconds.
			if (moaner)
				{
				moanframe -= FMan.frameTime;
				if (moanframe < 0)
					{
					Sound.PlaySnd(Sound.Category.FX, "moan");
					moanframe = 18;
					}
				}
			if (Game1.camMgr.bossToast.IsActive())
				{
				return;
				}
			if (water)
				{
				Game1.spriteMan.AddCamsplat(IxdaRo.sprites.camsplat.CamSplat.CamSplatType.Water);
				}
			// About 45 drips per second, spread across the view width 360 units above the scroll
			// position and falling at 1500.
			if (drips && (int)(prevFrame * 45) != (int)(frame * 45))
				{
				Game1.spriteMan.AddSprite(27, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, ScrollManager.scroll.Y - 360, ScrollManager.scroll.Y - 360), new Vector2(0, 1500), Rand.GetRandomFloat(1, 2), 0, 0);
				}
			if (glows && (int)(prevFrame * 25) != (int)(frame * 25))
				{
				Game1.spriteMan.AddSprite(28, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, -100, (viewTopLeft.Y + viewBottomRight.Y) / 2 + viewTopLeft.Y), Rand.GetRandomVec2(-100f, 100f, -100f, 100f), Rand.GetRandomFloat(0.04f, 0.05f), 0, 0);
				}
			// The EscapeOut theme adds two fast left-moving sprites about 61 times per second.
			if (theme.theme == Themes.ThemeType.EscapeOut && (int)(prevFrame * 61) != (int)(frame * 61))
				{
				Game1.spriteMan.AddSprite(16, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, -100, (viewTopLeft.Y + viewBottomRight.Y) / 2 + viewTopLeft.Y), Rand.GetRandomVec2(-2200f, -2100f, -100f, 100f), Rand.GetRandomFloat(0.35f, 0.4f), 0, 0);
				Game1.spriteMan.AddSprite(18, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, -100, (viewTopLeft.Y + viewBottomRight.Y) / 2 + viewTopLeft.Y), Rand.GetRandomVec2(-2200f, -2100f, -100f, 100f), Rand.GetRandomFloat(0.45f, 0.5f), 0, 0);
				}
			if (theme.theme == Themes.ThemeType.PrisonOut && (int)(prevFrame * 25) != (int)(frame * 25))
				{
				Game1.spriteMan.AddSprite(28, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, -100, (viewTopLeft.Y + viewBottomRight.Y) / 2 + viewTopLeft.Y), Rand.GetRandomVec2(500f, 600f, -100f, 100f), Rand.GetRandomFloat(0.05f, 0.1f), 0, 0);
				}
			if (ashes && (int)(prevFrame * 60) != (int)(frame * 60))
				{
				Game1.spriteMan.AddSprite(29, Rand.GetRandomVec2(viewTopLeft.X, viewBottomRight.X, -100, (viewTopLeft.Y + viewBottomRight.Y) / 2 + viewTopLeft.Y), Rand.GetRandomVec2(-100f, 100f, -100f, 100f), Rand.GetRandomFloat(0.3f, 0.5f), 0, 0);
				}
			}

		/// <summary>
		/// Lich freakout mode takes precedence over the current map. With no map set and the mode
		/// off, this returns null. The mode's first call needs "lichworld" in mapMap, since the
		/// dictionary indexer throws when the key is missing.
		/// </summary>
		public Map CurMap()
			{
			if (lichFreakoutMode)
				{
				if (lichMapPointer == null)
					{
					lichMapPointer = mapMap["lichworld"];
					}
				return lichMapPointer;
				}
			if (curMap == null)
				{
				return null;
				}
			if (curMapPointer == null)
				{
				curMapPointer = mapMap[curMap];
				}
			return curMapPointer;
			}

		internal void DrawEnviron(SpriteBatch sprite)
			{
			environ.Draw(sprite, this);
			}

		/// <summary>
		/// Over the toast's one second, the first 0.2 s slides it in and the last 0.2 s slides it
		/// out; at 0.9 and at 0.1, slide is 0.5. It is drawn at the screen's bottom-right corner at
		/// double scale, with the origin moving from 0 to 128 so that it emerges from the right
		/// edge.
		/// </summary>
		internal void DrawNekoToasty(SpriteBatch sprite)
			{
			if (nekoToastyFrame > 0)
				{
				float slide = 1f;
				if (nekoToastyFrame > 0.8f)
					{
					slide = (1f - nekoToastyFrame) * 5f;
					}
				if (nekoToastyFrame < 0.2f)
					{
					slide = nekoToastyFrame * 5f;
					}
				sprite.Draw(Game1.waterTex, ScrollManager.screenSize, new Rectangle(384, 0, 128, 128), Color.White, 0f, new Vector2(slide * 128f, 128f), 2f, SpriteEffects.None, 1f);
				}
			}

		/// <summary>
		/// Ignored while a toast is still showing. It also clears the pending nekoToasty flag.
		/// </summary>
		internal void PopUpNekoToasty()
			{
			if (nekoToastyFrame <= 0)
				{
				Sound.PlaySnd(Sound.Category.FX, "toasty");
				nekoToastyFrame = 1f;
				nekoToasty = false;
				}
			}

		/// <summary>
		/// Spawns 280 debris and smoke sprites across an 800-unit band, 220 units below loc,
		/// without changing any segment state.
		/// </summary>
		internal void SmashCeiling(Vector2 loc)
			{
			for (int i = 0; i < 70; i++)
				{
				for (int j = 0; j < 3; j++)
					{
					Game1.spriteMan.AddSprite(55, Rand.GetRandomVec2(loc.X - 400f, loc.X + 400f, loc.Y - 40f, loc.Y) + new Vector2(0, 220), Rand.GetRandomVec2(-500f, 200f, 200f, 400f), Rand.GetRandomFloat(1f, 5), 0, 0);
					}
				Vector2 kick = Rand.GetRandomVec2(loc.X - 400f, loc.X + 400f, loc.Y - 40f, loc.Y) + new Vector2(0, 220);
				Game1.spriteMan.AddSprite(56, kick, Rand.GetRandomVec2(-40, 40, 0, 400), Rand.GetRandomFloat(1, 5), 0, 0);
				}
			Sound.PlaySnd(Sound.Category.FX, "glass");
			Sound.PlaySnd(Sound.Category.FX, "bass");
			Sound.PlaySnd(Sound.Category.FX, "hit");
			QuakeManager.SetQuake(0.5f);
			}

		/// <summary>
		/// A client acts only when the call was network-induced, and the host forwards the freakout
		/// to clients. lichFreakoutMode is set before the bucket is filled, so CurMap() there
		/// already returns the lich map, and the eight items are centred on its width at Y=500,
		/// spread by up to 800 either way.
		/// </summary>
		internal void DoLichFreakout(bool netInduced)
			{
			if (lichFreakoutMode)
				{
				return;
				}
			if (Game1.netSession.IsClient() && !netInduced)
				{
				return;
				}
			if (Game1.netSession.IsHost())
				{
				Game1.netSession.netGame.SendLichFreakout(Game1.netSession.session);
				}
			lichFreakoutMode = true;
			if (!Game1.netSession.IsClient())
				{
				bucket.Init(5, false);
				for (int i = 0; i < 8; i++)
					{
					bucket.AddItem(new Vector2(Game1.gameMap.CurMap().xSize * 64f * 0.5f, 500) + Rand.GetRandomVec2(-800, 800, 0, 0), 26);
					}
				}
			QuakeManager.SetBright(1f);
			Sound.PlaySnd(Sound.Category.FX, "lieend");
			}

		/// <summary>
		/// Ends the freakout with a bright flash and a sprite reset. No network message is sent
		/// from here.
		/// </summary>
		internal void EndLichFreakout(bool p)
			{
			Game1.gameMap.lichFreakoutMode = false;
			QuakeManager.SetBright(1f);
			Sound.PlaySnd(Sound.Category.FX, "lieend");
			Game1.spriteMan.Reset();
			}
		}
	}
