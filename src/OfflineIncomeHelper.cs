/*
 * Pays gold for time away: StartOfflineIncome stores the current time and a started flag in
 * Soomla's KeyValueStorage. GetOfflineIncome later turns the elapsed whole minutes into gold and
 * clears the flag. The class also keeps a PlayerPrefs switch for local notifications and schedules
 * a single reminder.
 */
using System;
using UnityEngine;
using Soomla;

public class OfflineIncomeHelper
{
    private const string startTimeKey = "income_start";
    private const string incomeStartedKey = "income_started";
    public const int maxOfflineIncomeMinutes = 600;
    private const int minOfflineIncomeMinutes = 1;

    private const string localnotifkey = "notif_key";

    public OfflineIncomeHelper()
    {
    }

    public static long GetOfflineIncome()
    {
        string incomeStarted = KeyValueStorage.GetValue(incomeStartedKey);
        if (string.IsNullOrEmpty(incomeStarted))
            return 0;

        // The flag is stored as bool.TrueString; any other value means there is no pending income.
        if (!incomeStarted.Equals(bool.TrueString))
            return 0;

        string startTimeString = KeyValueStorage.GetValue(startTimeKey);
        if (string.IsNullOrEmpty(startTimeString))
            return 0;

        DateTime startTime = DateTime.Parse(startTimeString);
        // Elapsed time is truncated to whole minutes; a clock set back gives a negative count,
        // which pays 0.
        int minutes = (int)DateTime.Now.Subtract(startTime).TotalMinutes;
        long gold = CalculateOfflineIncome(minutes);

        // Clearing the flag makes the income claimable once; a second call returns 0 until
        // StartOfflineIncome runs again.
        KeyValueStorage.SetValue(incomeStartedKey, bool.FalseString);

        return gold;
    }

    public static void StartOfflineIncome()
    {
        KeyValueStorage.SetValue(startTimeKey, DateTime.Now.ToString());
        KeyValueStorage.SetValue(incomeStartedKey, bool.TrueString);
    }

    public static long CalculateOfflineIncome(int minutes)
    {
        // Absences of 1 minute or less pay nothing, and longer ones pay for at most
        // maxOfflineIncomeMinutes.
        if (minutes <= minOfflineIncomeMinutes)
            return 0;
        if (minutes > maxOfflineIncomeMinutes)
            minutes = maxOfflineIncomeMinutes;
        // At 20 idle gold per second, 30 minutes give 30 × 60 × 20 × 0.1 = 3600, and 700 minutes
        // are capped at 600 to give 72000.
        return (long) (minutes*60*GameController.IdlePerSecwBonus*0.1f);
    }

    public static bool LocalNotificationEnabled()
    {
        if (PlayerPrefs.GetInt(localnotifkey) > 0)
            return true;
        return false;
    }

    public static void EnableLocalNotification()
    {
        PlayerPrefs.SetInt(localnotifkey,1);
    }

    public static void SetUpNotification()
    {
        if (!SA_Singleton<UM_NotificationController>.HasInstance)
            return;
        
        SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        // Aims 10 hours ahead but moves late results to 9:00. From 12:30 the 22:30 reminder shifts
        // to 9:00 the next day; from 14:00 the 00:00 reminder shifts to 9:00 that same day, 19
        // hours away.
        int sec = 10*3600;
        DateTime reminderTime = DateTime.Now.AddSeconds(sec);
        if (reminderTime.Hour > 21)
        {
            sec = (int)reminderTime.Date.AddDays(1).AddHours(9).Subtract(DateTime.Now).TotalSeconds;
        }
        if (reminderTime.Hour < 8)
        {
            sec = (int)new DateTime(reminderTime.Year, reminderTime.Month, reminderTime.Day, 9, 0, 0).Subtract(DateTime.Now).TotalSeconds;
        }
        SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("City Rebuild", "Survivors are lazy. Make them work!", sec);
    }
}
