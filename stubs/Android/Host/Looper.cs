// Stand-in for the Android host (Mono.Android): Android.OS.Looper, the message loop of a thread.
// The main looper is the app's main (UI) thread: Xamarin.Forms' main-thread dispatch, timers and
// the SynchronizationContext of the main thread post to it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS {
    public sealed partial class Looper : Java.Lang.Object {
        [ThreadStatic] static Looper current;
        Thread thread;
        readonly SortedDictionary<(long due, long seq), Action> queue = new SortedDictionary<(long, long), Action> ();
        long seq;
        bool quit;

        public static Looper MyLooper () => current;
        public bool IsCurrentThread => Thread.CurrentThread == thread;

        public static void Prepare ()
        {
            if (current != null)
                throw new InvalidOperationException ("Only one Looper may be created per thread");
            current = new Looper { thread = Thread.CurrentThread };
        }

        public static void PrepareMainLooper ()
        {
            current = MainLooper;
            MainLooper.thread = Thread.CurrentThread;
        }

        // Runs the messages of this thread's looper, each when it is due, until Quit.
        public static void Loop ()
        {
            var me = current;
            SynchronizationContext.SetSynchronizationContext (new LooperSynchronizationContext (me));
            while (true) {
                Action action;
                lock (me.queue) {
                    while (true) {
                        if (me.quit)
                            return;
                        var now = System.Environment.TickCount64;
                        long wait = Timeout.Infinite;
                        if (me.queue.Count > 0) {
                            using var e = me.queue.GetEnumerator ();
                            e.MoveNext ();
                            if (e.Current.Key.due <= now) {
                                action = e.Current.Value;
                                me.queue.Remove (e.Current.Key);
                                break;
                            }
                            wait = e.Current.Key.due - now;
                        }
                        Monitor.Wait (me.queue, (int) wait);
                    }
                }
                action ();
            }
        }

        public void Quit ()
        {
            lock (queue) {
                quit = true;
                Monitor.PulseAll (queue);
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
