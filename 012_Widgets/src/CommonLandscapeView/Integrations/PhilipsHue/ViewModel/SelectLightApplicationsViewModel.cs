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
    /// The gateway's lighting applications, one icon each, and the one chosen for the light.
    /// </summary>
    public class SelectLightApplicationsViewModel : BaseViewModel, IDisposable
    {
        private string _titleText;
        private List<IconWidgetViewModel> _applications;

        public SelectLightApplicationsViewModel()
        {
            var realm = ByMeRealmProvider.GetRealm();
            Applications = (realm.GetPhilipsHueApplicationList()?.Applications ?? new List<ApplicationHue>())
                .Select(app => IconWidgetConverter.FromISystemFunction(app))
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
