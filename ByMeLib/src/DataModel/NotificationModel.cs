using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// The last notification of a category a user has seen; the key joins user and id.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NotificationModel : RealmObject
    {
        [PrimaryKey]
        public string PrimaryKey { get; set; }

        public int ID { get; set; }

        public string UserId { get; set; }

        public string Category { get; set; }

        public long? Time { get; set; }

        public static string CreateNotificationPrimaryKey(string userId, int id) => userId + "|" + id;
    }
}
