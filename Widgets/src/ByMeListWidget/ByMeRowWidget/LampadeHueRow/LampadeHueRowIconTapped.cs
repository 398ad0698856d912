/*
 * Event data for a lamp row tap: besides the button id kept by the base, it carries the light, the
 * application and the row model.
 */
using ByMeLib.Models.PhilipsHue;

namespace Widgets.ByMeListWidget.ByMeRowWidget.LampadeHueRow
{
    public class LampadeHueRowIconTapped : ByMeRowIconTapped
    {
        public LightHue LightHue { get; }

        public ApplicationHue ApplicationHue { get; }

        public LampadeHueRowModel Model { get; }

        public LampadeHueRowIconTapped(RowButton id, LightHue lightHue, ApplicationHue applicationHue, LampadeHueRowModel model) : base(id)
        {
            Model = model;

            LightHue = lightHue;
            ApplicationHue = applicationHue;
        }
    }
}
