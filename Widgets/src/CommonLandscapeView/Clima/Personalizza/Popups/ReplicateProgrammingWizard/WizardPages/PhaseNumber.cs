/*
 * Wizard phase numbers, explicitly 1 to 3, so default(PhaseNumber), which is 0, matches no member.
 */
namespace Widgets.CommonLandscapeView.Clima.Personalizza.Popups.ReplicateProgrammingWizard.WizardPages
{
    public enum PhaseNumber
    {
		First = 1,
		Second = 2,
		Third = 3
    }
}
