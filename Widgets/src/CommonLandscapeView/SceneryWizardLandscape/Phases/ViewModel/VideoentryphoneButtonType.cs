/*
 * Video entry phone button kinds: none or a call button.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
	public enum VideoentryphoneButtonType
	{
		NoButtonType,
		CallType
	}
}
