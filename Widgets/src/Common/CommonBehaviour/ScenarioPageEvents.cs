using System;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Detail pages opened from a scenery selection tell their outcome through their
    /// AcceptButtonEvent and CloseButtonEvent.
    /// </summary>
    internal static class ScenarioPageEvents
    {
        /// <summary>
        /// Forwards the first press of the page's accept or close button, then stops listening
        /// to both, so one page raises one outcome.
        /// </summary>
        public static void Relay(object page, Action accepted, Action closed)
        {
            var accept = page.GetType().GetEvent("AcceptButtonEvent");
            var close = page.GetType().GetEvent("CloseButtonEvent");
            EventHandler onAccept = null;
            EventHandler onClose = null;
            void Detach()
            {
                accept.RemoveEventHandler(page, onAccept);
                close.RemoveEventHandler(page, onClose);
            }
            onAccept = (s, e) => { Detach(); accepted(); };
            onClose = (s, e) => { Detach(); closed(); };
            accept.AddEventHandler(page, onAccept);
            close.AddEventHandler(page, onClose);
        }
    }
}
