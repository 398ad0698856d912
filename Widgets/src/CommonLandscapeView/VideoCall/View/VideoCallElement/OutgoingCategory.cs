/*
 * Call kinds for the video call element: an incoming call, one incoming from a plate, four
 * outgoing targets, and NoCall.
 */
namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    public enum OutgoingCategory
    {
        IncomingCall,

        IncomingCallPlate,

        OutgoingCallPlate,

        OutgoingCallIntercom,

        OutgoingCallCamera,

        OutgoingCallPorter,

        NoCall
    }
}
