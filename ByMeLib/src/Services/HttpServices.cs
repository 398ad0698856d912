/*
 * Sends authenticated JSON HTTP requests and recovers once from an expired token. The four verb
 * methods all route through Send. Send has SendRequest build a new WebRequest for each attempt,
 * using the stored OAuth account, a bearer header and a device-specific user agent, and waits at
 * most ten seconds for the reply. On a 401, Send refreshes the token once and retries. A failed
 * refresh or a second 401 triggers logout and returns that response without raising
 * ResponseReceived. Any exception is logged and becomes a null result, so callers must check for
 * null.
 */
using Comm.Backend;
using Comm.Common;
using Comm.Log;
using ByMeLib.Interfaces;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Auth;
using Xamarin.Forms;

namespace ByMeLib.Services
{
    public class HttpServices
    {
        /// <summary>
        /// Raised with the final response of each Send that ends without logout or exception,
        /// including responses with non-401 error statuses.
        /// </summary>
        public event EventHandler<ResponseStatusEventArgs> ResponseReceived;

        /// <summary>
        /// CallerMemberName fills methodName with the calling member's name, which is used only in
        /// the debug log line.
        /// </summary>
        public async Task<Response> PutAsync(string json, string endpoint, [CallerMemberName] string methodName = "")
        {
            return await Send("PUT", json, endpoint, methodName).ConfigureAwait(true);
        }

        public async Task<Response> PostAsync(string json, string endpoint, [CallerMemberName] string methodName = "")
        {
            return await Send("POST", json, endpoint, methodName).ConfigureAwait(true);
        }

        public async Task<Response> GetAsync(string endpoint, [CallerMemberName] string methodName = "")
        {
            return await Send("GET", null, endpoint, methodName).ConfigureAwait(true);
        }

        public async Task<Response> DeleteAsync(string endpoint, [CallerMemberName] string methodName = "")
        {
            return await Send("DELETE", null, endpoint, methodName).ConfigureAwait(true);
        }

        private async Task<Response> Send(string requestType, string json, string endpoint, string methodName = "")
        {
            try
            {
                Comm.Log.LogBroker.Instance.TraceDebug("Sending " + requestType + " " + json + " - " + endpoint + " " + methodName);
                
                
                Response response = await SendRequest(requestType, json, endpoint).ConfigureAwait(true);
                
                Comm.Log.LogBroker.Instance.TraceDebug($"Received {requestType} {response.StatusCode}");

                // Only one refresh-and-retry is attempted, so a token the server keeps rejecting
                // cannot cause a loop.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Comm.Log.LogBroker.Instance.TraceDebug("Unauthorized " + requestType);
                    
                    // When the refresh fails, the user is logged out and the original 401 response
                    // goes back to the caller.
                    if (!await OAuth2Helpers.RequestAccessTokenAsync().ConfigureAwait(true))
                    {
                        Comm.Log.LogBroker.Instance.TraceDebug("Token is not refreshed for " + requestType);

                        Utils.InvokeLogout();
                        return response;
                    }
                    
                    Comm.Log.LogBroker.Instance.TraceDebug("Retrying " + requestType + " " + json);
                    // SendRequest calls GetAccount again, so the retried header is built from
                    // whatever token the refresh stored.
                    response = await SendRequest(requestType, json, endpoint).ConfigureAwait(true);
                    
                    Comm.Log.LogBroker.Instance.TraceDebug($"Received {requestType} {response.StatusCode}");

                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        Comm.Log.LogBroker.Instance.TraceDebug("Unauthorized " + requestType);
                        Utils.InvokeLogout();
                        return response;
                    }
                }

                ResponseReceived?.Invoke(this, new ResponseStatusEventArgs(response));
                
                return response;
            }
            catch (Exception ex)
            {
                // Any failure ends here, including cancellation after the ten-second limit; the
                // event is not raised and the caller receives null.
                Utils.TraceException(ex);
                return null;
            }
        }

        private async Task<Response> SendRequest(string requestType, string json, string endpoint)
        {
            var account = OAuth2Helpers.GetAccount();
            
            // Parameters are passed as null, so the request is defined only by the endpoint URI,
            // the optional body and the account.
            WebRequest request = new WebRequest(requestType, new Uri(endpoint), null, account);

            // GET and DELETE pass a null json, so they carry no body.
            if (json != null)
            {
                request.SetRequestBody(json);
            }

            request.SetRequestHeader();

            // The token source cancels ten seconds after it is created, which bounds the wait for
            // the response.
            var cts = new CancellationTokenSource();
            cts.CancelAfter(TimeSpan.FromSeconds(10));
            cts.Token.ThrowIfCancellationRequested();
            
            Response response = await request.GetResponseAsync(cts.Token).ConfigureAwait(true);

            // Disposal runs only after a response arrives; if GetResponseAsync throws, the
            // exception passes up to Send.
            request.Dispose();
            return response;
        }

        /// <summary>
        /// Treats the token as valid while it has not expired; otherwise it attempts a refresh and
        /// reports whether that succeeded.
        /// </summary>
        private static async Task<bool> CheckTokenAsync()
        {
            return !OAuth2Helpers.IsTokenExpired(OAuth2Helpers.GetAccount()?.Properties["access_token"])
                   || await OAuth2Helpers.RequestAccessTokenAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Carries the final response of a Send to ResponseReceived handlers.
    /// </summary>
    public class ResponseStatusEventArgs
    {
        public ResponseStatusEventArgs(Response response)
        {
            Response = response;
        }

        public Response Response { get; set; }
    }

    /// <summary>
    /// Extends the Xamarin.Auth OAuth2Request so the prepared HttpRequestMessage gets a bearer
    /// token, a JSON body and a user agent before it is sent.
    /// </summary>
    class WebRequest : OAuth2Request, IDisposable
    {
        private const string UserAgentTag = "MelvetoView_OS_";
        private readonly IDeviceInfoManager _deviceInfoManager = DependencyService.Get<IDeviceInfoManager>();

        public WebRequest(string method, Uri url, System.Collections.Generic.IDictionary<string, string> parameters,
            Account account) :
            base(method, url, parameters, account)
        {
        }

        public void SetRequestHeader()
        {
            // Errors here, such as a missing access_token property, are logged without rethrowing,
            // so the request still goes out without the header.
            try
            {
                var request = CreateRequest();

                request.Headers.Authorization =
                    new AuthenticationHeaderValue("Bearer", Account.Properties["access_token"]);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, false);
            }
        }

        public void SetRequestBody(string body)
        {
            try
            {
                var request = CreateRequest();
                // The body is sent as UTF-8 with the content type application/json.
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, false);
            }
        }

        private HttpRequestMessage CreateRequest()
        {
            var request = GetPreparedWebRequest();
            // Joins the tag, the app's software version and the device serial. For example,
            // version "2.1 beta" and serial "X1" give "MelvetoView_OS_2.1_beta_X1" after the
            // whitespace replacement.
            var useragent = UserAgentTag + _deviceInfoManager.GetSoftwareVersion() + "_" + Comm.IPConnector.Info.DeviceSerial;
            // replace Whitespaces with underscore.
            useragent = Regex.Replace(useragent, @"\s+", "_");
            
            // ProductHeaderValue accepts only a header token, so any whitespace left in the name
            // would make this constructor throw.
            request.Headers.UserAgent.Add(new ProductInfoHeaderValue(
                new ProductHeaderValue(useragent)));
            return request;
        }

        /// <summary>
        /// Disposes the prepared HttpRequestMessage obtained from the base class.
        /// </summary>
        public void Dispose()
        {
            GetPreparedWebRequest().Dispose();
        }
    }
}
