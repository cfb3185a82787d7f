/*
 * Holds one leaderboard row and draws it. Init fills the fields and turns a time count, read as
 * hundredths of a second, into a minutes:seconds.hundredths string, so Init must run before Draw.
 * Draw renders the row twice, first a shadow and then the visible text. It shows the score when
 * that is zero or more and the formatted time otherwise. When a character index is set, it also
 * adds a character head and two item icons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.player;
using IxdaRo.menu.levels;

namespace IxdaRo.leaderboards
{
	public class LeaderEntry // for code clarity
    {
        public System.Text.StringBuilder name;
        public long score;
        public System.Text.StringBuilder time;
        public long rank;
        /// <summary>
        /// Set true by Init; nothing here clears it again.
        /// </summary>
        public bool exists;
        public int weapon1;
        public int weapon2;
        public int character;
        public Gamer gamer;

        public void Init(long rank, Gamer gamer, string name, long score, long ntime)
        {
            // Passes -1 for both weapons and the character, so Draw shows no head or item icons
            // for this row.
            Init(rank, gamer, name, score, ntime, -1, -1, -1);
        }
        
        public void Init(long rank, Gamer gamer, string name, long score, long ntime, int weapon1, int weapon2, int character)
        {
            exists = true;
            this.rank = rank;
            // Time in seconds; an ntime of 6050 gives 60.5.
            float time2 = ntime / 100f;
            // A negative ntime leaves time null, and Draw then shows no time for the row.
            if (ntime > -1)
            {
                // long.MaxValue is shown as dashes instead of being formatted.
                if (ntime == long.MaxValue)
                {
                    time = new System.Text.StringBuilder("--:--");
                }
                else
                {
                    string timeStr = "";
                    // Trace for 6050: whole seconds 60, sec 0 padded to "00", min 60/60 = 1,
                    // giving "1:00"; the fraction 0.5 gives frame 50, so the result is "1:00.50".
                    // Minutes are never padded.
                    int min = (int)time2;
                    int sec = min % 60;
                    timeStr = "" + sec; if (sec < 10) timeStr = "0" + timeStr;
                    min = min / 60;
                    timeStr = "" + min + ":" + timeStr;
                    int frame = (int)((time2 - (int)time2) * 100);
                    string str = "" + frame;
                    if (frame < 10) str = "0" + str; if (frame == 0) str = "00";
                    timeStr = timeStr + "." + str;
                    time = new System.Text.StringBuilder(timeStr);
                }
            }
            else
            {
                time = null;
            }
            this.name = new System.Text.StringBuilder(name);
            this.score = score;
            this.weapon1 = weapon1;
            this.weapon2 = weapon2;
            this.character = character;
            this.gamer = gamer;
        }

        public void Draw(SpriteBatch sprite, Vector2 orig, int line, float alpha, bool selected)
        {
            // Each line number moves the row 28 pixels down from orig.
            Vector2 offset = orig + new Vector2(0, line * 28);
            float scale = 0.9f;
            // Pass 0 draws a translucent black shadow offset by (3,3); pass 1 draws the text on
            // top in white, or in red for the selected row.
            for (int i = 0; i < 2; i++)
            {
                Vector2 off = i == 0 ? new Vector2(3, 3) : default(Vector2);
                Color col = (i == 0) ? new Color(0, 0, 0, alpha * 0.4f) : new Color(1,1,1,alpha);
                if (i == 1) if (selected) col = new Color(1,0,0,alpha);
                Text.DrawScore((int)(offset.X + off.X), (int)(offset.Y + off.Y), rank, col, sprite, false, 0, true, scale, true);
                Text.DrawLCText(sprite, offset + off + new Vector2(40, 0), name, col, scale, Text.JUSTIFY_LEFT, true);
                // A score of -1 or lower means the right column falls back to the time string,
                // right-justified at the same x of 560.
                if (score > -1)
                {
                    Text.DrawScore((int)(offset.X + off.X + 560), (int)(offset.Y + off.Y), score, col, sprite, false, 0, true, scale, true);
                }
                else if (time != null)
                {
                    Text.DrawLCText(sprite, offset + off + new Vector2(560, 0), time, col, scale, Text.JUSTIFY_RIGHT, true);
                }
            }
            // Head and icons are drawn once, with no shadow. Character values other than 0 and 1
            // skip the head but still draw the two icons.
            if (character > -1)
            {
                float displayx = 580;
                switch (character)
                {
                    case 1:
                        sprite.Draw(Game1.headTex[4], offset + new Vector2(displayx, 0), new Rectangle(0, 40, 50, 40), new Color(1f, 1f, 1f, alpha), 0, new Vector2(), 0.72f, SpriteEffects.None, 1);
                        break;
                    case 0:
                        sprite.Draw(Game1.headTex[0], offset + new Vector2(displayx, 0), new Rectangle(0, 80, 50, 40), new Color(1f, 1f, 1f, alpha), 0, new Vector2(), 0.72f, SpriteEffects.None, 1);
                        break;
                }

                for (int i = 0; i < 2; i++)
                {
                    InvCatalog.InvItemName invItemName = InvCatalog.InvItemName.Conviction;
                    invItemName = DishChallenge.ItemNameFromDishChallenge(character, i == 0 ? weapon1 : weapon2);
                    // Icons sit 32 pixels apart, at 612 and 644 past the row origin, scaled to one
                    // eighth.
                    sprite.Draw(Game1.itemsTex, offset + new Vector2(displayx + ((i + 1) * 32), 0), Game1.invCatalog.GetInvitemRect(invItemName), new Color(1f, 1f, 1f, alpha), 0, new Vector2(), 0.125f, SpriteEffects.None, 1);
                }
            }
        }
	}
}
