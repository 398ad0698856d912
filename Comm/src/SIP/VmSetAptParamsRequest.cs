/*
 * Named parameter request: PARAM names it, VALUE carries a T and MSGID starts empty. The
 * vm_timeout subclass fixes PARAM and uses an int VALUE.
 */
namespace Comm.SIP
{
	public abstract class SetAptParamsRequest<T>
	{
		public string PARAM { get; set; }

		public T VALUE { get; set; }

		public string MSGID { get; set; } = "";

        protected SetAptParamsRequest()
		{
		}
	}

	public class VmTimeoutSetAptParamsRequest : SetAptParamsRequest<int>
    {
        public VmTimeoutSetAptParamsRequest()
        {
            PARAM = $"vm_timeout";
        }
    }
}
