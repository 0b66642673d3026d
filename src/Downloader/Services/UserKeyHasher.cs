using System.Security.Cryptography;
using System.Text;

namespace Downloader.Services
{
    public static class UserKeyHasher
    {
        /// <summary>
        /// A stable hexadecimal digest (SHA-256) of the text, e.g. of the user's name.
        /// </summary>
        public static string CreateChecksum(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
