using System;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.SingleActionDetail;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    /// <summary>
    /// Shown for an area the user may not arm or disarm: the area and the refusal, with only the
    /// close button.
    /// </summary>
    public class DisablingProhibitedAreasDetail : ByMeContentPage
    {
        private readonly SingleActionDetail _detailWidget;
        private readonly IconWidgetView _icon;

        public DisablingProhibitedAreasDetail(string uid)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            var realm = ByMeRealmProvider.GetRealm();
            var item = realm.GetAllSfData().ToList().FirstOrDefault(sf => sf.Uid == uid);
            _icon = new IconWidgetView
            {
                ViewModel = new IconWidgetViewModel
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_aree_Disattiva",
                    Title = AppResources.ByAlarmPermissionDenied,
                    IsTrasparent = true
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _detailWidget = new SingleActionDetail
            {
                Title = item?.TryGetLocalizedName(),
                ShowAcceptButton = false,
                ShowCloseButton = true,
                ActionIcon = _icon
            };
            realm.TryDispose();
            _detailWidget.CloseButtonEvent += OnClose;
            Content = _detailWidget;
        }

        private void OnClose(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.RemovePage(this));
            Dispose();
        }

        protected override bool OnBackButtonPressed()
        {
            OnClose(this, EventArgs.Empty);
            return true;
        }

        public override void Dispose()
        {
            _detailWidget.CloseButtonEvent -= OnClose;
            _icon.TryDispose();
        }
    }
}
