using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel
{
    /// <summary>
    /// The rooms a Hue lighting application can be placed in (the root, id 0, is not one), and the
    /// room chosen; its top bar shows as the other Hue pages' do.
    /// </summary>
    public class PlacePhilipsHueViewModel : BaseViewModel, IDisposable
    {
        private string _titleText;
        private List<AmbientViewModel> _ambients;
        private List<IconWidgetViewModel> _noSfIconList;

        public PlacePhilipsHueViewModel()
        {
            // The bar of the other Hue pages: close, and the confirm a chosen room brings.
            TopBarVisibilityMask = "100" + (ByMeLib.Constants.UIMeasure.DeviceType != default(ByMeLib.DeviceType) ? "0" : "1") + "1";
            var realm = ByMeRealmProvider.GetRealm();
            // The view models are built while the realm is open.
            Ambients = Queries.GetAmbients(realm)
                .ToList()
                .Where(a => a.IdAmbient > 0)
                .Select(a => new AmbientViewModel(a, false))
                .ToList();
            realm.TryDispose();
        }

        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        public List<AmbientViewModel> Ambients
        {
            get => _ambients;
            set => SetProperty(ref _ambients, value);
        }

        public List<IconWidgetViewModel> NoSFIconList
        {
            get => _noSfIconList;
            set => SetProperty(ref _noSfIconList, value);
        }

        public AmbientDataModel SelectedAmbient { get; set; }

        public void Dispose()
        {
            Ambients?.ForEach(a => a.Dispose());
            NoSFIconList?.ForEach(i => i.Dispose());
        }
    }
}
