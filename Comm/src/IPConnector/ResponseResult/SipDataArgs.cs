/*
 * Holds seven strings carried in GatewayResult.Sipdata; none gets a value here, so each stays null
 * until set.
 */
namespace Comm.IPConnector.ResponseResult {
    public class SipDataArgs {
        public string Pwd { get; set; }
        public string Cdomain { get; set; }
        public string Sipid { get; set; }
        public string Domain { get; set; }
        public string Proxy { get; set; }
        public string Cproxy { get; set; }
        public string Devicename { get; set; }
    }
}
