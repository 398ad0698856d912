/*
 * Physical button kinds: none, a down key or an up key.
 */
namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
	public enum PhysicButtonType
	{
		NoButtonType,
		DownKey,
		UpKey
	}
}
