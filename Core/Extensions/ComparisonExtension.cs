using System;

namespace Core.Extensions
{
	public static class ComparisonExtension
	{
		/// <summary>
		/// min以上max以下か
		/// </summary>
		public static bool Between(this DateTime value, DateTime min, DateTime max)
		{
			return min <= value && value <= max;
		}

		/// <summary>
		/// min以上max以下か
		/// </summary>
		public static bool Between(this float value, float min, float max)
		{
			return min <= value && value <= max;
		}

		/// <summary>
		/// dateを過ぎているか
		/// </summary>
		public static bool HasPast(this DateTime value, DateTime date)
		{
			return value > date;
		}
	}
}
