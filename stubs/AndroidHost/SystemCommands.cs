// Stand-in for what Android's system and the other apps give the app on this host: broadcasts, push
// messages, and the picture a gallery or camera gives back. Commands as in Commands.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Telephony;

namespace AndroidHost {
    public sealed partial class Host {
        (Activity Activity, Intent Intent, int RequestCode)? pending;

        // An activity asks another (a picker, the camera) for a result: the user answers with pick or cancel.
        void Request (Activity activity, Intent intent, int requestCode)
        {
            pending = (activity, intent, requestCode);
            var asked = intent.Action == Intent.ActionChooser ? (intent.Extras?.GetValue (Intent.ExtraIntent) as Intent)?.Action : intent.Action;
            print ($"[android] {asked} asked for (request {requestCode}): pick <file> or cancel");
        }

        [Command ("pick <file>")]
        static void Pick (Host host, string file)
        {
            var (activity, intent, requestCode) = host.pending ?? throw new CommandException ("nothing asks for a file");
            if (!File.Exists (file))
                throw new CommandException ($"no file {file}");
            host.pending = null;
            // The camera writes its photo where the request said; a picker gives back the file's Uri.
            var output = intent.Extras?.GetValue (MediaStore.ExtraOutput) as Android.Net.Uri;
            if (output != null)
                File.Copy (file, AndroidX.Core.Content.FileProvider.FileOf (output) ?? output.Path, true);
            activity.PerformActivityResult (requestCode, Result.Ok, output != null ? null : new Intent { Data = Android.Net.Uri.Parse (Path.GetFullPath (file)) });
        }

        [Command ("cancel")]
        static void Cancel (Host host, string args)
        {
            var (activity, _, requestCode) = host.pending ?? throw new CommandException ("nothing asks for a file");
            host.pending = null;
            activity.PerformActivityResult (requestCode, Result.Canceled, null);
        }

        [Command ("broadcast <action> [key=value ...]")]
        static void Broadcast (Host host, string args)
        {
            var parts = args.Split (' ', 2);
            if (parts[0].Length == 0)
                throw new CommandException ("broadcast <action> [key=value ...]");
            var intent = Extras (new Intent (parts[0]), parts.Length > 1 ? parts[1] : "");
            // The user changed the system's language (locale=<language tag>): it is the host's culture from now on,
            // and the activities take the new configuration before the broadcast goes.
            if (intent.Action == Intent.ActionLocaleChanged && intent.GetStringExtra ("locale") is string locale) {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo (locale);
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo (locale);
                host.ConfigurationChanged ();
            }
            // The phone's call state changed (state=RINGING, OFFHOOK or IDLE): the telephony service reports it from now on.
            if (intent.Action == "android.intent.action.PHONE_STATE" && Enum.TryParse<CallState> (intent.GetStringExtra (TelephonyManager.ExtraState), true, out var callState))
                ((TelephonyManager) host.app.GetSystemService (Context.TelephonyService)).CallState = callState;
            host.app.SendBroadcast (intent);
        }

        [Command ("push key=value ...")]
        static void Push (Host host, string args)
        {
            var action = Firebase.Messaging.FirebaseMessagingService.MessagingAction;
            host.app.StartService (Extras (new Intent (action) { ComponentType = host.Service (action) }, args));
        }

        // key=value pairs, one a word; a word without '=' goes on with the value before it (a value with spaces).
        static Intent Extras (Intent intent, string args)
        {
            var pairs = new List<(string Key, string Value)> ();
            foreach (var word in args.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
                var eq = word.IndexOf ('=');
                if (eq > 0)
                    pairs.Add ((word[..eq], word[(eq + 1)..]));
                else if (pairs.Count > 0)
                    pairs[^1] = (pairs[^1].Key, pairs[^1].Value + " " + word);
                else
                    throw new CommandException ($"not key=value: {word}");
            }
            foreach (var (key, value) in pairs)
                intent.PutExtra (key, value);
            return intent;
        }
    }
}
