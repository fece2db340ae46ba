// Part of the xLua replacement (see LuaEnv.cs): the Lua API calls of the generated wraps, on KeraLua.
using System;
using System.Text;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        internal static KLua State(IntPtr L)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.Encoding = Encoding.UTF8;
            return lua;
        }

        public static int lua_gettop(IntPtr L)
        {
            return State(L).GetTop();
        }

        /// <summary>
        /// Hands message back to the Lua-side wrapper of the running C# function, which raises it
        /// once this function has returned.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            // Unlike Lua's luaL_error, which raises at once and never returns, this one pushes the
            // error marker and the message and returns 2, so the caller must return its result.
            KLua lua = State(L);
            lua.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).errorRef);
            lua.PushString(message);
            return 2;
        }

        public static byte[] lua_tobytes(IntPtr L, int index)
        {
            return State(L).ToBuffer(index, false);
        }

        public static string lua_tostring(IntPtr L, int index)
        {
            return State(L).ToString(index, false);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            if (str == null)
            {
                State(L).PushNil();
            }
            else
            {
                State(L).PushString(str);
            }
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)State(L).ToInteger(index);
        }

        public static uint xlua_touint(IntPtr L, int index)
        {
            return (uint)State(L).ToInteger(index);
        }

        public static long lua_toint64(IntPtr L, int index)
        {
            return State(L).ToInteger(index);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            State(L).PushInteger(value);
        }

        public static void xlua_pushuint(IntPtr L, uint value)
        {
            State(L).PushInteger(value);
        }

        public static void lua_pushint64(IntPtr L, long value)
        {
            State(L).PushInteger(value);
        }
    }
}
