using System;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Comm.Connectivity;
using Xamarin.Forms;
using Xamarin.Essentials;

using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.PopUps;
using Comm.Log;

namespace Widgets.Common
{
    /// <summary>
    /// Metodi di utilità per la gestione degli errori in termini di connettività di rete
    /// </summary>
    public static class ErrorHandlingUtils
    {
        /// <summary>
        /// This methos first check if the applications has internet connectivity, and if so, check if the server is reachable. 
        /// Otherwise this method pushes a PopUp informing user
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> CheckConnectivityAsync()
        {
            //if the current process has an internet connection then try to reach the connectivity url
            if (ConnectivityMonitor.Instance.IsConnected)
            {
                // Reached only when the device reports a network, so a server check is never
                // attempted offline.
                bool backendHasConnectivity = await ConnectivityMonitor.CheckServerIsReachable(Comm.Backend.Endpoint.CheckConnectivityUrl);

                if (backendHasConnectivity)
                    return true;

            }

            // Both the offline case and the unreachable-server case end here with the same
            // no-connectivity popup.
            ConfirmationPopUp popUp = CreatePopupNotConnect();

            //Post PopUp on MainThread
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Navigation must run on the UI thread; the push is queued, not awaited, so the
                // method returns false before the popup appears.
                Application.Current.MainPage.Navigation.TryPushAsync(popUp);
            });

            return false;
        }
     
        /// <summary>
        /// Logga su logbroker le informazioni dell'errore, se descrizione risulta valida crea e sottomette il popup
        /// </summary>
        /// <param name="e"></param>
        /// <param name="errorCode"></param>
        /// <param name="description"></param>
        /// <param name="errorText"></param>
        public static void PrintError(Exception e, HttpStatusCode? errorCode, string description = null, string errorText = null)
        {
            Comm.Common.Utils.TraceException(e);

            if (errorText != null)
            {
                // Splits the enum name before each capital that follows a lowercase letter, e.g.
                // NotFound becomes "Not Found"; a null code gives an empty string.
                string errorDescription = string.Format(AppResources.ErrorDescription, System.Text.RegularExpressions.Regex.Replace(errorCode?.ToString() ?? string.Empty, @"(?<=[a-z])([A-Z])", " $1"
                                       , System.Text.RegularExpressions.RegexOptions.Compiled));
                // errorText is used as a format string whose placeholder receives the formatted
                // description.
                LogBroker.Instance.TraceDebug(String.Format(errorText, errorDescription));
            }

            // With a null description only logging happens and no popup is shown.
            if (description != null)
            {
                //OnError, try to open the Error popUp
                OpenErrorPopup(errorCode, description);
            }
        }

        /// <summary>
        /// Apre il popup a seconda della tipologia di errore che gli viene passato. Errore 4xx verrà visualizzato il popup di generica impossibilita a proseguire indicando il codice di operazione fallita.
        /// Qualunque altro errore viene caricato e mostrato il popup di impossibilita a proseguire per connessione mancante
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="description"></param>
        public static void OpenErrorPopup(HttpStatusCode? errorCode, string description)
        {
            ConfirmationPopUp popUp;

            // Codes below 500 get the failure popup with the numeric code, e.g. 404 shows "404";
            // 5xx or a null code get the no-connectivity popup.
            if (errorCode != null && (int)errorCode < 500)
            {
                popUp = CreatePopupFail(((int)errorCode).ToString(), description);
            }
            else
            {
                popUp = CreatePopupNotConnect();
            }
            //Post PopUp on MainThread
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.TryPushAsync(popUp);
            });

        }

        /// <summary>
        /// Builds a popup with only a close button, auto-closing, over a blurred background, and it
        /// does not pop to root when closed.
        /// </summary>
        public static ConfirmationPopUp CreatePopupNotConnect()
        {
            ConfirmationPopUp popup;
            popup = new ConfirmationPopUp(null, null, false);
            popup.PopToRootOnPopupClosing = false;
            popup.AcceptButtonVisible = false;
            popup.IsCloseButtonVisible = true;
            popup.IsAutoClosingEnabled = true;
            popup.IsBlurredBackground = true;
            popup.PopUpTitle = AppResources.Attention;
            popup.PopUpText = AppResources.FailOpNoConnectivityDescription;
            return popup;
        }

        /// <summary>
        /// Same setup as the no-connectivity popup, but shows the caller's description and adds a
        /// red label with the error code.
        /// </summary>
        public static ConfirmationPopUp CreatePopupFail(string errorCode, string description)
        {
            ConfirmationPopUp popup;

            popup = new ConfirmationPopUp(null, null, false);
            popup.PopToRootOnPopupClosing = false;
            popup.AcceptButtonVisible = false;
            popup.IsCloseButtonVisible = true;
            popup.IsAutoClosingEnabled = true;
            popup.IsBlurredBackground = true;
            popup.PopUpTitle = AppResources.Attention;
            popup.PopUpText = description;
            Label errorCodeLabel = new Label() { Text = String.Format(AppResources.FailOpErrorCodeDescription, errorCode) };
            errorCodeLabel.TextColor = Color.Red;
            errorCodeLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            errorCodeLabel.Style = ByMeLib.Helper.UIHelper.TextStyle;
            popup.ContentElement = errorCodeLabel;

            return popup;
        }

    }
}
