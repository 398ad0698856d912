/*
 * Carries one NetworkConfigurationType value as EventArgs, assigned once by the constructor and
 * read through a get-only property.
 */
using static ByMeLib.Constants;
using System;
namespace Widgets.OptionsListTemplate.ItemControls
{
    /// <summary>
    /// Immutable event payload carrying the chosen NetworkConfigurationType.
    /// </summary>
    public class ConfigurationNetworkArgs : EventArgs
    {
        public NetworkConfigurationType ConfigurationType { get; }
        /// <summary>
        /// Any value is stored as given, including one not defined in the enum.
        /// </summary>
        public ConfigurationNetworkArgs(NetworkConfigurationType configurationType)
        {
            ConfigurationType = configurationType;
        }
    }
}
