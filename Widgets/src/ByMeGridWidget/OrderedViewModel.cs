/*
 * Pairs an icon widget view model with an order id, which defaults to -1, and sets its tap command
 * during construction.
 */
using System.Windows.Input;
using Widgets.IconWidget.ViewModels;

namespace Widgets.ByMeGridWidget
{
    public readonly struct OrderedViewModel
    {
        public int OrderId { get; }
        public IconWidgetViewModel ViewModel { get; }

        public OrderedViewModel(
          IconWidgetViewModel item,
          int orderId = -1,
          ICommand command = null)
        {
            OrderId = orderId;
            ViewModel = item;
            // This writes to the passed view model itself, and calling without a command sets
            // TapCmd to null.
            ViewModel.TapCmd = command;
        }

    }
}
