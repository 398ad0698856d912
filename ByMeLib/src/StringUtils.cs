/*
 * Formats minutes as clock text or unit text, parses "H:mm" back into minutes, and shortens text
 * to a length budget with an ellipsis. Shortening works either on a single string or on a list
 * whose combined length is capped. The list version walks the items in order and keeps whole items
 * while they fit. It truncates the first item that overflows, or, when too little room remains,
 * shortens an earlier kept item instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.Resx;

namespace ByMeLib
{
    public static class StringUtils
    {
        const string DEFAULT_ELIPSIS = "...";
        private const int MINS_PER_HOUR = 60;
        private const int DEFAULT_MAX_WRAP_LENGTH = 26;

        public static string ToHMins(int mins, ByMeLib.Enum.ValueFormat format)
        {
            bool neg = mins < 0;
            string result = "";

            // Division and remainder truncate toward zero, so -90 gives -1 and -30, which are made
            // positive here. The sign is restored at the end, so -90 in HMin gives "-01:30".
            int hDigit = Math.Abs(mins / MINS_PER_HOUR);
            int mDigit = Math.Abs(mins % MINS_PER_HOUR);

            // A format matching neither group leaves result empty, or just "-" for negative input.
            switch (format)
            {
                case ByMeLib.Enum.ValueFormat.HMin:
                case ByMeLib.Enum.ValueFormat.ExactTimeHHmm:
                case ByMeLib.Enum.ValueFormat.DurationHHmm:
                    // Hours below 10 are padded to two digits and larger hours print in full, so
                    // 6000 minutes gives "100:00".
                    if (hDigit > 9)
                        result = hDigit.ToString();
                    else if (hDigit > 0)
                        result = "0" + hDigit.ToString();
                    else result = "00";

                    result += ":";

                    if (mDigit > 9)
                        result += mDigit.ToString();
                    else if (mDigit > 0)
                        result = result + "0" + mDigit.ToString();
                    else result += "00";
                    break;


                case ByMeLib.Enum.ValueFormat.HMinStr:
                case ByMeLib.Enum.ValueFormat.DAY_TO_MIN:
                case ByMeLib.Enum.ValueFormat.FULL:

                    // Unit suffixes come from localized resources. For 150 minutes, hh is "2" plus
                    // the hour unit and mm is "30", a space and the lowercased minute unit.
                    var hh = hDigit.ToString() + AppResources.ShortHourUnitMeasure;
                    var mm = mDigit.ToString() + " " + AppResources.ShortMinutesUnitMeasure.ToLower();

                    // With hours present, zero minutes drops the minute part. With zero hours only
                    // minutes show, so 0 gives "0" plus the minute unit.
                    if (hDigit > 0)
                    {
                        result = mDigit > 0 ? (hh + " " + mm) : hh;
                    }
                    else
                    {
                        result = mm;
                    }

                    break;
            }

            if (neg)
                result = result.Insert(0, "-");

            return result;
        }

        /// <summary>
        /// The minutes as an "HH:mm" time, e.g. 90 gives "01:30".
        /// </summary>
        public static string ToHMins(this int mins) => ToHMins(mins, ByMeLib.Enum.ValueFormat.HMin);

        public static int ToMinutes(string formattedHour)
        {
            // Takes the first and last parts of the split, and a part that fails to parse counts
            // as 0, so "1:30" gives 90 and "x:30" gives 30.
            var hourAndMinute = formattedHour.Split(':');
            var lastHour = hourAndMinute.FirstOrDefault();
            var lastMinutes = hourAndMinute.LastOrDefault();
            int.TryParse(lastHour, out int hourIntConversion);
            int.TryParse(lastMinutes, out int minutesIntConversion);
            return hourIntConversion * MINS_PER_HOUR + minutesIntConversion;
        }

        /// <summary>
        /// Wrap text if necessary.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="maxWrapSize">Max wrap size.</param>
        public static string WrapTextIfNecessary(string text, int maxWrapSize = DEFAULT_MAX_WRAP_LENGTH)
        {
            // Keeps maxWrapSize - 3 characters plus the three-character ellipsis, so the result is
            // exactly maxWrapSize long. For example, a 30-character text with the default 26
            // becomes 23 characters plus "...".
            if (text.Length > maxWrapSize)
                text = text.Substring(0, maxWrapSize - 3) + DEFAULT_ELIPSIS;
            return text;
        }

        /// <summary>
        /// Wrap text if necessary.
        /// </summary>
        /// <param name="text">List of texts to handle</param>
        /// <param name="maxTextLength">Max length of string handled by widget.</param>
        /// <param name="elipsis">Elipsis. i.e. ...</param>
        public static List<string> WrapTextIfNecessary(List<string> text, int maxTextLength = DEFAULT_MAX_WRAP_LENGTH, string elipsis = DEFAULT_ELIPSIS)
        {
            int consumedTextLength = 0;
            List<string> truncatedStringList = new List<string>();
            // The budget must exceed the ellipsis length. Otherwise, or for a null list, the
            // result is a one-item list holding the first text untruncated, or an empty string.
            if (text != null && maxTextLength > elipsis.Length)
            {
                foreach (var item in text)
                {
                    // No space left, break the loop.
                    if (consumedTextLength >= maxTextLength)
                    {
                        break;
                    }

                    var textItem = item;
                    if (textItem != null)
                    {
                        // tempEndPosition is the combined length if this item were kept whole.
                        // Null items are added as null and use no budget.
                        int tempEndPosition = consumedTextLength + textItem.Length;
                        if (tempEndPosition > maxTextLength)
                        {
                            // Truncated string is not empty
                            if ((maxTextLength - consumedTextLength) > elipsis.Length)
                            {
                                // Fills the room left beyond the ellipsis. With budget 26, 20
                                // already used and a 10-character item, 6 remain, so 3 characters
                                // plus "..." are kept.
                                textItem = TruncateTextAndAddElipsis(textItem,
                                                                     (maxTextLength - consumedTextLength) - elipsis.Length,
                                                                     elipsis);
                            }
                            else // Try to use last string of list, if exists
                            {
                                // Too little room remains for even the ellipsis. Kept items are
                                // walked from the end while their lengths accumulate; the first
                                // item that brings the total to the ellipsis length is shortened
                                // to end in it, and the shorter trailing items passed on the way
                                // are marked for removal.
                                int availableTextLength = 0;
                                List<int> listOfIndexToBeDeleted = new List<int>();
                                for (int i = truncatedStringList.Count - 1; i >= 0; i--)
                                {
                                    availableTextLength += truncatedStringList[i]?.Length ?? 0;
                                    // new string is not empty, save it!
                                    if (availableTextLength >= elipsis.Length)
                                    {
                                        truncatedStringList[i] = TruncateTextAndAddElipsis(truncatedStringList[i] ?? "",
                                                                                           (truncatedStringList[i]?.Length ?? 0) - elipsis.Length,
                                                                                           elipsis);
                                        break;
                                    }
                                    else
                                    {
                                        listOfIndexToBeDeleted.Add(i);
                                    }
                                }
                                // Indexes were collected from the end downward, so removing them
                                // in that order leaves each remaining index valid.
                                listOfIndexToBeDeleted.ForEach(x => truncatedStringList.RemoveAt(x));
                                // The overflowing item itself is dropped, and no later item is
                                // considered.
                                break;
                            }
                        }

                        // The full item length is counted even after truncation, so any truncation
                        // pushes the total to the budget or beyond and ends the loop on the next
                        // pass.
                        consumedTextLength = tempEndPosition;
                    }

                    truncatedStringList.Add(textItem); 
                }
            }
            else
            {
                truncatedStringList.Add(text != null ? text.FirstOrDefault() ?? "" : "");
            }
            return truncatedStringList;
        }

        private static string TruncateTextAndAddElipsis(string text, int endPosition,
                                                        string elipsis = DEFAULT_ELIPSIS)
        {
            // A non-positive endPosition yields only the ellipsis. Trailing spaces before the
            // ellipsis are trimmed, so "ab cd" cut at 3 gives "ab...".
            return (endPosition > 0 ? text.Substring(0, endPosition).TrimEnd() : "") + elipsis;
        }

        /// <summary>
        /// Wraps the text in a center html tag.
        /// </summary>
        /// <param name="text">Text to center</param>
        public static string ToHtmlCenterText(this string text)
        {
            // The text is inserted as it is, without HTML escaping.
            return $@"<center>{text}</center>";
        }
    }
}
