/*
 * General extension helpers for the app. They cover keyed de-duplication, linear range scaling,
 * localized text for temperature modes, and turning a set of week days into contiguous groups and
 * then into a localized label. They also cover JSON serialization without nulls, dispatching
 * actions to the UI thread, building an OR predicate over function types, and loading a concurrent
 * dictionary. GetFormattedDays relies on GetGroupsOfContiguousDay and AreAllWeekDays.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Resx;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace ByMeLib.ExtensionsAndUtils
{
	public static class ExtMethods
	{
		/// <summary>
		/// Lazily yields only the first element seen for each key and keeps later elements with an
		/// already-seen key out of the output.
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			var seenKeys = new HashSet<TKey>();
			foreach (TSource element in source)
			{
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}

		public static int ConvertRange(
			this int value,
			int originalStart, int originalEnd, // original range
			int newStart, int newEnd) // desired range
		{
			// Example: value 5 mapped from 0..10 to 0..100 gives a scale of 10, so the result is 0
			// + 5*10 = 50. The cast truncates toward zero, so 2.7 becomes 2.
			double scale = (double)(newEnd - newStart) / (originalEnd - originalStart);
			return (int)(newStart + ((value - originalStart) * scale));
		}

		public static float ConvertRange(this float value, float from1, float to1, float from2, float to2)
		{
			// Same linear mapping as the int overload but without truncation. Example: 0.5 from
			// 0..1 to 10..20 gives 15.
			return ((value - from1) / (to1 - from1)) * (to2 - from2) + from2;
		}

		public static string GetTranslatedString(this Constants.TemperatureModality modality)
		{
			string modalityName = string.Empty;
			switch (modality)
			{
				case Constants.TemperatureModality.Summer:
					return AppResources.Summer;
				case Constants.TemperatureModality.Winter:
					return AppResources.Winter;
				case Constants.TemperatureModality.NeutralArea:
					return AppResources.NeutralArea;
			}

			// Reached only for a modality not handled above, in which case the result is an empty
			// string.
			return modalityName;
		}

		/// <summary>
		/// Scans day values 0 through 6 in order. A selected day joins the group that already holds
		/// the previous value, otherwise it starts a new group. Example: values {0,1,3} give
		/// [[0,1],[3]]. Value 6 does not wrap around to 0, and values outside 0..6 are dropped.
		/// </summary>
		public static List<List<DayOfTheWeek>> GetGroupsOfContiguousDay(this IEnumerable<DayOfTheWeek> listOfDays)
		{
			List<List<DayOfTheWeek>> groups = new List<List<DayOfTheWeek>>();

			var orderedListOfDay = listOfDays.OrderBy(x => (int)x);

			for (int i = 0; i < 7; i++)
			{
				var currentday = (DayOfTheWeek)i;
				if (orderedListOfDay.Contains(currentday))
				{
					var containingGroup = groups.FindAll(group => group.Contains((DayOfTheWeek)((int)currentday - 1)));
					if (!containingGroup.Any())
					{
						var groupToAdd = new List<DayOfTheWeek>();
						groupToAdd.Add(currentday);
						groups.Add(groupToAdd);
					}
					else
					{
						containingGroup.FirstOrDefault()?.Add(currentday);
					}
				}
			}

			return groups;
		}

		public static string GetFormattedDays(this IEnumerable<DayOfTheWeek> listOfDays, bool sobstituteMondayToFridatWithWeekDays = false, string joinString = ", ", bool useNotReduxDays = false, string groupSeparator = "-", string preposition = "")
		{
			IEnumerable<string> daysString;

			if (useNotReduxDays)
			{
				// The resource strings are split on '-', and the position of each name must match
				// the numeric value of the day enum.
				daysString = AppResources.DaysOfTheWeek.Split('-').Select(x => x.Trim());
			}
			else
			{
				daysString = AppResources.DaysOfTheWeekRedux.Split('-').Select(x => x.Trim());
			}

			List<List<DayOfTheWeek>> groups = listOfDays.GetGroupsOfContiguousDay();

			// Swaps in the Arabic comma only when the caller kept the default separator.
			if (joinString == ", " && Languages.CurrentLanguage.TwoLetterISOLanguageName == "ar")
			{
				joinString = "، ";
			}

			List<string> formattedGroups = new List<string>();

			foreach (var group in groups)
			{
				if (sobstituteMondayToFridatWithWeekDays && group.AreAllWeekDays())
				{
					var weekDaysString = AppResources.MondayToFriday;

					formattedGroups.Add(weekDaysString);
				}
				else
				{
					IEnumerable<string> groupDays = daysString.Where((x, i) => group.Contains((DayOfTheWeek)i));

					// A group of three or more names is shown as a range such as "first - last",
					// two names are joined with joinString, and a single name is shown alone.
					string groupToAdd = groupDays.Count() > 2 ? groupDays.First() + " " + groupSeparator + " " + groupDays.LastOrDefault() : groupDays.Count() > 1 ? string.Join(joinString, groupDays) : groupDays.FirstOrDefault();

					// When at least one single-day group exists, the preposition is put before a
					// long group if the final group also has more than two days.
					if (groups.Any(g => g.Count == 1))
					{
						if (groups.LastOrDefault()?.Count > 2 && group.Count > 2)
						{
							groupToAdd = preposition + " " + groupToAdd;
						}
					}

					// The preposition is also put before a single-day group when the first group
					// has more than two days.
					if (groups.Any(g => g.Count == 1))
					{
						if (groups.FirstOrDefault()?.Count > 2 && group.Count == 1)
						{
							groupToAdd = preposition + " " + groupToAdd;
						}
					}

					formattedGroups.Add(groupToAdd);
				}
			}

			return string.Join(joinString, formattedGroups);
		}

		public static bool AreAllWeekDays(this List<DayOfTheWeek> dayOfTheWeeks)
		{
			// True only for exactly Monday to Friday, with neither weekend day present.
			return dayOfTheWeeks.Contains(DayOfTheWeek.Monday)
				   && dayOfTheWeeks.Contains(DayOfTheWeek.Tuesday)
				   && dayOfTheWeeks.Contains(DayOfTheWeek.Wednesday)
				   && dayOfTheWeeks.Contains(DayOfTheWeek.Thursday)
				   && dayOfTheWeeks.Contains(DayOfTheWeek.Friday)
				   && !dayOfTheWeeks.Contains(DayOfTheWeek.Saturday)
				   && !dayOfTheWeeks.Contains(DayOfTheWeek.Sunday);
		}

		public static string SerializeObject(this object @this)
		{
			// Properties whose value is null are left out of the JSON.
			return JsonConvert.SerializeObject(@this, new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore
			});
		}

		public static void ExecuteInMainThread(this Action action)
		{
			// Queues the action and returns before it runs. A null action does nothing.
			MainThread.BeginInvokeOnMainThread(() => action?.Invoke());
		}

		/// <summary>
		/// The parameter is captured now and passed when the queued call runs.
		/// </summary>
		public static void ExecuteInMainThread<T>(this Action<T> action, T param)
		{
			MainThread.BeginInvokeOnMainThread(() => action?.Invoke(param));
		}

		public static Expression<Func<SystemFunctionData, bool>> GetOrExpression(IReadOnlyCollection<string> list)
		{
			// An empty list keeps this always-false predicate.
			Expression<Func<SystemFunctionData, bool>> expR = sf => false;
			for (int i = 0; i < list.Count; i++)
			{
				if (i == 0)
				{
					// The first value replaces the false seed instead of being ORed with it. Each
					// iteration declares its own local, so each lambda captures its own string.
					string value = list.ElementAt(0);
					expR = sf => sf.Sftype == value;
				}
				else
				{
					string value = list.ElementAt(i);
					expR = expR.Or(sf => sf.Sftype == value);
				}
			}

			return expR;
		}

		public static ConcurrentDictionary<TKey, TValue> ToConcurrentDictionary<TKey, TValue>(this IEnumerable<TValue> source, Func<TValue, TKey> valueSelector)
		{
			// ToDictionary throws on duplicate keys, despite the parameter's name it selects the
			// key.
			return new ConcurrentDictionary<TKey, TValue>(source.ToDictionary(valueSelector));
		}
	}
}
