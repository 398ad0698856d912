/*
 * Selectors for how values are formatted, most of them named after time layouts.
 */
using System;

namespace ByMeLib.Enum
{
	public enum ValueFormat
	{
		HMin,
		HMinStr,
		HH_MM_SS,
        Default,
		HourFormat,
		DAY_TO_MIN,
		ExactTimeHHmm,
		DurationHHmm,
		FULL
	}
}
