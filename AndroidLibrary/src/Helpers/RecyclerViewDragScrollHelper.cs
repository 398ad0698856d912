namespace AndroidLibrary.Helpers
{
    /// <summary>
    /// Helpers for scrolling pages while a tile is dragged over a grid.
    /// </summary>
    public static class RecyclerViewDragScrollHelper
    {
        /// <summary>
        /// Turns a point given in the view's own coordinates into screen coordinates, by adding
        /// the offsets of the view and of each of its parents.
        /// </summary>
        public static Android.Graphics.Point GetPointRelativeTo(Android.Views.View view, Android.Graphics.Point point)
        {
            int x = point.X;
            int y = point.Y;
            for (var current = view; current != null; current = current.Parent)
            {
                x += current.Left;
                y += current.Top;
            }

            return new Android.Graphics.Point(x, y);
        }
    }
}
