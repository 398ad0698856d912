/*
 * Scenery wizard phase contract: each phase holds its parent model and its order number.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    public interface ISceneryWizardPhase
    {
        SceneryWizardModel ParentModel { get; set; }

        int SceneryPhaseOrder { get; set; }

    }
}
