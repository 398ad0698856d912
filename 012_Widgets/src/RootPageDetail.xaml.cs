using Xamarin.Forms;

using Swordfish.Core.Comm;
using Swordfish.Core.XTrace;
using NorlaTec.Widgets.Helpers;
using SwordfishUtils.Extensions;
using NorlaTec.Widgets.Services;
using Swordfish.Core.Helpers;


namespace Widgets
{
    public partial class RootPageDetail : ByMeContentPage
    {
        public RootPageDetail()
        {
            // Builds the title and padded label declared in the XAML.
            InitializeComponent();
        }
    }
}
