/*
 * Lists shutter switch commands: Up as 0, Down as 1, Stop as 2.
 */
namespace Widgets.ShutterSwitch
{
    public enum CommandType
    {
        Up,
        Down,
        Stop
    }
}
