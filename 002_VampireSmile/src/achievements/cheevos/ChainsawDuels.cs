/*
 * Counts the chainsaw duels won and saves that count ahead of the base data. It unlocks once the
 * count reaches DUELS_TO_WIN, or when forced.
 */
using System.IO;

namespace IxdaRo.achievements.cheevos
{
    /// <summary>
    /// Win DUELS_TO_WIN chainsaw duels.
    /// </summary>
    public class ChainsawDuels : AchievementDef
    {
        public const int DUELS_TO_WIN = 10;

        public int duelsWon;

        public override void Read( BinaryReader reader )
        {
            this.duelsWon = reader.ReadInt32();
            base.Read( reader );
        }

        public override void Write( BinaryWriter writer )
        {
            writer.Write( this.duelsWon );
            base.Write( writer );
        }

        public override void Unlock( bool overRide )
        {
            if( overRide )
            {
                base.Unlock( false );
                return;
            }

            // With DUELS_TO_WIN at 10, nine wins stay locked and ten or more unlock. The count is
            // never capped.
            if( duelsWon >= DUELS_TO_WIN )
            {
                base.Unlock( false );
            }
        }

        internal override void Copy( AchievementDef src )
        {
            // The source must be a ChainsawDuels, or the cast throws.
            ChainsawDuels retGet = (ChainsawDuels)src;
            this.duelsWon = retGet.duelsWon;
            base.Copy( src );
        }
    }
}
