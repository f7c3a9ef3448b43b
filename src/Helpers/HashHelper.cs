using System.Security.Cryptography;
using System.Text;

namespace Helpers
{
    /// <summary>
    /// MD5 of a string as 32 lowercase hex digits; the models store it next to the values it guards.
    /// </summary>
    public static class HashHelper
    {
        public static string GetHash(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                StringBuilder hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
