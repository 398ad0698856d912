/*
 * Holds mailbox data entirely as string fields: a MailBoxValue wraps a list of MailBoxMessage
 * entries, and two constant classes hold literal strings named for a message's multimedia type and
 * status.
 */
using System;
using System.Collections.Generic;

namespace ByMeLib.MeessagesAndMissedCalls
{
    public class MailBoxValue
    {
        public List<MailBoxMessage> messages { get; set; }
    }

    public class MailBoxMessage
    {
        public string Id { get; set; }
        public string Client { get; set; }
        public string Multimedia_type { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// Epoch, Date, Time, Duration and Index are all strings, so any numeric or date use needs
        /// parsing first.
        /// </summary>
        public string Epoch { get; set; }
        public string Index { get; set; }
        public string Status { get; set; }
        public string Duration { get; set; }
        public string Time { get; set; }
        public string Media_sipid { get; set; }
        public string Caller_sipid { get; set; }
    }

    public class MultimediaTypeConst_MailBox
    {
        public const string VIDEO = "video";
    }

    public class StatusConst_MailBox
    {
        public const string NEW = "new";
    }
}
