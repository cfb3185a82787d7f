using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using GuitarEdit.guitar;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.player;
using IxdaRo.levels;
using IxdaRo;
namespace IxdaRo.solo
{
	/// <summary>
	/// Runs one player's side of a solo. It reads button presses and scores them against the gem
	/// row for the chosen difficulty. It also drives the character's rock poses and mutes that
	/// player's solo track after a miss.
	/// </summary>
	public class PlayerSolo
	{
		private const string ROCK1 = "rock1";
		private const string ROCK2 = "rock2";
		private const string ROCK3 = "rock3";
		private const string ROCK4 = "rock4";
		private const string ROCK1PICK = "rock1pick";
		private const string ROCK2PICK = "rock2pick";
		private const string ROCK3PICK = "rock3pick";
		private const string ROCK4PICK = "rock4pick";
		private const string ROCK1BOW = "rock1bow";
		private const string ROCK2BOW = "rock2bow";
		private const string ROCK3BOW = "rock3bow";
		private const string ROCK4BOW = "rock4bow";
		private const string ROCK1BOW2 = "rock1bow2";
		private const string ROCK2BOW2 = "rock2bow2";
		private const string ROCK3BOW2 = "rock3bow2";
		private const string ROCK4BOW2 = "rock4bow2";
		private const string ROCK1TO2 = "rock1to2";
		private const string ROCK2TO3 = "rock2to3";
		private const string ROCK3TO4 = "rock3to4";
		private const string ROCK4TO3 = "rock4to3";
		private const string ROCK3TO2 = "rock3to2";
		private const string ROCK2TO1 = "rock2to1";
		private const string ROCKIN = "rockin";
		private const string ROCKOUT = "rockout";
		private const int GUITAR_A = 0;
		private const int GUITAR_B = 1;
		private const int GUITAR_Y = 2;
		private const int GUITAR_X = 3;
		/// <summary>
		/// Indexed in parallel with the current gem row's node array, so entry k is node k's status
		/// and the 512 matches NodeRow's capacity.
		/// </summary>
		public PlayerSolo.NodeStatus[] nodeStatus = new PlayerSolo.NodeStatus[512];
		public bool active;
		private bool successAudio;
		public int hitCount;
		public int missedCount;
		public int ID;
		private GuitarSprite[] guitarSprite;
		private bool bowStroke;
		public int difficulty;
		public int guitarControllerIdx;
		public static string SOLO_BG = "solo_bg";
		public static string SOLO_FG = "solo_fg";
		public static string SOLO_VG = "solo_vg";
		public enum NodeStatus
		{
			New,
			Hit,
			Missed
		}
		public PlayerSolo(int ID)
		{
			this.nodeStatus = new PlayerSolo.NodeStatus[512];
			this.guitarSprite = new GuitarSprite[64];
			for (int i = 0; i < this.guitarSprite.Length; i++)
			{
				this.guitarSprite[i] = new GuitarSprite();
			}
			this.ID = ID;
		}
		/// <summary>
		/// Returns every node to New and clears the counters. guitarControllerIdx -1 selects the
		/// on-screen button layout for drawing and glow placement.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < this.nodeStatus.Length; i++)
			{
				this.nodeStatus[i] = PlayerSolo.NodeStatus.New;
			}
			for (int i = 0; i < this.guitarSprite.Length; i++)
			{
				this.guitarSprite[i].frame = 0f;
			}
			this.hitCount = 0;
			this.missedCount = 0;
			this.successAudio = true;
			this.guitarControllerIdx = -1;
		}
		internal void Finish()
		{
		}
		internal void EndSolo(GuitarMgr gMgr)
		{
			Character character = Game1.character[this.ID];
			string animName = character.charAnim.animName;
			if (animName == "rock1" || animName == "rock2" || animName == "rock3" || animName == "rock4")
			{
				character.charAnim.SetAnim("rockout", character.charUpdate);
			}
		}
		/// <summary>
		/// Called every frame while active. Pose changes step one level at a time: from rock4
		/// toward Pose1 only rock4to3 is started here. Animations not listed, such as transitions,
		/// are left alone.
		/// </summary>
		internal void Update(GuitarMgr gMgr, GuitarEdit.guitar.Node.Event pose)
		{
			float currentTime = gMgr.currentTime;
			Character character = Game1.character[this.ID];
			character.charUpdate.FixNetLoc();
			switch (pose)
			{
			case GuitarEdit.guitar.Node.Event.Pose1:
				switch (character.charAnim.animName)
				{
				case "rock2":
				case "rock2pick":
				case "rock2bow":
				case "rock2bow2":
					character.charAnim.SetAnim("rock2to1", character.charUpdate);
					break;
				case "rock3":
				case "rock3pick":
				case "rock3bow":
				case "rock3bow2":
					character.charAnim.SetAnim("rock3to2", character.charUpdate);
					break;
				case "rock4":
				case "rock4pick":
				case "rock4bow":
				case "rock4bow2":
					character.charAnim.SetAnim("rock4to3", character.charUpdate);
					break;
				}
				break;
			case GuitarEdit.guitar.Node.Event.Pose2:
				switch (character.charAnim.animName)
				{
				case "rock1":
				case "rock1pick":
				case "rock1bow":
				case "rock1bow2":
					character.charAnim.SetAnim("rock1to2", character.charUpdate);
					break;
				case "rock3":
				case "rock3pick":
				case "rock3bow":
				case "rock3bow2":
					character.charAnim.SetAnim("rock3to2", character.charUpdate);
					break;
				case "rock4":
				case "rock4pick":
				case "rock4bow":
				case "rock4bow2":
					character.charAnim.SetAnim("rock4to3", character.charUpdate);
					break;
				}
				break;
			case GuitarEdit.guitar.Node.Event.Pose3:
				switch (character.charAnim.animName)
				{
				case "rock1":
				case "rock1pick":
				case "rock1bow":
				case "rock1bow2":
					character.charAnim.SetAnim("rock1to2", character.charUpdate);
					break;
				case "rock2":
				case "rock2pick":
				case "rock2bow":
				case "rock2bow2":
					character.charAnim.SetAnim("rock2to3", character.charUpdate);
					break;
				case "rock4":
				case "rock4pick":
				case "rock4bow":
				case "rock4bow2":
					character.charAnim.SetAnim("rock4to3", character.charUpdate);
					break;
				}
				break;
			case GuitarEdit.guitar.Node.Event.Pose4:
				switch (character.charAnim.animName)
				{
				case "rock1":
				case "rock1pick":
				case "rock1bow":
				case "rock1bow2":
					character.charAnim.SetAnim("rock1to2", character.charUpdate);
					break;
				case "rock2":
				case "rock2pick":
				case "rock2bow":
				case "rock2bow2":
					character.charAnim.SetAnim("rock2to3", character.charUpdate);
					break;
				case "rock3":
				case "rock3pick":
				case "rock3bow":
				case "rock3bow2":
					character.charAnim.SetAnim("rock3to4", character.charUpdate);
					break;
				}
				break;
			}
			// The host only scores ID 0 and a client only ID 1; the other player's input and
			// misses are not counted locally.
			if (!(Game1.netSession.IsHost() && this.ID == 1) && !(Game1.netSession.IsClient() && this.ID == 0))
			{
				// No input or miss checks until currentTime reaches 1.
				if (currentTime >= 1f)
				{
					bool isWelnovo = Game1.character[this.ID].GetMeta().isWelnovo;
					if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.JumpAccept))
					{
						this.PlayNote(GuitarEdit.guitar.Node.Event.A, gMgr, isWelnovo);
					}
					if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.GrabCancel))
					{
						this.PlayNote(GuitarEdit.guitar.Node.Event.B, gMgr, isWelnovo);
					}
					if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.Attack))
					{
						this.PlayNote(GuitarEdit.guitar.Node.Event.X, gMgr, isWelnovo);
					}
					if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.StrongSaw))
					{
						this.PlayNote(GuitarEdit.guitar.Node.Event.Y, gMgr, isWelnovo);
					}
					// Only sprites with frames left are advanced; a frame of zero or less marks a
					// slot MakeGlow may reuse.
					for (int j = 0; j < this.guitarSprite.Length; j++)
					{
						if (this.guitarSprite[j].frame > 0f)
						{
							this.guitarSprite[j].Update();
						}
					}
					// Beat number from time, e.g. currentTime 2 at bpm 120 gives 8.
					float beat = gMgr.currentTime / 30f * (float)gMgr.bpm;
					// The 1.2 beat lag keeps a node pickable past its beat. A node at beat 10 can
					// be hit up to 11.9 (see PlayNote) and is marked missed once the raw beat
					// reaches 12.2.
					beat -= 1.2f;
					int row = this.RowFromDifficulty();
					for (int k = 0; k < gMgr.nodeRow[row].nodeCount; k++)
					{
						Node node = gMgr.nodeRow[row].node[k];
						PlayerSolo.NodeStatus nodeStatus = this.nodeStatus[k];
						if (nodeStatus == PlayerSolo.NodeStatus.New)
						{
							if (node.beats < (int)beat)
							{
								this.nodeStatus[k] = PlayerSolo.NodeStatus.Missed;
								this.missedCount++;
								this.successAudio = false;
							}
						}
					}
				}
			}
			// The remote player's track is always kept audible, since its misses are never counted
			// here.
			if (Game1.netSession.IsHost() && this.ID == 1)
			{
				this.successAudio = true;
			}
			if (Game1.netSession.IsClient() && this.ID == 0)
			{
				this.successAudio = true;
			}
			// In the co-op track ID 0 drives SetWelnovo and ID 1 SetDish, each at half volume.
			switch (Game1.levelMgr.currentTrack)
			{
			case LevelManager.WELNOVO_CAMPAIGN:
				this.SetWelnovo(this.successAudio, 1f);
				break;
			case LevelManager.DISH_CAMPAIGN:
				this.SetDish(this.successAudio, 1f);
				break;
			case LevelManager.COOP_CAMPAIGN:
				if (this.ID == 0)
				{
					this.SetWelnovo(this.successAudio, 0.5f);
				}
				else
				{
					this.SetDish(this.successAudio, 0.5f);
				}
				break;
			}
		}
		/// <summary>
		/// Mutes solo_fg after a miss and restores it to vol after a hit. This runs every frame, so
		/// the latest result decides.
		/// </summary>
		private void SetDish(bool successAudio, float vol)
		{
			if (successAudio)
			{
				IxdaRo.audio.Sound.GetEngine().GetCategory(PlayerSolo.SOLO_FG).SetVolume(vol);
			}
			else
			{
				IxdaRo.audio.Sound.GetEngine().GetCategory(PlayerSolo.SOLO_FG).SetVolume(0f);
			}
		}
		/// <summary>
		/// Same as SetDish, for the solo_vg category.
		/// </summary>
		private void SetWelnovo(bool successAudio, float vol)
		{
			if (successAudio)
			{
				IxdaRo.audio.Sound.GetEngine().GetCategory(PlayerSolo.SOLO_VG).SetVolume(vol);
			}
			else
			{
				IxdaRo.audio.Sound.GetEngine().GetCategory(PlayerSolo.SOLO_VG).SetVolume(0f);
			}
		}
		/// <summary>
		/// Reset runs before active is set, so no frame scores with stale statuses. An unlisted
		/// difficulty setting keeps the previous row choice.
		/// </summary>
		public void Init()
		{
			Game1.character[this.ID].charAnim.SetAnim("rockin", Game1.character[this.ID].charUpdate);
			this.Reset();
			this.active = true;
			switch (GameSettings.difficulty)
			{
			case GameSettings.DIFFICULTY_PRETTYPRINCESS:
			case GameSettings.DIFFICULTY_EASY:
				this.difficulty = 0;
				return;
			case GameSettings.DIFFICULTY_NORMAL:
				this.difficulty = 1;
				return;
			case GameSettings.DIFFICULTY_NINJA:
			case GameSettings.DIFFICULTY_SAMURAI:
			case GameSettings.DIFFICULTY_SPEEDRUN:
				this.difficulty = 2;
				return;
			default:
				return;
			}
		}
		/// <summary>
		/// Handles one button press: bow selects alternating bow animations, otherwise a pick
		/// animation plays. A press that matches no pending node counts as a miss, so hitCount plus
		/// missedCount can exceed the node count.
		/// </summary>
		private void PlayNote(GuitarEdit.guitar.Node.Event note, GuitarMgr gMgr, bool bow)
		{
			if (bow)
			{
				switch (Game1.character[this.ID].charAnim.animName)
				{
				case "rock1":
				case "rock1bow":
				case "rock1bow2":
					if (!this.bowStroke)
					{
						Game1.character[this.ID].charAnim.SetAnim("rock1bow", Game1.character[this.ID].charUpdate, true);
					}
					else
					{
						Game1.character[this.ID].charAnim.SetAnim("rock1bow2", Game1.character[this.ID].charUpdate, true);
					}
					break;
				case "rock2":
				case "rock2bow":
				case "rock2bow2":
					if (!this.bowStroke)
					{
						Game1.character[this.ID].charAnim.SetAnim("rock2bow", Game1.character[this.ID].charUpdate, true);
					}
					else
					{
						Game1.character[this.ID].charAnim.SetAnim("rock2bow2", Game1.character[this.ID].charUpdate, true);
					}
					break;
				case "rock3":
				case "rock3bow":
				case "rock3bow2":
					if (!this.bowStroke)
					{
						Game1.character[this.ID].charAnim.SetAnim("rock3bow", Game1.character[this.ID].charUpdate, true);
					}
					else
					{
						Game1.character[this.ID].charAnim.SetAnim("rock3bow2", Game1.character[this.ID].charUpdate, true);
					}
					break;
				case "rock4":
				case "rock4bow":
				case "rock4bow2":
					if (!this.bowStroke)
					{
						Game1.character[this.ID].charAnim.SetAnim("rock4bow", Game1.character[this.ID].charUpdate, true);
					}
					else
					{
						Game1.character[this.ID].charAnim.SetAnim("rock4bow2", Game1.character[this.ID].charUpdate, true);
					}
					break;
				}
				// Flips on every bowed press, even when the current animation is not one listed
				// above.
				this.bowStroke = !this.bowStroke;
			}
			else
			{
				switch (Game1.character[this.ID].charAnim.animName)
				{
				case "rock1":
				case "rock1pick":
					Game1.character[this.ID].charAnim.SetAnim("rock1pick", Game1.character[this.ID].charUpdate, true);
					break;
				case "rock2":
				case "rock2pick":
					Game1.character[this.ID].charAnim.SetAnim("rock2pick", Game1.character[this.ID].charUpdate, true);
					break;
				case "rock3":
				case "rock3pick":
					Game1.character[this.ID].charAnim.SetAnim("rock3pick", Game1.character[this.ID].charUpdate, true);
					break;
				case "rock4":
				case "rock4pick":
					Game1.character[this.ID].charAnim.SetAnim("rock4pick", Game1.character[this.ID].charUpdate, true);
					break;
				}
			}
			// Three windows are tried earliest first, so an older pending node is claimed before a
			// later one. A node at beat 10 is hit for beatTime in [9.1, 11.9).
			float beatTime = gMgr.currentTime / 30f * (float)gMgr.bpm;
			bool hit = false;
			if (this.TryPick(note, gMgr, beatTime - 0.9f, this.ID))
			{
				hit = true;
				this.hitCount++;
				this.successAudio = true;
			}
			else if (this.TryPick(note, gMgr, beatTime, this.ID))
			{
				hit = true;
				this.hitCount++;
				this.successAudio = true;
			}
			else if (this.TryPick(note, gMgr, beatTime + 0.9f, this.ID))
			{
				hit = true;
				this.hitCount++;
				this.successAudio = true;
			}
			if (!hit)
			{
				this.missedCount++;
				this.successAudio = false;
			}
		}
		/// <summary>
		/// Maps difficulty 0..2 to a gem row; any other value falls back to the easy row.
		/// </summary>
		private int RowFromDifficulty()
		{
			switch (this.difficulty)
			{
			case 0:
				return GuitarMgr.ROW_GEMS_EASY;
			case 1:
				return GuitarMgr.ROW_GEMS_NORMAL;
			case 2:
				return GuitarMgr.ROW_GEMS_HARD;
			default:
				return GuitarMgr.ROW_GEMS_EASY;
			}
		}
		/// <summary>
		/// The first New node in array order with the same button and whole beat wins and is marked
		/// Hit. Hit and Missed nodes are never picked again.
		/// </summary>
		private bool TryPick(GuitarEdit.guitar.Node.Event note, GuitarMgr gMgr, float beatTime, int ID)
		{
			int row = this.RowFromDifficulty();
			for (int i = 0; i < gMgr.nodeRow[row].nodeCount; i++)
			{
				Node node = gMgr.nodeRow[row].node[i];
				if (node.eventType == note)
				{
					PlayerSolo.NodeStatus nodeStatus = this.nodeStatus[i];
					if (nodeStatus == PlayerSolo.NodeStatus.New)
					{
						if (node.beats == (int)beatTime)
						{
							this.nodeStatus[i] = PlayerSolo.NodeStatus.Hit;
							this.MakeGlow(node.eventType, ID);
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Claims up to 12 free sprites from the 64-slot pool. If fewer are free, fewer glows
		/// appear and none is evicted.
		/// </summary>
		private void MakeGlow(GuitarEdit.guitar.Node.Event eventType, int ID)
		{
			for (int i = 0; i < 12; i++)
			{
				for (int j = 0; j < this.guitarSprite.Length; j++)
				{
					if (this.guitarSprite[j].frame <= 0f)
					{
						GuitarSprite.GemType type = GuitarSprite.GemType.ButtonA;
						switch (eventType)
						{
						case GuitarEdit.guitar.Node.Event.A:
							type = GuitarSprite.GemType.ButtonA;
							break;
						case GuitarEdit.guitar.Node.Event.B:
							type = GuitarSprite.GemType.ButtonB;
							break;
						case GuitarEdit.guitar.Node.Event.X:
							type = GuitarSprite.GemType.ButtonX;
							break;
						case GuitarEdit.guitar.Node.Event.Y:
							type = GuitarSprite.GemType.ButtonY;
							break;
						}
						if (this.guitarControllerIdx > -1)
						{
							// Lane offsets put the buttons left to right as A, B, Y, X at -96,
							// -32, 32, 96; Draw uses the same lanes.
							float laneX = -96f;
							switch (eventType)
							{
							case GuitarEdit.guitar.Node.Event.B:
								laneX += 64f;
								break;
							case GuitarEdit.guitar.Node.Event.X:
								laneX += 192f;
								break;
							case GuitarEdit.guitar.Node.Event.Y:
								laneX += 128f;
								break;
							}
							this.guitarSprite[j].Init(this.GetOrig(ID) + new Vector2(laneX, 0f), Rand.GetRandomVec2(-100f, 100f, 0f, 200f), type);
						}
						else
						{
							this.guitarSprite[j].Init(this.GetOrig(ID), Rand.GetRandomVec2(-200f, 0f, -100f, 100f), type);
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// Centre of the note track. Only a local two-player game splits it by ID: 600 apart with a
		/// guitar controller, ±300 otherwise. Networked games keep one centre.
		/// </summary>
		private Vector2 GetOrig(int ID)
		{
			Vector2 orig = ScrollManager.screenSize / 2f + new Vector2(0f, 200f);
			if (this.guitarControllerIdx > -1)
			{
				orig = ScrollManager.screenSize / 2f + new Vector2(-300f, 100f);
			}
			if (!Game1.netSession.IsClient() && !Game1.netSession.IsHost())
			{
				if (this.guitarControllerIdx > -1)
				{
					if (Game1.GetPlayers() == 2)
					{
						if (ID == 1)
						{
							return orig + new Vector2(600f, 0f);
						}
						return orig;
					}
				}
				else
				{
					Vector2 playerOffset = new Vector2(300f, 0f);
					if (Game1.GetPlayers() == 2)
					{
						if (ID == 0)
						{
							orig -= playerOffset;
						}
						else
						{
							orig += playerOffset;
						}
					}
					return orig;
				}
			}
			return orig;
		}
		/// <summary>
		/// Skips the remote player in networked games, matching Update. It begins and ends its own
		/// batches, so the caller must not have a batch open.
		/// </summary>
		internal void Draw(SpriteBatch sprite, GuitarMgr gMgr, int ID, int threedee)
		{
			if (!Game1.netSession.IsHost() || ID != 1)
			{
				if (!Game1.netSession.IsClient() || ID != 0)
				{
					Vector2 orig = this.GetOrig(ID);
					// threedee 0 and 1 shift the track by +1 and -1 pixel; any other value draws
					// it unshifted.
					switch (threedee)
					{
					case 0:
						orig.X += 1f;
						break;
					case 1:
						orig.X -= 1f;
						break;
					}
					SpriteTools.BeginAlpha();
					if (this.guitarControllerIdx > -1)
					{
						sprite.Draw(Game1.spritesTex, orig, new Rectangle?(new Rectangle(384, 384, 256, 64)), new Color(0f, 0f, 0f, 0.25f), 0f, new Vector2(128f, 32f), 1f, SpriteEffects.None, 1f);
					}
					else
					{
						sprite.Draw(Game1.spritesTex, orig, new Rectangle?(new Rectangle(832, 192, 64, 64)), new Color(0f, 0f, 0f, 0.25f), gMgr.currentTime, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
					}
					int row = this.RowFromDifficulty();
					for (int i = 0; i < gMgr.nodeRow[row].nodeCount; i++)
					{
						Node node = gMgr.nodeRow[row].node[i];
						// Inverse of the beat formula in Update: the time left before the node's
						// beat, negative once passed.
						float timeToNote = (float)node.beats * 30f / (float)gMgr.bpm;
						timeToNote -= gMgr.currentTime;
						PlayerSolo.NodeStatus nodeStatus = this.nodeStatus[i];
						// Hit nodes vanish; missed ones keep scrolling until faded out.
						if (nodeStatus == PlayerSolo.NodeStatus.New || nodeStatus == PlayerSolo.NodeStatus.Missed)
						{
							char noteChar = 'X';
							switch (node.eventType)
							{
							case GuitarEdit.guitar.Node.Event.A:
								noteChar = 'A';
								break;
							case GuitarEdit.guitar.Node.Event.B:
								noteChar = 'B';
								break;
							case GuitarEdit.guitar.Node.Event.X:
								noteChar = 'X';
								break;
							case GuitarEdit.guitar.Node.Event.Y:
								noteChar = 'Y';
								break;
							}
							// 200 pixels per time unit. Alpha fades in over 300..250 (275 gives
							// 0.5) and out over -50..-100.
							float noteDist = timeToNote * 200f;
							float noteAlpha = 1f;
							if (noteDist > 250f)
							{
								noteAlpha = (300f - noteDist) / 50f;
							}
							if (noteDist < -50f)
							{
								noteAlpha = (100f + noteDist) / 50f;
							}
							if (noteAlpha > 0f)
							{
								if (this.guitarControllerIdx > -1)
								{
									float laneX = -96f;
									Color color = new Color(0.1f, 1f, 0.1f, noteAlpha);
									switch (node.eventType)
									{
									case GuitarEdit.guitar.Node.Event.B:
										color = new Color(1f, 0.1f, 0.1f, noteAlpha);
										laneX += 64f;
										break;
									case GuitarEdit.guitar.Node.Event.X:
										color = new Color(0.1f, 0.1f, 1f, noteAlpha);
										laneX += 192f;
										break;
									case GuitarEdit.guitar.Node.Event.Y:
										color = new Color(1f, 1f, 0.1f, noteAlpha);
										laneX += 128f;
										break;
									}
									sprite.Draw(Game1.spritesTex, orig + new Vector2(laneX, -noteDist), new Rectangle?(new Rectangle(256, 768, 64, 64)), color, 0f, new Vector2(32f, 32f), 0.8f, SpriteEffects.None, 1f);
									// For 0.1 after the beat a second copy grows from scale 1 to
									// 1.5.
									if (timeToNote <= 0f && timeToNote > -0.1f)
									{
										color.A = (byte)((timeToNote * 10f + 1f) / 256f);
										sprite.Draw(Game1.spritesTex, orig + new Vector2(laneX, -noteDist) + new Vector2(0f, timeToNote) * 200f, new Rectangle?(new Rectangle(256, 768, 64, 64)), color, 0f, new Vector2(32f, 32f), 1f - timeToNote * 5f, SpriteEffects.None, 1f);
									}
								}
								else
								{
									// Keyboard players get notes spread twice as far apart.
									float spread = (melvelinPort.OwnerIsKeyboard() ? 2f : 1f);
									melvelinPort.DrawButtonAttrib(noteChar, orig + new Vector2(noteDist, 0f) * spread, new Color(1f, 1f, 1f, noteAlpha), 0f, new Vector2(32f, 32f), 0.8f, SpriteEffects.None, 1f);
									if (timeToNote <= 0f && timeToNote > -0.1f)
									{
										melvelinPort.DrawButtonAttrib(noteChar, orig + new Vector2(timeToNote, 0f) * 200f, new Color(1f, 1f, 1f, timeToNote * 10f + 1f), 0f, new Vector2(32f, 32f), 1f - timeToNote * 5f, SpriteEffects.None, 1f);
									}
								}
							}
						}
					}
					if (this.guitarControllerIdx > -1)
					{
						sprite.Draw(Game1.spritesTex, orig, new Rectangle?(new Rectangle(384, 384, 256, 64)), new Color(1f, 1f, 1f, 0.125f), 0f, new Vector2(128f, 32f), 1.05f, SpriteEffects.FlipVertically, 1f);
					}
					else
					{
						sprite.Draw(Game1.spritesTex, orig, new Rectangle?(new Rectangle(768, 128, 64, 64)), Color.White, gMgr.currentTime, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
						sprite.Draw(Game1.spritesTex, orig, new Rectangle?(new Rectangle(768, 128, 64, 64)), Color.White, -gMgr.currentTime, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
					}
					// Glow sprites go in a separate additive batch.
					SpriteTools.End();
					SpriteTools.BeginAdditive();
					for (int j = 0; j < this.guitarSprite.Length; j++)
					{
						if (this.guitarSprite[j].frame > 0f)
						{
							this.guitarSprite[j].Draw(sprite);
						}
					}
					SpriteTools.End();
				}
			}
		}
	}
}
