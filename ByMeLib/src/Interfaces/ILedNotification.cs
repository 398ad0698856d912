/*
 * Turns the notification LED on with a color and on/off durations, or clears it.
 */
namespace ByMeLib.Interfaces
{
    public interface ILedNotification
    {
        void ActivateLed(int rgbColor = 0x00FF0000, int ledOnMs = 1, int ledOffMs = 1);
        void ClearLed();
    }
}
