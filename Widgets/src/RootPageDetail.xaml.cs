/*
 * Code-behind for a XAML page; its constructor only builds the markup-defined UI.
 */
using Xamarin.Forms;



namespace Widgets
{
    public partial class RootPageDetail : ByMeContentPage
    {
        public RootPageDetail()
        {
            InitializeComponent();
        }
    }
}
