/*
 * Names one system function by Idsf along with its element list. The constructor starts Elements
 * empty, so items can be added at once.
 */
using System.Collections.Generic;
using Comm.IPConnector.ParamsItem;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.RequestArgs {
    public class ChangeStatusArgs : ArgItem {

        public int Idsf { get; set; }
        public List<Element> Elements { get; set; }

        public ChangeStatusArgs () {
            Elements = new List<Element> ();
        }
    }
}
