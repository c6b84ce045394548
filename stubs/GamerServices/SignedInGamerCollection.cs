// Stand-in for the signed-in gamers of Microsoft.Xna.Framework.GamerServices, which MonoGame does
// not have. Nobody signs in here, so every player's slot is empty.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
