/*
 * Entry point returning the engine and the messenger instances.
 */
namespace Comm.SIP
{
    public interface IDratazaManager
    {
        IDratazaEngine GetDratazaEngine();
        IDratazaMessenger GetDratazaMessenger();
    }
}
