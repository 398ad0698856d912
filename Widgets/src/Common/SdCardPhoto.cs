namespace Widgets.Common
{
    /// <summary>
    /// Photo stored on the SD card
    /// </summary>
    public class SdCardPhoto
    {
        /// <summary>
        /// Plain data holder; every property may be null.
        /// </summary>
        public string Filename { get; set; }
        public string Filepath { get; set; }
        public byte[] Thumbnail { get; set; }
    }
}
