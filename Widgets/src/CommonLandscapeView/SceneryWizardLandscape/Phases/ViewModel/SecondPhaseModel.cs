/*
 * Supplies the second wizard phase with the ambients returned by GetAGAmbient, each wrapped as a
 * transparent single-element AmbientViewModel, along with a title and layout sizes. The
 * constructor opens a Realm, builds the view model list once and then releases the Realm. SetSize
 * must be called with the available area to fill in the margin and font sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public sealed class SecondPhaseModel : BaseViewModel, IDisposable
    {
        private AmbientDataModel _ambient;
        public AmbientDataModel Ambient
        {
            get => _ambient;
            set => SetProperty(ref _ambient, value);
        }

        /// <summary>
        /// Il testo del titolo.
        /// </summary>
        private string _titleText;
        /// <summary>
        /// Il testo del titolo.
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        /// <summary>
        /// I data-models degli ambienti dell'aggregatore.
        /// </summary>
        private List<AmbientViewModel> _ambients;
        /// <summary>
        /// I data-models degli ambienti dell'aggregatore.
        /// </summary>
        public List<AmbientViewModel> Ambients
        {
            get => _ambients;
            set => SetProperty(ref _ambients, value);
        }
        
        /// <summary>
        /// Margin derived from the width in SetSize; it stays 0 until SetSize runs.
        /// </summary>
        private int _marginAggregators;
        public int MarginAggregators
        {
            get => _marginAggregators;
            set => SetProperty(ref _marginAggregators, value);
        }
        
        public SecondPhaseModel()
        {
            var realm = ByMeRealmProvider.GetRealm();
            // The first ToList runs the query before projecting, and the final ToList builds every
            // view model while the Realm is still open. A null entry gets a null Title because of
            // the null-conditional call.
            Ambients = Queries.GetAGAmbient(realm)
                .ToList()
                .Select(x => new AmbientViewModel(x)
                {
                    IsTrasparent = true, 
                    UpperLayoutSelector = UpperLayoutSelector.OnlyOneElement,
                    Title = x?.TryGetLocalizedName()
                }).ToList();
            realm.TryDispose();
        }

        public void SetSize(double Width, double Height)
        {
            base.SetSize(Width, Height);
            // Twenty percent of the width, truncated toward zero by the cast: a width of 333 gives
            // 66.6, which is stored as 66.
            MarginAggregators = (int)(0.2 * Width);
            TextSize = (int) UIMeasure.MediumFontSize_Default;
            TitleSize = (int) UIMeasure.LargeFontSize_Default;
        }
        
        public void Dispose()
        {
        }
    }
}
