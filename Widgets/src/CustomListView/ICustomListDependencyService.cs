/*
 * Declares width measurement of a string at a font size, optionally scalable.
 */
namespace Widgets.CustomListView
{
    public interface ICustomListDependencyService
    {
        double CalculateWidthOfString(string text, int fontSize);
        double CalculateWidthOfString(string text, int fontSize, bool isScalable);
    }
}
