// Starts the game at MainMenu, or at the scene named as the first argument, then plays the typed
// commands from standard input until they end or the game quits.
using System;
using UnityEngine;

namespace GameHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host host = new Host(Environment.GetEnvironmentVariable("DATA_PATH") ?? "src",
                                 Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
            host.Start(args.Length > 0 ? args[0] : "MainMenu");
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
                Console.Write(host.Run(line));
        }
    }
}
