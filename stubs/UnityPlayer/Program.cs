// Stand-in for the Unity player: `dotnet run --project stubs/UnityPlayer -- [--resources DIR] [--data DIR] [--script FILE]`;
// commands come from the script file or standard input, one a line.
using System;
using System.IO;
using UnityEngine;

namespace UnityPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string resources = null, data = null, script = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--resources": resources = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                    case "--script": script = args[i + 1]; break;
                }
            }
            var player = new Player(Console.Out);
            player.Boot(resources, data);
            TextReader commands = script == null ? Console.In : new StreamReader(script);
            string line;
            while (!player.Quit && (line = commands.ReadLine()) != null)
            {
                try
                {
                    player.Execute(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            return 0;
        }
    }
}
