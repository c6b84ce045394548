// Stand-in for Microsoft.Xna.Framework.GamerServices.SignedInGamer, which MonoGame does not have.
// No instance is ever made, since nobody signs in here.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive
        {
            get { return false; }
        }

        public GamerPrivileges Privileges
        {
            get { return new GamerPrivileges(); }
        }
    }
}
