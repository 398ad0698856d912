using System;
using System.Collections.Generic;
using Widgets.ViewModels;

namespace Widgets.Common
{
    /// <summary>
    /// This classes represent global mechanism to handle tap.
    /// </summary>
    public abstract class Handler
    {
        /// <summary>
        /// Settable list with no default, so it is null until a caller assigns it.
        /// </summary>
        public IList<IDisposable> Subscriptions { get; set; }

        /// <summary>
        /// Called with the view model that raised the tap and the tapped item or command.
        /// </summary>
        public abstract void Manage(BaseViewModel caller, Common.EventArgsItemClicked args);


    }


}
