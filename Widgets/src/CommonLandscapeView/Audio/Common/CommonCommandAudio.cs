/*
 * Static helpers that look up an audio system function and send its commands through the shared
 * connection service. Each sender picks a command by its Sfetype string and sends nothing when the
 * source, its command list or a matching command is missing.
 */
using System;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Realms;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.Audio;

namespace Widgets.CommonLandscapeView.Audio.Common
{
    public static class CommonCommandAudio
    {
        public static void ExecuteCommandActionButton(SystemFunctionData source, string commandString, string value)
        {
            // The first command whose Sfetype equals commandString is used, and value goes out
            // unchanged with the source's gateway uid.
            var command = source?.Commands?.FirstOrDefault(c => commandString == c.Sfetype);

            if (command != null)
                ConnectionSetupService.Instance.SendCommand(value, command,
                    source?.GatewayUid);
        }
        
        public static SystemFunctionData GetAudioSf(Realm realmInstance, string uid)
        {
            // Returns null when no audio entry has this uid.
            return Queries.GetAudioByUid(realmInstance, uid).FirstOrDefault();
        }
        
        public static void ChangeRadioIndex(SystemFunctionData source, int e)
        {
            var command = source?.Commands?.FirstOrDefault(c => "SFE_Cmd_MemFrequencyControl".Equals(c.Sfetype));

            if (command != null)
            {
                // Payload is the select action plus the stored station index e, serialized.
                var value = new FrequencyControl
                {
                    Action = FrequencyControl.FrequencyControlActions.select.ToString(), Index = e
                }.SerializeObject();

                ConnectionSetupService.Instance.SendCommand(value, command,
                    source?.GatewayUid);
            }
        }
    }
}
