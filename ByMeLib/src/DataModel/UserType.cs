/*
 * User roles; because Installer comes first, it is the default value, not NoType.
 */
namespace ByMeLib.DataModel
{
    public enum UserType
    {
        Installer,
        Administrator,
        Cloud,
        User,
        NoType
    }

    
}
