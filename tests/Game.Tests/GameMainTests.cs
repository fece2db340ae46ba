/*
 * Runs the GameMain host end to end and checks it from the Lua side. Each test writes scripts into
 * a fresh folder through TestGame, runs Host.Program.Main or a GameMain component, and reads back
 * the lines the scripts appended to out.log. The checks cover several behaviours: the order in
 * which each frame calls Update, RenderUpdate and LateUpdate before a final Stop; loading from
 * StreamingAssets bundles when Main runs without --editor; ReStart reloading main in a fresh VM;
 * and Update deltas tracking real elapsed time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using XLua;
using Xunit;

namespace Game.Tests
{
    public class GameMainTests
    {
        /// <summary>
        /// Parses with the invariant culture so numbers printed by Lua, such as 0.02, read the same
        /// under any current culture.
        /// </summary>
        static double Seconds(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void StartsInTheEditorAndForwardsEachFrameHook()
        {
            TestGame.Folder(("Assets/Game/lua/main.lua", TestGame.Out + @"
function Update(dt) out('Update', dt) end
function RenderUpdate(dt) out('RenderUpdate', dt) end
function LateUpdate(dt) out('LateUpdate', dt) end
function Stop() out('Stop') end"));
            Assert.Equal(0, Host.Program.Main(new[] { "--editor", "3" }));
            string[] lines = TestGame.Lines();
            // Three frames of three hooks each, plus the closing Stop, give 3 × 3 + 1 = 10 lines.
            Assert.Equal(10, lines.Length);
            for (int frame = 0; frame < 3; frame++)
            {
                // Substring(7) drops the seven characters of "Update " and leaves only the delta.
                Assert.StartsWith("Update ", lines[3 * frame]);
                // The host sleeps 20 ms between frames; the first delta counts from Start.
                Assert.InRange(Seconds(lines[3 * frame].Substring(7)), frame == 0 ? 1e-6 : 0.015, 5);
                // Only Update gets a real delta; the other two hooks are passed 0 each frame.
                Assert.Equal("RenderUpdate 0.0", lines[3 * frame + 1]);
                Assert.Equal("LateUpdate 0.0", lines[3 * frame + 2]);
            }
            Assert.Equal("Stop", lines[9]);
            // After an editor run, Main leaves the screen at 810 by 1440.
            Assert.Equal(810, Screen.width);
            Assert.Equal(1440, Screen.height);

            // Hooks whose globals are missing are skipped.
            TestGame.Folder(("Assets/Game/lua/main.lua", TestGame.Out + "function Update(dt) out('Update') end function Stop() out('Stop') end"));
            Assert.Equal(0, Host.Program.Main(new[] { "--editor", "2" }));
            // With only Update and Stop defined, two frames give two Update lines and then Stop.
            Assert.Equal(new[] { "Update", "Update", "Stop" }, TestGame.Lines());
        }

        [Fact]
        public void StartsFromBundles()
        {
            // Module ui.login sits in a ui folder ahead of its Game/lua/ui path, next to main
            // under lua/Game/lua.
            TestGame.Folder(
                ("Assets/StreamingAssets/lua/Game/lua/main.bytes", TestGame.Out + "require 'ui.login' function Update() out('Update') end function Stop() out('Stop') end"),
                ("Assets/StreamingAssets/lua/ui/Game/lua/ui/login.bytes", TestGame.Out + "out('login')"));
            Assert.Equal(0, Host.Program.Main(new[] { "1" }));
            // The require runs while main loads, before any frame, so login comes first.
            Assert.Equal(new[] { "login", "Update", "Stop" }, TestGame.Lines());
        }

        [Fact]
        public void ReStartStopsAndLoadsMainInANewVM()
        {
            // loads is a global, so a reused VM would print load 2 on the second load.
            GameMain game = TestGame.Start("loads = (loads or 0) + 1 out('load', loads) function Stop() out('Stop') end");
            game.ReStart();
            // The old VM's Stop runs between the two loads, and the new VM starts its count at 1
            // again.
            Assert.Equal(new[] { "load 1", "Stop", "load 1" }, TestGame.Lines());
            game.SendMessage("OnDestroy");
        }

        [Fact]
        public void OnDestroyDoesNothingWhenStartNeverRan()
        {
            // Passes as long as OnDestroy does not throw on a GameMain whose Start never ran.
            new GameObject("GameMain").AddComponent<GameMain>().SendMessage("OnDestroy");
        }

        [Fact]
        public void AMissingModuleIsLoggedAndItsRequireFails()
        {
            TestGame.Folder(("Assets/Game/lua/main.lua", "require 'ui.nope'"));
            var error = new StringWriter();
            TextWriter stderr = Console.Error;
            // Swaps stderr to capture the loader's log, and the finally block restores it so later
            // tests write to the real stream.
            Console.SetError(error);
            try
            {
                var e = Assert.Throws<LuaException>(() => Host.Program.Main(new[] { "--editor", "1" }));
                Assert.Contains("module 'ui.nope' not found", e.Message);
            }
            finally
            {
                Console.SetError(stderr);
            }
            // The logged path is built from the module name, with its dot turned into a folder
            // under Assets/Game/lua.
            Assert.Contains("lua文件不存在：Assets/Game/lua/ui/nope.lua", error.ToString());
        }

        [Fact]
        public void UpdateDeltasAddUpToTheTimeTheStepsTook()
        {
            // Each Update busy-waits 30 ms of os.clock, so eight steps take at least about 240 ms.
            GameMain game = TestGame.Start("function Update(dt) out(dt) local t = os.clock() while os.clock() - t < 0.03 do end end function Stop() end");
            var watch = Stopwatch.StartNew();
            for (int step = 0; step < 8; step++)
            {
                game.SendMessage("FixedUpdate");
            }
            watch.Stop();
            game.SendMessage("OnDestroy");
            // The first delta counts from Start; the seven after it cover seven of the eight steps.
            double deltas = TestGame.Lines().Skip(1).Sum(Seconds);
            // For example, seven deltas of about 30 ms sum to 210 ms against about 240 ms of wall
            // time, a ratio of 0.875, which lies inside 0.75 to 1.1.
            Assert.InRange(deltas / watch.Elapsed.TotalSeconds, 0.75, 1.1);
        }
    }
}
