/*
 * Lets Lua create and drive a LibMqsy.NetClient. The translator's Register runs __Register once
 * per state, the first time CS.LibMqsy.NetClient is looked up or a NetClient is pushed. Connect,
 * Update and Close go into the methods table behind each NetClient userdata's metatable, and
 * calling the class table runs __CreateInstance. Every function catches C# exceptions and returns
 * luaL_error's result, which the Lua-side wrapper then raises, so a socket failure reaches the Lua
 * script as an ordinary error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class LibMqsyNetClientWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(LibMqsy.NetClient);
            // This pushes the methods, getters and setters tables, sized for 3 methods and no
            // getters or setters, so Lua can neither read nor set any field of a NetClient.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);
            
			// METHOD_IDX is -3, the methods table under the getters and setters tables; each
			// function is wrapped as it is stored.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Connect", _m_Connect);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Update", _m_Update);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Close", _m_Close);
			
			// The null indexers leave only the three methods reachable on an object; assigning any
			// field raises "no member to set".
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // The class table stays on the stack until EndClassRegister pops it into the
            // translator's class references.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Calling the class table puts the class table itself in slot 1, so a top of 1
			    // means CS.LibMqsy.NetClient() with no arguments; any argument falls through to
			    // the error below.
			    if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    LibMqsy.NetClient gen_ret = new LibMqsy.NetClient();
					translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LibMqsy.NetClient constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Connect(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            // Slot 1 is the receiver of client:Connect(...); an unknown value gives null, and the
            // call then throws into the catch.
            LibMqsy.NetClient gen_to_be_invoked = (LibMqsy.NetClient)translator.FastGetCSObj(L, 1);
            
            
                {
                    string host = LuaAPI.lua_tostring(L, 2);
                    int port = LuaAPI.xlua_tointeger(L, 3);
                    
                    // A refused connection throws here and reaches Lua as an error.
                    gen_to_be_invoked.Connect( host, port );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Update(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.NetClient gen_to_be_invoked = (LibMqsy.NetClient)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                    // The receive and disconnect callbacks run inside this call, so a Lua error
                    // they raise comes back through this catch.
                    gen_to_be_invoked.Update(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Close(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.NetClient gen_to_be_invoked = (LibMqsy.NetClient)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                    // Closing twice is harmless, because Close checks for a null socket and clears
                    // the buffer again.
                    gen_to_be_invoked.Close(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
