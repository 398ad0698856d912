/*
 * Keeps one lazily created UserManager, reached through Instance, whose settable CurrentUser holds
 * the active User.
 */
using ByMeLib.DataModel;

namespace ByMeLib.UserManager
{
    public class UserManager
    {
        private static UserManager _instance;
        public User CurrentUser { get; set; }
        public static UserManager Instance => _instance ?? (_instance = new UserManager());

        /// <summary>
        /// Private, so callers outside the class obtain the manager only through Instance.
        /// </summary>
        private UserManager()
        {
        }
    }      
}
