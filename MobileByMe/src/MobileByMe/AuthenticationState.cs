using Xamarin.Auth;

namespace MobileByMe
{
    /// <summary>
    /// The browser sign-in in progress, kept while the browser is shown, so that the activity
    /// that receives the OAuth redirect (CustomUrlSchemeInterceptorActivity) can hand the
    /// redirect to it.
    /// </summary>
    public static class AuthenticationState
    {
        public static WebAuthenticator Authenticator { get; set; }
    }
}
