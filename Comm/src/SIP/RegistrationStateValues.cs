/*
 * Registration lifecycle states, with implicit values from 0 (None) to 4 (Failed).
 */
namespace Comm.SIP
{
    public enum RegistrationStateValues
    {
        None,
        Progress,
        Ok,
        Cleared,
        Failed
    }
}
