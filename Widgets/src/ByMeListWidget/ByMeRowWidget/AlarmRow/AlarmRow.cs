/*
 * Defines alarm-row codes: AlarmStatus takes implicit values 0 to 2, while AnomalyStatus pins
 * explicit numbers, with NoStatus at 0 and no member numbered 1.
 */
using Widgets.Common;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow
{
    public enum AlarmStatus
    {
        Red,
        Yellow,
        White
    }

    public enum AnomalyStatus
    {
        NoStatus = 0,
        BatteryDisconnected = 2,
        ControlUnitNoLink = 3,
        DeviceTamper = 4,
        GSMJamming = 5,
        GSMNoLine = 6,
        LowBattery = 7,
        MainsACAbsent = 8,
        PSTNNoLine = 9,
        SomeDeviceBatteryLow = 10,
        BatteryShortCircuit = 11,
        BatteryInefficiency = 12
    }
}
