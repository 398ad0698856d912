/*
 * Scene creation arguments. The constructor starts both lists empty, but
 * RequestBuilder.CreateScene overwrites them with whatever lists the caller passes, including
 * null.
 */
using System.Collections.Generic;
using Comm.IPConnector.ParamsItem;

namespace Comm.IPConnector.RequestArgs {
    public class CreateSceneArgs : ArgItem {
        public int Idambient { get; set; }
        public string Name { get; set; }
        public List<int> Sflist { get; set; }
        public List<ActivatorArgs> Activatorlist { get; set; }

        public CreateSceneArgs () {
            Sflist = new List<int> ();
            Activatorlist = new List<ActivatorArgs> ();
        }
    }
}
