// Part of the xLua replacement (see LuaEnv.cs): C# objects, types and delegates on the Lua side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;
using XLua.LuaDLL;
using CFunction = KeraLua.LuaFunction;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        /// <summary>
        /// The translator of the state that L belongs to; L may be a coroutine of it.
        /// </summary>
        public ObjectTranslator Find(IntPtr L)
        {
            return translators[KLua.FromIntPtr(L).MainThread.Handle];
        }

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
        }

        internal void Remove(IntPtr L)
        {
            translators.Remove(L);
        }
    }

    public class ObjectTranslator
    {
        readonly LuaEnv env;
        internal int errorRef, wrapRef, metaRef;
        // Every delegate handed to native code stays referenced for the state's life.
        readonly List<CFunction> kept = new List<CFunction>();
        // Registry references of each registered type's object metatable and class table.
        internal readonly Dictionary<Type, int> metas = new Dictionary<Type, int>(), classes = new Dictionary<Type, int>();
        readonly HashSet<Type> registered = new HashSet<Type>();
        // A pushed object keeps one userdata (or, for a delegate made from a Lua function, that
        // function) for the state's life; the userdata's memory address finds the object again.
        readonly Dictionary<object, int> references = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();

        internal ObjectTranslator(LuaEnv env)
        {
            this.env = env;
        }

        internal CFunction Keep(lua_CSFunction function)
        {
            CFunction native = function.Invoke;
            kept.Add(native);
            return native;
        }

        /// <summary>
        /// Pushes function wrapped so that an error it hands back is raised on the Lua side.
        /// </summary>
        internal void PushFunction(KLua lua, lua_CSFunction function)
        {
            lua.RawGetInteger(LuaRegistry.Index, wrapRef);
            lua.PushCFunction(Keep(function));
            lua.PCall(1, 1, 0);
        }

        static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }

        /// <summary>
        /// Registers type through its generated wrap, once per state. A type with no wrap stays
        /// unregistered.
        /// </summary>
        void Register(IntPtr L, Type type)
        {
            if (registered.Add(type))
            {
                FindType("XLua.CSObjectWrap." + type.FullName.Replace(".", "") + "Wrap")?.GetMethod("__Register")
                    .Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { L }, null);
            }
        }

        /// <summary>
        /// CS.<namespace>.<Type>: the class table of the named type, or nil where it is none.
        /// </summary>
        internal int Import(IntPtr L)
        {
            try
            {
                KLua lua = LuaDLL.Lua.State(L);
                Type type = FindType(lua.ToString(1, false));
                if (type != null)
                {
                    Register(L, type);
                }
                if (type != null && classes.TryGetValue(type, out int reference))
                {
                    lua.RawGetInteger(LuaRegistry.Index, reference);
                }
                else
                {
                    lua.PushNil();
                }
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            return objects.TryGetValue(LuaDLL.Lua.State(L).ToUserData(index), out object obj) ? obj : null;
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            object obj = FastGetCSObj(L, index);
            return type.IsInstanceOfType(obj) ? obj : null;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            LuaType luaType = LuaDLL.Lua.State(L).Type(index);
            return luaType == LuaType.Nil || GetObject(L, index, typeof(T)) != null
                || luaType == LuaType.Function && typeof(Delegate).IsAssignableFrom(typeof(T));
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)(object)GetDelegate(L, index, typeof(T));
        }

        /// <summary>
        /// A delegate of type that calls the Lua function at index (a void delegate, any
        /// parameters), the C# delegate of that type at index, or null.
        /// </summary>
        internal Delegate GetDelegate(IntPtr L, int index, Type type)
        {
            KLua lua = LuaDLL.Lua.State(L);
            if (lua.Type(index) != LuaType.Function)
            {
                return GetObject(L, index, type) as Delegate;
            }
            lua.PushCopy(index);
            int reference = lua.Ref(LuaRegistry.Index);
            var parameters = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var call = Expression.Call(Expression.Constant(this), typeof(ObjectTranslator).GetMethod(nameof(Call), BindingFlags.Instance | BindingFlags.NonPublic),
                Expression.Constant(reference), Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
            Delegate function = Expression.Lambda(type, call, parameters).Compile();
            references[function] = reference;
            return function;
        }

        /// <summary>
        /// Calls the Lua function at reference with args; a Lua error throws LuaException.
        /// </summary>
        internal void Call(int reference, object[] args)
        {
            KLua lua = env.lua;
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object arg in args)
            {
                PushAny(lua, arg);
            }
            env.Check(lua.PCall(args.Length, 0, 0), top);
        }

        void PushAny(KLua lua, object value)
        {
            switch (value)
            {
                case null: lua.PushNil(); break;
                case string text: lua.PushString(text); break;
                case bool flag: lua.PushBoolean(flag); break;
                case byte[] bytes: lua.PushBuffer(bytes); break;
                case float or double or decimal: lua.PushNumber(Convert.ToDouble(value)); break;
                case IConvertible when value.GetType().IsPrimitive: lua.PushInteger(Convert.ToInt64(value)); break;
                default: Push(lua.Handle, value); break;
            }
        }

        /// <summary>
        /// Pushes obj as a userdata with its type's registered members; null pushes nil.
        /// </summary>
        public void Push(IntPtr L, object obj)
        {
            KLua lua = LuaDLL.Lua.State(L);
            if (obj == null)
            {
                lua.PushNil();
                return;
            }
            if (references.TryGetValue(obj, out int reference))
            {
                lua.RawGetInteger(LuaRegistry.Index, reference);
                return;
            }
            Register(L, obj.GetType());
            objects[lua.NewUserData(1)] = obj;
            if (metas.TryGetValue(obj.GetType(), out int meta))
            {
                lua.RawGetInteger(LuaRegistry.Index, meta);
                lua.SetMetaTable(-2);
            }
            lua.PushCopy(-1);
            references[obj] = lua.Ref(LuaRegistry.Index);
        }
    }

    /// <summary>
    /// What the generated wraps call to register a type. Between BeginObjectRegister and
    /// EndObjectRegister the stack holds the methods, getters and setters tables.
    /// </summary>
    public static class Utils
    {
        public const int METHOD_IDX = -3, GETTER_IDX = -2, SETTER_IDX = -1;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id)
        {
            KLua lua = LuaDLL.Lua.State(L);
            lua.CreateTable(0, method_count);
            lua.CreateTable(0, getter_count);
            lua.CreateTable(0, setter_count);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            KLua lua = LuaDLL.Lua.State(L);
            ObjectTranslatorPool.Instance.Find(L).PushFunction(lua, func);
            lua.SetField(idx - 1, name);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            KLua lua = LuaDLL.Lua.State(L);
            lua.RawGetInteger(LuaRegistry.Index, translator.metaRef);
            lua.Insert(-4);
            lua.PCall(3, 1, 0);
            translator.metas[type] = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// Pushes the class table; calling it calls creator with the class table in slot 1.
        /// </summary>
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            KLua lua = LuaDLL.Lua.State(L);
            lua.NewTable();
            lua.NewTable();
            ObjectTranslatorPool.Instance.Find(L).PushFunction(lua, creator);
            lua.SetField(-2, "__call");
            lua.SetMetaTable(-2);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.classes[type] = LuaDLL.Lua.State(L).Ref(LuaRegistry.Index);
        }
    }
}
