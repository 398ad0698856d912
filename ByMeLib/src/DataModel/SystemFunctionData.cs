/*
 * Holds one system function record that lives either as a plain object or inside a Realm database,
 * and derives a display state and a category from it. Each stored property reads and writes its
 * private backing field while the object is unmanaged, and goes through GetValue or SetValue once
 * IsManaged is true. The nested RealmHelper moves the backing-field values into the database when
 * the object is added. State takes a snapshot of States and runs a chain of checks keyed on Sftype
 * and Sstype, each finding an entry by Sfetype and mapping its Value to an ItemsState. Category
 * maps the same two strings to an ItemsCategory through a switch and two helper methods.
 */
using ByMeLib.ExtensionsAndUtils;
using ExpressMapper.Extensions;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ByMeLib.DataModel
{
    [Preserve (AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class SystemFunctionData : Realms.RealmObject, ISystemFunctionData, ISystemFunction, IPlantObject, IComparable<ISystemFunction>, ILocalizeable
    {
        /// <summary>
        /// Backing fields hold the values only while the object is unmanaged. After it is added to
        /// a Realm, the getters below ignore them and read the database, and
        /// RealmHelper.CopyToRealm copies them across at that moment.
        /// </summary>
        private string _uid;
        private int _idsf;
        private string _sftype;
        private string _sstype;
        private string _name;
        private string _dictKey;
        private int? _idAmbient;
        private string _uuidGateway;
        /// <summary>
        /// An integer that State casts straight to ItemsState for badge readers, the listed
        /// actuator subtypes and key buttons, so stored values must follow that enum's numbering.
        /// </summary>
        private int _isActive;
        private ActionCommand _lastCommand;

        [PrimaryKey]
        [Preserve]
        [WovenProperty]
        public string Uid
        {
            get
            {
                // A managed object reads the primary key from the database; an unmanaged one
                // returns the field, which stays null until set.
                if (IsManaged)
                {
                    return (string)GetValue(nameof(Uid));
                }

                return _uid;
            }
            set
            {
                // An unmanaged object stores the value and raises the change event itself. A
                // managed one goes through SetValueUnique, the primary-key path, rather than the
                // SetValue call every other property uses.
                if (!IsManaged)
                {
                    _uid = value;
                    RaisePropertyChanged(nameof(Uid));
                    return;
                }

                SetValueUnique(nameof(Uid), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public int Idsf
        {
            get
            {
                // Same managed and unmanaged split as Uid, with an unmanaged default of 0.
                if (IsManaged)
                {
                    return (int)GetValue(nameof(Idsf));
                }

                return _idsf;
            }
            set
            {
                if (!IsManaged)
                {
                    _idsf = value;
                    RaisePropertyChanged(nameof(Idsf));
                    return;
                }

                SetValue(nameof(Idsf), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public string Sftype
        {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue(nameof(Sftype));
                }

                return _sftype;
            }
            set
            {
                if (!IsManaged)
                {
                    _sftype = value;
                    RaisePropertyChanged(nameof(Sftype));
                    return;
                }

                SetValue(nameof(Sftype), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public string Sstype
        {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue(nameof(Sstype));
                }

                return _sstype;
            }
            set
            {
                if (!IsManaged)
                {
                    _sstype = value;
                    RaisePropertyChanged(nameof(Sstype));
                    return;
                }

                SetValue(nameof(Sstype), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public string Name
        {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue(nameof(Name));
                }

                return _name;
            }
            set
            {
                if (!IsManaged)
                {
                    _name = value;
                    RaisePropertyChanged(nameof(Name));
                    return;
                }

                SetValue(nameof(Name), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public string DictKey
        {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue(nameof(DictKey));
                }

                return _dictKey;
            }
            set
            {
                if (!IsManaged)
                {
                    _dictKey = value;
                    RaisePropertyChanged(nameof(DictKey));
                    return;
                }

                SetValue(nameof(DictKey), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public int? IdAmbient
        {
            get
            {
                // Nullable, so an unmanaged object reports null until set; CopyToRealm writes it
                // without the skipDefaults check.
                if (IsManaged)
                {
                    return (int?)GetValue(nameof(IdAmbient));
                }

                return _idAmbient;
            }
            set
            {
                if (!IsManaged)
                {
                    _idAmbient = value;
                    RaisePropertyChanged(nameof(IdAmbient));
                    return;
                }

                SetValue(nameof(IdAmbient), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public string UuidGateway
        {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue(nameof(UuidGateway));
                }

                return _uuidGateway;
            }
            set
            {
                if (!IsManaged)
                {
                    _uuidGateway = value;
                    RaisePropertyChanged(nameof(UuidGateway));
                    return;
                }

                SetValue(nameof(UuidGateway), value);
            }
        }

        /// <summary>
        /// Lazily created by the States getter and set back to null in CopyToRealm, so the next
        /// read picks up the database-backed list.
        /// </summary>
        private IList<StateSFData> _states;

        [Preserve]
        [WovenProperty]
        public IList<StateSFData> States
        {
            get
            {
                // The first read decides which list is cached. A managed object gets the database
                // list, and an unmanaged one gets a new empty List that later additions go into.
                // The cached reference is kept until something sets the field back to null.
                if (_states == null)
                {
                    if (IsManaged)
                    {
                        _states = GetListValue<StateSFData>(nameof(States));
                    }
                    else
                    {
                        _states = new List<StateSFData>();
                    }
                }

                return _states;
            }
        }

        /// <summary>
        /// Same lazy caching as States; the copy constructor fills this field directly.
        /// </summary>
        private IList<ActionCommand> _commands;

        [Preserve]
        [WovenProperty]
        public IList<ActionCommand> Commands
        {
            get
            {
                if (_commands == null)
                {
                    if (IsManaged)
                    {
                        _commands = GetListValue<ActionCommand>(nameof(Commands));
                    }
                    else
                    {
                        _commands = new List<ActionCommand>();
                    }
                }

                return _commands;
            }
        }

        [Preserve]
        [WovenProperty]
        public int IsActive
        {
            get
            {
                if (IsManaged)
                {
                    return (int)GetValue(nameof(IsActive));
                }

                return _isActive;
            }
            set
            {
                if (!IsManaged)
                {
                    _isActive = value;
                    RaisePropertyChanged(nameof(IsActive));
                    return;
                }

                SetValue(nameof(IsActive), value);
            }
        }

        [Preserve]
        [WovenProperty]
        public ActionCommand LastCommand
        {
            get
            {
                // The managed value comes back as RealmObjectBase and is cast to ActionCommand;
                // null means no command is linked.
                if (IsManaged)
                {
                    return (ActionCommand)(RealmObjectBase)GetValue(nameof(LastCommand));
                }

                return _lastCommand;
            }
            set
            {
                if (!IsManaged)
                {
                    _lastCommand = value;
                    RaisePropertyChanged(nameof(LastCommand));
                    return;
                }

                // Passed as RealmObjectBase so the database stores a link to the command object;
                // CopyToRealm adds that command to the Realm before this setter runs.
                SetValue(nameof(LastCommand), (RealmObjectBase)value);
            }
        }

        /// <summary>
        /// Fixed at false. Assignments are accepted and discarded, so no instance ever reports a
        /// forward level to pop.
        /// </summary>
        public bool PopForwardLevel
        {
            get => false;
            set { }
        }

        public Constants.ItemsState State
        {
            get
            {
                // Starts at NotActive and lets each matching block below overwrite it. The blocks
                // are separate if statements, so a later match wins, and several of them return
                // early.
                Constants.ItemsState state = Constants.ItemsState.NotActive;

                // Copying States into a List gives one snapshot for every lookup below and makes
                // List.Find available.
                List<StateSFData> stateSF = new List<StateSFData>(States);

                // Any exception inside, such as a null Value being lowered, ends the checks and
                // returns the state reached so far. The finally block runs on every exit path,
                // early returns included.
                try
                {
                    StateSFData itemState;


                    // Only the first SFE_State_OnOff entry counts. Both sides are lowered, so a
                    // Value of "ON" or "on" gives Active and anything else gives NotActive. With
                    // no entry the state stays NotActive.
                    if ("SF_Light".Equals(Sftype))
                    {
                        itemState = stateSF.FirstOrDefault(delegate (StateSFData item) {
                            return ("SFE_State_OnOff".Equals(item.Sfetype));
                        });

                        if (itemState != null)
                        {
                            state = ("On".ToLower().Equals(itemState.Value.ToLower()) ? Constants.ItemsState.Active : Constants.ItemsState.NotActive);
                        }
                    }

                    //SF_Automation state
                    if ("SF_Automation".Equals(Sftype))
                    {
                        // Same OnOff rule as lights, applied to automation functions.
                        itemState = stateSF.FirstOrDefault(delegate (StateSFData item) {
                            return ("SFE_State_OnOff".Equals(item.Sfetype));
                        });

                        if (itemState != null)
                        {
                            state = ("On".ToLower().Equals(itemState.Value.ToLower()) ? Constants.ItemsState.Active : Constants.ItemsState.NotActive);
                        }
                    }

                    // Here the enable entry must read exactly "1"; lowering does not change
                    // digits, so "0", "true" or an empty string all give NotActive.
                    if (Sftype == "SF_AwmSettings")
                    {
                        itemState = stateSF.FirstOrDefault(delegate (StateSFData awmState) {
                            return (awmState.Sfetype == "SFE_AwmEnable");
                        });

                        if (itemState != null)
                        {
                            state = ("1".Equals(itemState.Value.ToLower()) ? Constants.ItemsState.Active : Constants.ItemsState.NotActive);
                        }
                    }


                    // Same "1" test, read from the SFE_FlagDND entry.
                    if (Sftype == "SF_FlagDND")
                    {
                        itemState = stateSF.FirstOrDefault(delegate (StateSFData awmState) {
                            return (awmState.Sfetype == "SFE_FlagDND");
                        });

                        if (itemState != null)
                        {
                            state = ("1".Equals(itemState.Value.ToLower()) ? Constants.ItemsState.Active : Constants.ItemsState.NotActive);
                        }
                    }

                    // Shutter state combines the number in SFE_State_Shutter with an optional
                    // SFE_State_ShutterWithoutPosition entry that is checked afterwards.
                    if ("SF_Shutter".Equals(Sftype))
                    {
                        StateSFData position = stateSF.FirstOrDefault(delegate (StateSFData s) { return ("SFE_State_Shutter".Equals(s.Sfetype)); });
                        if (position != null)
                        {
                            string val = position.Value;
                            if (!string.IsNullOrEmpty(val))
                            {
                                // Takes the first run of digits, so "Position 40 Change" yields
                                // "40". A value with no digits yields an empty string, which
                                // int.Parse rejects with a FormatException caught just below,
                                // leaving the state unchanged.
                                string extractedNumber = System.Text.RegularExpressions.Regex.Match(val, @"\d+").Value;
                                try
                                {
                                    // A digit run too large for int throws OverflowException
                                    // instead. This inner catch does not take it, so the outer
                                    // catch ends the whole evaluation.
                                    int numberOfPosition = int.Parse(extractedNumber);
                                    // A value containing "Change" marks movement, which turns a
                                    // resting end position into Active.
                                    bool movingString = val.Contains("Change");

                                    // For these two subtypes 100 is the resting end: 40 gives
                                    // Active, 100 with "Change" gives Active, and a plain 100
                                    // stays NotActive. Every other subtype rests at 0, so 0 needs
                                    // "Change" to count as Active and any higher number is Active.
                                    if ("SS_Shutter_SlatPosition".Equals(Sstype) || "SS_Shutter_Position".Equals(Sstype))
                                    {
                                        if (numberOfPosition < 100 || (numberOfPosition == 100 && movingString))
                                        {
                                            state = Constants.ItemsState.Active;
                                        }
                                    }
                                    else
                                    {
                                        if (numberOfPosition > 0 || (numberOfPosition == 0 && movingString))
                                        {
                                            state = Constants.ItemsState.Active;
                                        }
                                    }
                                }
                                catch (FormatException ex)
                                {
                                    Comm.Common.Utils.TraceException(ex);
                                }
                            }
                        }

                        // Checked after the position, so an exact "Moving" value forces Active
                        // even when the position left NotActive; other values keep the position
                        // result.
                        StateSFData lastCommand = stateSF.FirstOrDefault(delegate (StateSFData s) { return ("SFE_State_ShutterWithoutPosition".Equals(s.Sfetype)); });

                        if (lastCommand != null)
                        {
                            string val = lastCommand.Value;
                            if (!string.IsNullOrEmpty(val) && val.Equals("Moving"))
                            {
                                state = Constants.ItemsState.Active;
                            }
                        }
                    }

                    if ("SF_Area".Equals(Sftype))
                    {
                        // Starts from NotActive. An SFE_State_Insert value of exactly "Dis" keeps
                        // it NotActive, and any other value, empty included, makes it Active
                        // before the alarm checks refine it.
                        state = Constants.ItemsState.NotActive;
                        StateSFData activate = stateSF.Find(item => "SFE_State_Insert".Equals(item.Sfetype));
                        if (activate != null)
                        {
                            state = "Dis".Equals(activate.Value) ? Constants.ItemsState.NotActive : Constants.ItemsState.Active;
                        }
                        // The two alarm generations use different status entries and different
                        // matching. The SELDATIX2 branch matches substrings and keeps the Active or
                        // NotActive distinction for memory. The other branch matches the whole
                        // value and always gives AlarmMemory.
                        if (ByMeLibUtils.IsSeldatix2InPlant())
                        {
                            StateSFData alarmStatus2GenSELDATIX = stateSF.Find(item => "SFE_State_AreaStatus".Equals(item.Sfetype));

                            if (alarmStatus2GenSELDATIX != null)
                            {
                                // Burglar or Technical anywhere in the value outranks Memory, so a
                                // value holding both words gives Alarm.
                                if (alarmStatus2GenSELDATIX.Value.Contains("Burglar") || alarmStatus2GenSELDATIX.Value.Contains("Technical"))
                                {
                                    state = Constants.ItemsState.Alarm;
                                }
                                else if (alarmStatus2GenSELDATIX.Value.Contains("Memory"))
                                {
                                    // Memory keeps the insert result: Active becomes AlarmMemory
                                    // and NotActive becomes AlarmMemoryNotActive.
                                    state = state == Constants.ItemsState.Active ? Constants.ItemsState.AlarmMemory : Constants.ItemsState.AlarmMemoryNotActive;

                                }
                            }
                        }
                        else
                        {
                            StateSFData alarmStatus = stateSF.Find(item => "SFE_State_Status".Equals(item.Sfetype));

                            if (alarmStatus != null)
                            {
                                if ("Alarm".Equals(alarmStatus.Value, StringComparison.OrdinalIgnoreCase))
                                {

                                    state = Constants.ItemsState.Alarm;
                                }
                                else if ("memory".Equals(alarmStatus.Value.ToLower()))
                                {
                                    state = Constants.ItemsState.AlarmMemory;
                                }
                            }
                        }
                    }

                    if ("SF_Clima".Equals(Sftype))
                    {
                        // The entry that carries the output depends on the subtype. The cft
                        // subtypes read SFE_State_OnOff, the interface contact reads
                        // SFE_State_Output, and every other subtype reads SFE_State_OutStatus.
                        bool cft = Sstype == "SS_Clima_Mitsubishi" || Sstype == "SS_Clima_MitsubishiNoFan"
                            || Sstype == "SS_Clima_LG" || Sstype == "SS_Clima_Daikin" || Sstype == "SS_Clima_DaikinVRV";

                        bool cci = Sstype == "SS_Clima_InterfaceContact"; // clima interface contact

                        StateSFData outputSF;

                        if (cft)
                        {
                            outputSF = stateSF.Find(item => "SFE_State_OnOff".Equals(item.Sfetype));
                        }
                        else if (cci)
                        {
                            outputSF = stateSF.Find(item => "SFE_State_Output".Equals(item.Sfetype));
                        }
                        else
                        {
                            outputSF = stateSF.Find(item => "SFE_State_OutStatus".Equals(item.Sfetype));
                        }

                        // A missing entry counts as enabled here. Only an entry found with Enable
                        // false returns NotAvailable at once.
                        if (!(outputSF?.Enable ?? true))
                        {
                            return Constants.ItemsState.NotAvailable;
                        }

                        if (outputSF != null)
                        {
                            // Case-sensitive test: only "Off" gives NotActive. "off" or any other
                            // value gives Alarm for the interface contact and Active for the rest.
                            if ("Off".Equals(outputSF.Value))
                            {
                                state = Constants.ItemsState.NotActive;
                            }
                            else if (cci)
                            {
                                state = Constants.ItemsState.Alarm;
                            }
                            else
                            {
                                state = Constants.ItemsState.Active;
                            }
                        }
                    }

                    //SF_Audio
                    if ("SF_Audio".Equals(Sftype))
                    {
                        // A missing entry falls back to "0", which is not "On", so the result is
                        // NotActive; this branch always returns and skips the later blocks.
                        var returnState = stateSF.FirstOrDefault(item => "SFE_State_OnOff".Equals(item.Sfetype))?.Value ?? "0";
                        return returnState == "On" ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                    }

                    //SF_Access
                    if ("SF_Access".Equals(Sftype))
                    {
                        // Every subtype except the badge reader returns directly from its branch.
                        if ("SS_Access_InterfaceContact".Equals(Sstype))
                        {
                            // No fallback here: a missing entry gives null, which is not "Open",
                            // so the result is NotActive.
                            var returnState = stateSF.FirstOrDefault(item => "SFE_State_Access".Equals(item.Sfetype))?.Value;
                            return returnState == "Open" ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                        }
                        else if ("SS_Access_PresenceDetector".Equals(Sstype))
                        {
                            var returnState = stateSF.FirstOrDefault(item => "SFE_State_Presence".Equals(item.Sfetype))?.Value ?? "NotDetected";
                            return returnState == "Detected" ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                        }
                        else if ("SS_Access_RadarDetector".Equals(Sstype))
                        {
                            var returnStatePresenceType = stateSF.Find(item => "SFE_State_PresenceType".Equals(item.Sfetype))?.Value;
                            var returnStateCrowding = stateSF.Find(item => "SFE_State_Crowding".Equals(item.Sfetype))?.Value;

                            // Either entry can activate: Crowding "True", or a presence type of
                            // "Moving" or "Standing". A missing entry yields null and counts as
                            // false, so with both missing the result is NotActive.
                            return returnStateCrowding?.Equals("True") == true || returnStatePresenceType?.Equals("Moving") == true || returnStatePresenceType?.Equals("Standing") == true ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                        }
                        else if ("SS_Access_BadgeReader".Equals(Sstype))
                        {
                            // The stored integer is cast to ItemsState with no range check, and
                            // evaluation carries on to the later blocks.
                            state = (Constants.ItemsState)IsActive;
                        }
                        else
                        {
                            var returnState = stateSF.FirstOrDefault(item => "SFE_State_OnOff".Equals(item.Sfetype))?.Value ?? "Off";
                            return returnState == "On" ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                        }
                    }

                    //SF_LogicProgram, SF_AstroTimerLogicProgram, SF_CalendarTimerLogicProgram
                    if (("SF_LogicProgram".Equals(Sftype)
                            || "SF_AstroTimerLogicProgram".Equals(Sftype)
                            || "SF_CalendarTimerLogicProgram".Equals(Sftype))
                            && ("SF_LogicProgram".Equals(Sftype) && "SS_LogicProgram_MainProgram".Equals(Sstype) || !"SF_LogicProgram".Equals(Sftype)))
                    {
                        // The condition above admits SF_LogicProgram only with the
                        // SS_LogicProgram_MainProgram subtype, while the astro and calendar timer
                        // types pass with any subtype. For example, SF_LogicProgram with another
                        // subtype skips this block and stays NotActive.
                        var returnState = stateSF.FirstOrDefault(item => "SFE_State_Program".Equals(item.Sfetype));

                        // As with clima, only an entry found with Enable false gives NotAvailable;
                        // a missing entry leaves NotActive.
                        if (!(returnState?.Enable ?? true))
                        {
                            return Constants.ItemsState.NotAvailable;
                        }

                        if (returnState != null)
                        {
                            state = "Running".Equals(returnState.Value) ? Constants.ItemsState.Active : Constants.ItemsState.NotActive;
                        }
                    }

                    //SF_Sensor
                    if ("SF_Sensor".Equals(Sftype))
                    {
                        // The sensor result comes entirely from the AlarmActive value SensorData
                        // produces for this instance.
                        SFUtils.SensorData r = new SFUtils.SensorData(this);
                        state = r.AlarmActive;
                    }

                    if ("SF_Irrigation".Equals(Sftype))
                    {
                        // Only an SFE_State_ActiveZone value of exactly "0" gives NotActive. A
                        // missing entry or any other value, such as "2", gives Active.
                        var stateSFZone = stateSF.FirstOrDefault(delegate (StateSFData s) { return (s.Sfetype == "SFE_State_ActiveZone"); });
                        state = stateSFZone != null && stateSFZone.Value.Equals("0") ? Constants.ItemsState.NotActive : Constants.ItemsState.Active;
                    }
                    else if ("SF_IrrigationLogicProgram".Equals(Sftype))
                    {
                        // Irrigation programs stay NotActive whatever their entries hold.
                        state = Constants.ItemsState.NotActive;
                    }

                    // This last check overrides every earlier result. The listed actuator
                    // subtypes, matched on Sstype whatever the Sftype, and every SF_Key_Button
                    // take the cast IsActive value.
                    if (
                          "SS_Actuator_Light_2F".Equals(Sstype)
                          || "SS_Actuator_Access_2F".Equals(Sstype)
                          || "SS_Actuator_Automation_2F".Equals(Sstype)
                          || "SS_Actuator_Light_Sip".Equals(Sstype)
                          || "SS_Actuator_Access_Sip".Equals(Sstype)
                          || "SS_Actuator_Automation_Sip".Equals(Sstype)
                          || "SF_Key_Button".Equals(Sftype)
                       )
                    {
                        state = (Constants.ItemsState)IsActive;
                    }
                }
                catch (Exception ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                }
                finally
                {
                    stateSF.TryDispose();
                }

                return state;
            }
        }

        /// <summary>
        /// Parameterless constructor used by RealmHelper.CreateInstance; the object starts
        /// unmanaged with every field at its default.
        /// </summary>
        [Preserve]
        public SystemFunctionData() : base()
        {

        }

        /// <summary>
        /// Builds an unmanaged object, so each scalar setter takes the unmanaged path, writes its
        /// backing field and raises a change event. The lists are mapped with ExpressMapper
        /// straight into the backing fields, so the States and Commands getters return them instead
        /// of creating empty lists.
        /// </summary>
        public SystemFunctionData(SystemFunctionData sfd)
        {
            Uid = sfd.Uid;
            Idsf = sfd.Idsf;
            Sftype = sfd.Sftype;
            Sstype = sfd.Sstype;
            Name = sfd.Name;

            DictKey = sfd.DictKey;

            IdAmbient = sfd.IdAmbient;

            UuidGateway = sfd.UuidGateway;

            _states = ExpressmapperExtensions.Map<IList<StateSFData>, IList<StateSFData>>(sfd.States);
            _commands = ExpressmapperExtensions.Map<IList<ActionCommand>, IList<ActionCommand>>(sfd.Commands);
        }

        public Constants.ItemsCategory Category
        {
            get
            {
                // Guards run in order. A null or empty Sstype gives NotImplemented before anything
                // else, which keeps IsKnxDevice and the Sstype.Equals call under SF_Automation
                // from meeting null.
                if (string.IsNullOrEmpty(Sstype))
                {
                    return Constants.ItemsCategory.NotImplemented;
                }

                // A subtype containing "synoptic" wins over any Sftype, so it is checked before
                // the switch.
                if (IsKnxDevice)
                {
                    return Constants.ItemsCategory.KnxDevice;
                }

                switch (Sftype)
                {
                    case "SF_Light":
                        return Constants.ItemsCategory.Luci;
                    case "SF_Shutter":
                        return Constants.ItemsCategory.Tapparelle;
                    case "SF_Area":
                        return Constants.ItemsCategory.Area;
                    case "SF_SaiPlant":
                        // Only the two all-areas subtypes count; any other SF_SaiPlant subtype is
                        // NotImplemented.
                        return "SS_SaiPlant_All".Equals(Sstype) || "SS_SaiPlant_All_Seldatix2".Equals(Sstype)
                            ? Constants.ItemsCategory.AllAreas
                            : Constants.ItemsCategory.NotImplemented;
                    case "SF_Clima":

                        return GetSystemFunctionClimaRealization();

                    // SF da inserire in categoria LogicProgram
                    case "SF_LogicProgram":
                    // The calendar timer shares the LogicProgram category, while the astro timer
                    // gets its own.
                    case "SF_CalendarTimerLogicProgram":
                        return Constants.ItemsCategory.LogicProgram;
                    case "SF_AstroTimerLogicProgram":
                        return Constants.ItemsCategory.AstroTimerLogicProgram;
                    case "SF_Actuator":
                        return Constants.ItemsCategory.ActuatorsVG2F;
                    case "SF_Call":
                        return Constants.ItemsCategory.CallParams;
                    case "SF_Key_Button":
                        return Constants.ItemsCategory.KeyActuator;
                    case "SF_Audio":
                        return "SS_Audio_Zone".Equals(Sstype)
                            ? Constants.ItemsCategory.Multimedia
                            : Constants.ItemsCategory.NotImplemented;
                    case "SF_Access":
                        return Constants.ItemsCategory.AccessDoor;
                    case "SF_OutputControl":
                        return Constants.ItemsCategory.OutputControl;
                    case "SF_Irrigation":
                        return Constants.ItemsCategory.Irrigator;
                    case "SF_IrrigationLogicProgram":
                        return Constants.ItemsCategory.IrrigationLogicPrograms;
                    case "SF_Automation":
                        //automazione di allarme
                        return !Sstype.Equals("SS_Automation_TechnicalAlarm")
                            ? Constants.ItemsCategory.Automation
                            : Constants.ItemsCategory.NotImplemented;
                    case "SF_Telemetry":
                        return Constants.ItemsCategory.TelemetriaTermostato;
                    case "SF_TelemetryGas":
                        return Constants.ItemsCategory.AggregatoreGas;
                    case "SF_TelemetryWater":
                        return Constants.ItemsCategory.AggregatoreAcqua;
                    case "SF_VocalAssistant_Config":
                        return Constants.ItemsCategory.MelvetoVocalAssistant;
                    case "SF_Thermostat_Config":
                        return Constants.ItemsCategory.MelvetoSmartThermostat;
                    default:
                        // Types not named above go to GetOthersCategory, which also looks at
                        // Sstype.
                        return GetOthersCategory();
                }
            }
        }

        /// <summary>
        /// The Sstype test comes first, so SS_Energy_Load gives Load for any Sftype that reaches
        /// here, ahead of the flag and greeting checks.
        /// </summary>
        private Constants.ItemsCategory GetOthersCategory()
        {
            if ("SS_Energy_Load".Equals(Sstype))
            {
                return Constants.ItemsCategory.Load;
            }
            else if ("SF_FlagDND".Equals(Sftype))
            {
                return Constants.ItemsCategory.AbsentModeCategory;
            }
            else if ("SF_AwmSettings".Equals(Sftype))
            {
                return Constants.ItemsCategory.EnableGreetingsMessageCategory;
            }

            return Constants.ItemsCategory.NotImplemented;
        }

        /// <summary>
        /// Exact, case-sensitive matches on Sstype, where subtypes listed together share a
        /// category. Any clima subtype not listed gives NotImplemented.
        /// </summary>
        private Constants.ItemsCategory GetSystemFunctionClimaRealization()
        {
            //clima zone
            if (Sstype == "SS_Clima_Zone" || Sstype == "SS_Clima_Control")
            {
                return Constants.ItemsCategory.ClimaControl;
            }

            //clima Mitsubishi
            if (Sstype == "SS_Clima_Mitsubishi" || Sstype == "SS_Clima_MitsubishiNoFan")
            {
                return Constants.ItemsCategory.ClimaMitsubishi;
            }
            //clima LG
            else if (Sstype == "SS_Clima_LG")
            {
                return Constants.ItemsCategory.ClimaLG;
            }
            //clima Daikin
            else if (Sstype == "SS_Clima_Daikin" || Sstype == "SS_Clima_DaikinVRV")
            {
                return Constants.ItemsCategory.ClimaDaikin;
            }

            //clima main temperature
            else if (Sstype == "SS_Clima_Temperature")
            {
                return Constants.ItemsCategory.ClimaTemperature;
            }
            //clima main humidity
            else if (Sstype == "SS_Clima_Humidity")
            {
                return Constants.ItemsCategory.ClimaHumidity;
            }
            //clima main rain amount
            else if (Sstype == "SS_Clima_RainAmount")
            {
                return Constants.ItemsCategory.ClimaRainAmount;
            }
            //clima main wind speed
            else if (Sstype == "SS_Clima_WindSpeed")
            {
                return Constants.ItemsCategory.ClimaWindSpeed;
            }
            //clima main pressure
            else if (Sstype == "SS_Clima_Pressure")
            {
                return Constants.ItemsCategory.ClimaPressure;
            }
            else if (Sstype == "SS_Clima_InterfaceContact")
            {
                return Constants.ItemsCategory.ClimaInterfaceContact;
            }

            return Constants.ItemsCategory.NotImplemented;
        }

        public bool IsKnxDevice
        {
            get
            {
                // Case-insensitive substring test, so "SS_SYNOPTIC_X" and "xsynopticx" both count.
                // A null Sstype throws here, which Category avoids with its empty check.
                return Sstype.IndexOf("synoptic", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        public string GatewayUid { get => UuidGateway; }

        public string Id
        {
            get
            {
                // Decimal text of Idsf, so 42 becomes "42".
                return Idsf.ToString();
            }
        }

        public string SubCategory
        {
            get
            {
                return Sstype;
            }
        }

        /// <summary>
        /// Reading the list of a deleted or invalidated managed object throws
        /// RealmInvalidObjectException. The exception is logged and a fresh empty list is returned,
        /// which is kept nowhere, so additions to it are lost.
        /// </summary>
        IList<ActionCommand> ISystemFunction.Commands
        {
            get
            {
                try
                {
                    return Commands;
                }
                catch (Realms.Exceptions.RealmInvalidObjectException ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                    return new List<ActionCommand>();
                }

            }
        }

        /// <summary>
        /// Same fallback as Commands, with a new empty list on each failed read.
        /// </summary>
        IList<StateSFData> ISystemFunction.States
        {
            get
            {
                try
                {
                    return States;
                }
                catch (Realms.Exceptions.RealmInvalidObjectException ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                    return new List<StateSFData>();
                }

            }
        }

        public int CompareTo(ISystemFunction other)
        {
            // Differing Uid values give -1 and equal ones give 0; a positive result never occurs.
            return Uid != other.Uid ? -1 : 0;
        }

        /// <summary>
        /// Supplies Realm with this type's hooks: creating blank instances, copying an unmanaged
        /// object's fields into the database when it is added, and reporting its primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public Realms.RealmObjectBase CreateInstance()
            {
                return new SystemFunctionData();
            }

            [Preserve]
            public void CopyToRealm(Realms.RealmObjectBase instance, bool update, bool skipDefaults)
            {
                // Runs once the instance is managed, so each setter below takes the SetValue path
                // and the values come from the backing fields filled while unmanaged. With
                // skipDefaults set, fields still at their default, such as Idsf 0 or a null Name,
                // are not written.
                var typedInstance = (SystemFunctionData)instance;
                if (!skipDefaults || typedInstance._idsf != default(int))
                {
                    typedInstance.Idsf = typedInstance._idsf;
                }

                if (!skipDefaults || typedInstance._sftype != default(string))
                {
                    typedInstance.Sftype = typedInstance._sftype;
                }

                if (!skipDefaults || typedInstance._sstype != default(string))
                {
                    typedInstance.Sstype = typedInstance._sstype;
                }

                if (!skipDefaults || typedInstance._name != default(string))
                {
                    typedInstance.Name = typedInstance._name;
                }

                if (!skipDefaults || typedInstance._dictKey != default(string))
                {
                    typedInstance.DictKey = typedInstance._dictKey;
                }

                // No skipDefaults guard, so IdAmbient is always written, null included.
                typedInstance.IdAmbient = typedInstance._idAmbient;

                if (!skipDefaults || typedInstance._uuidGateway != default(string))
                {
                    typedInstance.UuidGateway = typedInstance._uuidGateway;
                }

                if (!skipDefaults || typedInstance._isActive != default(int))
                {
                    typedInstance.IsActive = typedInstance._isActive;
                }

                // The linked command is added to the Realm first, with the same update flag, so
                // the link set on the next line points at a stored object; a null command just
                // sets the link to null.
                if (typedInstance._lastCommand != null)
                {
                    instance.Realm.Add(typedInstance._lastCommand, update);
                }
                typedInstance.LastCommand = typedInstance._lastCommand;

                // The unmanaged list is saved and the cache set to null, so the States getter
                // below fetches the database list instead of returning the saved one.
                if (!skipDefaults || typedInstance._states != default(System.Collections.Generic.IList<StateSFData>))
                {
                    System.Collections.Generic.IList<StateSFData> tempStates = typedInstance._states;
                    typedInstance._states = null;

                    // Without skipDefaults the database list is emptied first; with it, existing
                    // entries stay and the saved ones are appended.
                    if (!skipDefaults)
                    {
                        typedInstance.States.Clear();
                    }

                    if (tempStates != null)
                    {
                        // Each entry is added to the Realm before it is appended, so three saved
                        // states mean three Add calls and three entries in the managed list.
                        for (var i = 0; i < tempStates.Count; i++)
                        {
                            instance.Realm.Add(tempStates[i], update);
                            typedInstance.States.Add(tempStates[i]);
                        }
                    }
                }

                // Same save, reset and append sequence for commands.
                if (!skipDefaults || typedInstance._commands != default(System.Collections.Generic.IList<ActionCommand>))
                {
                    System.Collections.Generic.IList<ActionCommand> tempCommands = typedInstance._commands;
                    typedInstance._commands = null;

                    if (!skipDefaults)
                    {
                        typedInstance.Commands.Clear();
                    }

                    if (tempCommands != null)
                    {
                        for (var i = 0; i < tempCommands.Count; i++)
                        {
                            instance.Realm.Add(tempCommands[i], update);
                            typedInstance.Commands.Add(tempCommands[i]);
                        }
                    }
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                // Always reports success with the Uid, even when it is null.
                var typedInstance = (SystemFunctionData)instance;
                value = typedInstance.Uid;
                return true;
            }

            [Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
