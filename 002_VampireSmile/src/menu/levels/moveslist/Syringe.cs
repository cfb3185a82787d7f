using IxdaRo.player;


namespace IxdaRo.menu.levels.moveslist
{

    /// <summary>
    /// Move list for the painkiller weapon. The constructor only fills the inherited weapon, name
    /// and move fields.
    /// </summary>
    public class Syringe : MovesListBase
    {
        public Syringe()
        {
            // The weapon text and inventory name use Painkiller, while each move's text comes from
            // a syringe_ entry.
            weapon = WelnovoText.painkiller;
            name = InvCatalog.InvItemName.Painkiller;
            // Each Move pairs a text entry with bracketed input tokens. Separate tokens are spaced
            // apart, while a direction joined to a button is written unspaced, as in "[d][x]". One
            // text entry can appear with several strings, as syringe_straightShot does, and one
            // string can serve several moves, as "[x]" does in the last group.
            move = new Move[]
            {
                // VHOTNIL SKY/WALL RIDES
                new Move(WelnovoText.syringe_sterlize, "[x] [x] [x] [x]"),         //VHoTNil Sky Ride0
                new Move(WelnovoText.syringe_straightShot, "[x] [y] [y]"),         //VHoTNil Sky Ride1
                new Move(WelnovoText.syringe_sterilUppercut, "[x] [x] [x] [d][x]"),//VHoTNil Sky Ride2
                new Move(WelnovoText.syringe_straightShot, "[x] [x] [x] [d][x] [y]"),      //VHoTNil Sky Ride1
                new Move(WelnovoText.syringe_hypodermicRain, "[x] [x] [u][x] [x]"),        //VHoTNil Sky Ride1
                new Move(WelnovoText.syringe_immunoUppercut, "[x] [x] [u][x] [d][x]"),     //VHoTNil Sky Ride2
                new Move(WelnovoText.syringe_clinicalShot, "[x] [x] [u][x] [d][x] [y]"),   //VHoTNil Sky Ride3
                new Move(WelnovoText.syringe_addictsImpaler, "[x] [x] [u][x] [u][x]"),     //VHoTNil Sky Ride4
                new Move(WelnovoText.syringe_morbidDrain, "[x] [x] [x] [y]"),      //VHoTNil Sky Ride3
                new Move(WelnovoText.syringe_numbingDrain, "[x] [x] [u][x] [y]"),  //VHoTNil Wall Ride3

                // MIDENGIE
                new Move(WelnovoText.syringe_eyestabber, "[y]"),           //Midengie Straight
                new Move(WelnovoText.syringe_bonePunch, "[b]"),            //Midengie Uppercut
                new Move(WelnovoText.syringe_viciousStab, "[u][y]"),       //Midengie Up Straight
                new Move(WelnovoText.syringe_quickShot, "[d][y]"),         //Midengie Low Straight

                // FREAK
                new Move(WelnovoText.syringe_plasticDevour, "[x] [x] [x]"),        //Freak Wall Ride/Sky Ride(Space)
                new Move(WelnovoText.syringe_hypodermicStorm, "[x] [u][x] [x]"),   //Freak Wall Ride/Sky Ride (Left)

                // YUKINPC
                new Move(WelnovoText.syringe_plungerDrop, "[y]"),          //washhrooms middle attack
                new Move(WelnovoText.syringe_airPunch, "[b]"),             //prison cell middle attack
                new Move(WelnovoText.syringe_wallPlunger, "[x]"),  //wall ride in middle attack
                new Move(WelnovoText.syringe_skyPlunger, "[x]"),   //sky ride in middle attack         
                new Move(WelnovoText.syringe_bloodCocktail, "[x]"), //kaizen room transistion
                new Move(WelnovoText.syringe_finalDrain, "[b]"),   //kaizen power
            };
        }

    }
}
