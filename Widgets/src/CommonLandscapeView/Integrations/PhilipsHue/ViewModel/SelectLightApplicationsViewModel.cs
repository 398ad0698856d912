using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.PhilipsHue;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel
{
    /// <summary>
    /// The gateway's lighting applications of a type the light being added is compatible with, one
    /// icon each titled with its name, and the one chosen for the light.
    /// </summary>
    public class SelectLightApplicationsViewModel : BaseViewModel, IDisposable
    {
        private string _titleText;
        private List<IconWidgetViewModel> _applications;

        public SelectLightApplicationsViewModel()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var light = PhilipsHueDataStore.Instance.AssociationsLightHue;
            Applications = (realm.GetPhilipsHueApplicationList()?.Applications ?? new List<ApplicationHue>())
                .Where(app => light.CompatibleAppTypes.Contains(app.ApplicationType))
                .Select(app => new IconWidgetViewModel(app) { Title = app.GetLocalizedName() })
                .ToList();
            realm.TryDispose();
        }

        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        public List<IconWidgetViewModel> Applications
        {
            get => _applications;
            set => SetProperty(ref _applications, value);
        }

        public ApplicationHue SelectedApplication { get; set; }

        public void Dispose() => Applications?.ForEach(a => a.Dispose());
    }
}
