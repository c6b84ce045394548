// Stand-in for Microsoft.Xna.Framework.GamerServices.Guide, which MonoGame does not have. There is
// no console marketplace here: the game is always in trial mode unless a test's own call sets
// IsTrialMode, and ShowMarketplace opens nothing.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static bool isTrialMode = true;

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
