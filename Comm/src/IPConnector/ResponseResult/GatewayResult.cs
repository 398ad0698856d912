/*
 * One gateway entry of an attach reply, holding server info, plant identity, user type, a
 * password, a token, categories, the Sipdata section and permissions. Only Sfcategory is created
 * by the constructor; Permissions, Sipdata and Serverinfo stay null until set.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class GatewayResult : Result {
        public ServerInfoArgs Serverinfo { get; set; }
        public string PlantName { get; set; }
        public string PlantUID { get; set; }
        public string Usertype { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public List<string> Sfcategory { get; set; }
        public SipDataArgs Sipdata { get; set; }
        public List<string> Permissions { get; set; }
        /// <summary>Capability stamp of the gateway configuration; a change means the cached configuration is stale.</summary>
        public string Capability { get; set; }
        public GatewayResult () {
            Sfcategory = new List<string> ();
        }
    }
}
