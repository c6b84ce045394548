// Stand-in for Microsoft.Xna.Framework.GamerServices.GamerPrivileges, which MonoGame does not have.
// Nobody may buy anything here.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
}
