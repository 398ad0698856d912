/*
 * Event payload telling subscribers which kind of change, edited, deleted or inserted, hit the
 * messages and missed-calls list.
 */
using System;
namespace ByMeLib.MeessagesAndMissedCalls
{
    public class ChangedMessagesAndMissedCallsArgs : EventArgs
    {

        public MessagesAndMissedCallsActionElementList Action { get; private set; }

        public ChangedMessagesAndMissedCallsArgs(MessagesAndMissedCallsActionElementList action)
        {
            Action = action;
        }
    
    
    }
}
