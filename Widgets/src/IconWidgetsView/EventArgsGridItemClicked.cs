using System;
using Widgets.IconWidget.ViewModels;

namespace Widgets.IconWidgetsView
{
    /// <summary>
    /// A tile of a grid was tapped; carries the tile's view model.
    /// </summary>
    public class EventArgsGridItemClicked : EventArgs
    {
        public IconWidgetViewModel ViewModel { get; }

        public EventArgsGridItemClicked(IconWidgetViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
