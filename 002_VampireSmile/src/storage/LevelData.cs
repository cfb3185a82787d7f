/*
 * Holds one level's result stats, with the time also kept as preformatted text.
 */
using System.Text;

namespace IxdaRo.storage
{
    public class LevelData
    {
        public long score;
        public float time, damage;
        public int maxCombo, kills;
        public StringBuilder stime;

        public void SetTime( float time )
        {
            this.time = time;
            string s = "";
            // Formats as minutes:seconds with the fraction dropped, e.g. 125.7 gives "2:05".
            int itime = (int)time;
            s = ( itime % 60 ).ToString();
            if( ( itime % 60 ) < 10 )
                s = "0" + s;
            s = ( itime / 60 ).ToString() + ":" + s;
            stime = new StringBuilder( s );
        }
    }
}
