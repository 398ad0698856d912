/*
 * Event data reporting which RowButton was tapped, usable as EventArgs or IRowIconTapped.
 */
namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    using System;
    using ByMeLib;

    public class ByMeRowIconTapped : EventArgs, IRowIconTapped
    {
        public RowButton Id { get; set; }

        public ByMeRowIconTapped(RowButton id)
        {
            this.Id = id;
        }
    }
}
