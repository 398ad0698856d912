using System.Collections.Generic;
using Com.Amazon.Identity.Auth.Device.Interactive;
using LoginWithAmazon.Android;
using Xunit;

namespace MobileByMe.Tests.Bindings {
    public class LoginWithAmazonListenerTests {
        // The SDK reports through the untyped InteractiveListener callbacks; each must reach its own event.
        [Fact]
        public void EachSdkCallbackRaisesItsOwnEvent () {
            var listener = new AuthorizeListenerImplementor ();
            var raised = new List<string> ();
            listener.OnAuthorizeSuccess += (s, e) => raised.Add ("success");
            listener.OnAuthorizeError += (s, e) => raised.Add ("error");
            listener.OnAuthorizeCancel += (s, e) => raised.Add ("cancel");

            IInteractiveListener sdk = listener;
            sdk.OnCancel (null);
            sdk.OnSuccess (null);
            sdk.OnError (null);

            Assert.Equal (new [] { "cancel", "success", "error" }, raised);
        }
    }
}
