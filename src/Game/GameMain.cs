/*
 * Hosts a Lua VM on a Unity object and drives it each frame. Start fixes the resolution, starts a
 * stopwatch and boots Lua by requiring main through CustomLoader, then binds three Lua globals as
 * frame hooks. FixedUpdate passes the seconds since its previous call, while Update and LateUpdate
 * pass zero. ReStart and OnDestroy go through LuaStop, which clears the hooks before stopping and
 * disposing the VM.
 */
using System.Diagnostics;
using XLua;
using LibMqsy;
using LibMqsyNoLua;

namespace Game
{
    public class GameMain : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// CSharpCallLua lets xLua turn Lua functions into this delegate type, which the Global.Get
        /// calls in LuaStart rely on.
        /// </summary>
        [CSharpCallLua]
        public delegate void LuaUpdateDelegate(double dt);

        //是否编辑状态
        public static bool isEditor = false;
        //是否安卓
        public static bool isAndriod = true;

        //lua虚拟机
        LuaEnv luaenv;
        LuaUpdateDelegate luaFixedUpdate;
        LuaUpdateDelegate luaUpdate;
        LuaUpdateDelegate luaLateUpdate;
        //万年历
        Stopwatch sw = new Stopwatch();
        double lastMs;

        /// <summary>
        /// Width is fixed at 810 and height is scaled by integer division to keep the aspect ratio,
        /// e.g. a 1080x2340 screen gives 810x1755.
        /// </summary>
        void Start()
        {
            //设定宽度810的分辨率基准
            UnityEngine.Screen.SetResolution(810, 810 * UnityEngine.Screen.height / UnityEngine.Screen.width, true);

            //万年历
            sw.Start();
            //lua匹配C#对象
            LuaStart();
        }

        //固定帧频
        void FixedUpdate()
        {
            if (luaFixedUpdate != null)
            {
                //计算时间差（Elapsed）
                double nowMs = sw.Elapsed.TotalMilliseconds;
                // Milliseconds become seconds, e.g. lastMs 1000 and nowMs 1020 pass 0.02.
                luaFixedUpdate((nowMs - lastMs) / 1000);
                // One reading a step, so each delta includes the time the last Lua step took. The
                // first delta counts from sw.Start, including Lua startup.
                lastMs = nowMs;
            }
        }


        //显示一帧更新前
        void Update()
        {
            if (luaUpdate != null)
            {
                // Only the fixed step gets a real delta; render hooks always receive 0.
                luaUpdate(0);
            }
        }

        //显示一帧更新后
        void LateUpdate()
        {
            if (luaLateUpdate != null)
            {
                luaLateUpdate(0);
            }
        }


        void OnDestroy()
        {
            // LuaStop dereferences luaenv, so this skips the teardown when the VM was never
            // created.
            if (luaenv != null)
            {
                LuaStop();
            }
        }

        //重启
        public void ReStart()
        {
            // Unlike OnDestroy there is no null check, so Start must have run first.
            LuaStop();
            LuaStart();
        }


        //lua匹配C#对象
        void LuaStart()
        {
            //创建新虚拟机
            luaenv = new LuaEnv();
            //加载lua文件
            luaenv.AddLoader(CustomLoader);

            //执行lua入口
            luaenv.DoString("require 'main'", "chunk");

            //绑定lua的Update
            luaFixedUpdate = luaenv.Global.Get<LuaUpdateDelegate>("Update");
            luaUpdate = luaenv.Global.Get<LuaUpdateDelegate>("RenderUpdate");
            // Any of the three hooks may end up null; each frame method checks before calling.
            luaLateUpdate = luaenv.Global.Get<LuaUpdateDelegate>("LateUpdate");
        }

        void LuaStop()
        {
            //lua虚拟机停止
            luaFixedUpdate = null;
            luaUpdate = null;
            luaLateUpdate = null;
            // The hooks are already null, so no frame callback can reach the VM while Lua's Stop
            // runs and the VM is disposed.
            luaenv.Global.Get<LuaFunction>("Stop").Call();
            luaenv.Dispose();
        }


        //lua的加载路径
        byte[] CustomLoader(ref string filename)
        {
            // Module dots become folders, e.g. "ui.login" turns into "ui/login".
            string name = filename.Replace('.', '/');
            string path;
            // Asset-file mode reads plain .lua source from the project folder, while the other
            // branch loads an encrypted .bytes asset. Returning null from either branch means the
            // module was not found.
            if (AssetMgr.IsAssetModelFile())
            {
                path = "Assets/Game/lua/" + name + ".lua";
                if (!System.IO.File.Exists(path))
                {
                    UnityEngine.Debug.LogError("lua文件不存在：" + path);
                    return null;
                }
                return System.IO.File.ReadAllBytes(path);
            }
            else
            {
                // For "ui/login" the directory "lua/ui" is passed with "Game/lua/ui/login.bytes"
                // to AssetLoadSync.
                string luaPath = System.IO.Path.GetDirectoryName("lua/" + name).Replace("\\", "/");
                string luaName = "Game/lua/" + name + ".bytes";
                var asset = AssetMgr.AssetLoadSync(luaPath, luaName, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
                if (asset != null)
                {
                    var data = asset.bytes;
                    //解码
                    UtilNoLua.LuaCodeDecrypt(ref data);
                    return data;
                }
                return null;
            }
        }
    }
}
