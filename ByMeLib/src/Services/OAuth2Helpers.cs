using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Comm.Backend;
using Comm.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Auth;
using Xamarin.Essentials;

namespace ByMeLib.Services
{
    /// <summary>
    /// The cloud account the user signed in with and its access token. The account's properties
    /// (access_token, refresh_token...) are kept as JSON in the preferences by the sign-in.
    /// </summary>
    public static class OAuth2Helpers
    {
        private const string AccountKey = "oauth2_account";

        /// <summary>The signed-in account, or null before any sign-in.</summary>
        public static Account GetAccount()
        {
            var json = Preferences.Get(AccountKey, null);
            return json == null ? null : new Account("", JsonConvert.DeserializeObject<Dictionary<string, string>>(json));
        }

        /// <summary>
        /// True when the token is missing, unreadable, or its "exp" time (a JWT claim, in Unix
        /// seconds) has passed.
        /// </summary>
        public static bool IsTokenExpired(string token)
        {
            var parts = token?.Split('.');
            if (parts == null || parts.Length < 2)
                return true;
            try
            {
                var payload = parts[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                var exp = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)))["exp"]?.Value<long>();
                return exp == null || DateTimeOffset.FromUnixTimeSeconds(exp.Value) <= DateTimeOffset.UtcNow;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Renews the access token at the sign-in's token endpoint with the account's refresh
        /// token and stores the answer in the account. False when there is no account or the
        /// endpoint refuses or cannot be reached.
        /// </summary>
        public static async Task<bool> RequestAccessTokenAsync()
        {
            var account = GetAccount();
            if (account == null || !account.Properties.TryGetValue("refresh_token", out var refreshToken))
                return false;
            try
            {
                using var client = new HttpClient();
                using var response = await client.PostAsync(Endpoint.TokenUrl, new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["grant_type"] = "refresh_token",
                    ["refresh_token"] = refreshToken
                })).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    return false;
                foreach (var property in JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false)).Properties())
                    account.Properties[property.Name] = property.Value.ToString();
                Preferences.Set(AccountKey, JsonConvert.SerializeObject(account.Properties));
                return true;
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, false);
                return false;
            }
        }
    }
}
