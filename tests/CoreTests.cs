/*
 * Tests of the game's core rules that need no scene: number formats, skill cost and power by
 * level, research multipliers, soldier power and opponent health. Each test builds its own model
 * objects, or takes a new building list from StorageHelper.CreateBuildings, and wraps one in its
 * controller.
 */
using ClickerCore;
using ClickerCore.Model;
using Xunit;

public class CoreTests
{
    [Fact]
    public void ShortStringsPickTheLargestSuffix()
    {
        // Values under 1000 and negatives print as plain integers. From 1000 up, the value is
        // divided by the largest power of 1000 that fits and shown with one decimal, so 1234567
        // becomes 1.2 M.
        Assert.Equal("999", 999L.ToShortString());
        Assert.Equal("-5000", (-5000L).ToShortString());
        Assert.Equal("1.2 K", 1234L.ToShortString());
        Assert.Equal("1.2 M", 1234567L.ToShortString());
        Assert.Equal("2.0 B", 2000000000L.ToShortString());
        Assert.Equal("3.0 T", 3000000000000L.ToShortString());
        Assert.Equal("4.0 Q", 4000000000000000L.ToShortString());
        // The 2F form keeps two decimals, so 1234567890 becomes 1.23 B.
        Assert.Equal("1.23 K", 1234L.ToShortString2F());
        Assert.Equal("1.23 B", 1234567890L.ToShortString2F());
        Assert.Equal("-7", (-7L).ToShortString2F());
    }

    [Fact]
    public void SkillCostAndPowerGrowByLevel()
    {
        // Level starts at 0. The expected costs fit 10 × 1.15^level rounded up: level 1 gives
        // 11.5, which becomes 12, and level 3 gives 15.21, which becomes 16.
        Skill skill = new Skill { BaseUpgradeCost = 10, UpgradeCostMultiplier = 1.15, BasePower = 10, PowerMultiplier = 2 };
        Assert.Equal(10, skill.CalculateCost());
        Assert.Equal(0, skill.CalculatePower());
        // Upgrade raises Level by one. It returns 10 on the move to level 1 and 40 on the move to
        // level 3, which fits 10 × 2^(level − 1).
        Assert.Equal(10, skill.Upgrade());
        Assert.Equal(1, skill.Level);
        Assert.Equal(12, skill.CalculateCost());
        // Going from level 1 to level 2 adds 10 power, which fits power going from 10 to 20.
        Assert.Equal(10, skill.CalculateNextLevelPowerGrowth());
        Assert.Equal(1, skill.CalculateNextLevelMultiplierGrowth());
        skill.Upgrade();
        Assert.Equal(40, skill.Upgrade());
        Assert.Equal(16, skill.CalculateCost());
    }

    [Fact]
    public void ResearchGivesMultipliersOnceBuilt()
    {
        // The list from CreateBuildings is indexed by the BuildingTypes value.
        Building research = StorageHelper.CreateBuildings()[(int)BuildingTypes.GENERAL_RESEARCH];
        GeneralResearchBuildingController controller = new GeneralResearchBuildingController(research);
        // Until the research is built, both multipliers stay at 1, while the next-level tap value
        // is already 1.1.
        Assert.Equal(1, controller.BonusTapMultiplier);
        Assert.Equal(1, controller.BonusIdleMultiplier);
        controller.CalculateNextLevelBonusTapMultiplier();
        Assert.Equal(1.1, controller.NextLevelBonusTapMultiplier);

        research.Builded = true;
        research.Tap.Level = 1;
        research.Idle.Level = 2;
        // SetUp rereads Builded and both levels. Only after it do tap level 1 and idle level 2
        // give 1.1 and 1.22.
        controller.SetUp();
        controller.CalculateNextLevelBonusIdleMultiplier();
        Assert.Equal(1.1, controller.BonusTapMultiplier);
        Assert.Equal(1.22, controller.BonusIdleMultiplier);
        // Ten decimal places allow for floating-point error in the computed 1.34.
        Assert.Equal(1.34, controller.NextLevelBonusIdleMultiplier, 10);
    }

    [Fact]
    public void SoldiersPowerComesFromTheirSkillsAfterSetUp()
    {
        Building soldiers = StorageHelper.CreateBuildings()[(int)BuildingTypes.SOLDIERS_RESEARCH];
        soldiers.Tap.Level = 3;
        SoldiersBuildingController controller = new SoldiersBuildingController(soldiers);
        // Power stays 0 until SetUpSoldiers reads the skills. Tap level 3 then gives 2 tap power
        // and 1 idle power.
        Assert.Equal(0, controller.SoldiersTapPower);
        controller.SetUpSoldiers();
        Assert.Equal(2, controller.SoldiersTapPower);
        Assert.Equal(1, controller.SoldiersIdlePower);
    }

    [Fact]
    public void OpponentsLoseHealthApartFromTheirStartingHealth()
    {
        Opponents opponents = new Opponents { Health = 100, Quantity = 3 };
        OpponentsController controller = new OpponentsController(opponents);
        // Damage goes through the controller. StartingHealth keeps the 100 the model began with,
        // and ResetHealth restores it.
        controller.Health -= 40;
        Assert.Equal(60, controller.Health);
        Assert.Equal(100, controller.StartingHealth);
        controller.ResetHealth();
        Assert.Equal(100, controller.Health);
        // Destroying sets the flag on both the model and the controller.
        controller.DestroyOpponents();
        Assert.True(opponents.Destroyed);
        Assert.True(controller.Destroyed);
    }
}
