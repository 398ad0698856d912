/*
 * Test page that hooks an empty handler onto the Widget's ValueChanging event, so values change
 * with no reaction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets;

namespace Widgets.ColorSliderPicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerTest : ByMeContentPage
    {
        public ColorPickerTest()
        {
            InitializeComponent();
            // InitializeComponent must run first, because it builds the XAML tree that Widget
            // comes from.
            Widget.ValueChanging += verifica;
        }

        void verifica(object sender, EventArgsPickerDimmerLightRGB e)
        {
        }
    }
}
