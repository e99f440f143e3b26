/*
 * Keeps a server-aligned clock by storing the offset between the last server time and the local
 * clock, then drives stamina regeneration, the daily 5 a.m. reset and the weekday index from it.
 * Update must receive each server time, since it resets the offset before refreshing vigor, the
 * daily reset and the day index, in that order, and then raises onTimeSynced. The remaining
 * methods compare deadlines against the same clock or compute new ones.
 */
using UnityEngine;
using System;

/// <summary>
///  时间管理/时间检查
/// </summary>
[System.Serializable]
public class TimeManager
{
    public DateTime lastSyncServerTime = DateTime.MinValue;
    public DateTime generalRefreshTime = DateTime.MinValue;
    /// <summary>
    /// Zero until the first sync, so simSyncTimeNow starts out as plain local time.
    /// </summary>
    public TimeSpan lastSyncDelayTimeSpan;

    /// <summary>
    /// cache weekly time stamp, refresh at 5 o'clock in the morning.  
    /// 0 == monday ,1 == tuesday, 2 == wednesday, 3 == thursday, 4 == friday, 5 == saturday , 6 == sunday
    /// </summary>
    public int dayIndex;
    
    /// <summary>
    /// One stamina point per 6 minutes; vigorRecoverSpan is the same interval as a TimeSpan.
    /// </summary>
    static int vigorRecoverMin = 6;
    static TimeSpan vigorRecoverSpan = TimeSpan.FromMinutes(vigorRecoverMin);
    public DateTime lastVigorSyncTime = DateTime.MinValue;

    public DateTime
        simSyncTimeNow
    {
        get
        {
            return DateTime.Now + lastSyncDelayTimeSpan;
        }
    }

    UserData userdata { get { return UserData.Instance; } }

    public void GeneralReset()
    {
        UserData.Instance.awardManager.Reset();
        UserData.QuestManager.Reset();
        UserData.Instance.sceneMgr.Reset();
        UserData.Save();

    }

    public void CheckGeneralTime()
    {
        // Because generalRefreshTime starts at DateTime.MinValue, the first call always resets.
        // After that the deadline moves to the next 5 a.m., so several missed days still cause
        // only one reset.
        if (generalRefreshTime < simSyncTimeNow)
        {
            generalRefreshTime = GetNextTimeByHour(5);
            GeneralReset();
        }
    }

    public void Update(DateTime serverTime)
    {
        lastSyncServerTime = serverTime;

        lastSyncDelayTimeSpan = serverTime - DateTime.Now;

        UpdateVigor();
        CheckGeneralTime();
        UpdateIndexOfWeek();

        if (UserData.onTimeSynced != null)
            UserData.onTimeSynced();
    }

    #region vigor stamina
    public void UpdateVigor()
    {
        // At or above the cap the stamp moves to now, so time spent full is never later converted
        // into stamina.
        if (userdata.vigor >= userdata.vigorMax)
        {
            lastVigorSyncTime = simSyncTimeNow;
            return;
        }
        int value = (int)((simSyncTimeNow - lastVigorSyncTime).TotalMinutes / vigorRecoverMin);
        if (value > 0)
        {
            userdata.AddVigor(value, false);
            if (userdata.vigor >= userdata.vigorMax)
            {
                userdata.vigor = userdata.vigorMax;
                lastVigorSyncTime = simSyncTimeNow;
            }
            else
            {
                // The stamp advances by whole intervals only, keeping the remainder: after 20
                // minutes 3 points are added and the stamp moves 18 minutes, leaving 2 minutes
                // toward the next point.
                lastVigorSyncTime = lastVigorSyncTime.AddMinutes(vigorRecoverMin * value);
            }
        }
    }

    public int ShowVigor()
    {
        // Projects stamina from the elapsed time without storing it; the upper bound is the larger
        // of vigor and vigorMax, so stamina already over the cap is shown unchanged.
        return Mathf.Clamp((int)(GetTimeSpanByLocal(lastVigorSyncTime).Duration().TotalMinutes / vigorRecoverMin) + userdata.vigor, 0, Mathf.Max(userdata.vigor, userdata.vigorMax));
    }

    public int ShowNextVigorSeconds()
    {
        // Seconds until the next point; this turns negative once the interval has passed without
        // UpdateVigor running.
        return (int)(GetTimeSpanByLocal(lastVigorSyncTime + vigorRecoverSpan).TotalSeconds);
    }

    public TimeSpan ShowNextVigorRecover()
    {
        return GetTimeSpanByLocal(lastVigorSyncTime + vigorRecoverSpan);
    }
    #endregion

    #region service
    //大于返回false
    public bool CheckHasDone(DateTime nextTime)
    {
        return simSyncTimeNow < nextTime;
    }
    //大于返回true
    public bool CheckCanDoneByLocal(DateTime nextTime)
    {
        return simSyncTimeNow >= nextTime;
    }
    //大于返回true
    public bool CheckCanDoneByLocalStandard()
    {
        return simSyncTimeNow >= generalRefreshTime;
    }
    public void CheckAndDoByServer(System.Action act, DateTime nextTime)
    {
        // Requests a fresh server time, then checks the deadline against the refreshed clock; act
        // runs only when the sync reports success and the deadline has passed.
        Singleton<BattleForceClient>.Instance.SyncTime((bool b) =>
        {
            if (b)
            {
                if (CheckCanDoneByLocal(nextTime))
                {
                    act();
                }
            }
        }, false);
    }

    public TimeSpan GetTimeSpanByLocal(DateTime nextTime)
    {
        return nextTime - simSyncTimeNow;
    }

    /// <summary>
    /// get next standard time. 凌晨5点
    /// </summary>
    /// <returns></returns>
    public DateTime GetNextGeneralTime(int day = 1)
    {
        return GetNextTimeByHour(5, day);
    }

    /// <summary>
    /// get next time by specific hour.
    /// </summary>
    /// <param name="hour"></param>
    /// <returns></returns>
    public DateTime GetNextTimeByHour(int hour,int day =1)
    {
        DateTime timeNow = simSyncTimeNow;
        DateTime nextTime = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, hour, 0, 0);

        // Example with hour 5: at 03:00 the result is 05:00 today, at 06:00 it is 05:00 tomorrow;
        // day adds further days on top.
        if (timeNow >= nextTime)
        {
            nextTime = nextTime.AddDays(day);
        }
        else
            nextTime = nextTime.AddDays(day - 1);

        return nextTime;
    }

    public DateTime GetNextTimeByTimeSpan(TimeSpan timespan)
    {
        return simSyncTimeNow + timespan;
    }

    void UpdateIndexOfWeek()
    {
        DayOfWeek day = simSyncTimeNow.DayOfWeek;
        int targetDayIndex = -1;
        switch (day)
        {
            case DayOfWeek.Monday:
                targetDayIndex = 0;
                break;
            case DayOfWeek.Tuesday:

                targetDayIndex = 1;
                break;
            case DayOfWeek.Wednesday:

                targetDayIndex = 2;
                break;
            case DayOfWeek.Thursday:

                targetDayIndex = 3;
                break;
            case DayOfWeek.Friday:
                targetDayIndex = 4;
                break;
            case DayOfWeek.Saturday:
                targetDayIndex = 5;
                break;
           default:
                targetDayIndex = 6;
                break;
        }
        // in the morning, base time on yesterday
        if(simSyncTimeNow.Hour<5)
        {
            targetDayIndex--;
            if (targetDayIndex < 0)
                targetDayIndex = 6;
        }
        dayIndex = targetDayIndex;
    }
    #endregion
}
