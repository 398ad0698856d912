/*
 * Builds the display text for a start/stop astro timer logic program and sends commands that
 * change its running state. The constructor looks up the program by uid in the local Realm
 * database, shows its localized name as the title, and fills the condition titles from its astro
 * timer settings. SendChangeStatusCommand looks the program up again, picks its program command,
 * and passes it to the shared connection service. Each method opens its own realm and disposes it
 * before returning.
 */
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using System;
using System.Linq;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer;
using Widgets.ViewModels;
using Xamarin.Forms;
using ByMeLib.Connections;

namespace Widgets.CommonLandscapeView.LogicPrograms
{
    public class StartStopAstroTimerProgramPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Stored once so the constructor and SendChangeStatusCommand resolve the same logic
        /// program.
        /// </summary>
        private readonly string _uid;

        private string _offConditionTitle;
        public string OffConditionTitle
        {
            get => _offConditionTitle;
            set => SetProperty(ref _offConditionTitle, value);
        }

        private string _offConditionSubtitle;
        public string OffConditionSubtitle
        {
            get => _offConditionSubtitle;
            set => SetProperty(ref _offConditionSubtitle, value);
        }

        private string _onConditionTitle;
        public string OnConditionTitle
        {
            get => _onConditionTitle;
            set => SetProperty(ref _onConditionTitle, value);
        }

        private string _onConditionSubtitle;
        public string OnConditionSubtitle
        {
            get => _onConditionSubtitle;
            set => SetProperty(ref _onConditionSubtitle, value);
        }

        private string _buttonLabelText;
        public string ButtonLabelText
        {
            get => _buttonLabelText;
            set => SetProperty(ref _buttonLabelText, value);
        }


        private string _buttonImage;
        public string ButtonImage
        {
            get => _buttonImage;
            set => SetProperty(ref _buttonImage, value);
        }

        private Rectangle _layoutBounds;

        public Rectangle LayoutBounds
        {
            get => _layoutBounds;
            set => SetProperty(ref _layoutBounds, value);
        }
        private Rectangle _partialLineBounds;
        public Rectangle PartialLineBounds
        {
            get => _partialLineBounds;
            set => SetProperty(ref _partialLineBounds, value);
        }


        private Thickness _titleMargin;

        public Thickness TitleMargin
        {
            get => _titleMargin;
            set => SetProperty(ref _titleMargin, value);
        }



        public StartStopAstroTimerProgramPageViewModel(string uid)
        {
            _uid = uid;
            var realm = ByMeRealmProvider.GetRealm();
            var lp = Queries.GetMainLps(realm)
                .FirstOrDefault(l => l.Uid == _uid);
            // Title stays null when no main logic program has this uid.
            Title = lp?.TryGetLocalizedName();
            var settings = AstroTimerLogicProgramDetailsViewModel.GetAstroTimerSettings(_uid, realm);
            // When no settings exist, both condition titles keep their null defaults.
            if (settings != null)
            {
                OnConditionTitle = settings.StartPoint.Localize();
                // The stop offset arrives as a string of minutes and is shown as hour/minute text.
                OffConditionTitle = ConvertMinutesToHour(settings.StopOffset);
            }

            realm.TryDispose();
        }
        /// <summary>
        /// Text that does not parse leaves value at 0, giving a zero-minute label. The test is
        /// strictly greater than 60, so "60" is shown as 60 minutes and not as 1 hour. For example,
        /// "90" gives hour = 1 and mins = 30, so the label shows both units. "120" gives mins = 0,
        /// so it shows hours only.
        /// </summary>
        private string ConvertMinutesToHour(string minutes)
        {
            int.TryParse(minutes, out int value);
            if(value > 60)
            {
                var hour = value / 60;
                var mins = value - (hour * 60);
                if (mins == 0)
                    return $"{hour} {AppResources.ShortHourUnitMeasure}";
                else
                    return $"{hour} {AppResources.ShortHourUnitMeasure} {mins} {AppResources.ShortMinutesUnitMeasure.ToLower()}";
            }
            else
            {
                return $"{value} {AppResources.ShortMinutesUnitMeasure.ToLower()}";
            }
        }
        public void SendChangeStatusCommand(ItemsState state)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var lp = Queries.GetMainLps(realm).FirstOrDefault(l => l.Uid == _uid);
            var command = lp?.Commands?.FirstOrDefault(c => "SFE_Cmd_Program".Equals(c.Sfetype));
            // If the program or its command is missing, nothing is sent, but the realm is still
            // disposed.
            if (command is not null)
            {
                // Sends the opposite of the given state. An Active program is told to stop, and
                // any other state is told to run.
                var change = state == ItemsState.Active ? "Stopped" : "Running";
                ConnectionSetupService.Instance.SendCommand(change, command, lp.GatewayUid, null, true);
            }
            realm.TryDispose();
        }
    }
}
