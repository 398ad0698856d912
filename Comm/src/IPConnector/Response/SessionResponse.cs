/*
 * Reply envelopes for session, offer and scenery. Each constructor sets Function, and every Result
 * starts as an empty list. The offer and scenery types use literal Function strings rather than
 * RequestTypes constants, and they create their lists in property initializers.
 */
using System.Collections.Generic;
using Comm.IPConnector.ResponseResult;

namespace Comm.IPConnector.Response {
    public class SessionResponse : IPConnectorResponse {
        public List<SessionResult> Result { get; set; }
        public SessionResponse () {
            Function = RequestTypes.RQ_SESSION;
            Result = new List<SessionResult> ();
        }

    }
}

namespace Comm.IPConnector.Response {
    /// <summary>Reply listing the offers of a gateway.</summary>
    public class OfferResponse : IPConnectorResponse {
        public List<OfferResult> Result { get; set; } = new List<OfferResult> ();
        public OfferResponse () {
            Function = "offer";
        }
    }

    /// <summary>Reply listing the sceneries of a gateway.</summary>
    public class SceneryResponse : IPConnectorResponse {
        public List<SceneryResult> Result { get; set; } = new List<SceneryResult> ();
        public SceneryResponse () {
            Function = "scenery";
        }
    }
}
