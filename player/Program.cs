using System;

namespace Player
{
    /// <summary>
    /// The start: does the engine player's part for the game's scripts. It registers the scene
    /// builders, opens the first scene and reads typed commands, one a line, until the end of the
    /// input or "quit".
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Game.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line))
                    break;
            }
            Game.Quit();
            return 0;
        }
    }
}
