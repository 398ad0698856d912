using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    /// <summary>
    /// The command tiles of the landscape call panels, numbered as the ItemsCategory their
    /// CommandItemModel is stored with (it picks the tile's icon and state).
    /// </summary>
    public enum CommandCategory
    {
        CMD_CAT_ACCEPT_CALL = ItemsCategory.AcceptCall,
        CMD_CAT_HANG_UP_CALL = ItemsCategory.CloseCall,
        CMD_CAT_CLOSE_MIC = ItemsCategory.CloseMic,
        CMD_CAT_IMG_PREVIEW_STREAMING = ItemsCategory.Watch,
        CMD_CAT_SEQUENCE_ONOFF = ItemsCategory.Sequence,
        CMD_CAT_IMG_FIT = ItemsCategory.Fit,
        CMD_CAT_SETUP = ItemsCategory.Setup
    }

    /// <summary>
    /// The same command tiles under the names the portrait call panel gives them.
    /// </summary>
    public enum CommandModelCategory
    {
        CommandInCall = ItemsCategory.AcceptCall,
        CommandOutCall = ItemsCategory.CloseCall,
        CommandSlowSpeak = ItemsCategory.CloseMic,
        WatchKey = ItemsCategory.Watch,
        PlayCamera = ItemsCategory.Sequence,
        FitCamera = ItemsCategory.Fit,
        Setup = ItemsCategory.Setup
    }
}
