// Stand-in for the Android host (Mono.Android): Android.OS.Looper, the message loop of the app's
// main (UI) thread. As on Android, the main thread is there before any app code runs: it is started
// with the looper, and Xamarin.Forms' main-thread dispatch, timers and the main thread's
// SynchronizationContext post to it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS {
    public sealed partial class Looper : Java.Lang.Object {
        readonly SortedDictionary<(long due, long seq), Action> queue = new SortedDictionary<(long, long), Action> ();
        Thread thread;
        long seq;

        static Looper ()
        {
            var main = new Thread (() => MainLooper.Loop ()) { IsBackground = true, Name = "main" };
            MainLooper.thread = main;
            main.Start ();
        }

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        // What the host does when a message throws (on Android the app dies with it).
        internal static event Action<Exception> UncaughtException;

        void Loop ()
        {
            SynchronizationContext.SetSynchronizationContext (new LooperSynchronizationContext (this));
            while (true) {
                Action action;
                lock (queue) {
                    while (true) {
                        var now = System.Environment.TickCount64;
                        long wait = Timeout.Infinite;
                        if (queue.Count > 0) {
                            using var e = queue.GetEnumerator ();
                            e.MoveNext ();
                            if (e.Current.Key.due <= now) {
                                action = e.Current.Value;
                                queue.Remove (e.Current.Key);
                                break;
                            }
                            wait = e.Current.Key.due - now;
                        }
                        Monitor.Wait (queue, (int) wait);
                    }
                }
                try {
                    action ();
                } catch (Exception e) when (UncaughtException != null) {
                    UncaughtException (e);
                }
            }
        }

        internal void Post (Action action, long delayMillis)
        {
            lock (queue) {
                queue.Add ((System.Environment.TickCount64 + Math.Max (0, delayMillis), seq++), action);
                Monitor.PulseAll (queue);
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext {
            readonly Looper looper;
            public LooperSynchronizationContext (Looper looper) { this.looper = looper; }
            public override void Post (SendOrPostCallback d, object state) => looper.Post (() => d (state), 0);
            public override void Send (SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) {
                    d (state);
                    return;
                }
                using var done = new ManualResetEventSlim ();
                looper.Post (() => { try { d (state); } finally { done.Set (); } }, 0);
                done.Wait ();
            }
            public override SynchronizationContext CreateCopy () => this;
        }
    }
}
