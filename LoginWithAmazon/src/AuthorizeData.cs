/*
 * Event payloads for login outcomes: success wraps an AuthorizeResult with client ID,
 * authorization code and redirect URI, while failure carries only a message.
 */
using System;
namespace LoginWithAmazon {
	public class AuthorizeResultEventArgs : EventArgs {
		public AuthorizeResult Result { get; set; }
	}

	public class AuthorizeFailedEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class AuthorizeResult {
		public string ClientId { get; set; }
		public string AuthorizationCode { get; set; }
		public string RedirectURI { get; set; }
	}
}
