/*
 * One ambient entry of an ambient discovery reply: id, name, hash, parent id and dictionary key.
 */
using Comm.IPConnector.ParamItem;

namespace Comm.IPConnector.Response {
    public class AmbientResult : Result {
        public int IdAmbient { get; set; }
        public string Name { get; set; }
        public string Hash { get; set; }
        public int IdParent { get; set; }
        public string DictKey { get; set; }

        public AmbientResult () { }

    }
}
