/*
 * Login flow contract: DoLogin starts the flow, and the outcome arrives through a success, failure
 * or cancel event, with cancel reusing the failure payload type.
 */
using System;
namespace LoginWithAmazon {
	public interface ILoginWithAmazon {
		event EventHandler<AuthorizeResultEventArgs> OnLoginSuccess;
		event EventHandler<AuthorizeFailedEventArgs> OnLoginFailed;
		event EventHandler<AuthorizeFailedEventArgs> OnLoginCancel;
		void DoLogin(string productId, string dsn, string codeChallenge);
		void Resume();
		void Destroy();
	}
}
