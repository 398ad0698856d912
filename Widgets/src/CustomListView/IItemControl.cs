/*
 * Defines a list item's name, click and checked flags, and text size, with INotifyPropertyChanged
 * notification.
 */
using System.ComponentModel;

namespace Widgets.CustomListView
{
    public interface IItemControl : INotifyPropertyChanged {
        string Name { get; set; }
        bool IsClicked { get; set; }
        int TextSize { get; set; }
        bool AlreadyChecked { get; set; }
    }
}
