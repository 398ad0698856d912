/*
 * Shows a gateway-update pop-up when a gateway reports an unsupported language, or when a WGateway
 * reports an invalid token. ByMeErrorCollectionChanged reacts to additions to an error collection,
 * resolves the gateway model and hands off to ManagePopupAsync. ManagePopupAsync checks a
 * per-gateway Realm record to decide whether to show the pop-up. PushErrorPopup builds the page,
 * and its second button clears that record's flag so later errors from the same gateway stay
 * silent.
 */
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.Resx;
using ByMeLib.Services;
using Realms;
using Swordfish.NET.Collections;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Comm.Model;
using ByMeLib;
using Comm.Common;
using Widgets.PopUps;
using Widgets.ViewModels;

namespace Widgets.PopUps
{
    public static class LangErrorPopUpManager
    {
        public static void ByMeErrorCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only additions matter here. The newest entry is taken as the last element rather
                // than from e.NewItems, and each null-conditional step lets a missing item fall
                // through with a null error and a null duid.
                var errorCollection = (ConcurrentObservableCollection<ByMeErrorItem>)sender;
                var lastAddedError = errorCollection?.LastOrDefault();

                var error = lastAddedError?.Value;
                var duid = lastAddedError?.Key;
                // The model name comes from the gateways currently being connected; when none
                // matches, gatewayModel is null and is passed on as it is.
                var gatewayModel = ConnectionSetupService.Instance.ConnectingGateway.FirstOrDefault(g => g.Duid == duid)?.Model;
                bool isWGateway = Gateway.ParseGatewayType(gatewayModel) == Gateway.GatewayTypes.WGateway;

                if (error == "ERR_LANG_NOT_SUPPORTED")
                {
                    // The task is not awaited, so the handler returns before the Realm lookup and
                    // the pop-up run.
                    ManagePopupAsync(duid, gatewayModel);
                }
                else if(isWGateway && error == "ERR_INVALID_TOKEN")
                {
                    ManagePopupAsync(duid, gatewayModel);
                }
            }
        }

        private static async Task ManagePopupAsync(string duid, string gatewayModel)
        {
            using var realm = ByMeRealmProvider.GetRealm();
            // There is one record per gateway uid recording whether the pop-up may show; no record
            // means this is the first occurrence.
            var visibility = realm.GetUpdateGwxPopupVisibilityByUid(duid).FirstOrDefault();

            if (visibility == null)
            {
                // The record is created with ShowPopup true before the pop-up is shown, so the
                // second button later finds a record to switch off.
                await realm.WriteAsync(r =>
                {
                    UpdateGwxPopupVisibilityModel m = new UpdateGwxPopupVisibilityModel() 
                    {
                        GwxUid = duid,
                        ShowPopup = true
                    };
                    r.Add(m);
                });

                PushErrorPopup(duid, gatewayModel);
            }
            else if(visibility.ShowPopup)
            {
                PushErrorPopup(duid, gatewayModel);
            }
        }

        private static void PushErrorPopup(string duid, string gatewayModel)
        {
            ErrorPopUp updateGwxPopup = new ErrorPopUp(false)
            {
                IsAcceptButtonVisible = false,
                IsCloseButtonVisible = false,
                ErrorPopUpTitle_ET1 = AppResources.UpdateGwxPopupTitle,
                IsSuggestionVisible = false,
                PopUp_ET2_Text = string.Format(AppResources.UpdateGwxPopupText, gatewayModel),
                IsTimeOutVisible = false,
                B1Text = AppResources.Ok,
                B2Text = AppResources.DoNotShowAnymore,
            };

            updateGwxPopup.B1Cliked += OnB1Cliked;
            updateGwxPopup.B2Cliked += OnB2Cliked;

            void OnB1Cliked(object s, EventArgs e)
            {
                RemoveAlertOnMainThread();
            }

            // Persists ShowPopup false for this gateway. Realm exceptions are traced and
            // swallowed, so the page is still removed.
            void OnB2Cliked(object s, EventArgs e)
            {
                using (var realm = ByMeRealmProvider.GetRealm())
                {
                    try
                    {
                        var updateGwxPopupVisibilityModel = realm.GetUpdateGwxPopupVisibilityByUid(duid).FirstOrDefault();

                        if (updateGwxPopupVisibilityModel != null)
                        {
                            realm.Write(() => updateGwxPopupVisibilityModel.ShowPopup = false);
                        }

                    }
                    catch (Exception ex)
                    {
                        Utils.TraceException(ex);
                    }
                }

                RemoveAlertOnMainThread();
            }

            // Both buttons end here: the page is removed from the navigation stack on the main
            // thread, and both handlers are detached so neither runs again.
            void RemoveAlertOnMainThread()
            {
                MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.RemovePage(updateGwxPopup));
                updateGwxPopup.B1Cliked -= OnB1Cliked;
                updateGwxPopup.B2Cliked -= OnB2Cliked;
            }

            // Pushing, like removal, runs on the main thread. Both handlers are attached before
            // this line, so every click is handled.
            MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.PushAsync(updateGwxPopup));
        }
    }
}
