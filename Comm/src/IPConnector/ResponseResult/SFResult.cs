/*
 * One discovery reply entry, carrying both nested Sf items and its own Idsf, types, name and
 * elements. IdAmbient and Idsf are nullable, and the constructor pre-creates both lists.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class SFResult : Result {
        public int? IdAmbient { get; set; }
        public List<SFItem> Sf { get; set; }
        public int? Idsf { get; set; }
        public string Sftype { get; set; }
        public string Sstype { get; set; }
        public string Name { get; set; }
        public string DictKey { get; set; }
        public List<Element> Elements { get; set; }

        public SFResult () {
            Sf = new List<SFItem> ();
            Elements = new List<Element> ();
        }
    }
}
