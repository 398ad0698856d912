/*
 * Keeps an in-memory, thread-safe cache of localized strings per gateway and fills it from
 * dictionaries stored in the Realm database. The lazily created singleton loads the current
 * language's dictionary for every stored gateway when first used. Later loads replace a gateway's
 * cached entries, and lookups build a "language-gateway-key" string to find words. Static helpers
 * read a dictionary's hash or clear every stored hash, and a deletion helper removes a gateway's
 * dictionary from both the cache and the database inside the caller's write transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm;
using Comm.Common;
using Comm.Log;
using Newtonsoft.Json.Linq;
using Realms;
using System.Linq;
using Nito.AsyncEx;
using Realms.Weaving;
using Realms.Schema;
using System.ComponentModel.DataAnnotations;
using ByMeLib.Resx;

namespace ByMeLib.DataModel
{
    public class LangDictionaryManager
    {
        private static LangDictionaryManager _instance;
        /// <summary>
        /// Cached words keyed by a string; entries are matched to a gateway by substring, not by a
        /// separate index.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _dictionaryItems;

        /// <summary>
        /// Lazy creation without a lock; the first access runs the constructor, which reads every
        /// gateway's dictionary.
        /// </summary>
        public static LangDictionaryManager Instance => _instance ?? (_instance = new LangDictionaryManager());

        /// <summary>
        /// Opens its own realm only for this read and disposes it before returning the hash.
        /// </summary>
        public static string GetCurrentLanguageHash(string language, string gatewayUid)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            string hash = DataManager.GetCurrentDictionaryHash(realm, language, gatewayUid);
            realm.TryDispose();
            return hash;
        }

        LangDictionaryManager()
        {
            _dictionaryItems = new ConcurrentDictionary<string, string>();
            Realm realm = ByMeRealmProvider.GetRealm();
            var gateways = Queries.GetGateways(realm);

            foreach (var gw in gateways)
            {
                LoadDictionary(Languages.CurrentLanguage?.TwoLetterISOLanguageName, gw?.ServerUuid);
            }
            realm.TryDispose();
        }

        public void LoadDictionary(string language, string gatewayUid)
        {
            Realm realm = ByMeRealmProvider.GetRealm();

            LogBroker.Instance.TraceDebug($"Load {language} dictionary for gateway {gatewayUid}");
            // Stored dictionaries use the primary key "language-gateway", for example "en-G1"; if
            // none exists, the cache is left unchanged.
            var dictionary = realm.Find<LangDictionaryModel>($"{language}-{gatewayUid}");
            if (!(dictionary is null))
            {
                // Drops this gateway's previous words first, so words missing from the new
                // dictionary do not survive. TryAdd then keeps the first value if a key repeats.
                RemoveOldValuesForKey(gatewayUid);
                var entries = dictionary.Items.Select(item => new Tuple<string, string>(item.Key, item.Value)).ToList();
                foreach (var (key, word) in entries)
                {
                    _dictionaryItems.TryAdd(key, word);
                }
            }
            realm.TryDispose();
        }

        /// <summary>
        /// Replaces the value of the first cached key that contains the given text as a substring.
        /// Nothing changes when no key matches or the new value is null or empty.
        /// </summary>
        public void UpdateEntry(string key, string newValue)
        {
            var found = _dictionaryItems.Keys.FirstOrDefault(y => y.Contains(key));
            if (found != null && !String.IsNullOrEmpty(newValue))
            {
                _dictionaryItems[found] = newValue;
            }
        }

        private void RemoveOldValuesForKey(string gatewayUid)
        {
            foreach (var item in _dictionaryItems.ToList())
            {
                // A null gateway becomes the empty string, which every key contains, so the whole
                // cache is cleared.
                if (item.Key.Contains(gatewayUid ?? ""))
                {
                    _dictionaryItems.TryRemove(item.Key, out _);
                }
            }
        }


        /// <summary>
        /// Get localized string in current language and current dictionary
        /// </summary>
        public string GetLocalizedString(string dictKey, string gatewayUid)
        {
            // For example, language "en", gateway "G1" and key "title" give "en-G1-title".
            var key = Languages.CurrentLanguage.TwoLetterISOLanguageName + "-" + gatewayUid + "-" + dictKey;
            if (string.IsNullOrEmpty(key) || !_dictionaryItems.ContainsKey(key))
            {
                return null;
            }

            _dictionaryItems.TryGetValue(key, out var value);

            return value;
        }

        /// <summary>
        /// Set localized string in current language and current dictionary
        /// </summary>
        public void SetLocalizedString(string word, string dictKey, string gatewayUid)
        {
            var key = Languages.CurrentLanguage.TwoLetterISOLanguageName + "-" + gatewayUid + "-" + dictKey;
            // An existing entry is overwritten and a missing one is added.
            if (_dictionaryItems.ContainsKey(key))
            {
                _dictionaryItems[key] = word;
                return;
            }
            _dictionaryItems.TryAdd(key, word);
        }

        public static void ResetDictionaryHash()
        {
            // Reset dictionary hash
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                // All stored hashes are cleared in one write transaction. A failure is traced and
                // not rethrown, and the realm is disposed in every case.
                realm.Write(() =>
                {
                    foreach (var entry in Queries.GetAllLangDictionaryModel(realm))
                    {
                        entry.Hash = string.Empty;
                    }
                });
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
            finally
            {
                realm.TryDispose("ResetDictionaryHash");
            }
        }

        public void DeleteGatewayDictionaryInWriteTransaction(string gatewayUid, Realm realm)
        {
            // Should be or realm transaction or realm.write
            RemoveOldValuesForKey(gatewayUid);
            // The query results are copied with ToList before any deletion. A null gateway matches
            // every dictionary.
            foreach (var entry in Queries.GetAllLangDictionaryModel(realm).ToList().Where(d => d.GatewayLang.Contains(gatewayUid ?? "")))
            {
                entry.DeleteCascadeInWriteTransaction(realm);
            }
        }
    }
}
