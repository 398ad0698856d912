/*
 * Activator button kinds: none, a single area key, or all areas.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public enum SaiActivatorButtonType
    {
        NoButtonType,
        AreaKey,
        AllAreaKey
    }
}
