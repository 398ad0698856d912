/*
 * Opens the anomalies detail page when the anomalies-alarm item is clicked in the Active or Alarm
 * state; any other state does nothing. CanDoAction selects the item by category, and DoAction
 * queues the push on the main thread.
 */
using System;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class AlarmAnomaliesBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.AnomaliesAlarm;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            ItemsState activeStatus = args.ClickedItem.ActiveStatus;

            // The state is captured before queuing, so the switch uses the value from the moment
            // of the click.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (activeStatus)
                {
                    case ItemsState.Active:
                    case ItemsState.Alarm:
                        Application.Current.MainPage.Navigation.TryPushAsync(new AnomaliesDetail());
                        break;
                }
            });
        }
    }
}
