/*
 * Discovery parameters carrying a list of Idambient integers, which the constructor starts empty
 * rather than null.
 */
using Comm.IPConnector.ParamsItem;
using System.Collections.Generic;

namespace Comm.IPConnector.ParamItem
{
    public class DiscoveryParams : Params
    {
        public List<int> Idambient { get; set; }

        public DiscoveryParams()
        {
            Idambient = new List<int>();
        }
    }
}
