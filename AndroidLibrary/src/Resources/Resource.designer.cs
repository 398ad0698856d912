namespace AndroidLibrary
{
    /// <summary>
    /// The library's Android resource ids (layout, views, drawables) that its code names, as the
    /// resource compiler would list them.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int black_transparent_circle = 0x7f080001;
            public const int by_cloud_push = 0x7f080002;
            public const int grey_circle = 0x7f080003;
            public const int yellow_circle = 0x7f080004;
        }

        public partial class Id
        {
            public const int animation_view = 0x7f0a0001;
            public const int botanswerButton = 0x7f0a0002;
            public const int botcloseButton = 0x7f0a0003;
            public const int botnoMicButton = 0x7f0a0004;
            public const int botopenButton = 0x7f0a0005;
            public const int favouritesButton = 0x7f0a0006;
            public const int favouritesGrid = 0x7f0a0007;
            public const int favouritesPanel = 0x7f0a0008;
            public const int incomingCallText = 0x7f0a0009;
            public const int LinLaysettingss_button = 0x7f0a000a;
            public const int settingss_button = 0x7f0a000b;
            public const int sliders_layout = 0x7f0a000c;
            public const int videoView = 0x7f0a000d;
            public const int weatherWidget_layout = 0x7f0a000e;
        }

        public partial class Layout
        {
            public const int ingoing_call = 0x7f0d0001;
        }
    }
}
