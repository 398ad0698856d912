/*
 * Create-app reply. Function is set to the create-app type, and Result is an empty string list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class CreateAppResponse : IPConnectorResponse {
        public List<string> Result { get; set; }
        public CreateAppResponse () {
            Function = RequestTypes.RQ_CREATEAPP;
            Result = new List<string> ();
        }
    }
}
