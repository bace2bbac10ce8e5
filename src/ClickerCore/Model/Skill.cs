/*
 * Holds a skill's numbers as public get-set properties, so StorageHelper can create them and
 * XmlSerializer can save them inside the merchant.
 */
namespace ClickerCore.Model
{
    /// <summary>
    /// An upgradable skill: its level and the bases and multipliers of its cost and power curves
    /// (see SkillHelper).
    /// </summary>
    public class Skill
    {
        /// <summary>
        /// StorageHelper starts a built building's skills at level 1 and the others at 0.
        /// </summary>
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// StorageHelper gives building skills a MaxLevel of 100 and the merchant's tap bonus 10.
        /// </summary>
        public int MaxLevel
        {
            get { return maxLevel; }
            set { maxLevel = value; }
        }

        public long BaseUpgradeCost
        {
            get { return baseUpgradeCost; }
            set { baseUpgradeCost = value; }
        }

        /// <summary>
        /// Every skill StorageHelper creates gets 1.15 here and 1.1 as PowerMultiplier.
        /// </summary>
        public double UpgradeCostMultiplier
        {
            get { return upgradeCostMultiplier; }
            set { upgradeCostMultiplier = value; }
        }

        public long BasePower
        {
            get { return basePower; }
            set { basePower = value; }
        }

        public double PowerMultiplier
        {
            get { return powerMultiplier; }
            set { powerMultiplier = value; }
        }

        private int level;
        private int maxLevel;
        private long baseUpgradeCost;
        private double upgradeCostMultiplier;
        private long basePower;
        private double powerMultiplier;
    }
}
