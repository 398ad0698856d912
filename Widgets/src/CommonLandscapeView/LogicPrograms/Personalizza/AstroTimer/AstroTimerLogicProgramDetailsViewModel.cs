/*
 * Loads, edits and saves the start and end points of an astronomical timer logic program. The
 * constructor finds the program by uid, reads its ProgramId state and deserializes the matching
 * automation's settings JSON, setting the static LogicProgramId as a side effect. SetOffsetType
 * sets a point's type, description and allowed minute range, and the bound setters pull the offset
 * back inside that range. Save serializes the current values with the same snake_case settings and
 * sends them as the Program command of the automation matched through LogicProgramId, so it
 * depends on GetAstroTimerSettings having run first.
 */
using ByMeLib.Database;
using ByMeLib.DataModel;
using System;
using System.Linq;
using Comm.Common;
using Widgets.ViewModels;
using Newtonsoft.Json;
using Comm.Log;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using Realms;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    public class AstroTimerLogicProgramDetailsViewModel: BaseViewModel, IDisposable
    {
        private AstroTimerPoint _startOffsetType;
        private int _startOffset;
        private string _startOffsetDescription;
        private int _startOffsetMinValue;
        private int _startOffsetMaxValue;
        
        private AstroTimerPoint _endOffsetType;
        private int _endOffset;
        private string _endOffsetDescription;
        private int _endOffsetMinValue;
        private int _endOffsetMaxValue;

        /// <summary>
        /// Sunset and Dawn offsets are limited to plus or minus 480 minutes, and a Duration to 1
        /// through 1440 minutes.
        /// </summary>
        private const int MaxMinutesSunsetDawn = 8 * 60;
        private const int MaxMinutesLength =1440;
        private const int MinMinutesLength = 1;
        
        public AstroTimerPoint StartOffsetType
        {
            get => _startOffsetType;
            set => SetProperty(ref _startOffsetType, value);
        }
        
        public int StartOffset
        {
            get => _startOffset;
            // Only the description is refreshed here, because its wording depends on the sign of
            // the offset.
            set => SetProperty(ref _startOffset, value, () =>
                      {
                          StartOffsetDescription = GetDescription(StartOffset, StartOffsetType);
                      });
        }
        
        public string StartOffsetDescription
        {
            get => _startOffsetDescription;
            set => SetProperty(ref _startOffsetDescription, value);
        }
        
        public int StartOffsetMinValue
        {
            get => _startOffsetMinValue;
            // Changing either bound re-clamps the offset with whatever the other bound holds at
            // that moment. For example, with a Duration offset of 1000, switching to Sunset first
            // sets the minimum to -480, which leaves 1000 inside [-480, 1440]. The maximum then
            // becomes 480, which clamps the offset to 480.
            set => SetProperty(ref _startOffsetMinValue, value, ClampStartOffset);
        }
        
        public int StartOffsetMaxValue
        {
            get => _startOffsetMaxValue;
            set => SetProperty(ref _startOffsetMaxValue, value, ClampStartOffset);
        }

        private void ClampStartOffset()
        {
            StartOffset = StartOffset.Clamp(StartOffsetMinValue, StartOffsetMaxValue);
        }

        public AstroTimerPoint EndOffsetType
        {
            get => _endOffsetType;
            set => SetProperty(ref _endOffsetType, value);
        }
        
        public int EndOffset
        {
            get => _endOffset;
            set => SetProperty(ref _endOffset, value, () =>
                    {
                        EndOffsetDescription = GetDescription(EndOffset, EndOffsetType);
                    });
        }
        
        public string EndOffsetDescription
        {
            get => _endOffsetDescription;
            set => SetProperty(ref _endOffsetDescription, value);
        }
        
        public int EndOffsetMinValue
        {
            get => _endOffsetMinValue;
            set => SetProperty(ref _endOffsetMinValue, value, ClampEndOffset);
        }
        
        public int EndOffsetMaxValue
        {
            get => _endOffsetMaxValue;
            set => SetProperty(ref _endOffsetMaxValue, value, ClampEndOffset);
        }
        
        private void ClampEndOffset()
        {
            EndOffset = EndOffset.Clamp(EndOffsetMinValue, EndOffsetMaxValue);
        }

        public AstroTimerLogicProgramDetailsViewModel(string uid)
        {
            var realm = ByMeRealmProvider.GetRealm();
            
            var sf = realm.GetAstroTimerLogicProgram().FirstOrDefault(sf => sf.Uid.Equals(uid));
            Title = sf?.TryGetLocalizedName();

            
            // In right-to-left languages the name is wrapped in U+202B (right-to-left embedding)
            // and U+202C (pop directional formatting) so that it is laid out in that direction.
            if (Title != null && ByMeLib.Resx.Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                Title = "\u202B" + Title + "\u202C";
            }

            
            var astroTimerSettings = GetAstroTimerSettings(uid, realm);

            if(astroTimerSettings != null)
            {
                // The types are set before the offsets, so the descriptions built when the offsets
                // are assigned already use the loaded points.
                SetOffsetType(false, astroTimerSettings.StartPoint);
                SetOffsetType(true, astroTimerSettings.StopPoint);

                // A value that fails to parse leaves the offset at 0. When the stop point is
                // Duration, the end value is read from DurationValue instead of StopOffset.
                int.TryParse(astroTimerSettings.StartOffset, out var startOffset);
                int.TryParse(astroTimerSettings.StopPoint == AstroTimerPoint.Duration
                                                    ? astroTimerSettings.DurationValue
                                                    : astroTimerSettings.StopOffset, out var endOffset);

                StartOffset = startOffset;
                EndOffset = endOffset;
            }
            
            realm.TryDispose();
        }

        /// <summary>
        /// Snake_case naming maps properties such as StartPoint to start_point, both when reading
        /// the automation state and when building the command in Save.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
                                                                    {
                                                                        ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
                                                                                            {
                                                                                                NamingStrategy = new Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy()
                                                                                            }
                                                                    };
        
        public static AstroTimerSettings GetAstroTimerSettings(string uid, Realm realm)
        {
            // The static LogicProgramId is written here and read later by Save. It is null when
            // the program or its ProgramId state is not found, and in that case the method returns
            // null.
            LogicProgramId = realm.GetAstroTimerLogicProgram().FirstOrDefault(sf => sf.Uid.Equals(uid))?.States.FirstOrDefault(sfe => sfe.Sfetype == LogicProgramState.State_ProgramId)?.Value;
            if(!string.IsNullOrEmpty(LogicProgramId))
            {
                // Among astronomical-timer automations, the first one whose ProgramId state equals
                // LogicProgramId is chosen. The value of its OnOff state is deserialized as the
                // settings.
                return JsonConvert.DeserializeObject<AstroTimerSettings>(realm.GetAutomations()
                                .Where(sf => sf.Sstype == AutomationsRealization.TimerAstronomic)
                                .ToList().Find(sf =>
                                 {
                                     var stateSFData = sf.States.FirstOrDefault(sfe => sfe.Sfetype == LogicProgramState.State_ProgramId);
                                     return stateSFData != null && LogicProgramId != null && stateSFData.Value == LogicProgramId;

                                 })?.States?.FirstOrDefault(sfe => sfe.Sfetype == AutomationState.SS_Automation_TimerAstronomic.OnOff)?.Value, _settings);
            }

            return null;
        }
        
        public static string LogicProgramId { get; set; }

        private string GetDescription(int offset, AstroTimerPoint type)
        {
            // For an offset of -30 with Sunset, the result is the white "before" text followed by
            // the yellow lowercase "sunset" and a newline. An offset of 0 also reads as "before".
            // Duration shows only the white Duration label.
            return type == AstroTimerPoint.Duration
                       ? $"{Colors.HtmlWhiteFont(ByMeLib.Resx.AppResources.Duration)}"
                       : $"{Colors.HtmlWhiteFont(offset > 0 ? ByMeLib.Resx.AppResources.AstroTimerAfter : ByMeLib.Resx.AppResources.AstroTimerBefore)}" +
                         $" {Colors.HtmlYellowFont(type.Localize().ToLower())}\n";
        }
        
        /// <summary>
        /// The isOffCondition argument selects the end point when true and the start point when
        /// false. Type and description are assigned before the switch, so they change even on the
        /// Duration-as-start branch that returns early.
        /// </summary>
        public void SetOffsetType(bool isOffCondition, AstroTimerPoint point)
        {
            if (isOffCondition)
            {
                EndOffsetType = point;
                EndOffsetDescription = GetDescription(EndOffset, EndOffsetType);
            }
            else
            {
                StartOffsetType = point;
                StartOffsetDescription = GetDescription(StartOffset, StartOffsetType);
            }

            switch (point)
            {
                case AstroTimerPoint.Sunset:
                case AstroTimerPoint.Dawn:
                    if (isOffCondition)
                    {
                        // Setting the minimum first and then the maximum triggers a clamp after
                        // each step, as described on the bound setters.
                        EndOffsetMinValue = -MaxMinutesSunsetDawn;
                        EndOffsetMaxValue = MaxMinutesSunsetDawn;
                    }
                    else 
                    {
                        StartOffsetMinValue = -MaxMinutesSunsetDawn;
                        StartOffsetMaxValue = MaxMinutesSunsetDawn;
                    }

                    return;
                case AstroTimerPoint.Duration:
                    if (!isOffCondition)
                    {
                        // Duration is valid only as an end point, so this path logs the error and
                        // leaves the start bounds as they were.
                        LogBroker.Instance.TraceError("Cannot set type to Duration when on condition!");
                        return;
                    }
                   
                    EndOffsetMinValue = MinMinutesLength;
                    EndOffsetMaxValue = MaxMinutesLength;

                    // The explicit clamp keeps the offset within 1 through 1440 even if the bound
                    // setters leave the range as it was.
                    EndOffset = EndOffset.Clamp(EndOffsetMinValue, EndOffsetMaxValue);
                    
                    return;
                    
                default:
                    throw new ArgumentOutOfRangeException(nameof(point), point, null);
            }
        }
        
        public void Save()
        {
            // Only one of DurationValue and StopOffset carries EndOffset, and the other is "0".
            // For example, Duration with an EndOffset of 90 gives duration_value "90" and
            // stop_offset "0".
            var json = JsonConvert.SerializeObject(new AstroTimerSettings
                                                {
                                                    StartPoint = StartOffsetType,
                                                    StopPoint = EndOffsetType,
                                                    DurationValue = EndOffsetType == AstroTimerPoint.Duration ? EndOffset.ToString() : "0",
                                                    StopOffset = EndOffsetType != AstroTimerPoint.Duration ? EndOffset.ToString() : "0",
                                                    StartOffset = StartOffset.ToString()
                                                }, _settings);
            
            var realm = ByMeRealmProvider.GetRealm();

            // This uses the same matching rule as GetAstroTimerSettings, keyed on the static
            // LogicProgramId.
            var sf = realm.GetAutomations()
                                    .Where(sf => sf.Sstype == AutomationsRealization.TimerAstronomic)
                                    .ToList()
                                    .Where(sf =>
                                            {
                                                var stateSFData = sf.States.FirstOrDefault(sfe => sfe.Sfetype == LogicProgramState.State_ProgramId);
                                                return stateSFData != null && LogicProgramId != null && stateSFData.Value == LogicProgramId;
                                            })
                                    .FirstOrDefault();
            
            var sfe = sf?.Commands?.FirstOrDefault(sfe => sfe.Sfetype == AutomationsCmd.SS_Automation_TimerAstronomic.Program);

            if (sfe != null)
            {
                // The JSON goes to the automation's own gateway through its Program command.
                ConnectionSetupService.Instance.SendCommand(json, sfe, sf.GatewayUid);
            }
            else
            {
                Comm.Log.LogBroker.Instance.TraceDebug("Cannot sent command.. SFE_Cmd_AstronomicProgramSettings is not available.");
            }

            realm.TryDispose();
        }
        
        public void Dispose()
        {
        }
    }
}
