/*
 * Exposes a Java network-manager interface to .NET. Through it callers read the active network and
 * its info, query proxy host, port and presence, and check connectivity. They can also register
 * and unregister network callbacks for a Context, set a Wi-Fi-only flag and refresh DNS servers.
 * Each member's Register attribute pairs it with a Java method name and a JNI signature, and names
 * the invoker handler that carries the call across the Java boundary.
 */
using Android.Runtime;

namespace Org.Drataza.Core.Tools {
	/// <summary>
	/// The empty signature marks this as a type registration. The third argument names the invoker
	/// class used to wrap Java objects that implement this interface.
	/// </summary>
	[Register ("org/drataza/core/tools/NetworkManagerInterface", "", "Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker")]
	public interface INetworkManagerInterface : IJavaObject, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The attribute sits on the getter, binding it to getActiveNetwork with no arguments. Both
		/// properties are nullable because the Java getter may return null.
		/// </summary>
		global::Android.Net.Network? ActiveNetwork { [Register ("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")] get; }
		global::Android.Net.NetworkInfo? ActiveNetworkInfo { [Register ("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")] get; }
		[Register ("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		string? GetProxyHost (global::Android.Content.Context? p0);

		[Register ("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		int GetProxyPort (global::Android.Content.Context? p0);

		[Register ("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		bool HasHttpProxy (global::Android.Content.Context? p0);

		[Register ("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		bool IsCurrentlyConnected (global::Android.Content.Context? p0);

		[Register ("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		void RegisterNetworkCallbacks (global::Android.Content.Context? p0);

		/// <summary>
		/// The JNI signature (Z)V takes one Java boolean and returns nothing. Unlike the other
		/// methods, it takes no Context.
		/// </summary>
		[Register ("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		void SetWifiOnly (bool p0);

		[Register ("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		void UnregisterNetworkCallbacks (global::Android.Content.Context? p0);

		[Register ("updateDnsServers", "()V", "GetUpdateDnsServersHandler:Org.Drataza.Core.Tools.INetworkManagerInterfaceInvoker, Drataza.Android.Bindings")]
		void UpdateDnsServers ();
	}
}
