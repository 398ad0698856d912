/*
 * Shows an app entry as a list row with a delete button and a download button, whose enabled state
 * follows the IsToUpdate and IsToUninstall values of the row's binding context. InitializeCell
 * binds the two flags, sets the icons and seeds each button from the current value; later changes
 * reach the buttons through the property-changed callbacks. A tap on either button is passed to
 * the parent ByMeList as an AppRowIconTapped: the download button sends the remote info and the
 * delete button sends the installed info.
 */
using ByMeLib.Helper;
using ByMeLib.ApplicationManagement;
using Widgets;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow
{
    public class AppRow : Row
    {

        /// <summary>
        /// Runs only when IsToUpdate actually changes, and copies the new value onto the download
        /// button's enabled state.
        /// </summary>
        static void OnIsToUpdatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var FdroidRow = (AppRow)bindable;
            FdroidRow.SecondRightButton.IsEnabled = (bool)newValue;
        }

        static readonly BindableProperty IsToUpdateProperty = BindableProperty.Create(
            propertyName: nameof(IsToUpdate),
            returnType: typeof(bool),
            declaringType: typeof(AppRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsToUpdatePropertyChanged);

        bool IsToUpdate
        {
            get => (bool)GetValue(IsToUpdateProperty);
            set => SetValue(IsToUpdateProperty, value);
        }

        /// <summary>
        /// Same rule for the delete button: it is enabled exactly while IsToUninstall is true.
        /// </summary>
        static void OnIsToUninstallPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var FdroidRow = (AppRow)bindable;

            FdroidRow.RightButton.IsEnabled = (bool)newValue;
        }
        static readonly BindableProperty IsToUninstallProperty = BindableProperty.Create(
            propertyName: nameof(IsToUninstall),
            returnType: typeof(bool),
            declaringType: typeof(AppRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsToUninstallPropertyChanged);

        bool IsToUninstall
        {
            get => (bool)GetValue(IsToUninstallProperty);
            set => SetValue(IsToUninstallProperty, value);
        }

        protected override void InitializeCell()
        {
            base.InitializeCell();

            // Both paths are resolved against the BindingContext, so the model must expose
            // properties with these exact names for the buttons to follow it.
            SetBinding(IsToUpdateProperty, new Binding(nameof(IsToUpdate)));
            SetBinding(IsToUninstallProperty, new Binding(nameof(IsToUninstall)));

            RightButton.IconCategory = "delete";
            RightButton.IconBackgroundColor = Color.Red;
            RightButton.IsVisible = true;
            // The callbacks fire only on a change, so a bound false, equal to the default false,
            // would never reach the buttons; these assignments set the starting state directly.
            RightButton.IsEnabled = IsToUninstall;

            SecondRightButton.IconCategory = "SS_list_scarica";
            SecondRightButton.IsVisible = true;
            SecondRightButton.IsEnabled = IsToUpdate;

            Grid.SetColumnSpan(TestiLayout, 3);
        }

        protected override void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            var root = Parent as ByMeList;
            var model = BindingContext as AppRowModel;

            // If the row is not hosted directly in a ByMeList, the tap is dropped and nothing is
            // forwarded.
            if (root == null)
            {
                return;
            }

            root.ByMeList_IconTapped(sender, new AppRowIconTapped(RowButton.SecondRightButton, model.RemoteAppInfo));
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            var root = Parent as ByMeList;
            var model = BindingContext as AppRowModel;

            if (root == null)
            {
                return;
            }

            // Only InstalledAppInfo is passed here, so RemoteAppInfo stays null in this event, the
            // reverse of the download button.
            root.ByMeList_IconTapped(sender, new AppRowIconTapped(RowButton.RightButton, installedAppInfo: model.InstalledAppInfo));
        }

    }
}
