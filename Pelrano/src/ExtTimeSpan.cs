/*
 * Formats a TimeSpan as "hours:MM" from one hour up, else as "minutes:SS".
 */
using System;
using UnityEngine;

namespace Pelrano
{
	public static class ExtTimeSpan
	{
		public static string ToMax(this TimeSpan timeSpan, string format = "")
		{
			// For 1h30m5s this gives "1:30"; with an empty format, 4m7s gives "4:07".
			if (timeSpan.TotalHours >= 1)
			{
				return ((int)timeSpan.TotalHours).ToString(format) + ":" + timeSpan.Minutes.ToString("00");
			}

			if (format == "")
			{
				return timeSpan.Minutes + ":" + timeSpan.Seconds.ToString("00");
			}

			return ((int)timeSpan.TotalMinutes).ToString(format) + ":" + timeSpan.Seconds.ToString("00");
		}
	}
}
