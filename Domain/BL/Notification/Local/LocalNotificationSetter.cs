/*
 * Schedules local notifications titled with the app's short title, either at a fixed time on a
 * given day or after a delay in seconds.
 */
using System;
using Core.Date;
using Core.Extensions;

namespace Domain.BL.Notification.Local
{
	internal class LocalNotificationSetter
	{
		public static void SetFromDate(string message, int id, DateTime date)
		{
			// 指定された日の10時に設定
			var targetDate = DateTimeFactory.CreateLatest10oclock(date.Month, date.Day);
			// Only the month and day of date reach the factory. A target outside the span from now
			// to seven days ahead is dropped silently, with no notification scheduled.
			if (!targetDate.Between(DateTime.Now, DateTime.Now.AddDays(7)))
			{
				return;
			}
			Resolver.LocalNotification.Show(AppSettings.AppShortTitle, message, id, targetDate);
		}

		public static void SetFromDelay(string message, int id, double delay)
		{
			Resolver.LocalNotification.Show(AppSettings.AppShortTitle, message, id, DateTime.Now.AddSeconds(delay));
		}
	}
}
