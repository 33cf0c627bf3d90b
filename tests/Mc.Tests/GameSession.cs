extern alias server;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using server::GameServer;

namespace Mc.Tests
{
    /// <summary>
    /// The server stand-in in this process on a free port, and the player in a process of its own for each run
    /// (the game keeps its singletons in statics), reading a copy of Resources whose runtime config points at that port.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "mc_test_" + Guid.NewGuid().ToString("N"));

        public GameSession()
        {
            string resources = Path.Combine(root, "Resources");
            CopyDirectory(FindResources(), resources);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string config = Path.Combine(resources, "LocalData", "Txt", "U3dRuntimeConfig.txt");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8086", "127.0.0.1:" + port));
            ResourcesPath = resources;
            Server = new McServer(resources);
            Server.Start(port);
        }

        public McServer Server { get; private set; }

        public string ResourcesPath { get; private set; }

        /// <summary>
        /// Starts the player on a device (its own data folder), feeds it the commands and returns what it printed.
        /// </summary>
        public string Play(string device, params string[] commands)
        {
            string dir = AppContext.BaseDirectory;
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (string arg in new[]
            {
                "exec", "--runtimeconfig", Path.Combine(dir, "Mc.Tests.runtimeconfig.json"), "--depsfile", Path.Combine(dir, "Mc.Tests.deps.json"),
                Path.Combine(dir, "UnityPlayer.dll"), "--resources", ResourcesPath, "--data", Path.Combine(root, device)
            })
            {
                start.ArgumentList.Add(arg);
            }
            using (Process player = Process.Start(start))
            {
                var error = player.StandardError.ReadToEndAsync();
                player.StandardInput.Write(string.Join("\n", commands.Concat(new[] { "quit" })) + "\n");
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                player.WaitForExit();
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(root, true);
        }

        private static string FindResources([CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "004_Assets", "Resources"));
        }

        private static void CopyDirectory(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }
}
