/*
 * Plain data holders for an actuator's id, name and content, and for a parameter name paired with
 * its value.
 */
namespace Comm.SIP
{
    public struct ActuatorPCL
    {
        public string ActuatorId { get; set; }
        public string Content { get; set; }
        public string Name { get; set; }
    }

    public class AptParamsChangedResponse
    {
        public string PARAM { get; set; }
        public string VALUE { get; set; }
    }
}
