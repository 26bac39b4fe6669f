// Stands in for Xamarin.Auth.Account: a user name and its string properties (password, PIN), serialized to JSON by
// the app's SecureStorageAccountStore.
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public class Account
    {
        public string Username { get; set; }

        // Get-only: JSON deserialization fills this dictionary in place.
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }
}
