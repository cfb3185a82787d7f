/*
 * Counts finishing chops and saves that count ahead of the base data. It unlocks once the count
 * reaches DUDES_TO_CHOP, or at once when forced.
 */
using System.IO;

namespace IxdaRo.achievements.cheevos
{
    /// <summary>
    /// Chop 100 dudes apart with finishing kills.
    /// </summary>
    public class Separate100Dudes : AchievementDef
    {
        public const int DUDES_TO_CHOP = 100;

        public int dudesChopped;

        public override void Read( BinaryReader reader )
        {
            // The count is read before the base fields, matching Write, so saved data lines up.
            this.dudesChopped = reader.ReadInt32();
            base.Read( reader );
        }

        public override void Write( BinaryWriter writer )
        {
            writer.Write( this.dudesChopped );
            base.Write( writer );
        }

        public override void Unlock( bool overRide )
        {
            if( overRide )
            {
                base.Unlock( false );
                return;
            }

            // With DUDES_TO_CHOP at 100, 99 chops stay locked and 100 or more unlock.
            if( dudesChopped >= DUDES_TO_CHOP )
            {
                base.Unlock( false );
            }
        }

        internal override void Copy( AchievementDef src )
        {
            // The source must be a Separate100Dudes, or the cast throws.
            Separate100Dudes retGet = (Separate100Dudes)src;
            this.dudesChopped = retGet.dudesChopped;
            base.Copy( src );
        }
    }
}
