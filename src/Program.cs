namespace Final_Saber
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposes the game and its graphics and content once Run returns after Exit.
            using (var game = new Game1())
                game.Run();
        }
    }
}
