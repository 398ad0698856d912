/*
 * Turns a system-function model into everything an icon tile needs to be drawn: a visual state, a
 * shape, an SVG name, fill and colour values, an optional reading text and an enabled flag. Update
 * hands a model to the private Model setter, which stores a detached copy and rebuilds the derived
 * values in OnModelPropertyChanged. Assigning State there, or later through ActiveStatus,
 * recomputes the colours and the fill flag in turn. Several setters raise Redraw through
 * SendRedrawSignal so listeners can repaint. Each instance subscribes to the shared
 * connected-gateway collection when built and unsubscribes only in Dispose.
 */
using System;
using System.Windows.Input;
using ByMeLib.Connections;
using SkiaSharp;
using System.Collections.Concurrent;
using Widgets.ViewModels;
using SkiaSharp.Views.Forms;
using ByMeLib.Helper;
using System.Collections.Specialized;
using Newtonsoft.Json;
using static ByMeLib.Constants;
using ByMeLib.Resx;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using SFWeatherStationData = ByMeLib.SFUtils.WeatherStationData;
using Widgets.CommonLandscapeView.KNX;
using Xamarin.Forms;
using ByMeLib.NavigationManager;
using ByMeLib;
using System.Reactive.Linq;
using Swordfish.NET.Collections;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// This ViewModel is used to create IconWidget for most of the SystemFunctions.
    /// </summary>
    public class IconWidgetViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Entries here are shared by every instance, because the dictionary is static.
        /// </summary>
        public static readonly ConcurrentDictionary<string, int> ReferenceDictionary = new ConcurrentDictionary<string, int>();
        private string _dynamicType;

        /// <summary>
        /// Shared by all instances and converted to SKColor only once. SetTopTitleColor uses it as
        /// the dimmed title colour for the NotActive state, and it is protected so subclasses that
        /// override SetTopTitleColor can reuse it.
        /// </summary>
        protected static readonly SKColor _textLightGrayColor = UIHelper.TextLightGray.ToSKColor();
        /// <summary>
        /// Fixed at construction. When true, SetTopTitleColor hands back the current TopTitleColor,
        /// so the title keeps whatever colour was last assigned directly (the default SKColor value
        /// if none was) however the state changes.
        /// </summary>
        public readonly bool DoNotUpdateTopTitle;
        private string _topTitle;

        /// <summary>
        /// Read by SetSvgFileName only for the Entrances icon category, where it chooses the camera
        /// icon over the outdoor one.
        /// </summary>
        private bool _isCamera;
        public bool IsCamera
        {
            get { return _isCamera; }
            set
            {
                // Only turning the camera flag on recomputes the icon; turning it off keeps the
                // current name until the next model update.
                SetProperty(ref _isCamera, value, () =>
                {
                    if (value)
                    {
                        Comm.Log.LogBroker.Instance.TraceDebug("Set camera SVG");
                        // SetSvgFileName reads model.Category straight away, so IsCamera should be
                        // set to true only after a model has been stored. The name goes through
                        // the same icon-category lookup as a model update, so for a
                        // SystemFunctionData the choice follows its icon category rather than its
                        // own Category.
                        SvgName = SetSvgFileName(_model);
                    }
                });
            }
        }

        /// <summary>
        /// Fixed at construction. It makes ClimaControl use the alternative icon name, and it keeps
        /// the computed reading out of Text in OnModelPropertyChanged.
        /// </summary>
        private readonly bool _drawAlternativeIcon;

        /// <summary>
        /// Of the properties here, only TopTitle, ActiveStatus, SvgName, Title and AmbientTopTitle
        /// hook SendRedrawSignal into their setters. The others rely on Update or on a caller to
        /// signal a redraw after they change.
        /// </summary>
        public string TopTitle
        {
            get
            {
                return _topTitle;
            }
            set
            {
                SetProperty(ref _topTitle, value, SendRedrawSignal);
            }
        }

        /// <summary>
        /// Status supplied from outside, such as Active, NotActive, NotAvailable or one of the
        /// alarm statuses. SetState combines it with the model category to choose the visual state.
        /// </summary>
        ItemsState _activeStatus;

        public ItemsState ActiveStatus
        {
            get
            {
                return _activeStatus;
            }
            set
            {
                // Example: for a Luci widget whose ActiveStatus goes from NotActive to Active,
                // SetState returns IconWidgetState.Active. The State setter then gives a yellow
                // background, the dark SVG colour, a white title and a filled body, where before
                // it had a grey background, light SVG and dimmed title.
                SetProperty(ref _activeStatus, value, () =>
                {
                    // State is recomputed only once a model exists. The redraw is signalled either
                    // way.
                    if (Model != null)
                        State = SetState(Model);

                    SendRedrawSignal();
                });
            }
        }

        /// <summary>
        /// Visual state chosen by SetState. It is the only input from which the background, border,
        /// title and SVG colours and IsFilled are recomputed.
        /// </summary>
        IconWidgetState _state;

        public IconWidgetState State
        {
            get
            {
                return _state;
            }
            set
            {
                // The derived colours and flags are recomputed even when the state value did not
                // change, because they also depend on IsTrasparent and the navigation section.
                SetProperty(ref _state, value);

                // This runs before the colours are set, so a program icon name is updated in the
                // same pass.
                SetLogicalProgramIcon(_state);
                // SetBackgroundColor reads the _isTrasparent field, which SetState may already
                // have changed while it was computing the value being assigned here. The stored
                // colour is what BackgroundColor returns unless the widget is selected in the
                // grid.
                BackgroundColor = SetBackgroundColor(_state);
                BorderColor = SetBorderColor(_state);
                TopTitleColor = SetTopTitleColor(_state);
                SvgColor = SetSvgColor(_state);
                // IsFilled is a plain auto-property with no change notification. A view therefore
                // sees the new value only when it next reads the property, for example after a
                // Redraw.
                IsFilled = SetIsFilled(_state);
            }
        }

        IconWidgetShape _shape;

        public IconWidgetShape Shape
        {
            get
            {
                return _shape;
            }
            set
            {
                SetProperty(ref _shape, value);
            }
        }

        /// <summary>
        /// Both sizes truncate the dynamic cell size from UIMeasure toward zero, so 95.8 becomes
        /// 95. They are read again on each access rather than stored.
        /// </summary>
        public int ItemWidth { get { return (int)UIMeasure.DynamicCellWidth; } }

        public int ItemHeight { get { return (int)UIMeasure.DynamicCellHeight; } }

        private UpperLayoutSelector _upperLayoutSelector;

        public UpperLayoutSelector UpperLayoutSelector
        {
            get { return _upperLayoutSelector; }
            set
            {
                SetProperty(ref _upperLayoutSelector, value);
            }
        }

        private bool _showSideIcon;

        public bool ShowSideIcon
        {
            get
            {
                return _showSideIcon;
            }
            set
            {
                SetProperty(ref _showSideIcon, value);
            }
        }

        private byte[] _imgSource;

        public byte[] ImgSource
        {
            get { return _imgSource; }
            set
            {
                SetProperty(ref _imgSource, value);
            }
        }

        /// <summary>
        /// Written by SetSvgFileName on each model change, by SetLogicalProgramIcon on each State
        /// assignment, and by IsCamera. The latest assignment wins.
        /// </summary>
        string _svgName;

        public string SvgName
        {
            get
            {
                // The on/off command flag overrides the stored name without changing it, and Title
                // does the same below. Toggling the flag does not signal a redraw.
                if (_isOnOffCommand)
                    return "SFE_Cmd_HVACModeOFF";
                return _svgName;
            }
            set
            {
                SetProperty(ref _svgName, value, SendRedrawSignal);
            }
        }

        string _bitmapPath;

        public string BitmapPath
        {
            get
            {
                return _bitmapPath;
            }
            set
            {
                SetProperty(ref _bitmapPath, value);
            }
        }

        string _title;

        public override string Title
        {
            get
            {
                if (_isOnOffCommand)
                    return AppResources.OnOffTitle;
                return _title;
            }
            set
            {
                SetProperty(ref _title, value, SendRedrawSignal);
            }
        }

        private bool _isTrasparent;

        /// <summary>
        /// SetState changes this for alarm and area categories. The SvgColor getter reads it on
        /// every access, but a stored background only changes when State is assigned again, so
        /// setting this directly leaves the current background as it is until then.
        /// </summary>
        public bool IsTrasparent
        {
            get { return _isTrasparent; }
            set
            {
                SetProperty(ref _isTrasparent, value);
            }
        }

        /// <summary>
        /// Within this class it is set only by SetCanBeAddedToFavourites, which the constructor
        /// runs when a model is given. Otherwise it stays false.
        /// </summary>
        private bool _canBeAddedToFavourites;

        public bool CanBeAddedToFavourites
        {
            get { return _canBeAddedToFavourites; }
            set
            {
                SetProperty(ref _canBeAddedToFavourites, value);
            }
        }

        /// <summary>
        /// Starts true, so a widget counts as enabled until SetEnabled says otherwise. The base
        /// SetEnabled always returns true.
        /// </summary>
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                SetProperty(ref _enabled, value);
            }
        }

        /// <summary>
        /// Read on every access by the BackgroundColor and SvgColor getters, so selecting a tile
        /// changes its colours without recomputing State.
        /// </summary>
        bool _isSelectedInGrid;

        public bool IsSelectedInGrid
        {
            get { return _isSelectedInGrid; }
            set
            {
                SetProperty(ref _isSelectedInGrid, value);
            }
        }

        /// <summary>
        /// Reading text such as a temperature, humidity, pressure, rain or wind value.
        /// OnModelPropertyChanged fills it for sensor models.
        /// </summary>
        string text;
        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        /// <summary>
        /// On non-MTS devices the result is minus the height divided by the text size: height 40
        /// with size 20 gives -2. On MTS devices it is a fixed base minus the text size: 12 on ipad
        /// and 15 elsewhere, so size 10 gives 2 on ipad and 5 elsewhere.
        /// </summary>
        public float GetTextHeightPadding(float height, float textSize) => 
            !UIMeasure.DeviceType.IsMts() ? 
            -(height / textSize) : 
            (UIMeasure.DeviceType == DeviceType.ipad ? 12f : 15f) - textSize;

        /// <summary>
        /// A second top-title text whose change signals a redraw. Nothing in this class derives it
        /// from the model.
        /// </summary>
        private string _ambientTopTitle;

        public string AmbientTopTitle
        {
            get { return _ambientTopTitle; }
            set
            {
                SetProperty(ref _ambientTopTitle, value, SendRedrawSignal);
            }
        }


        /// <summary>
        /// Stays 0 for widgets built without a model, because SetDefaultTopTitlePadding runs only
        /// on the constructor's model path.
        /// </summary>
        private float _topTitlePadding = 0f;
        public float TopTitlePadding
        {
            get
            {
                return _topTitlePadding;
            }
            set
            {
                SetProperty(ref _topTitlePadding, value);
            }
        }

        public bool IsFilled { get; set; }

        SKColor _backgroundColor;

        /// <summary>
        /// Virtual so a subclass can replace the grid-selection override. The setter stores the
        /// state colour computed by SetBackgroundColor.
        /// </summary>
        public virtual SKColor BackgroundColor
        {
            get
            {
                // Selection in the grid overrides the state colour without changing the stored
                // value, and SvgColor turns black to match.
                return IsSelectedInGrid ? UIHelper.Yellow.ToSKColor() : _backgroundColor;
            }

            set
            {
                SetProperty(ref _backgroundColor, value);
            }
        }

        SKColor _topTitleColor;

        public SKColor TopTitleColor
        {
            get
            {
                return _topTitleColor;
            }

            set
            {
                SetProperty(ref _topTitleColor, value);
            }
        }

        /// <summary>
        /// Holds the colour from SetSvgColor. The getter can hide it behind white for transparent
        /// widgets or black for grid selection, so reading SvgColor does not always return the
        /// value that was set.
        /// </summary>
        private SKColor _svgColor;

        public SKColor SvgColor
        {
            get
            {
                // Transparency wins over grid selection, so transparent icons are always white.
                if (IsTrasparent)
                    return Color.White.ToSKColor();

                return IsSelectedInGrid ? Color.Black.ToSKColor() : _svgColor;
            }
            set
            {
                SetProperty(ref _svgColor, value);
            }
        }

        /// <summary>
        /// Starts transparent, so a tile shows no border before any state is assigned. After that,
        /// SetBorderColor returns red only for the two red-bordered states.
        /// </summary>
        private SKColor _borderColor = Color.Transparent.ToSKColor();

        public SKColor BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                SetProperty(ref _borderColor, value);
            }
        }

        /// <summary>
        /// Cleared by SetState when an alarm or area widget enters the alarm-memory-not-active
        /// status. Nothing in this class sets it to true.
        /// </summary>
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value);
            }
        }

        Color _backgroundColorCell;

        public Color BackgroundColorCell
        {
            get
            {
                return _backgroundColorCell;
            }
            set
            {
                SetProperty(ref _backgroundColorCell, value);
            }
        }

        /// <summary>
        /// Only ever switched on by this class: by SetState for presence and radar detectors, and
        /// by OnModelPropertyChanged when a reading is found. A later model without a reading keeps
        /// it true.
        /// </summary>
        bool _fullDimension;

        public bool FullDimension
        {
            get { return _fullDimension; }
            set
            {
                SetProperty(ref _fullDimension, value);
            }
        }

        private bool _isAmbientViewOption;

        public bool IsAmbientViewOption
        {
            get { return _isAmbientViewOption; }
            set
            {
                SetProperty(ref _isAmbientViewOption, value);
            }
        }

        private bool _isAmbientViewExplore;

        public bool IsAmbientViewExplore
        {
            get { return _isAmbientViewExplore; }
            set
            {
                SetProperty(ref _isAmbientViewExplore, value);
            }
        }

        /// <summary>
        /// This is a public field as well as a property. Writing the field directly skips
        /// SetProperty and its change notification.
        /// </summary>
        public bool _isOnOffCommand;

        public bool IsOnOffCommand
        {
            get { return _isOnOffCommand; }
            set
            {
                SetProperty(ref _isOnOffCommand, value);
            }
        }

        /// <summary>
        /// Copy of the model's Id, taken in OnModelPropertyChanged. Unlike Id below, which returns
        /// the category, this holds the model identifier.
        /// </summary>
        string _idsf;

        public string Idsf
        {
            get
            {
                return _idsf;
            }
            set
            {
                SetProperty(ref _idsf, value);
            }
        }

        object _extra;
        public object Extra
        {
            get
            {
                return _extra;
            }

            set
            {
                SetProperty(ref _extra, value);
            }
        }

        /// <summary>
        /// Plain auto-property, copied first from the model in OnModelPropertyChanged. SetShape and
        /// SetLogicalProgramIcon read it, while SetState and SetSvgFileName use the model's own
        /// category.
        /// </summary>
        public ItemsCategory Category { get; set; }

        /// <summary>
        /// Raised synchronously by SendRedrawSignal. Subscribers run on the thread that changed the
        /// property or called Update.
        /// </summary>
        public event EventHandler<EventArgs> Redraw;

        /// <summary>
        /// Holds the detached snapshot. Once a model has been set it is never null again, because
        /// the setter ignores null.
        /// </summary>
        ISystemFunction _model;
        public ISystemFunction Model
        {
            get
            {
                return _model;
            }
            private set
            {
                // A null model is ignored, so the previous model and all the values derived from
                // it stay in place.
                if (value == null)
                    return;

                // A live Realm object is replaced by a detached copy before it is stored, so the
                // widget reads its own snapshot of the data rather than the database object.
                // Unmanaged objects and non-Realm models are stored as they are.
                ISystemFunction unmanaged = value is Realms.RealmObject managed && managed.IsManaged ?
                managed.ToUnmanaged() as ISystemFunction : value;

                // OnModelPropertyChanged is given to SetProperty as the change callback, so the
                // derived values are rebuilt from the snapshot that has just been stored.
                SetProperty(ref _model, unmanaged, OnModelPropertyChanged);
            }
        }

        /// <summary>
        /// The order of these steps matters. Category has to come first, because the State setter
        /// (through SetLogicalProgramIcon) and SetShape read the Category property, not the model.
        /// SvgName is assigned after State, so it replaces any icon name the State setter chose for
        /// logical and astro programs.
        /// </summary>
        private void OnModelPropertyChanged()
        {
            // Rebuilds every value derived from the model each time the model reference changes.
            Category = _model.Category;
            State = SetState(_model);
            Shape = SetShape();
            ShowSideIcon = SetShowSideIcon(_model);
            SvgName = SetSvgFileName(_model);
            // Takes its first value from the shared gateway collection here. Later changes arrive
            // through OnConnectedGatewaysChanged.
            Enabled = SetEnabled(ConnectionSetupService.Instance.ConnectedGateways);
            Idsf = _model.Id;

            // Transparent widgets get no reading text. IsTrasparent may have just been set by
            // SetState inside the State assignment above, so that assignment has to stay before
            // this check.
            if (!IsTrasparent)
            {
                // Only the first state of one of these sensor types is used, and a null States
                // list gives no reading. When the value is empty or blank, Text and FullDimension
                // keep whatever they were before.
                StateSFData stateSFData = _model.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_AmbientTemperature" || s.Sfetype == "SFE_State_WaterTemperature" || s.Sfetype == "SFE_State_ClimaTemperature" || s.Sfetype == "SFE_State_Humidity" || s.Sfetype == "SFE_State_Pressure" || s.Sfetype == "SFE_State_RainAmount" || s.Sfetype == "SFE_State_WindSpeed");

                // Example: a WeatherStationHumidity widget whose first matching state has value
                // "45" gets "45", a space and the percentage unit. A WeatherStationWind widget
                // first converts the value with WindSpeedByKilometersPerHour and then appends the
                // wind unit.
                if (!String.IsNullOrWhiteSpace(stateSFData?.Value))
                {
                    // This local hides the field of the same name. The result reaches the widget
                    // only through the Text property assignment further down.
                    var text = String.Empty;

                    // The unit follows the widget category, not the state type that was found. Any
                    // category not listed here is treated as a temperature and goes through the
                    // temperature conversion.
                    if (_model.Category == ItemsCategory.WeatherStationHumidity)
                        text = stateSFData.Value + " " + AppResources.PercentageUnitMeasure;

                    else if (_model.Category == ItemsCategory.WeatherStationPressure)
                        text = stateSFData.Value + " " + AppResources.PressureUnitMeasure;

                    else if (_model.Category == ItemsCategory.WeatherStationWind)
                        text = SFWeatherStationData.WindSpeedByKilometersPerHour(stateSFData.Value) + " " + AppResources.WindUnitMeasure;

                    else if (_model.Category == ItemsCategory.WeatherStationRain)
                        text = stateSFData.Value + " " + AppResources.RainAmountUnitMeasure;

                    else
                        text = ByMeLibUtils.GetConvertedTemperature(stateSFData.Value);


                    // With the alternative icon the reading is built but not shown. FullDimension
                    // is still switched on in both cases.
                    if (!_drawAlternativeIcon)
                        Text = text;

                    FullDimension = true;
                }        
            }
        }

        /// <summary>
        /// All parameters are optional. With no arguments the widget has no model, updates its top
        /// title normally and draws the standard icons.
        /// </summary>
        public IconWidgetViewModel(ISystemFunction model = null, bool doNotUpdateTopTitle = false, bool drawAlternativeIcon = false)
        {
            // Both flags are stored before the gateway subscription and before Update, because
            // Update already reads them through SetSvgFileName, SetTopTitleColor and the reading
            // text.
            DoNotUpdateTopTitle = doNotUpdateTopTitle;
            _drawAlternativeIcon = drawAlternativeIcon;

            // The handler is attached before the null-model check. This means even a widget built
            // without a model stays subscribed to the shared gateway collection until Dispose is
            // called.
            ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged += OnConnectedGatewaysChanged;

            // Without a model, the default top-title padding is not applied and no icon values are
            // computed until Update is called.
            if (model == null)
                return;

            SetDefaultTopTitlePadding();
            // Runs the full model path, including the first Redraw signal, before the favourites
            // flag is computed.
            Update(model);
            // This reads Model, so it has to follow Update. Update never calls it, so a widget
            // built without a model keeps CanBeAddedToFavourites false even after a later Update,
            // unless this method is called again.
            SetCanBeAddedToFavourites();
        }

        /// <summary>
        /// Recomputes Enabled each time the shared gateway collection reports a change, such as an
        /// add, remove or reset.
        /// </summary>
        void OnConnectedGatewaysChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender is cast with "as", so overrides of SetEnabled receive null if the event
            // comes from a different collection type.
            var connectedGateways = sender as ConcurrentObservableCollection<IpcClient>;

            Enabled = SetEnabled(connectedGateways);
        }

        /// <summary>
        /// Sends the stored snapshot back through Update. With no model yet it does nothing;
        /// otherwise a redraw is signalled after the Model setter has run.
        /// </summary>
        public void UpdateSelf()
        {
            Update(Model);
        }

        /// <summary>
        /// Null is ignored. For any other model, a redraw is always signalled, even when the
        /// derived values did not change.
        /// </summary>
        public virtual void Update(ISystemFunction sf)
        {
            // Null leaves the current model and its derived values in place, and no redraw is
            // sent.
            if (sf == null)
                return;

            // Goes through the private setter, which detaches Realm objects and rebuilds the
            // derived values.
            Model = sf;
            SendRedrawSignal();
        }

        /// <summary>
        /// Returns the category, not the model id. The model id is held in Idsf.
        /// </summary>
        public ItemsCategory Id => Category;

        ICommand _tapCmd;

        public ICommand TapCmd
        {
            get
            {
                return _tapCmd;
            }
            set
            {
                SetProperty(ref _tapCmd, value);
            }
        }

        /// <summary>
        /// Invokes Redraw synchronously. With no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        public void SendRedrawSignal()
        {
            Redraw?.Invoke(this, EventArgs.Empty); 
        }

        /// <summary>
        /// Maps the category together with ActiveStatus to a visual state. Some branches also set
        /// IsTrasparent, IsSelected or FullDimension as a side effect. Because this runs before its
        /// result is assigned to State, those flags are already updated when the background colour
        /// is computed.
        /// </summary>
        public IconWidgetState SetState(ISystemFunction model)
        {
            // Switches on model.Category rather than on the Category property. Unlike
            // SetSvgFileName, it does not map a SystemFunctionData to its icon category.
            switch (model.Category)
            {
                case ItemsCategory.CommandaLogicalProgram:
                    // Each of the three main menu tiles has a fixed state of its own, and
                    // SetBackgroundColor maps that state to its own section colour.
                    // CommandaLogicalProgram and AddToGroup share Gestisci.
                    return IconWidgetState.Gestisci;

                case ItemsCategory.Guarda:
                    return IconWidgetState.Esplora;

                case ItemsCategory.CustomizeCategories:
                    return IconWidgetState.Personalizza;

                case ItemsCategory.Troubleshooting:
                    return IconWidgetState.Active;

                // Silent mode follows the global UIMeasure flag, not this widget's ActiveStatus.
                case ItemsCategory.SilentMode:
                    // Example: with UIMeasure.IsSilent true, this tile is Active, yellow and
                    // filled even when ActiveStatus is NotActive.
                    return UIMeasure.IsSilent ? IconWidgetState.Active : IconWidgetState.NotActive;

                // binary with command toggle case
                case ItemsCategory.CimSettings:
                case ItemsCategory.Tapparelle:
                case ItemsCategory.ShutterPosition:
                case ItemsCategory.ShutterClosed:
                case ItemsCategory.ShutterOpen:
                case ItemsCategory.ShutterSlatUp:
                case ItemsCategory.SlatPos0:
                case ItemsCategory.SlatPos1:
                case ItemsCategory.SlatPos2:
                case ItemsCategory.SlatPos3:
                case ItemsCategory.SlatPos100:
                case ItemsCategory.Luci:
                case ItemsCategory.Ambiente:
                case ItemsCategory.Generic:
                case ItemsCategory.Multimedia:
                case ItemsCategory.ScenarioWithB:
                case ItemsCategory.Switch:
                case ItemsCategory.CostChart:
                case ItemsCategory.CimLight:
                case ItemsCategory.CimCentralUnit:
                case ItemsCategory.Thermostat:
                case ItemsCategory.Audios:
                case ItemsCategory.EntranceClosed:
                case ItemsCategory.CimGeneral:
                case ItemsCategory.CimScenario:
                case ItemsCategory.CimAllLightsOff:
                case ItemsCategory.TimerRemove:
                case ItemsCategory.TimerAdd:
                case ItemsCategory.CimControlPanel:
                case ItemsCategory.CimHVAC:
                case ItemsCategory.CimAlarmOutput:
                case ItemsCategory.CimAlarmSounderStrobe:
                case ItemsCategory.DoorOn:
                case ItemsCategory.VideocallCallList:
                case ItemsCategory.MicrophoneMute:
                case ItemsCategory.Entrances:
                case ItemsCategory.CimCamera:
                case ItemsCategory.SFEVC_VideoCall:
                case ItemsCategory.CameraReset:
                case ItemsCategory.LastMinuteConsumption:
                case ItemsCategory.FavouritesMoveDown:
                case ItemsCategory.FavouritesMoveUp:
                case ItemsCategory.FavouritesRemove:
                case ItemsCategory.Statistics:
                case ItemsCategory.VideocallMobile:
                case ItemsCategory.SFEVC_AbsenceProgram:
                case ItemsCategory.SFEVC_videocenterSegreteria:
                case ItemsCategory.DeleteEnergyConsumitionChart:
                case ItemsCategory.DeleteEnergyProductionChart:
                case ItemsCategory.ClimaControl:
                case ItemsCategory.Heating:
                case ItemsCategory.Cooling:
                case ItemsCategory.ClimateReduction:
                case ItemsCategory.ClimateReplica:
                case ItemsCategory.AmbientPowerMeter:
                case ItemsCategory.HeatingAlternative:
                case ItemsCategory.CoolingAlternative:
                case ItemsCategory.AmbientClimateAggregated:
                case ItemsCategory.ClimaEmergency:
                case ItemsCategory.CommandSempliceStatus:
                case ItemsCategory.CimProgrammingUnitStart:
                case ItemsCategory.CimProgrammingUnitStop:
                case ItemsCategory.SFESAIGCentralUnit:
                case ItemsCategory.Irrigator:
                case ItemsCategory.IrrigationZone:
                case ItemsCategory.IrrigationSequence:
                case ItemsCategory.SwitchOn:
                case ItemsCategory.Scale:
                case ItemsCategory.FewHue:
                case ItemsCategory.LuciRGB:
                case ItemsCategory.AllLights:
                case ItemsCategory.CimKNX:
                case ItemsCategory.SFEVC_BuildingEntranceDevice:
                case ItemsCategory.CimClimaMultiSplit:
                case ItemsCategory.GenericWebPage:
                case ItemsCategory.CimClimaMultiSplitO:
                case ItemsCategory.CimClimaMultiSplitMaster:
                case ItemsCategory.ClimateSummerWinterSwitch:
                case ItemsCategory.SFEVC_AllarmeMod:
                    // Any ActiveStatus other than Active, NotActive or NotAvailable, such as the
                    // red alarm states, falls back to NotActive.
                    if (ActiveStatus == ItemsState.Active)
                        return IconWidgetState.Active;

                    else if (ActiveStatus == ItemsState.NotActive)
                        return IconWidgetState.NotActive;

                    else if (ActiveStatus == ItemsState.NotAvailable)
                        return IconWidgetState.NotAvailable;

                    return IconWidgetState.NotActive;

                case ItemsCategory.WindowClosed:
                case ItemsCategory.EntranceOpen:
                case ItemsCategory.AccessDoor:
                case ItemsCategory.PresenceDetectorCrowding:
                    // This is the result on the command path when ActiveStatus is not one of the
                    // three values that are tested.
                    IconWidgetState state = IconWidgetState.NotActive;
                    // An OnOff command is looked for first, then a Swipe command. If either
                    // exists, the states follow the command path; otherwise they use the Available
                    // and AvailableActive states. With a null Commands list, the Available path is
                    // used.
                    var ss = model.Commands?.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype)) ?? model.Commands?.FirstOrDefault(c => "SFE_Cmd_Swipe".Equals(c.Sfetype));
                    // Example: an EntranceOpen model with no OnOff or Swipe command and
                    // ActiveStatus Active gets AvailableActive, which has a yellow background, a
                    // yellow SVG and no fill. With an OnOff command it would be Active and filled
                    // instead.
                    if (ss != null)
                    {
                        if (ActiveStatus == ItemsState.Active)
                            state = IconWidgetState.Active;
                        else if (ActiveStatus == ItemsState.NotActive)
                            state = IconWidgetState.NotActive;
                        else if (ActiveStatus == ItemsState.NotAvailable)
                            state = IconWidgetState.NotAvailable;
                    }
                    else
                    {
                        // On the Available path, NotAvailable and any other status keep Available,
                        // because only Active and NotActive are tested.
                        state = IconWidgetState.Available;
                        if (ActiveStatus == ItemsState.Active)
                            state = IconWidgetState.AvailableActive;
                        else if (ActiveStatus == ItemsState.NotActive)
                            state = IconWidgetState.Available;
                    }

                    // Presence and radar detectors always use the Available pair and are drawn at
                    // full size, whether or not a command was found above. NotAvailable is left as
                    // the value computed earlier.
                    if ((model as SystemFunctionData)?.Sstype == "SS_Access_PresenceDetector" ||
                        (model as SystemFunctionData)?.Sstype == "SS_Access_RadarDetector")
                    {
                        FullDimension = true;
                        if (ActiveStatus == ItemsState.Active)
                            state = IconWidgetState.AvailableActive;
                        else if (ActiveStatus == ItemsState.NotActive)
                            state = IconWidgetState.Available;
                    }
                    return state;

                case ItemsCategory.LogicProgram:
                case ItemsCategory.AstroTimerLogicProgram:
                    // In the customize section, programs always show as NotActive, whatever their
                    // status is.
                    ItemsCategory pvmCategory = NavigationManager.Instance.GetMainCategory();
                    // Example: a LogicProgram with ActiveStatus Active shows as Active outside the
                    // customize section, but as NotActive, grey and dimmed, inside it.
                    if (pvmCategory == ItemsCategory.CustomizeCategories)
                        return IconWidgetState.NotActive;

                    else
                    {
                        if (ActiveStatus == ItemsState.Active)
                            return IconWidgetState.Active;

                        else if (ActiveStatus == ItemsState.NotActive)
                            return IconWidgetState.NotActive;

                        else if (ActiveStatus == ItemsState.NotAvailable)
                            return IconWidgetState.NotAvailable;
                    }
                    // Reached outside the customize section when ActiveStatus is none of Active,
                    // NotActive or NotAvailable.
                    return IconWidgetState.NotActive;

                case ItemsCategory.CimAlarm:
                case ItemsCategory.AreeImageList:
                case ItemsCategory.Alarm:
                case ItemsCategory.Area:
                case ItemsCategory.SFESAIGTrigger:
                    // Alarm and area widgets are the only categories here that move IsTrasparent
                    // both ways. Every branch sets it explicitly, but the final fallback leaves it
                    // unchanged.
                    if (ActiveStatus == ItemsState.Active)
                    {
                        IsTrasparent = false;
                        return IconWidgetState.Active;
                    }

                    else if (ActiveStatus == ItemsState.NotActive)
                    {
                        IsTrasparent = false;
                        return IconWidgetState.NotActive;
                    }

                    else if (ActiveStatus == ItemsState.AlarmMemoryNotActive)
                    {
                        // The bordered red state draws a transparent body, and it also clears the
                        // selection.
                        IsTrasparent = true;
                        IsSelected = false;
                        return IconWidgetState.RedBorderedTransparentIcon;
                    }

                    else if (ActiveStatus == ItemsState.Alarm)
                    {
                        IsTrasparent = false;
                        return IconWidgetState.RedIcon;
                    }

                    else if (ActiveStatus == ItemsState.AlarmMemory)
                    {
                        IsTrasparent = false;
                        return IconWidgetState.RedBorderActiveIcon;
                    }

                    // A widget that was in the transparent red-bordered state and then receives
                    // such a status therefore keeps a transparent background and a white SVG.
                    return IconWidgetState.NotActive;

                case ItemsCategory.Scenario:
                case ItemsCategory.CimProgram:
                case ItemsCategory.Users:
                case ItemsCategory.Optionals:
                case ItemsCategory.SettingsInformation:
                case ItemsCategory.SettingsLanguage:
                case ItemsCategory.OpenDoor:
                case ItemsCategory.AccessRedirection:
                case ItemsCategory.InstallationsRegister:
                case ItemsCategory.DenyOpenDoor:
                case ItemsCategory.Calibration:
                case ItemsCategory.CimIntercoternetCamera:
                case ItemsCategory.CustomizeAmbients:
                case ItemsCategory.SettingsBridgeEnabling:
                case ItemsCategory.SettingsVersion:
                case ItemsCategory.AdvancedIrrigation:
                case ItemsCategory.CimAlarmPin:
                case ItemsCategory.IrrigationMonitorSensor:
                case ItemsCategory.SettingsConnections:
                case ItemsCategory.SettingsConnectionsPhilipsCategory:
                case ItemsCategory.SettingsPhilipsBridge:
                case ItemsCategory.CimPhilipsHue:
                case ItemsCategory.KnxDevice:
                case ItemsCategory.Gateway:
                case ItemsCategory.ManageImagesSavedRestored:
                case ItemsCategory.AmbientTemperatureSensor:
                case ItemsCategory.SettingsNotification:
                case ItemsCategory.HomeKit:
                case ItemsCategory.SFEVC_AVdevice:
                case ItemsCategory.SettingsDisplay:
                case ItemsCategory.ClimateModeSelector:
                    // These menu, settings and device tiles always show as NotActive, whatever
                    // ActiveStatus is.
                    return IconWidgetState.NotActive;

                case ItemsCategory.CloseCall:
                    // Call controls have states of their own, and SetBackgroundColor gives each
                    // one a dedicated colour.
                    return IconWidgetState.CloseCallCommand;

                case ItemsCategory.PickUpCall:
                case ItemsCategory.VideoOn:
                    return IconWidgetState.AcceptCallCommand;

                case ItemsCategory.PowerNo:
                case ItemsCategory.PowerOff:
                    // Power tiles are always red and filled, whatever their status.
                    return IconWidgetState.RedIcon;

                case ItemsCategory.AddToGroup:
                    return IconWidgetState.Gestisci;

                case ItemsCategory.CimSPlus:
                    // S-Plus only turns red for RedActiveFilled. Every other status shows as
                    // NotActive.
                    return (ActiveStatus == ItemsState.Alarm) ? IconWidgetState.RedSvgTransparentIcon : IconWidgetState.NotActive;

                // Categories not listed here get the Available state, whatever ActiveStatus is.
                default:
                    // Example: WeatherStationTemperature is not listed, so it gets Available,
                    // which means a light bordered background, a light SVG and no fill.
                    return IconWidgetState.Available;
            }
        }


        /// <summary>
        /// Reads the Category property, so Category must already be set from the model before this
        /// is called.
        /// </summary>
        public IconWidgetShape SetShape()
        {

            // Like SetState, every case returns at once, so the order of the groups does not
            // matter. A category listed in two groups would not compile.
            switch (Category)
            {
                case ItemsCategory.CommandaLogicalProgram:
                case ItemsCategory.Guarda:
                case ItemsCategory.CustomizeCategories:
                    // The main menu tiles use rounded squares and share no shape with other
                    // categories.
                    return IconWidgetShape.RoundedSquare;

                case ItemsCategory.Scenario:
                case ItemsCategory.CimSettings:
                case ItemsCategory.CimProgram:
                case ItemsCategory.Ambiente:
                case ItemsCategory.Troubleshooting:
                case ItemsCategory.Systems:
                case ItemsCategory.Users:
                case ItemsCategory.Optionals:
                case ItemsCategory.SettingsInformation:
                case ItemsCategory.SettingsLanguage:
                case ItemsCategory.Alarm:
                case ItemsCategory.VideocallCallList:
                case ItemsCategory.Entrances:
                case ItemsCategory.SFEVC_VideoCall:
                case ItemsCategory.CameraReset:
                case ItemsCategory.Statistics:
                case ItemsCategory.CimIntercoternetCamera:
                case ItemsCategory.CustomizeAmbients:
                case ItemsCategory.SettingsBridgeEnabling:
                case ItemsCategory.SettingsVersion:
                case ItemsCategory.AdvancedIrrigation:
                case ItemsCategory.SFESAIGCentralUnit:
                case ItemsCategory.IrrigationZone:
                case ItemsCategory.IrrigationSequence:
                case ItemsCategory.IrrigationMonitorSensor:
                case ItemsCategory.SettingsConnections:
                case ItemsCategory.SettingsConnectionsPhilipsCategory:
                case ItemsCategory.SettingsPhilipsBridge:
                case ItemsCategory.CimPhilipsHue:
                case ItemsCategory.GenericWebPage:
                case ItemsCategory.Gateway:
                case ItemsCategory.ManageImagesSavedRestored:
                case ItemsCategory.AmbientTemperatureSensor:
                case ItemsCategory.SettingsNotification:
                case ItemsCategory.HomeKit:
                case ItemsCategory.SettingsDisplay:
                    return IconWidgetShape.Square;

                case ItemsCategory.Tapparelle:
                case ItemsCategory.ShutterPosition:
                case ItemsCategory.ShutterClosed:
                case ItemsCategory.ShutterOpen:
                case ItemsCategory.ShutterSlatUp:
                case ItemsCategory.SlatPos0:
                case ItemsCategory.SlatPos1:
                case ItemsCategory.SlatPos2:
                case ItemsCategory.SlatPos3:
                case ItemsCategory.SlatPos100:
                case ItemsCategory.Luci:
                case ItemsCategory.Generic:
                case ItemsCategory.Multimedia:
                case ItemsCategory.ScenarioWithB:
                case ItemsCategory.Switch:
                case ItemsCategory.CostChart:
                case ItemsCategory.Doors:
                case ItemsCategory.NfcReader:
                case ItemsCategory.MicrophoneOn:
                case ItemsCategory.AppInformation:
                case ItemsCategory.CimAllLightsOff:
                case ItemsCategory.TimerRemove:
                case ItemsCategory.TimerAdd:
                case ItemsCategory.CloseCall:
                case ItemsCategory.PickUpCall:
                case ItemsCategory.OpenDoor:
                case ItemsCategory.AreeImageList:
                case ItemsCategory.AccessRedirection:
                case ItemsCategory.Area:
                case ItemsCategory.CimAlarmOutput:
                case ItemsCategory.CimAlarmSounderStrobe:
                case ItemsCategory.DoorOn:
                case ItemsCategory.VideoOn:
                case ItemsCategory.MicrophoneMute:
                case ItemsCategory.InstallationsRegister:
                case ItemsCategory.DenyOpenDoor:
                case ItemsCategory.Calibration:
                case ItemsCategory.PowerNo:
                case ItemsCategory.PowerOff:
                case ItemsCategory.VideocallMobile:
                case ItemsCategory.SilentMode:
                case ItemsCategory.SFEVC_AbsenceProgram:
                case ItemsCategory.SFEVC_videocenterSegreteria:
                case ItemsCategory.DeleteEnergyConsumitionChart:
                case ItemsCategory.DeleteEnergyProductionChart:
                case ItemsCategory.ClimaControl:
                case ItemsCategory.Heating:
                case ItemsCategory.Cooling:
                case ItemsCategory.ClimateReduction:
                case ItemsCategory.ClimateReplica:
                case ItemsCategory.AmbientPowerMeter:
                case ItemsCategory.HeatingAlternative:
                case ItemsCategory.CoolingAlternative:
                case ItemsCategory.AmbientClimateAggregated:
                case ItemsCategory.ClimaEmergency:
                case ItemsCategory.CimProgrammingUnitStart:
                case ItemsCategory.CimProgrammingUnitStop:
                case ItemsCategory.WindowClosed:
                case ItemsCategory.EntranceOpen:
                case ItemsCategory.AccessDoor:
                case ItemsCategory.CimAlarmPin:
                case ItemsCategory.SwitchOn:
                case ItemsCategory.Scale:
                case ItemsCategory.FewHue:
                case ItemsCategory.LuciRGB:
                case ItemsCategory.AllLights:
                case ItemsCategory.CimKNX:
                case ItemsCategory.CimClimaMultiSplit:
                case ItemsCategory.KnxDevice:
                case ItemsCategory.CimClimaMultiSplitO:
                case ItemsCategory.CimClimaMultiSplitMaster:
                case ItemsCategory.Lock:
                case ItemsCategory.PresenceDetectorStandard:
                case ItemsCategory.AddToGroup:
                case ItemsCategory.SFEVC_AVdevice:
                case ItemsCategory.SFESAIGTrigger:
                case ItemsCategory.ClimateModeSelector:
                case ItemsCategory.PresenceDetectorCrowding:
                    return IconWidgetShape.Circle;

                case ItemsCategory.CimLight:
                case ItemsCategory.CimCentralUnit:
                case ItemsCategory.Thermostat:
                case ItemsCategory.Audios:
                case ItemsCategory.EntranceClosed:
                case ItemsCategory.CimGeneral:
                case ItemsCategory.CimScenario:
                case ItemsCategory.CimAlarm:
                case ItemsCategory.CimControlPanel:
                case ItemsCategory.CimHVAC:
                case ItemsCategory.CimCamera:
                case ItemsCategory.LastMinuteConsumption:
                case ItemsCategory.FavouritesMoveDown:
                case ItemsCategory.FavouritesMoveUp:
                case ItemsCategory.FavouritesRemove:
                case ItemsCategory.Irrigator:
                case ItemsCategory.SFEVC_BuildingEntranceDevice:
                case ItemsCategory.SFEVC_AllarmeMod:
                    return IconWidgetShape.Hexagon;

                case ItemsCategory.LogicProgram:
                case ItemsCategory.AstroTimerLogicProgram:
                    // This needs Application.Current.MainPage to exist. Pages are matched by a
                    // substring of their type name, so a renamed page class changes the result.
                    // Programs are squares only in the customize section, and only when neither a
                    // ChooseElements page nor an AmbientDetails page is on the navigation stack.
                    ItemsCategory pvmCategory = NavigationManager.Instance.GetMainCategory();
                    bool isSearchPage = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Any(p => p.GetType().Name.Contains("ChooseElementsPage") || p.GetType().Name.Contains("AmbientDetails"));
                    // Example: in the Guarda section a LogicProgram is a circle. In the customize
                    // section it is a square, unless a ChooseElements or AmbientDetails page is on
                    // the stack, which makes it a circle again.
                    return (pvmCategory != ItemsCategory.CustomizeCategories || isSearchPage)
                        ? IconWidgetShape.Circle
                        : IconWidgetShape.Square;

                case ItemsCategory.WeatherStationTemperature:
                case ItemsCategory.WeatherStationHumidity:
                case ItemsCategory.WeatherStationRain:
                case ItemsCategory.WeatherStationWind:
                case ItemsCategory.WeatherStationPressure:
                case ItemsCategory.CimSPlus:
                    // None means no frame shape is drawn; weather readings are shown through their
                    // text instead.
                    return IconWidgetShape.None;
            }

            // Categories not listed fall back to a hexagon.
            return IconWidgetShape.Hexagon;
        }

        /// <summary>
        /// Example: a SystemFunctionData whose Sftype is not in SfPlantSeldatixList gets true,
        /// while a SettingItemModel or a widget without a model gets false.
        /// </summary>
        public void SetCanBeAddedToFavourites()
        {
            // The conditional operator binds after all the "||" tests, so the whole chain is its
            // condition. Favourites are allowed only when Model is not null, is none of the first
            // four types, and is not a SystemFunctionData whose Sftype is in the plant SELDATIX list.
            CanBeAddedToFavourites = Model == null ||
                        Model is SettingItemModel ||
                        Model is CommandItemModel ||
                        Model is HomeItem ||
                        Model is WebViewModel ||
                        Model is SystemFunctionData
                        mySf && SystemFunction.SfPlantSeldatixList.Contains(mySf.Sftype) ?
                        false : true;
        }

        /// <summary>
        /// A SystemFunctionData can map to a different icon category than its own Category, so the
        /// switch uses that icon category.
        /// </summary>
        private string SetSvgFileName(ISystemFunction model)
        {          
            // Starts from the model's own category. It is replaced by the icon category for
            // SystemFunctionData, and other model types keep their category.
            var realCategory = model.Category;

            if (model is SystemFunctionData sf)
            {
                realCategory = SystemFunctionDataViewModel.GetIconCategory(sf);
            }

            // Each branch returns at once. Several categories share an icon name; for example,
            // CimCamera, SFEVC_VideoCall, CameraReset and SFEVC_Cameras all give the camera icon.
            switch (realCategory)
            {
                //l'icona del device KNX
                case ItemsCategory.KnxDevice:
                    // The KNX icon is looked up from the stored model's Uid, not from the
                    // argument.
                    return KnxUtils.GetKnxDeviceIconByCategory(_model.Uid);

                case ItemsCategory.CimSettings:
                    return "SS_opzioni_rete";

                case ItemsCategory.GenericWebPage:
                    return "webview_generica";

                case ItemsCategory.Tapparelle:
                    // Each shutter and slat category maps to one fixed position icon, so the name
                    // here does not follow a live position value.
                    return "SS_Shutter_Position_0";

                case ItemsCategory.ShutterPosition:
                    return "SS_Shutter_Position_0_33";

                case ItemsCategory.ShutterClosed:
                    return "SS_Shutter_Position_34_66";

                case ItemsCategory.ShutterOpen:
                    return "SS_Shutter_Position_67_99";

                case ItemsCategory.ShutterSlatUp:
                    return "SS_Shutter_Position_100";

                case ItemsCategory.CimProgram:
                    return "SS_system bar_home";

                case ItemsCategory.SlatPos0:
                    return "SS_Slat_Position_0";

                case ItemsCategory.SlatPos1:
                    return "SS_Slat_Position_1-33";

                case ItemsCategory.SlatPos2:
                    return "SS_Slat_Position_34-66";

                case ItemsCategory.SlatPos3:
                    return "SS_Slat_Position_67-99";

                case ItemsCategory.SlatPos100:
                    return "SS_Slat_Position_100";

                case ItemsCategory.Luci:
                case ItemsCategory.Scale:
                case ItemsCategory.FewHue:
                case ItemsCategory.LuciRGB:
                case ItemsCategory.AllLights:
                    // All the light variants share one dimmer icon, whatever their colour or scale
                    // capabilities.
                    return "SS_Light_DimmerRGB_State";

                case ItemsCategory.DimmerBit:
                    return "SC_Dimmer";

                case ItemsCategory.HomePageLogin:
                    return "SS_home_login";

                case ItemsCategory.Home:
                    return "bcr_home";

                case ItemsCategory.Scenario:
                case ItemsCategory.ScenarioWithB:
                    return "SS_scenario";

                case ItemsCategory.CommandaLogicalProgram:
                    return "bcr_comanda";

                case ItemsCategory.Guarda:
                    return "bcr_guarda";

                case ItemsCategory.CustomizeCategories:
                    return "bcr_personalizza";

                case ItemsCategory.Systems:
                    return "bcr_sistemi";

                case ItemsCategory.Users:
                    return "SS_utenti";

                case ItemsCategory.CimCentralUnit:
                    return "SC_Serrande";

                case ItemsCategory.CimScenario:
                case ItemsCategory.AdvancedIrrigation:
                case ItemsCategory.LogicProgram:
                    // For LogicProgram, this on-form name is applied after State during a model
                    // update. The off form comes back only on a later State assignment, for
                    // example through ActiveStatus, which runs SetLogicalProgramIcon without this
                    // method.
                    return "SC_Programmi";

                case ItemsCategory.AstroTimerLogicProgram:
                    return "SS_programmastro";

                case ItemsCategory.CimGeneral:
                    return "SC_Attuatori";

                
                case ItemsCategory.CimAlarm:    
                case ItemsCategory.Alarm:
                    return "SC_By-alarm";


                case ItemsCategory.CimControlPanel:
                    return "SC_Citofonia";

                case ItemsCategory.SilentMode:
                    return "SFE_VC_silenzioso" ;

                case ItemsCategory.SFEVC_AbsenceProgram:
                    return "SFE_VC_assente";

                case ItemsCategory.SFEVC_videocenterSegreteria:
                    return "SFE_VC_segreteria";

                case ItemsCategory.CimCamera:
                return "SC_Telecamere";

                case ItemsCategory.CimHVAC:
                case ItemsCategory.CimAlarmOutput:
                case ItemsCategory.CimAlarmSounderStrobe:
                case ItemsCategory.CimAlarmPin:
                case ItemsCategory.CimAux:
                    return "SC_Attuatori";

                case ItemsCategory.LightOn:
                    return "SC_Luci";

                case ItemsCategory.DoorOn:
                    return "SFE_apriporta";

                case ItemsCategory.Ambiente:
                case ItemsCategory.AmbientTemperatureSensor:
                    // Example: ambient id 0 gives the explore icon. Id 4 with no children gives
                    // "SS_ambiente", and with children "SS_ambiente_m". An
                    // AmbientTemperatureSensor that is not an AmbientDataModel gives
                    // "SS_ambiente".
                    var myAmbient = model as AmbientDataModel;

                    if (myAmbient != null)
                    {
                        // Ambient id 0 gets the home explore icon. Other ambients get the
                        // multi-room icon only when they have children.
                        if (myAmbient.IdAmbient == 0)
                            return "SS_home_Esplora";

                        return myAmbient.ChildrenAmbient.Count == 0 ? "SS_ambiente" : "SS_ambiente_m";
                    }
                    return "SS_ambiente";

                case ItemsCategory.Optionals:
                    return "opzioni";

                case ItemsCategory.SettingsConnections:
                    return "SS_Int";

                case ItemsCategory.SettingsConnectionsPhilipsCategory: 
                    return "IN_Philips_cat";

                case ItemsCategory.SettingsPhilipsBridge: 
                    return "IN_Philips_Bridge";

                case ItemsCategory.HomeKit:
                    return "homekit";

                case ItemsCategory.CimPhilipsHue:
                    return "IN_Philips_Hue";

                case ItemsCategory.SettingsInformation:
                    return "SS_opzioni_info";

                case ItemsCategory.CimIntercoternetCamera:
                    return "SC_Citofonia";

                case ItemsCategory.VideocallMobile:
                    return "Inbox_videocit";

                case ItemsCategory.AppInformation:
                    return "SS_app";

                case ItemsCategory.CostChart:
                    return "SC_Serrande";

                case ItemsCategory.SettingsLanguage:
                    return "SS_opzioni_lingua";

                case ItemsCategory.CimAllLightsOff:
                    return "SS_Light_allOFF";

                case ItemsCategory.TimerAdd:
                    return "SFE_Cmd_XXXAmountSetpoint_more";

                case ItemsCategory.TimerRemove:
                    return "SFE_Cmd_XXXAmountSetpoint_less";

                case ItemsCategory.CloseCall:
                    return "SFE_chiamataOFF";

                case ItemsCategory.PickUpCall:
                    return "SFE_chiamata";

                case ItemsCategory.VideoOn:
                    return "SFE_video_ON";

                case ItemsCategory.OpenDoor:
                    return "SFE_apriporta";

                case ItemsCategory.MicrophoneMute:
                    return "SFE_microfono_OFF";

                case ItemsCategory.InstallationsRegister:
                    return "SFE_Cmd_sequenza";

                case ItemsCategory.DenyOpenDoor:
                    return "SFE_Cmd_adatta";

                case ItemsCategory.Calibration:
                    return "SS_list_calibra";

                case ItemsCategory.AccessRedirection:
                    return "SFE_Inoltra";

                case ItemsCategory.AreeImageList:
                    // The area icon name is built from the model's area state by SetImageArea.
                    return SetImageArea(model);

                case ItemsCategory.Area:
                    return "SFE_aree";

                case ItemsCategory.VideocallCallList:
                    // Example: an SfDataVideoEntryphone with Sstype "SS_Mobile" gives
                    // "SFE_mobile", and a non-mobile one that is not local gives
                    // "SFE_appartamento".
                    var videoCenter = model as SfDataVideoEntryphone;
                    if (videoCenter != null)
                    {
                        // A mobile entry is checked before IsLocal. Models of other types fall
                        // back to the local-station icon.
                        if (videoCenter.Sstype == "SS_Mobile")
                            return "SFE_mobile";

                        return videoCenter.IsLocal ? "SFE_posto" : "SFE_appartamento";
                    }
                    return "SFE_posto";

                case ItemsCategory.Entrances:
                    // Logs at debug level the IsCamera value used for this choice.
                    Comm.Log.LogBroker.Instance.TraceDebug($"Set SVG, IsCamera - {IsCamera}");
                    // The result depends on IsCamera at the moment this is called. Setting
                    // IsCamera to true recomputes the name, but setting it to false does not.
                    return IsCamera? "SC_Telecamere" : "SFE_esterno";

                case ItemsCategory.PowerNo:
                    return "SS_Power_NO";

                case ItemsCategory.SFEVC_VideoCall:
                    return "SC_Telecamere";

                case ItemsCategory.SFESAIGCentralUnit:
                    return "SFE_portineria";

                case ItemsCategory.CameraReset:
                    return "SC_Telecamere";

                case ItemsCategory.LastMinuteConsumption:
                    return "SS_energia";

                case ItemsCategory.FavouritesMoveUp:
                    return "SFE_Cmd_impulsi_acqua";

                case ItemsCategory.CommandSempliceStatus:
                case ItemsCategory.SettingsVersion:
                    return "SC_Sensori";

                case ItemsCategory.FavouritesMoveDown:
                    return "SFE_Cmd_impulsi_ParzialeElettrico";

                case ItemsCategory.FavouritesRemove:
                    return "SFE_Cmd_impulsi_gas";

                case ItemsCategory.SFEVC_AllarmeMod:
                    return "SC_Clima";
                       
                case ItemsCategory.Statistics:
                    return "SS_energia";
                        
                case ItemsCategory.PowerOff:
                    return "SS_Power_NO";
        
                case ItemsCategory.CustomizeAmbients:
                case ItemsCategory.Thermostat:
                    return "SC_Clima";

                case ItemsCategory.DeleteEnergyConsumitionChart:
                    return "SFE_Cmd_tutto_on";

                case ItemsCategory.DeleteEnergyProductionChart:
                    return "SFE_Cmd_tutto_off";

                case ItemsCategory.CimProgrammingUnitStart:
                    return "SFE_progr_avvia";

                case ItemsCategory.CimProgrammingUnitStop:
                    return "SS_programma_OFF";

                case ItemsCategory.CimSPlus:
                    return "SS_Sensor_InterfaceContact_OUT";

                case ItemsCategory.ClimaControl:
                    // Depends on the constructor flag, so the same model draws different icons in
                    // widgets built with and without drawAlternativeIcon.
                    if (_drawAlternativeIcon)
                        return "SS_Clima_General_OutStatus_State_Alternative";
                    return "SS_Clima_General_OutStatus_State";

                case ItemsCategory.WeatherStationTemperature:
                    return "SS_Sensor_Temperature_read";

                case ItemsCategory.WeatherStationHumidity:
                    return "SS_Sensor_Humidity_read";

                case ItemsCategory.WeatherStationWind:
                    return "SS_Sensor_WindSpeed_OUT";

                case ItemsCategory.WeatherStationRain:
                    return "SS_Sensor_RainAmount_OUT";

                case ItemsCategory.WeatherStationPressure:
                    return "SS_Sensor_Pressure_OUT";

                case ItemsCategory.AmbientClimateAggregated:
                    return "SS_Clima_General_Cmd_aggrega";

                case ItemsCategory.Heating:
                    return "SFE_Cmd_ChangeCOOLING";

                case ItemsCategory.Cooling:
                    return "SFE_Cmd_ChangeHEATING";

                case ItemsCategory.ClimateReduction:
                    return "SFE_Cmd_ChangeDEADZONE";

                case ItemsCategory.ClimateReplica:
                    return "SFE_Clima_replica";

                case ItemsCategory.AmbientPowerMeter:
                    return "SS_Light_FadingShow_State";

                case ItemsCategory.ClimaGeneralWithDayAlternative:
                    return "SS_Clima_General_State_Day";

                case ItemsCategory.HeatingAlternative:
                    return "SFE_Clima_Tauto";

                case ItemsCategory.CoolingAlternative:
                    return "SFE_Clima_Taltre";

                case ItemsCategory.CommandClimateOff:
                    return "SFE_Cmd_HVACMstatusCOOLING";

                case ItemsCategory.CommandClimateOff2:
                    return "SFE_Cmd_HVACMstatusHEATING";

                case ItemsCategory.CommandClimateReduction:
                    return "SFE_Cmd_HVACModeREDUCTION";

                case ItemsCategory.CommandClimateOptions:
                    return "SFE_Cmd_HVACModeOPTIONS";

                case ItemsCategory.CommandGlobalClimatization:
                    return "SFE_Cmd_HVACModeOFF";

                case ItemsCategory.CommandClimateAuto:
                    return "SFE_Cmd_HVACModeAUTO";

                case ItemsCategory.CommandClimateManual:
                    return "SFE_Cmd_HVACModeMANUAL";

                case ItemsCategory.CommandClimateAntiFreeze:
                    return "SFE_Cmd_HVACModeANTIGELO";

                case ItemsCategory.CommandClimateAbsence:
                    return "SFE_Cmd_HVACModeABSENCE";

                case ItemsCategory.ClimaEmergency:
                    return "SS_Clima_General_Cmd_annulla";

                case ItemsCategory.CimClimaMultiSplit:
                case ItemsCategory.CimClimaMultiSplitO:
                case ItemsCategory.CimClimaMultiSplitMaster:
                    return "SS_Clima_Mitsu_OutStatus_State";

                case ItemsCategory.CommandClimateMitsubishi:
                    return "SS_Clima_Mitsu_OutStatus_State_Alternative";

                case ItemsCategory.ClimateSummerWinterSwitch:
                    return "SFE_Clima_mezzastagione";

                case ItemsCategory.SettingsBridgeEnabling:
                    return "SS_abilitazioni_bridge";

                case ItemsCategory.Multimedia:
                case ItemsCategory.Audios:
                    return "SC_Multimedi";

                case ItemsCategory.EntranceClosed:
                case ItemsCategory.WindowClosed:
                    return "SFE_Ingresso_closed";

                case ItemsCategory.EntranceOpen:
                    return "SFE_Ingresso_open";

                case ItemsCategory.AccessDoor:
                case ItemsCategory.CommandAccessRedirection:
                case ItemsCategory.Lock:
                    return "SFE_apriporta";

                case ItemsCategory.PresenceDetectorStandard:
                    return "436_presenza";

                case ItemsCategory.PresenceDetectorCrowding:
                    // Example: a crowding detector whose SFE_State_Crowding value is "True" gets
                    // "596_presenza_AFF". A value of "False", a missing state, a null States list
                    // or a model that is not a SystemFunctionData gives "436_presenza".
                    var p = model as SystemFunctionData;

                    // The comparison is case-sensitive against bool's string form, "True", so a
                    // value such as "true" shows the normal presence icon. A state with a null
                    // Sfetype would make Equals throw.
                    string on = (p is SystemFunctionData) ? p.States?.FirstOrDefault(state => state.Sfetype.Equals("SFE_State_Crowding"))?.Value : null;
                    return (on?.Equals(true.ToString()) == true) ? "596_presenza_AFF" : "436_presenza";

                case ItemsCategory.Irrigator:
                case ItemsCategory.IrrigationZone:
                case ItemsCategory.IrrigationSequence:
                case ItemsCategory.IrrigationMonitorSensor:
                    return "SC_irriga";

                case ItemsCategory.SFEVC_BuildingEntranceDevice:
                    return "SFE_appartamento";

                case ItemsCategory.IconLoading:
                    return "SS_notsys_anom";

                case ItemsCategory.GatewayCommunicationRegister:
                    return "SS_opzioni_rete";

                case ItemsCategory.SFEVC_Communication:
                    return "SC_Citofonia";

                case ItemsCategory.SFEVC_Cameras:
                    return "SC_Telecamere";

                case ItemsCategory.SFEVC_Alarm:
                    return "SC_By-alarm";

                case ItemsCategory.SFEVC_WeatherStation:
                    return "SC_Serrande";

                case ItemsCategory.SFEVC_WeatherStation_OutStatus:
                    return "SC_Ingressi";

                case ItemsCategory.RegisterLight:
                    return "SC_Luci";

                case ItemsCategory.MultimediaRegister:
                    return "SC_Multimedi";

                case ItemsCategory.ClimateRegister:
                    return "SC_Clima";

                case ItemsCategory.SensorRegister:
                    return "SC_Sensori";

                case ItemsCategory.EnergyRegister:
                    return "SC_Consumi";

                case ItemsCategory.IrrigationRegister:
                    return "SC_irriga";

                case ItemsCategory.PlantRegister:
                    return "SC_Programmi";

                case ItemsCategory.ShuttersRegister:
                    return "SC_Attuatori";

                case ItemsCategory.ManageImagesSavedRestored:
                    return "SS_app";

                case ItemsCategory.SettingsNotification:
                    return "SS_notifi";

                case ItemsCategory.AddToGroup:
                    return "SS_add";

                case ItemsCategory.SFEVC_AVdevice:
                    return "SFE_AVdevice";

                case ItemsCategory.SettingsDisplay:
                    return "SS_opzioni_display";

                case ItemsCategory.ClimateModeSelector:
                    return "SC_Clima";

                case ItemsCategory.SFESAIGTrigger:
                    return "SFE_SELDATIX";

                // Unknown categories fall back to the light icon.
                default:
                    return "SC_Luci";
            }
        }

        /// <summary>
        /// Example: a SystemFunctionData with no area state gives "SFE_area1". An area state with a
        /// null Value gives "SFE_area", because concatenating null adds nothing.
        /// </summary>
        private string SetImageArea(ISystemFunction model)
        {
            // If the model is not SystemFunctionData, the whole chain gives null and area 1 is
            // used. For a SystemFunctionData, States must not be null. Area value "3" gives
            // "SFE_area3".
            var area = (model as SystemFunctionData)?.States.FirstOrDefault(s => "SFE_State_AreaId".Equals(s.Sfetype));

            if (area != null)
            {
                return "SFE_area" + area.Value;
            }
            return "SFE_area1";
        }

        /// <summary>
        /// Called from the State setter, so the program icon switches between its on and off forms
        /// whenever the state changes. In the customize section it is left alone.
        /// </summary>
        private void SetLogicalProgramIcon(IconWidgetState state)
        {
            // Reads the navigation main category on each State assignment, so the same state can
            // give a different icon depending on the current section.
            ItemsCategory pvmCategory = NavigationManager.Instance.GetMainCategory();

            if (pvmCategory != ItemsCategory.CustomizeCategories)
            {

                if (Category == ItemsCategory.LogicProgram)
                {
                    // Example: NotAvailable, like Active, gives the on form "SC_Programmi"; only
                    // NotActive gives "SS_programma_OFF". Assigning SvgName here also signals a
                    // redraw.
                    SvgName = state == IconWidgetState.NotActive ? "SS_programma_OFF" : "SC_Programmi";
                }
                else if (Category == ItemsCategory.AstroTimerLogicProgram)
                {
                    SvgName = state == IconWidgetState.NotActive ? "SS_programma_OFF" : "SS_programmastro";
                }
            }
        }

        /// <summary>
        /// Filled states paint the background. Bordered and available states leave the body
        /// unfilled.
        /// </summary>
        private bool SetIsFilled(IconWidgetState state)
        {
            // Among the states used in this class, Available, AvailableActive, NotAvailable,
            // RedBorderedTransparentIcon and ActiveWhite fall to the default and are unfilled.
            switch (state)
            {
                case IconWidgetState.Active:
                case IconWidgetState.NotActive:
                case IconWidgetState.RedIcon:
                case IconWidgetState.RedSvgTransparentIcon:
                case IconWidgetState.Gestisci:
                case IconWidgetState.Esplora:
                case IconWidgetState.Personalizza:
                case IconWidgetState.Sistema:
                case IconWidgetState.CloseCallCommand:
                case IconWidgetState.AcceptCallCommand:
                case IconWidgetState.RedBorderActiveIcon:
                    return true;

                default: return false;
            }
        }

        /// <summary>
        /// Public, so it can be called for any state. It reads the _isTrasparent field at call
        /// time, not the property. Example: NotAvailable on a non-transparent widget gives
        /// IconDarkBordered.
        /// </summary>
        public SKColor SetBackgroundColor(IconWidgetState state)
        {
            
            // Transparent widgets always get a transparent background, whatever their state.
            var color = SKColors.Transparent;

            if (!_isTrasparent)
            {
                switch (state)
                {
                    case IconWidgetState.Active:
                    case IconWidgetState.AvailableActive:
                    case IconWidgetState.RedBorderActiveIcon:
                        // Active, AvailableActive and RedBorderActiveIcon share the yellow
                        // background, and RedBorderActiveIcon also gets the red border from
                        // SetBorderColor.
                        color = UIHelper.Yellow.ToSKColor();
                        break;

                    case IconWidgetState.NotActive:
                    case IconWidgetState.Sistema:
                        color = UIHelper.IconGrayBackground.ToSKColor();
                        break;

                    case IconWidgetState.Available:
                        color = UIHelper.IconLightBordered.ToSKColor();
                        break;

                    case IconWidgetState.NotAvailable:
                        color = UIHelper.IconDarkBordered.ToSKColor();
                        break;

                    case IconWidgetState.Gestisci:
                        color = UIHelper.ColoreSfondoComanda.ToSKColor();
                        break;

                    case IconWidgetState.Esplora:
                        color = UIHelper.ColoreSfondoGuarda.ToSKColor();
                        break;

                    case IconWidgetState.Personalizza:
                        color = UIHelper.ColoreSfondoPersonalizza.ToSKColor();
                        break;

                    case IconWidgetState.CloseCallCommand:
                        color = UIHelper.ColoreChiudiChiamata.ToSKColor();
                        break;

                    case IconWidgetState.AcceptCallCommand:
                        color = UIHelper.ColoreRispondiChiamata.ToSKColor();
                        break;

                    case IconWidgetState.RedIcon:
                    case IconWidgetState.RedSvgTransparentIcon:
                        // Both red states share the alarm red background. RedSvgTransparentIcon
                        // differs only in its red SVG colour from SetSvgColor.
                        color = UIHelper.IconAlarmRed.ToSKColor();
                        break;

                    // ActiveWhite and unlisted states return early; the result is the same as
                    // setting color and breaking.
                    case IconWidgetState.ActiveWhite:
                        return SKColors.White;

                    default:
                        return SKColors.Transparent;
                }
            }

            return color;
        }

        /// <summary>
        /// The local named BorderColor hides the property inside this method; only its value is
        /// returned.
        /// </summary>
        SKColor SetBorderColor(IconWidgetState state)
        {
            // Only the two red-bordered states get a visible border.
            SKColor BorderColor = (state == IconWidgetState.RedBorderedTransparentIcon || state == IconWidgetState.RedBorderActiveIcon) ? UIHelper.IconAlarmRed.ToSKColor() : SKColors.Transparent;

            return BorderColor;
        }

        /// <summary>
        /// Virtual so subclasses can choose title colours differently. The State setter calls it on
        /// every assignment.
        /// </summary>
        protected virtual SKColor SetTopTitleColor(IconWidgetState state)
        {
            // When top-title updates are disabled, the current colour is kept unchanged.
            if (DoNotUpdateTopTitle)
                return _topTitleColor;

            SKColor color = SKColors.White;

            // Only NotActive dims the title; every other state uses white.
            if (state == IconWidgetState.NotActive && !DoNotUpdateTopTitle)
                color = _textLightGrayColor;

            return color;
        }

        /// <summary>
        /// Example: Active, RedIcon and RedBorderActiveIcon, which sit on a yellow or red
        /// background, get the dark SVG colour. NotAvailable reuses the dark bordered colour.
        /// </summary>
        private SKColor SetSvgColor(IconWidgetState state)
        {
            switch (state)
            {
                case IconWidgetState.NotActive:
                case IconWidgetState.RedBorderedTransparentIcon:
                case IconWidgetState.Available:
                case IconWidgetState.Gestisci:
                case IconWidgetState.Esplora:
                case IconWidgetState.Personalizza:
                case IconWidgetState.Sistema:
                case IconWidgetState.CloseCallCommand:
                case IconWidgetState.AcceptCallCommand:
                    return UIHelper.IconLightSvg.ToSKColor();

                case IconWidgetState.Active:
                case IconWidgetState.RedIcon:
                case IconWidgetState.RedBorderActiveIcon:
                    return UIHelper.IconDarkSvg.ToSKColor();

                case IconWidgetState.RedSvgTransparentIcon:
                    return UIHelper.IconAlarmRed.ToSKColor();

                case IconWidgetState.NotAvailable:
                    return UIHelper.IconDarkBordered.ToSKColor();

                case IconWidgetState.AvailableActive:
                    return UIHelper.Yellow.ToSKColor();

                // States not listed, such as ActiveWhite, make the icon invisible.
                default:
                    return SKColors.Transparent;
            }
        }

        /// <summary>
        /// Only the Gateway category shows the side icon; every other category hides it.
        /// </summary>
        private bool SetShowSideIcon(ISystemFunction model)
        {
            if (model.Category == ItemsCategory.Gateway)
                return true;

            return false;
        }

        /// <summary>
        /// The padding depends on the device: 1.5 on ipad, 2 on ipad10 and ipad13, and 0 on
        /// everything else.
        /// </summary>
        private void SetDefaultTopTitlePadding()
        {
            // Its only call is in the constructor, so the padding reflects the device type at
            // construction time.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.ipad:
                    TopTitlePadding = 1.5f;
                    break;
                case DeviceType.ipad10:
                case DeviceType.ipad13:
                    TopTitlePadding = 2f;
                    break;
                default:
                    TopTitlePadding = 0f;
                    break;
            }

        }

        /// <summary>
        /// The base version always enables the widget. Subclasses can override it to depend on the
        /// connected gateways.
        /// </summary>
        public virtual bool SetEnabled(ConcurrentObservableCollection<IpcClient> connectedGateways)
        {
            return true;
        }

        /// <summary>
        /// This must be called, even for widgets built without a model. Otherwise the shared
        /// gateway collection keeps a reference to this instance.
        /// </summary>
        public virtual void Dispose()
        {
            // Removing a handler that is not attached does nothing for a standard event, so a
            // second Dispose call has no further effect.
            ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged -= OnConnectedGatewaysChanged;
        }
    }
}
