// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerServicesComponent (starts LIVE services), which MonoGame does not have.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Starts the stand-in gamer services with the game: the local profile signs in at PlayerIndex.One.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
            Gamer.SignInLocalProfile();
        }
    }
}
