using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test runs the game as the player does, on a fresh data folder, and closes it after.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        private readonly System.Collections.Generic.List<string> _errors = new System.Collections.Generic.List<string>();

        protected GameTest()
        {
            Debug.Sink = line =>
            {
                if (line.StartsWith("Error") || line.StartsWith("Exception"))
                {
                    _errors.Add(line);
                }
            };
            Debug.ErrorCount = 0;
            // The texts stay loaded in the process; a new game starts in its own folder's locale.
            Application.persistentDataPath = DataPath;
            net.branovia.developer.Helpers.TextHelper.OnLanguageChanged(net.branovia.developer.Helpers.LocaleHelper.GetCurrentLocale());
            Stage.Start(DataPath);
        }

        /// <summary>
        /// Runs a player command and fails on anything the game logged as an error.
        /// </summary>
        protected string Run(string command)
        {
            string output = Commands.Execute(command);
            Assert.True(Debug.ErrorCount == 0, string.Join("\n", _errors));
            return output;
        }

        /// <summary>
        /// Closes the game and starts it again on the same data, as a second start does.
        /// </summary>
        protected void Restart()
        {
            Host.Quit();
            Stage.Start(DataPath);
        }

        public virtual void Dispose()
        {
            Host.Quit();
            Directory.Delete(DataPath, true);
        }
    }
}
