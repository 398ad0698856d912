using System;
using System.Windows.Input;
using Widgets.IconWidget.ViewModels;

namespace Widgets.Common
{
    /// <summary>
    /// Customizzazione della EventArgs, contenente la view model che fa riferimento all'item cliccato sulla griglia
    /// </summary>
    public class EventArgsItemClicked : EventArgs
    {
        /// <summary>
        /// Set by the view-model constructor; stays null when the command constructor is used.
        /// </summary>
        public IconWidgetViewModel ClickedItem { get; set; }
        /// <summary>
        /// Set by the command constructor; stays null when the view-model constructor is used.
        /// </summary>
        public ICommand Command { get; set; }
        public EventArgsItemClicked()
        {
        }

        public EventArgsItemClicked(IconWidgetViewModel senderViewModel)
        {
            ClickedItem = senderViewModel;
        }

        public EventArgsItemClicked(ICommand command)
        {
            Command = command;
        }
        

    }
}
