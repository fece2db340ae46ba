using System;
using UnityEngine;

namespace Game
{
    public class PlatAdapter : MonoBehaviour
    {
        private static PlatAdapter instance = null;
        public static string sdk_manager_name = "com.zalberel.card_cn.WXManager";
        /// <summary>
        /// 回调
        /// </summary>
        public delegate void CallbackDelegate(string func, string param, string key);
        /// <summary>
        /// json回调
        /// </summary>
        public delegate void JsonCallbackDelegate(string param);
        /// <summary>
        /// lua回调
        /// </summary>
        public CallbackDelegate LuaCallback { get; set; }
        /// <summary>
        /// json回调
        /// </summary>
        public JsonCallbackDelegate JsonCallBack { get; set; }
        /// <summary>
        /// 安卓java回调类
        /// </summary>
        private AndroidJavaObject javaClass;

        void Start()
        {
            // Set in Start, so GetInstance is null before the first frame and after the current
            // instance is destroyed. The last started instance wins.
            instance = this;
        }

        void OnDestroy()
        {
            // Dropping the Lua handler stops callbacks into a torn-down script state. A newer
            // started instance stays current.
            if (instance == this)
            {
                instance = null;
            }
            javaClass = null;
            LuaCallback = null;
        }

        /// <summary>
        /// 获取安卓适配器实例
        /// </summary>
        public static PlatAdapter GetInstance()
        {
            return PlatAdapter.instance;
        }

        /// <summary>
        /// 调用native的方法
        /// </summary>
        public String JsonCall(String param)
        {
            // Lazy one-time setup on the first call. Native callbacks are routed to this object by
            // its name, so the name must not change afterwards.
            if (javaClass == null)
            {
                javaClass = new AndroidJavaClass("com.zalberel.sdk.SdkAdapter");
                //设置安卓回调通知回到这个物体
                javaClass.CallStatic("SetU3dAdapterName", gameObject.name);
                //SDK Manager Init
                AndroidJavaClass sdk_manager_class = new AndroidJavaClass(sdk_manager_name);
                sdk_manager_class.CallStatic("Init");
            }
            return javaClass.CallStatic<String>("JsonCall", param);
        }

        /// <summary>
        /// Does nothing when no JSON handler is set.
        /// </summary>
        public void JasonCallBack(string param)
        {
            if (JsonCallBack != null)
            {
                JsonCallBack(param);
            }
        }

        /// <summary>
        /// SDK调用回调
        /// </summary>
        public void SdkCallBack(string func, string param, string key)
        {
            Debug.Log(param);
            if (LuaCallback != null)
            {
                LuaCallback(func, param, key);
            }
        }
    }
}
