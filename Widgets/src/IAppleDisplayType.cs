/*
 * Contract returning the display type as a string.
 */
namespace Widgets
{
    public interface IAppleDisplayType
    {
        string DisplayType();
    }
}
