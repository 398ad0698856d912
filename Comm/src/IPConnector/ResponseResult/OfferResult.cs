using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult
{
    /// <summary>An offer a gateway lists for a source; an offer can group further offers.</summary>
    public class OfferResult : Result
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Source { get; set; }
        public List<OfferResult> Offers { get; set; } = new List<OfferResult>();
    }

    /// <summary>A scenery as the gateway lists it, by its scene id.</summary>
    public class SceneryResult : Result
    {
        public string Idsce { get; set; }
        public string Name { get; set; }
    }
}
