/*
 * Picks the row view for each item of a Xamarin.Forms list from the item's RowCategory. Every
 * DataTemplate is built once, from a row type, when the selector is created. OnSelectTemplate only
 * hands back one of these shared instances, so asking again for the same category yields the same
 * template object. Items that are null, or whose category has no arm in the switch, get the plain
 * Row template. Adding a row kind needs both a new field and a new switch arm, because a field
 * alone is never returned.
 */
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.AcceptRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ActivationRow;
using Widgets.ByMeListWidget.ByMeRowWidget.AddNewRow;
using Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow;
using Widgets.ByMeListWidget.ByMeRowWidget.AmbientRow;
using Widgets.ByMeListWidget.ByMeRowWidget.BridgeHueRow;
using Widgets.ByMeListWidget.ByMeRowWidget.BuzzerRow;
using Widgets.ByMeListWidget.ByMeRowWidget.CameraSettingRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ConfigureSequenceRow;
using Widgets.ByMeListWidget.ByMeRowWidget.DateTimeRow;
using Widgets.ByMeListWidget.ByMeRowWidget.EditRow;
using Widgets.ByMeListWidget.ByMeRowWidget.EnablingRow;
using Widgets.ByMeListWidget.ByMeRowWidget.EnergyRow;
using Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow;
using Widgets.ByMeListWidget.ByMeRowWidget.HeaderRow;
using Widgets.ByMeListWidget.ByMeRowWidget.LampadeHueRow;
using Widgets.ByMeListWidget.ByMeRowWidget.LogRow;
using Widgets.ByMeListWidget.ByMeRowWidget.MessageAndCallRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow;
using Widgets.ByMeListWidget.ByMeRowWidget.NotificationLedRow;
using Widgets.ByMeListWidget.ByMeRowWidget.NotificationRow;
using Widgets.ByMeListWidget.ByMeRowWidget.PermissionRow;
using Widgets.ByMeListWidget.ByMeRowWidget.PlantRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ProgressRow;
using Widgets.ByMeListWidget.ByMeRowWidget.RefreshRow;
using Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow;
using Widgets.ByMeListWidget.ByMeRowWidget.SensorRow;
using Widgets.ByMeListWidget.ByMeRowWidget.SettingRow;
using Widgets.ByMeListWidget.ByMeRowWidget.TemperatureRow;
using Widgets.ByMeListWidget.ByMeRowWidget.TimeZoneRow;
using Widgets.ByMeListWidget.ByMeRowWidget.UserBlegRow;
using Widgets.ByMeListWidget.ByMeRowWidget.UserInfoRow;
using Widgets.ByMeListWidget.ByMeRowWidget.UserRow;
using Widgets.ByMeListWidget.ByMeRowWidget.WebViewRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ZoneRow;
using Widgets.ByMeListWidget.ByMeRowWidget.ZoneSettingRow;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget
{
    /// <summary>
    /// Meant to serve as a list's item template; the list calls OnSelectTemplate once per bound
    /// item to choose the view type. Each template wraps a Type rather than a factory delegate.
    /// That suits the RecycleElementAndDataTemplate caching strategy, which CachedListView uses by
    /// default, since that strategy needs templates built from a type.
    /// </summary>
    public class ByMeListTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Fallback template, returned for a null item and for every category that has no arm in
        /// the switch below.
        /// </summary>
        readonly DataTemplate _row = new DataTemplate(typeof(Row));

        /// <summary>
        /// One template per mapped category, created with the selector and shared by all items of
        /// that category. Field names do not always match the row type: _alarmCell builds AlarmRow
        /// and _modifyIntercomLabel builds ModifyIntercomRow. Check the typeof argument, not the
        /// field name, when editing.
        /// </summary>
        readonly DataTemplate _addNewRow = new DataTemplate(typeof(AddNewRow));
        readonly DataTemplate _bridgeHueRow = new DataTemplate(typeof(BridgeHueRow));
        readonly DataTemplate _lampadeHueRow = new DataTemplate(typeof(LampadeHueRow));
        readonly DataTemplate _refreshRow = new DataTemplate(typeof(RefreshRow));
        readonly DataTemplate _sceneryRow = new DataTemplate(typeof(SceneryRow));
        readonly DataTemplate _alarmCell = new DataTemplate(typeof(AlarmRow));
        readonly DataTemplate _activationCell = new DataTemplate(typeof(ActivationRow));
        readonly DataTemplate _editRow = new DataTemplate(typeof(EditRow));
        readonly DataTemplate _zoneRow = new DataTemplate(typeof(ZoneRow));
        readonly DataTemplate _dateTimeRow = new DataTemplate(typeof(DateTimeRow));
        readonly DataTemplate _zoneSettingRow = new DataTemplate(typeof(ZoneSettingRow));
        readonly DataTemplate _cameraSettingRow = new DataTemplate(typeof(CameraSettingRow));
        readonly DataTemplate _acceptRow = new DataTemplate(typeof(AcceptRow));
        readonly DataTemplate _settingRow = new DataTemplate(typeof(SettingRow));
        readonly DataTemplate _modifyIntercomLabel = new DataTemplate(typeof(ModifyIntercomRow));
        readonly DataTemplate _messagesAndCallRow = new DataTemplate(typeof(MessagesAndCallRow));
        readonly DataTemplate _userRow = new DataTemplate(typeof(UserRow));
        readonly DataTemplate _userInfoRow = new DataTemplate(typeof(UserInfoRow));
        readonly DataTemplate _userBlegRow = new DataTemplate(typeof(UserBlegRow));
        readonly DataTemplate _temperatureRow = new DataTemplate(typeof(TemperatureRow));
        readonly DataTemplate _logRow = new DataTemplate(typeof(LogRow));
        readonly DataTemplate _permissionRow = new DataTemplate(typeof(PermissionRow));
        readonly DataTemplate _plantRow = new DataTemplate(typeof(PlantRow));
        readonly DataTemplate _notificationRow = new DataTemplate(typeof(NotificationRow));
        readonly DataTemplate _sensorsRow = new DataTemplate(typeof(SensorRow));
        readonly DataTemplate _checkBoxRow = new DataTemplate(typeof(CheckBoxRow));
        readonly DataTemplate _buzzerRow = new DataTemplate(typeof(BuzzerRow));
        readonly DataTemplate _configureSequenceRow = new DataTemplate(typeof(ConfigureSequenceRow));
        readonly DataTemplate _energyRow = new DataTemplate(typeof(EnergyRow));
        readonly DataTemplate _webviewRow = new DataTemplate(typeof(WebViewRow));
        readonly DataTemplate _createWebViewRow = new DataTemplate(typeof(CreateWebViewRow));
        readonly DataTemplate _headerRow = new DataTemplate(typeof(HeaderRow));
        readonly DataTemplate _appRow = new DataTemplate(typeof(AppRow));
        /// <summary>
        /// Written with its namespace path so that the name resolves to the row type; the other row
        /// types are reached through the using directives above.
        /// </summary>
        readonly DataTemplate _ambientRow = new DataTemplate(typeof(ByMeRowWidget.AmbientRow.AmbientRow));
        readonly DataTemplate _notificationLedRow = new DataTemplate(typeof(NotificationLedRow));
        readonly DataTemplate _groupEnablingRow = new DataTemplate(typeof(GroupEnablingRow));
        readonly DataTemplate _enablingRow = new DataTemplate(typeof(EnablingRow));
        readonly DataTemplate _timeZoneRow = new DataTemplate(typeof(TimeZoneRow));
        readonly DataTemplate _progressRow = new DataTemplate(typeof(ProgressRow));

        /// <summary>
        /// Never creates a template: every path returns one of the fields, so repeated calls are
        /// cheap and return the identical instance for a given category.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The cast throws InvalidCastException for any non-null item that is not a RowModel. A
            // null item passes the cast as null and is handled on the next line.
            RowModel row = (RowModel)item;
            // A null item gets the generic Row template, so row.Category is never read on a null
            // reference.
            if (row is null)
                return _row;

            // Maps each category to its field, and the discard arm sends any category without an
            // arm to _row. For example, an item whose Category is CHECKBOX_ROW returns
            // _checkBoxRow, which builds a CheckBoxRow. An item whose category is missing from the
            // list falls through to _row rather than throwing.
            return (row.Category switch
            {
                RowCategory.ADD_NEW_ROW => _addNewRow,
                RowCategory.MODIFY_INTERCOM_LABEL => _modifyIntercomLabel,
                RowCategory.SETTING_ROW => _settingRow,
                RowCategory.ACCEPT_ROW => _acceptRow,
                RowCategory.BRIDGEHUE_ROW => _bridgeHueRow,
                RowCategory.LAMPADE_ROW => _lampadeHueRow,
                RowCategory.REFRESH_ROW => _refreshRow,
                RowCategory.SCENERY_ROW => _sceneryRow,
                RowCategory.ALARM_CELL => _alarmCell,
                RowCategory.ACTIVATION_CELL => _activationCell,
                RowCategory.EDIT_ROW => _editRow,
                RowCategory.ZONE_ROW => _zoneRow,
                RowCategory.DATE_TIME_ROW => _dateTimeRow,
                RowCategory.ZONE_SETTING_ROW => _zoneSettingRow,
                RowCategory.CAMERA_SETTING_ROW => _cameraSettingRow,
                RowCategory.MESSAGES_AND_CALL_ROW => _messagesAndCallRow,
                RowCategory.USER_ROW => _userRow,
                RowCategory.USER_INFO_ROW => _userInfoRow,
                RowCategory.USER_BLEG_ROW => _userBlegRow,
                RowCategory.TEMPERATURE_ROW => _temperatureRow,
                RowCategory.LOG_ROW => _logRow,
                RowCategory.PERMISSION_ROW => _permissionRow,
                RowCategory.PLANT_ROW => _plantRow,
                RowCategory.NOTIFICATION_ROW => _notificationRow,
                RowCategory.CHECKBOX_ROW => _checkBoxRow,
                RowCategory.SENSOR_ROW => _sensorsRow,
                RowCategory.BUZZER_ROW => _buzzerRow,
                RowCategory.CONFIGURESEQUENCE_ROW => _configureSequenceRow,
                RowCategory.ENERGY_ROW => _energyRow,
                RowCategory.WEBVIEW_ROW => _webviewRow,
                RowCategory.CREATE_WEBVIEW_ROW => _createWebViewRow,
                RowCategory.HEADER_ROW => _headerRow,
                RowCategory.APP_ROW => _appRow,
                RowCategory.AMBIENT_ROW => _ambientRow,
                RowCategory.NOTIFICATION_LED_ROW => _notificationLedRow,
                RowCategory.GROUP_ENABLING_ROW => _groupEnablingRow,
                RowCategory.ENABLING_ROW => _enablingRow,
                RowCategory.TIMEZONE_ROW => _timeZoneRow,
                RowCategory.PROGRESS_ROW => _progressRow,
                _ => _row
            });
        }
    }
}
