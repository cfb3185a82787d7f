/*
 * Modal message box with a title, message lines, fade alpha and a retry mode that chooses which
 * button hints appear. Update fades alpha toward 1 while active and toward 0 while inactive. Draw
 * shows only a spinning icon while initFrame is above 0, then the full box with title, lines and,
 * once fully faded in, the button hints for canRetryStorage.
 */
#region Using Statements
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using director;
using IxdaRo.hud;
using IxdaRo.storage;
#endregion

namespace IxdaRo.menu.msgs
{
#region Msg

	public class Msg
	{
		/// <summary>
		/// Values for canRetryStorage; Draw picks the button hints from them.
		/// </summary>
		public const int				RETRY_STORAGE_NONE								=	0;
		public const int				RETRY_STORAGE_ENDLEVEL							=	1;
		public const int				RETRY_STORAGE_OVERALL							=	2;
		public const int				RETRY_STORAGE_WRITE								=	3;
		public const int				RETRY_ACHIEVOS									=	4;

		/// <summary>
		/// Values meant for checkForDisconnect.
		/// </summary>
		public const int				CHECK_FOR_DISCONNECT_NONE						=	0;
		public const int				CHECK_FOR_DISCONNECT_GAME_ENDED					=	1;
		public const int				CHECK_FOR_DISCONNECT_CANTCREATE					=	2;

		public StringBuilder			title;
		public StringBuilder[]			message;

		public float					alpha;

		public bool						active;
		public bool						weak;

		public int						canRetryStorage;
		public int						checkForDisconnect;

		public float					initFrame;
		public float					autoTimeOut;

		/// <summary>
		/// Alpha moves by 10 * frameTime per update and is not clamped, so it can end slightly
		/// above 1 or below 0 after the last step.
		/// </summary>
		public void Update()
		{
			if( this.active == true )
			{
				if( this.alpha < 1.0f )
				{
					this.alpha		+=	FMan.frameTime * 10;
				}
			}
			else
			{
				if( this.alpha > 0.0f )
				{
					this.alpha		-=	FMan.frameTime * 10;
				}
			}
		}
public int altControllerControl = -1;
		/// <summary>
		/// message must be non-null, since every line is drawn without a null check.
		/// </summary>
		public void Draw( SpriteBatch sprite )
		{
			// While initFrame is positive only a small centred icon is drawn, rotated by the
			// message manager's shared rotation, as a busy indicator.
			if( this.initFrame > 0.0f )
			{
				sprite.Draw(Game1.spritesTex, ScrollManager.screenSize / 2.0f, new Rectangle(832, 192, 64, 64), new Color(1.0f, 1.0f, 1.0f, this.alpha), Game1.menuMgr.messageMgr.rotation, new Vector2(32, 32), 0.9f, SpriteEffects.None, 1.0f);
			}
			else
			{
				sprite.Draw(Game1.spritesTex, ScrollManager.screenSize / 2.0f, new Rectangle(832, 192, 64, 64), new Color(1.0f, 1.0f, 1.0f, this.alpha * 0.35f), Game1.menuMgr.messageMgr.rotation, new Vector2(32, 32), 5.0f, SpriteEffects.None, 1.0f);

				this.DrawQuadrants(sprite);

				Text.DrawCText(sprite, new Vector2(ScrollManager.screenSize.X / 2.0f, ScrollManager.screenSize.Y * 0.27f), this.title, new Color(1.0f, 0.9f, 0.8f, alpha), 1, 1 );

				for( int i = 0; i < this.message.Length; i++ )
				{
					// Lines start at 41% of the screen height and are 30 pixels apart.
					Text.DrawCText( sprite, new Vector2( ScrollManager.screenSize.X / 2.0f, ScrollManager.screenSize.Y * 0.41f + i * 30 ), this.message[ i ], new Color( 1, 1, 1, alpha ), 1, 1 );
				}

				// Hints appear only once alpha has reached 1, so they never show during the
				// fade-in; a mode not listed shows no hint.
				if( this.alpha >= 1 )
				{
					switch( this.canRetryStorage )
					{
					case RETRY_ACHIEVOS:
						{
							BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.B, BottomRightMessage.Msg.Close, 1);
							BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.Y, BottomRightMessage.Msg.Retry, 0);
						}
						break;

					case Msg.RETRY_STORAGE_ENDLEVEL:
					case Msg.RETRY_STORAGE_OVERALL:
						{
							BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.B, BottomRightMessage.Msg.ContinueWithoutSaving, 0 );
							BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.Y, BottomRightMessage.Msg.SelectStorageDevice, 1 );
						}
						break;

					case Msg.RETRY_STORAGE_NONE:
					case Msg.RETRY_STORAGE_WRITE:
						{
							BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Close, 0 );
						}
						break;
					}
				}
			}
		}

		private void DrawQuadrants( SpriteBatch sprite )
		{
		}
	}

#endregion

}
