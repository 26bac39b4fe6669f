// Stands in for Xamarin.Essentials.SecureStorage (the phone's keystore): each key's value is kept in a file of its own
// under the user's local application data, in Xamarin.Essentials/SecureStorage.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object FileLock = new object();

        static string Folder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "Xamarin.Essentials", "SecureStorage");

        // The key is written as hex so that any key makes a valid file name.
        static string PathOf(string key)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            var name = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(key))
                name.Append(b.ToString("x2"));
            return Path.Combine(Folder, name.ToString());
        }

        /// <summary>The value stored under key, or null when none was stored.</summary>
        public static Task<string> GetAsync(string key)
        {
            var path = PathOf(key);
            lock (FileLock)
            {
                return Task.FromResult(File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var path = PathOf(key);
            lock (FileLock)
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(path, value, Encoding.UTF8);
            }
            return Task.CompletedTask;
        }
    }
}
