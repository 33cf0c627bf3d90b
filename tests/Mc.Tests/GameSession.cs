extern alias server;

using System;
using System.Collections.Generic;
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
            // Tests change the copy, both the config's port and the puzzle table, and never the
            // source Resources.
            CopyDirectory(FindResources(), resources);
            string config = Path.Combine(resources, "LocalData", "Txt", "U3dRuntimeConfig.txt");
            string text = File.ReadAllText(config);
            ResourcesPath = resources;
            Server = new McServer(resources);
            // HTTP on a free port and the socket on the next one; tests run side by side, so take another pair when one is taken
            for (int attempt = 0; ; attempt++)
            {
                // The system picks a free port; the listener lets go of it at once, so another
                // process can take it before Server.Start. The loop below handles that case.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                try
                {
                    Server.Start(port);
                }
                catch (Exception e) when ((e is SocketException || e is HttpListenerException) && attempt < 20)
                {
                    // Stops whatever part of the server had already started before taking another
                    // port.
                    Server.Stop();
                    continue;
                }
                // The config is pointed at the port only once the server listens on it, and the
                // player reads its address from this file.
                File.WriteAllText(config, text.Replace("127.0.0.1:8086", "127.0.0.1:" + port));
                break;
            }
        }

        public McServer Server { get; private set; }

        /// <summary>The player's commands on a fresh phone: the login screen, an account's log-in, then the given commands.</summary>
        public static string[] Login(string name, params string[] then)
        {
            return new[]
            {
                "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5", "input input_user_name " + name,
                "input input_user_password pass123", "click button_login", "run 6"
            }.Concat(then).ToArray();
        }

        /// <summary>An account made on the server beforehand (password pass123): signed in today, so no sign-in popup, without the new player's items,
        /// and with its guides done and the guide's reward taken, as a returning user has them.</summary>
        public UserRecord CreateUser(string name)
        {
            lock (Server.Sync)
            {
                UserRecord user = Server.State.CreateUser(name, "pass123", null);
                user.UserItems.Clear();
                // Checked in today, so the player shows no sign-in popup. This holds only while
                // the date stays the same as when the account was made.
                user.LastCheckInYear = DateTime.Now.Year;
                user.LastCheckInDay = DateTime.Now.DayOfYear;
                PastGuides(user);
                return user;
            }
        }

        /// <summary>An account past the new-player guides, with the guide's reward taken, as a returning user has it (call holding Server.Sync).</summary>
        public static void PastGuides(UserRecord user)
        {
            user.GuideMain = user.GuideBillboard = user.GuideFriend = "true";
            user.IsGetGuideAward = true;
        }

        public string ResourcesPath { get; private set; }

        /// <summary>
        /// Starts the player on a device (its own data folder), feeds it the commands and returns what it printed.
        /// </summary>
        public string Play(string device, params string[] commands)
        {
            // The cast selects the IEnumerable overload below; without it this method would call
            // itself.
            return Play(device, (IEnumerable<string>)commands);
        }

        /// <summary>
        /// As above, the commands handed over one at a time as the player asks for them: a lazy sequence may wait on server state
        /// (e.g. a code the server just issued) before yielding the next command.
        /// </summary>
        public string Play(string device, IEnumerable<string> commands)
        {
            string dir = AppContext.BaseDirectory;
            // The player runs under dotnet exec with the test assembly's runtime config and deps
            // file, so UnityPlayer.dll resolves the same libraries as the tests.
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
                // Both output streams are read before any command is written, so a full pipe
                // cannot stall the player while it waits for input.
                var error = player.StandardError.ReadToEndAsync();
                var output = player.StandardOutput.ReadToEndAsync();
                try
                {
                    // Each command is enumerated only when it is written, so a lazy sequence can
                    // wait on server state. "quit" ends the player even after the last command.
                    foreach (string command in commands.Concat(new[] { "quit" }))
                    {
                        player.StandardInput.WriteLine(command);
                        player.StandardInput.Flush();
                    }
                    player.StandardInput.Close();
                }
                catch (IOException)
                {
                    // the player quit before taking every command
                }
                player.WaitForExit();
                // Asserts search both streams together, error output after standard output.
                return output.Result + error.Result;
            }
        }

        public void Dispose()
        {
            // The server stops before the folder it reads is deleted.
            Server.Stop();
            Directory.Delete(root, true);
        }

        private static string FindResources([CallerFilePath] string thisFile = "")
        {
            // CallerFilePath gives this source file's path as it was at compile time. Resources
            // are found two folders up from it, so the source tree must be present where the tests
            // run.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "004_Assets", "Resources"));
        }

        private static void CopyDirectory(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // The target folder is new for each session, so no file is copied over an existing
                // one.
                File.Copy(file, target);
            }
        }
    }
}
