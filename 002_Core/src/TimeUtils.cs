/*
 * Converts between millisecond or second counts and DateTime values measured from
 * TimeZoneRef.ToLocalTime, and formats second counts as zero-padded clock strings or hour and
 * minute names. One tick is 100 ns, so ticks divided by 10000 are milliseconds.
 */
using System;
using UnityEngine;

public class TimeUtils  {

	/// <summary>
	/// 获得本地时间 返回值是:距离1970年的毫秒数
	/// </summary>
	public static long GetLocalTime() {
		DateTime _tempDateTime = TimeZoneRef.ToLocalTime();
        DateTime _nowDateTime = DateTime.Now;

        return (_nowDateTime - _tempDateTime).Ticks/10000;
	}
	
	/// <summary>
	/// 校正服务器距离GMT时间的相差，世界时间 减去 8小时
	/// </summary>
	public static long CalcMistiming() {
		 DateTime _localEpoch = TimeZoneRef.ToLocalTime();
		 // The result is 0 when the local epoch equals this 08:00 value, and each hour the local
		 // epoch lies earlier subtracts 3,600,000.
		 DateTime _referenceEpoch = new DateTime(1970 , 1, 1, 8 , 0 ,0,0);
		 
		 long _ticks = (_localEpoch.Ticks - _referenceEpoch.Ticks);
		
        return _ticks/10000;
    }

    public static DateTime CalcLocalTime(long serverDate) {

        // Here serverDate is in milliseconds and is shifted by CalcMistiming before it is added to
        // the local epoch.
        return new DateTime( TimeZoneRef.ToLocalTime().Ticks + ( serverDate + CalcMistiming() ) * 10000);
    }

    public static DateTime CalcDateTime(long serverDate)
    {

        // Here serverDate is in seconds: 1000 ms per second times 10000 ticks per ms.
        return new DateTime(TimeZoneRef.ToLocalTime().Ticks + serverDate * 1000 * 10000);
    }
	
	public static string FormatDHMS(float time) {		
		// Fractions are floored. For example, 90061 seconds is 1 day, 1 hour, 1 minute and 1
		// second, which gives 01:01:01:01.
		int seconds = Mathf.FloorToInt(time);
		int days = seconds / 60 / 60 / 24;
		
		seconds = seconds % (60 * 60 * 24);
		int hours = seconds / 60 / 60;
		
		seconds = seconds % (60 * 60);		
		int minutes = seconds / 60;
		int sec = seconds % 60;
		
		return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}" , days , hours , minutes , sec);
	}	
	
	public static string FormatHMS(float time) {		
		int seconds = Mathf.FloorToInt(time);
		
		// Hours are not wrapped, so 90061 gives 25:01:01; FormatHMSPro wraps the same value to
		// 01:01:01.
		int hours = seconds / 60 / 60;
		
		int minutes = (seconds % (60 * 60)) / 60;
		
		int sec = seconds % 60;
		
		return string.Format("{0:D2}:{1:D2}:{2:D2}" , hours , minutes , sec);
	}
	
	public static string FormatMS(float time) {
		int seconds = Mathf.FloorToInt(time);
		
		// Minutes are not wrapped, so 3725 gives 62:05.
		int minutes = seconds / 60;
		
		int sec = seconds % 60;
		
		return string.Format("{0:D2}:{1:D2}" , minutes , sec);
	}
	
	public static string FormatS(float time) {		
		int _seconds = Mathf.FloorToInt(time);
		
		return string.Format("{0:D2}" , _seconds);
	}


    public static long DateTimeToLong(DateTime targetTime) {
        DateTime localTime = TimeZoneRef.ToLocalTime();

        // Returns milliseconds from the local epoch to targetTime. CalcLocalTime reads this value
        // back when CalcMistiming is 0.
        return (targetTime - localTime).Ticks/10000;
    }

    public static string FormatDHMSPro(float time) {
        int seconds = Mathf.FloorToInt(time);
        int dates = seconds / 60 / 60 / 24;

        seconds = seconds % (60 * 60 * 24);
        int hours = seconds / 60 / 60;

        seconds = seconds % (60 * 60);
        int mintues = seconds / 60;
        int sec = seconds % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", dates, hours, mintues, sec);
    }

    public static string FormatHMSPro(float time) {
        int seconds = Mathf.FloorToInt(time);

        int hours = seconds / 3600 % 24;
        seconds = seconds %  3600;


        int mintues = seconds / 60;
        int sec = seconds % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, mintues, sec);
    }

    public static string FormatHMSD(int seconds) {
        int hours = seconds / 3600;

        int mintues = seconds % 3600 / 60;
        int sec = seconds % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, mintues, sec);
    }

    public static string FormatHMSName(int seconds) {
        int hours = seconds / 3600;

        int mintues = seconds % 3600 / 60;
        int sec = seconds % 60;
        string strname = string.Empty;
        // Zero hours and zero minutes are left out, but seconds always appear, so 3605 gives 1时5秒.
        if (hours > 0) {
            strname += hours.ToString() + "时";
        }
        if (mintues > 0) {
            strname += mintues.ToString() + "分";
        }
        strname += sec.ToString() + "秒";
        return strname;
    }
    public static string FormatHMName( int minutes) {
        int hours = minutes / 60;

        int mintues = minutes % 60;
        string strname = string.Empty;
        // 125 gives 2时5分 and 45 gives 45分.
        if (hours > 0) {
            strname += hours.ToString() + "时";
        }
        strname += mintues.ToString() + "分";
        return strname;
    }

    public static float GetSecondTime(int _millisecond)
    {
        return _millisecond * 0.001f;
    }
}
