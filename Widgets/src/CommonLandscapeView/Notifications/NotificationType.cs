/*
 * Notification kinds in system and video groups of four each, plus AlarmNotification and
 * UndefinedNotification.
 */
namespace Widgets.CommonLandscapeView.Notifications
{
	public enum NotificationType
	{
		AlarmNotification,
		SystemFault,
		SystemInfo,
		SystemUpgrade,
		SystemMaintenance,

		VideoFault,
		VideoInfo,
		VideoUpgrade,
		VideoMaintenance,

		UndefinedNotification
	}
}
