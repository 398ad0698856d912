/*
 * Declares RowButton and IRowIconTapped, whose RowButton Id names which part of a row was tapped.
 */
using System.Reactive.Linq;
using ByMeLib;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    public interface IRowIconTapped
    {
        RowButton Id { get; set; }

    }

    public enum RowButton
    {
        RightButton,
        SecondRightButton,
        ThirdRightButton,
        Checkbox,
        Slider,
        /// <summary>The row itself, outside its buttons.</summary>
        MainRect
    }
}
