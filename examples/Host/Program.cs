// Plays the Unity player's part for the game's code and no more: it creates the game's objects and
// calls their Start, frame hooks and OnDestroy. Run it from the repo's root:
//   dotnet run --project examples/Host -- [--editor] [FRAMES]
using System.Linq;
using System.Threading;
using Game;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameMain.isEditor = args.Contains("--editor");
            int frames = args.Where(a => a != "--editor").Select(int.Parse).DefaultIfEmpty(100).First();

            var platAdapter = new GameObject("PlatAdapter").AddComponent<PlatAdapter>();
            var gameMain = new GameObject("GameMain").AddComponent<GameMain>();
            platAdapter.SendMessage("Start");
            gameMain.SendMessage("Start");
            for (int frame = 0; frame < frames; frame++)
            {
                gameMain.SendMessage("FixedUpdate");
                gameMain.SendMessage("Update");
                gameMain.SendMessage("LateUpdate");
                Thread.Sleep(20);
            }
            platAdapter.SendMessage("OnDestroy");
            gameMain.SendMessage("OnDestroy");
            return 0;
        }
    }
}
