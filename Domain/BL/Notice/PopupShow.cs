/*
 * Stored record of when pop-ups were last shown, deciding whether they may show again after a
 * daily reset at hour 4 or 16.
 */
namespace Domain.BL.Notice
{
	using System;
	using Domain.BL.Preference;
	using Core.Date;
	using System.Collections.Generic;
	using Newtonsoft.Json;
	using System.Linq;

	[Preference("PopupShow")]
	public class PopupShow : IPreference<PopupShow>
	{
		private static readonly SortedSet<int> SortedResetHours;

		static PopupShow()
		{
			SortedResetHours = new SortedSet<int>(new[] { 4, 16 });
		}

        [JsonProperty("LastShowTime")]
		public DateTime? LastShowTime 
		{
			get; set;
		}

		/// <summary>
        /// ポップアップを表示していいかどうか
		/// </summary>
		/// <returns>true: 表示する false: 表示しない</returns>
		public bool CanShow()
		{
			if (!this.LastShowTime.HasValue)
			{
				return true;
			}

            DateTime resetTime = GetLastResetTime();
            // Showing is allowed only if the last show was at or before the latest reset. For
            // example, at 10:00 the reset is hour 4, so a show at 3:00 allows it and one at 5:00
            // does not.
            return this.LastShowTime.HasValue && this.LastShowTime.Value <= resetTime;
		}

		/// <summary>
		/// 直近のリセット時刻を取得する
		/// </summary>
		/// <returns>リセット時刻</returns>
		private static DateTime GetLastResetTime()
		{
			DateTime now = DateTime.Now;

			// Before the earliest reset hour, the latest reset was the previous day's hour 16: at
			// 2:00 the factory's hour-16 time is moved back one day.
			if (now.Hour < SortedResetHours.Min)
			{
                return DateTimeFactory.Create(null, null, null, SortedResetHours.Max).AddDays(-1);
			}

			// 条件に一致するリセット時間の最も大きいもの
			int resetHour = SortedResetHours.Where(hour => hour <= now.Hour).Max();

			return DateTimeFactory.Create(null, null, null, resetHour);
		}
	}
}
