/*
 * Base reply envelope shared by the response classes: routing strings, a message id, a token and
 * an integer Error. The constructor sets Type to "response" and leaves Function to each subclass
 * constructor. IsError counts any nonzero Error as a failure.
 */
namespace Comm.IPConnector {
    public class IPConnectorResponse {
        public string Type { get; set; }
        public string Function { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string Msgid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string Id { get => Msgid; set => Msgid = value; }
        public string Token { get; set; }
        public int Error { get; set; }
        private CompletedEventArgs _outcomeNotificationArgs;
        /// <summary>Outcome of the reply; unless set, the one its error code gives.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public CompletedEventArgs OutcomeNotificationArgs
        {
            get => _outcomeNotificationArgs ?? CompletedEventArgs.From(this);
            set => _outcomeNotificationArgs = value;
        }
        public bool IsError () {
            return Error != 0;
        }
        public IPConnectorResponse () {
            Type = ("response");
        }

    }
}
