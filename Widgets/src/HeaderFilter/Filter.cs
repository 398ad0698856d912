/*
 * Lists header filter choices: a divider and a no-selection entry, then system event filters and
 * alarm event filters. Values are implicit and follow declaration order, so FilterSystemAutomation
 * is 2, FilterAlarm is 8 and FilterAlarmUpgrade is 15. Inserting a member shifts every later
 * value.
 */
namespace Widgets.HeaderFilter
{
    public enum Filter
    {
        FilterDivider,
        FilterNoSelected,

        /****************
         * EVENTI SISTEMA
         ****************/
        FilterSystemAutomation,
        FilterSystemVideo,
        FilterSystemInfo,
        FilterSystemFault,
        FilterSystemUpgrade,
        FilterSystemMaintenance,

        /****************
         * EVENTI ANTIFURTO
         ****************/
        FilterAlarm,
        FilterAlarmCentral,
        FilterAlarmAll,
        FilterAlarmFault,
        FilterAlarmOperation,
        FilterAlarmMaintenance,
        FilterAlarmTamper,
        FilterAlarmUpgrade
    }
}
