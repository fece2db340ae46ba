// Plain stand-ins for the phone SDK's Java classes that PlatAdapter reaches through
// AndroidJavaClass, with their Java packages as namespaces. There is no phone and no SDK here.

namespace com.zalberel.sdk
{
    /// <summary>
    /// Stands in for the SDK's com.zalberel.sdk.SdkAdapter.
    /// </summary>
    public static class SdkAdapter
    {
        /// <summary>
        /// The name of the object that native callbacks go to.
        /// </summary>
        public static string U3dAdapterName { get; private set; }

        public static void SetU3dAdapterName(string name)
        {
            U3dAdapterName = name;
        }

        /// <summary>
        /// There is no SDK here to answer a request, so the request comes back unchanged.
        /// </summary>
        public static string JsonCall(string param)
        {
            return param;
        }
    }
}

namespace com.zalberel.card_cn
{
    /// <summary>
    /// Stands in for the WeChat sign-in manager com.zalberel.card_cn.WXManager: it only records
    /// that Init was called.
    /// </summary>
    public static class WXManager
    {
        public static int InitCount { get; private set; }

        public static void Init()
        {
            InitCount++;
        }
    }
}
