/*
 * Tracks running asynchronous operations so that a shutdown can wait for them. Exec starts each
 * operation under a lock unless termination has begun, and records its task until it completes.
 * Terminate blocks new starts, then awaits the recorded tasks.
 */
using System.Threading.Tasks;
using Swordfish.NET.Collections;
using System;

namespace ByMeLib
{
    public sealed class ExecutionScheduler
    {
        private ConcurrentObservableCollection<Task> ExecQueue { get; } = new ConcurrentObservableCollection<Task>();
        private object SyncLock { get; } = new object();
        private bool Terminating { get; set; }

        public async Task<T> Exec<T>(Func<Task<T>> op)
        {
            Task<T> exec = null;
            T result = default(T);

            lock (SyncLock)
            {
                if (!Terminating)
                {
                    // The operation starts inside the lock, so Terminate cannot set the flag
                    // between the check and the add. Any synchronous part of op also runs while
                    // the lock is held.
                    exec = op.Invoke();
                    ExecQueue.Add(exec);
                }
            }

            // Once Terminate has run, op is never invoked and the caller gets default(T), such as
            // null or 0.
            if (exec != null)
            {
                try
                {
                    result = await exec.ConfigureAwait(false);
                }
                finally
                {
                    ExecQueue.Remove(exec);
                }
            }

            return result;
        }

        public async Task Terminate()
        {
            lock (SyncLock)
            {
                Terminating = true;
            }

            await Task.WhenAll(ExecQueue).ConfigureAwait(false);
        }
    }
}
