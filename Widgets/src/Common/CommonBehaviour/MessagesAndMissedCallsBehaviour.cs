/*
 * Handles taps on items in the messages-and-missed-calls category by opening the list page for
 * them. A caller checks CanDoAction first, then calls DoAction, which builds the page and queues
 * its navigation on the UI thread.
 */
using System;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.CommonLandscapeView.MessagesAndMissingCall.View;
using Widgets.CommonLandscapeView.MessagesAndMissingCall.ViewModel;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class MessagesAndMissedCallsBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        /// <summary>
        /// Returns true only for the MessagesAndMissedCalls category, and false for any other
        /// category.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args)
        {
            if (args.ClickedItem.Model.Category == ItemsCategory.MessagesAndMissedCalls)
            {
                return true;
            }

            return false;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            var page = new MessagesAndMissingCallsView();

            // The push is queued onto the main thread, so DoAction returns before navigation
            // starts and can be called from any thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.TryPushAsync(page);
            });
        }
    }
}
