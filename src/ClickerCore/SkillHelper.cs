/*
 * Computes a skill's cost and power as extension methods on Skill; both grow geometrically with
 * level. Upgrade is the only method here that changes the skill.
 */
using System;
using ClickerCore.Model;

namespace ClickerCore
{
    public static class SkillHelper
    {
        public static long CalculateCost(this Skill skill)
        {
            // Cost grows from level 0: base 50 with multiplier 2 at level 3 costs 50 × 8 = 400.
            return (long)Math.Ceiling(skill.BaseUpgradeCost*Math.Pow(skill.UpgradeCostMultiplier, skill.Level));
        }

        public static long CalculatePower(this Skill skill)
        {
            // Power grows from level 1, so level 0 and below give 0. Base 10, multiplier 1.5 and
            // level 3 give ceil(22.5) = 23, and CalculateNextLevelPower gives ceil(33.75) = 34.
            if (skill.Level <= 0) return 0;
            return (long) Math.Ceiling(skill.BasePower*Math.Pow(skill.PowerMultiplier, skill.Level - 1));
        }

        public static double CalculateCurrentLevelMultiplier(this Skill skill)
        {
            return Math.Pow(skill.PowerMultiplier, skill.Level - 1);
        }

        public static double CalculateNextLevelMultiplier(this Skill skill)
        {
            return Math.Pow(skill.PowerMultiplier, skill.Level);
        }

        public static long CalculateNextLevelPower(this Skill skill)
        {
            return (long)Math.Ceiling(skill.BasePower * Math.Pow(skill.PowerMultiplier, skill.Level));
        }

        public static long Upgrade(this Skill skill)
        {
            skill.Level++;
            return skill.CalculatePower();
        }

        /// <summary>
        /// With the same numbers: 3.375 − 2.25 = 1.125.
        /// </summary>
        public static float CalculateNextLevelMultiplierGrowth(this Skill skill)
        {
            return (float)(skill.CalculateNextLevelMultiplier() - skill.CalculateCurrentLevelMultiplier());
        }

        public static long CalculateNextLevelPowerGrowth(this Skill skill)
        {
            // Next minus current power: what the next level adds.
            return skill.CalculateNextLevelPower() - skill.CalculatePower();
        }
    }
}
