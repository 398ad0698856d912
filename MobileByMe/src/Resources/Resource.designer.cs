namespace MobileByMe.Droid
{
    /// <summary>
    /// The app's Android resource ids that its code names, as the resource compiler would list
    /// them, and the values of its bools (values/bools.xml, values-sw600dp/bools.xml).
    /// </summary>
    public partial class Resource
    {
        public partial class Boolean
        {
            public static int isTablet = 0x7f050001;

            static Boolean()
            {
                global::Android.Content.Res.Resources.Define(isTablet, false);
                global::Android.Content.Res.Resources.Define(isTablet, true, smallestWidthDp: 600);
            }
        }

        public partial class Drawable
        {
            public const int logo = 0x7f080101;
        }
    }
}
