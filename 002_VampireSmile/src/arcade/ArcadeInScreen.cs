/*
 * Shows the arcade intro screen before a level: it fades in, waits for a jump press, then fades
 * out and marks itself inactive. Update moves it through three phases: inFrame for the fade-in,
 * outFrame (negative until leaving, then counting 0 to 1), and a wrapping frame counter that
 * drives the animation. When a host starts the exit it also tells the network session to start the
 * arcade. A client cannot start the exit itself and waits for GetHostArcadeGoSignal instead. Draw
 * renders the background, portraits, the level's weapon loadout, the level text and any
 * special-rule box, all faded by one shared alpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.hud;
using IxdaRo.player;
using IxdaRo.levels;
using IxdaRo.chars;
using director;

namespace IxdaRo.arcade {
	public class ArcadeInScreen {
		/// <summary>
		/// Cleared only when the fade-out finishes, but IsActive already reports false once the
		/// fade-out has moved past zero.
		/// </summary>
		public bool active;
		/// <summary>
		/// inFrame runs from 0 to 1 during the fade-in. outFrame stays at -1 until an exit is
		/// requested, is then set to 0, and runs up to 1.
		/// </summary>
		float inFrame, outFrame;
		/// <summary>
		/// Total real time since Init, never wrapped.
		/// </summary>
		public float elapsedFrame;
		/// <summary>
		/// Animation phase for the spinning tiles and the weapon wobble. Init does not reset it.
		/// </summary>
		float frame;

		/// <summary>
		/// Call before each showing: it restarts the fade-in and clears any pending exit.
		/// </summary>
		public void Init() {
			this.active = true;
			this.inFrame = 0;
			this.outFrame = -1;
			this.elapsedFrame = 0;
		}

		/// <summary>
		/// An exit that was just requested (outFrame exactly 0) still counts as active until the
		/// next Update advances it.
		/// </summary>
		public bool IsActive() {
			if (!this.active) return false;
			if (this.outFrame > 0) return false;
			return true;
		}

		public void Update() {
			// These branches exclude each other, so a go signal that arrives during the fade-in
			// starts the fade-out only once inFrame reaches 1.
			if (this.inFrame < 1) this.inFrame += FMan.realTime;
			else if (this.outFrame >= 0) {
				this.outFrame += FMan.realTime;
				if (this.outFrame >= 1) this.active = false;
			}
			else if (!Game1.netSession.IsClient()) {
				// Player 1's jump counts only in a two-player game.
				if (Game1.character[0].charKeys.keyJump || (Game1.GetPlayers()==2 && Game1.character[1].charKeys.keyJump)) {
					this.outFrame = 0;
					// Only the host forwards the start to the session. Clients never reach this
					// branch and leave through GetHostArcadeGoSignal.
					if (Game1.netSession.IsHost()) Game1.netSession.netGame.StartArcade(
						Game1.netSession.session);
				}
			}
				
			this.frame += FMan.realTime;
			// Subtracting rather than resetting keeps the leftover fraction, so the animation does
			// not jump.
			if (this.frame > 12.56f) this.frame -= 12.56f;
			this.elapsedFrame += FMan.realTime;
		}

		public void GetHostArcadeGoSignal() {
			// Ignored once an exit is under way, so a repeated signal does not restart the
			// fade-out.
			if (this.outFrame < 0) this.outFrame = 0;
		}

		/// <summary>
		/// Draws one loadout icon in layers. First a dark backing sprite at scale 1.4, then two
		/// translucent tiles (source x 384 and 448) spinning in opposite directions at half the
		/// frame rate, the second offset by one radian. Last comes the item icon at half scale,
		/// centred on orig.
		/// </summary>
		private void DrawWeapon(SpriteBatch sprite, InvCatalog.InvItemName name, Vector2 orig, float alpha, float frame) {

			sprite.Draw(Game1.spritesTex, orig, new Rectangle(320, 0, 128, 128),
				new Color(0, 0, 0, alpha), 0, new Vector2(64, 64), 1.4f, SpriteEffects.None, 1);
			for (int a=0; a<2; a++) sprite.Draw(Game1.spritesTex, orig,
				new Rectangle(384 + (a%6)*64, 320, 64, 64),
				new Color(1, 1, 1, alpha*0.3f),
				frame*(a==0 ? -0.5f : 0.5f)+a, new Vector2(32, 32), 2, SpriteEffects.None, 1);
			sprite.Draw(Game1.itemsTex, orig, Game1.invCatalog.GetInvitemRect(name),
				new Color(1, 1, 1, alpha), 0, new Vector2(64, 64)*2, 0.5f, SpriteEffects.None, 1);
		}

		/// <summary>
		/// Closes the batch with sprite.End after SpriteTools.BeginAlpha.
		/// </summary>
		public void Draw(SpriteBatch sprite, int threedee) {

			float alpha = 1;
			// The fade-in takes precedence. During the fade-out, outFrame 0.25 gives alpha 0.75;
			// at exactly 0, alpha is still 1.
			if (this.inFrame < 1) alpha = this.inFrame;
			else if (this.outFrame > 0) alpha = 1 - this.outFrame;

			Vector2 parallax = new Vector2();
			// Each layer scales this ±1 offset by its own factor (0.5 for the spinning tiles, 0.9
			// for weapons, 1 for portraits and text). Layers therefore shift by different amounts
			// between threedee 0 and 1. Any other threedee value gives no offset.
			switch (threedee) {
				case 0: parallax.X = 1; break;
				case 1: parallax.X = -1; break;
			}

			SpriteTools.BeginAlpha();

			// BG
			sprite.Draw(Game1.bgTex[0], new Rectangle(0, 0,
				(int)ScrollManager.screenSize.X,
				(int)ScrollManager.screenSize.Y),
				new Color(0.1f, 0.1f, 0.1f, alpha));

			// Every level lookup below reads from the dish-challenge list in that mode and from
			// the arcade list otherwise, indexed by currentLevel.
			int track = LevelManager.ARCADE;
			if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.DishChallenge)
				track = LevelManager.DISH_CHALLENGE;

			// Character portraits
			for (int a=0; a<Game1.arcade.players; a++) {

				float portraitX = 640;
				// Player 0 is centred 280 pixels left of the screen middle and player 1 280 pixels
				// right; on a 1280-wide screen that is 360 and 920. The 640 above is overwritten.
				portraitX = ScrollManager.screenSize.X/2 - 280 + 560*a;
				int portraitFrame = 0;
				// Picks a 384-pixel-wide column in the portrait sheet; an unlisted value keeps
				// column 0.
				switch (Game1.arcade.player[a]) {
					case Arcade.ARCADE_PLAYER_HARGREAVES: portraitFrame = 0; break;
					case Arcade.ARCADE_PLAYER_WELNOVO: portraitFrame = 1; break;
					case Arcade.ARCADE_PLAYER_LOїC: portraitFrame = 2; break;
					case Arcade.ARCADE_PLAYER_MARA: portraitFrame = 3; break;
					case Arcade.ARCADE_PLAYER_DISHWASHER: portraitFrame = 4; break;
				}

				float portraitY = 470;
				portraitY = ScrollManager.screenSize.Y*0.65f;

				// Five tiles per diagonal, stepping 50 pixels from -100 to +100 around the
				// portrait, form a faint X at 7% alpha. The +3 gives the second diagonal different
				// tile columns.
				for (int n=0; n<5; n++) {

					sprite.Draw(Game1.spritesTex, new Vector2(
						portraitX -100 + n*50, portraitY -100 + n*50) + parallax*0.5f,
						new Rectangle(384 + ((a+n)%6)*64, 320, 64, 64),
						new Color(1, 1, 1, alpha*0.07f), this.frame/2, new Vector2(32, 32),
						5, SpriteEffects.None, 1);

					sprite.Draw(Game1.spritesTex, new Vector2(
						portraitX +100 - n*50, portraitY -100 + n*50) + parallax*0.5f,
						new Rectangle(384 + ((a+n+3)%6)*64, 320, 64, 64),
						new Color(1, 1, 1, alpha*0.07f), this.frame/2, new Vector2(32, 32),
						5, SpriteEffects.None, 1);
				}

				// Uses origin (192, 360) inside the 384x640 frame, at scale 0.8.
				sprite.Draw(Game1.portraitsTex, new Vector2(
					portraitX, portraitY) + parallax,
					new Rectangle(portraitFrame*384, 0, 384, 640), new Color(1, 1, 1, alpha),
					0, new Vector2(192, 360), 0.8f,
					SpriteEffects.None, 1);
			}

			// weapons
			for (int a=0; a<Game1.arcade.players; a++) {

				// The weapon arcs centre at one quarter and three quarters of the screen width.
				Vector2 center = new Vector2(
					ScrollManager.screenSize.X/4 + ScrollManager.screenSize.X/2*a,
					ScrollManager.screenSize.Y *0.55f);

				// Counts only the slots actually shown, so icons pack along the arc with no gaps
				// for skipped slots.
				int weaponIndex = 0;

				for (int b=0; b<5; b++) {

					float tgtAngle = 4.14f;

					// Each shown icon sits one radian further back from 4.14, plus a wobble of up
					// to 0.1 radian. For example, the second icon sits near 3.14 radians, 160
					// pixels from center.
					float angle = tgtAngle - weaponIndex;
					angle += (float)Math.Cos(this.frame + a + weaponIndex)*0.1f;

					Vector2 pos = new Vector2(
						(float)Math.Cos(angle), (float)Math.Sin(angle))*160f;
					// Mirrors player 1's arc so both arcs open away from the screen middle.
					if (a == 1) pos.X = -pos.X;

					// Slots 0 and 1 show the level's two arcade weapons for this player; None
					// leaves the slot empty.
					if (b < 2) {
						if (Game1.levelMgr.levels[track]
							[Game1.levelMgr.currentLevel].arcadeWeapon[a, b] != InvCatalog.InvItemName.None) {

							this.DrawWeapon(sprite, Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].arcadeWeapon[a, b],
								center +pos + parallax*0.9f, alpha, this.frame);
							weaponIndex++;
						}
					}
					else switch (b) {
						case 2: 
							// Slot 2 shows Uzi or GunArm, chosen by character, whenever the level
							// has any gun mode; weaponIndex advances whenever the gun mode is not
							// None.
							if (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].gunMode == Level.GunMode.None) break;

							// Weapon icons follow the level's arcadePlayer entry, whereas the
							// portraits follow Game1.arcade.player.
							switch (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].arcadePlayer[a]) {
									case Arcade.ARCADE_PLAYER_HARGREAVES:
									case Arcade.ARCADE_PLAYER_LOїC:
									case Arcade.ARCADE_PLAYER_DISHWASHER: this.DrawWeapon(sprite,
										InvCatalog.InvItemName.Uzi, center +pos + parallax*0.9f,
										alpha, this.frame);
										break;
									case Arcade.ARCADE_PLAYER_WELNOVO:
									case Arcade.ARCADE_PLAYER_MARA: this.DrawWeapon(sprite,
										InvCatalog.InvItemName.GunArm, center +pos + parallax*0.9f,
										alpha, this.frame);
										break;
							}
							weaponIndex++;
							break;

						case 3: 
							// Slot 3 appears only in Shotty gun mode, as Shotty or ShottyArm.
							if (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].gunMode != Level.GunMode.Shotty)
								break;

							switch (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].arcadePlayer[a]) {
									case Arcade.ARCADE_PLAYER_HARGREAVES:
									case Arcade.ARCADE_PLAYER_LOїC:
									case Arcade.ARCADE_PLAYER_DISHWASHER: this.DrawWeapon(sprite,
										InvCatalog.InvItemName.Shotty, center +pos + parallax*0.9f,
										alpha, this.frame);
										break;
									case Arcade.ARCADE_PLAYER_WELNOVO:
									case Arcade.ARCADE_PLAYER_MARA: this.DrawWeapon(sprite,
										InvCatalog.InvItemName.ShottyArm, center +pos + parallax*0.9f,
										alpha, this.frame);
										break;
							}
							weaponIndex++;
							break;

						case 4: 
							// Slot 4 shows the level's magic type: BloodMagic icons for WELNOVO
							// and MARA, DishMagic icons for the other three characters.
							if (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].magic
								== Level.ArcadeMagic.None) break;

							switch (Game1.levelMgr.levels[track]
								[Game1.levelMgr.currentLevel].arcadePlayer[a]) {
									case Arcade.ARCADE_PLAYER_WELNOVO:
									case Arcade.ARCADE_PLAYER_MARA:
									switch (Game1.levelMgr.levels[track]
										[Game1.levelMgr.currentLevel].magic) {
											case Level.ArcadeMagic.Electric:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.ElectricBloodMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Steel:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.SteelBloodMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Devouring:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.DevouringBloodMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Holy:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.HolyBloodMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
									}
									break;

									case Arcade.ARCADE_PLAYER_HARGREAVES:
									case Arcade.ARCADE_PLAYER_LOїC:
									case Arcade.ARCADE_PLAYER_DISHWASHER:
									switch (Game1.levelMgr.levels[track]
										[Game1.levelMgr.currentLevel].magic) {
											case Level.ArcadeMagic.Electric:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.ElectricDishMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Steel:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.SteelDishMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Devouring:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.DevouringDishMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
											case Level.ArcadeMagic.Holy:
												this.DrawWeapon(sprite,
													InvCatalog.InvItemName.HolyDishMagic,
													center +pos + parallax*0.9f,
													alpha, this.frame);
												break;
									}
									break;
							}
							weaponIndex++;
							break;
					}
				}
			}

			// Text
			Text.DrawJText(sprite, new Vector2(ScrollManager.screenSize.X/2,
				100) + parallax, Game1.levelMgr.levels[track][
				Game1.levelMgr.currentLevel].nameStr, new Color(1, 1, 1, alpha),
				1.5f, 1);

			float descScale = 1;

			// Two description lines, 40 pixels apart.
			for (int a=0;  a<2; a++) Text.DrawCText(sprite, new Vector2(
				ScrollManager.screenSize.X/2, 180 + a*40) + parallax,
				Game1.levelMgr.levels[track][Game1.levelMgr.currentLevel].desc[a],
				new Color(1, 1, 1, alpha), descScale, 1);

			Level.ArcadeSpecial special = Game1.levelMgr.levels[track]
				[Game1.levelMgr.currentLevel].arcadeSpecial;
			if (special != Level.ArcadeSpecial.None) {

				// The box grows upward from 88% of the screen height by 26 pixels per line, so its
				// bottom stays put.
				float specialY = ScrollManager.screenSize.Y *0.88f;
				specialY -= Arcade.arcadeStrings[special].Length*26;
				float specialSpace = 0;
				for (int a=0; a<Arcade.arcadeStrings[special].Length; a++) {
					float stringSpace = Text.GetStringSpace(Arcade.arcadeStrings[special][a]);
					if (stringSpace > specialSpace) specialSpace = stringSpace;
				}
				// Height is 29 pixels per line plus 50, and width is the widest line plus 30. For
				// three lines that gives 137 pixels, with specialY sitting 78 pixels above the 88%
				// mark.
				float specialHeight = Arcade.arcadeStrings[special].Length*(26+3) + 10 + 40;
				specialSpace += 30; // add padding

				sprite.Draw(Game1.spritesTex, new Rectangle(
					(int)ScrollManager.screenSize.X/2 - (int)(specialSpace/2)
					+ (int)parallax.X,
					(int)specialY - 16, (int)specialSpace, (int)specialHeight),
					new Rectangle(640, 384, 256, 64),
					new Color(0, 0, 0, alpha*0.4f), 0, new Vector2(),
					SpriteEffects.None, 1);

				// A second copy of the same translucent box, 5 pixels larger on each side, leaves
				// the inner area darker than its rim.
				sprite.Draw(Game1.spritesTex, new Rectangle(
					(int)ScrollManager.screenSize.X/2 - (int)(specialSpace/2)-5
					+ (int)parallax.X, (int)specialY - 16 -5,
					(int)specialSpace+10, (int)specialHeight+10),
					new Rectangle(640, 384, 256, 64),
					new Color(0, 0, 0, alpha*0.4f), 0, new Vector2(),
					SpriteEffects.None, 1);

				// The first line is a red heading with an extra 10 pixels of space below it.
				for (int a=0; a<Arcade.arcadeStrings[special].Length; a++) Text.DrawCText (
					sprite, new Vector2(ScrollManager.screenSize.X/2,
						specialY + a*26 + (a>0 ? 10 : 0)) + parallax, 
					Arcade.arcadeStrings[special][a], a==0 ? new Color(1, 0, 0, alpha) : new Color(1, 1, 1, alpha), 0.9f, 1);
			}

			// The prompt shows only between the end of the fade-in and the exit request; clients
			// are told to wait for the host.
			if (this.inFrame >= 1 && this.outFrame < 0) {
				if (Game1.netSession.IsClient()) BottomRightMessage.DrawButton (
					sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.WaitingForHost, 0, 1);
				else BottomRightMessage.DrawButton (sprite, BottomRightMessage.Button.A,
					BottomRightMessage.Msg.Continue, 0, 1);
			}

			sprite.End();
		}
	}
}
