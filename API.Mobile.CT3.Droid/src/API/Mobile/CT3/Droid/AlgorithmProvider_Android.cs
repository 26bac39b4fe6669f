/*
 * Exposes hashing to the shared code through a Xamarin.Forms dependency registration. It offers
 * SHA-1 over raw bytes and SHA-256 over the UTF-8 bytes of a string, with the SHA-256 result
 * returned as lowercase hex.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

[assembly: Xamarin.Forms.Dependency(typeof(API.Mobile.CT3.Droid.AlgorithmProvider_Android))]
namespace API.Mobile.CT3.Droid
{
    public class AlgorithmProvider_Android : IAlgorithmProvider
    {
        byte[] PrivateKey = UTF8Encoding.UTF8.GetBytes("PRIVATE_KEY_PLACEHOLDER");

        public AlgorithmProvider_Android()
        {
        }

        /// <summary>
        /// One SHA-1 instance is created with the provider and reused by every CalculateSHA1Hash
        /// call.
        /// </summary>
        private SHA1 SHA1 = SHA1.Create();

        public byte[] CalculateSHA1Hash(byte[] buffer)
        {
            return SHA1.ComputeHash(buffer);
        }

        public string CalculateSHA256Hash(string stringToHash)
        {
            using (var sha256 = SHA256.Create())
            {
                var hashedBytes = sha256.ComputeHash(UTF8Encoding.UTF8.GetBytes(stringToHash));

                // Each byte becomes two lowercase hex digits (0x0a gives "0a"), so the 32-byte
                // digest yields a 64-character string.
                return string.Join("", hashedBytes.Select(item => item.ToString("x2")));
            }
        }
    }
}
