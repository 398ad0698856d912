/*
 * Realm-persisted user record whose primary key combines uuid and user type, so one uuid can have
 * a separate record for each type. Static helpers build that key and a placeholder base user, and
 * the copy constructor makes a detached copy.
 */
using Realms;
using Nito.AsyncEx;

namespace ByMeLib.DataModel
{
    public class User : RealmObject 
    {
        [PrimaryKey]
        public string PrimaryKey { get; set; }
        public string Uuid { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string UserType { get; set; }
        public string Token { get; set; }
        public bool Confirmed { get; set; }

        /// <summary>
        /// Joins the two parts with a pipe, so uuid "42" and type "User" give "42|User". IsBaseUser
        /// compares against a key built the same way.
        /// </summary>
        public static string CreatePrimaryKey(string uuid, string userType)
        {
            return uuid + "|" + userType;
        }

        /// <summary>
        /// Returns a new object that is not yet added to a realm. Password and Token stay null, and
        /// Confirmed stays false.
        /// </summary>
        public static User CreateBaseUser()
        {
            return new User
            {
                PrimaryKey = CreatePrimaryKey("0", "User"),
                Uuid = "0",
                UserType = "User",
                Username = "Sample Owner"
            };
        }

        /// <summary>
        /// True for the local base user that CreateBaseUser makes (uuid "0", type User).
        /// </summary>
        public bool IsBaseUser() => PrimaryKey == CreatePrimaryKey("0", "User");

        public User()
        {
            // Override constructor for [Preserve] attribute.
            // Xamarin.iOS will not preserve default constructors.
        }

        /// <summary>
        /// Copies every persisted property into a plain object that can be changed outside a write
        /// transaction. A null argument throws.
        /// </summary>
        public User(User user)
        {
            PrimaryKey = user.PrimaryKey;
            Uuid = user.Uuid;
            Username = user.Username;
            Password = user.Password;
            UserType = user.UserType;
            Token = user.Token;
            Confirmed = user.Confirmed;
        }
    }
}
