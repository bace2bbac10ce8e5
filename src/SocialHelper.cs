using UnityEngine;

public static class SocialHelper
{
    /// <summary>
    /// Reports the achievement of reaching the given prestige level as complete.
    /// </summary>
    public static void UnlockPrestigeAchievement(int level)
    {
        Social.ReportProgress("prestige_level_" + level, 100.0, success => { });
    }
}
