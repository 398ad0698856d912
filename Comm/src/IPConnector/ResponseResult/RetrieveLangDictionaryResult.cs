/*
 * Dictionary reply entry for one language: Lang, a Hash and a key-to-text map. Dictionary stays
 * null unless set.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class RetrieveLangDictionaryResult : Result {
        public string Lang { get; set; }
        public string Hash { get; set; }
        public Dictionary<string, string> Dictionary { get; set; }
    }
}
