// Stand-in for Ultimate Mobile's device notifications, which can't run here: a UM_NotificationController
// placed in the scene is the instance, and a scheduled notification is printed and kept in Scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static bool HasInstance
    {
        get { return Instance != null; }
    }

    public static T Instance
    {
        get { return FindObjectOfType<T>(); }
    }
}

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
    }

    public void ScheduleLocalNotification(string title, string message, int seconds)
    {
        string notification = title + ": " + message + " (in " + seconds + " s)";
        Console.WriteLine("Notification scheduled: " + notification);
        Scheduled.Add(notification);
    }

    public readonly List<string> Scheduled = new List<string>();
}
