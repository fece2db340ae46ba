/*
 * Checks PlatAdapter, the component between the platform SDK and the game. Start makes it the
 * instance GetInstance returns, and JsonCall passes requests through an SDK it sets up once.
 * Callbacks that the SDK sends back reach the JsonCallBack and LuaCallback delegates.
 */
using System;
using System.IO;
using com.zalberel.card_cn;
using com.zalberel.sdk;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlatAdapterTests
    {
        /// <summary>
        /// Makes and starts a PlatAdapter as examples/Host does.
        /// </summary>
        static PlatAdapter Start()
        {
            // SendMessage("Start") stands in for the engine calling Start on the new component.
            var adapter = new GameObject("PlatAdapter").AddComponent<PlatAdapter>();
            adapter.SendMessage("Start");
            return adapter;
        }

        [Fact]
        public void GetInstanceIsTheStartedAdapterUntilOnDestroy()
        {
            PlatAdapter adapter = Start();
            Assert.Same(adapter, PlatAdapter.GetInstance());
            adapter.LuaCallback = (func, param, key) => { };
            adapter.SendMessage("OnDestroy");
            // OnDestroy clears both the static instance and LuaCallback.
            Assert.Null(PlatAdapter.GetInstance());
            Assert.Null(adapter.LuaCallback);

            // An older adapter destroyed after a newer one started leaves the newer one current.
            PlatAdapter older = Start();
            PlatAdapter newer = Start();
            // Destroying the older adapter must not clear the instance that the newer one set.
            older.SendMessage("OnDestroy");
            Assert.Same(newer, PlatAdapter.GetInstance());
        }

        [Fact]
        public void JsonCallSetsUpTheSdkOnceAndAnswersEachCall()
        {
            PlatAdapter adapter = Start();
            // The count is read first because earlier tests may already have raised it.
            int inits = WXManager.InitCount;
            Assert.Equal("{\"cmd\":\"pay\"}", adapter.JsonCall("{\"cmd\":\"pay\"}"));
            Assert.Equal("{\"cmd\":\"share\"}", adapter.JsonCall("{\"cmd\":\"share\"}"));
            // The SDK is told the adapter's object name, the one Start gave it.
            Assert.Equal("PlatAdapter", SdkAdapter.U3dAdapterName);
            // Two calls and only one setup.
            Assert.Equal(inits + 1, WXManager.InitCount);
        }

        [Fact]
        public void SdkCallbacksReachTheirHandlers()
        {
            PlatAdapter adapter = Start();
            // With JsonCallBack still unset, this message must not throw.
            adapter.SendMessage("JasonCallBack", "{}");
            string json = null;
            adapter.JsonCallBack = param => json = param;
            adapter.SendMessage("JasonCallBack", "{\"ok\":1}");
            Assert.Equal("{\"ok\":1}", json);

            (string, string, string) got = default;
            adapter.LuaCallback = (func, param, key) => got = (func, param, key);
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            // SdkCallBack also writes its param to stdout, which is captured here and restored in
            // the finally block.
            Console.SetOut(output);
            try
            {
                adapter.SdkCallBack("login", "token-1", "key-1");
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.Equal(("login", "token-1", "key-1"), got);
            Assert.Equal("token-1", output.ToString().Trim());
        }
    }
}
