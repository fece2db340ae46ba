using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Game;
using UnityEngine;

// The tests change the current folder and the game's statics, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class TestGame
    {
        /// <summary>
        /// Lua that appends its arguments as one line to out.log, for the test to read.
        /// </summary>
        public const string Out = "local function out(...) local f = io.open('out.log', 'a') f:write(table.concat({...}, ' '), '\\n') f:close() end\n";

        /// <summary>
        /// Makes a new folder with the given files in it the current folder, as the game's root.
        /// </summary>
        public static void Folder(params (string path, string text)[] files)
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            foreach (var (path, text) in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
                File.WriteAllText(Path.Combine(root, path), text);
            }
            Directory.SetCurrentDirectory(root);
        }

        public static string[] Lines()
        {
            return File.Exists("out.log") ? File.ReadAllLines("out.log") : new string[0];
        }

        /// <summary>
        /// Starts a GameMain in the editor with main.lua, as examples/Host does.
        /// </summary>
        public static GameMain Start(string mainLua)
        {
            Folder(("Assets/Game/lua/main.lua", Out + mainLua));
            GameMain.isEditor = true;
            var game = new GameObject("GameMain").AddComponent<GameMain>();
            game.SendMessage("Start");
            return game;
        }

        /// <summary>
        /// Runs frames about 20 ms apart until done is true, for at most frames frames.
        /// </summary>
        public static void FramesUntil(GameMain game, Func<bool> done, int frames = 250)
        {
            for (int frame = 0; frame < frames && !done(); frame++)
            {
                game.SendMessage("FixedUpdate");
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// A game server on a free loopback port that sends each client's bytes back to it.
    /// </summary>
    sealed class EchoServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<TcpClient> clients = new List<TcpClient>();

        public EchoServer()
        {
            listener.Start();
            _ = Accept();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public int Clients
        {
            get { lock (clients) return clients.Count; }
        }

        async Task Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    lock (clients) clients.Add(client);
                    _ = client.GetStream().CopyToAsync(client.GetStream());
                }
            }
            catch (SocketException)
            {
                // The listener stopped.
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
        }
    }
}
