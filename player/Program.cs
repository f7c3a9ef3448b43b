using System;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The start: runs the game on a data folder (--data DIR, default ./save) and reads the commands
    /// call, click, type, wait, show and quit from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int dataIndex = Array.IndexOf(args, "--data");
            string dataPath = dataIndex >= 0 && dataIndex + 1 < args.Length ? args[dataIndex + 1] : "save";
            Debug.Sink = line => Console.WriteLine("  log| " + line);
            Stage.Start(dataPath);
            Console.WriteLine("Started in " + Stage.FirstScene + " on " + Application.persistentDataPath + ". Commands: call, click, type, wait, show, quit.");
            string line;
            while (!Commands.Quitting && (line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                string output = Commands.Execute(line);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
            if (!Commands.Quitting)
            {
                Host.Quit();
            }
            return 0;
        }
    }
}
