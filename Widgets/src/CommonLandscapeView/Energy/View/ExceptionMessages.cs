/*
 * Holds message text as a constant for a start value greater than the end value.
 */
namespace Widgets.CommonLandscapeView.Energy.View
{
	public struct ExceptionMessages
	{
		public const string StartValueGreaterThanEndValue = "StartValue couldn't be greater than EndValue";
	}
}
