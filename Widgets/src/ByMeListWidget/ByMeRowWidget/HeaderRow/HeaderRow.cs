/*
 * Obsolete header row that keeps the base row layout but hides its right button.
 */
using System;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.HeaderRow
{
    [Obsolete("Use GroupedListItemsSource instead.")]
    public class HeaderRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();
            RightButton.IsVisible = false;
        }
    }
}
