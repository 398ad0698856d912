/*
 * Register reply. Function is set to the register type, and Result starts as an empty Result list.
 */
using System.Collections.Generic;

namespace Comm.IPConnector.Response {
    public class RegisterResponse : IPConnectorResponse {
        public List<Result> Result { get; set; }
        public RegisterResponse () {
            Function = RequestTypes.RQ_REGISTER;
            Result = new List<Result> ();
        }

    }
}
