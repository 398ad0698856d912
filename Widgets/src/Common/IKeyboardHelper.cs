/*
 * Contract to hide or show the on-screen keyboard.
 */
namespace Widgets.Common
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
        void ShowKeyboard();
    }
}
