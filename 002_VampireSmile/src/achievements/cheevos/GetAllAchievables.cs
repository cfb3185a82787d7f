/*
 * Tracks a composite achievement made of eight stored flags and unlocks it through the base class
 * once the first five are all set. Read and Write put the eight booleans ahead of the base fields
 * in the same order. A save written by one can only be read back by the other while those orders
 * match.
 */
using System.IO;

using IxdaRo.player;

namespace IxdaRo.achievements.cheevos
{
    public class GetAllAchievables : AchievementDef
    {
        public bool openPresents, doubleJump, squirtgunFight, killSquid, watchCredits;
        public bool achievable6, achievable7, achievable8;

        public override void Read( BinaryReader reader )
        {
            this.openPresents = reader.ReadBoolean();
            this.doubleJump = reader.ReadBoolean();
            this.squirtgunFight = reader.ReadBoolean();
            this.killSquid = reader.ReadBoolean();
            this.watchCredits = reader.ReadBoolean();
            this.achievable6 = reader.ReadBoolean();
            this.achievable7 = reader.ReadBoolean();
            this.achievable8 = reader.ReadBoolean();
            base.Read( reader );
        }

        public override void Write( BinaryWriter writer )
        {
            writer.Write( this.openPresents );
            writer.Write( this.doubleJump );
            writer.Write( this.squirtgunFight );
            writer.Write( this.killSquid );
            writer.Write( this.watchCredits );
            writer.Write( this.achievable6 );
            writer.Write( this.achievable7 );
            writer.Write( this.achievable8 );
            base.Write( writer );
        }
        
        public override void Unlock( bool overRide )
        {
            // overRide skips the flag check and unlocks straight away.
            if( overRide )
            {
                base.Unlock( false );
                return;
            }

            // Refreshes the achievable menu before the check, on every non-override call.
            Game1.menuMgr.achievable.Init();
            // achievable6 to achievable8 are saved and copied but take no part in this condition.
            if( openPresents &&
                doubleJump &&
                squirtgunFight &&
                killSquid &&
                watchCredits )
            {
                base.Unlock( false );
            }
        }

        internal override void Copy( AchievementDef src )
        {
            // The cast throws InvalidCastException if src is a different AchievementDef subclass.
            GetAllAchievables retGet = (GetAllAchievables)src;
            this.openPresents = retGet.openPresents;
            this.doubleJump = retGet.doubleJump;
            this.squirtgunFight = retGet.squirtgunFight;
            this.killSquid = retGet.killSquid;
            this.watchCredits = retGet.watchCredits;
            this.achievable6 = retGet.achievable6;
            this.achievable7 = retGet.achievable7;
            this.achievable8 = retGet.achievable8;
            base.Copy( src );
        }
    }
}
