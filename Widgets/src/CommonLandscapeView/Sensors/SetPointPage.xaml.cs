/*
 * A Xamarin.Forms page where the user picks an alarm threshold for one sensor and sends it to that
 * sensor's gateway. The constructor sets up the value selector from the sensor data, builds the
 * title and subtitle, binds a SetPointModel and creates two commands. The top bar buttons reach
 * those commands through the model, and the Close and Accept buttons reach them through click
 * handlers attached in OnAppearing. Accepting reloads the sensor from Realm by its uid and sends
 * the selector value through a command whose Sfetype contains "Setpoint". Both paths then raise
 * OnPageClosed and remove the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using SFUtils = ByMeLib.SFUtils;
using Widgets.BlurView;
using Widgets.CustomButton;
using Widgets.TopBar;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Sensors
{

    public partial class SetPointPage : ByMeContentPage
    {

        /// <summary>
        /// Raised by both commands before Navigation.RemovePage, so listeners run while the page is
        /// still in the navigation stack.
        /// </summary>
        public event EventHandler OnPageClosed;

        /// <summary>
        /// Shared by the top bar and the Accept button handler, and null until InitCommands runs at
        /// the end of the constructor.
        /// </summary>
        private Command AcceptCommand;

        private Command CloseCommand;
        
        private readonly SetPointModel _model;


        /// <summary>
        /// Kept so that accepting reloads the sensor from the database, rather than using the
        /// SensorData passed to the constructor.
        /// </summary>
        private readonly string _sensorUid;

        /// <summary>
        /// Gives the localized sensor name for the title, keyed by sensor type. A type missing
        /// here, such as one not listed, leaves the name null.
        /// </summary>
        private readonly Dictionary<string, string> _ssTypeToResource = new Dictionary<string, string>
        {
            { "SS_Sensor_Pressure", AppResources.Pressure },
            { "SS_Sensor_Humidity", AppResources.Humidity },
            { "SS_Sensor_WindSpeed", AppResources.WindSpeed },
            { "SS_Sensor_InterfaceContact", AppResources.InterfaceContact },
            { "SS_Sensor_ExternalTemperature", AppResources.ExternalTemperature },
            { "SS_Sensor_Temperature", AppResources.Temperature },
            { "SS_Sensor_AirQuality", AppResources.AirQuality },
            { "SS_Sensor_Current", AppResources.Current },
            { "SS_Sensor_Generic", AppResources.Generic },
            { "SS_Sensor_Luminosity", AppResources.Luminosity },
            { "SS_Sensor_Power", AppResources.Power },
            { "SS_Sensor_RainAmount", AppResources.RainAmount },
            { "SS_Sensor_Tension", AppResources.Tension },
            { "SS_Sensor_VolumeFlow", AppResources.VolumeFlow },
            { "SS_Sensor_WeatherStation", AppResources.WheatherStation }
        };

      public SetPointPage(SFUtils.SensorData data)
        {
            
            InitializeComponent();
            
            // Star widths are proportional. They total 0.8, so the middle column gets 0.55 / 0.8 ≈
            // 69% of the width and each side gets about 16%.
            if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
            {
                gridContainer.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    
                    new ColumnDefinition { Width = new GridLength(0.125,GridUnitType.Star ) },
                    new ColumnDefinition { Width = new GridLength(0.55,GridUnitType.Star ) },
                    new ColumnDefinition { Width = new GridLength(0.125,GridUnitType.Star ) }


                };    
            }



            NavigationPage.SetHasNavigationBar(this,
                false);


            // Runs before _model exists, because it only touches ValueSelector.
            SetValueTimePicker(data);
        
            _sensorUid = data.SfUid;
            // The close and confirm images match the left and right commands that InitCommands
            // assigns.
            _model = new SetPointModel
            {
                TopBarVisibilityMask = "10011",

                TopBarSVGLeftImage = "SS_home_close",
                TopBarSVGRightImage = "SS_home_confirm"
            
            };
            
            _model.CurrentUnitMeasure = data.MeasureUnit;
        
            SetTitleAndSubtitle(data);
            // Set after the model is filled, so the first binding pass sees the unit and the top
            // bar settings.
            BindingContext = _model;
            
            ValueSelector.DrawArrowBorders = true;
            ValueSelector.ArrowsFilled = false;


            if (Constants.UIMeasure.DeviceType == DeviceType.tablet4_3 || Constants.UIMeasure.DeviceType == DeviceType.tablet16_9)
            {
                // On tablets the selector font scales with screen height. For example, an
                // 800-unit-high screen gives 120.
                ValueSelector.TimeFontSize = (Constants.UIMeasure.DeviceHeight * 0.15);                                                                  
            }
            
            InitCommands();
            
        }

        private void SetTitleAndSubtitle(SFUtils.SensorData data)
        {

            // If SsType is not in the map, resource stays null. This lookup uses data.SsType,
            // while SetValueSelector switches on data.Sf.Sstype.
            _ssTypeToResource.TryGetValue(data.SsType, out var resource);

            // MTS devices draw the title in the page's own TitleLabel, with a space added after
            // the prefix. Other devices pass (text, color) pairs to the top bar.
            if (DeviceTypeExtension.IsMts(Constants.UIMeasure.DeviceType))
            {

                var formattedString = new FormattedString();
                formattedString.Spans.Add(new Span { Text = AppResources.TitleSetAlertSensorValue + " ", TextColor = Color.White });
                formattedString.Spans.Add(new Span { Text = resource, TextColor = UIHelper.Yellow });

                TitleLabel.FormattedText = formattedString;
            }
            else
            {
                TopBar.FormattedCenteredText = new()
                {
                    (AppResources.TitleSetAlertSensorValue, Color.White), (resource, UIHelper.Yellow)
                };
                
            }
            
            var subTitleFs = new FormattedString();
            subTitleFs.Spans.Add(new Span { Text = AppResources.AllarmValue, TextColor = Color.White });
            // Compares against the exact string. Any other value, null included, shows LowerThan.
            if (data.SetPointThresholdDirection == "Greater than")
                subTitleFs.Spans.Add(new Span { Text = AppResources.GreaterThan, TextColor = UIHelper.Yellow });
            else
                subTitleFs.Spans.Add(new Span { Text = AppResources.LowerThan, TextColor = UIHelper.Yellow });
            DescriptionLabel.FormattedText = subTitleFs;
        }

        private void SetValueTimePicker(SFUtils.SensorData data)
        {
            SetValueSelector(data);
            // Applied after the per-type bounds, so the sensor's own maximum wins. For example, a
            // temperature sensor with a maximum of 50 ends with an upper bound of 50 instead of
            // 999.9.
            if (data.MaxValueSetPoint != null)
                ValueSelector.UpperBound = (double)data.MaxValueSetPoint;
        }
        
         
        private void SetValueSelector( SFUtils.SensorData data)
        {
            // Starts from the stored set point after rounding with Comm.Common.Utils.RoundedValue.
            ValueSelector.Value = Comm.Common.Utils.RoundedValue( data.SetPoint );
            // Each sensor type gets its own range and its own setting for negative values.
            switch (data.Sf.Sstype)
            {
                case "SS_Sensor_Temperature":
                    ValueSelector.AllowNegativeTime = true ;
                    ValueSelector.LowerBound = -99.9;
                    ValueSelector.UpperBound = 999.9;
                    break;
                case "SS_Sensor_Pressure":
                case "SS_Sensor_Luminosity":
                    ValueSelector.AllowNegativeTime = false;
                    ValueSelector.LowerBound = 0;
                    ValueSelector.UpperBound = 670760;
                    break;
                case "SS_Sensor_Humidity":
                    ValueSelector.AllowNegativeTime = false;
                    ValueSelector.LowerBound = 0;
                    ValueSelector.UpperBound = 99.9;
                    break;
                case "SS_Sensor_AirQuality":
                case "SS_Sensor_RainAmount":
                    ValueSelector.AllowNegativeTime = false;
                    ValueSelector.LowerBound = 0;
                    ValueSelector.UpperBound = 9999.99;
                    break;
                case "SS_Sensor_Current":
                case "SS_Sensor_Tension":
                case "SS_Sensor_Generic":
                    ValueSelector.AllowNegativeTime = true;
                    ValueSelector.LowerBound = -670760;
                    ValueSelector.UpperBound = 670760;
                    break;
                
                case "SS_Sensor_VolumeFlow":
                    ValueSelector.AllowNegativeTime = true;
                    ValueSelector.LowerBound = -9999;
                    ValueSelector.UpperBound = 9999.9;
                    break;
                case "SS_Sensor_Power":
                    ValueSelector.AllowNegativeTime = true;
                    ValueSelector.LowerBound = -9999;
                    ValueSelector.UpperBound = 9999.99;
                    break;
                case "SS_Sensor_WindSpeed":
                    ValueSelector.AllowNegativeTime = false;
                    ValueSelector.LowerBound = 0;
                    ValueSelector.UpperBound = 99.99;
                    break;
                // Types not listed, such as InterfaceContact or WeatherStation, only get a lower
                // bound of 0. AllowNegativeTime and UpperBound keep whatever the selector already
                // had, unless MaxValueSetPoint sets the upper bound afterwards.
                default:
                    ValueSelector.LowerBound = 0;
                    break;
            }

            // Every sensor type steps by 0.1.
            ValueSelector.IncreaseValue = 0.1;
            
        }
        

        private void InitCommands()
        {
            // Closing sends nothing. It only notifies listeners and pops the page.
            _model.LeftButtonTopBarTapped = CloseCommand = new Command(
                () =>
                {
                    OnPageClosed?.Invoke(this,EventArgs.Empty);
                    Navigation.RemovePage(this);

                });

            // Accepting sends the value first and then closes the same way. The page closes even
            // when SetPointCmd finds nothing to send.
            _model.RightButtonTopBarTapped = AcceptCommand = new Command(
                () =>
                {
                    SetPointCmd();
               
                    OnPageClosed?.Invoke(this,EventArgs.Empty);
                    Navigation.RemovePage(this);
                });
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // IsSizeSetted makes the model take its size only once. Layout passes with zero width
            // or height are skipped.
            if (width > 0 && height > 0 && !_model.IsSizeSetted )
            {   
                _model.SetSize(width,height);

            }
        }
        


        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Handlers are attached here and detached in OnDisappearing, so repeated appearances
            // do not stack duplicate subscriptions.
            CloseButton.Clicked += OnCloseButtonClicked;

            AcceptButton.Clicked += OnConfirmButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            CloseButton.Clicked -= OnCloseButtonClicked;
            
            AcceptButton.Clicked -= OnConfirmButtonClicked;
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
        {
            CloseCommand?.Execute(null);
        }

        private void OnConfirmButtonClicked(object sender, EventArgsButtonClicked e)
        {
            AcceptCommand?.Execute(null);
        }

        private void SetPointCmd()
        {
            
            var realm = ByMeRealmProvider.GetRealm();

            // Looks the sensor up by the uid stored in the constructor.
            var sensor = realm.GetSensorById(_sensorUid);


           realm.TryDispose();

        
            // Without a sensor or a sensor type, no command is sent.
            if (sensor != null && !string.IsNullOrEmpty(sensor.Sstype))
            {
                // Takes the first command whose Sfetype contains "Setpoint", using a
                // case-sensitive match. If none matches, nothing is sent.
                var setPointCommandFounded = sensor?.Commands.FirstOrDefault(c => c.Sfetype.Contains("Setpoint"));

                if (setPointCommandFounded != null)
                {
                    // The invariant culture keeps a dot as the decimal separator. For example,
                    // 21.5 becomes "21.5" even on a device with a comma locale.
                    string varr = (ValueSelector.Value).ToString(CultureInfo.InvariantCulture);
                    // Addressed to the gateway whose uid is stored on the sensor.
                    ConnectionSetupService.Instance.SendCommand(varr, setPointCommandFounded,
                        sensor.UuidGateway, null, true);
                }
            }
        }
    }

}
