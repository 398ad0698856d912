/*
 * One system function listed in SFResult.Sf, with its Idsf, type strings, name and dictionary key.
 * The constructor starts Elements as an empty list.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector {
    public class SFItem {
        public int Idsf { get; set; }
        public string Sftype { get; set; }
        public string Sstype { get; set; }
        public string Name { get; set; }
        public string DictKey { get; set; }
        public List<Element> Elements { get; set; }

        public SFItem () {
            Elements = new List<Element> ();
        }
    }
}
