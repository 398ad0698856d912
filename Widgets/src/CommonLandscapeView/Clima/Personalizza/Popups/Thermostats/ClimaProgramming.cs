/*
 * Shows a clima's stored weekly heating or cooling schedule as pie charts and sends an edited
 * schedule back to the device. The constructor reads the clima's name and its weekly programming
 * string from Realm, parses that string into per-day lists of fixed-length coloured intervals, and
 * fills the grid. Tapping a pie opens an edit page on a clone of that day: a portrait page on
 * mobile, a popup otherwise. A confirmed edit updates the programming and redraws the grid.
 * Accepting turns each day's slice colours back into a nested index string and sends it with the
 * season's weekly-program command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Widgets.ClimaGauge;
using Widgets.CommonLandscapeView.Irrigation.AnimationPages;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Widgets.CustomButton;
using Widgets.DragAndDropElements;
using Widgets.PopUps;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Enum;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.Resx;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Realms;
using Comm.Common;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.Clima.Personalizza.Popups.Thermostats
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class ClimaProgramming : PieProgramming 
    {
 
        readonly string _uid;
        /// <summary>
        /// Selects which stored schedule is read (GetProgramming) and which command is sent
        /// (SendData): Winter means heating, any other value means cooling.
        /// </summary>
        readonly TemperatureModality _temperatureModality;
        private IDisposable _weeklyProgrammingSubscription;
        private Command AcceptCommand { get; set; }
        /// <summary>
        /// Splitting on brackets and commas flattens a nested string such as "[[0,1],[2,0]]" into
        /// the plain values "0","1","2","0".
        /// </summary>
        private static readonly char[] Separators = { '[', ']', ',' };
        /// <summary>
        /// Turns a slice colour back into the command index 0–2 when serialising. A colour not in
        /// this table makes the lookup in SendData throw.
        /// </summary>
        private static readonly Dictionary<SKColor, int> MappingColorIndex = new Dictionary<SKColor, int>()
        {
            { UIHelper.AssignT1.ToSKColor(), 0 },
            { UIHelper.AssignT2.ToSKColor(), 1 },
            { UIHelper.AssignT3.ToSKColor(), 2 },
        };
        /// <summary>
        /// Number of values per day. 72 slots of DeltaInterval 20 each span 1440, the number of
        /// minutes in a day.
        /// </summary>
        private const int GroupSize = 72;
        private const int DeltaInterval = 20;
        private const int DayOfTheWeek = 7;
        readonly bool _isMobile;
        /// <summary>
        /// Reads the name with its own short-lived Realm and disposes it before building the UI.
        /// WeeklyProgramming must be set before PopulateGrid draws it.
        /// </summary>
        public ClimaProgramming(string uid, TemperatureModality modality)
        {
            Type = ProgrammingType.Generic;
            _uid = uid;
            _temperatureModality = modality;
           
            _isMobile =  UIMeasure.DeviceType == ByMeLib.DeviceType.mobile;
            Realm realm = ByMeRealmProvider.GetRealm();
            
            var clima = Queries.GetClimaByUid(realm, _uid)?.TryGetLocalizedName();

            realm.TryDispose();

            PopulateTitle(clima);
            PopulateSubtitle(clima, AppResources.EditProgrammingSeasonalSubTitle);
            WeeklyProgramming = GetProgramming();

            InitCmds();
            PopulateGrid();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Realm realm = ByMeRealmProvider.GetRealm();
            // Keeps the subscription so OnDisappearing can dispose it. The callback currently does
            // nothing with the changes.
            _weeklyProgrammingSubscription = Queries.GetClimas(realm).SubscribeForNotifications(ClimaDataChangedCallback);

            realm.TryDispose();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _weeklyProgrammingSubscription.TryDispose();
        }

        protected override void OnAcceptClicked(object sender, EventArgsButtonClicked e)
        {
            AcceptCommand.Execute(null);
        }

        protected override void OnGaugeClicked(object sender, EventArgs e)
        {
            if (TransitioningToNextPage)
                return;

            // The clicked view's Id is matched against each pie's formatted day string to find the
            // pie that was tapped.
            if (sender is DraggableContentView clicked)
            {
                TransitioningToNextPage = true;
                var day = Pies.Find(x => x.GetFormattedDays() == clicked.Id);

                if (day != null)
                {
                    // Both pages get a clone, so edits change the grid only after
                    // OnNewProgrammingConfirmed fires.
                    if (_isMobile)
                    {
                        var editPage = new EditClimaDailyProgrammingPortraitPage(
                            _uid,
                            day.Clone(),
                            _temperatureModality);
                        editPage.OnNewProgrammingConfirmed += OnPieProgrammingConfirmed;

                        Navigation.TryPushAsync(editPage);
                    }
                    else
                    {
                        var editPopUp = new EditClimaDailyProgrammingPage(
                            _uid,
                            day.Clone(),
                            _temperatureModality);
                        editPopUp.OnNewProgrammingConfirmed += OnPieProgrammingConfirmed;

                        Navigation.TryPushAsync(editPopUp);
                    }
                }
                // TryPushAsync is not awaited, so the flag is cleared as soon as the push call
                // returns.
                TransitioningToNextPage = false;
            }
        }

        private void ClimaDataChangedCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            
        }

        /// <summary>
        /// Reloads the schedule from Realm and checks that every reloaded day has an equal entry in
        /// WeeklyProgramming. The check runs in that direction only, so extra current days are
        /// ignored. newProg stays empty when nothing differs.
        /// </summary>
        private bool NewProgrammingEqualsOld(out List<DayTimeIntervals> newProg)
        {
            bool isTheSame = true;
            newProg = new List<DayTimeIntervals>();
            var updatedProgramming = GetProgramming();
            foreach (var progToDiscover in updatedProgramming.Programming)
            {
                if (WeeklyProgramming.Programming.Find(x => x.Equals(progToDiscover)) is null)
                    isTheSame = false;
            }

            if (!isTheSame)
                newProg = updatedProgramming.Programming;

            return isTheSame;
        }
        private void InitCmds()
        {
            AcceptCommand = new Command<object>(async _ =>
            {
                // With no pies there is nothing to serialise, so an error popup is shown instead
                // of sending.
                if (Pies == null || Pies.Count == 0)
                {
                    ErrorPopup();
                    
                    return;
                }

                // Ignores repeated taps while a navigation from this page is already running.
                if (TransitioningToNextPage)
                    return;

                TransitioningToNextPage = true;
                // SendData only builds the command. It is handed to the sending page, and this
                // page is then removed so Back does not return to it.
                var action = SendData();
                await Navigation.TryPushAsync(new SendingWeeklyProgrammingPageIrrigation(action));
                Navigation.RemovePage(this);
                TransitioningToNextPage = false;
            });
        }

        private void ErrorPopup()
        {
            // Cancel closes the first ConfirmationPopUp on the stack. Accept pops to the root.
            Command cancelCallBack = new Command(() => MainThread.BeginInvokeOnMainThread(() =>
            {
                var popup = Navigation.NavigationStack?.FirstOrDefault(p => p.GetType() == typeof(ConfirmationPopUp));
                if (popup != null)
                {
                    Navigation.RemovePage(popup);
                }
            }));

            Command acceptCallBack = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
             {
                try
                {
                    await ByMeLib.NavigationManager.NavigationManager.PopToRootAsync("ErrorPopup").ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
            }));
            
            ConfirmationPopUp popUp = new ConfirmationPopUp(cancelCallBack, acceptCallBack, false)
            {
                IsBlurredBackground = true, 
                IsBlurredBgCached = false, PopUpTitle = AppResources.NotificationType_Fault, 
                PopUpText = AppResources.DayListNullError, AcceptButtonVisible = true
            };
            
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Navigation.TryPushAsync(popUp);
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
            });
        }
        /// <summary>
        /// The stored string is split into values, and value index i goes to day i / 72. For
        /// example, values 72 to 143 become day 1. Within a day, slot i covers i*20 to i*20+20. A
        /// missing string yields an empty programming.
        /// </summary>
        private IProgrammable GetProgramming()
        {
            var wList = new ClimaProgrammingData();

            Realm realm = ByMeRealmProvider.GetRealm();
            
            var wPieces = Queries.GetClimaWeeklyProgramming(realm, _uid, _temperatureModality)
                ?.Split(Separators, StringSplitOptions.RemoveEmptyEntries)
                .Select((x, i) => new { Value = x, Index = i / GroupSize }).GroupBy(x => x.Index);
            
            realm.TryDispose();
            
            if (wPieces != null)
            {
                foreach (var wPiece in wPieces)
                {
                    var dayTimeIntervals = new DayTimeIntervals()
                    {
                        Day = (DayOfTheWeek) wPiece.Key
                    };

                    for (int i = 0; i < wPiece.Count(); i++)
                    {
                        var assignValueColorIndex = UIHelper.AssignT1;
                        var start = i * DeltaInterval;
                        var end = start + DeltaInterval;

                        // A numeric value n picks resource colour AssignT{n+1}; for example, "2"
                        // gives AssignT3. A value that does not parse keeps the default AssignT1.
                        if (int.TryParse(wPiece.ElementAt(i).Value, out int assignIndex))
                            assignValueColorIndex = ((Color) Application.Current.Resources[$"AssignT{assignIndex + 1}"]);

                        var startString = start.ToHMins();
                        var endString = end.ToHMins();

                        var timeIntervals = new TimeInterval()
                        {
                            Start = startString,
                            End = endString,
                            Color = assignValueColorIndex.ToSKColor(),
                        };

                        dayTimeIntervals.Intervals.Add(timeIntervals);
                    }

                    wList.Programming.Add(dayTimeIntervals);
                }
            }
            
            return wList;
        }

        /// <summary>
        /// Builds one "[a,b,...]" entry per day, for days 0 to 6 in order, from the first pie
        /// covering that day. Days with no pie are skipped. The entries are wrapped as
        /// "[[...],[...]]" and whitespace is stripped. The result is the reverse of the format
        /// GetProgramming parses.
        /// </summary>
        private ICommand SendData()
        {
            return new Command<object>(_ =>
            {
                Realm realm = ByMeRealmProvider.GetRealm();
                var data = new List<string>();
                for (int i = 0; i < DayOfTheWeek; i++)
                {
                    var currentDay = (DayOfTheWeek) i;
                    var dayInitialization = Pies.FirstOrDefault(x => x.GetListOfDay().Contains(currentDay));
                    var dayCommmandValue = dayInitialization?
                        .Select(slice => MappingColorIndex[slice.Color]).ToList();

                    if (dayCommmandValue is not null)
                    {
                        var stringToAdd = $"[{string.Join(",", dayCommmandValue)}]";
                        data.Add(stringToAdd);
                    }
                }

                string value = Regex.Replace($"[{string.Join(",", data)}]", @"\s+", "");

                var sysFunc = Queries.GetClimaByUid(realm, _uid);
                // Only a command of the matching season type on this clima is used. If none is
                // found, nothing is sent.
                var command = sysFunc.Commands?.FirstOrDefault(x => x.Sfetype == (_temperatureModality == TemperatureModality.Winter
                    ? "SFE_Cmd_HeatProgramWeekly"
                    : "SFE_Cmd_CoolProgramWeekly"));
                if (command != null)
                    ConnectionSetupService.Instance.SendCommand(value, command, sysFunc.GatewayUid);
                
                realm.TryDispose();
            });
        }

        /// <summary>
        /// Raised by the edit page with the edited days. The base class merges them and the grid is
        /// redrawn.
        /// </summary>
        private void OnPieProgrammingConfirmed(object sender, List<DayTimeIntervals> p)
        {
            UpdateProgramming(p);
            PopulateGrid();
        }
    }

    /// <summary>
    /// The list starts empty, so GetProgramming returns a usable, non-null list even when no
    /// schedule is stored.
    /// </summary>
    public class ClimaProgrammingData : IProgrammable
    {
        public List<DayTimeIntervals> Programming { get; set; }
        
        public ClimaProgrammingData()
        {
            Programming = new List<DayTimeIntervals>(); 
        }
    }
}
