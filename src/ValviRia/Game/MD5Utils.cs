using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using XLua;

namespace ValviRia.Game
{
    /// <summary>
    /// MD5 as lowercase hex, of a text's UTF-8 bytes or of a file; Lua reaches it through its
    /// generated wrap.
    /// </summary>
    [LuaCallCSharp]
    public class MD5Utils
    {
        public static string EncodeText(string text)
        {
            return Encode(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        public static string EncodeFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return Encode(MD5.HashData(stream));
            }
        }

        private static string Encode(byte[] hash)
        {
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
