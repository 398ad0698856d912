/*
 * Language dictionary reply. Function is set to the retrieve-lang-dictionary type, and Result
 * starts as an empty list of RetrieveLangDictionaryResult entries.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class RetrieveLangDictionaryResponse : IPConnectorResponse {
        public List<RetrieveLangDictionaryResult> Result { get; set; }
        public RetrieveLangDictionaryResponse () {
            Function = (RequestTypes.RQ_RETRIEVELANGDICTIONARY);
            Result = new List<RetrieveLangDictionaryResult> ();
        }
    }
}
