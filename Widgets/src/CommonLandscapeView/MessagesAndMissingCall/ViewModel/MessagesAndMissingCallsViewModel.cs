using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.MeessagesAndMissedCalls;
using ByMeLib.Resx;
using Realms;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.MessagesAndMissingCall.ViewModel
{
    /// <summary>
    /// The message centre: the entryphone's video messages, calls and text messages as the
    /// Switchboard merges them, newest first, one row each, kept up to date while the page lives.
    /// </summary>
    public class MessagesAndMissingCallsViewModel : BaseViewModel, IDisposable
    {
        private readonly Switchboard _switchboard = new Switchboard();

        public ObservableCollection<RowModel> Rows { get; } = new ObservableCollection<RowModel>();

        /// <summary>The entries behind Rows, in the same order.</summary>
        public List<MessagesModel> Messages { get; private set; } = new List<MessagesModel>();

        public MessagesAndMissingCallsViewModel()
        {
            Title = AppResources.NewMissedCallNotificationRowTitle;
            _switchboard.ChangedMessagesAndMissedCallsList += OnListChanged;
            Refresh();
        }

        private void OnListChanged(object sender, ChangedMessagesAndMissedCallsArgs e) =>
            Device.BeginInvokeOnMainThread(Refresh);

        public void Refresh()
        {
            Messages = _switchboard.GetMessages().OrderByDescending(m => m.Timestamp).ToList();
            Rows.Clear();
            foreach (var message in Messages)
                Rows.Add(ToRow(message));
        }

        private static RowModel ToRow(MessagesModel message) => new RowModel(RowCategory.MESSAGES_AND_CALL_ROW)
        {
            MainText = new List<(string, Color)> { (message.FromName, message.Read ? Color.White : UIHelper.Yellow) },
            Description = new List<(string, Color)> { ($"{TypeText(message.MessageType)} {message.Time}", UIHelper.LightGray) },
            IsRightButtonVisible = false,
            IsSecondRightButtonVisible = true,
        };

        private static string TypeText(MessagesType type)
        {
            switch (type)
            {
                case MessagesType.MissedCall:
                    return AppResources.NewMissedCallNotificationRowTitle;
                case MessagesType.ReceivedCall:
                    return AppResources.RecivedCallString;
                case MessagesType.RefusedCall:
                    return AppResources.RefusedCallString;
                case MessagesType.VideoMessage:
                    return AppResources.Videomessaggio;
                case MessagesType.ReceivedMessage:
                    return AppResources.NewTextMessageNotificationRowTitle;
                default:
                    return AppResources.CallKey;
            }
        }

        /// <summary>Calls and text messages stay marked as read once the centre has shown them.</summary>
        public void SetCallsAndMessagesRead()
        {
            var realm = ByMeRealmProvider.GetRealm();
            _switchboard.SetCallsToReadState(realm);
            _switchboard.SetMessagesToReadState(realm);
            realm.TryDispose();
        }

        /// <summary>
        /// Removes the row's call, text message or stored video message from the store; a video
        /// message still in the gateway's mailbox is not stored here and stays.
        /// </summary>
        public void Delete(RowModel row)
        {
            var index = Rows.IndexOf(row);
            if (index < 0)
                return;
            var id = Messages[index].Id;
            var realm = ByMeRealmProvider.GetRealm();
            RealmObject stored = (RealmObject)realm.Find<CallHistoryItemModel>(id) ?? (RealmObject)realm.Find<TextMessageItemModel>(id) ?? realm.Find<VideoMessageItemModel>(id);
            if (stored != null)
                realm.Write(() => realm.Remove(stored));
            realm.TryDispose();
            Refresh();
        }

        public void Dispose()
        {
            _switchboard.ChangedMessagesAndMissedCallsList -= OnListChanged;
            _switchboard.Dispose();
        }
    }
}
