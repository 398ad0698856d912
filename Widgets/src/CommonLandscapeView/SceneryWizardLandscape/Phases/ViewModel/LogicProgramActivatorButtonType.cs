/*
 * Logic program activator buttons: none, or a logic program key.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public enum LogicProgramActivatorButtonType
    {
        NoButtonType,
        LogicProgramKey
    }
}
