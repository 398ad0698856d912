/*
 * Status of one system function by Idsf with its elements. The constructor starts Elements as an
 * empty list.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class GetStatusResult : Result {
        public int Idsf { get; set; }
        public List<Element> Elements { get; set; }
        public GetStatusResult () {
            Elements = new List<Element> ();
        }
    }
}
