/*
 * Weekdays starting at Monday, so numeric values differ from System.DayOfWeek, which starts at
 * Sunday.
 */
using System;

namespace ByMeLib.Enum
{
    public enum DayOfTheWeek
    {
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday,
    }
}
