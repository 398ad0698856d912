/*
 * Runs a shell command through the Java runtime on a thread-pool task, so Exec returns at once and
 * the caller sees neither the exit status nor any exception. Inside the task the process output is
 * logged line by line, standard output first and then standard error, before the code waits for
 * the process to exit and releases it.
 */
[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.RuntimeDependencyService))]
namespace AndroidLibrary.DependencyServices
{
    using Android.Runtime;
    using Comm.Interfaces;
    using Comm.Log;
    using Java.IO;
    using System.IO;
    using System.Threading.Tasks;
    using Process = Java.Lang.Process;
    using Runtime = Java.Lang.Runtime;

    public class RuntimeDependencyService : IRuntime
    {
        public void Exec(string command)
        {
            Task.Run(() =>
            {
                LogBroker.Instance.TraceDebug($"RUNTIME: execute - {command}");
                Process process = Runtime.GetRuntime()!.Exec(command);
                if (process != null)
                {
                    // Each stream is read until it ends, which happens when the process closes it,
                    // so WaitFor below is reached only after both are drained.
                    ReadStream(process);
                    ReadStream(process, true);

                    process.WaitFor();
                    process.Destroy();
                    process.Dispose();

                    LogBroker.Instance.TraceDebug($"RUNTIME: process disposed");
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"RUNTIME: process is null");
                }
            });
        }

        private void ReadStream(Process process, bool isError = false)
        {
            // The Java process streams come through the bindings as System.IO.Stream, which the
            // Java reader wrapper below accepts.
            Stream stream = isError ? process.ErrorStream : process.InputStream;
            if (stream != null)
            {
                var bufWrapper = new BufferedReader(new InputStreamReader(stream));
                string line;
                while ((line = bufWrapper.ReadLine()) != null)
                {
                    if (isError)
                    {
                        LogBroker.Instance.TraceError($"RUNTIME: error - {line}");
                    }
                    else
                    {
                        LogBroker.Instance.TraceError($"RUNTIME: input stream - {line}");
                    }
                }

                bufWrapper.Close();

                bufWrapper.Dispose();
            }
            else
            {
                LogBroker.Instance.TraceDebug($"RUNTIME: stream is null");
            }
        }
    }
}
