/*
 * Internal audio player states: pause, play and stop.
 */
namespace Widgets.CommonLandscapeView.MessagesAndMissingCall.View
{
    internal enum PlayerStateEnum
    {
		Pause,
		Play,
		Stop
    }
}
