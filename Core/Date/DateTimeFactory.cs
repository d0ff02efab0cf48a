/*
 * Builds DateTime values in which a missing year, month or day falls back to today's local date.
 * It also finds the next 10:00 on a given month and day, rolling into next year once this year's
 * has passed.
 */
using Core.Extensions;
using System;

namespace Core.Date
{
	public static class DateTimeFactory
	{
		public static DateTime Create(int? year=null,int? month=null,int? day=null,int hour=0,int minuite=0,int second=0,DateTimeKind kind=DateTimeKind.Local)
		{
			var now = DateTime.Now;
			return new DateTime(year ?? now.Year, month??now.Month, day ?? now.Day, hour, minuite, second, kind);
		}

		public static DateTime CreateLatest10oclock(int month,int day)
		{
			var now = DateTime.Now;
			var dt = Create(null, month, day, 10);
			if (now.HasPast(dt))
			{
				return Create(now.Year+1,month,day,10);
			}
			return dt;
		}
	}
}
