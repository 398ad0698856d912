/*
 * Lists upper layout positions, from OnlyOneElement as 0 to NoAggregator as 6.
 */
namespace Widgets.IconWidget
{
    public enum UpperLayoutSelector
    {
        OnlyOneElement,
        First,
        Central,
        LastCentral,
        Last,
        LastFirtsRow,
        NoAggregator
    }
}
