using ByMeLib.Models.PhilipsHue;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue
{
    /// <summary>
    /// What the Hue pages hand on to each other: the light being associated and the lighting
    /// application being modified.
    /// </summary>
    public class PhilipsHueDataStore
    {
        public static PhilipsHueDataStore Instance { get; } = new PhilipsHueDataStore();

        public LightHue AssociationsLightHue { get; set; }

        public ApplicationHue ApplicationHue { get; set; }
    }
}
