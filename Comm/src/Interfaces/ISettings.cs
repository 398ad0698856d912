/*
 * Typed key-value settings store; TryGetValue reports absence through its bool result.
 */
namespace Comm.Interfaces
{
    public interface ISettings<T>
    {
        void SetValue(string settingName, T value);
        bool TryGetValue(string settingName, out T outValue);
    }
}
