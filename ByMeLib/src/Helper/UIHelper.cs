/*
 * Loads a fixed set of theme colors and styles once, in the static constructor. They come from a
 * resource dictionary created by reflection when the type named in `Type.GetType` can be resolved.
 * Otherwise they come from the running application's resource dictionary. After that the fields
 * are read-only for the life of the application domain. Two helpers build or reset a
 * `FormattedString` span by span: one appends a colored span, optionally followed by a space, and
 * the other removes all spans so a caller can rebuild the text.
 */
using System;
using Xamarin.Forms;

namespace ByMeLib.Helper
{
    /// <summary>
    /// The first read of any static field, or the first call to either method, runs the static
    /// constructor. Reading the `const` members does not run it, because their values are compiled
    /// into the caller.
    /// </summary>
    public static class UIHelper
    {
        #region Colors

        /// <summary>
        /// Each color is assigned once in the static constructor, from whichever dictionary that
        /// constructor picks. Most are read under a key spelled like the field. The exceptions are
        /// Yellow ("Marigold"), DarkYellow ("Marigold2"), SeparatorGray ("separatorGray"),
        /// EntryPlaceholderGray ("entryPlaceholderGray") and SideIconColor ("AzureGreen").
        /// </summary>
        public static readonly Color Yellow;
        public static readonly Color DarkYellow;
        public static readonly Color LightGray;
        public static readonly Color DarkGray;
        public static readonly Color Black80;
        public static readonly Color IconGrayBackground;
        public static readonly Color MediumGray;
        public static readonly Color ActiveConnection;
        public static readonly Color IconAlarmRed;
        public static readonly Color SeparatorGray;
        public static readonly Color TextColor;
        public static readonly Color TextGray;
        public static readonly Color DarkMoney;
        public static readonly Color EntryPlaceholderGray;
        public static readonly Color TransparentLayerStartColor;
        public static readonly Color TransparentLayerEndColor;
        public static readonly Color ColoreSfondoComanda;
        public static readonly Color ColoreSfondoGuarda;
        public static readonly Color ColoreSfondoPersonalizza;
        public static readonly Color TextLightGray;
        public static readonly Color IconDarkSvg;
        public static readonly Color IconLightSvg;
        public static readonly Color AssignT1;
        public static readonly Color AssignT2;
        public static readonly Color AssignT3;
        public static readonly Color DisabledTextColor;
        public static readonly Color DisabledButtonOverlay;
        public static readonly Color BorderGray;
        public static readonly Color SliderGray;
        public static readonly Color IconLightBordered;
        public static readonly Color IconDarkBordered;
        public static readonly Color ColoreChiudiChiamata;
        public static readonly Color ColoreRispondiChiamata;
        public static readonly Color SideIconColor;
        public static readonly Color White60;
        #endregion

        #region Styles

        /// <summary>
        /// `Style` is a reference type, so every caller shares the one instance stored here.
        /// `readonly` only stops the field from being reassigned, so changing a setter on one of
        /// these styles affects every control that uses it.
        /// </summary>
        public static readonly Style BoxViewBackGroundStyle;
        public static readonly Style PoupUpButtonStyle;
        public static readonly Style TitleStyle;
        public static readonly Style TextStyle;
        public static readonly Style GrayCondensed;
        public static readonly Style ByMeButtonStyle;

        #endregion

        /// <summary>
        /// Read from the same key as IconGrayBackground, so in both branches the two fields hold
        /// the same color.
        /// </summary>
        public static readonly Color Gray;

        /// <summary>
        /// Because this is `const`, callers in other assemblies keep the value they were compiled
        /// with, until they are rebuilt.
        /// </summary>
        public const string Separator = ", ";

        public const string DefaultGroupSeparator = "-";

        /// <summary>
        /// Appended after the text in PopulateFormattedString only when addSpaceToTail is true.
        /// </summary>
        private const string WhiteSpace = " ";

        /// <summary>
        /// Holds the dictionary created by reflection. It stays null when the theme type cannot be
        /// resolved, and only the first branch of the static constructor reads it.
        /// </summary>
        private static readonly ResourceDictionary _melvetoTheme;

        /// <summary>
        /// Runs at most once. Every key read below must exist in the chosen dictionary and hold the
        /// type it is cast to. Otherwise the indexer or the cast throws, the runtime wraps the
        /// error in a TypeInitializationException, and every later use of UIHelper in the same
        /// application domain fails the same way.
        /// </summary>
        static UIHelper()
        {
            // The "TypeName,AssemblyName" form searches the named assembly. This overload returns
            // null when the type is not found instead of throwing, and that null selects the
            // fallback branch.
            var themeType = Type.GetType("Widgets.Themes.MelvetoTheme,Widgets");

            if (themeType != null)
            {
                // Needs a public parameterless constructor on the theme type. The cast requires
                // the type to derive from ResourceDictionary, or an InvalidCastException is
                // thrown.
                _melvetoTheme = (ResourceDictionary) Activator.CreateInstance(themeType);

                White60 = (Color) _melvetoTheme["White60"];
                Yellow = (Color) _melvetoTheme["Marigold"];
                DarkYellow = (Color) _melvetoTheme["Marigold2"];
                LightGray = (Color) _melvetoTheme["LightGray"];
                DarkGray = (Color) _melvetoTheme["DarkGray"];
                Black80 = (Color) _melvetoTheme["Black80"];
                IconGrayBackground = (Color) _melvetoTheme["IconGrayBackground"];
                MediumGray = (Color) _melvetoTheme["MediumGray"];
                ActiveConnection = (Color) _melvetoTheme["ActiveConnection"];
                IconAlarmRed = (Color) _melvetoTheme["IconAlarmRed"];
                SeparatorGray = (Color) _melvetoTheme["separatorGray"];
                TextColor = (Color) _melvetoTheme["TextColor"];
                TextGray = (Color) _melvetoTheme["TextGray"];
                DarkMoney = (Color) _melvetoTheme["DarkMoney"];
                EntryPlaceholderGray = (Color) _melvetoTheme["entryPlaceholderGray"];
                TransparentLayerStartColor = (Color) _melvetoTheme["TransparentLayerStartColor"];
                TransparentLayerEndColor = (Color) _melvetoTheme["TransparentLayerEndColor"];
                ColoreSfondoComanda = (Color) _melvetoTheme["ColoreSfondoComanda"];
                ColoreSfondoGuarda = (Color) _melvetoTheme["ColoreSfondoGuarda"];
                ColoreSfondoPersonalizza = (Color) _melvetoTheme["ColoreSfondoPersonalizza"];
                TextLightGray = (Color) _melvetoTheme["TextLightGray"];
                IconDarkSvg = (Color) _melvetoTheme["IconDarkSvg"];
                IconLightSvg = (Color) _melvetoTheme["IconLightSvg"];
                AssignT1 = (Color) _melvetoTheme["AssignT1"];
                AssignT2 = (Color) _melvetoTheme["AssignT2"];
                AssignT3 = (Color) _melvetoTheme["AssignT3"];
                DisabledTextColor = (Color) _melvetoTheme["DisabledTextColor"];
                DisabledButtonOverlay = (Color) _melvetoTheme["DisabledButtonOverlay"];
                BorderGray = (Color) _melvetoTheme["BorderGray"];
                SliderGray = (Color) _melvetoTheme["SliderGray"];
                IconLightBordered = (Color) _melvetoTheme["IconLightBordered"];
                IconDarkBordered = (Color) _melvetoTheme["IconDarkBordered"];
                ColoreChiudiChiamata = (Color) _melvetoTheme["ColoreChiudiChiamata"];
                ColoreRispondiChiamata = (Color) _melvetoTheme["ColoreRispondiChiamata"];

                BoxViewBackGroundStyle = (Style) _melvetoTheme["BoxViewBackGroundStyle"];
                PoupUpButtonStyle = (Style) _melvetoTheme["PoupUpButtonStyle"];
                TitleStyle = (Style) _melvetoTheme["TitleStyle"];
                TextStyle = (Style) _melvetoTheme["TextStyle"];
                GrayCondensed = (Style) _melvetoTheme["GrayCondensed"];
                ByMeButtonStyle = (Style) _melvetoTheme["ByMeButtonStyle"];

                // The same key as IconGrayBackground on the line above, so Gray mirrors that
                // color.
                Gray = (Color) _melvetoTheme["IconGrayBackground"];

                // The field name and the key differ. The same key is used in the fallback branch.
                SideIconColor = (Color) _melvetoTheme["AzureGreen"];
            }
            else
            {
                // This branch needs `Application.Current` to be set already, with its Resources
                // holding every key below. Otherwise the first access throws. So, without the
                // reflected theme, UIHelper must not be touched before the application's resources
                // are loaded.
                White60 = (Color) Application.Current.Resources["White60"];
                Yellow = (Color) Application.Current.Resources["Marigold"];
                DarkYellow = (Color) Application.Current.Resources["Marigold2"];
                LightGray = (Color) Application.Current.Resources["LightGray"];
                DarkGray = (Color) Application.Current.Resources["DarkGray"];
                Black80 = (Color) Application.Current.Resources["Black80"];
                IconGrayBackground = (Color) Application.Current.Resources["IconGrayBackground"];
                MediumGray = (Color) Application.Current.Resources["MediumGray"];
                ActiveConnection = (Color) Application.Current.Resources["ActiveConnection"];
                IconAlarmRed = (Color) Application.Current.Resources["IconAlarmRed"];
                SeparatorGray = (Color) Application.Current.Resources["separatorGray"];
                TextColor = (Color) Application.Current.Resources["TextColor"];
                TextGray = (Color) Application.Current.Resources["TextGray"];
                DarkMoney = (Color) Application.Current.Resources["DarkMoney"];
                EntryPlaceholderGray = (Color) Application.Current.Resources["entryPlaceholderGray"];
                TransparentLayerStartColor = (Color) Application.Current.Resources["TransparentLayerStartColor"];
                TransparentLayerEndColor = (Color) Application.Current.Resources["TransparentLayerEndColor"];
                ColoreSfondoComanda = (Color) Application.Current.Resources["ColoreSfondoComanda"];
                ColoreSfondoGuarda = (Color) Application.Current.Resources["ColoreSfondoGuarda"];
                ColoreSfondoPersonalizza = (Color) Application.Current.Resources["ColoreSfondoPersonalizza"];
                TextLightGray = (Color) Application.Current.Resources["TextLightGray"];
                IconDarkSvg = (Color) Application.Current.Resources["IconDarkSvg"];
                IconLightSvg = (Color) Application.Current.Resources["IconLightSvg"];
                AssignT1 = (Color) Application.Current.Resources["AssignT1"];
                AssignT2 = (Color) Application.Current.Resources["AssignT2"];
                AssignT3 = (Color) Application.Current.Resources["AssignT3"];
                DisabledTextColor = (Color) Application.Current.Resources["DisabledTextColor"];
                DisabledButtonOverlay = (Color) Application.Current.Resources["DisabledButtonOverlay"];
                BorderGray = (Color) Application.Current.Resources["BorderGray"];
                SliderGray = (Color) Application.Current.Resources["SliderGray"];
                IconLightBordered = (Color) Application.Current.Resources["IconLightBordered"];
                IconDarkBordered = (Color) Application.Current.Resources["IconDarkBordered"];
                ColoreChiudiChiamata = (Color) Application.Current.Resources["ColoreChiudiChiamata"];
                ColoreRispondiChiamata = (Color) Application.Current.Resources["ColoreRispondiChiamata"];

                BoxViewBackGroundStyle = (Style) Application.Current.Resources["BoxViewBackGroundStyle"];
                PoupUpButtonStyle = (Style) Application.Current.Resources["PoupUpButtonStyle"];
                TitleStyle = (Style) Application.Current.Resources["TitleStyle"];
                TextStyle = (Style) Application.Current.Resources["TextStyle"];
                GrayCondensed = (Style) Application.Current.Resources["GrayCondensed"];
                ByMeButtonStyle = (Style) Application.Current.Resources["ByMeButtonStyle"];

                Gray = (Color) Application.Current.Resources["IconGrayBackground"];

                // Matches the first branch, so SideIconColor reads "AzureGreen" whichever
                // dictionary is used.
                SideIconColor = (Color) Application.Current.Resources["AzureGreen"];
            }
        }

        /// <summary>
        /// Adds one span at the end of the existing spans, so successive calls build the text in
        /// call order. For example, ("Total", red, true) followed by ("5", black) gives "Total " in
        /// red and then "5" in black. formattedString must not be null. A null text is treated as
        /// empty by string concatenation, giving "" or " ".
        /// </summary>
        public static void PopulateFormattedString(FormattedString formattedString, string text, Color color,
            bool addSpaceToTail = false)
        {
            // A space is added only at the tail of this span's text, never at its head. To
            // separate two spans, the earlier call has to pass true.
            var spaceToAdd = addSpaceToTail ? WhiteSpace : string.Empty;
            var textToConcat = text + spaceToAdd;
            // Each call makes a new Span, so a color applies only to this piece of text and does
            // not change earlier spans.
            var textSpan = new Span {Text = textToConcat, ForegroundColor = color};
            formattedString.Spans.Add(textSpan);
        }

        /// <summary>
        /// Removes every span, so the next PopulateFormattedString call starts from empty text. The
        /// FormattedString itself is kept, so a label already bound to it shows the new spans as
        /// they are added.
        /// </summary>
        public static void ClearFormattedString(FormattedString formattedString)
        {
            formattedString.Spans.Clear();
        }
    }
}
