/*
 * A plain Xamarin.Forms Label subclass whose constructor adds nothing.
 */
using Xamarin.Forms;

namespace Widgets.Common
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {

        }
    }
}
