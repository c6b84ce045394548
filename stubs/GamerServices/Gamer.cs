// Stand-in for Microsoft.Xna.Framework.GamerServices.Gamer, which MonoGame does not have. There is
// no console sign-in here, so nobody is ever signed in.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }
}
