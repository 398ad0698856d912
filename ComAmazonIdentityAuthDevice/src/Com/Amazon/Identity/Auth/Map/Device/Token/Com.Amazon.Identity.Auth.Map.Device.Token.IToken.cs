/*
 * Gives C# access to a Java token object through read-only properties and a ToString method. Each
 * member's Register attribute names the Java method, its JNI signature and a handler on
 * ITokenInvoker. That handler forwards the call when the object comes from Java. The interface
 * defines no state or ordering of its own. Every value is fetched from the Java side on each read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Map.Device.Token {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']"
	[Register ("com/amazon/identity/auth/map/device/token/Token", "", "Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker")]
	public partial interface IToken : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Backed by getData, whose signature ()Ljava/util/Map; returns a Java Map. The binding
		/// presents that Map to C# as a string-to-string dictionary, so callers work with
		/// IDictionary rather than a Java collection type.
		/// </summary>
		System.Collections.Generic.IDictionary<string, string> Data {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']/method[@name='getData' and count(parameter)=0]"
			[Register ("getData", "()Ljava/util/Map;", "GetGetDataHandler:Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// The signature ()Ljava/lang/String; means the Java getter takes no arguments and returns
		/// a Java string, which reaches C# as a string.
		/// </summary>
		string DirectedId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']/method[@name='getDirectedId' and count(parameter)=0]"
			[Register ("getDirectedId", "()Ljava/lang/String;", "GetGetDirectedIdHandler:Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// Typed as android.text.format.Time, the Android date-time holder, not a .NET DateTime.
		/// Callers needing DateTime arithmetic have to convert it themselves.
		/// </summary>
		Android.Text.Format.Time LocalTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']/method[@name='getLocalTimestamp' and count(parameter)=0]"
			[Register ("getLocalTimestamp", "()Landroid/text/format/Time;", "GetGetLocalTimestampHandler:Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// Registered against the Java getType method. The name is a property of the token and has
		/// nothing to do with System.Type or object.GetType.
		/// </summary>
		string Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker, LoginWithAmazon.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.map.device.token']/interface[@name='Token']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "GetToStringHandler:Com.Amazon.Identity.Auth.Map.Device.Token.ITokenInvoker, LoginWithAmazon.Android")]
		string ToString ();
	}
}
