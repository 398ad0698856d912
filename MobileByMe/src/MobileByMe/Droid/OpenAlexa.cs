/*
 * Starts another installed app by its package name; if the package manager returns no launch
 * intent for it, opens that package's store details page instead. The class is registered with the
 * Xamarin.Forms DependencyService, so shared code can reach it through IOpenAlexa.
 */
using Android.App;
using Android.Content;
using Android.Net;
using MobileByMe.Droid;
using MobileByMe.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(OpenAlexa))]
namespace MobileByMe.Droid
{
    public class OpenAlexa : Activity, IOpenAlexa
    {
        const string _package = "com.amazon.dee.app";
        const string _googlePlayAppBaseUri = "http://play.google.com/store/apps/details?id=";
        const string _marketAppBaseUri = "market://details?id=";

        public void Launch()
        {
            var intent = Application.Context.PackageManager.GetLaunchIntentForPackage(_package);

            if (intent != null)
            {
                // NewTask is needed because the activity is started from the application context,
                // not from an activity.
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddCategory(Intent.CategoryLauncher);
                Application.Context.StartActivity(intent);
            }
            else
            {
                // If no app handles the market: scheme, StartActivity throws and the http details
                // URL is opened instead.
                try
                {
                    intent = new Intent(Intent.ActionView, Uri.Parse(_marketAppBaseUri + _package));
                    intent.AddFlags(ActivityFlags.NewTask);
                    Application.Context.StartActivity(intent);
                }
                catch
                {
                    intent = new Intent(Intent.ActionView, Uri.Parse(_googlePlayAppBaseUri + _package));
                    intent.AddFlags(ActivityFlags.NewTask);
                    Application.Context.StartActivity(intent);
                }
            }
        }
    }
}
