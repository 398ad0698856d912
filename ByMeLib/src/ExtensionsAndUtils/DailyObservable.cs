/*
 * Emits 0, 1, 2 and so on each time the local clock reaches one of the given times of day. It
 * waits with a single timer for the next occurrence, then recomputes the next one.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;

namespace ByMeLib.ExtensionsAndUtils
{
    public static class DailyObservable
    {
        static public IObservable<long> Daily(params TimeSpan[] times) => Daily(System.Reactive.Concurrency.Scheduler.Default, times);

        static public IObservable<long> Daily(
            System.Reactive.Concurrency.IScheduler scheduler,
            params TimeSpan[] times
        )
        {
            // With no times given, the sequence never emits and never completes.
            if (times.Length == 0)
                return Observable.Never<long>();

            // Sorts a copy of the times so FirstOrDefault returns the earliest time still ahead
            // today. The caller's array is left untouched.
            var sortedTimes = times.ToList();
            sortedTimes.Sort();

            return
                Observable.Repeat(Observable.Defer(() =>
                {
                    // Defer re-reads the clock on every subscription. Repeat resubscribes after
                    // each timer fires, so each tick schedules the next.
                    var now = System.DateTime.Now;
                    var nextTime = sortedTimes
                        .FirstOrDefault(time => now.TimeOfDay < time);

                    // FirstOrDefault returns TimeSpan.Zero when no time is left today, which
                    // selects tomorrow's earliest time. For example, times 08:00 and 20:00 at
                    // 21:00 give tomorrow at 08:00.
                    var nextDateTime =
                            nextTime > TimeSpan.Zero
                            ? now.Date.Add(nextTime)
                            : now.Date.AddDays(1).Add(sortedTimes[0]);

                    // Scan starts at -1 and ignores the timer's own value, so the first tick
                    // yields 0.
                    return Observable
                        .Timer(nextDateTime, scheduler);
                }))
                .Scan(-1L, (n, _) => n + 1);
        }
    }

    internal class DimensionCalculatorUtils
    {
        public DimensionCalculatorUtils()
        {
        }
    }
}
