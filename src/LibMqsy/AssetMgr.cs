using System;
using System.Collections.Generic;
using UnityEngine;

namespace LibMqsy
{
    /// <summary>
    /// The game's asset loading: loose files in the editor, asset bundles on a phone.
    /// </summary>
    public static class AssetMgr
    {
        //已加载的包
        static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static bool IsAssetModelFile()
        {
            return Game.GameMain.isEditor;
        }

        /// <summary>
        /// Loads the bundle once and keeps it for later calls. Null where the bundle or the asset is
        /// missing.
        /// </summary>
        public static UnityEngine.Object AssetLoadSync(string bundleName, string assetName, Type type)
        {
            string path = Application.streamingAssetsPath + "/" + bundleName;
            if (!bundles.TryGetValue(path, out AssetBundle bundle))
            {
                bundle = AssetBundle.LoadFromFile(path);
                if (bundle == null)
                {
                    return null;
                }
                bundles[path] = bundle;
            }
            return bundle.LoadAsset(assetName, type);
        }
    }
}
