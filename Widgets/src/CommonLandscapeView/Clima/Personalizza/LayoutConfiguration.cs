/*
 * Internal choice between the group-options and zone-options climate layouts.
 */
namespace Widgets.CommonLandscapeView.Clima.Personalizza
{
    internal enum LayoutConfiguration
    {
        ClimaGroupOptions,
        ClimaZoneOptions
    }
}
