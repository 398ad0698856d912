// Stands in for Xamarin.Auth: Account, Request/OAuth2Request, Response and WebAuthenticator.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    /// <summary>A signed-in account: its name and the properties the sign-in gave (tokens...).</summary>
    public class Account
    {
        public Account() : this("", null) { }

        public Account(string username, IDictionary<string, string> properties = null)
        {
            Username = username;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }
        public Dictionary<string, string> Properties { get; }
    }

    /// <summary>An HTTP request on behalf of an account; the prepared message is built once and sent by GetResponseAsync.</summary>
    public class Request
    {
        private static readonly HttpClient Client = new HttpClient();
        private HttpRequestMessage _request;

        public Request(string method, Uri url, IDictionary<string, string> parameters = null, Account account = null)
        {
            Method = method;
            Url = url;
            Parameters = parameters ?? new Dictionary<string, string>();
            Account = account;
        }

        public string Method { get; }
        public Uri Url { get; }
        public IDictionary<string, string> Parameters { get; }
        public Account Account { get; set; }

        protected virtual HttpRequestMessage GetPreparedWebRequest()
        {
            if (_request == null)
            {
                var url = Url;
                if (Parameters.Count > 0)
                {
                    var query = string.Join("&", Parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
                    url = new Uri(Url + (string.IsNullOrEmpty(Url.Query) ? "?" : "&") + query);
                }
                _request = new HttpRequestMessage(new HttpMethod(Method), url);
            }
            return _request;
        }

        public virtual async Task<Response> GetResponseAsync(CancellationToken cancellationToken)
        {
            var message = await Client.SendAsync(GetPreparedWebRequest(), cancellationToken).ConfigureAwait(false);
            return new Response(message);
        }

        public Task<Response> GetResponseAsync() => GetResponseAsync(CancellationToken.None);
    }

    public class OAuth2Request : Request
    {
        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
            : base(method, url, parameters, account) { }
    }

    public class Response : IDisposable
    {
        private readonly HttpResponseMessage _message;

        public Response(HttpResponseMessage message) { _message = message; }

        public HttpStatusCode StatusCode => _message.StatusCode;
        public Uri ResponseUri => _message.RequestMessage?.RequestUri;
        public IDictionary<string, string> Headers => _message.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value));

        public Task<string> GetResponseTextAsync() => _message.Content.ReadAsStringAsync();

        public void Dispose() => _message.Dispose();
    }

    /// <summary>A sign-in in a browser: the app hands it each page the browser loads.</summary>
    public class WebAuthenticator
    {
        public virtual void OnPageLoading(Uri url) { }
    }
}
