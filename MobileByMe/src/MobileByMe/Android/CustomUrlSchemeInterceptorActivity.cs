/*
 * Receives browser redirects on the com.prova.app scheme at the registered OAuth2 redirect path
 * and passes the redirect URI to the current Xamarin.Auth web authenticator, then closes itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Java.Lang;
using System;
using Xamarin.Auth;
using Xamarin.Forms;

namespace MobileByMe.Android
{
    /// <summary>
	/// Custom URL scheme interceptor activity.
	/// </summary>
    [Activity(Label = "CustomUrlSchemeInterceptorActivity", NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Intent.ActionView},
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataSchemes = new[] { "com.prova.app" }, DataPath = "/oauth2redirect/example-provider")]
    public class CustomUrlSchemeInterceptorActivity : Activity
    {
        /// <summary>
        /// OnCreate method of our CustomUrlSchemeInterceptorActivity
        /// </summary> 
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A launch without data carries no redirect, so the authenticator is not called, but
            // the activity still finishes.
            if (Intent?.Data != null)
            {
                var uri = new Uri(Intent.Data.ToString());
                ((WebAuthenticator)AuthenticationState.Authenticator)?.OnPageLoading(uri);
            }
            // Finish runs on every path, so with NoHistory the activity never stays on the back
            // stack.
            Finish();
        }
    }
}
