using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidLibrary.Services;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Resx;
using MobileByMe.Interfaces;
using Widgets;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static ByMeLib.Constants;

namespace MobileByMe.Droid
{
    [Activity(Label = "MobileByMe", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Request code with which PhotoPickerService opens the gallery picker.
        /// </summary>
        public const int PickImageId = 1000;

        /// <summary>
        /// Request code with which PhotoPickerService opens the camera; the photo is written to its
        /// temporary image file.
        /// </summary>
        public const int TakePhotoId = 1001;

        public static MainActivity Instance { get; private set; }

        public TaskCompletionSource<Stream> PickImageTaskCompletionSource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Instance = this;
            // The app's UI runs in this process: pushes and the call service leave calls to it.
            ByMeLibUtils.IsAppNotCrashed = true;
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            SetUIMeasure();
            // The app speaks the device's language when it is one it offers.
            var deviceInfo = new DeviceInfo();
            deviceInfo.SetLanguage(Languages.AdmittedLanguages.FirstOrDefault(l => l.TwoLetterISOLanguageName == deviceInfo.GetPlatformSpecificLanguage()) ?? Languages.DefaultCulture);
            // What the sign-in keeps: the signed-in user and the chosen plant with its gateways, there before the
            // home is built (its behaviours read the plant's gateway models when created).
            var user = Xamarin.Essentials.Preferences.Get("user", null);
            if (user != null)
                ByMeLib.UserManager.UserManager.Instance.CurrentUser = Newtonsoft.Json.JsonConvert.DeserializeObject<ByMeLib.DataModel.User>(user);
            DataManager.Instance.GetMainPlant()?.Gateways?.ForEach(gateway => DataManager.AddGwxConnectionModel(gateway));
            LoadApplication(new App());
            DependencyService.Get<IPlatformsHelper>().SetMainActivity(this);

            ConnectionSetupService.Instance.MobileEntryPoint();
            WatchDogGateway.Instance.Start();
            VideoCallService.TryStart(this, UIMeasure.DeviceType != DeviceType.mobile);
            DependencyService.Get<IPushNotification>().Subscribe();
            _ = global::Comm.Mqtt.MqttClient.Start();
        }

        /// <summary>
        /// The layout measures the pages read, from this display (the device type as DeviceInfo gives it:
        /// sizes in dp, grown with the shorter side from 360 dp). List rows: left button, texts over both rows, three right buttons.
        /// </summary>
        private void SetUIMeasure()
        {
            var metrics = Resources.DisplayMetrics;
            double width = metrics.WidthPixels / metrics.Density, height = metrics.HeightPixels / metrics.Density, scale = System.Math.Min(width, height) / 360;
            UIMeasure.DeviceType = new DeviceInfo().GetDeviceType();
            UIMeasure.DeviceWidth = width;
            UIMeasure.DeviceHeight = height;
            UIMeasure.ScaleValue = scale;
            UIMeasure.MicroFontSize_Default = 10 * scale;
            UIMeasure.SmallFontSize_Default = 12 * scale;
            UIMeasure.MediumFontSize_Default = 14 * scale;
            UIMeasure.LargeFontSize_Default = 17 * scale;
            UIMeasure.BigFontSize_Default = 22 * scale;
            UIMeasure.UltraFontSize_Default = 32 * scale;
            UIMeasure.HeaderHeight = UIMeasure.FooterHeight = UIMeasure.ListRowsHeight = 56 * scale;
            UIMeasure.HorizontalMarginGrid = (float)(8 * scale);
            UIMeasure.PortraitHeaderGap = UIMeasure.IconTitleTopMargin = 8 * scale;
            UIMeasure.ButtonDimension = UIMeasure.ByMeButton.ButtonHeight = 40 * scale;
            UIMeasure.FooterCellWidth = width / 5;
            UIMeasure.DynamicCellWidth = UIMeasure.DynamicCellHeight = (width - 4 * UIMeasure.HorizontalMarginGrid) / 3;
            UIMeasure.DynamicCellThirdWidth = UIMeasure.DynamicCellWidth / 3;
            UIMeasure.DynamicWidgetCellHeightPortrait = UIMeasure.DynamicCellHeight;
            UIMeasure.Partial1 = UIMeasure.Partial2 = UIMeasure.Partial4 = UIMeasure.Partial5 = new Rectangle(0, 0, 1, 1);
            UIMeasure.SendProgrammingSpinner.Width = UIMeasure.SendProgrammingSpinner.Height = width / 3;
            // A room picture's squares: its tiles span 3 of them (5 wide on a tablet), 4 tiles in a row.
            UIMeasure.AmbientViewMeasures.NumberOfSquareWidth = UIMeasure.DeviceType.IsLandscapeDevice() ? 20 : 12;
            UIMeasure.AmbientViewMeasures.NumberOfSquareHeight = UIMeasure.DeviceType.IsLandscapeDevice() ? 12 : 18;
            UIMeasure.AmbientViewMeasures.HorizontalMarginGrid = UIMeasure.AmbientViewMeasures.TopMarginGrid = UIMeasure.AmbientViewMeasures.BottomMarginGrid = 8 * scale;
            UIMeasure.VideoCallMeasures.LeftPanelDimension = UIMeasure.VideoCallMeasures.SecondLeftPanelDimension = UIMeasure.VideoCallMeasures.RightPanelDimension = new Rectangle(0, 0, 1, 1);
            UIMeasure.ByMeList.FirstRowHeight = UIMeasure.ListRowsHeight;
            UIMeasure.ByMeList.SecondRowHeight = 1;
            UIMeasure.ByMeList.FirstColumnWidth = UIMeasure.ListRowsHeight;
            UIMeasure.ByMeList.SecondColumnWidth = GridLength.Star;
            UIMeasure.ByMeList.ThirdColumnWidth = UIMeasure.ByMeList.FourthColumnWidth = UIMeasure.ByMeList.FifthColumnWidth = GridLength.Auto;
            UIMeasure.ByMeList.SixthColumnWidth = 0;
            UIMeasure.ByMeList.TextsSpan = 2;
            UIMeasure.ByMeList.BorderSpan = 5;
            (UIMeasure.ByMeList.ThirdRightButtonPosition, UIMeasure.ByMeList.SecondRightButtonPosition, UIMeasure.ByMeList.RightButtonPosition) = (2, 3, 4);
            UIMeasure.ByMeList.LeftButtonsScale = UIMeasure.ByMeList.RightButtonsScale = UIMeasure.ButtonDimension;
            UIMeasure.ByMeList.RightTextScale = 2 * UIMeasure.ButtonDimension;
            UIMeasure.ByMeList.TitleFontSize = UIMeasure.MediumFontSize_Default;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            if (requestCode == PickImageId)
            {
                if (resultCode == Result.Ok && intent != null)
                    PickImageTaskCompletionSource.SetResult(ContentResolver.OpenInputStream(intent.Data));
                else
                    PickImageTaskCompletionSource.SetResult(null);
            }
            else if (requestCode == TakePhotoId)
            {
                var photo = new Interfaces.PhotoPickerService().GetTempImageFilePath();
                PickImageTaskCompletionSource.SetResult(resultCode == Result.Ok && File.Exists(photo) ? File.OpenRead(photo) : null);
            }
        }
    }
}
