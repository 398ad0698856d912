/*
 * Contract for item-click behaviour: CanDoAction and DoAction take the same click arguments, and
 * two events signal adding or removing elements.
 */
using System;

namespace Widgets.Common
{
    public interface IBehavior
    {
        event EventHandler RemoveElementEvent;
        event EventHandler AddElementEvent;
        bool CanDoAction(EventArgsItemClicked args);

        void DoAction(EventArgsItemClicked args);
    }
}
