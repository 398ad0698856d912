using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using MobileByMe.Interfaces;
using Widgets;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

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
            LoadApplication(new App());
            DependencyService.Get<IPlatformsHelper>().SetMainActivity(this);

            // What the sign-in keeps: the signed-in user and the chosen plant with its gateways.
            var user = Xamarin.Essentials.Preferences.Get("user", null);
            if (user != null)
                ByMeLib.UserManager.UserManager.Instance.CurrentUser = Newtonsoft.Json.JsonConvert.DeserializeObject<ByMeLib.DataModel.User>(user);
            DataManager.Instance.GetMainPlant()?.Gateways?.ForEach(gateway => DataManager.AddGwxConnectionModel(gateway));
            ConnectionSetupService.Instance.MobileEntryPoint();
            WatchDogGateway.Instance.Start();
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
