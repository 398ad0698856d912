/*
 * Fody method-boundary aspect that, on entry to and exit from each method it is woven into, logs
 * up to seven calling method names joined by dots together with the database size reported by the
 * platform's IApplicationLauncher service. Exceptions only produce a fixed error trace, and size
 * lookup failures are traced rather than rethrown.
 */
using System;
using System.Linq;
using System.Text;
using Comm.Common;
using Comm.Log;
using MethodBoundaryAspect.Fody.Attributes;
using Realms;
using Xamarin.Forms;

namespace ByMeLib.Database
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TraceLogAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs arg)
        {
            var logString = GetStackTrace();

            GetDbSize(logString);
        }

        public override void OnExit(MethodExecutionArgs arg)
        {
            var logString = GetStackTrace();

            GetDbSize(logString);
        }

        public override void OnException(MethodExecutionArgs arg)
        {
            LogBroker.Instance.TraceError(@"There has been an exception");
        }

        /// <summary>
        /// Nothing is logged when the reported size is zero or negative, and any failure, such as
        /// the dependency service being unregistered, is traced and swallowed so the woven method
        /// is not affected.
        /// </summary>
        private static void GetDbSize(string callingFunction)
        {
            try
            {
                var dbFileSize = DependencyService.Get<Interfaces.IApplicationLauncher>().GetDbSize();

                if (dbFileSize > 0)
                {
                    // The raw size is divided by 1024 once, so a reported 2048 prints as "2.00".
                    var returnValue = ((double)dbFileSize) / 1024;
                    LogBroker.Instance.TraceInfo(string.Format("[TEST] {0} Size: {1:0.00}MB", callingFunction, returnValue));
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
            }


        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so skipping frame 0 drops exactly
        /// this method and frame 1 is the aspect callback that called it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetStackTrace()
        {
            StringBuilder builder = new StringBuilder("");
            var st = new System.Diagnostics.StackTrace();

            for (int i = 1; i < st.FrameCount; i++)
            {
                // Caps the chain at frames 1 to 7, for example "OnEntry.SomeMethod.Caller." and so
                // on.
                if (i == 8) break;
                System.Reflection.MethodBase method = st.GetFrame(i).GetMethod();
                builder.Append(method.Name + ".");
            }

            return builder.ToString();
        }
    }
}
