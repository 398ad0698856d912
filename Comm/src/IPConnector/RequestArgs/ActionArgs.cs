/*
 * ActionArgs, an ArgItem with a nullable Idsf, fills DoAction args. ActivatorArgs has the same
 * fields with a plain int Idsf and fills scene activator lists.
 */
using Comm.IPConnector.ParamsItem;

namespace Comm.IPConnector.RequestArgs {
    public class ActionArgs : ArgItem {
        public int? Idsf { get; set; }
        public string Sfetype { get; set; }
        public string Value { get; set; }
    }

    public class ActivatorArgs {
        public int Idsf { get; set; }
        public string Sfetype { get; set; }
        public string Value { get; set; }
    }
}
