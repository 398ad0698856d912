/*
 * Navigation hook points, after a push and before a pop, with explicit values.
 */
namespace ByMeLib.NavigationManager
{
    public enum NavigationManagerEvents
    {
        AfterPush = 0,
        BeforePop = 1
    }
}
