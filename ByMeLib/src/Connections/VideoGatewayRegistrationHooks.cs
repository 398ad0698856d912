using ByMeLib.ApplicationManagement;
using ByMeLib.DataModel;
using ByMeLib.Interfaces;
using Comm.Common;
using Comm.Log;
using Comm.SIP;

namespace ByMeLib.Connections
{
    public enum RegistrationHooksProgress
    {
        PicsStatus,
        Nicknames,
        Mailbox,
        AllDone
    }

    /// <summary>
    /// Implementers also receive IDratazaListener callbacks, since this interface extends it.
    /// </summary>
    public interface IVideoGatewayRegistrationHooks:IDratazaListener
    {
        IDratazaManager GetDratazaManager();
        void PerformHooks();
    }


}
