using System;
using UnityEngine;

/// <summary>
/// Remembers whether the player has rated the game and the day of the first play.
/// </summary>
public static class SoomlaStart
{
    private const string ratedKey = "rated";
    private const string firstPlayKey = "first_play";

    public static bool Rated()
    {
        return PlayerPrefs.GetInt(ratedKey) > 0;
    }

    public static void SetRatedTrue()
    {
        PlayerPrefs.SetInt(ratedKey, 1);
    }

    /// <summary>
    /// Whole days since the first play, which is stored on the first call: 0 on the first day.
    /// </summary>
    public static int DaysOfPlay()
    {
        string firstPlay = PlayerPrefs.GetString(firstPlayKey);
        if (string.IsNullOrEmpty(firstPlay))
        {
            firstPlay = DateTime.Today.Ticks.ToString();
            PlayerPrefs.SetString(firstPlayKey, firstPlay);
        }
        return (int)(DateTime.Today - new DateTime(long.Parse(firstPlay))).TotalDays;
    }
}
