/*
 * SD card manager contract: GetInstance returns an instance, properties report mounted state and
 * path, and two events relay media and SD card changes.
 */
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils;
using System;

namespace Widgets
{
    public interface ISdCardManager
    {
        ISdCardManager GetInstance();
        bool IsMounted { get; }
        bool IsMountedWithoutSerialTxt { get; }
        string Path { get; }
        event EventHandler<MediaArgs> MediaEvent;
        event EventHandler<SdCardEventArgs> SdCardEvent;
    }
}
