namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// 文字列チェック用のユーティリティクラスです.
    /// </summary>
    public static class SntlLib
    {
        /// <summary>
        /// すべての文字がASCIIかを返します.
        /// </summary>
        public static bool IsAsciiString(string sz)
        {
            foreach (char c in sz)
            {
                if (c > 0x7F) return false;
            }
            return true;
        }

        /// <summary>
        /// すべての文字が表示可能なASCII (0x20 - 0x7E) かを返します.
        /// </summary>
        public static bool IsAlphaTagChar(string sz)
        {
            foreach (char c in sz)
            {
                if (c < 0x20 || c > 0x7E) return false;
            }
            return true;
        }
    }
} // namespace Calvelin.Scaner.SS
