using System.Collections.ObjectModel;
using Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    /// <summary>
    /// Defines the <see cref="AssociatedElementsViewModel" />
    /// </summary>
    public class AssociatedElementsViewModel : BaseViewModel
    {
        /// <summary>
        /// Defines the _sfListSource
        /// </summary>
        private ObservableCollection<ModifyIntercomRowModel> _sfListSource;

        /// <summary>
        /// Gets or sets the SfListSource
        /// </summary>
        public ObservableCollection<ModifyIntercomRowModel> SfListSource
        {
            // Returns the collection instance itself, so the screen sees items added or removed in
            // place through ObservableCollection's own change events.
            get { return _sfListSource; }
            // Replacing the whole collection goes through SetProperty, which raises the property
            // change the screen needs to rebind.
            set { SetProperty(ref _sfListSource, value); }
        }
    }
}
