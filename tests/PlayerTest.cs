using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test launches the game afresh from the player's start, with its own empty save folder,
    /// and runs typed commands through the player's command reader.
    /// </summary>
    public abstract class PlayerTest : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected PlayerTest()
        {
            Application.persistentDataPath = dir;
            Screen.SetResolution(1080, 1920, true);
            Run(Game.Fresh);
        }

        /// <summary>Runs commands, one a line, and returns what the game printed.</summary>
        protected string Run(params string[] commands)
        {
            return Run(() =>
            {
                foreach (string command in commands)
                    Commands.Run(command);
            });
        }

        protected static string Run(Action action)
        {
            TextWriter old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        /// <summary>Closes the game and launches it again on the same save.</summary>
        protected string Restart() => Run(Game.Restart);

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(dir, true);
        }
    }
}
