/*
 * Keeps one flag per painting for this achievement and saves the flags ahead of the base data. It
 * unlocks only when all three flags are set, or at once when forced.
 */
using System.IO;

namespace IxdaRo.achievements.cheevos
{
    /// <summary>
    /// Splash blood on all three paintings: the banker, the general and the judge.
    /// </summary>
    public class BloodyPaintings : AchievementDef
    {
        public bool bankerPainting, generalPainting, judgePainting;

        /// <summary>
        /// The flags are read in the order Write puts them (banker, general, judge) and before the
        /// base fields. Changing either order breaks saves that already exist.
        /// </summary>
        public override void Read( BinaryReader reader )
        {
            this.bankerPainting = reader.ReadBoolean();
            this.generalPainting = reader.ReadBoolean();
            this.judgePainting = reader.ReadBoolean();
            base.Read( reader );
        }

        public override void Write( BinaryWriter writer )
        {
            writer.Write( this.bankerPainting );
            writer.Write( this.generalPainting );
            writer.Write( this.judgePainting );
            base.Write( writer );
        }

        public override void Unlock( bool overRide )
        {
            // A forced unlock ignores the flags. Both paths pass false to the base, so the forcing
            // ends here.
            if( overRide )
            {
                base.Unlock( false );
                return;
            }

            if( bankerPainting &&
                generalPainting &&
                judgePainting )
            {
                base.Unlock( false );
            }
        }

        internal override void Copy( AchievementDef src )
        {
            // The source must be a BloodyPaintings, or this cast throws InvalidCastException.
            BloodyPaintings retGet = (BloodyPaintings)src;
            this.bankerPainting = retGet.bankerPainting;
            this.generalPainting = retGet.generalPainting;
            this.judgePainting = retGet.judgePainting;
            base.Copy( src );
        }
    }
}
