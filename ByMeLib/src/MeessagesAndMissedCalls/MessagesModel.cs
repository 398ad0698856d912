/*
 * Describes one entry in a messages list: its type, sender, time as both text and a numeric
 * timestamp, identifier, read flag and media SIP identifier.
 */
namespace ByMeLib.MeessagesAndMissedCalls
{
    public class MessagesModel
    {
        public Constants.MessagesType MessageType { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public string Time { get; set; }
        public long Timestamp { get; set; }
        public string Id { get; set; }
        public bool Read { get; set; }
        public string MediaSip { get; set; }
        public string SenderId { get; set; }
    }
}
