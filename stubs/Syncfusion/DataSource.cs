// Stands in for Syncfusion.DataSource.Extensions: the ForEach extension over any sequence.
using System;
using System.Collections.Generic;

namespace Syncfusion.DataSource.Extensions
{
    public static class FunctionalExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
