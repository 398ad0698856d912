/*
 * Kinds of change applied to the messages and missed calls list.
 */
namespace ByMeLib.MeessagesAndMissedCalls
{
    public enum MessagesAndMissedCallsActionElementList
    {
        Deleted,
        Inserted,
        Edited
    }
}
