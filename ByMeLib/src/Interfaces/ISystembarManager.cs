/*
 * Sets system bar button states as strings, either per named button or by button name through
 * SetButtonStatus. Also controls immersive mode, telephony and the LED notification color and
 * on/off times.
 */
namespace ByMeLib.Interfaces
{
    public interface ISystembarManager
    {
        void SetHomeButtonStatus(string status);
        void SetBackButtonStatus(string status);
        void SetNotificationsButtonStatus(string status);
        void SetMessageButtonStatus(string status);
        void SetMultiTaskingButtonStatus(string status);
        void SetSilentButtonStatus(string status);
        void SetAbsentButtonStatus(string status);
        void SetButtonStatus(string button, string status);
        void SetImmersiveMode(bool status);
        void SetTelephony(bool on);
        bool IsImmersiveMode();
        void SetLedNotification(int color, int timeOn, int timeOff);
    }
}
