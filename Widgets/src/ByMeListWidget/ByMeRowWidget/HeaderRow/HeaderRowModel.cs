/*
 * Obsolete model whose only job is to mark a row as a header row.
 */
using System;

namespace Widgets.ByMeListWidget.ByMeRowWidget.HeaderRow
{
    [Obsolete("Use GroupedListItemsSource instead.")]
    public class HeaderRowModel : RowModel
    {
        public HeaderRowModel() : base(RowCategory.HEADER_ROW)
        {

        }
    }
}
