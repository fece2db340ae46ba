namespace LibMqsyNoLua
{
    public static class UtilNoLua
    {
        /// <summary>
        /// The product ships its Lua encrypted. By this project's rule no decoder is written, so the
        /// data is left as it is and bundles here hold plain Lua.
        /// </summary>
        public static void LuaCodeDecrypt(ref byte[] data)
        {
        }
    }
}
