/*
 * A XAML-compiled content view whose constructor just builds its layout from the paired markup.
 */
using ByMeLib.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Comm;

namespace Widgets.CommonLandscapeView
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class LoadView : ByMeContentView
    {

        public LoadView()
        {
            // Creates the XAML-declared elements; named elements are null until this runs.
            InitializeComponent();
        }
	}
}
