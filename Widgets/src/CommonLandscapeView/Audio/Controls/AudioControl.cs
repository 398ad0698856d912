namespace Widgets.CommonLandscapeView.Audio.Controls
{
    /// <summary>
    /// The source-specific panel an audio page shows in its middle (RCA, Bluetooth, docking
    /// station); each one releases its own subscriptions in Dispose.
    /// </summary>
    public class AudioControl : ByMeContentView
    {
    }
}
