using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// The initial status a video gateway sends over SIP: do not disturb and the mailbox settings.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SgaInitStatusModel : RealmObject
    {
        [PrimaryKey]
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("dndOnOff")]
        public bool DndOnOff { get; set; }

        [JsonProperty("mailboxOnOff")]
        public bool MailboxOnOff { get; set; }

        [JsonProperty("mailboxTimeout")]
        public int MailboxTimeout { get; set; }

        [JsonProperty("mailboxTimeoutValues")]
        public IList<int> MailboxTimeoutValues { get; } = new List<int>();

        public static SgaInitStatusModel FromJson(string json) => JsonConvert.DeserializeObject<SgaInitStatusModel>(json);
    }
}
