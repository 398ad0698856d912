/*
 * Shows the video entryphone system functions, leaving out the SIP device, as one row each labeled
 * with a display name, and opens an editing page when an entryphone row is tapped. The constructor
 * builds the view model, binds a ByMeList to its SfListSource, wires the footer buttons,
 * subscribes to two Realm collections and fills the list once. Either Realm notification rebuilds
 * the whole list. Every way of leaving the page runs the same close command, which removes the
 * page from navigation and then calls Dispose to release handlers, subscriptions and the realm.
 */
namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using static ByMeLib.Constants;
    using ByMeLib.Database;
    using ByMeLib.DataModel;
    using ByMeLib.ExtensionsAndUtils;
    using ByMeLib.Helper;
    using Comm.Log;
    using Realms;
    using Widgets.ByMeListWidget;
    using Widgets.ByMeListWidget.ByMeRowWidget;
    using Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow;
    using Widgets.Common;
    using Widgets.CustomButton;
    using Widgets.TransparentLayer;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// The class Manage Associted Elements class contained element for page concerning about managing device associted Elements.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageAssociatedElements : ByMeContentPage
    {
        /// <summary>
        /// notification token video entryphone
        /// </summary>
        private IDisposable _videoEntryphoneSubscription;

        /// <summary>
        /// notification token system function
        /// </summary>
        private IDisposable _systemSubscription;

        /// <summary>
        /// Command for binding Cancel tapped
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// The realm, on which perform actions
        /// </summary>
        private readonly Realm _realm;

        /// <summary>
        /// Model referece
        /// </summary>
        private AssociatedElementsViewModel _model;

        /// <summary>
        /// The ByMe List View
        /// </summary>
        private readonly ByMeList _sfList;

        /// <summary>
        /// Page for editing order of associated device 
        /// </summary>
        private EditAssociatedDevice _page;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageAssociatedElements" /> class.
        /// </summary>
        public ManageAssociatedElements()
        {
            this.InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The page owns this realm: the queries, the notification subscriptions and
            // RefreshView all use it, and Dispose releases it.
            this._realm = ByMeRealmProvider.GetRealm();

            // Commands must exist before the view model is built, because InizializeVm copies
            // _closeCommand into LeftButtonTopBarTapped; swapping these calls would store null
            // there.
            this.InizializeCommands();
            this.InizializeVm();
            this.BindingContext = this._model;
            this._model.SfListSource = new ObservableCollection<ModifyIntercomRowModel>();

            // Get List and Source ready
            this._sfList = new ByMeList(ListViewCachingStrategy.RetainElement)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // The path is resolved against the view model set as BindingContext above. RefreshView
            // replaces SfListSource with a new collection rather than editing it in place.
            this._sfList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding(nameof(this._model.SfListSource), BindingMode.OneWay));
            this._sfList.IconTapped += this.SelectedSetting;

            this.ListContainer.Content = this._sfList;

            this.CloseButton.HeightRequest = (int)UIMeasure.FooterHeight;
            this.CloseButton.WidthRequest = (int)UIMeasure.FooterCellWidth;

            this.AcceptButton.HeightRequest = (int)UIMeasure.FooterHeight;
            this.AcceptButton.WidthRequest = (int)UIMeasure.FooterCellWidth;

            this.AcceptButton.Clicked += this.AcceptButton_Clicked;
            this.CloseButton.Clicked += this.CloseButton_Clicked;

            this._model.SfListSource.Clear();
            // Subscribing before the first RefreshView means later label changes are caught after
            // the initial fill.
            this.SubscribeForNotification();
            this.RefreshView();
        }

        private void InizializeVm()
        {
            // Tapping the top bar's left button runs the same close command as the footer buttons
            // and the back button.
            this._model = new AssociatedElementsViewModel()
            {
                TopBarVisibilityMask = "11000",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = this._closeCommand,
            };
        }

        private void InizializeCommands()
        {
            this._closeCommand = new Command(() =>
            {
                // Dispose runs right after removal, so the page is not meant to be shown again
                // once closed.
                this.Navigation.RemovePage(this);
                this.Dispose();
            });
        }

        private void SubscribeForNotification()
        {
            this._videoEntryphoneSubscription = Queries.GetAllVideoentryphone(this._realm).SubscribeForNotifications(this.UpdatesFromDbV);
            this._systemSubscription = Queries.GetAllSfData(this._realm).SubscribeForNotifications(this.UpdatesFromDbSf);
        }

        private void UpdatesFromDbSf(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error == null)
            {
                // The first Realm callback carries a null change set and is ignored. Insertions
                // and deletions alone do not refresh; only modified indices do.
                if (changes != null && changes.ModifiedIndices.Any())
                {
                    bool notify = false;

                    // search sf changes
                    foreach (var s in sender)
                    {
                        // This scans every object in the collection, not only the modified ones,
                        // and does not stop at the first match. Any modification therefore
                        // refreshes the list whenever at least one object has an SFE_Label state.
                        if (s.States.Any(state => state.Sfetype == "SFE_Label"))
                        {
                            notify = true;
                        }
                    }

                    if (notify)
                    {
                        this.RefreshView();
                    }
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug(error.Message, true, false);
            }
        }

        private void UpdatesFromDbV(IRealmCollection<SfDataVideoEntryphone> sender, ChangeSet changes, Exception error)
        {
            if (error == null)
            {
                // Same rule as the system function handler: skip the initial null change set,
                // react only to modifications, and refresh if any entryphone has a label state.
                if (changes != null && changes.ModifiedIndices.Any())
                {
                    bool notify = false;

                    // search for video changes
                    foreach (var s in sender)
                    {
                        if (s.States.Any(state => state.Sfetype == "SFE_Label"))
                        {
                            notify = true;
                        }
                    }

                    if (notify)
                    {
                        this.RefreshView();
                    }
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug(error.Message, true, false);
            }
        }

        private void RefreshView()
        {
            var settingModels = new List<ModifyIntercomRowModel>();

            var sipDeviceName = VG2FHelper.GetSipDeviceName();

            List<ISystemFunctionData> systemFunctionDataVG2F;

            // In VGIP mode every VG2F function except the SIP device is listed. Otherwise a
            // function must also have an SFE_Label state, and "== true" drops functions whose
            // States is null.
            if (VideoGatewayHelper.IsVgip())
            {
                systemFunctionDataVG2F = Queries.GetSystemFunctionDataVG2F(this._realm).Where(sf => sf.Name != sipDeviceName).ToList();
            }
            else
            {
                systemFunctionDataVG2F = Queries.GetSystemFunctionDataVG2F(this._realm).Where(sf => sf.States?.Any(state => state.Sfetype == "SFE_Label") == true && sf.Name != sipDeviceName).ToList();
            }

            foreach (var videoEntrypohoneSF in systemFunctionDataVG2F)
            {
                var labelSFE = videoEntrypohoneSF.States?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Label");

                // Name choice: outside VGIP the label value is used, or "no name" if there is no
                // label or its value is null. In VGIP the localized name is used, falling back to
                // Name when the object is not ILocalizeable or returns null.
                var originalName = "no name";
                if (!VideoGatewayHelper.IsVgip() && labelSFE?.Value != null)
                {
                    originalName = labelSFE.Value;
                }
                else if (VideoGatewayHelper.IsVgip())
                {
                    originalName = (videoEntrypohoneSF as ILocalizeable)?.TryGetLocalizedName() ?? videoEntrypohoneSF.Name;
                }

                var model = new ModifyIntercomRowModel()
                {
                    VideoentryohoneSF = videoEntrypohoneSF,
                    MainText = new List<(string, Color)>()
                    {
                        (originalName, Color.White),
                    },
                };

                settingModels.Add(model);
            }

            // The list is rebuilt from scratch on each call, so rows always match the current
            // query and no stale rows survive.
            this._model.SfListSource = new ObservableCollection<ModifyIntercomRowModel>(settingModels);
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            this._closeCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            this._closeCommand?.Execute(null);
            // Returning true consumes the back press, so the default pop does not run after the
            // close command has already removed the page.
            return true;
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            this._closeCommand?.Execute(null);
        }

        private void SelectedSetting(object sender, ByMeRowIconTapped e)
        {
            // Only ModifyIntercomRowIconTapped events whose Id maps to Entryphone open the editor;
            // all other taps are ignored. The editor receives the Uid of the tapped row's system
            // function.
            if (e is ModifyIntercomRowIconTapped eCast && (PlantTreeIdentifierEnum)e.Id == PlantTreeIdentifierEnum.Entryphone)
            {
                this._page = new EditAssociatedDevice(eCast.SettingModel.VideoentryohoneSF.Uid);
                // The push is queued on the main thread. _page keeps only the most recently opened
                // editor.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.TryPushAsync(this._page);
                });
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Layout can report non-positive sizes before the page is measured, so sizing waits
            // for real dimensions. For example, a height of 800 gives a 40-point title and an
            // 80-unit list footer. The footer is recreated on every size change.
            if (this.Width > 0 && this.Height > 0)
            {
                this.TitleLabel.FontSize = 0.05 * this.Height;

                this._sfList.Footer = new ByMeContentView { HeightRequest = 0.08 * this.Height };
            }
        }

        public override void Dispose()
        {
            // Cached cells are flushed first, then event handlers are detached so taps and clicks
            // no longer reach a closed page.
            Utils.FastCellCache?.FlushAllCaches();

            if (this._sfList != null)
            {
                this._sfList.IconTapped -= this.SelectedSetting;
            }

            if (this.AcceptButton != null)
            {
                this.AcceptButton.Clicked -= this.AcceptButton_Clicked;
            }

            if (this.CloseButton != null)
            {
                this.CloseButton.Clicked -= this.CloseButton_Clicked;
            }

            // Subscriptions are released before the realm they observe, so no notification can run
            // RefreshView against a disposed realm.
            this._systemSubscription.TryDispose();
            this._videoEntryphoneSubscription.TryDispose();
            this._realm.TryDispose();
        }
    }
}
