/*
 * Backs a page for editing a climate schedule. The public constructor first runs the private one,
 * which sets the top-bar icons, clears the selected interval, builds three assignment labels and
 * locks editing. It then opens a Realm, loads the stored set points for one climate uid and
 * modality as display temperatures, and sets the pie. Callers can use AllowModifications and
 * ResetInterval again later to toggle editing and clear the interval. Dispose releases the Realm
 * opened in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Widgets.ClimaGauge;
using Realms;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Database;
using static ByMeLib.Constants;

namespace Widgets.ViewModels
{
    public class EditProgrammingPageVm : PageWithGridViewModel, IDisposable
    {
        /// <summary>
        /// Placeholder that both interval properties take after ResetInterval.
        /// </summary>
        private const string NoIntervalSelected = "-";

        private const double NoOpacity = 1d;

        /// <summary>
        /// Half opacity dims the right side while modifications are disallowed, which is the state
        /// the page starts in.
        /// </summary>
        private const double DefaultOpacity = 0.5;

        public const int DeltaInterval = 20;

        private readonly string _climaUid;

        private readonly TemperatureModality _temperatureModality;

        private string[] _setPoint;

        private readonly Realm _realm;

        private string _startInterval;

        private string _endInterval;

        private IEnumerable<string> _assignTime;

        private IEnumerable<string> _temperatures;

        private double _rightSideOpacity;

        private bool _cancelButtonVisibility;

        private Pie _pie;

        private bool _acceptButtonVisible;

        private double _textPadding;

        private FormattedString _mtsTitle;

        /// <summary>
        /// Splitting on brackets and commas turns a stored list such as "[18.5,20,21]" into "18.5",
        /// "20" and "21".
        /// </summary>
        private static readonly char[] Separators = { '[', ']', ',' };

        private EditProgrammingPageVm() : base(false)
        {
            TopBarVisibilityMask = "10001";
            TopBarSVGLeftImage   = "SS_home_close";
            TopBarSVGRightImage  = "SS_home_confirm";

            ResetInterval();

            var baseButtonSubtitle = ByMeLib.Resx.AppResources.AssignTo;

            // Produces three labels by appending 1, 2 and 3 to the localized AssignTo text.
            AssignTime = Enumerable.Range(1, 3)
                .Select(x => $"{baseButtonSubtitle}{x}")
                .ToList();

            AllowModifications(false);
        }

        public EditProgrammingPageVm(Pie pie, string climaUid, TemperatureModality tempModality) : this()
        {
            // The Realm must be open before PopulateSetPoint runs, because that method reads
            // through it; this instance owns the Realm and Dispose releases it.
            _realm = ByMeRealmProvider.GetRealm();

            _temperatureModality = tempModality;

            _climaUid = climaUid;

            PopulateSetPoint();

            Pie = pie;
        }

        private void PopulateSetPoint()
        {
            var setPointString = _realm.GetClimaSetPointsFromUid(_climaUid, _temperatureModality);

            // A null stored string leaves both _setPoint and Temperatures null. RemoveEmptyEntries
            // drops the empty pieces left around the opening and closing brackets.
            _setPoint = setPointString
                ?.Trim()
                .Split(Separators, StringSplitOptions.RemoveEmptyEntries)
                .ToArray();

            // Each entry is parsed and reformatted to one decimal place with the invariant
            // culture, so "20" becomes "20.0" before conversion. A non-numeric entry makes
            // double.Parse throw.
            Temperatures = _setPoint
                ?.Select(x => double.Parse(x, CultureInfo.InvariantCulture))
                .Select(x => x.ToString("0.0", CultureInfo.InvariantCulture).GetConvertedTemperature())
                .ToList();
        }

        internal void ResetInterval()
        {
            StartInterval            = NoIntervalSelected;
            EndInterval              = NoIntervalSelected;
        }

        internal void AllowModifications(bool trueOrFalse)
        {
            RightSideOpacity  = trueOrFalse ? NoOpacity : DefaultOpacity;
            CancelButtonVisibility = trueOrFalse;
        }

        public string StartInterval
        {
            get => _startInterval;
            set => SetProperty(ref _startInterval, value);
        }

        public string EndInterval
        {
            get => _endInterval;
            set => SetProperty(ref _endInterval, value);
        }

        public IEnumerable<string> AssignTime
        {
            get => _assignTime;
            set => SetProperty(ref _assignTime, value);
        }

        public IEnumerable<string> Temperatures
        {
            get => _temperatures;
            set => SetProperty(ref _temperatures, value);
        }

        public double RightSideOpacity
        {
            get => _rightSideOpacity;
            set => SetProperty(ref _rightSideOpacity, value);
        }

        public bool CancelButtonVisibility
        {
            get => _cancelButtonVisibility;
            set => SetProperty(ref _cancelButtonVisibility, value);
        }

        public Pie Pie
        {
            get => _pie;
            set => SetProperty(ref _pie, value);
        }

        public bool AcceptButtonVisible
        {
            // Reads false whenever IsMts is false, whatever value was last stored.
            get => IsMts && _acceptButtonVisible;
            set => SetProperty(ref _acceptButtonVisible, value);
        }

        public double TextPadding
        {
            get => _textPadding;
            set => SetProperty(ref _textPadding, value);
        }

        public FormattedString MtsTitle
        {
            get => _mtsTitle;
            set => SetProperty(ref _mtsTitle, value);
        }

        public void Dispose()
        {
            _realm.TryDispose();
        }
    }
}
