/*
 * Two communication kinds: cloud or gateway.
 */
namespace ByMeLib.DataModel
{
    public enum CommunicationType
    {
        Cloud,
        Gateway
    }
}
