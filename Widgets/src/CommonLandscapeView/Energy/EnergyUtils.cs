/*
 * Adds an export-historical-data action to the top bar and runs it. The action appears only off
 * MTS devices, for users who are not base users, and only when electricity is the sole available
 * energy type. Tablets show it as the bar's right button, and other devices show it as a dedicated
 * export icon. Tapping it posts a request for the main plant and device serial number off the UI
 * thread, then shows a success or failure popup on the main thread.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Resx;
using Comm.Backend;
using Widgets.CommonLandscapeView.Energy;
using Widgets.TopBar;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy
{
    public static class EnergyUtils
    {
        public static void AddExportDataIcon(this TopBar.TopBar topBar)
        {
            // The top bar is left unchanged when either check fails.
            if (CanBeExportHistoricalDataVisible && IfOnlyElectricity())
            {
                var openResultPopUpCommand = CreateExportDataTappedCommand();
                if (UIMeasure.DeviceType == ByMeLib.DeviceType.Tablet)
                {
                    topBar.SVGRightImage = "share";
                    topBar.SVGRightImageColorFilterDisabled = true;
                    topBar.RightButtonTappedCommand = openResultPopUpCommand;
                    topBar.VisibilityMask = "11001";
                }
                else
                {
                    topBar.ExportDataIconVisible = true;
                    topBar.ExportDataButtonTappedCommand = openResultPopUpCommand;
                }
            }
        }

        public static Command CreateExportDataTappedCommand()
        {
            return new Command(_ =>
            {
                SendHistoricalData();
            });
        }

        /// <summary>
        /// A missing user manager or current user yields null, which is not true, so this check
        /// passes.
        /// </summary>
        private static bool CanBeExportHistoricalDataVisible => !UIMeasure.DeviceType.IsMts() &&
                                                                ByMeLib.UserManager.UserManager.Instance?.CurrentUser?.IsBaseUser() != true;
        private static bool IfOnlyElectricity()
        {
            var energyTypesAvailable = ByMeLibUtils.GetEnergyTypesAvailable();
            // True only when exactly one type is available and it is the first entry, e.g. [true,
            // false] gives true while [false, true] and [true, true] give false.
            if (energyTypesAvailable.Count(t => t) == 1) return energyTypesAvailable[0];
            return false;
        }

        private static void SendHistoricalData()
        {
            // The request runs off the UI thread. Any HTTP status other than 200 shows the failure
            // popup, and so does an exception thrown by the request.
            Task.Run(async () =>
            {
                var httpServices = new ByMeLib.Services.HttpServices();
                var plantUid = DataManager.Instance.MainPlantUid;
                var sn = DependencyService.Get<IDeviceInfoManager>().GetSerialNumber();
                // The request body is empty; the endpoint is built from the plant uid and serial
                // number.
                using var response = await httpServices.PostAsync("", Endpoint.SendHistoricalData(plantUid, sn)).ConfigureAwait(false);
                if ((response).StatusCode == System.Net.HttpStatusCode.OK)
                {
                    OpenResultPopup(AppResources.SuccessExportHistoricalDataTitle, AppResources.SuccessExportHistoricalDataText);
                }
                else
                {
                    OpenResultPopup(AppResources.FailedExportHistoricalDataTitle, AppResources.FailedExportHistoricalDataText);

                }
            }).ContinueWith(t =>
            {
                // Reading Exception marks the fault as observed before the failure popup is shown.
                _ = t.Exception;
                OpenResultPopup(AppResources.FailedExportHistoricalDataTitle, AppResources.FailedExportHistoricalDataText);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        static void OpenResultPopup(string title, string subtitle)
        {
            // Declared before construction so the local ClosePopUp can refer to the popup it
            // closes.
            ExportHistoricalData popUp = null;
            var resultCommand = new Command(ClosePopUp);
            popUp = new ExportHistoricalData(resultCommand, null)
            {
                AcceptButtonVisible = false,
                IsAutoClosingEnabled = false,
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = title,
                PopUpText = subtitle
            };
            // This method is called from the background request task, so the push is marshalled to
            // the main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.TryPushAsync(popUp);

            });


            // Runs from the popup's command: disposes the popup and removes it from the main
            // page's navigation stack.
            void ClosePopUp()
            {
                popUp.TryDispose();
                Application.Current.MainPage.Navigation.RemovePage(popUp);
            }
        }
    }
}
