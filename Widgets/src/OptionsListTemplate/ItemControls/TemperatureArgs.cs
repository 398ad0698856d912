/*
 * Event arguments carrying one TemperatureConfiguration in a public readonly field, set once by
 * the constructor.
 */
using static ByMeLib.Constants;
using System;

namespace Widgets.OptionsListTemplate.ItemControls
{
    public class TemperatureArgs : EventArgs
    {
        public readonly TemperatureConfiguration TemperatureType;
        public TemperatureArgs(TemperatureConfiguration temperatureType)
        {
            TemperatureType = temperatureType;
        }
    }
}
