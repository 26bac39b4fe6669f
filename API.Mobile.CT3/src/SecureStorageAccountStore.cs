/*
 * Keeps a JSON list of Xamarin.Auth accounts for each service id in Xamarin.Essentials
 * SecureStorage. FindAccountsForServiceAsync reads the list back, and SaveAsync and the one-time
 * MigrateAllAccountsAsync rewrite it whole.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;
using Xamarin.Essentials;

namespace API.Mobile.CT3
{
    public class SecureStorageAccountStore
    {
        /// <summary>
        /// Reads, changes and writes back the whole list. Any stored account with the same Username
        /// is replaced, so each username appears at most once after a save.
        /// </summary>
        public static async Task SaveAsync(Account account, string serviceId)
        {
            var existing = await FindAccountsForServiceAsync(serviceId);

            // Remove existing account
            existing.RemoveAll(a => a.Username == account.Username);

            existing.Add(account);

            var json = Newtonsoft.Json.JsonConvert.SerializeObject(existing);

            await SecureStorage.SetAsync(serviceId, json);
        }

        public static async Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            var json = await SecureStorage.GetAsync(serviceId);

            List<Account> res;
            try
            {
                // If deserialization throws, for example on unreadable stored text, the caller
                // gets an empty list instead of an exception.
                res = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Account>>(json);
            }
            catch
            {
                res = new List<Account>();
            }
            return res;
        }

        public static async Task MigrateAllAccountsAsync(string serviceId, IEnumerable<Account> accountStoreAccounts)
        {
            if (await SecureStorage.GetAsync("XamarinAuthAccountStoreMigrated") == "1")
                return;

            // The flag is written before the merge, so every later call returns at the check
            // above, even if this call does not finish.
            await SecureStorage.SetAsync("XamarinAuthAccountStoreMigrated", "1");

            var accounts = await FindAccountsForServiceAsync(serviceId);

            foreach (var x in accountStoreAccounts)
            {
                // Unlike SaveAsync, this keeps an account already stored under a username and
                // skips the incoming one.
                if (!accounts.Any(a => a.Username == x.Username))
                    accounts.Add(x);
            }

            var json = Newtonsoft.Json.JsonConvert.SerializeObject(accounts);

            await SecureStorage.SetAsync(serviceId, json);
        }
    }
}
