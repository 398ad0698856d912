/*
 * Declares a grid that raises StartDrag and EndDrag and is told when dropped in a drop zone.
 */
using System;

namespace Widgets.DragAndDropElements
{
    public interface IDraggableGrid
    {
        event EventHandler<EventArgs> StartDrag;
        event EventHandler<EventArgs> EndDrag;

        void DroppedInDropZone();

    }
}
