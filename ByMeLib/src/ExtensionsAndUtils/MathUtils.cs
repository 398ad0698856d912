using System;
using System.Collections.Generic;
using System.Linq;

namespace ByMeLib.ExtensionsAndUtils
{
	public static class MathUtils
	{
		static readonly Random Random = new Random();
		public const float LapCorner = 360;

		public static float NormalizeInRange(this float x, float max, float lowerBound = 0, float upperBound = 1, float min = 0)
		{
			// Maps x from min..max onto lowerBound..upperBound, for example x=5, max=10 gives 0.5
			// with the defaults. Values outside min..max are not clamped.
			return (((upperBound - lowerBound) * ((x - min) / (max - min))) + lowerBound);
		}

		public static IEnumerable<int> GetListOfRandomNumbers(int howMany, int min, int max)
		{
			// Random.Next excludes max, so results fall in min..max-1. The sequence is lazy and
			// yields new numbers each time it is enumerated.
			foreach (int i in Enumerable.Range(0, howMany))
				yield return Random.Next(min, max);
		}
		public static IEnumerable<int> GetListOfNumber(int howMany, int num)
		{
			foreach (int i in Enumerable.Range(0, howMany))
				yield return num;
		}

		public static bool AlmostEqualTo(this double value1, double value2)
		{
			// Absolute tolerance of 1e-7, so very large values are effectively compared exactly.
			return Math.Abs(value1 - value2) < 0.0000001;
		}

		/// <summary>
		/// Restricts a value to the range between a minimum and a maximum.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="val">Current value of comparable variable</param>
		/// <param name="min">Minimum value</param>
		/// <param name="max">Maximum value</param>
		/// <returns>min if the value is below it, max if the value is above it, otherwise the value itself</returns>
		public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
		{
			// Assumes min is not greater than max; otherwise min wins whenever val is below it.
			if (val.CompareTo(min) < 0)
			{
				return min;
			}

			if (val.CompareTo(max) > 0)
			{
				return max;
			}

			return val;
		}
	}
}
