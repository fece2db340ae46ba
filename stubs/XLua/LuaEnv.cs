// A small working replacement of xLua, written from this project's calls and not xLua itself: the
// Lua work is handed to the NuGet package KeraLua (Lua 5.4). Only the members that the game and its
// generated wraps call are here. C# code never raises a Lua error (a longjmp across .NET frames hangs
// the process): luaL_error hands its message back to the Lua-side wrapper of each C# function.
using System;
using System.Collections.Generic;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class CSharpCallLuaAttribute : Attribute
    {
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        // The Lua side of the bridge. check raises the error that luaL_error handed back; wrap puts
        // it around each C# function; CS finds C# types by their full names; meta builds the
        // metatable of a registered type's objects.
        const string Bootstrap = @"
local import, searcher = ...
local err = {}
local function check(first, ...)
    if rawequal(first, err) then error((...), 0) end
    return first, ...
end
local function wrap(f) return function(...) return check(f(...)) end end
import = wrap(import)
local function namespace(path)
    return setmetatable({}, {__index = function(t, k)
        local name = path and path .. '.' .. k or k
        local v = import(name) or namespace(name)
        rawset(t, k, v)
        return v
    end})
end
CS = namespace(nil)
table.insert(package.searchers, 2, wrap(searcher))
local function meta(methods, getters, setters)
    return {__index = function(o, k)
        local m = methods[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g ~= nil then return g(o) end
    end, __newindex = function(o, k, v)
        local s = setters[k]
        if s == nil then error('no member ' .. tostring(k) .. ' to set', 2) end
        s(o, v)
    end}
end
return err, wrap, meta";

        internal readonly KLua lua = new KLua();
        internal readonly ObjectTranslator translator;
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaTable Global { get; }

        public LuaEnv()
        {
            lua.Encoding = System.Text.Encoding.UTF8;
            translator = new ObjectTranslator(this);
            Global = new LuaTable(this);
            ObjectTranslatorPool.Instance.Add(lua.Handle, translator);
            lua.LoadString(Bootstrap, "xlua");
            lua.PushCFunction(translator.Keep(translator.Import));
            lua.PushCFunction(translator.Keep(Search));
            lua.PCall(2, 3, 0);
            translator.metaRef = lua.Ref(LuaRegistry.Index);
            translator.wrapRef = lua.Ref(LuaRegistry.Index);
            translator.errorRef = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// require asks the added loaders in order; the first one that gives bytes supplies the chunk.
        /// </summary>
        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        public void DoString(string chunk, string chunkName = "chunk")
        {
            int top = lua.GetTop();
            Check(lua.LoadString(chunk, chunkName), top);
            Check(lua.PCall(0, -1, 0), top);
            lua.SetTop(top);
        }

        /// <summary>
        /// Throws Lua's message where status is an error, leaving the stack at top.
        /// </summary>
        internal void Check(LuaStatus status, int top)
        {
            if (status == LuaStatus.OK)
            {
                return;
            }
            string message = lua.ToString(-1, false);
            lua.SetTop(top);
            throw new LuaException(message);
        }

        // The searcher that package.searchers runs for the added loaders.
        int Search(IntPtr L)
        {
            try
            {
                KLua state = LuaDLL.Lua.State(L);
                string name = state.ToString(1, false);
                foreach (var loader in loaders)
                {
                    string path = name;
                    byte[] chunk = loader(ref path);
                    if (chunk == null)
                    {
                        continue;
                    }
                    if (state.LoadBuffer(chunk, "@" + path) != LuaStatus.OK)
                    {
                        return LuaDLL.Lua.luaL_error(L, state.ToString(-1, false));
                    }
                    state.PushString(path);
                    return 2;
                }
                state.PushString("no custom loader gave '" + name + "'");
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        public void Dispose()
        {
            ObjectTranslatorPool.Instance.Remove(lua.Handle);
            lua.Dispose();
        }
    }

    /// <summary>
    /// Only the global table is reached from C#.
    /// </summary>
    public class LuaTable
    {
        readonly LuaEnv env;

        internal LuaTable(LuaEnv env)
        {
            this.env = env;
        }

        /// <summary>
        /// A LuaFunction, or a delegate that calls the global Lua function; null where it is nil.
        /// </summary>
        public T Get<T>(string name)
        {
            KLua lua = env.lua;
            lua.GetGlobal(name);
            if (typeof(T) != typeof(LuaFunction))
            {
                Delegate function = env.translator.GetDelegate(lua.Handle, -1, typeof(T));
                lua.Pop(1);
                return (T)(object)function;
            }
            if (lua.IsNil(-1))
            {
                lua.Pop(1);
                return default;
            }
            return (T)(object)new LuaFunction(env, lua.Ref(LuaRegistry.Index));
        }
    }

    public class LuaFunction
    {
        readonly LuaEnv env;
        readonly int reference;

        internal LuaFunction(LuaEnv env, int reference)
        {
            this.env = env;
            this.reference = reference;
        }

        public void Call(params object[] args)
        {
            env.translator.Call(reference, args);
        }
    }
}
