/*
 * Declares IFastCellCache, whose only member FlushAllCaches asks an implementer to empty its
 * caches, and RowCategory, which tags the kind of a list row.
 */
using ByMeLib;
using Widgets.ByMeListWidget.ByMeRowWidget.ProgressRow;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    public interface IFastCellCache
    {
        void FlushAllCaches();

    }

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so ADD_NEW_ROW is 0 and
    /// PROGRESS_ROW is 40; inserting a member shifts the number of each one after it.
    /// </summary>
    public enum RowCategory
    {
        ADD_NEW_ROW,
        REFRESH_ROW,
        SCENERY_ROW,
        ALARM_CELL,
        ACTIVATION_CELL,
        EDIT_ROW,
        ZONE_ROW,
        DATE_TIME_ROW,
        ZONE_SETTING_ROW,
        CAMERA_SETTING_ROW,
        ACCEPT_ROW,
        SETTING_ROW,
        MODIFY_INTERCOM_LABEL,
        LOADS_LIMITATION_ROW,
        MESSAGES_AND_CALL_ROW,
        USER_ROW,
        USER_INFO_ROW,
        TEMPERATURE_ROW,
        LOG_ROW,
        PERMISSION_ROW,
        PLANT_ROW,
        NOTIFICATION_ROW,
        SENSOR_ROW,
        CHECKBOX_ROW,
        BUZZER_ROW,
        BRIDGEHUE_ROW,
        LAMPADE_ROW,
        CAMERASEQUENCE_ROW,
        CONFIGURESEQUENCE_ROW,
        USER_BLEG_ROW,
        ENERGY_ROW,
        WEBVIEW_ROW,
        HEADER_ROW,
        CREATE_WEBVIEW_ROW,
        APP_ROW,
        AMBIENT_ROW,
        NOTIFICATION_LED_ROW,
        GROUP_ENABLING_ROW,
        ENABLING_ROW,
        TIMEZONE_ROW,
        PROGRESS_ROW
    }

}
