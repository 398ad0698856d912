/*
 * Drives an irrigation detail screen. It sizes layout values for the device type, builds three
 * circular command icons (immediate start/stop, skip zone and program pause) into stacks the
 * caller passes in, and keeps their look and enabled state in step with Realm change
 * notifications. State comes from two system-function objects. The irrigator's active-zone state
 * drives the start/stop icon, the zone label and the skip icon, and the logic program's program
 * state drives the pause icon. AddCommand must run before CallbackIrrigator or the toggle helpers,
 * because they use icon fields that only AddCommand assigns. Dispose releases the icons and the
 * Realm instance opened in the constructor.
 */
using System;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.IrrigationDetails
{
    /// <summary>
    /// Base is built with false, and SetSize below fills both the inherited grid metrics and this
    /// class's own bindable sizes.
    /// </summary>
    public class IrrigationModel : PageWithGridViewModel, IDisposable
    {
        /// <summary>
        /// Black glyph on this background marks the pause icon as active, and white on the gray
        /// background marks it inactive.
        /// </summary>
        readonly SKColor _activeColor;
        readonly SKColor _inactiveColor;
        /// <summary>
        /// Opened per instance in the constructor, used for zone counts and for looking objects up
        /// again, and released in Dispose.
        /// </summary>
        readonly Realm _realm;

        int _circleFadingShowSideSize;
        int _colorSliderPickerWidth;
        int _colorSliderPickerHeight;
        bool _pickerIsVisible;
        int _strokeSize;
        int _widgetTextSize;
        int _marginBottomText;

        /// <summary>
        /// Not readonly because a tap handler replaces it with a fresh query result once the Realm
        /// object has become invalid.
        /// </summary>
        ISystemFunction _irrigatorItem;
        ISystemFunction _irrigatorLogicProgramItem;

        /// <summary>
        /// Numeric form of the item's Id, kept so the object can be found again after invalidation;
        /// stays 0 when the Id does not parse.
        /// </summary>
        readonly int _irrigatorItemId;
        readonly int _irrigatorLogicProgramItemId;

        IconWidgetView _immediatePlayCommandIcon;
        IconWidgetViewModel _immediatePlayCommandIconViewModel;
        IconWidgetView _skipZoneCommandIcon;
        IconWidgetViewModel _skipZoneCommandIconViewModel;
        IconWidgetView _pauseCommandIcon;
        IconWidgetViewModel _pauseCommandIconViewModel;

        public int CircleFadingShowSideSize
        {
            get => _circleFadingShowSideSize;
            set => SetProperty(ref _circleFadingShowSideSize, value);
        }

        public int ColorSliderPickerWidth
        {
            get => _colorSliderPickerWidth;
            set => SetProperty(ref _colorSliderPickerWidth, value);
        }

        public int ColorSliderPickerHeight
        {
            get => _colorSliderPickerHeight;
            set => SetProperty(ref _colorSliderPickerHeight, value);
        }

        public bool PickerIsVisible
        {
            get => _pickerIsVisible;
            set => SetProperty(ref _pickerIsVisible, value);
        }

        public int StrokeSize
        {
            get => _strokeSize;
            set => SetProperty(ref _strokeSize, value);
        }

        public int WidgetTextSize
        {
            get => _widgetTextSize;
            set => SetProperty(ref _widgetTextSize, value);
        }

        public int MarginBottomText
        {
            get => _marginBottomText;
            set => SetProperty(ref _marginBottomText, value);
        }

        /// <summary>
        /// True only when the program's "SFE_State_Program" value is exactly "Stopped". A missing
        /// state, or an item that is not SystemFunctionData, gives false.
        /// </summary>
        public bool IsProgramPaused
        {
            get
            {
                var stateData = (_irrigatorLogicProgramItem as SystemFunctionData)
                    ?.States.FirstOrDefault(c => "SFE_State_Program".Equals(c.Sfetype));
                var isPaused = false;
                if (stateData != null)
                {
                    isPaused = stateData.Value == "Stopped";
                }

                return isPaused;
            }
        }

        public IrrigationModel(ISystemFunction irrigator, ISystemFunction irrigatorLogicProgram) : base(false)
        {
            _activeColor = UIHelper.Yellow.ToSKColor();
            _inactiveColor = UIHelper.IconGrayBackground.ToSKColor();
            _realm = ByMeRealmProvider.GetRealm();

            _irrigatorItem = irrigator;
            // TryParse writes straight into the readonly field, which is allowed inside the
            // constructor.
            int.TryParse(_irrigatorItem.Id, out _irrigatorItemId);

            _irrigatorLogicProgramItem = irrigatorLogicProgram;
            int.TryParse(_irrigatorLogicProgramItem.Id, out _irrigatorLogicProgramItemId);
        }

        /// <summary>
        /// Each device branch sets a different subset of properties, and any property a branch
        /// skips keeps its earlier value. For example, mobile never sets StrokeSize or Margin. On
        /// an mts7 at width 1024, Margin = (int)(1024 × 0.021) = 21.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);

            switch (UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.mts4:
                case ByMeLib.DeviceType.mts7:
                case ByMeLib.DeviceType.mts10:
                    Margin = (int) (width * 0.021);
                    MarginGridDetails = (int) (width * 0.03);
                    MarginRightGridDetails = (int) (width * 0.059);
                    MarginLeftGridDetails = (int) (width * 0.055);
                    HeaderHeight = (int) (height * 0.125);
                    MarginTopGridDetails = (int) (height * 0.125);
                    ColorSliderPickerHeight = (int) (height * 0.562);
                    ColorSliderPickerWidth = (int) (width * 0.042);
                    WidgetTextSize = (int) (height * 0.037);
                    FooterHeight = (int) (height * 0.1);
                    StrokeSize = 2;
                    break;
                case ByMeLib.DeviceType.tablet4_3:
                    MarginGridDetails = (int) (width * 0.086);
                    MarginRightGridDetails = (int) (width * 0.061);
                    ColorSliderPickerWidth = (int) (width * 0.053);
                    ColorSliderPickerHeight = (int) (height * 0.585);
                    WidgetTextSize = (int) (height * 0.037);
                    FooterHeight = (int) (height * 0.1);
                    StrokeSize = 5;
                    break;
                case ByMeLib.DeviceType.tablet16_9:
                    MarginGridDetails = (int) (width * 0.074);
                    MarginRightGridDetails = (int) (width * 0.055);
                    ColorSliderPickerWidth = (int) (width * 0.0425);
                    ColorSliderPickerHeight = (int) (height * 0.601);
                    StrokeSize = 5;
                    WidgetTextSize = (int) (height * 0.037);
                    FooterHeight = (int) (height * 0.1);
                    break;
                case ByMeLib.DeviceType.mobile:
                    ColorSliderPickerWidth = (int) (width * 0.1);
                    ColorSliderPickerHeight = (int) (height * 0.4);
                    WidgetTextSize = (int) (height * 0.027);
                    FooterHeight = (int) (height * 0.1);
                    break;
                default:
                    ColorSliderPickerWidth = (int) (width * 0.05);
                    ColorSliderPickerHeight = (int) (height * 0.6);

                    WidgetTextSize = (int) (height * 0.037);
                    FooterHeight = (int) (height * 0.15);
                    StrokeSize = 5;
                    break;
            }

            // These three run for every device type, after the branch.
            MarginBottomText = (int) (height * 0.055);
            CircleFadingShowSideSize = (int) (width * 0.24);
            // Shown only once the sizes above are set.
            PickerIsVisible = true;
        }

        /// <summary>
        /// Shaped like a Realm collection notification callback with an extra label, so the caller
        /// has to wrap it to pass the label.
        /// </summary>
        public void CallbackIrrigator(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error,
            Label primaryLabel)
        {
            if (error != null)
            {
                Comm.Common.Utils.TraceException(error);
                return;
            }

            // Realm sends null changes on the initial notification, so no UI update happens until
            // something is actually modified.
            if (changes == null)
            {
                return;
            }

            try
            {
                // Only modified objects are handled; insertions and deletions are ignored. Both
                // states are checked for every modified object.
                foreach (var index in changes.ModifiedIndices)
                {
                    var stateData = sender[index].States.FirstOrDefault(s => s.Sfetype == "SFE_State_ActiveZone");
                    if (stateData != null)
                    {
                        // "0" means no zone is running. With value "3" and 5 zones the label reads
                        // "3 Of 5", the icon switches to stop, and skip is enabled because 3 ≠ 5.
                        if (stateData.Value != "0")
                        {
                            var totalCount = Queries.GetIrrigationZonesCountById(_realm, _irrigatorItem.Uid);
                            primaryLabel.Text = $"{stateData.Value} {AppResources.Of} {totalCount}";

                            _immediatePlayCommandIcon.ViewModel.Title = AppResources.ImmediateStopTitle;
                            _immediatePlayCommandIcon.ViewModel.SvgName = "SS_Audio_Stop_Cmd_STOP";

                            var toggle = GetToggleValue(stateData.Value, totalCount);
                            ToggleEnabledSkipZone(toggle);
                        }
                        else
                        {
                            // With no active zone the label shows a dash, the icon switches back
                            // to play, and skipping is disabled.
                            primaryLabel.Text = " - ";

                            _immediatePlayCommandIcon.ViewModel.Title = AppResources.ImmediateStartTitle;
                            _immediatePlayCommandIcon.ViewModel.SvgName = "SS_Audio_Play_Cmd_PLAY";
                            ToggleEnabledSkipZone(false);
                        }

                        _immediatePlayCommandIcon.InvalidateSurface();
                    }

                    // This runs after the zone branch, so for the same object its skip-zone
                    // setting replaces the one just made. A paused program disables both
                    // start/stop and skip.
                    stateData = sender[index].States.FirstOrDefault(s => s.Sfetype == "SFE_State_Program");
                    if (stateData != null)
                    {
                        var isPaused = stateData.Value == "Stopped";
                        ToggleIcon(_pauseCommandIcon, isPaused);
                        ToggleEnabledImmediatePlay(!isPaused);
                        ToggleEnabledSkipZone(!isPaused);
                    }
                }
            }
            catch (Exception exception)
            {
                Comm.Common.Utils.TraceException(exception);
            }
        }

        /// <summary>
        /// The initial icon glyph and title come from the current active-zone state, in the same
        /// way the callback sets them later.
        /// </summary>
        public void AddCommand(StackLayout firstStack, StackLayout secondStack, StackLayout thirdStack,
            StackLayout fourthStack)
        {
            var stateData = (_irrigatorItem as SystemFunctionData)?
                .States.FirstOrDefault(c => "SFE_State_ActiveZone".Equals(c.Sfetype));
            var isActive = false;
            if (stateData != null)
            {
                isActive = stateData.Value != "0";
            }

            _immediatePlayCommandIconViewModel = new IconWidgetViewModel
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = isActive ? "SS_Audio_Stop_Cmd_STOP" : "SS_Audio_Play_Cmd_PLAY",
                Title = isActive ? AppResources.ImmediateStopTitle : AppResources.ImmediateStartTitle,
                IsTrasparent = false
            };

            _immediatePlayCommandIcon = new IconWidgetView
            {
                ViewModel = _immediatePlayCommandIconViewModel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            // Each tap command discards its parameter and calls the matching handler, which sends
            // the gateway command.
            _immediatePlayCommandIcon.TapCmd = new Command(_ => { ImmediatePlayCommandIconTapped(); });

            firstStack.Children.Add(_immediatePlayCommandIcon);

            IrrigatorDataModel dataModel = new IrrigatorDataModel(_irrigatorItem as SystemFunctionData);
            
            _skipZoneCommandIconViewModel = new IconWidgetViewModel(dataModel)
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_Audio_RadioFM_FMFrequency_Cmd_NEXT",
                Title = AppResources.SkipZoneTitle,
                IsTrasparent = false
            };

            _skipZoneCommandIcon =
                new IconWidgetView
                {
                    ViewModel = _skipZoneCommandIconViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

            _skipZoneCommandIcon.TapCmd = new Command(_ => { SkipZoneCommandIconTapped(); });

            secondStack.Children.Add(_skipZoneCommandIcon);

            // Its State reflects the paused flag at creation. Colors are applied later only
            // through ToggleIcon, from the callback.
            _pauseCommandIconViewModel = new IconWidgetViewModel
            {
                State = IsProgramPaused ? IconWidgetState.Active : IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_irriga_OFF",
                Title = AppResources.AudioPauseTitle,
                IsTrasparent = false
            };

            _pauseCommandIcon =
                new IconWidgetView
                {
                    ViewModel = _pauseCommandIconViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

            _pauseCommandIcon.TapCmd = new Command(_ => { PauseCommandIconTapped(); });

            thirdStack.Children.Add(_pauseCommandIcon);
            
            // At start, start/stop is enabled unless the program is paused, and skip needs an
            // active zone too. Zone 2 running with the program not paused enables both.
            ToggleEnabledImmediatePlay(!IsProgramPaused);
            ToggleEnabledSkipZone(isActive && !IsProgramPaused);
        }

        /// <summary>
        /// Builds the same "value Of total" label as the callback, or a dash when no zone is
        /// active. The secondary label is upper-cased.
        /// </summary>
        public void SetupUi(Label primaryLabel, Label secondaryLabel)
        {
            var stateData = (_irrigatorItem as SystemFunctionData)
                ?.States.FirstOrDefault(c => "SFE_State_ActiveZone".Equals(c.Sfetype));
            var isActive = false;
            if (stateData != null)
            {
                isActive = stateData.Value != "0";
            }

            var labelPrimary = " - ";
            if (isActive)
            {
                // The count is read only when a zone is active, so stateData is non-null here.
                var totalCount = Queries.GetIrrigationZonesCountById(_realm, _irrigatorItem.Uid);
                labelPrimary = $"{stateData.Value} {AppResources.Of} {totalCount}";
            }

            primaryLabel.Text = labelPrimary;
            secondaryLabel.Text = AppResources.IrrigationActiveOutput.ToUpper();
        }

        /// <summary>
        /// Changes only colors and redraws; the enabled state is handled by the two ToggleEnabled
        /// methods.
        /// </summary>
        void ToggleIcon(IconWidgetView icon, bool active)
        {
            if (active)
            {
                icon.ViewModel.SvgColor = SKColors.Black;
                icon.ViewModel.BackgroundColor = _activeColor;
            }
            else
            {
                icon.ViewModel.SvgColor = SKColors.White;
                icon.ViewModel.BackgroundColor = _inactiveColor;
            }

            icon.InvalidateSurface();
        }

        /// <summary>
        /// A disabled icon is drawn at half opacity and cannot receive taps, and InvalidateSurface
        /// makes the change visible.
        /// </summary>
        void ToggleEnabledSkipZone(bool toggle)
        {
            _skipZoneCommandIcon.IsEnabled = toggle;
            _skipZoneCommandIcon.Opacity = toggle ? 1 : 0.5;
            _skipZoneCommandIcon.InvalidateSurface();
        }
        public void ToggleEnabledImmediatePlay(bool toggle)
        {
            _immediatePlayCommandIcon.IsEnabled = toggle;
            _immediatePlayCommandIcon.Opacity = toggle ? 1 : 0.5;
            _immediatePlayCommandIcon.InvalidateSurface();
        }

        /// <summary>
        /// A Realm object becomes invalid once it is deleted. In that case the irrigator is looked
        /// up again by its parsed id among the irrigation items.
        /// </summary>
        void ImmediatePlayCommandIconTapped()
        {
            if (_irrigatorItem is RealmObject realmObject)
            {
                if (!realmObject.IsValid)
                {
                    var query = Queries.GetIrrigations(_realm)
                        .Where(l => l.Idsf == _irrigatorItemId);

                    _irrigatorItem = query.FirstOrDefault();
                }
            }

            // If the lookup found nothing or the object is still invalid, no command is sent.
            if (_irrigatorItem == null)
                return;

            if (_irrigatorItem is RealmObject obj)
            {
                if (!obj.IsValid)
                    return;
            }

            // The start/stop command entry is sent with the "Execute" verb; the gateway is taken
            // from the possibly refreshed item.
            var action = (_irrigatorItem as SystemFunctionData)
                ?.Commands.FirstOrDefault(c => "SFE_Cmd_ImmediateStartStop".Equals(c.Sfetype));

            var gatewayUid = _irrigatorItem.GatewayUid;

            ConnectionSetupService.Instance.SendCommand("Execute", action, gatewayUid);
        }

        /// <summary>
        /// Same lookup and validity checks as the immediate play handler, but it sends the
        /// "SFE_Cmd_SkipZone" entry instead.
        /// </summary>
        void SkipZoneCommandIconTapped()
        {
            if (_irrigatorItem is RealmObject realmObject)
            {
                if (!realmObject.IsValid)
                {
                    var query = Queries.GetIrrigations(_realm)
                        .Where(l => l.Idsf == _irrigatorItemId);

                    _irrigatorItem = query.FirstOrDefault();

                }
            }

            if (_irrigatorItem == null)
                return;

            if (_irrigatorItem is RealmObject obj)
            {
                if (!obj.IsValid)
                    return;
            }

            var action = (_irrigatorItem as SystemFunctionData)
                ?.Commands.FirstOrDefault(c => "SFE_Cmd_SkipZone".Equals(c.Sfetype));

            var gatewayUid = _irrigatorItem.GatewayUid;

            ConnectionSetupService.Instance.SendCommand("Execute", action, gatewayUid);
        }

        /// <summary>
        /// Refreshes the logic program item by its own id, with the same lookup used for the
        /// irrigator, before reading its program state.
        /// </summary>
        void PauseCommandIconTapped()
        {
            if (_irrigatorLogicProgramItem is RealmObject realmObject)
            {
                if (!realmObject.IsValid)
                {
                    var query = Queries.GetIrrigations(_realm)
                        .Where(l => l.Idsf == _irrigatorLogicProgramItemId);

                    _irrigatorLogicProgramItem = query.FirstOrDefault();

                }
            }

            if (_irrigatorLogicProgramItem == null)
                return;

            if (_irrigatorLogicProgramItem is RealmObject obj)
            {
                if (!obj.IsValid)
                    return;
            }

            var stateData = (_irrigatorLogicProgramItem as SystemFunctionData)
                ?.States.FirstOrDefault(c => "SFE_State_Program".Equals(c.Sfetype));

            // The verb flips the current state. "Running" sends "Stopped", and any other value or
            // a missing state sends "Running".
            var command =
                stateData != null && stateData.Value.Equals("Running") ? "Stopped" : "Running";
            var action = (_irrigatorLogicProgramItem as SystemFunctionData)
                ?.Commands.FirstOrDefault(c => "SFE_Cmd_Program".Equals(c.Sfetype));

            var gatewayUid = _irrigatorLogicProgramItem.GatewayUid;

            // Unlike the other two handlers, the verb is the target state, and the action is the
            // "SFE_Cmd_Program" command entry.
            ConnectionSetupService.Instance.SendCommand(command, action, gatewayUid);
        }

        /// <summary>
        /// Skipping is allowed unless the active zone is the last one. Value "5" with 5 zones gives
        /// false, and "4" gives true. A non-numeric value throws, which CallbackIrrigator catches.
        /// </summary>
        bool GetToggleValue(string stateValue, int totalCount)
        {
            var toggle = Convert.ToInt32(stateValue) != totalCount;
            return toggle;
        }

        /// <summary>
        /// Releases the three icon views and then the Realm instance this model opened.
        /// </summary>
        public void Dispose()
        {
            _pauseCommandIcon.TryDispose();
            _immediatePlayCommandIcon.TryDispose();
            _skipZoneCommandIcon.TryDispose();
            _realm.TryDispose();
        }
    }
}
