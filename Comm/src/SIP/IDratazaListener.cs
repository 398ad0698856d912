/*
 * Callback contract for registration changes, engine errors and call events.
 */
namespace Comm.SIP
{
    public interface IDratazaListener
    {
        void OnRegistration(RegistrationStatePcl statePCL, string message);
        void OnError(ErrorTypes type);

        void OnCall(CallArgs args);
    }
}
