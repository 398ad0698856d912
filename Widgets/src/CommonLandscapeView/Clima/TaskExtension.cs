using System;
using System.Threading.Tasks;

namespace Widgets.CommonLandscapeView.Clima
{
    internal static class TaskExtension
    {
        /// <summary>
        /// Runs the action once, after the delay, on a pool thread.
        /// </summary>
        public static Task Schedule(Action<object> action, TimeSpan delay, object state = null) =>
            Task.Delay(delay).ContinueWith(_ => action(state), TaskScheduler.Default);
    }
}
