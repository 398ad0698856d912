namespace Widgets.CommonLandscapeView.Clima
{
    /// <summary>
    /// How long the clima page waits after a slider moves before it sends the value (ms), the
    /// page's own wait before acting (TimeOutInMillisBeforeDoAction) for all three.
    /// </summary>
    internal static class CONST
    {
        public const int SLIDER_TEMPERATURE_TIME_CHANGE_COMMAND = 500;
        public const int SLIDER_TEMPERATURE_TIME_CHANGE_COMMAND_REGULATOR = 500;
        public const int SLIDER_FAN_SPEED_TIME_CHANGE_COMMAND = 500;
    }
}
