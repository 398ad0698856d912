/*
 * Display contract: screen on/off state, alarm sound control, and a snapshot returned as bytes.
 */
namespace Widgets.Common
{

    public interface IDisplay
    {
        void SetDisplayOn(bool value);
        bool IsDisplayOn();
        void PlayAlarmSound();
        void StopAlarmSound();
        byte[] TakeSnapShotView();
    }
}
