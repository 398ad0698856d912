/*
 * Wraps the Android Login With Amazon SDK for .NET, alongside two pieces of binding support. A
 * platform attribute is declared that is never emitted. Java-to-.NET type mappings are registered
 * for three Java packages, with each package's table built on first lookup. LoginWithAmazon
 * creates a RequestContext from the application context and registers an
 * AuthorizeListenerImplementor with it. That listener's success, error and cancel callbacks are
 * relayed as LoginWithAmazon's own events. DoLogin starts a PKCE authorization-code request whose
 * outcome arrives later through those events, and Destroy undoes the constructor's registrations.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using Com.Amazon.Identity.Auth.Device;
using Com.Amazon.Identity.Auth.Device.Api.Authorization;
using Com.Amazon.Identity.Auth.Device.Api.Workflow;
using Org.Json;

namespace System.Runtime.Versioning {
	/// <summary>
	/// Because of Conditional("NEVER"), applications of this attribute are left out of compiled
	/// metadata unless a NEVER symbol is defined. AllowMultiple lets several platforms be listed on
	/// one target.
	/// </summary>
	[AttributeUsage (
		AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Constructor |
		AttributeTargets.Event | AttributeTargets.Method | AttributeTargets.Module |
		AttributeTargets.Property | AttributeTargets.Struct,
		AllowMultiple = true, Inherited = false)]
	[Conditional ("NEVER")]
	internal sealed class SupportedOSPlatformAttribute : Attribute {
		/// <summary>
		/// The platform name is accepted and discarded; the attribute carries no state.
		/// </summary>
		public SupportedOSPlatformAttribute (string platformName)
		{
		}
	}
}

namespace Java.Interop {
	internal class __TypeRegistrations {
		/// <summary>
		/// These tables stay null until their package is first looked up, so a table is allocated
		/// only for packages that are actually queried.
		/// </summary>
		static string[] package_com_amazon_identity_auth_device_authorization_mappings;
		static string[] package_com_amazon_identity_auth_device_mappings;
		static string[] package_com_amazon_identity_auth_device_utils_mappings;

		/// <summary>
		/// Register the .NET types for each Java package.
		/// </summary>
		public static void RegisterPackages ()
		{
			// The package names and the converters are matched by position, so both arrays must
			// keep the same order.
			TypeManager.RegisterPackages (
				new string[] { "com/amazon/identity/auth/device/authorization", "com/amazon/identity/auth/device", "com/amazon/identity/auth/device/utils" },
				new Converter<string, Type>[] { lookup_com_amazon_identity_auth_device_authorization_package, lookup_com_amazon_identity_auth_device_package, lookup_com_amazon_identity_auth_device_utils_package }
			);
		}
		
		/// <summary>
		/// Each mapping entry pairs a Java name with a .NET type name separated by a colon. A null
		/// result means either no entry matched or Type.GetType could not resolve the .NET name.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var raw = TypeManager.LookupTypeMapping(mappings, javaType);
			if (raw == null)
				return null;

			return Type.GetType(raw);
		}

		static Type lookup_com_amazon_identity_auth_device_authorization_package (string klass)
		{
			// The table is built on the first call and reused on later calls.
			if (package_com_amazon_identity_auth_device_authorization_mappings == null) {
				package_com_amazon_identity_auth_device_authorization_mappings = new string[] {
					"com/amazon/identity/auth/device/authorization/AmazonAuthorizationServiceInterface$Stub:Com.Amazon.Identity.Auth.Device.Authorization.AmazonAuthorizationServiceInterfaceStub",
					"com/amazon/identity/auth/device/authorization/IAuthorizationListener$Stub:Com.Amazon.Identity.Auth.Device.Authorization.AuthorizationListenerStub",
				};
			}

			return Lookup (package_com_amazon_identity_auth_device_authorization_mappings, klass);
		}
		
		static Type lookup_com_amazon_identity_auth_device_package (string klass)
		{
			if (package_com_amazon_identity_auth_device_mappings == null) {
				package_com_amazon_identity_auth_device_mappings = new string[] {
					"com/amazon/identity/auth/device/IAuthError$Stub:Com.Amazon.Identity.Auth.Device.AuthErrorStub",
				};
			}

			return Lookup (package_com_amazon_identity_auth_device_mappings, klass);
		}
		
		static Type lookup_com_amazon_identity_auth_device_utils_package (string klass)
		{
			if (package_com_amazon_identity_auth_device_utils_mappings == null) {
				package_com_amazon_identity_auth_device_utils_mappings = new string[] {
					"com/amazon/identity/auth/device/utils/MAPConstants$CREDENTIAL_MANAGER_BUNDLE_KEY:Com.Amazon.Identity.Auth.Device.Utils.MAPConstantsCREDENTIAL_MANAGER_BUNDLE_KEY",
					"com/amazon/identity/auth/device/utils/MAPConstants$SERVICE_BUNDLE_KEY:Com.Amazon.Identity.Auth.Device.Utils.MAPConstantsSERVICE_BUNDLE_KEY",
				};
			}

			return Lookup (package_com_amazon_identity_auth_device_utils_mappings, klass);
		}
	}
}

namespace LoginWithAmazon.Android {
	/// <summary>
	/// AuthorizeListenerImplementor
	/// </summary>
	public class AuthorizeListenerImplementor : AuthorizeListener {
		/// <summary>
		/// Each callback below raises its event only if someone is subscribed; otherwise the
		/// callback is dropped.
		/// </summary>
		public event EventHandler<AuthCancellation>? OnAuthorizeCancel;
		public event EventHandler<AuthError>? OnAuthorizeError;
		public event EventHandler<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeResult>? OnAuthorizeSuccess;

		public override void OnCancel (AuthCancellation p0)
		{
			OnAuthorizeCancel?.Invoke (this, p0);
		}

		public override void OnError (AuthError p0)
		{
			OnAuthorizeError?.Invoke (this, p0);
		}

		public override void OnSuccess (Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeResult p0)
		{
			OnAuthorizeSuccess?.Invoke (this, p0);
		}
	}

	/// <summary>
	/// Login With Amazon
	/// Native code binding.
	/// </summary>
	public class LoginWithAmazon : ILoginWithAmazon {
		/// <summary>
		/// One context per instance, created in the constructor and used both for listener
		/// registration and for building requests.
		/// </summary>
		readonly RequestContext _requestContext;
		readonly AuthorizeListenerImplementor _authorizeListener;

		const string AlexaScope = "alexa:all";
		const string AlexaAuthScope = "alexa:voice_service:pre_auth";
		const string DsnKey = "deviceSerialNumber";
		const string ProductIdKey = "productID";
		const string ProductInstanceAttributesKey = "productInstanceAttributes";

		public event EventHandler<AuthorizeResultEventArgs>? OnLoginSuccess;
		public event EventHandler<AuthorizeFailedEventArgs>? OnLoginFailed;
		public event EventHandler<AuthorizeFailedEventArgs>? OnLoginCancel;

		public LoginWithAmazon ()
		{
			_authorizeListener = new AuthorizeListenerImplementor ();
			_authorizeListener.OnAuthorizeSuccess += _authorizeListener_OnAuthorizeSuccess;
			_authorizeListener.OnAuthorizeError += _authorizeListener_OnAuthorizeError;
			_authorizeListener.OnAuthorizeCancel += _authorizeListener_OnAuthorizeCancel;

			// The application context is used, so the RequestContext does not hold a particular
			// activity.
			_requestContext = RequestContext.Create (global::Android.App.Application.Context);
			_requestContext.RegisterListener (_authorizeListener);
		}

		/// <summary>
		/// For productId "p" and dsn "d", the alexa:all scope carries
		/// {"productInstanceAttributes":{"deviceSerialNumber":"d"},"productID":"p"}. The
		/// codeChallenge must be the S256 challenge of a verifier that the caller keeps for
		/// exchanging the returned code.
		/// </summary>
		public void DoLogin (string productId, string dsn, string codeChallenge)
		{
			var productInstanceAttributesKey = new JSONObject ();
			var productInstanceAttrValues = new JSONObject ();
			productInstanceAttrValues.Put (DsnKey, dsn);
			productInstanceAttributesKey.Put (ProductInstanceAttributesKey, productInstanceAttrValues);
			productInstanceAttributesKey.Put (ProductIdKey, productId);

			var authorizationRequest =
				new AuthorizeRequest
					.Builder (_requestContext)
					.AddScopes (
						ScopeFactory.ScopeNamed (AlexaScope, productInstanceAttributesKey), // custom data
						ScopeFactory.ScopeNamed (AlexaAuthScope)
					)
					.ForGrantType (AuthorizeRequest.GrantType.AuthorizationCode)
					.WithProofKeyParameters (codeChallenge, "S256")
					.BuildDotNet ();

			// This returns before the outcome is known; the result comes back through the listener
			// registered in the constructor.
			AuthorizationManager.Authorize (authorizationRequest);
		}

		/// <summary>
		/// Cancellations report the SDK's Description as the message, while errors report the
		/// exception Message.
		/// </summary>
		void _authorizeListener_OnAuthorizeCancel (object? sender, AuthCancellation e)
		{
			OnLoginCancel?.Invoke (this, new AuthorizeFailedEventArgs {
				Message = e.Description
			});
		}

		void _authorizeListener_OnAuthorizeError (object? sender, AuthError e)
		{
			OnLoginFailed?.Invoke (this, new AuthorizeFailedEventArgs {
				Message = e.Message
			});
		}

		void _authorizeListener_OnAuthorizeSuccess (object? sender, Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeResult e)
		{
			// Only ClientId, AuthorizationCode and RedirectURI are copied into the .NET result
			// type, so subscribers never receive the native object.
			OnLoginSuccess?.Invoke (this, new AuthorizeResultEventArgs {
				Result = new AuthorizeResult {
					ClientId = e.ClientId,
					AuthorizationCode = e.AuthorizationCode,
					RedirectURI = e.RedirectURI
				}
			});
		}

		public void Resume ()
		{
			global::Android.Util.Log.Debug (nameof (LoginWithAmazon), "Login With Amazon Resume");
			// Forwards the resume to the SDK so it can deliver a result pending from the browser
			// or app sign-in.
			_requestContext?.OnResume ();
		}

		public void Destroy ()
		{
			global::Android.Util.Log.Debug (nameof (LoginWithAmazon), "Login With Amazon Destroy");

			// After this call no listener callbacks reach this instance, and the unsubscriptions
			// below release the handler references as well.
			_requestContext?.UnregisterListener (_authorizeListener);

			_authorizeListener.OnAuthorizeSuccess -= _authorizeListener_OnAuthorizeSuccess;
			_authorizeListener.OnAuthorizeError -= _authorizeListener_OnAuthorizeError;
			_authorizeListener.OnAuthorizeCancel -= _authorizeListener_OnAuthorizeCancel;
		}
	}
}
