using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Views;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions
{
    /// <summary>
    /// The entry-phone options (the view of the VideoentryphoneOptions setting): one setting row per
    /// options page, titled by the page's strings; the row's button opens the page.
    /// </summary>
    public sealed class VideoentryphoneOptionsList : ByMeContentView
    {
        private readonly ByMeList _list;
        private readonly Dictionary<RowModel, Func<ContentPage>> _pages = new Dictionary<RowModel, Func<ContentPage>>();

        public VideoentryphoneOptionsList()
        {
            var rows = new ObservableCollection<RowModel>();
            void Add(string title, string description, Func<ContentPage> page)
            {
                var row = new RowModel(RowCategory.SETTING_ROW)
                {
                    MainText = new List<(string, Color)> { (Text(title), Color.White) },
                    Description = description == null ? null : new List<(string, Color)> { (Text(description), UIHelper.LightGray) },
                    IsRightButtonVisible = true,
                };
                _pages[row] = page;
                rows.Add(row);
            }

            Add("SipRegister", "SipRegisterDescription", () => new LoginSip());
            Add("SipRemoveTitle", "SipRemoveText", () => new LogoutSip());
            Add("ManageSipPageTitle", "ManageSipPageText", () => new ManageUsersSip());
            Add("VideoentryphoneLabelOptionsString", "VideoentryphoneLabelOptionsDescription", () => new ManageAssociatedElements());
            // On a phone the chosen tone is set for every kind of call; the plate's is the one shown.
            Add("SelectCallRingtonesTitle", null, () => new SelectRingtonesView(RingtonesSettings.RingtoneAssociation.Targa));
            Add("TimeoutSettingString", "SetTimeoutTitleString", () => new TimeoutTimePicker());
            Add("ActivationDelayTitle", "ActivationDelayString", () => new GreetingMessageDelay());
            Add("SetMediaLenghtString", null, () => new MediaLength());

            _list = new ByMeList { ItemsSource = rows };
            _list.IconTapped += List_IconTapped;
            Content = _list;
        }

        private static string Text(string key) => AppResources.ResourceManager.GetString(key, AppResources.Culture);

        private void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            if ((sender as BindableObject)?.BindingContext is RowModel row && _pages.TryGetValue(row, out var page))
                Navigation.TryPushAsync(page());
        }

        public override void Dispose()
        {
            _list.IconTapped -= List_IconTapped;
        }
    }
}
