/*
 * Realm record for one video message, keyed by Id. It holds the call, sender, mailbox number, file
 * name, read flag and a numeric Date, and ToString gives a one-line text summary.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class VideoMessageItemModel : RealmObject
    {
        #region Properties
        [PrimaryKey]
        public string Id { get; set; }

        public string CallId { get; set; }

        public string From { get; set; }

        public long Date { get; set; }

        public bool Read { get; set; }

        public string SenderId { get; set; }		// id del mittente, mi serve per navigare al profilo

        public int IdMailbox { get; set; }

        public string Filename { get; set; }

        public string PlantUid { get; set; }

        /// <summary>
        /// Prints Date as its raw stored number and leaves out CallId and PlantUid.
        /// </summary>
        public override string ToString()
        {
            return string.Format("VideoMessage(Id={0}, SenderId={1}, From={2}, Read={3}, Time={4}, Mailbox={5}, Filename={6})",
                                 Id, SenderId, From, Read, Date, IdMailbox, Filename);
        }
        #endregion
    }
}
