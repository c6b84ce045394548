namespace Alphabet_Sub_360
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main(string[] args)
        {
            using (SubGame game = new SubGame())
            {
                game.Run();
            }
        }
    }
}
