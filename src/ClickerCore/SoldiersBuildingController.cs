/*
 * Caches a soldiers building's tap and idle skill power in fields, but the constructor computes
 * nothing. Both values read 0 until SetUpSoldiers or the single Calculate methods run, and they
 * must be rerun after the skills change.
 */
using ClickerCore.Model;

namespace ClickerCore
{
    public class SoldiersBuildingController
    {
        public SoldiersBuildingController(Building soldiersBuilding)
        {
            this.soldiersBuilding = soldiersBuilding;
        }

        public long SoldiersTapPower
        {
            get { return soldiersTapPower; }
        }

        public long SoldiersIdlePower
        {
            get { return soldiersIdlePower; }
        }

        public void CalculateSoldiersTapPower()
        {
            soldiersTapPower = soldiersBuilding.Tap.CalculatePower();
        }

        public void CalculateSoldiersIdlePower()
        {
            soldiersIdlePower = soldiersBuilding.Idle.CalculatePower();
        }

        public void SetUpSoldiers()
        {
            CalculateSoldiersTapPower();
            CalculateSoldiersIdlePower();
        }

        private long soldiersTapPower;
        private long soldiersIdlePower;

        private Building soldiersBuilding;

    }
}
