/*
 * Extension helpers that turn empty sequences into null and compare two collections by size and
 * membership. A null receiver counts as matching anything. Element multiplicity is not compared.
 */
using System.Collections.Generic;
using System.Linq;

namespace ByMeLib.ExtensionsAndUtils
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Returns the same list instance when it has at least one element, and null for both a
		/// null list and an empty list.
		/// </summary>
		public static List<T> NullIfEmpty<T>(this List<T> list)
		{
			return (null == list || !list.Any()) ? null : list;
		}
		public static IEnumerable<T> NullIfEmpty<T>(this IEnumerable<T> list)
		{
			// Copies the sequence into a new list, so a non-empty result is that copy rather than
			// the original enumerable.
			var actualList = list?.ToList();
			return (null == actualList || !actualList.Any()) ? null : actualList;
		}
		public static bool SameElements<T>(this List<T> thisList, List<T> otherList)
		{
			return thisList.SameElements(otherList, null);
		}

		public static bool SameElements<T>(this List<T> thisList, List<T> otherList, IEqualityComparer<T> comparer)
		{
			if (null == thisList)
			{
				return true;
			}
			// Equal counts plus no element of thisList missing from otherList gives true. Except
			// works on distinct values, so [1,1,2] and [1,2,2] compare as equal. A null comparer
			// falls back to the default equality.
			return thisList.Count != otherList.Count ? false : !thisList.Except(otherList, comparer).Any();
		}

		public static bool SameElements<T>(this IEnumerable<T> thisList, IEnumerable<T> otherList)
		{
			if (null == thisList)
			{
				return true;
			}
			// A null otherList makes the nullable count differ from thisList.Count(), so the
			// result is false.
			return (thisList.Count()) != (otherList?.Count()) ? false : !thisList.Except(otherList).Any();
		}
	}
}
