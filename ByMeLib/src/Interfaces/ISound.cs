/*
 * Plays the keyboard click sound.
 */
namespace ByMeLib.Interfaces
{
    public interface ISound
    {
        void KeyboardClick();
    }
}
