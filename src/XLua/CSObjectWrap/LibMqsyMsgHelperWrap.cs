/*
 * Exposes the C# type LibMqsy.MsgHelper to Lua scripts through xLua. __Register installs 21
 * instance methods, a getter and setter for ReceiveDel, and a constructor into the type's Lua
 * tables. Each wrapper finds the ObjectTranslator for the Lua state, takes the MsgHelper from
 * stack slot 1, converts the remaining stack slots to C# values and calls the matching MsgHelper
 * member. It then pushes any result back and returns how many values Lua receives. C# exceptions
 * become Lua errors via luaL_error, and the wrappers keep no state, so Lua's call order reaches
 * MsgHelper unchanged.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members; nothing creates an instance, and Lua reaches each wrapper through
    /// the function pointers registered in __Register.
    /// </summary>
    public class LibMqsyMsgHelperWrap
    {
        /// <summary>
        /// Must run once per Lua state before scripts use MsgHelper; it builds the per-instance
        /// tables first, then the class table that Lua sees as the type itself.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator is looked up per Lua state and is what later turns C# objects into
            // Lua userdata and back.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(LibMqsy.MsgHelper);
            // The counts give zero metamethods, 21 methods (RegNetClient through SendMsg below),
            // one getter and one setter, matching the RegisterFunc calls that follow; keep them in
            // step when members are added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 21, 1, 1, -1);
            
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegNetClient", _m_RegNetClient);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegNetClient", _m_UnRegNetClient);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitReadBuf", _m_InitReadBuf);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadInt8", _m_ReadInt8);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadUInt8", _m_ReadUInt8);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadInt16", _m_ReadInt16);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadUInt16", _m_ReadUInt16);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadInt32", _m_ReadInt32);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadUInt32", _m_ReadUInt32);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadInt64", _m_ReadInt64);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReadStr", _m_ReadStr);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitWriteBuf", _m_InitWriteBuf);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteInt8", _m_WriteInt8);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteUInt8", _m_WriteUInt8);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteInt16", _m_WriteInt16);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteUInt16", _m_WriteUInt16);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteInt32", _m_WriteInt32);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteUInt32", _m_WriteUInt32);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteInt64", _m_WriteInt64);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WriteStr", _m_WriteStr);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendMsg", _m_SendMsg);
			
			// ReceiveDel is exposed as a Lua property, so obj.ReceiveDel reads through this getter
			// and assignment goes through the setter registered next.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "ReceiveDel", _g_get_ReceiveDel);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ReceiveDel", _s_set_ReceiveDel);
            
			// The null arguments mean no custom fallback handlers for indexing, so Lua can reach
			// only the names registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // __CreateInstance becomes the constructor, so calling the class table from Lua
            // creates a MsgHelper; no static getters or setters are registered.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
            
			
			
            
			// Finishes the class table; nothing static besides the constructor is added between
			// begin and end.
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute lets ahead-of-time compiled builds hand this static method to native Lua
        /// as a callback; every wrapper below carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Calling the class table passes the table itself as the first stack value, so a
			    // top of 1 means no constructor arguments: MsgHelper() gives 1 and succeeds, while
			    // MsgHelper(x) gives 2 and falls through to the error below.
			    if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    LibMqsy.MsgHelper gen_ret = new LibMqsy.MsgHelper();
					translator.Push(L, gen_ret);
                    
                    // Returning 1 tells Lua that the pushed MsgHelper is the single result.
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // The message carries the full exception text, including its stack trace, into the
                // Lua error.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when extra arguments were passed, since the parameterless constructor
            // is the only one exposed.
            return LuaAPI.luaL_error(L, "invalid arguments to LibMqsy.MsgHelper constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RegNetClient(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            // Slot 1 is the receiver from a colon call such as helper:RegNetClient(c, f); if slot
            // 1 is not a MsgHelper, the cast or the call throws and the catch below turns it into
            // a Lua error.
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Arguments are converted without a type check first; this method has a single
                    // signature, so a wrong value only shows up as an exception from the
                    // conversion or from RegNetClient.
                    LibMqsy.NetClient online = (LibMqsy.NetClient)translator.GetObject(L, 2, typeof(LibMqsy.NetClient));
                    // GetDelegate wraps the Lua function in slot 3 so C# code can later call back
                    // into Lua as a DisconnectDelegate.
                    LibMqsy.NetClient.DisconnectDelegate dDelegate = translator.GetDelegate<LibMqsy.NetClient.DisconnectDelegate>(L, 3);
                    
                    gen_to_be_invoked.RegNetClient( online, dDelegate );
                    
                    
                    
                    // Returning 0 means the call yields no values in Lua.
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UnRegNetClient(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Only the client is taken here; unlike RegNetClient, no delegate is passed.
                    LibMqsy.NetClient online = (LibMqsy.NetClient)translator.GetObject(L, 2, typeof(LibMqsy.NetClient));
                    
                    gen_to_be_invoked.UnRegNetClient( online );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_InitReadBuf(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // The Lua string in slot 2 is read as raw bytes, so binary data with embedded
                    // zero bytes passes through intact.
                    byte[] data = LuaAPI.lua_tobytes(L, 2);
                    // The length travels as a separate argument, so Lua passes both the buffer and
                    // a count, and both are handed to InitReadBuf unchanged.
                    uint len = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.InitReadBuf( data, len );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadInt8(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        // The read wrappers take nothing beyond the receiver; the value comes back
                        // as an int and is pushed as a Lua integer.
                        int gen_ret = gen_to_be_invoked.ReadInt8(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadUInt8(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        // Although unsigned, the 8-bit read is typed int on the C# side and is
                        // pushed the same way as the signed reads.
                        int gen_ret = gen_to_be_invoked.ReadUInt8(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadInt16(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        // The 16-bit reads also return int, so the full signed and unsigned 16-bit
                        // ranges fit without loss.
                        int gen_ret = gen_to_be_invoked.ReadInt16(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadUInt16(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        int gen_ret = gen_to_be_invoked.ReadUInt16(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadInt32(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        int gen_ret = gen_to_be_invoked.ReadInt32(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadUInt32(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        // Pushed with xlua_pushuint rather than as an int, so a value such as
                        // 3000000000, above int.MaxValue (2147483647), reaches Lua without turning
                        // negative.
                        uint gen_ret = gen_to_be_invoked.ReadUInt32(  );
                        LuaAPI.xlua_pushuint(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadInt64(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        long gen_ret = gen_to_be_invoked.ReadInt64(  );
                        // lua_pushint64 keeps all 64 bits, which a plain Lua number could not hold
                        // exactly for values beyond 2^53.
                        LuaAPI.lua_pushint64(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReadStr(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                        string gen_ret = gen_to_be_invoked.ReadStr(  );
                        // The string returned by ReadStr is pushed as a Lua string.
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_InitWriteBuf(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    
                    // Takes no arguments; it is the write-side counterpart of InitReadBuf, and the
                    // write wrappers below forward one value each.
                    gen_to_be_invoked.InitWriteBuf(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteInt8(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // xlua_tointeger yields an int that is narrowed to short; in the default
                    // unchecked context, out-of-range input wraps, so 40000 becomes 40000 - 65536
                    // = -25536.
                    short num = (short)LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.WriteInt8( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteUInt8(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // The unsigned 8-bit write also takes a short, so 200 arrives as 200, and how
                    // it is narrowed to one byte is up to WriteUInt8.
                    short num = (short)LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.WriteUInt8( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteInt16(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Same narrowing as WriteInt8: values outside -32768 to 32767 wrap before
                    // WriteInt16 sees them.
                    short num = (short)LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.WriteInt16( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteUInt16(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Narrowed to ushort, so negative Lua input wraps: -1 becomes 65535 and -2
                    // becomes 65534.
                    ushort num = (ushort)LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.WriteUInt16( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteInt32(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // Passed through as the int that xlua_tointeger returns, with no further cast.
                    int num = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.WriteInt32( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteUInt32(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // xlua_touint reads the unsigned 32-bit value, which keeps values above
                    // int.MaxValue out of the signed path.
                    uint num = LuaAPI.xlua_touint(L, 2);
                    
                    gen_to_be_invoked.WriteUInt32( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteInt64(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // lua_toint64 reads the full 64-bit value, matching lua_pushint64 on the read
                    // side.
                    long num = LuaAPI.lua_toint64(L, 2);
                    
                    gen_to_be_invoked.WriteInt64( num );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_WriteStr(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            
                {
                    // The Lua string in slot 2 is converted to a C# string and handed to WriteStr.
                    string info = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.WriteStr( info );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SendMsg(RealStatePtr L)
        {
		    try {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
            
            // The count includes the receiver in slot 1, so 3 means client plus delegate and 2
            // means client only.
            int gen_param_count = LuaAPI.lua_gettop(L);
            // Both slots are type-checked before conversion, so a non-function in slot 3 makes
            // this branch fail and leads to the argument error instead of a bad delegate.
            if(gen_param_count == 3&& translator.Assignable<LibMqsy.NetClient>(L, 2)&& translator.Assignable<LibMqsy.NetClient.SendDelegate>(L, 3)) 
            {
                LibMqsy.NetClient online = (LibMqsy.NetClient)translator.GetObject(L, 2, typeof(LibMqsy.NetClient));
                LibMqsy.NetClient.SendDelegate sendDelegate = translator.GetDelegate<LibMqsy.NetClient.SendDelegate>(L, 3);
                
                gen_to_be_invoked.SendMsg( online, sendDelegate );
                
                
                
                return 0;
            }
            // The two-argument form calls SendMsg with a null delegate, so Lua can omit the send
            // callback.
            if(gen_param_count == 2&& translator.Assignable<LibMqsy.NetClient>(L, 2)) 
            {
                LibMqsy.NetClient online = (LibMqsy.NetClient)translator.GetObject(L, 2, typeof(LibMqsy.NetClient));
                
                gen_to_be_invoked.SendMsg( online, null );
                
                
                
                return 0;
            }
            
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, e.g. helper:SendMsg() has a count of 1, or slot 2 is
            // not a NetClient.
            return LuaAPI.luaL_error(L, "invalid arguments to LibMqsy.MsgHelper.SendMsg!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ReceiveDel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // Slot 1 is the MsgHelper whose property is read.
                LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
			
                 // translator.Push turns the stored delegate into a Lua value so scripts can read
                 // back the current handler.
                 translator.Push(L, gen_to_be_invoked.ReceiveDel);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The single pushed value is the property's result; this return sits after the try, so
            // it runs only when no exception occurred.
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ReceiveDel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // For a property assignment, slot 1 holds the object and slot 2 the new value.
                LibMqsy.MsgHelper gen_to_be_invoked = (LibMqsy.MsgHelper)translator.FastGetCSObj(L, 1);
                // The Lua value in slot 2 is wrapped as a ReceiveDelegate, so a Lua function
                // assigned here replaces the existing C# handler.
                gen_to_be_invoked.ReceiveDel = translator.GetDelegate<LibMqsy.MsgHelper.ReceiveDelegate>(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Assignments return nothing to Lua, hence 0.
            return 0;
        }
    }
}
