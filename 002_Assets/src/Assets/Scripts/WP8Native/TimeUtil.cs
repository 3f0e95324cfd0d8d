/*
 * Estimates server time by recording a server timestamp, as a long or as parseable text, together
 * with the local clock when it was received, then adding the local time elapsed since then. Both
 * setters overwrite the shared clientTime, so each getter measures elapsed time from whichever
 * setter ran last.
 */
using UnityEngine;
using System;
using Util;
namespace A
{
	public static class OR
	{
		private static DateTime serverTime;
		private static DateTime serverDateTime;
		private static DateTime clientTime;
		private static TimeSpan timeDiff;
		
		public static void B (long time)
		{
			serverTime = GameExtensions.ToDateTime (time);
			
			GameLog.Print(time);
			GameLog.Print(serverTime);
			clientTime = DateTime.Now;
			timeDiff = serverTime - clientTime;
		}
		
		public static void B (string timeText)
		{
			serverDateTime = DateTime.Parse (timeText);
			clientTime = DateTime.Now;
			timeDiff = serverDateTime - clientTime;
		}
		
		public static DateTime B ()
		{
			var now = DateTime.Now;
			// Server time at sync plus local time elapsed since the sync. The result is only
			// meaningful after B(long) has been called.
			var result = serverTime + (now - clientTime);
			return result;
		}
		
		public static DateTime C ()
		{
			var now = DateTime.Now;
			var result = serverDateTime + (now - clientTime);
			return result;
		}
		//加上服务器和本地时间差传入的time日期和现在日期相比的时间
		public static TimeSpan gbt (long time)
		{
			var elapsed = B () - GameExtensions.ToDateTime (time);
			return elapsed;
		}
		
		//展示的时候和现在的时间相比，现在的时间离endTime还剩多久
		public static TimeSpan C (long endTime)
		{
			var leftTime = GameExtensions.ToDateTime (endTime) - B ();
			return leftTime;
		}
		
		public static TimeSpan gbu (string endTimeText)
		{
			// The end time must be exactly 14 digits in the format year, month, day, hour, minute,
			// second; anything else makes ParseExact throw. The result is negative once that time
			// has passed.
			var endTime = DateTime.ParseExact (endTimeText, "yyyyMMddHHmmss", null);
			var leftTime = endTime - C ();
			return leftTime;
		}
	}
}
