/*
 * Describes one menu entry: one or more display lines, a matching set of lock-text lines, an
 * optional description and an identifier string that menus compare against. Every constructor
 * fills text first, then calls MakeLockText, then SetFac, because the lock text is derived from
 * text.
 */
using System.Text;

namespace IxdaRo.menu.levels
{
    public class MenuItem
    {
        public StringBuilder[] text, ltext, desc;
        /// <summary>
        /// Identifier compared by menu Click handlers; it is null for entries built with an empty
        /// display string.
        /// </summary>
        public string str;
        public bool move, enabled;
        public int xSel;
        public float fac, alpha;
        public ItemFlag itemflag;

        public enum ItemFlag
        {
            None,
            SinglePortrait,
            CoopPortrait,
            CampaignPortrait,
            WelnovoWeapons,
            DishWeapons,
            KeyMapping,
        }

        public void SetFac()
        {
            // fac lies in 0.7..1.8; a fresh item has alpha 0, so alpha drops to somewhere in
            // -0.5..0.
            fac = Rand.GetRandomFloat( 0.7f, 1.8f );
            if( alpha <= 0 )
            {
                alpha -= Rand.GetRandomFloat( 0, 0.5f );
            }
        }

        public MenuItem( string text, string sbtext )
        {
            this.text = new StringBuilder[1] { new StringBuilder( sbtext ) };
            if( sbtext == "" )
                str = null;
            else str = text;
            enabled = true;
            MakeLockText();
            SetFac();
        }

        public MenuItem( string text, string sbtext, bool move )
        {
            this.text = new StringBuilder[1] { new StringBuilder( sbtext ) };
            if( sbtext == "" )
                str = null;
            else str = text;
            this.move = move;
            // Unlike the other constructors, this one leaves the item disabled.
            enabled = false;
            MakeLockText();
            SetFac();
        }

        public MenuItem( string str, string[] text )
        {
            this.text = new StringBuilder[text.Length];
            for( int i = 0; i < text.Length; i++ )
            {
                this.text[i] = new StringBuilder( text[i] );
            }
            this.str = str;
            enabled = true;
            MakeLockText();
            SetFac();
        }

        /// <summary>
        /// The only constructor that sets desc; elsewhere it stays null.
        /// </summary>
        public MenuItem( string str, string text, string[] desc )
        {
            this.text = new StringBuilder[1] { new StringBuilder( text ) };
            this.desc = new StringBuilder[desc.Length];
            for( int i = 0; i < desc.Length; i++ )
            {
                this.desc[i] = new StringBuilder( desc[i] );
            }
            this.str = str;
            enabled = true;
            MakeLockText();
            SetFac();
        }

        public MenuItem( string str, string[] text, ItemFlag flag )
        {
            this.text = new StringBuilder[text.Length];
            for( int i = 0; i < text.Length; i++ )
            {
                this.text[i] = new StringBuilder( text[i] );
            }
            this.str = str;
            enabled = true;
            // The other constructors leave itemflag at None.
            itemflag = flag;
            MakeLockText();
            SetFac();
        }

        private void MakeLockText()
        {
            ltext = new StringBuilder[text.Length];
            for( int i = 0; i < text.Length; i++ )
            {
                // Each lock line is its display line prefixed with a tilde, e.g. "Back" becomes
                // "~Back".
                ltext[i] = new StringBuilder( "~" + text[i].ToString() );
            }
        }
    }
}
