/*
 * Maps one row of the SQLite table "mailbox" to an object, binding each property to an upper-case
 * column through sqlite-net attributes.
 */
using SQLite;
namespace Widgets.CommonLandscapeView.VideoCall
{
    [Table("mailbox")]
    public class MailboxItem
    {
        [PrimaryKey, Column("ID")]
        public int Id { get; set; }
        [NotNull, Column("CALLERID")]
        public int CallerId { get; set; }
        [NotNull, Column("ORIGTIME")]
        public long Timestamp { get; set; }
        [NotNull, Column("IDMAILBOX")]
        public int MailboxId { get; set; }
        [NotNull, Column("FILENAME")]
        public int Filename { get; set; }
        [NotNull, Column("FLAG")]
        public string Read { get; set; }
        /// <summary>
        /// sqlite-net needs a public parameterless constructor to build objects from rows.
        /// </summary>
        public MailboxItem() { }
    }
}
