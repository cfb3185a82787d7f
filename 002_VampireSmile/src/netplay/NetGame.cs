/*
 * Exchanges game state between the host and the client of a two-player XNA network session. On the
 * wire, every packet is a run of entries: a one-byte type tag from the DATA_ constants, then that
 * type's payload, with DATA_END closing the packet. Update is called each tick under a session
 * lock. It drains all incoming packets and applies each entry to the shared Game1 state. Then,
 * once its send timer has run down, it writes one periodic packet per remote gamer. Each Send
 * method writes one event as its own reliable packet at once and pushes the same timer forward, so
 * bursts of events delay the next periodic packet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

using IxdaRo.arcade;
using IxdaRo.chars;
using IxdaRo.chars.script;
using IxdaRo.hud;
using IxdaRo.maps;
using IxdaRo.maps.script;
using IxdaRo.menu;
using IxdaRo.player;
using IxdaRo.solo;
using IxdaRo.sprites;

namespace IxdaRo.netplay
{
	public class NetGame
	{
		/// <summary>
		/// Tag values for the byte that opens every entry. The reading switch in Update dispatches
		/// on them, so each value must stay unique and both peers must use the same numbering.
		/// </summary>
		public const byte DATA_CHAR = 0;
		public const byte DATA_SPRITE = 1;
		public const byte DATA_SERVER_UPDATE = 2;
		public const byte DATA_START_ARCADE_GAME = 3;
		public const byte DATA_END = 4;
		public const byte DATA_ARCADE_START = 5;
		public const byte DATA_MENU = 6;
		public const byte DATA_END_LEVEL = 7;
		public const byte DATA_SERVER_CLICK = 8;
		public const byte DATA_UBER_DEAD = 9;
		public const byte DATA_CONTINUE = 10;
		public const byte DATA_TRANSITION = 11;
		public const byte DATA_START_CAMPAIGN_GAME = 12;
		public const byte DATA_NET_SCRIPT = 13;
		public const byte DATA_PICKUP = 14;
		public const byte DATA_COOP_PICKUP = 15;
		public const byte DATA_ACTIVATE = 16;
		public const byte DATA_MAGIC = 17;
		public const byte DATA_CHAR_SCRIPT = 18;
		public const byte DATA_MASK = 19;
		public const byte DATA_LICHFREAKOUT = 20;
		public const byte DATA_SCENECLICK = 21;
		public const byte DATA_PAUSE = 22;
		public const byte DATA_UNPAUSE = 23;
		public const byte DATA_PICKUP_SPRITE = 24;
		public const byte DATA_CLICK_TO_HOST = 25;
		public const byte DATA_GUITAR_START = 26;
		public const byte DATA_KILL_CHAR = 27;
		public const byte DATA_ENDLICHFREAKOUT = 28;
		public const byte DATA_BACKTOLOBBY = 29;
		public const byte DATA_SCORE = 30;
		public const byte DATA_ENDSTUFF = 31;
		public const byte DATA_RESTART_LEVEL = 32;
		public const byte DATA_CREDITS_END = 33;
		public const byte DATA_GUITAR_REQUEST = 34;
		public const byte DATA_ENDLEVEL_TIME = 35;
		public const byte DATA_TIMESTAMP = 36;
		public const byte DATA_CHARS_SEND = 37;

		// Menu levels
		private const byte MENULEVEL_GAMETYPE = 0;
		private const byte MENULEVEL_CAMPAIGN_DIFFICULTY = 1;
		private const byte MENULEVEL_ARCADELEVELS = 2;
		private const byte MENULEVEL_CAMPAIGNLEVELS = 3;

		/// <summary>
		/// Fixed allowance added to the payload length of every packet when UpdateSendtotal
		/// estimates the bytes sent.
		/// </summary>
		private const int HEADER_BYTES = 50;

		/// <summary>
		/// Shared by every send path. Each method writes a whole packet here and passes it to
		/// SendData, which takes the contents and leaves the writer empty for the next packet.
		/// </summary>
		private PacketWriter writer;
		/// <summary>
		/// Refilled by each ReceiveData call in Update. Entries are consumed from it in order until
		/// a DATA_END tag is read.
		/// </summary>
		private PacketReader reader;
		private NetBool netBool;

		/// <summary>
		/// Seconds left before the next periodic packet. Update counts it down by FMan.realTime,
		/// and every send adds the packets' estimated size divided by bytesPerSecond.
		/// </summary>
		private float writeFrame;

		public Character dummyChar;

		/// <summary>
		/// For the packet being read, marks which character ids arrived in a DATA_CHAR entry; the
		/// client uses it afterwards to hide enemies the host no longer lists. Its length of 32
		/// bounds the ids a DATA_CHAR entry may carry.
		/// </summary>
		private bool[] charsUpdate;
		/// <summary>
		/// Another part of the game sets a slot to true to report that character as killed. Update
		/// writes one DATA_KILL_CHAR entry per set slot in the next periodic packet while playing,
		/// then clears the slot.
		/// </summary>
		public bool[] killChar;

		#region magic
		/// <summary>
		/// Pending magic event filled by AddMagic. magicSend holds the caster's ID, or -1 when
		/// nothing is queued.
		/// </summary>
		private CharUpdate.Magictype magicType;
		private Vector2 magicLoc;
		private int magicSend = -1;
		#endregion

		private long scoreToSend;

		/// <summary>
		/// Seconds of local panic. ReadTimestamp sets it to 5 when measured lag jumps. While this
		/// or remotePanic is above zero, the send interval is held at one second or more.
		/// </summary>
		private float panic;
		/// <summary>
		/// Seconds left of the remote peer's reported panic. Set to 2 whenever an incoming
		/// timestamp carries the sender's panic flag.
		/// </summary>
		private float remotePanic;

		/// <summary>
		/// Send budget in bytes per second. A packet estimated at 200 bytes adds 200 / 6000 ≈ 0.033
		/// s to writeFrame, which minWriteFrame then raises to 0.08 s.
		/// </summary>
		private float bytesPerSecond = 6000.0f;
		private float minWriteFrame = 0.08f;

		/// <summary>
		/// When set, the next periodic packet goes through UpdateDataJam. The flag clears after
		/// that one packet whether or not padding was added.
		/// </summary>
		public bool dataJam;

		/// <summary>
		/// True while either side's panic timer is above zero. Update uses it to stretch the send
		/// interval to at least one second.
		/// </summary>
		public bool IsPanic()
		{
			return (panic > 0 || remotePanic > 0);
		}

		/// <summary>
		/// Creates the two 32-slot flag arrays, the shared writer and reader, and the public
		/// dummyChar built as a Character with argument 16.
		/// </summary>
		public NetGame()
		{
			this.charsUpdate = new bool[32];

			this.netBool = new NetBool();

			this.writer = new PacketWriter();
			this.reader = new PacketReader();

			this.dummyChar = new Character(16);

			this.killChar = new bool[32];
		}

		/// <summary>
		/// Runs one network tick inside a lock on the session. Both panic timers count down first;
		/// then every waiting packet is read and applied; then the periodic packet goes to each
		/// remote gamer if writeFrame has run down. Assumes LocalGamers holds at least one gamer.
		/// </summary>
		internal void Update(NetworkSession netSession)
		{
			if (panic > 0) panic -= FMan.realTime;
			if (remotePanic > 0) remotePanic -= FMan.realTime;

			lock (netSession)
			{
				//== READ DATA ==

				LocalNetworkGamer local = netSession.LocalGamers[0];
				int sendTotal = 0;
				int readamount = 0;

				// Each pass handles one whole packet from one sender, and several packets can be
				// waiting in a single tick.
				while (local.IsDataAvailable)
				{
					NetworkGamer sender;

					local.ReceiveData(this.reader, out sender);
					// Totals the bytes received this tick; the total is local to this call.
					readamount += this.reader.Length;

					bool packetEnd = false;
					bool charUpdateEnd = false;

					// Cleared per packet, so the pruning after the entry loop reflects only the
					// ids present in this packet.
					for (int i = 0; i < this.charsUpdate.Length; i++)
					{
						this.charsUpdate[i] = false;
					}

					// Entries carry no length, so each case must consume exactly the payload its
					// writer produced. There is no default case: a tag without a case consumes
					// nothing, and the next byte is read as a tag. Only DATA_END ends the loop.
					while (!packetEnd)
					{
						// Next should always be a data type

						byte dataType = this.reader.ReadByte();
						switch (dataType)
						{
							// No payload. It records that the host's character list is in this
							// packet, which enables the client-side pruning after the loop.
							case DATA_CHARS_SEND:
								charUpdateEnd = true;
								break;

							case DATA_CHAR:
								{
									// Ids of 100 or more carry an extra flag that is passed to
									// Read as real. For example, 105 arrives as character 5 with
									// real set, while 5 arrives as character 5 with real clear.
									int charIDtmp = this.reader.ReadByte();
									bool real = charIDtmp >= 100;
									charIDtmp %= 100;

									charsUpdate[charIDtmp] = true;
									Game1.character[charIDtmp].netUpdate.Read(reader, real);
									break;
								}

							// The received score always belongs to the other player, so the host
							// stores it in player slot 1 and the client in slot 0.
							case DATA_SCORE:
								long score = this.reader.ReadInt64();

								if (Game1.netSession.IsHost())
								{
									Game1.gamePlayerMgr.gamePlayer[1].score = score;
								}
								else
								{
									Game1.gamePlayerMgr.gamePlayer[0].score = score;
								}
								break;

							case DATA_ENDSTUFF:
								// The payload is idx, kills, maxCombo, damage and score, in the
								// order SendEndStuff writes them. The hud reader must consume all
								// of it.
								Game1.hud.ReadEndLevelStuff(this.reader);
								break;

							case DATA_TIMESTAMP:
								ReadTimestamp(this.reader);
								break;

							case DATA_CHAR_SCRIPT:
								// Replays a character script command sent by SendCharScript. Id,
								// command and int parameter each come through NetPacker's byte
								// reader, followed by a string that may be empty. The command runs
								// under that character's lock with the final argument true.
								int idx2 = NetPacker.ReadByte(this.reader);
								int command2 = NetPacker.ReadByte(this.reader);
								int param2 = NetPacker.ReadByte(this.reader);
								string sParam2 = this.reader.ReadString();

								lock (Game1.character[idx2])
								{
									ScriptCommand sc = new ScriptCommand((ScriptCommandParser.Command)command2, param2, sParam2);
									Game1.character[idx2].charAnim.charScript.ExecuteCommand(sc, Game1.character[idx2].charAnim, Game1.character[idx2].charUpdate, Game1.character[idx2].charMeta, Game1.character[idx2].charKeys, idx2, true);
								}
								break;

							case DATA_RESTART_LEVEL:
								// Starts the menu's outward transition from frame 1.0 toward the
								// restart goal. The lobby case below sets the same three fields
								// for the Lobby goal.
								Game1.menuMgr.transGoal = MenuManager.TransitionGoal.RestartLevel;
								Game1.menuMgr.transFrame = 1.0f;
								Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
								break;

							case DATA_BACKTOLOBBY:
								Game1.menuMgr.transFrame = 1.0f;
								Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
								Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Lobby;
								break;

							case DATA_ENDLEVEL_TIME:
								// Time value written by SendEndLevelTime, handed straight to the
								// hud.
								float censoredTime = this.reader.ReadSingle();
								Game1.hud.ReceiveServerTime(censoredTime);
								break;

							case DATA_CREDITS_END:
								Game1.credits.ClientCreditsEnd();
								break;

							case DATA_SCENECLICK:
								Game1.sceneMgr.SceneClick(true);
								break;

							case DATA_CLICK_TO_HOST:
								ScriptManager.ClickToLoc(0);
								break;

							case DATA_GUITAR_START:
								// Reply to a guitar request. The receiver starts the named song on
								// its own player character: slot 0 on the host, slot 1 on the
								// client.
								string guitarSong = this.reader.ReadString();

								// This was sent by client
								if (Game1.netSession.IsHost())
								{
									idx2 = 0;
								}
								else
								{
									idx2 = 1;
								}

								// soloMgr is initialised with the song before StartGuitar runs.
								// The guitar request case below takes soloMgr's lock and then the
								// character's, in the same order.
								lock (Game1.soloMgr)
								{
									Game1.soloMgr.Init(SoloMgr.NameFromString(guitarSong));

									lock (Game1.character[idx2])
									{
										Game1.character[idx2].charUpdate.charInput.StartGuitar(idx2);
									}
								}
								break;

							case DATA_GUITAR_REQUEST:
								// Host clicked guitar
								// Find who owns the guitar
								for (int i = 0; i < Game1.character.Length; i++)
								{
									if (!Game1.character[i].exists || !Game1.character[i].GetMeta().isGuitar)
									{
										continue;
									}

									// Start the guitar
									string tag = Game1.character[i].tag;

									lock (Game1.soloMgr)
									{
										Game1.soloMgr.Init(SoloMgr.NameFromString(tag));
										lock (Game1.character[0])
										{
											Game1.character[0].charUpdate.charInput.StartGuitar(0);
										}
									}

									// Send a reply
									SendGuitar(netSession, tag);

									// Leaves the search after the first guitar character, so at
									// most one reply is sent per request.
									break;
								}
								break;

							case DATA_LICHFREAKOUT:
								lock (Game1.gameMap)
								{
									Game1.gameMap.DoLichFreakout(true);
								}
								break;

							case DATA_ENDLICHFREAKOUT:
								Game1.gameMap.EndLichFreakout(true);
								break;

							case DATA_START_ARCADE_GAME:
								// Receiving side of StartArcadeGame. It forces two-player arcade
								// on normal difficulty, then starts the outward transition to the
								// level byte read from the payload.
								lock (Game1.arcade)
								{
									Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
									Game1.arcade.players = 2;

									lock (Game1.menuMgr)
									{
										GameSettings.difficulty = GameSettings.DIFFICULTY_NORMAL;
										Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Arcade;
										Game1.menuMgr.transGoalLevel = NetPacker.ReadByte(this.reader);
										Game1.menuMgr.transFrame = 1f;
										Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
									}
								}
								break;

							case DATA_PAUSE:
								// A host that is already in the menu ignores a remote pause.
								// Otherwise this side switches to the remote pause menu with owner
								// 0, fading in from frame 1.0, and pauses any active solo.
								if (!Game1.netSession.IsHost() || GameState.state != GameState.State.Menu)
								{
									GameState.state = GameState.State.Menu;

									lock (Game1.menuMgr)
									{
										Game1.menuMgr.owner = 0;
										Game1.menuMgr.pauseMode = true;
										Game1.menuMgr.remotePause = true;
										Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
										Game1.menuMgr.transFrame = 1.0f;

										Game1.menuMgr.SetLevel(MenuManager.LevelTitle.RemotePauseMenu);
									}

									if (Game1.soloMgr.active)
									{
										Game1.soloMgr.Pause();
									}
								}
								break;

							case DATA_UNPAUSE:
								Game1.menuMgr.UnPause(true);
								break;

							case DATA_MASK:
								Vector2 maskLoc = NetPacker.ReadVec2(this.reader);
								Vector2 maskTraj = NetPacker.ReadVec2(this.reader);

								// Spawns the mask gib from the sender's position and trajectory
								// only when CharTrigs reports no mask yet. The two vectors are
								// read first either way, so the stream stays aligned.
								if (!CharTrigs.CheckAlreadyMask())
								{
									int spriteIDnum = Game1.spriteMan.AddGib(maskLoc, maskTraj, 1, Game1.charMeta[73].headTex, Game1.charMeta[73].torsoTex, Game1.charMeta[73].legsTex, Game1.charMeta[73].weapTex, 26, "headfall", "headland", 0.35f, Game1.gameMap.CurMap(), 0, 1, 0, -1);
									// AddGib returns a negative value when no gib was added, so
									// the mask flag is set only on a real slot.
									if (spriteIDnum > -1)
									{
										Game1.spriteMan.gib[spriteIDnum].isMask = true;
									}
								}
								break;

							case DATA_PICKUP_SPRITE:
								lock (Game1.spriteMan)
								{
									Game1.spriteMan.AddSprite(47, NetPacker.ReadVec2(this.reader), Vector2.Zero, 0f, 0, -1);
								}
								break;

							case DATA_KILL_CHAR:
								int charID = NetPacker.ReadByte(this.reader);
								// A kill that arrives while the character's spawnFrame is still
								// positive is ignored, leaving that character alive and existing.
								if (Game1.character[charID].charUpdate.spawnFrame <= 0)
								{
									Game1.character[charID].KillMe();
									Game1.character[charID].exists = false;
								}
								break;

							case DATA_ACTIVATE:
								// Plays the character's activate animation and turns it toward
								// character 0: face 0 when it stands to the right of character 0,
								// otherwise face 1. It then shows the boss toast of meta def when
								// that meta has a toast1.
								int m = NetPacker.ReadByte(this.reader);
								int def = NetPacker.ReadByte(this.reader);

								lock (Game1.character[m])
								{
									Game1.character[m].charAnim.SetAnim(Game1.character[m].GetMeta().activate_anim, Game1.character[m].charUpdate);
									if (Game1.character[m].charUpdate.loc.X > Game1.character[0].charUpdate.loc.X)
									{
										Game1.character[m].charUpdate.face = 0;
									}
									else
									{
										Game1.character[m].charUpdate.face = 1;
									}

									if (Game1.charMeta[def].toast1 != null)
									{
										Game1.camMgr.bossToast.Init(Game1.charMeta[def].toast1, Game1.charMeta[def].toast2, m, true);
									}
								}
								break;

							case DATA_MAGIC:
								// Replays a magic event queued by AddMagic on the sending side.
								// The type is stored on character idx before DoMagic runs at the
								// sent location with true.
								CharUpdate.Magictype magicType = (CharUpdate.Magictype)NetPacker.ReadByte(this.reader);
								Vector2 magicLoc = NetPacker.ReadVec2(this.reader);
								int idx = NetPacker.ReadByte(this.reader);

								lock (Game1.character[idx])
								{
									Game1.character[idx].charUpdate.magicType = magicType;
									Game1.character[idx].charAnim.charTrigs.DoMagic(Game1.character[idx], Game1.spriteMan, magicLoc, true);
								}
								break;

							case DATA_START_CAMPAIGN_GAME:
								// Receiving side of StartCampaignGame. The payload is the level
								// byte, then the difficulty byte, in that order.
								lock (Game1.menuMgr)
								{
									Game1.menuMgr.transGoal = MenuManager.TransitionGoal.CoopCampaign;
									Game1.menuMgr.transGoalLevel = NetPacker.ReadByte(this.reader);
									GameSettings.difficulty = NetPacker.ReadByte(this.reader);
									Game1.menuMgr.transFrame = 1.0f;
									Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
								}
								break;

							case DATA_PICKUP:
								// DATA_PICKUP carries a name byte and a used flag.
								// DATA_COOP_PICKUP below carries two name bytes. Each goes to the
								// matching DoPickups call under the hud lock.
								lock (Game1.hud)
								{
									Game1.hud.DoPickups(NetPacker.ReadByte(this.reader), this.reader.ReadBoolean(), true);
								}
								break;

							case DATA_COOP_PICKUP:
								lock (Game1.hud)
								{
									Game1.hud.DoPickups(NetPacker.ReadByte(this.reader), NetPacker.ReadByte(this.reader), true);
								}
								break;

							case DATA_NET_SCRIPT:
								// The current map's script manager parses this payload and must
								// consume exactly what its WriteNetScript produced on the host.
								ScriptManager sMgr = Game1.gameMap.CurMap().scriptMgr;
								sMgr.ReadNetScript(this.reader);
								break;

							case DATA_UBER_DEAD:
								Game1.killManager.DoUberDeath(true);
								break;

							case DATA_END:
								packetEnd = true;
								break;

							// Both start signals end-level or arcade waiting on the host's cue;
							// the hud handles each before ReceiveStartSignal runs.
							case DATA_SERVER_CLICK:
								Game1.hud.EndLevelServerClick();
								ReceiveStartSignal();
								break;

							case DATA_ARCADE_START:
								Game1.hud.arcadeIn.GetHostArcadeGoSignal();
								ReceiveStartSignal();
								break;

							case DATA_SPRITE:
								// This is sent unreliably
								NetSprite.Read(this.reader);
								break;

							case DATA_MENU:
								// Menu sync from the host. isMapIsle must be read before the loop
								// below clears every active flag, because it decides whether the
								// coop world map still has to be loaded.
								bool isMapIsle = Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopCampaign].active;

								// No changing menu when you're in these sections
								if (Game1.menuMgr.pauseMode ||
									Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ClientQuitYouSure].active)
								{
									// Both payload bytes are still consumed when the update is
									// ignored, which keeps any following entries aligned.
									NetPacker.ReadByte(this.reader);
									NetPacker.ReadByte(this.reader);
								}
								else
								{
									for (int i = 0; i < Game1.menuMgr.levels.Count; i++)
									{
										Game1.menuMgr.levels[i].active = false;
									}

									// If it was a selection sent by the client,
									// make sure to use the right order
									int newMenuLevel = NetPacker.ReadByte(this.reader);
									// The host's lobby and quit-confirmation menus map to the
									// plain Lobby menu on this side.
									if (newMenuLevel == (int)MenuManager.LevelTitle.HostLobby ||
										newMenuLevel == (int)MenuManager.LevelTitle.HostQuitYouSure)
									{
										newMenuLevel = (int)MenuManager.LevelTitle.Lobby;
									}

									// World map data is read only when switching into CoopCampaign
									// from another menu. Repeated updates while it is already
									// active do not read it again.
									if (newMenuLevel == (int)MenuManager.LevelTitle.CoopCampaign && !isMapIsle)
									{
										Game1.worldMapMgr.Read("coop");
									}

									Game1.menuMgr.levels[newMenuLevel].active = true;
									// The selection is always read to keep the stream aligned. On
									// CoopDifficulty it also becomes the game difficulty, and it
									// is never applied to Lobby.
									int selected = NetPacker.ReadByte(this.reader);
									if (newMenuLevel == (int)MenuManager.LevelTitle.ArcadeLevels)
									{
										Game1.levelMgr.currentTrack = levels.LevelManager.ARCADE;
									}
									if (newMenuLevel == (int)MenuManager.LevelTitle.CoopDifficulty)
									{
										Game1.levelMgr.currentTrack = levels.LevelManager.COOP_CAMPAIGN;
										GameSettings.difficulty = selected;
									}
									if (newMenuLevel != (int)MenuManager.LevelTitle.Lobby)
									{
										Game1.menuMgr.levels[newMenuLevel].selected = selected;
									}
								}
								break;

							case DATA_TRANSITION:
								// Field order mirrors SendTransition: dest, loc, direction, then
								// signed dirX and dirY, owner, srcX and srcY.
								string dest = this.reader.ReadString();
								Vector2 loc = NetPacker.ReadVec2(this.reader);
								int direction = NetPacker.ReadByte(this.reader);
								int dirX = NetPacker.ReadSByte(this.reader);
								int dirY = NetPacker.ReadSByte(this.reader);
								int transitionOwner = NetPacker.ReadByte(this.reader);
								int srcX = NetPacker.ReadByte(this.reader);
								int srcY = NetPacker.ReadByte(this.reader);

								// transMgr is locked before the character array for the whole
								// DoNetTrans call.
								lock (Game1.transMgr)
								{
									lock (Game1.character)
									{
										Game1.transMgr.DoNetTrans(dest, loc, direction, dirX, dirY, transitionOwner, srcX, srcY);
									}
								}
								break;

							case DATA_END_LEVEL:
								lock (Game1.hud)
								{
									Game1.hud.EndLevel();
								}
								break;

							case DATA_CONTINUE:
								lock (Game1.menuMgr)
								{
									Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Continue;
									Game1.menuMgr.transFrame = 1.0f;
									Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
								}
								break;
						}
					}

					// After each packet, the client hides characters from slot 4 upward that the
					// host's list left out. The host instead checks whether both players are down.
					if (Game1.netSession.IsClient())
					{
						if (charUpdateEnd)
						{
							// Slots 0 to 3 are never pruned. Pruning runs only when the packet
							// carried DATA_CHARS_SEND, so event-only packets leave enemies alone.
							for (int i = 4; i < this.charsUpdate.Length; i++)
							{
								if (!charsUpdate[i] && Game1.character[i].exists)
								{
									Game1.character[i].exists = false;
								}
							}
						}
					}
					else
					{
						DeathCheck();
					}
				}

				// == WRITE DATA ==

				if (writeFrame > 0)
				{
					// While the timer is positive, nothing periodic is sent this tick. Once it
					// reaches zero or below, the new cost is added to the leftover rather than
					// replacing it; for example, -0.02 plus 0.05 gives 0.03 before the clamp.
					writeFrame -= FMan.realTime;
				}
				else
				{
					// One full packet per remote gamer, each added into sendTotal so the next
					// interval reflects the whole tick's traffic.
					for (int i = 0; i < netSession.RemoteGamers.Count; i++)
					{
						NetworkGamer remote = netSession.RemoteGamers[i];
						// Periodic packets go InOrder by default and switch to Reliable only when
						// the flag is raised by one-off events below.
						bool reliable = false;

						// While playing, the packet holds a timestamp, character states, kill
						// reports, sprites, host script data and queued magic. Other states send
						// only the host's menu sync, or nothing but the end tag.
						if (GameState.state == GameState.State.Playing)
						{
							// Always write a timestamp
							WriteTimestamp(this.writer);

							// The host leads with DATA_CHARS_SEND so the client can prune, then
							// writes player 0, slot 2 when it exists, and every existing character
							// from slot 4 upward.
							if (Game1.netSession.IsHost())
							{
								// Host send other Billy then need-to-update enemies
								NetPacker.WriteByte(this.writer, DATA_CHARS_SEND);
								Game1.character[0].netUpdate.Write(this.writer);

								if (Game1.character[2].exists)
								{
									Game1.character[2].netUpdate.Write(this.writer);
								}

								for (int m = 4; m < Game1.character.Length; m++)
								{
									if (Game1.character[m].exists)
									{
										Game1.character[m].netUpdate.Write(this.writer);
									}
								}
							}
							else
							{
								// Client send other Billy then owned enemies
								Game1.character[1].netUpdate.Write(this.writer);
								// The client never writes DATA_CHARS_SEND, so the host never
								// prunes after client packets. From slot 4 upward it sends only
								// characters with clientOwned above zero.
								if (Game1.character[3].exists)
								{
									Game1.character[3].netUpdate.Write(this.writer);
								}

								for (int m = 4; m < Game1.character.Length; m++)
								{
									if (Game1.character[m].exists && Game1.character[m].charUpdate.clientOwned > 0)
									{
										Game1.character[m].netUpdate.Write(this.writer);
									}
								}
							}

							// Tell kills
							for (int m = 0; m < this.killChar.Length; m++)
							{
								// Each set slot becomes one kill entry and forces a reliable send.
								// The slot is cleared so the kill is reported only once.
								if (killChar[m])
								{
									NetPacker.WriteByte(writer, DATA_KILL_CHAR);
									NetPacker.WriteByte(writer, m);
									reliable = true;
									killChar[m] = false;
								}
							}

							// Send sprites
							// No matter whose map we're looking at
							Game1.spriteMan.WriteNetSprites(this.writer);

							// On the host, the return value of WriteNetScript becomes the
							// reliability flag at this point.
							if (Game1.netSession.IsHost())
							{
								// Send script Net
								reliable = Game1.gameMap.CurMap().scriptMgr.WriteNetScript(this.writer);
							}

							// Send magic
							if (magicSend > -1)
							{
								// Payload order matches the DATA_MAGIC reader: type byte,
								// location, caster id. Clearing magicSend afterwards keeps the
								// event from repeating.
								NetPacker.WriteByte(writer, DATA_MAGIC);
								NetPacker.WriteByte(writer, (byte)magicType);
								NetPacker.WriteVec2(writer, magicLoc);
								NetPacker.WriteByte(writer, magicSend);
								magicSend = -1;
								reliable = true;
							}
						}
						else if (GameState.state == GameState.State.Menu && Game1.netSession.IsHost())
						{
							// Because the client's menu is the menu the server will end up using anyway.
							// This will make sure the "active" menu is tracked at all times.
							for (int k = 0; k < Game1.menuMgr.levels.Count; k++)
							{
								// The host writes one DATA_MENU entry per active menu level each
								// interval. The client keeps following the host even if an earlier
								// update was lost.
								if (Game1.menuMgr.levels[k].active)
								{
									NetPacker.WriteByte(writer, DATA_MENU);
									NetPacker.WriteByte(writer, k);
									NetPacker.WriteByte(writer, Game1.menuMgr.levels[k].selected);
								}
							}
						}

						// Every packet is closed with this tag, even one carrying nothing else,
						// because the reader's entry loop stops only on it.
						NetPacker.WriteByte(this.writer, DATA_END);

						// END PACKET WRITE
						sendTotal = UpdateSendtotal(sendTotal);

						// DATA JAM FOR DEBUGGING PURPOSES
						if (dataJam)
						{
							// When padding was written, UpdateDataJam returns 0, so the whole
							// tick's bytes are left out of the interval estimate.
							sendTotal = UpdateDataJam(this.writer, sendTotal);
							dataJam = false;
						}

						local.SendData(this.writer, reliable ? SendDataOptions.Reliable : SendDataOptions.InOrder, remote);
					}

					// Example: one remote gamer and a 250-byte payload give sendTotal 300, adding
					// 0.05 s, which the clamp below raises to minWriteFrame.
					writeFrame += (float)sendTotal / bytesPerSecond;

					// Lessen the effect of the ping on data sending
					if (writeFrame < minWriteFrame)
					{
						writeFrame = minWriteFrame;
					}

					// Always hold at least 1 second if panicking.
					if (IsPanic())
					{
						// Stretches the interval to one full second while either side is
						// panicking, cutting the periodic send rate to about one packet a second.
						if (writeFrame < 1.0f)
						{
							writeFrame = 1.0f;
						}
					}
				}
			}
		}

		private void ReceiveStartSignal()
		{
		}

		/// <summary>
		/// When the magic input read through melvelinPort is above 0.3, appends 1000 extra updates
		/// of the local player character to the open packet and returns 0. The local player is 0 on
		/// the host and 1 on the client. Otherwise sendtotal comes back unchanged.
		/// </summary>
		private int UpdateDataJam(PacketWriter writer, int sendtotal)
		{
			// Spam a lot of data to see what happens
			if (melvelinPort.GetInputAnalog(0, melvelinPort.InputAction.Magic) > 0.3f)
			{
				for (int h = 0; h < 1000; h++)
				{
					if (Game1.netSession.IsHost())
					{
						Game1.character[0].netUpdate.Write(writer);
					}
					else if (Game1.netSession.IsClient())
					{
						Game1.character[1].netUpdate.Write(writer);
					}
				}
				return 0;
			}

			return sendtotal;
		}

		/// <summary>
		/// Writes the current timer and latency panic.
		/// </summary>
		private void WriteTimestamp(PacketWriter writer)
		{
			// DATA_TIMESTAMP is a byte constant, so this Write emits the one-byte tag the reader's
			// switch expects. It is followed by the int time difference and the local panic flag,
			// which ReadTimestamp reads back in that order.
			writer.Write(DATA_TIMESTAMP);

			int timeDif = Game1.netSession.GetTimeDif();
			writer.Write(timeDif);
			writer.Write((panic > 0));
		}

		/// <summary>
		/// Reads timestamp.
		/// Determines lag, and possibly panics (slows down data sending).
		/// </summary>
		private void ReadTimestamp(PacketReader reader)
		{
			// Payload order matches WriteTimestamp: the sender's time difference, then its panic
			// flag.
			int prev = reader.ReadInt32();
			bool prevPanic = reader.ReadBoolean();

			// Current dif
			int dif = Game1.netSession.GetTimeDif();
			// Lag is measured only when the local difference exceeds 5. The sender's value is then
			// subtracted, and a gap beyond 5 either way starts 5 seconds of panic. For example, a
			// local 12 against a sent 4 leaves 8 and panics, while 12 against 9 leaves 3 and does
			// not.
			if (dif > 5)
			{
				// Determine lag component of dif
				dif -= prev;
				if (dif > 5 || dif < -5)
				{
					panic = 5;
				}
			}

			// Remote side is possibly laggy
			if (prevPanic)
			{
				// Refreshed by every packet whose sender still reports panic, so it lapses about 2
				// seconds after the last such packet.
				remotePanic = 2;
			}
		}

		/// <summary>
		/// Runs on the host after each received packet. When both players' hp are below zero, each
		/// player not already in jhit, jmid, jfall or hitland is knocked into jhit with an upward
		/// trajectory of -100 and made airborne. The uber death then runs locally. An hp of exactly
		/// 0 does not trigger it.
		/// </summary>
		private void DeathCheck()
		{
			if (Game1.character[0].charUpdate.hp < 0 && Game1.character[1].charUpdate.hp < 0)
			{
				for (int m = 0; m < 2; m++)
				{
					// Do jhit if not dying on ground
					if (Game1.character[m].charAnim.animName != "jhit" &&
						Game1.character[m].charAnim.animName != "jmid" &&
						Game1.character[m].charAnim.animName != "jfall" &&
						Game1.character[m].charAnim.animName != "hitland")
					{
						Game1.character[m].charAnim.SetAnim("jhit", Game1.character[m].charUpdate);
						Game1.character[m].charUpdate.traj.Y = -100f;
						Game1.character[m].charUpdate.state = CharUpdate.State.Airborne;
					}
				}

				Game1.killManager.DoUberDeath();
			}
		}

		#region Started from server by client
		/// <summary>
		/// Starts the session's game if it is still in the lobby, then tells each remote gamer to
		/// enter arcade at the given level, sent as one byte.
		/// </summary>
		internal void StartArcadeGame(NetworkSession netSession, int level)
		{
			if (netSession.SessionState == NetworkSessionState.Lobby)
			{
				netSession.StartGame();
			}

			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_START_ARCADE_GAME);
				NetPacker.WriteByte(writer, level);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			// Every Send method ends the same way: the estimated cost of its packets pushes the
			// periodic timer out, to no less than minWriteFrame.
			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare arcade start signal. The receiver calls the hud's GetHostArcadeGoSignal.
		/// </summary>
		internal void StartArcade(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_ARCADE_START);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare end-level signal. The receiver runs the hud's EndLevel under the hud lock.
		/// </summary>
		internal void SendEndLevel(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_END_LEVEL);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver runs the hud's EndLevelServerClick.
		/// </summary>
		internal void SendServerClick(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_SERVER_CLICK);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver runs DoUberDeath with true instead of repeating the hp
		/// check.
		/// </summary>
		internal void SendUberDead(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_UBER_DEAD);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver starts an outward transition toward the Continue goal.
		/// </summary>
		internal void SendContinue(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_CONTINUE);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload order must match the DATA_TRANSITION case. Direction goes as one byte, dirX and
		/// dirY as signed bytes so negative values are kept, then owner, srcX and srcY as bytes.
		/// </summary>
		internal void SendTransition(NetworkSession networkSession, Vector2 loc, string dest, TransitionManager.TransitionDirection direction, int dirX, int dirY, int transitionOwner, int srcX, int srcY)
		{
			LocalNetworkGamer local = networkSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < networkSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = networkSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_TRANSITION);
				this.writer.Write(dest);
				NetPacker.WriteVec2(this.writer, loc);
				NetPacker.WriteByte(this.writer, (byte)direction);
				NetPacker.WriteSByte(this.writer, dirX);
				NetPacker.WriteSByte(this.writer, dirY);
				NetPacker.WriteByte(this.writer, transitionOwner);
				NetPacker.WriteByte(this.writer, srcX);
				NetPacker.WriteByte(this.writer, srcY);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Like StartArcadeGame, but the packet also carries GameSettings.difficulty, which the
		/// receiver adopts for the campaign.
		/// </summary>
		internal void StartCampaignGame(NetworkSession netSession, int level)
		{
			if (netSession.SessionState == NetworkSessionState.Lobby)
			{
				netSession.StartGame();
			}

			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_START_CAMPAIGN_GAME);
				NetPacker.WriteByte(writer, level);
				NetPacker.WriteByte(writer, GameSettings.difficulty);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is the pickup name as a byte and the used flag as a bool, matching the
		/// DATA_PICKUP reader.
		/// </summary>
		internal void SendPickup(NetworkSession netSession, int name, bool used)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_PICKUP);
				NetPacker.WriteByte(writer, name);
				writer.Write(used);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}
		#endregion

		/// <summary>
		/// Adds the writer's current length plus HEADER_BYTES. It must run after the packet is
		/// written and before SendData empties the writer, or only the header is counted. A
		/// two-byte pause packet, for example, counts 52.
		/// </summary>
		private int UpdateSendtotal(int sendTotal)
		{
			sendTotal += this.writer.Length;
			sendTotal += HEADER_BYTES;
			return sendTotal;
		}

		/// <summary>
		/// Payload is two bytes, name then coopName, matching the DATA_COOP_PICKUP reader.
		/// </summary>
		internal void SendCoopPickup(NetworkSession netSession, int name, int coopName)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_COOP_PICKUP);
				NetPacker.WriteByte(writer, name);
				NetPacker.WriteByte(writer, coopName);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is the character id m and the meta index def. The receiver plays the activate
		/// animation and may show def's boss toast.
		/// </summary>
		internal void SendActivate(NetworkSession netSession, int m, int def)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_ACTIVATE);
				NetPacker.WriteByte(writer, m);
				NetPacker.WriteByte(writer, def);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Only queues the event. It goes out in the next periodic packet while playing, and a
		/// later call before then replaces this one.
		/// </summary>
		internal void AddMagic(Character c, Vector2 location)
		{
			this.magicSend = c.ID;
			this.magicType = c.charUpdate.magicType;
			this.magicLoc = location;
		}

		internal void SendCharScript(NetworkSession netSession, ScriptCommand s, int ID)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_CHAR_SCRIPT);
				NetPacker.WriteByte(writer, ID);
				NetPacker.WriteByte(writer, (byte)s.command);
				NetPacker.WriteByte(writer, s.iParam);
				// A null string parameter is sent as an empty string, so the receiver's ReadString
				// always has a string to read.
				if (s.sParam != null)
				{
					writer.Write(s.sParam);
				}
				else
				{
					writer.Write("");
				}
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is position then trajectory. The receiver spawns the mask only if none exists
		/// yet.
		/// </summary>
		internal void SendMask(NetworkSession netSession, Vector2 loc, Vector2 traj)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_MASK);
				NetPacker.WriteVec2(writer, loc);
				NetPacker.WriteVec2(writer, traj);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver runs DoLichFreakout under the map lock.
		/// </summary>
		internal void SendLichFreakout(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_LICHFREAKOUT);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver calls the map's EndLichFreakout.
		/// </summary>
		internal void EndLichFreakout(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_ENDLICHFREAKOUT);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver runs the scene manager's SceneClick.
		/// </summary>
		internal void SendSceneClick(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_SCENECLICK);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver opens the remote pause menu, unless it is the host and
		/// already in the menu.
		/// </summary>
		internal void SendPause(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_PAUSE);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver calls the menu manager's UnPause with true.
		/// </summary>
		internal void SendUnPause(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_UNPAUSE);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is one position. The receiver adds a fixed sprite type at that point with zero
		/// velocity.
		/// </summary>
		internal void SendPickupSprite(NetworkSession netSession, Vector2 loc)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_PICKUP_SPRITE);
				NetPacker.WriteVec2(writer, loc);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver calls ScriptManager.ClickToLoc with 0.
		/// </summary>
		internal void SendClickToHostLoc(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_CLICK_TO_HOST);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is the song string, which the receiver turns into a name with
		/// SoloMgr.NameFromString.
		/// </summary>
		internal void SendGuitar(NetworkSession netSession, string path)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_GUITAR_START);
				writer.Write(path);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Send a magic singal to the other player,
		/// who will start a guitar and reply, creating a chain.
		/// </summary>
		internal void SendGuitarRequest(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				// The receiver answers from its own Update with SendGuitar, so the requester's
				// guitar starts one round trip later.
				NetPacker.WriteByte(this.writer, DATA_GUITAR_REQUEST);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver starts an outward transition toward the Lobby goal.
		/// </summary>
		internal void SendBackToLobby(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_BACKTOLOBBY);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver calls the credits' ClientCreditsEnd.
		/// </summary>
		internal void SendCreditsEnd(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_CREDITS_END);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// The 64-bit score is stored by the receiver in the slot of whichever player is not its
		/// own.
		/// </summary>
		internal void SendScore(NetworkSession netSession, long score)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_SCORE);
				this.writer.Write(score);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		internal void SendEndStuff(NetworkSession netSession, int idx, int kills, int maxCombo, long score, int damage)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				// Damage is written before score, unlike the parameter order, because the hud
				// reader expects kills, maxCombo, damage, then score.
				NetPacker.WriteByte(this.writer, DATA_ENDSTUFF);
				NetPacker.WriteByte(this.writer, idx);
				this.writer.Write(kills);
				this.writer.Write(maxCombo);
				this.writer.Write(damage);
				this.writer.Write(score);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Sends a bare signal. The receiver starts an outward transition toward the RestartLevel
		/// goal.
		/// </summary>
		internal void SendRestart(NetworkSession netSession)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_RESTART_LEVEL);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}

		/// <summary>
		/// Payload is one float, which the receiver passes to the hud's ReceiveServerTime.
		/// </summary>
		internal void SendEndLevelTime(NetworkSession netSession, float p)
		{
			LocalNetworkGamer local = netSession.LocalGamers[0];
			int sendTotal = 0;

			for (int i = 0; i < netSession.RemoteGamers.Count; i++)
			{
				NetworkGamer remote = netSession.RemoteGamers[i];

				NetPacker.WriteByte(this.writer, DATA_ENDLEVEL_TIME);
				this.writer.Write(p);
				NetPacker.WriteByte(this.writer, DATA_END);

				sendTotal = UpdateSendtotal(sendTotal);
				local.SendData(this.writer, SendDataOptions.Reliable, remote);
			}

			writeFrame += (float)sendTotal / bytesPerSecond;

			if (writeFrame < minWriteFrame)
			{
				writeFrame = minWriteFrame;
			}
		}
	}
}
