/*
 * Looks up commands by their Sfetype on a system function's model and sends them with their values
 * to the gateway through the connection service, returning whether delivery succeeded. SendCommand
 * sends one command; SendCommands gathers several into a single call. Both read the gateway uid
 * from the same model, log each lookup with the caller name, and count any reply starting with
 * "Not a valid" as failure.
 */
namespace Widgets.Common
{
    using Comm.Log;
    using ByMeLib;
    using ByMeLib.Connections;
    using ByMeLib.DataModel;
    using System.Collections.Generic;
    using Widgets.IconWidget.ViewModels;
    using System.Linq;

#pragma warning disable SA1649
#pragma warning disable SA1314

    public static class SystemFunctionUtils
    {
        /// <summary>
        /// Sends command to gateway.
        /// </summary>
        /// <param name="sfVm">the system function</param>
        /// <param name="sfeCommand">the sfe command</param>
        /// <param name="value">the value</param>
        /// <param name="callerName">the caller name</param>
        /// <returns>True if the command is delivered,
        /// False otherwise</returns>
        public static bool SendCommand(SystemFunctionDataViewModel sfVm, string sfeCommand, string value, string callerName)
        {
            // Only the first command whose Sfetype equals sfeCommand is used; a null view model,
            // model or command list gives null, so the method returns false.
            ActionCommand command = sfVm?.Model?.Commands?.FirstOrDefault(command => command.Sfetype == sfeCommand);
            string gatewayUid = sfVm?.Model?.GatewayUid;
            LogBroker.Instance.TraceDebug($"{ callerName } => command exist? { sfeCommand } { command != null } { command?.Uid } | Gateway: { gatewayUid }");
            if (command != null && gatewayUid != null)
            {
                LogBroker.Instance.TraceDebug($"{ callerName } => Sending Command...");
                string? result = ConnectionSetupService.Instance.SendCommand(value, command, gatewayUid);
                // Success is judged only by the reply text: any reply not starting with "Not a
                // valid" counts as delivered.
                return !result.StartsWith("Not a valid");
            }

            return false;
        }

        /// <summary>
        /// Sends commands to gateway.
        /// </summary>
        /// <param name="sfVm">the system function</param>
        /// <param name="commandValues">the commands to send</param>
        /// <param name="callerName">the caller name</param>
        /// <returns>True if the commands are delivered,
        /// False otherwise</returns>
        public static bool SendCommands(SystemFunctionDataViewModel sfVm, IDictionary<string, string> commandValues, string callerName)
        {
            if (commandValues == null)
            {
                return false;
            }

            Dictionary<ActionCommand, string> vettCommandValues = new Dictionary<ActionCommand, string>();
            string gatewayUid = sfVm?.Model?.GatewayUid;
            foreach (var commandValue in commandValues)
            {
                // Keys with no matching command are dropped, so for {"a":"1","zz":"2"} where only
                // "a" exists, just "a" is sent.
                ActionCommand command = sfVm?.Model?.Commands?.FirstOrDefault(command => command.Sfetype == commandValue.Key);
                LogBroker.Instance.TraceDebug($"{ callerName } => command exist? { commandValue.Key } { command != null } { command?.Uid } | Gateway: { gatewayUid }");
                if (command != null && gatewayUid != null)
                {
                    vettCommandValues.Add(command, commandValue.Value);
                }
            }

            LogBroker.Instance.TraceDebug($"{ callerName } => Sending Commands...");
            // The kept commands go out in one call, even if none matched.
            string? result = ConnectionSetupService.Instance.SendCommands(vettCommandValues, gatewayUid);
            return !result.StartsWith("Not a valid");
        }
    }
}
