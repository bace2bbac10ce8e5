/*
 * Turns a research building's tap and idle skill powers into multipliers by dividing them by 100,
 * and keeps current values and next-level previews in fields that callers read through properties.
 * Current values are computed on construction and must be recomputed through the Calculate methods
 * after the building or its skills change. Next-level values stay at 0 until their own Calculate
 * methods run.
 */
using ClickerCore.Model;

namespace ClickerCore
{
    public class GeneralResearchBuildingController
    {
        public GeneralResearchBuildingController(Building generalResearchBuilding)
        {
            this.generalResearchBuilding = generalResearchBuilding;
            SetUp();
        }

        public double BonusTapMultiplier
        {
            get { return bonusTapMultiplier; }
        }

        public double BonusIdleMultiplier
        {
            get { return bonusIdleMultiplier; }
        }

        public double NextLevelBonusTapMultiplier
        {
            get { return nextLevelBonusTapMultiplier; }
        }

        public double NextLevelBonusIdleMultiplier
        {
            get { return nextLevelBonusIdleMultiplier; }
        }

        public Building GeneralResearchBuilding
        {
            get { return generalResearchBuilding; }
        }

        /// <summary>
        /// A built building with tap power 150 gives 1.5; an unbuilt one gives a neutral 1 whatever
        /// its skill level.
        /// </summary>
        public void CalculateBonusTapMultiplier()
        {
            if (generalResearchBuilding.Builded)
                bonusTapMultiplier = generalResearchBuilding.Tap.CalculatePower()/100.0;
            else
                bonusTapMultiplier = 1;
        }

        public void CalculateBonusIdleMultiplier()
        {
            if (generalResearchBuilding.Builded)
                bonusIdleMultiplier = generalResearchBuilding.Idle.CalculatePower()/100.0;
            else
                bonusIdleMultiplier = 1;
        }

        /// <summary>
        /// Unlike the current values, the preview ignores whether the building is built, so it
        /// shows what the next level would give.
        /// </summary>
        public void CalculateNextLevelBonusTapMultiplier()
        {
            nextLevelBonusTapMultiplier = generalResearchBuilding.Tap.CalculateNextLevelPower()/100.0;
        }

        public void CalculateNextLevelBonusIdleMultiplier()
        {
            nextLevelBonusIdleMultiplier = generalResearchBuilding.Idle.CalculateNextLevelPower()/100.0;
        }

        private double bonusTapMultiplier;
        private double bonusIdleMultiplier;
        private double nextLevelBonusTapMultiplier;
        private double nextLevelBonusIdleMultiplier;

        private Building generalResearchBuilding;

        public void SetUp()
        {
            CalculateBonusTapMultiplier();
            CalculateBonusIdleMultiplier();
        }
    }
}
