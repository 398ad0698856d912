/*
 * Receives Firebase push messages and turns them into Android notifications. SIP messages, marked
 * by "push-services" set to "vdes", are handled entirely in IsSipNotification: when
 * ByMeLibUtils.IsAppNotCrashed is false it shows a full-screen call notification and rings. Every
 * other message carries JSON in its "default" data entry. Its title, device name and payload are
 * extracted, and SendNotification either shows that text as it is or localizes a dictionary key
 * after matching the app language to the device, filling {{Pn}} placeholders. Any exception falls
 * back to showing the raw text. PushNotification registers the current Firebase token through
 * AndroidUtils.
 */
using Android.App;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Resx;
using Comm.Common;
using Comm.Log;
using Firebase.Iid;
using Firebase.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(MobileByMe.Droid.PushNotification.PushNotification))]
namespace MobileByMe.Droid.PushNotification
{
    #region firebase_configuration
    /// <summary>
    /// Declared as an Android service with the Firebase messaging intent filter, so Firebase
    /// delivers incoming messages to OnMessageReceived.
    /// </summary>
    [Service]
	[IntentFilter(new [] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        private const string Tag = "MyFirebaseMessagingService";

		public override void OnMessageReceived(RemoteMessage message)
        {
            if (message != null)
            {
                LogBroker.Instance.TraceDebug("Notification Message not parsed: " + message);
                string action = "";
                string title = "";
                string messageTmp = "";

                try
                {
                    // A SIP message returns true here, whether or not it was acted on, so it never
                    // reaches the JSON parsing below.
                    if (!IsSipNotification(message))
                    {
                        message.Data.TryGetValue("default", out messageTmp);
                        // If "default" is missing, messageTmp becomes empty, JObject.Parse throws
                        // on the empty string, and the catch block handles the message.
                        if (string.IsNullOrEmpty(messageTmp))
                        {
                            messageTmp = string.Empty;
                        }

                        JObject data = JObject.Parse(messageTmp);

                        data.TryGetValue("title", out JToken tempTitle);
                        title = tempTitle != null ? tempTitle.ToString() : null;

                        if (string.IsNullOrEmpty(title))
                        {
                            // Falls back to the app's label when the JSON has no usable title.
                            title = ApplicationInfo.LoadLabel(PackageManager);
                        }

                        // The action joins the title and the raw JSON with '$'; for example, title
                        // "Alarm" gives "Alarm$" followed by the JSON text.
                        action = title + "$" + messageTmp;

                        LogBroker.Instance.TraceDebug("Notification Message: Title: " + title + " - Body: " + messageTmp);

                        data.TryGetValue("deviceName", out JToken tempDeviceName);
                        string deviceNameStr = tempDeviceName != null ? tempDeviceName.ToString() : null;

                        data.TryGetValue("payload", out JToken payloadJtoken);

                        SendNotification(payloadJtoken, deviceNameStr, title, messageTmp, action);
                    }
                }
                catch (Exception ex)
                {
                    Utils.TraceException(ex);
                    LogBroker.Instance.TraceDebug("Notification after exception: " + messageTmp);
                    // In the catch path the title and text are whatever was gathered before the
                    // failure. A full-screen notification with the fixed title "Fullscreen" and
                    // action "msg" is used only when IsAppNotCrashed is false.
                    if (ByMeLibUtils.IsAppNotCrashed)
					    AndroidUtils.ShowNotification(BaseContext, title, messageTmp, action);
                    else
                        AndroidUtils.ShowFullScreenNotification(BaseContext, "Fullscreen", messageTmp, "msg");
                }
            }
        }

        // Without a payload the raw JSON is shown as the notification text. With a payload,
        // "dictKey" is looked up first in LangDictionaryManager with the device name as argument,
        // then through DataManager. A result equal to the key counts as untranslated, and nothing
        // is shown.
        public void SendNotification(JToken payload, string deviceNameStr, string title, string messageTmp, string action)
		{
            if (payload != null)
            {
                string dictKey = payload.Value<string>("dictKey");
                JObject paramDict = payload.Value<JObject>("parameters");
                // Aligns the app language with the device before the lookup, so the dictionary
                // returns text in the device language.
                SetSystemLanguageAndroid();

                string key = LangDictionaryManager.Instance.GetLocalizedString(dictKey, string.IsNullOrEmpty(deviceNameStr) ? string.Empty : deviceNameStr);
                LogBroker.Instance.TraceDebug("Notification Message: dictionary " + string.Format("translation exists - {0}", key != null));
                string message = key ?? DataManager.GetTranslation(dictKey);
                
                if (!message.Equals(dictKey))
                {
                    //Adding parameters to the message
                    string translatedMessage = message;
                    if (paramDict != null && paramDict.HasValues)
                    {
                        // Tries the keys P1 to Pn, where n is the number of parameters. For
                        // example, {"P1":"Door","P2":"3"} replaces {{P1}} with Door and {{P2}}
                        // with 3. A parameter with any other name still counts toward n but is
                        // never substituted.
                        for (int i = 1; i <= paramDict.Count; i++)
                        {
                            string paramKey = string.Format("P{0}", i);
                            string toBeReplaced = "{{" + paramKey + "}}";
                            if (paramDict.ContainsKey(paramKey))
                            {
                                string pnValue = paramDict[paramKey].ToString();
                                // The value is passed to Regex.Replace as a replacement string, so
                                // any '$' sequence in it is read as a substitution token.
                                translatedMessage = System.Text.RegularExpressions.Regex.Replace(translatedMessage, toBeReplaced, pnValue);
                            }
                        }
                    }
                    LogBroker.Instance.TraceDebug("Notification message: translated message - " + translatedMessage);

                    AndroidUtils.ShowNotification(BaseContext, title, translatedMessage, action);
                }
                else
                {
                    LogBroker.Instance.TraceDebug("Notification message: translation is not present - " + message);
                }
			}
			else
			{
				AndroidUtils.ShowNotification(BaseContext, title, messageTmp, action);
			}
		}

        // The culture built from the device language is used only to compare with
        // Languages.CurrentLanguage. When they differ, the language actually set is the admitted
        // culture whose two-letter ISO name equals the raw device string. If none matches,
        // Languages.DefaultCulture is used; for example, "it" picks Italian if Italian is
        // admitted.
        private static void SetSystemLanguageAndroid()
		{
			var deviceInfo = new DeviceInfo();
			string deviceLanguage = deviceInfo.GetPlatformSpecificLanguage();

            System.Globalization.CultureInfo currLanguage;
			try
			{
				currLanguage = new System.Globalization.CultureInfo(deviceLanguage);
			}
			catch (System.Globalization.CultureNotFoundException)
			{
				currLanguage = Languages.DefaultCulture;
				LogBroker.Instance.TraceWarning("Language " + deviceLanguage + " is not supported by .NET. Defaulting to " + Languages.DefaultCulture.Name);
			}

			if (Languages.CurrentLanguage == null || !Languages.CurrentLanguage.Equals(currLanguage))
			{
				currLanguage = Languages.AdmittedLanguages.FirstOrDefault(ci => ci.TwoLetterISOLanguageName == deviceLanguage);
                if (currLanguage == null)
				{
                    LogBroker.Instance.TraceDebug($"Language {deviceLanguage} is not avaialble. Defaulting to {Languages.DefaultCulture.Name}");
					currLanguage = Languages.DefaultCulture;
				}

                global::Android.Util.Log.Debug(Tag, "Language " + currLanguage.TwoLetterISOLanguageName + " set");
				deviceInfo.SetLanguage(currLanguage);
			}
		}

        #region SipNotification
        /// <summary>
        /// Check if remote message is a SIP notification
        /// _______________push-type___________
        /// |                                  |
		/// |   call   | message |   calcel    |
		/// |      ____|____     |             |
		/// |     /    |    \    |             |
		/// |  video  audio  FP  |             |
		/// |____________________|_____________|
        /// </summary>
        /// <param name="data">message data</param>
        private bool IsPushServices(IDictionary<string, string> data)
		{
			// Only messages with "push-services" equal to "vdes" are treated as SIP; all others go
			// to the JSON path.
			return data.ContainsKey("push-services") && data["push-services"] == "vdes";
		}

		private bool IsCall(IDictionary<string, string> data)
		{
			// A call also needs "from-uri", because IsSipNotification takes the caller id from it.
			return data.ContainsKey("push-type") && data["push-type"] == "call" && data.ContainsKey("from-uri");
		}

		private bool IsMessage(IDictionary<string, string> data)
		{
			return data.ContainsKey("push-type") && data["push-type"] == "message";
		}

		/// <summary>
		/// "panda":"blue" is the flag to indicate that it's an outDoor action
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private bool IsPandaBlue(IDictionary<string, string> data)
		{
			return data.ContainsKey("panda") && data["panda"] == "blue";
		}

		private bool IsOutDoor(IDictionary<string, string> data)
		{
			// An outdoor action needs all of these: a message push type, the panda flag, and text
			// that starts with "FP;" followed by JSON.
			return IsMessage(data) && IsPandaBlue(data) && data.ContainsKey("text-message") && data["text-message"].StartsWith("FP;");
		}

        private bool IsSipNotification(RemoteMessage remoteMessage)
        {
            System.Collections.Generic.IDictionary<string, string> data = remoteMessage.Data;
            if (IsPushServices(data))
            {
                // SIP pushes are acted on only when ByMeLibUtils.IsAppNotCrashed is false;
                // otherwise they are only logged.
                if (!ByMeLibUtils.IsAppNotCrashed)
                {
                    string displayValue = string.Empty;
                    string caller = string.Empty;
                    if (IsCall(data))
                    {
                        // Takes the part between ':' and '@' as the caller id; for example,
                        // "sip:1234@host" gives "1234". Item2 of the helper's result is used as
                        // the caller name.
                        caller = VideoGatewayHelper.GetCallerInfo(data["from-uri"].Split('@')[0].Split(':')[1]).Item2;
                        displayValue = AppResources.CallArrivingTitle + " " + (string.IsNullOrEmpty(caller) ? AppResources.Access : caller);
                    }
                    else if (IsOutDoor(data))
                    {
                        // Deserializes the text after the first ';', so "FP;{...}" yields the JSON
                        // object.
                        var msg = JsonConvert.DeserializeObject<Widgets.CommonLandscapeView.VideoCall.OutDoorActionMessage>(data["text-message"].Split(';')[1]);
                        if (msg != null)
                        {
                            caller = VideoGatewayHelper.GetCallerInfo(msg.Sip_id).Item2;
                            displayValue = AppResources.CallArrivingTitle + " " + (string.IsNullOrEmpty(msg.Msg) ? AppResources.Bell : msg.Msg);
                        }
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug("Sip push notification not managed");
                        // Other vdes push types still return true, so they are not shown as
                        // ordinary notifications either.
                        return true;
                    }

                    // The flag is set before the notification appears. The full-screen
                    // notification uses action "call", and ringing is started with the caller
                    // name, which may be empty.
                    ByMeLibUtils.IsStartedFromPushNotification = true;
                    LogBroker.Instance.TraceDebug("Sip push notification title: " + displayValue);
                    AndroidUtils.ShowFullScreenNotification(BaseContext, displayValue, AppResources.VideoCallNotificationDescription, "call", 2);
                    AndroidLibrary.RingtonePlayer.Instance.TryRing(caller, isPushNotification: true);
                }
                else
                {
                    LogBroker.Instance.TraceDebug("Sip push notification ignored");
                }

                return true;
            }

            return false;
        }
        #endregion
    }

    public class PushNotification : IPushNotification
    {
        /// <summary>
        /// Passes the current Firebase instance token to AndroidUtils for registration.
        /// </summary>
        public void Subscribe()
        {
            // For Android fetch the token
            AndroidUtils.HandleRegistration(FirebaseInstanceId.Instance.Token);
        }
    }
    #endregion
}
