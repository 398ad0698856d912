/*
 * Contract with one method to set the status bar to its light colour.
 */
namespace Widgets.Common
{
    public interface IStatusBarColor
    {
        void SetLightColor();
    }
}
