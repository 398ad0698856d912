/*
 * Resource dictionary whose entries are defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Widgets.Themes {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MelvetoTheme : ResourceDictionary {
		public MelvetoTheme () {
			// Fills this dictionary with the resources declared in the XAML.
			InitializeComponent ();
		}
	}
}
